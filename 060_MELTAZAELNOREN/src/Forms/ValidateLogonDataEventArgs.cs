using System;

namespace MELTAZA.ELNOREN.Forms
{
    /// <summary>
    /// Requested by the event ValidateLogonData
    /// </summary>
    public class ValidateLogonDataEventArgs : EventArgs
    {
        #region Fields (7)

        /// <summary>
        /// Field names differ from the properties: lastLogin backs LastLogon, and trainingPassWord
        /// backs TrainingPassword.
        /// </summary>
        private DateTime lastLogin;
        private string passWord;
        private string userName;
        private string trainingPassWord;
        private string editorID;
        private int secLevel;
        private string notValidatedMessage;
        private bool validatedOK;

        #endregion Fields

        #region Constructors (2)

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="userName">user name</param>
        /// <param name="passWord">assigned password</param>
        /// <param name="editorID">editor id of an EvvoDor application</param>
        public ValidateLogonDataEventArgs(string userName, string passWord, string editorID)
            : this()
        {
            this.userName = userName;
            // The constructor's passWord argument is stored as TrainingPassword, not as PassWord.
            // PassWord is filled in later with the new personal password.
            this.trainingPassWord = passWord;
            this.editorID = editorID;
        }

        /// <summary>
        /// Default Constructor
        /// </summary>
        public ValidateLogonDataEventArgs()
        {
            // -1 marks a security level the handler has not assigned yet.
            secLevel = -1;
            editorID = string.Empty;
            userName = string.Empty;
            passWord = string.Empty;
            trainingPassWord = string.Empty;
            // A handler must set ValidatedOK to true. If no handler is attached, every sign-in
            // fails, and the shown message is whatever NotValidatedMessage holds, empty by
            // default.
            validatedOK = false;
            notValidatedMessage = string.Empty;
            // This starts at construction time. LogOnDialog sets it again only after a new
            // password is accepted.
            lastLogin = DateTime.Now;
        }

        #endregion Constructors

        #region Properties (7)

        /// <summary>
        /// gets or sets the security level of the valiadted user
        /// </summary>
        public int SecLevel
        {
            set
            {
                secLevel = value;
            }
            get
            {
                return secLevel;
            }
        }

        /// <summary>
        /// gets or sets the training password
        /// </summary>
        public string TrainingPassword
        {
            set
            {
                trainingPassWord = value;
            }
            get
            {
                return trainingPassWord;
            }
        }

        /// <summary>
        /// gets or sets the last successful login of the validated user
        /// </summary>
        public DateTime LastLogon
        {
            set
            {
                lastLogin = value;
            }
            get
            {
                return lastLogin;
            }
        }

        /// <summary>
        /// gets or sets the editor id of an OB Soft
        /// </summary>
        public string EditorID
        {
            set
            {
                editorID = value;
            }
            get
            {
                return editorID;
            }
        }

        /// <summary>
        /// gets or sets a custom message in case of not validated login
        /// </summary>
        public string NotValidatedMessage
        {
            set
            {
                notValidatedMessage = value;
            }
            get
            {
                return notValidatedMessage;
            }
        }

        /// <summary>
        /// gets or sets the personal user password (OBPP)
        /// </summary>
        public string PassWord
        {
            // Empty until the new password dialog returns OK. SaveUserData handlers read it then.
            set
            {
                passWord = value;
            }
            get
            {
                return passWord;
            }
        }

        /// <summary>
        /// gets or sets the user name 
        /// </summary>
        public string UserName
        {
            set
            {
                userName = value;
            }
            get
            {
                return userName;
            }
        }

        /// <summary>
        /// gets or sets if an entering login data are OK
        /// </summary>
        public bool ValidatedOK
        {
            set
            {
                validatedOK = value;
            }
            get
            {
                return validatedOK;
            }
        }

        #endregion Properties
    }
}
