/*
 * Base dialog for login forms that asks its owner for translated UI text through the
 * GetTranslation event. OnGetTranslation packs a text ID and a default text into
 * GetTranslationEventArgs, raises the event, and returns whatever TransText the handler leaves
 * behind. The default text is kept when no handler changes it. StrEq gives derived dialogs an
 * ordinal comparison for password entries.
 */
using System;
using System.Windows.Forms;
using MELTAZA.ELNOREN.Forms;
using MELTAZA.ELNOREN.Forms.Tools;

namespace MELTAZA.ELNOREN.Forms
{
    public partial class LoginDialogBase : DialogFormBase
    {
        public LoginDialogBase()
        {
            InitializeComponent();
        }

        #region event GetTranslation
        protected const int PwdMinLength = 6;
        
        public class GetTranslationEventArgs : EventArgs
        {
            string transText;
            int textID;

            public GetTranslationEventArgs(int textID, string defaultText) : this()
            {
                this.textID = textID;
                this.transText = defaultText;
            }

            public GetTranslationEventArgs(int textID) : this()
            {
                this.textID = textID;
            }

            /// <summary>
            /// Starting state is TextID -1 and an empty text; the one-argument constructor chains
            /// here, so its text stays empty.
            /// </summary>
            public GetTranslationEventArgs()
            {
                textID = -1;
                transText = string.Empty;
            }

            public string TransText
            {
                get { return transText; }
                set { transText = value; }
            }

            public int TextID
            {
                get { return textID; }
                set { textID = value; }
            }
        }

        public event EventHandler<GetTranslationEventArgs> GetTranslation;
        #endregion event GetTranslation

        /// <summary>
        /// True only when pwd1 is non-null and ordinally equal to pwd2, so a null first argument
        /// never matches, and "abc" against "ABC" gives false.
        /// </summary>
        protected static bool StrEq(string pwd1, string pwd2)
        {
            bool retVal = false;
            if ((pwd1 != null) && (string.Compare(pwd1, pwd2, StringComparison.Ordinal) == 0))
            {
                retVal = true;
            }
            return retVal;
        }

        /// <summary>
        /// With no subscriber the default txt is returned untouched; a subscriber may overwrite
        /// TransText on the shared args object, which is read back after the call.
        /// </summary>
        protected virtual string OnGetTranslation(int id, string txt)
        {
            string translation = txt;
            if (GetTranslation != null)
            {
                GetTranslationEventArgs args =
                    new GetTranslationEventArgs(id, txt);
                GetTranslation(this, args);
                translation = args.TransText;
            }
            return translation;
        }

        protected virtual void TranslateUI()
        {
        }
    }
}
