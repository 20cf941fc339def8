using System;
using System.Windows.Forms;
using MELTAZA.ELNOREN.Applications;
using MELTAZA.ELNOREN.Data;
using MELTAZA.ELNOREN.DataLayer;
using MELTAZA.ELNOREN.Tools;

namespace MELTAZA.ELNOREN.Forms
{
	/// <summary>
	/// The About dialog (Help › About): the About plug-ins that AboutPluginLoader finds, each with
	/// its details control, and the system information (SystemInfoForm).
	/// </summary>
	public class AboutForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListBox listBoxPlugins;
		private System.Windows.Forms.Panel panelDetails;
		private System.Windows.Forms.Button buttonSystemInfo;
		private System.Windows.Forms.Button buttonOK;

		private MELTAZA.ELNOREN.Data.OBTranslation obTranslation;
		private MELTAZA.ELNOREN.DataLayer.IAlveRix dataLayer;

		/// <summary>
		/// The plug-ins are looked for below the program's folder.
		/// </summary>
		public AboutForm(MELTAZA.ELNOREN.DataLayer.IAlveRix dataLayer, MELTAZA.ELNOREN.Data.OBTranslation translation)
		{
			InitializeComponent();

			this.dataLayer = dataLayer;
			this.obTranslation = translation;

			this.Text = GetTranslation(10000, "Datastation");
			this.buttonSystemInfo.Text = GetTranslation(17008, "System information");
			this.buttonOK.Text = GetTranslation(17002, "OK");

			AboutPluginLoader loader = new AboutPluginLoader();
			loader.ObRootDir = Application.StartupPath;
			loader.AppDefPath = Application.StartupPath;
			loader.ObTranslation = translation;
			foreach (IAboutPlugin plugin in loader.LoadPlugIns())
			{
				this.listBoxPlugins.Items.Add(plugin);
			}
			if (this.listBoxPlugins.Items.Count > 0)
			{
				this.listBoxPlugins.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// The plug-ins go with the dialog.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				foreach (object plugin in this.listBoxPlugins.Items)
				{
					IDisposable disposable = plugin as IDisposable;
					if (disposable != null)
					{
						disposable.Dispose();
					}
				}
			}
			base.Dispose(disposing);
		}

		private string GetTranslation(int id, string defValue)
		{
			string text = defValue;
			if (this.obTranslation != null)
			{
				text = this.obTranslation.GetTranslation(id, defValue);
			}
			return text;
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.listBoxPlugins = new System.Windows.Forms.ListBox();
			this.panelDetails = new System.Windows.Forms.Panel();
			this.buttonSystemInfo = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// listBoxPlugins
			// 
			this.listBoxPlugins.Location = new System.Drawing.Point(8, 8);
			this.listBoxPlugins.Name = "listBoxPlugins";
			this.listBoxPlugins.Size = new System.Drawing.Size(460, 69);
			this.listBoxPlugins.TabIndex = 0;
			this.listBoxPlugins.SelectedIndexChanged += new System.EventHandler(this.listBoxPlugins_SelectedIndexChanged);
			// 
			// panelDetails
			// 
			this.panelDetails.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelDetails.Location = new System.Drawing.Point(8, 88);
			this.panelDetails.Name = "panelDetails";
			this.panelDetails.Size = new System.Drawing.Size(462, 192);
			this.panelDetails.TabIndex = 1;
			// 
			// buttonSystemInfo
			// 
			this.buttonSystemInfo.Location = new System.Drawing.Point(8, 292);
			this.buttonSystemInfo.Name = "buttonSystemInfo";
			this.buttonSystemInfo.Size = new System.Drawing.Size(200, 24);
			this.buttonSystemInfo.TabIndex = 2;
			this.buttonSystemInfo.Click += new System.EventHandler(this.buttonSystemInfo_Click);
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(318, 292);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(152, 24);
			this.buttonOK.TabIndex = 3;
			// 
			// AboutForm
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonOK;
			this.ClientSize = new System.Drawing.Size(478, 326);
			this.Controls.Add(this.listBoxPlugins);
			this.Controls.Add(this.panelDetails);
			this.Controls.Add(this.buttonSystemInfo);
			this.Controls.Add(this.buttonOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Shows the selected plug-in's details control; the one shown before is freed.
		/// </summary>
		private void listBoxPlugins_SelectedIndexChanged(object sender, EventArgs e)
		{
			IAboutPlugin plugin = this.listBoxPlugins.SelectedItem as IAboutPlugin;
			if (plugin != null)
			{
				while (this.panelDetails.Controls.Count > 0)
				{
					this.panelDetails.Controls[0].Dispose();
				}
				UserControl details = plugin.ProvidedUserControl;
				details.Dock = DockStyle.Fill;
				this.panelDetails.Controls.Add(details);
			}
		}

		private void buttonSystemInfo_Click(object sender, EventArgs e)
		{
			using (SystemInfoForm systemInfo = new SystemInfoForm())
			{
				systemInfo.MyParent = this;
				systemInfo.DataLayer = this.dataLayer;
				systemInfo.AppInfo = this.listBoxPlugins.Items;
				systemInfo.ObTranslation = this.obTranslation;
				systemInfo.ShowDialog(this);
			}
		}
	}
}
