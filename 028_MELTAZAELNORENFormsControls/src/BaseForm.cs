using System;
using System.Drawing;
using System.Globalization;
using System.ComponentModel;
using System.Windows.Forms;

using MELTAZA.ELNOREN.Applications;
using MELTAZA.ELNOREN.Data;
using MELTAZA.CI;

namespace MELTAZA.ELNOREN.Forms.Controls
{
	/// <summary>
	/// BaseForm is a base class for dialogues
	/// Provides basic methods to adapt dialogues
	/// according to the OB dialogue standards 
	/// as they are specified in the following document:
	/// OB style guide.pdf
	/// 
	/// The base class provides the following methods:
	/// 
	/// Abstract methods for overload:
	///		TranslateUI() 
	///		
	/// </summary>
	public class BaseForm : System.Windows.Forms.Form
	{
		#region Membervariables
		private int homeCompanyID;
		private OBTranslation translation;
		private SoftwareEdition softwareEdition;
		private System.ComponentModel.Container components = null;
		private string pathCurrentUser;
		private string obRootPath;
		#endregion

		#region Concrete controls
		public System.Windows.Forms.Button buttonOK;
		public System.Windows.Forms.Button buttonCancel;
		#endregion

		#region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
		public BaseForm()
		{
			InitializeComponent();
			// -1 means no home company has been assigned; callers set HomeCompanyID before it is
			// passed on.
			homeCompanyID = -1;			
		}
		#endregion

		#region Properties
        /// <summary>
        /// Gets or sets the root path, where OB software is 
        /// installed.
        /// </summary>
		public string OBRootPath
		{
			get
			{
				return this.obRootPath;
			}
			set 
			{
				this.obRootPath = value;
			}
		}

        /// <summary>
        /// Gets or sets the edition of the OB software.
        /// </summary>
		public SoftwareEdition SWEdition
		{
			get
			{
				return this.softwareEdition;
			}
			set
			{
				this.softwareEdition = value;
			}
		}
		
        /// <summary>
        /// Gets or sets a translation object to allow
        /// implementations to get translated dialogue 
        /// forms.
        /// </summary>
		public OBTranslation Translation
		{
			get
			{
				return this.translation;
			}
			// Every assignment re-runs TranslateUI, including overrides in derived forms, so their
			// controls must already exist when this is set.
			set { this.translation = value; TranslateUI(); }
		}

        /// <summary>
        /// Gets or sets the users home compayn id.
        /// </summary>
		public int HomeCompanyID
		{
			get
			{
				return this.homeCompanyID;
			}
			set { this.homeCompanyID = value; }
		}

        /// <summary>
        /// Gets or sets the path to the current user. 
        /// </summary>
		public string PathCurrentUser
		{
			get
			{
				return this.pathCurrentUser;
			}
			set { this.pathCurrentUser = value; }
		}
		#endregion

		#region Concrete methods

        /// <summary>
        /// Compared two string with help of Microsoft string comparer
        /// </summary>
        /// <param name="s1"></param>
        /// <param name="s2"></param>
        /// <returns>true, if strings s1 and s2 equal. Otherweise false</returns>
		protected static bool StrEq(string s1, string s2) 
		{
			bool ret = false;
			// Ordinal and case-insensitive, so the result does not depend on the current culture:
			// "ABC" and "abc" are equal. Two null strings also compare equal.
			if (string.Compare(s1, s2, StringComparison.OrdinalIgnoreCase) == 0)
				ret = true;
			return ret;
		}
		#endregion

		#region Overrides
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        /// <summary>
        /// Help method to get a translated string
        /// for a given id, if translation object
        /// is set. Otherwise returns the content
        /// of parameter txt.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="txt"></param>
        /// <returns>translation or default value</returns>
        protected string GetTranslation(int id, string txt)
        {
            // Untranslated fallback carries the id, e.g. "OK#10011". When a translation object is
            // set, its result replaces this entirely and txt is not used.
            string ret = txt + "#" + id.ToString(CultureInfo.InvariantCulture);
            if (this.Translation != null)
                ret = this.Translation.GetTranslation((long)id);
            return ret;
        }       

        /// <summary>
        /// Sets the arrangement to onboard software standard
        /// </summary>
        protected virtual void InitUI()
        {
            // Derived forms call this base version first, then set their own fonts and sizes.
            this.Font = OBFont.Standard;
            this.BackColor = OBColor.White;
            OBLayout.ActivateXPStyle(this);
        }

        /// <summary>
        /// Initializes dialogue form controls for
        /// multilangual feature
        /// </summary>
        protected virtual void TranslateUI()
        {
			// The current button text is the fallback, so the designer text "OK" or "Cancel" is
			// used when no translation is set.
			buttonOK.Text = GetTranslation(10011, buttonOK.Text);
			buttonCancel.Text = GetTranslation(10012, buttonCancel.Text);
        }
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// buttonOK
			// 
			this.buttonOK.Anchor = (AnchorStyles)((AnchorStyles.Right | AnchorStyles.Bottom));
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonOK.Location = new System.Drawing.Point(432, 160);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(120, 24);
			this.buttonOK.TabIndex = 0;
			this.buttonOK.Text = "OK";
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = (AnchorStyles)((AnchorStyles.Right | AnchorStyles.Bottom));
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonCancel.Location = new System.Drawing.Point(560, 160);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(120, 24);
			this.buttonCancel.TabIndex = 1;
			this.buttonCancel.Text = "Cancel";
			// 
			// BaseForm
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(698, 196);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.HelpButton = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "BaseForm";
			this.ShowInTaskbar = false;
			this.Text = "BaseForm";
			this.ResumeLayout(false);
		}
		#endregion
    }
}
