/*
 * Tests drive the main window's Debug menu by clicking its items while a WinForms timer hands each
 * visible modal dialog to a handler the test supplies. WithOpenJob builds a new Compact database
 * file holding a company, a patient and a job, writes a definitions file that links the job type
 * to a knee editor in the test assembly, and opens the job in the main window. The tests check
 * that the config files are written and read back, that an open job's values are collected and
 * listed, that e-mail replies are sent, that the edition choice is limited and that an address is
 * checked. The config test saves the settings files first and restores them afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MELTAZA.ELNOREN;
using MELTAZA.ELNOREN.Applications;
using MELTAZA.ELNOREN.Data;
using MELTAZA.ELNOREN.DataLayer;
using MELTAZA.ELNOREN.Forms;
using MELTAZA.ELNOREN.Tools;
using Xunit;

namespace DataStation.Tests
{
	/// <summary>
	/// The main window's Debug menu (shown by the start's switch /debug).
	/// </summary>
	public class DebugTests
	{
		/// <summary>
		/// Clicks an entry of the Debug menu (by the path of its names below it), answering each
		/// dialog that comes up on the way with the handler given.
		/// </summary>
		static void Click(frmMain form, Action<Form> dialog, params string[] path)
		{
			// Shows the Debug menu, as the /debug switch would, before its items are looked up by
			// name.
			form.DebugMenuVisible = true;
			ToolStripMenuItem item = (ToolStripMenuItem)form.Controls.OfType<MenuStrip>().Single().Items["mnuDebug"];
			foreach (string name in path)
			{
				// Each name is looked up among the drop-down items of the entry found before it,
				// so the path runs from a submenu down to the item. A name that is not found gives
				// null, and the next lookup or the click then throws.
				item = (ToolStripMenuItem)item.DropDownItems[name];
			}
			// The timer is started before PerformClick because a modal dialog runs its own message
			// loop, and that loop still processes the ticks. PerformClick returns only after the
			// dialogs have closed. Any modal form left open is passed to the handler again on the
			// next tick, 100 ms later, so handlers must tell a dialog they have already answered
			// from a new one.
			Timer timer = new Timer();
			timer.Interval = 100;
			timer.Tick += delegate {
				// ToList copies the forms first because a handler that closes a form changes
				// Application.OpenForms during the loop.
				foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
				{
					dialog(f);
				}
			};
			timer.Start();
			item.PerformClick();
			timer.Dispose();
		}

		static void CloseIt(Form dialog)
		{
			dialog.Close();
		}

		static T Find<T>(Form form, string name) where T : Control
		{
			// Searches nested child controls too, and Single throws unless exactly one control has
			// the name.
			return (T)form.Controls.Find(name, true).Single();
		}

		/// <summary>
		/// The main window on a new database with the company Orthopaedie Nord (e-mail
		/// werkstatt@example.org), its patient and her open job R-17 of a knee editor from this
		/// assembly, which fills in the knee's values.
		/// </summary>
		static frmMain WithOpenJob()
		{
			// Each call gets its own temporary file, so tests never share a database.
			string file = Path.Combine(Path.GetTempPath(), "ds-debug-" + Guid.NewGuid().ToString("N") + ".sdf");
			DBConnectionParameter connection = new DBConnectionParameter();
			connection.DatabaseFilename = file;
			// EnsureDBStatus creates the schema in the file before InitDatabase opens it, with the
			// file's folder and name given separately.
			new DBConfigureCE(connection, AlveRixSchema.Load()).EnsureDBStatus();
			AlveRix alveRix = new AlveRix();
			alveRix.InitDatabase(DbmsSys.pocketpc.ToString(), Path.GetDirectoryName(file), Path.GetFileName(file), "", "");
			ICompanyDetails company = alveRix.CompanyNew();
			company.CompanyName = "Orthopaedie Nord";
			IAddressDetails address = alveRix.AddressNew();
			address.Email = "werkstatt@example.org";
			IPatientDetails patient = alveRix.PatientNew();
			patient.LastName = "Berger";
			// CompanyAdd returns the id that becomes the patient's CompanyID. The patient is then
			// read back by what PatientAdd returns, so that PatientID comes from the database.
			patient.CompanyID = alveRix.CompanyAdd(company, address, false);
			patient = alveRix.PatientGet(alveRix.PatientAdd(patient, alveRix.AddressNew(), false), DateTime.MinValue)[0];
			IJobIndex job = alveRix.JobNew();
			job.PatientID = patient.PatientID;
			job.CustomersJobRef = "R-17";
			job.JobType = "Sample";
			DataBlob blob = new DataBlob();
			blob.NewJob = true;
			alveRix.SetDataBlobHeadData(job, blob, patient.CompanyID);

			string definitions = Path.Combine(Path.GetTempPath(), "ds-debug-" + Guid.NewGuid().ToString("N") + ".pkd");
			// The job's JobType "Sample" must match jobTypeID here, because the configuration for
			// the job is looked up below by "Sample"; that configuration names the editor class
			// KneeReportEditor in Tests.dll.
			File.WriteAllText(definitions, "<OBDefinition><Application><id>Knee</id></Application><JobTypeDefinition><id>Sample</id></JobTypeDefinition>" +
				"<EditorDefinition><id>Knee</id><version>1.0</version><editorDLL>Tests.dll</editorDLL><editorClassName>DataStation.Tests.KneeReportEditor</editorClassName></EditorDefinition>" +
				"<JobTypeConfiguration><id>Knee</id><applicationID>Knee</applicationID><jobTypeID>Sample</jobTypeID><preferenceForDefault>0</preferenceForDefault>" +
				"<JobTypeConfigurationItem><id>Knee</id><editorID>Knee</editorID><editorVersion>1.0</editorVersion><displayOrder>0</displayOrder></JobTypeConfigurationItem>" +
				"</JobTypeConfiguration></OBDefinition>");
			ApplicationContentsManager contents = new ApplicationContentsManager(Application.StartupPath);
			contents.PopulateFromXML(definitions);
			frmMain form = new frmMain(alveRix);
			// OpenJob must succeed, or every test built on this helper fails at this point.
			Assert.True(form.OpenJob(job, blob, contents.GetJobTypeDefinition("Sample").FindDefaultConfiguration()));
			return form;
		}

		[Fact]
		public void CreateConfigFilesAddsTheSettingsTheStartReadsAndKeepsThoseThere()
		{
			ApplicationSettings settings = new ApplicationSettings(typeof(frmMain).Assembly.GetName());
			string machine = Path.Combine(settings.PathAllUsers, "DataStation.config");
			string user = Path.Combine(settings.PathCurrentUser, "DataStation.config");
			// Stores each file's current text, or null when the file is absent, so the finally
			// block can restore the state found.
			string[] before = { File.Exists(machine) ? File.ReadAllText(machine) : null, File.Exists(user) ? File.ReadAllText(user) : null };
			try
			{
				File.Delete(machine);
				// Creates the user settings folder so the write below succeeds when the folder is
				// not there yet.
				Directory.CreateDirectory(settings.PathCurrentUser);
				File.WriteAllText(user, "<AppSettings><UserSettings><LoginUserName>anna</LoginUserName></UserSettings></AppSettings>");
				using (frmMain form = new frmMain())
				{
					Click(form, CloseIt, "mnuCreateConfigFiles");
				}

				XMLReadWrite written = new XMLReadWrite();
				written.LoadXml(machine);
				Assert.Equal("0", written.GetNodeInnerText("MachineSettings/DatabaseSystem"));
				Assert.EndsWith("DataStation.sdf", written.GetNodeInnerText("MachineSettings/SqlCeFilename"));
				Assert.NotNull(written.GetNode("MachineSettings/SQLServer"));
				Assert.Equal("0", written.GetNodeInnerText("MachineSettings/DatabaseConnectionMethod"));
				written.LoadXml(user);
				Assert.Equal("anna", written.GetNodeInnerText("UserSettings/LoginUserName"));
				// The program's settings read them.
				ApplicationSettings read = new ApplicationSettings(typeof(frmMain).Assembly.GetName());
				Assert.Equal(0, read.getMachineSettingInt("DatabaseSystem", -1));
				Assert.Equal("anna", read.GetUserSetting("LoginUserName"));
			}
			finally
			{
				// Pairs each path with its saved text. A null means the file did not exist before,
				// so it is deleted again.
				foreach (KeyValuePair<string, string> file in new[] { machine, user }.Zip(before, (f, b) => new KeyValuePair<string, string>(f, b)))
				{
					if (file.Value == null)
					{
						File.Delete(file.Key);
					}
					else
					{
						File.WriteAllText(file.Key, file.Value);
					}
				}
			}
		}

		[Fact]
		public void TheOpenJobsValuesAreCollectedIntoTheDatabaseAndListedInTheViewer()
		{
			List<string> sets = new List<string>();
			Dictionary<string, object> values = new Dictionary<string, object>();
			using (frmMain form = WithOpenJob())
			{
				Click(form, CloseIt, "mnuDebugCollectLibraryValueSets");
				// The viewer is closed inside the handler so that PerformClick returns; left open,
				// it would be passed to the handler again on every tick.
				Click(form, delegate(Form viewer) {
					ComboBox list = Find<ComboBox>(viewer, "cmbLibraryValueSets");
					sets.AddRange(list.Items.Cast<object>().Select(s => s.ToString()));
					foreach (ILibraryValue value in ((ILibraryValueSet)list.SelectedItem).AllLibraryValues)
					{
						values[value.Key] = value.Value;
					}
					viewer.Close();
				}, "mnuDebugViewLibraryValueSets");
			}
			// There is one set, named by the job type and the customer's job reference: Sample and
			// R-17.
			Assert.Equal(new[] { "Sample:R-17" }, sets);
			// Read back from the database, each in its type's table.
			Assert.Equal("000300", values["Serialnumber"]);
			// Assert.Equal compares an int with an object here, so a boxed long or the string
			// "200" would fail; the value must come back as an int.
			Assert.Equal(200, values["MaxToeHeelLoad"]);
			Assert.Equal("72 kg", values["PatientWeight"]);
		}

		[Fact]
		public void TheBlobViewerShowsOnlyModifiedOrderDataOfAJobWithoutOrders()
		{
			// Passes if showing the viewer for an empty DataBlob and ticking the box throw
			// nothing.
			using (BlobViewerFrm viewer = new BlobViewerFrm(new DataBlob()))
			{
				viewer.Show();
				Find<CheckBox>(viewer, "chkOrderDataShowModified").Checked = true;
			}
		}

		/// <summary>
		/// Takes the mail file that the e-mail note shows (as the mail client wrote it) and closes
		/// the note.
		/// </summary>
		static void TakeMail(Form note, List<string> mails)
		{
			// The note's text box names the mail file; its text is kept and the file is deleted.
			string mail = Find<TextBox>(note, "textBoxFilePath").Text;
			mails.Add(File.ReadAllText(mail));
			File.Delete(mail);
			note.Close();
		}

		[Fact]
		public void TheEmailRepliesTellTheJobsCompanyThatItsJobIsReceivedReadyOrClosed()
		{
			List<string> mails = new List<string>(), offered = new List<string>();
			Action<Form> send = delegate(Form dialog) {
				// Checking for DialogResult.None keeps a reply that has been answered but is still
				// closing from being counted again on the next tick. Setting DialogResult closes
				// the modal form.
				if (dialog is EmailReply && dialog.DialogResult == DialogResult.None)
				{
					offered.Add(((EmailReply)dialog).EmailAddress);
					((EmailReply)dialog).ShippingDate = new DateTime(2031, 5, 6);
					dialog.DialogResult = DialogResult.OK;
				}
				else if (dialog is EmailNote && dialog.Visible)
				{
					TakeMail(dialog, mails);
				}
			};
			using (frmMain form = WithOpenJob())
			{
				Click(form, send, "mnuDebugConfirmEmail", "mnuDebugConfirmEmailImport");
				Click(form, send, "mnuDebugConfirmEmail", "mnuDebugConfirmEmailManufacturing");
				Click(form, send, "mnuDebugConfirmEmail", "mnuDebugConfirmEmailClose");
			}
			// Each of the three commands offered the company's e-mail address that WithOpenJob
			// stored.
			Assert.Equal(Enumerable.Repeat("werkstatt@example.org", 3), offered);
			Assert.Equal(3, mails.Count);
			Assert.All(mails, m => Assert.StartsWith("To: \"Orthopaedie Nord\" <werkstatt@example.org>\r\n", m));
			Assert.Contains("Subject: Job R-17: received\r\n", mails[0]);
			// Built as the current culture's short date, which is the form the assertions expect
			// in the subject and the body.
			string shipping = new DateTime(2031, 5, 6).ToShortDateString();
			Assert.Contains("Subject: Job R-17: ready, shipping on " + shipping + "\r\n", mails[1]);
			Assert.Contains("will be shipped on " + shipping, mails[1]);
			Assert.Contains("Subject: Job R-17: closed\r\n", mails[2]);
		}

		[Fact]
		public void TheSoftwareEditionCannotBeChosenAboveWhatTheLicenceGrants()
		{
			using (frmMain form = new frmMain())
			{
				Click(form, CloseIt, "mnuDebugSoftwareEdition", "mnuDebugSoftwareEditionProduction");
				ToolStripMenuItem editions = (ToolStripMenuItem)((ToolStripMenuItem)form.Controls.OfType<MenuStrip>().Single().Items["mnuDebug"]).DropDownItems["mnuDebugSoftwareEdition"];
				Assert.True(((ToolStripMenuItem)editions.DropDownItems["mnuDebugSoftwareEditionStandard"]).Checked);
				Assert.False(((ToolStripMenuItem)editions.DropDownItems["mnuDebugSoftwareEditionProduction"]).Checked);
			}
			// The licence grants only the standard edition, so the production item stays unchecked
			// and the valid edition stays StandardEdition.
			Assert.Equal(SoftwareEdition.StandardEdition, SynoRa.ValidSoftwareEdition);
		}

		[Fact]
		public void AnInvalidReplyAddressIsRefusedAndTheDialogStaysToCorrectIt()
		{
			List<string> mails = new List<string>();
			bool refused = false;
			int clicks = 0;
			// The message box is recognised by its form's type name. The counter check works like
			// this. With clicks 0 and refused false, the reply gets "werkstatt" and is clicked, so
			// clicks becomes 1. While the message box is pending, clicks is 1 but refused is still
			// false, so the reply is not clicked twice. Once the box is closed and refused is
			// true, clicks 1 matches again, so the valid address is entered and sent.
			Action<Form> send = delegate(Form dialog) {
				if (dialog.GetType().Name == "MessageBoxForm")
				{
					refused = true;
					dialog.Close();
				}
				else if (dialog is EmailReply && dialog.DialogResult == DialogResult.None && clicks == (refused ? 1 : 0))
				{
					// A click outside the timer's tick, so that the timer answers the message box.
					((EmailReply)dialog).EmailAddress = clicks++ == 0 ? "werkstatt" : "werkstatt@example.org";
					dialog.BeginInvoke((Action)Find<Button>(dialog, "buttonOK").PerformClick);
				}
				else if (dialog is EmailNote && dialog.Visible)
				{
					TakeMail(dialog, mails);
				}
			};
			using (frmMain form = WithOpenJob())
			{
				Click(form, send, "mnuDebugConfirmEmail", "mnuDebugConfirmEmailImport");
			}
			Assert.True(refused);
			// Only the second, valid address produced a mail.
			Assert.StartsWith("To: \"Orthopaedie Nord\" <werkstatt@example.org>\r\n", Assert.Single(mails));
		}
	}
}
