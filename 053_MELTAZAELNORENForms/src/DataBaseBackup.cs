using System;
using System.Windows.Forms;
using MELTAZA.ELNOREN.Applications;
using MELTAZA.ELNOREN.Tools;

namespace MELTAZA.ELNOREN.Forms
{
	/// <summary>
	/// The database options' backup/restore dialog: the program's backup dialog on the database and
	/// settings that the options show. Its texts are asked of GetTranslation, which the options pass
	/// on to their own host.
	/// </summary>
	public class DataBaseBackup : BackupDialog
	{
		public event EventHandler<GetTranslationEventArgs> GetTranslation;

		public DataBaseBackup(IDBConnectionParameter connectionParameter, IApplicationSettings appSettings)
		{
			ConnectionParameter = connectionParameter;
			AppSettings = appSettings;
		}

		/// <summary>
		/// Translates the title and hands the database and settings to the backup page, whose own
		/// texts are asked of GetTranslation too.
		/// </summary>
		public new void TranslateUI()
		{
			Text = OnGetTranslation(13089, "Database backup/restore");
			foreach (Control control in Controls)
			{
				IOBDataBaseBackup page = control as IOBDataBaseBackup;
				if (page != null)
				{
					page.GetTranslation += new EventHandler<GetTranslationEventArgs>(page_GetTranslation);
				}
			}
			InitializeOBDataBaseBackup();
		}

		private string OnGetTranslation(int id, string defaultText)
		{
			GetTranslationEventArgs e = new GetTranslationEventArgs(id, defaultText);
			page_GetTranslation(this, e);
			return e.TransText;
		}

		private void page_GetTranslation(object sender, GetTranslationEventArgs e)
		{
			if (GetTranslation != null)
			{
				GetTranslation(sender, e);
			}
		}
	}
}
