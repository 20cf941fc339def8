using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml;

using MELTAZA.ELNOREN.Applications;
using MELTAZA.ELNOREN.Data;
using MELTAZA.ELNOREN.DataLayer;
using MELTAZA.ELNOREN.Editors;
using MELTAZA.ELNOREN.Forms.Controls;
using MELTAZA.ELNOREN.Tools;

namespace MELTAZA.ELNOREN.Forms {
	/// <summary>
	/// The Debug menu (shown by the start's switch /debug): the program's config files, the open
	/// job's order, the merged menus, the software edition, the e-mail replies to the customer,
	/// library value sets and a restart.
	/// </summary>
	public partial class frmMain {
		#region member variables
		/// <summary>
		/// The library value sets read back from the database since the start, shown by View
		/// Library Value Sets.
		/// </summary>
		private readonly List<ILibraryValueSet> retrievedLibraryValueSets = new List<ILibraryValueSet>();
		#endregion

		/// <summary>
		/// Whether the Debug menu is shown.
		/// </summary>
		public bool DebugMenuVisible
		{
			get { return mnuDebug.Available; }
			set { mnuDebug.Available = value; }
		}

		private ApplicationSettings DebugSettings
		{
			get { return appSettings ?? new ApplicationSettings(Assembly.GetExecutingAssembly().GetName()); }
		}

		#region config files
		/// <summary>
		/// Writes the program's config files (DataStation.config of all users and of the current
		/// user, which ApplicationSettings reads) through XMLReadWrite: each setting that the start
		/// reads and a file lacks is added with the value the program uses without it; settings
		/// already there stay. Shows what the files hold when read back.
		/// </summary>
		private void CreateConfigFiles()
		{
			ApplicationSettings settings = DebugSettings;
			// Settings changed but not yet written go into the files first: the files are read
			// back into the settings at the end.
			settings.WriteSettings();
			Dictionary<string, string> machine = new Dictionary<string, string>();
			machine.Add("DatabaseSystem", ((int)DbmsSys.SqlServerCe).ToString());
			machine.Add("SqlCeFilename", Program.DefaultDatabaseFile);
			machine.Add("SQLServer", "");
			machine.Add("SQLDatabase", "");
			machine.Add("SQLLogin", "");
			machine.Add("SQLPassword", "");
			machine.Add("DatabaseConnectionMethod", ((int)DbConnectionMethod.DefaultConnection).ToString());
			Dictionary<string, string> user = new Dictionary<string, string>();
			user.Add("LoginUserName", "");
			string configFile = Assembly.GetExecutingAssembly().GetName().Name + ".config";
			StringBuilder report = new StringBuilder();
			report.Append(WriteConfigFile(Path.Combine(settings.PathAllUsers, configFile), "MachineSettings", machine));
			report.Append(WriteConfigFile(Path.Combine(settings.PathCurrentUser, configFile), "UserSettings", user));
			settings.ReadSettings();
			MessageBox.Show(this, report.ToString(), mnuCreateConfigFiles.Text.Replace("&", ""), MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		/// <summary>
		/// Adds the settings a config file lacks to its section (creating file and section where
		/// missing) and returns the file's section as read back.
		/// </summary>
		private static string WriteConfigFile(string fileName, string section, Dictionary<string, string> settings)
		{
			XMLReadWrite config = new XMLReadWrite();
			if (File.Exists(fileName))
			{
				config.LoadXml(fileName);
			}
			if (config.GetNode("") == null)
			{
				config.CreateXMLDocument("AppSettings", fileName);
			}
			if (config.GetNode(section) == null)
			{
				XmlNode root = config.GetNode("");
				root.AppendChild(root.OwnerDocument.CreateElement(section));
			}
			foreach (KeyValuePair<string, string> setting in settings)
			{
				if (config.GetNode(section + "/" + setting.Key) == null)
				{
					config.AddNode(section, setting.Key, setting.Value);
				}
			}
			Directory.CreateDirectory(Path.GetDirectoryName(fileName));
			config.SaveXmlDoc(fileName);

			XMLReadWrite written = new XMLReadWrite();
			written.LoadXml(fileName);
			StringBuilder report = new StringBuilder(fileName + Environment.NewLine);
			foreach (XmlNode setting in written.GetNode(section).ChildNodes)
			{
				report.AppendLine("    " + setting.Name + " = " + written.GetNodeInnerText(section + "/" + setting.Name));
			}
			return report.ToString();
		}
		#endregion

		#region order
		/// <summary>
		/// Sends the open job's order: the job is saved (which stores its order), and the order is
		/// marked sent now, in the database and in the job's blob; the job's data then shows in
		/// the blob viewer.
		/// </summary>
		private void SendOrder()
		{
			if (openJob == null)
			{
				MessageBox.Show(this, "No job is open.", mnuDebugOrder.Text.Replace("&", ""), MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			if (!SaveJob())
			{
				return;
			}
			IDataBlobOrderSection order = openJobBlob.GetMostRecentOrder();
			if (order == null || order.OrderID < 0)
			{
				MessageBox.Show(this, "The job has no stored order.", mnuDebugOrder.Text.Replace("&", ""), MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			DateTime sent = DateTime.Now;
			alveRix.OrderDateSent("DateSent", order.OrderID, sent);
			openJobBlob.SetParentOrderValue("DateSent", order.OrderID, sent);
			if (patientDetails != null)
			{
				patientDetails.UpdateJobList(patientDetails.CurrentPatient);
			}
			new BlobViewerFrm(openJobBlob).Show(this);
		}
		#endregion

		#region merged menus
		/// <summary>
		/// Lists the main menu's entries as merged, in their order: merge index, text, global name
		/// and the screens whose entries act through each.
		/// </summary>
		private void ShowMergeOrder()
		{
			StringBuilder list = new StringBuilder();
			ListMergeOrder(mnuStripMain.Items, "", list);
			using (Form form = new Form())
			{
				TextBox text = new TextBox();
				text.Multiline = true;
				text.ReadOnly = true;
				text.ScrollBars = ScrollBars.Both;
				text.WordWrap = false;
				text.Dock = DockStyle.Fill;
				text.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 9F);
				text.Text = list.ToString();
				Button close = new Button();
				close.Text = "OK";
				close.Dock = DockStyle.Bottom;
				close.DialogResult = DialogResult.OK;
				form.Controls.Add(text);
				form.Controls.Add(close);
				form.CancelButton = close;
				form.Shown += delegate { text.Select(0, 0); };
				form.Text = mnuDebugShowMergeOrder.Text;
				form.ClientSize = new System.Drawing.Size(640, 600);
				form.StartPosition = FormStartPosition.CenterParent;
				form.ShowDialog(this);
			}
		}

		private void ListMergeOrder(ToolStripItemCollection items, string indent, StringBuilder list)
		{
			foreach (ToolStripItem item in items)
			{
				IOBLinkableMenu menu = item as IOBLinkableMenu;
				list.Append(indent + item.MergeIndex + "  " + item.Text.Replace("&", ""));
				if (menu != null)
				{
					list.Append("  [" + menu.GlobalMenuName + "]");
					foreach (EquivalentMenuLink link in MenuList)
					{
						if (link.MainEntry == menu)
						{
							foreach (IOBLinkableMenu equivalent in link.EquivalentMenuItems)
							{
								list.Append(" " + equivalent.OwnerName);
							}
						}
					}
				}
				list.AppendLine(item.Available ? "" : "  (hidden)");
				ToolStripDropDownItem dropDown = item as ToolStripDropDownItem;
				if (dropDown != null)
				{
					ListMergeOrder(dropDown.DropDownItems, indent + "    ", list);
				}
			}
		}
		#endregion

		#region software edition
		/// <summary>
		/// Chooses the software edition among those the licence grants (SynoRa): the granted one,
		/// or Standard below a granted Professional or Production. Another is refused.
		/// </summary>
		private void ChooseSoftwareEdition(object item)
		{
			SoftwareEdition wanted = SoftwareEdition.StandardEdition;
			if (item == mnuDebugSoftwareEditionProfessional)
			{
				wanted = SoftwareEdition.Professional;
			}
			else if (item == mnuDebugSoftwareEditionProduction)
			{
				wanted = SoftwareEdition.Production;
			}
			bool standardOnly = SynoRa.StandardEditionOnly;
			SynoRa.StandardEditionOnly = false;
			SoftwareEdition granted = SynoRa.ValidSoftwareEdition;
			if (wanted == granted)
			{
				standardOnly = false;
			}
			else if (wanted == SoftwareEdition.StandardEdition && (granted == SoftwareEdition.Professional || granted == SoftwareEdition.Production))
			{
				standardOnly = true;
			}
			else
			{
				MessageBox.Show(this, "The licence grants the edition " + granted + ", not " + wanted + ".", mnuDebugSoftwareEdition.Text,
					MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			SynoRa.StandardEditionOnly = standardOnly;
			SoftwareEdition edition = SynoRa.ValidSoftwareEdition;
			mnuDebugSoftwareEditionStandard.Checked = edition == SoftwareEdition.StandardEdition;
			mnuDebugSoftwareEditionProfessional.Checked = edition == SoftwareEdition.Professional;
			mnuDebugSoftwareEditionProduction.Checked = edition == SoftwareEdition.Production;
		}
		#endregion

		#region e-mail replies
		/// <summary>
		/// Sends the customer an e-mail reply about the open job: EmailReply asks for the address
		/// (the job's company's) and the shipping date, the mail client takes the message, and
		/// EmailNote shows where it went. The item chosen (Import, Manufacturing, Close) tells
		/// what the reply is about.
		/// </summary>
		private void ConfirmEmail(ToolStripItem item)
		{
			EmailReplyRequestType requestType = EmailReplyRequestType.SendStatusClosed;
			if (item == mnuDebugConfirmEmailImport)
			{
				requestType = EmailReplyRequestType.import;
			}
			else if (item == mnuDebugConfirmEmailManufacturing)
			{
				requestType = EmailReplyRequestType.manufacturingReady;
			}
			string title = mnuDebugConfirmEmail.Text + ": " + item.Text;
			if (openJob == null)
			{
				MessageBox.Show(this, "No job is open.", title, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			IAddressDetails address = ParentAddress(ParentDataLevel.CompanyLevel);
			using (EmailReply reply = new EmailReply(DSTranslation))
			{
				reply.DialogTitle = title;
				reply.EmailAddress = address != null ? address.Email : "";
				if (reply.ShowDialog(this) != DialogResult.OK)
				{
					return;
				}
				OBEmailContent mail = EmailReplyContent(requestType, reply.EmailAddress, reply.ShippingDate);
				string file = DataStation.Stubs.MailClientStandIn.Send(mail, Path.Combine(DebugSettings.PathCurrentUser, "Outbox"));
				using (EmailNote note = new EmailNote())
				{
					note.Text = title;
					note.Description = "The e-mail reply was handed to the mail client.";
					note.EmailLabel = "To";
					note.EmailText = mail.To;
					note.SubjectLabel = "Subject";
					note.SubjectText = mail.Subject;
					note.WarningLabel = "No mail client sends from this machine: the message waits in the file below.";
					note.FilePathLabel = "File";
					note.FilePathText = file;
					note.ShowDialog(this);
				}
			}
		}

		/// <summary>
		/// The e-mail reply to the job's company: that the job was received, is ready with its
		/// shipping date, or is closed.
		/// </summary>
		private OBEmailContent EmailReplyContent(EmailReplyRequestType requestType, string address, DateTime shippingDate)
		{
			string job = ("Job " + Convert.ToString(openJobBlob.GetParentValue(ParentDataLevel.JobLevel, "CustomersJobRef", openJob.CustomersJobRef))).Trim();
			string company = Convert.ToString(openJobBlob.GetParentValue(ParentDataLevel.CompanyLevel, "CompanyName", ""));
			ICompanyDetails homeCompany = FindHomeCompany();
			OBEmailContent mail = new OBEmailContent();
			mail.To = address;
			mail.ToAlias = company;
			string news;
			switch (requestType)
			{
				case EmailReplyRequestType.import:
					mail.Subject = job + ": received";
					news = "has been received on " + DateTime.Today.ToShortDateString() + ".";
					break;
				case EmailReplyRequestType.manufacturingReady:
					mail.Subject = job + ": ready, shipping on " + shippingDate.ToShortDateString();
					news = "has been manufactured and will be shipped on " + shippingDate.ToShortDateString() + ".";
					break;
				default:
					mail.Subject = job + ": closed";
					news = "has been closed.";
					break;
			}
			mail.BodyText = "Dear " + company + "," + Environment.NewLine + Environment.NewLine + job + " " + news +
				Environment.NewLine + Environment.NewLine + (homeCompany != null ? homeCompany.CompanyName : "");
			return mail;
		}
		#endregion

		#region library value sets
		/// <summary>
		/// Collects the open job's values (those of simple types, current versions) into a library
		/// value set of the job's type, named by the job's reference (or, without one, the time it
		/// was collected); stores it in the database and
		/// reads the job type's sets back, which View Library Value Sets then shows.
		/// </summary>
		private void CollectLibraryValueSets()
		{
			if (openJob == null)
			{
				MessageBox.Show(this, "No job is open.", mnuDebugCollectLibraryValueSets.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			CommitShownEditor();
			MELTAZA.ELNOREN.Data.LibraryValueSet set = new MELTAZA.ELNOREN.Data.LibraryValueSet();
			set.LibraryValueSetType = openJob.JobType;
			set.LibraryValueSetName = Convert.ToString(openJobBlob.GetParentValue(ParentDataLevel.JobLevel, "CustomersJobRef", openJob.CustomersJobRef));
			if (string.IsNullOrEmpty(set.LibraryValueSetName))
			{
				set.LibraryValueSetName = "Collected " + DateTime.Now.ToString("s");
			}
			DataSet jobData = openJobBlob.GetJobDataSet(SerialiseMode.smSerialiseNoElements);
			foreach (DataRow row in jobData.Tables["BlobDataTable"].Rows)
			{
				object value = row.RowState == DataRowState.Deleted ? null : row["Value"];
				if (value != null && (value is string || value is DateTime || value.GetType().IsPrimitive) && !true.Equals(row["IsSerialised"]) &&
					Convert.ToString(row["VersionLabel"]).Length == 0 && (row["Timestamp"] is DBNull || (DateTime)row["Timestamp"] == DateTime.MinValue))
				{
					DataRow[] package = jobData.Tables["BlobPackageTable"].Select("PackageID = " + Convert.ToInt32(row["PackageID"]));
					if (package.Length == 0)
					{
						set.SetValue(row["Key"].ToString(), value);
					}
					else
					{
						set.SetValue(row["Key"].ToString(), value, package[0]["PackageGroup"].ToString(), package[0]["PackageName"].ToString());
					}
				}
			}
			LibraryValueSetQueryEventArgs save = new LibraryValueSetQueryEventArgs();
			save.LibraryValueSetsToProcess.Add(set);
			alveRix.LibraryValueSetSaveRequired(save);

			LibraryValueSetQueryEventArgs query = new LibraryValueSetQueryEventArgs();
			query.LibraryValueSetDefinition = set;
			alveRix.LibraryValueSetQueryOfType(query);
			LibraryValueSetQueryEventArgs load = new LibraryValueSetQueryEventArgs();
			load.LibraryValueSetsToProcess = query.LibraryValueSetsReturned;
			alveRix.LibraryValueSetLoadRequired(load);
			foreach (ILibraryValueSet loaded in load.LibraryValueSetsReturned)
			{
				retrievedLibraryValueSets.RemoveAll(delegate(ILibraryValueSet s) {
					return s.LibraryValueSetType == loaded.LibraryValueSetType && s.LibraryValueSetName == loaded.LibraryValueSetName; });
				retrievedLibraryValueSets.Add(loaded);
			}
			MessageBox.Show(this, "The library value set " + set.LibraryValueSetName + " (" + set.AllLibraryValues.Count + " values) was stored; " +
				load.LibraryValueSetsReturned.Count + " set(s) of the type " + set.LibraryValueSetType + " were read back.",
				mnuDebugCollectLibraryValueSets.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		private void ViewLibraryValueSets()
		{
			using (FrmLibraryValueSetViewer viewer = new FrmLibraryValueSetViewer())
			{
				viewer.Text = mnuDebugViewLibraryValueSets.Text.Replace("&", "");
				viewer.LibraryValueSets = retrievedLibraryValueSets;
				viewer.ShowDialog(this);
			}
		}
		#endregion

		/// <summary>
		/// Closes the open job (offering to save it) and starts the program anew.
		/// </summary>
		private void RestartProgram()
		{
			if (CloseOpenJob())
			{
				Application.Restart();
			}
		}
	}
}
