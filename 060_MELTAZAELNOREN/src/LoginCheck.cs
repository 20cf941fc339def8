/*
 * Logs a user into an editor obtained from an IEditorLauncher, keeping the credentials in an
 * IDataAccessible blob as encrypted state values. Login first launches with the values already
 * stored. On a password-required or password-invalid exception it opens a LogOnDialog, whose
 * ValidateLogonData event writes the entered user name and training password into the blob and
 * retries the launch. User records are listed and saved through IAlveRix, and the last successful
 * user name is kept in ApplicationSettings. Messages shown in the dialog are looked up through
 * OBTranslation, and the shared editor field carries the outcome of each launch back to Login.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using MELTAZA.ELNOREN.Data;
using MELTAZA.ELNOREN.DataLayer;
using MELTAZA.ELNOREN.Editors;
using MELTAZA.ELNOREN.Forms;
using MELTAZA.ELNOREN.Tools;

namespace MELTAZA.ELNOREN
{
    public class LoginCheck : IDisposable
    {
        private const int PwdMinLength = 6;
        string editorID;
        bool disposed;
        ApplicationSettings appSettings;
        IDataAccessible dataBlob;
        /// <summary>
        /// Result of the last launch attempt; stays null until the launcher returns an editor, and
        /// Login treats null as failure.
        /// </summary>
        IEditor editor;
        IEditorLauncher editorLauncher;
        IAlveRix dsdl;
        OBTranslation obTrans;
        Form parentForm;

        public LoginCheck(Form parentForm, IEditorLauncher launcher,
            IDataAccessible blob, string editorID, IAlveRix dsdl,
            OBTranslation trans, ApplicationSettings appSettings) : this()
        {
            this.parentForm = parentForm;
            this.editorLauncher = launcher;
            this.dataBlob = blob;
            this.editorID = editorID;
            this.dsdl = dsdl;
            this.obTrans = trans;
            this.appSettings = appSettings;
        }

        public LoginCheck()
        {
            editorID = string.Empty;
        }

        #region Password security
        /// <summary>
        /// If Crypto.DecryptStr throws, the exception message is printed to the console and the
        /// input is returned unchanged, so callers never see the exception.
        /// </summary>
        private static string DeCryptString(string str)
        {
            string retVal = str;
            try
            {
                retVal = Crypto.DecryptStr(str);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
            return retVal;
        }

        private static string EncryptString(string str)
        {
            string retVal = str;
            try
            {
                retVal = Crypto.EncStr(str);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
            return retVal;
        }
        #endregion Password security

        #region user detail handling
        static string GetLoginUserName(ApplicationSettings appSettings)
        {
            return appSettings.GetUserSetting("LoginUserName", string.Empty);
        }

        /// <summary>
        /// Reads the value under key uUpass and decrypts it, returning an empty string when blob is
        /// null or the stored value is not a string. GetTpPassword and GetUserName follow the same
        /// pattern for uPass and uName.
        /// </summary>
        public static string GetPassword(IDataAccessible blob)
        {
            string retVal = string.Empty;
            if (blob != null)
            {
                string tmpStr = blob.GetStateValue("uUpass", "") as string;
                if (tmpStr != null)
                {
                    retVal = DeCryptString(tmpStr);
                }
            }
            return retVal;
        }

        public static string GetTpPassword(IDataAccessible blob)
        {
            string retVal = string.Empty;
            if (blob != null)
            {
                string tmpStr = blob.GetStateValue("uPass", "") as string;
                if (tmpStr != null)
                {
                    retVal = DeCryptString(tmpStr);
                }
            }
            return retVal;
        }

        public static string GetUserName(IDataAccessible blob)
        {
            string retVal = string.Empty;
            if (blob != null)
            {
                string tmpStr = blob.GetStateValue("uName", "") as string;
                if (tmpStr != null)
                {
                    retVal = DeCryptString(tmpStr);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Skips empty names, so a blank entry never replaces the last remembered user that
        /// logon_GetLogOnUsers preselects.
        /// </summary>
        static void SetLoginUserName(string userName, ApplicationSettings appSettings)
        {
            if (userName.Length > 0)
            {
                appSettings.SetUserSetting("LoginUserName", userName, true);
            }
        }

        /// <summary>
        /// Encrypts before storing under uUpass with an empty editor ID, unlike the training
        /// password and user name setters, which pass the caller's editor ID.
        /// </summary>
        public static void SetPassword(IDataAccessible blob, string passWord)
        {
            if (blob != null)
            {
                passWord = EncryptString(passWord);
                blob.SetStateValue("uUpass", passWord, Category.Readable, string.Empty);
            }
        }

        public static void SetTpPassword(IDataAccessible blob, string tpPassWord, string editorID)
        {
            if (blob != null)
            {
                tpPassWord = EncryptString(tpPassWord);
                blob.SetStateValue("uPass", tpPassWord, Category.Readable, editorID);
            }
        }

        public static void SetUserName(IDataAccessible blob, string userName, string editorID)
        {
            if (blob != null)
            {
                userName = EncryptString(userName);
                blob.SetStateValue("uName", userName, Category.Readable, editorID);
            }
        }
        #endregion user detail handling

        /// <summary>
        /// Validation happens inside the dialog through logon_ValidateLogonData, so editor may
        /// already be set by the time the dialog closes. Cancel ends the login by throwing
        /// MedicalDeviceLogonException instead of returning.
        /// </summary>
        void StartLogondialog()
        {
            string edDispName = string.Empty;
            if (editor != null)
            {
                edDispName = editor.MyDisplayName;
            }
            LogOnDialog logon = new LogOnDialog(edDispName, editorID);
            logon.GetLogOnUsers += logon_GetLogOnUsers;
            logon.GetTranslation += logon_GetTranslation;
            logon.ValidateLogonData += logon_ValidateLogonData;
            logon.SaveUserData += logon_SaveUserData;
            if (logon.ShowDialog(parentForm) == DialogResult.Cancel)
            {
                throw new MedicalDeviceLogonException("cancel", "Logon cancelled by the user");
            }
        }

        /// <summary>
        /// Only the password-required and password-invalid exceptions open the dialog; any other
        /// exception propagates. If editor is still null afterwards, a MivaTiaLoadException built
        /// from texts 15519 and 10000 is thrown, so callers never receive null.
        /// </summary>
        public IEditor Login()
        {
            try
            {
                LaunchEditor(dataBlob);
            }
            catch (OBMedicalDevicePasswordRequiredException)
            {
                StartLogondialog();
            }
            catch (OBMedicalDevicePasswordInvalidException)
            {
                StartLogondialog();
            }
            if (editor == null)
            {
                string message = obTrans.GetTranslation(15519, "Login cancelled");
                string text = obTrans.GetTranslation(10000, "");
                throw new MivaTiaLoadException(message, text, editorID);
            }
            return editor;
        }

        /// <summary>
        /// Looks up records matching the editor ID, training password and user name. When any
        /// match, the first match's UserID is copied into the new record before it is added with
        /// the entered password, last logon and security level.
        /// </summary>
        void logon_SaveUserData(object sender, ValidateLogonDataEventArgs e)
        {
            IUserDetails logonDetails = dsdl.UserDetailsNew();
            logonDetails.EditorID = e.EditorID;
            logonDetails.OBTP = e.TrainingPassword;
            logonDetails.UserName = e.UserName;
            IUserDetails[] users = dsdl.UserDetailsGet(logonDetails);
            if (users != null && users.Length > 0)
            {
                logonDetails.UserID = users[0].UserID;
            }
            logonDetails.LastLogin = e.LastLogon;
            logonDetails.PUP = e.PassWord;
            logonDetails.SecurityLevel = e.SecLevel;

            dsdl.UserDetailsAdd(logonDetails);
        }

        /// <summary>
        /// Writes the entered user name and training password into the blob first, because the
        /// launch reads credentials from there. On success the login name is remembered, and the
        /// security level from uLevel (lookup default -1) is returned in the args.
        /// </summary>
        void logon_ValidateLogonData(object sender, ValidateLogonDataEventArgs e)
        {
            SetUserName(dataBlob, e.UserName, e.EditorID);
            SetTpPassword(dataBlob, e.TrainingPassword, e.EditorID);
            try
            {
                LaunchEditor(dataBlob);
                SetLoginUserName(e.UserName, appSettings);
                e.SecLevel = DBUtilities.ConvertToInt(dataBlob.GetStateValue("uLevel", -1));
                e.ValidatedOK = true;
            }
            catch (OBMedicalDevicePasswordRequiredException)
            {
                // Adds one line per empty field; for example, both fields empty gives the
                // user-name and the password prompts, each followed by a newline. If both were
                // filled, the minimum-length message is used instead, with %MinLength% replaced by
                // PwdMinLength, which gives "... is 6 characters."
                string notValidated = string.Empty;
                if (string.IsNullOrEmpty(e.UserName))
                {
                    notValidated += obTrans.GetTranslation(10332, "Please enter a user name.") +
                        Environment.NewLine;
                }
                if (string.IsNullOrEmpty(e.TrainingPassword))
                {
                    notValidated += obTrans.GetTranslation(15508, "Please enter a password.") +
                        Environment.NewLine;
                }
                if (notValidated.Length == 0)
                {
                    notValidated = obTrans.GetTranslation(15532, "The minimum length of the password is %MinLength% characters.");
                    notValidated = notValidated.Replace("%MinLength%", (PwdMinLength).ToString(CultureInfo.CurrentCulture));
                }
                e.NotValidatedMessage = notValidated;
                e.ValidatedOK = false;
                // Clears the rejected entries from the blob so that a later launch does not reuse
                // them.
                SetUserName(dataBlob, string.Empty, e.EditorID);
                SetTpPassword(dataBlob, string.Empty, e.EditorID);
            }
            catch (OBMedicalDevicePasswordInvalidException)
            {
                e.NotValidatedMessage = obTrans.GetTranslation(15529, "Please enter a valid unlock pin or password.");
                e.ValidatedOK = false;
                SetUserName(dataBlob, string.Empty, e.EditorID);
                SetTpPassword(dataBlob, string.Empty, e.EditorID);
            }
        }

        /// <summary>
        /// Stores the launcher's result in editor, which Login and logon_ValidateLogonData both
        /// read; launcher exceptions pass through to those callers.
        /// </summary>
        void LaunchEditor(IDataAccessible blob)
        {
            editor = editorLauncher.LaunchEditor(dataBlob);
        }

        /// <summary>
        /// Forwards dialog text requests to OBTranslation, using the dialog's current TransText as
        /// the default.
        /// </summary>
        void logon_GetTranslation(object sender, LoginDialogBase.GetTranslationEventArgs e)
        {
            e.TransText = obTrans.GetTranslation(e.TextID, e.TransText);
        }

        /// <summary>
        /// Fills the dialog's user list from dsdl with a null filter and preselects the
        /// LoginUserName setting that SetLoginUserName saves after a successful validation.
        /// </summary>
        void logon_GetLogOnUsers(object sender, GetLogOnUsersEventArgs e)
        {
            IUserDetails[] users = dsdl.UserDetailsGet(null);
            if (users != null)
            {
                foreach (var u in users)
                {
                    e.AddUser(u);
                }
            }
            e.LastUser = GetLoginUserName(appSettings);
        }

        #region Dispose
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only sets the disposed flag on the first call; later calls do nothing more.
        /// </summary>
        void Dispose(bool disposing)
        {
            if (!disposed)
            {
                disposed = true;
            }
        }
        #endregion Dispose
    }
}
