/*
 * Drives the patients screen inside the main window as a user would. Each test gets a new database
 * file made in the constructor; Start opens the main window over it, and Dispose closes it. Input
 * is imitated by invoking protected On* handlers through reflection and then pumping messages.
 * Menus are found by their global names. Modal dialogs are answered by WhenShown, which polls the
 * open forms on a 50 ms timer and acts on the first visible match. An answer must therefore be
 * registered before the action that shows its dialog, because that action does not return until
 * the dialog closes.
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
using MELTAZA.ELNOREN.Forms.Controls;
using MELTAZA.ELNOREN.Tools;
using Xunit;

namespace DataStation.Tests
{
	/// <summary>
	/// The patients screen (056 PatientDetails) in the main window on a fresh database: its jobs as
	/// a user does them, the modal dialogs answered as they show.
	/// </summary>
	public class PatientsTests : IDisposable
	{
		readonly AlveRix alveRix;
		/// <summary>
		/// Null until Start runs; Dispose checks it because some tests never open the window.
		/// </summary>
		frmMain main;

		public PatientsTests()
		{
			// xUnit builds a new instance for each test, so every test gets its own database file.
			string file = Path.Combine(Path.GetTempPath(), "ds-patients-" + Guid.NewGuid().ToString("N") + ".sdf");
			DBConnectionParameter connection = new DBConnectionParameter();
			connection.DatabaseFilename = file;
			// Both setup steps are asserted, so a database that cannot be created or opened fails
			// the test at its start.
			Assert.True(new DBConfigureCE(connection, AlveRixSchema.Load()).EnsureDBStatus());
			alveRix = new AlveRix();
			Assert.True(alveRix.InitDatabase(DbmsSys.pocketpc.ToString(), Path.GetDirectoryName(file), Path.GetFileName(file), "", ""));
		}

		public void Dispose()
		{
			if (main != null)
			{
				main.Dispose();
			}
		}

		#region helpers
		int AddCompany(string name)
		{
			ICompanyDetails company = alveRix.CompanyNew();
			company.CompanyName = name;
			// A test below expects AT as the country of a new patient's address.
			company.CountryID = "AT";
			return alveRix.CompanyAdd(company, alveRix.AddressNew(), false);
		}

		int AddPatient(int companyID, string lastName, string firstName)
		{
			IPatientDetails patient = alveRix.PatientNew();
			patient.LastName = lastName;
			patient.FirstName = firstName;
			patient.Gender = PatientGender.Female;
			patient.CompanyID = companyID;
			return alveRix.PatientAdd(patient, alveRix.AddressNew(), false);
		}

		int AddJob(int patientID, string reference, string jobType)
		{
			IJobIndex job = alveRix.JobNew();
			job.PatientID = patientID;
			job.CustomersJobRef = reference;
			job.JobType = jobType;
			// The job is added for the patient record read back by its ID; the new job's ID is
			// returned.
			return alveRix.JobAdd(job, alveRix.PatientGet(patientID, DateTime.MinValue)[0], false, false);
		}

		/// <summary>
		/// Show followed by DoEvents lets load-time handling run first, such as the company dialog
		/// on an empty database. Single fails unless exactly one patients screen exists.
		/// </summary>
		PatientDetails Start()
		{
			main = new frmMain(alveRix);
			main.Show();
			Application.DoEvents();
			return main.Controls.Find("PatientDetails", true).OfType<PatientDetails>().Single();
		}

		static T Find<T>(Control root, string name) where T : Control
		{
			// Searches all descendants; it fails when the name matches no control or several, and
			// the cast fails on a control of another type.
			return (T)root.Controls.Find(name, true).Single();
		}

		static ListBox Groups(PatientDetails screen)
		{
			return Find<ListBox>(screen, "listGroups");
		}

		static ListBox Patients(PatientDetails screen)
		{
			return Find<ListBox>(screen, "listPatients");
		}

		static string[] Names(ListBox list)
		{
			// The lists are bound to data rows, and DisplayName is the text each row shows.
			return list.Items.Cast<System.Data.DataRowView>().Select(r => (string)r["DisplayName"]).ToArray();
		}

		/// <summary>
		/// Selects a group as a click in the list does.
		/// </summary>
		static void SelectGroup(PatientDetails screen, int index)
		{
			ListBox groups = Groups(screen);
			groups.Focus();
			groups.SelectedIndex = index;
			// The raised mouse-up lands two pixels inside the chosen item: an item whose top is 17
			// gets a click at (2, 19).
			Raise(groups, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 2, groups.GetItemRectangle(index).Y + 2, 0));
		}

		/// <summary>
		/// Selects a patient as a click in the list does.
		/// </summary>
		static void SelectPatient(PatientDetails screen, int index)
		{
			ListBox patients = Patients(screen);
			patients.Focus();
			patients.SelectedIndex = index;
			Raise(patients, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 2, patients.GetItemRectangle(index).Y + 2, 0));
		}

		/// <summary>
		/// Raises a mouse or key event of a control as the user's input does.
		/// </summary>
		static void Raise(Control control, string onEvent, EventArgs e)
		{
			// An unknown method name makes GetMethod return null and Invoke fail. DoEvents then
			// runs queued messages and timer ticks before the caller continues.
			typeof(Control).GetMethod(onEvent, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
				.Invoke(control, new object[] { e });
			Application.DoEvents();
		}

		static ToolStripMenuItem MainMenu(Form form, string path)
		{
			// Splits the path at '/' and matches each segment by GlobalMenuName at the current
			// menu level before descending into that item's drop-down. For example,
			// "File/FileGroups/FileGroupsEditBranch" walks three levels; Single fails on a missing
			// or repeated name.
			ToolStripItemCollection items = form.Controls.OfType<MenuStrip>().Single().Items;
			ToolStripMenuItem item = null;
			foreach (string globalName in path.Split('/'))
			{
				item = items.OfType<ToolStripMenuItem>().Single(i => i is IOBLinkableMenu && ((IOBLinkableMenu)i).GlobalMenuName == globalName);
				items = item.DropDownItems;
			}
			return item;
		}

		/// <summary>
		/// Runs an action on the next dialog of a kind as soon as it shows.
		/// </summary>
		static void WhenShown(Func<Form, bool> isIt, Action<Form> act)
		{
			// A Windows Forms timer ticks on the UI thread, and a modal dialog's own message loop
			// keeps it ticking, so it can act while ShowDialog blocks the test.
			Timer timer = new Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && isIt(f));
				if (form != null)
				{
					// The timer is disposed before acting, so one registration answers exactly one
					// dialog; a registration whose dialog never shows keeps polling.
					timer.Dispose();
					try
					{
						act(form);
					}
					catch (Exception e)
					{
						Console.WriteLine(e);
						// An answer that throws is logged, and its form is closed so that the
						// modal call returns and the test reaches its asserts.
						form.Close();
					}
				}
			};
			timer.Start();
		}

		static void Answer<T>(Action<T> act) where T : Form
		{
			WhenShown(f => f is T, f => act((T)f));
		}

		/// <summary>
		/// Answers the next message box with one of its buttons.
		/// </summary>
		static void AnswerMessage(string button)
		{
			// Message boxes are matched by their runtime type's name, and their button by its
			// text.
			WhenShown(f => f.GetType().Name == "MessageBoxForm", f => Click(f, button));
		}

		static void ClickOK(Form dialog)
		{
			Find<Button>(dialog, "buttonOK").PerformClick();
		}

		static void Click(Control root, string text)
		{
			// Looks at direct children and their children only, with '&' mnemonic markers removed,
			// so a button labelled "&Yes" matches "Yes"; First throws when no button matches.
			root.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(c.Controls.Cast<Control>()))
				.OfType<Button>().First(b => b.Text.Replace("&", "") == text).PerformClick();
		}

		/// <summary>
		/// The invalid elements that a validation reports.
		/// </summary>
		class Invalid : IInvalidElementCollection
		{
			/// <summary>
			/// Records only elements reported with a control; message-only reports are not counted,
			/// and Count follows this list.
			/// </summary>
			public readonly List<Control> Controls = new List<Control>();
			public int Count { get { return Controls.Count; } }
			public string ValidationMessage { get { return ""; } }
			public IInvalidElement AddInvalidElement(Control control, string invalidityMessage) { Controls.Add(control); return null; }
			public IInvalidElement AddInvalidElement(string invalidityMessage) { return null; }
		}

		/// <summary>
		/// Starts in the patients screen of a new company's group and begins a new patient with
		/// the given name.
		/// </summary>
		PatientDetails StartWithNewPatient(string lastName, string firstName)
		{
			// The company must exist before Start. The new patient's fields are filled but not
			// saved; a save comes later, when a test answers the save prompt.
			AddCompany("Orthopaedie Nord");
			PatientDetails screen = Start();
			SelectGroup(screen, 0);
			Find<Button>(screen, "buttonNewPatient").PerformClick();
			Find<TextBox>(screen, "textLastName").Text = lastName;
			Find<TextBox>(screen, "textFirstName").Text = firstName;
			return screen;
		}

		/// <summary>
		/// Adds a new photo to a note as its "add photo" button does; returns the photo's name.
		/// </summary>
		static string AddPhoto(ZensaRexNoteObj notes)
		{
			string photo = Path.Combine(Path.GetTempPath(), "knee-" + Guid.NewGuid().ToString("N") + ".png");
			// A 4 by 3 PNG in the temp folder, under a unique name.
			new System.Drawing.Bitmap(4, 3).Save(photo, System.Drawing.Imaging.ImageFormat.Png);
			// AddImageFile is a non-public method of OBNote, invoked on the note control. The name
			// without its extension is returned, because tests compare it with the stored image's
			// Name and the tab text.
			typeof(OBNote).GetMethod("AddImageFile", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(notes, new object[] { photo });
			return Path.GetFileNameWithoutExtension(photo);
		}

		/// <summary>
		/// Clicks an item of the context menu of a note's image tab.
		/// </summary>
		static void ClickImageMenu(ZensaRexNoteObj notes, string item)
		{
			((ToolStripMenuItem)typeof(OBNote).GetField(item, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(notes)).PerformClick();
		}

		#endregion

		[Fact]
		public void TheProgramStartsIntoThePatientsScreenOfTheHomeCompany()
		{
			AddCompany("Orthopaedie Nord");
			PatientDetails screen = Start();

			OBHeaderStrip strip = main.Controls.OfType<OBHeaderStrip>().Single();
			// The program opens on the Patient tab of the header strip.
			Assert.Equal("Patient", strip.SelectedTab);
			Assert.True(screen.Visible);
			Assert.Equal("Orthopaedie Nord", screen.HomeCompany.CompanyName);
			Assert.Equal(new[] { "Orthopaedie Nord" }, Names(Groups(screen)));
			// The screen's own menu entries join the main menu.
			Assert.True(MainMenu(main, "File/FileNewPatient").Available);
		}

		[Fact]
		public void OnAnEmptyDatabaseTheHomeCompanyIsEnteredInTheCompanyDialog()
		{
			ICompanyDetails[] refused = null;
			// Registered before Start, because the company dialog appears while the window loads
			// on a database that has no company.
			Answer<EditCompanyDetails>(dialog =>
			{
				// Empty required fields are refused with a message, and nothing is stored.
				AnswerMessage("OK");
				ClickOK(dialog);
				// Read right after the refused OK; CompanyGet returns null when no company is
				// stored.
				refused = alveRix.CompanyGet(null);
				ComboBox countries = Find<ComboBox>(dialog, "comboBoxCountry");
				countries.SelectedItem = countries.Items.Cast<System.Globalization.RegionInfo>().First(r => r.Name == "AT");
				// Raises the combo box's leave event, as tabbing away from it would.
				Raise(countries, "OnLeave", EventArgs.Empty);
				// Pairs of a text box name suffix and its value; the loop steps by two and
				// prefixes "textBox".
				string[] fields = { "CompanyName", "Orthopaedie Sued", "CustomerNumber", "54321", "Address", "Hauptstrasse 1", "City", "Wien",
					"Phone", "01234", "Mobile", "06641", "Fax", "01235", "Email", "info@example.org" };
				for (int i = 0; i < fields.Length; i += 2)
				{
					Find<TextBox>(dialog, "textBox" + fields[i]).Text = fields[i + 1];
				}
				ClickOK(dialog);
			});
			PatientDetails screen = Start();

			Assert.Equal("Orthopaedie Sued", alveRix.CompanyGet(null).Single().CompanyName);
			Assert.Equal("Orthopaedie Sued", screen.HomeCompany.CompanyName);
			// The group list shows the company name and the customer number joined by ", ".
			Assert.Equal(new[] { "Orthopaedie Sued, 54321" }, Names(Groups(screen)));
			Assert.Null(refused);
		}

		[Fact]
		public void AGroupIsCreatedRenamedAndDeleted()
		{
			AddCompany("Orthopaedie Nord");
			PatientDetails screen = Start();

			// The dialog's answer is registered before the click that shows it.
			Answer<UserGroupDialog>(dialog => { Find<TextBox>(dialog, "txtNewGroupName").Text = "Knees"; ClickOK(dialog); });
			Find<Button>(screen, "buttonNewGroup").PerformClick();
			Assert.Equal("Knees", alveRix.GroupGet(null).Single().GroupName);
			Assert.Contains("Knees", Names(Groups(screen)));

			SelectGroup(screen, Array.IndexOf(Names(Groups(screen)), "Knees"));
			Answer<UserGroupDialog>(dialog => { Find<TextBox>(dialog, "txtNewGroupName").Text = "Knee patients"; ClickOK(dialog); });
			// Edit branch acts on the selected group, so the group is selected first.
			MainMenu(main, "File/FileGroups/FileGroupsEditBranch").PerformClick();
			Assert.Equal("Knee patients", alveRix.GroupGet(null).Single().GroupName);

			SelectGroup(screen, Array.IndexOf(Names(Groups(screen)), "Knee patients"));
			AnswerMessage("Yes");
			MainMenu(main, "File/FileGroups/FileGroupsDeleteGroup").PerformClick();
			// GroupGet returns null once no group remains, and only the company's own entry is
			// left in the list.
			Assert.Null(alveRix.GroupGet(null));
			Assert.Equal(new[] { "Orthopaedie Nord" }, Names(Groups(screen)));
		}

		[Fact]
		public void AfterTheGroupDialogAClickOnAnotherGroupSavesNoPatientIntoIt()
		{
			int companyID = AddCompany("Orthopaedie Nord");
			int patientID = AddPatient(companyID, "Berger", "Anna");
			foreach (string name in new[] { "Knees", "Hips" })
			{
				IGroupDetails group = alveRix.GroupNew();
				group.GroupName = name;
				group.CompanyID = companyID;
				alveRix.GroupAdd(group, false);
			}
			// The patient starts in Knees only; the test then checks that it is never added to
			// Hips.
			alveRix.GroupAddPatient(alveRix.GroupGet(null).Single(g => g.GroupName == "Knees"), alveRix.PatientGet(patientID, DateTime.MinValue)[0]);
			PatientDetails screen = Start();
			SelectGroup(screen, Array.IndexOf(Names(Groups(screen)), "Knees"));
			SelectPatient(screen, 0);
			Answer<UserGroupDialog>(dialog => { Find<TextBox>(dialog, "txtNewGroupName").Text = "Knee patients"; ClickOK(dialog); });
			MainMenu(main, "File/FileGroups/FileGroupsEditBranch").PerformClick();

			// No patient is shown after the dialog, so the click asks to save none.
			bool asked = false;
			// The check for a disposed window keeps the watcher from acting after the test's
			// window is gone; asked records any save prompt.
			WhenShown(f => !main.IsDisposed && f.GetType().Name == "MessageBoxForm", f => { asked = true; Click(f, "Yes"); });
			SelectGroup(screen, Array.IndexOf(Names(Groups(screen)), "Hips"));
			Assert.False(alveRix.PatientMemberOfGroup(alveRix.GroupGet(null).Single(g => g.GroupName == "Hips"), patientID));
			Assert.False(asked);
		}

		[Fact]
		public void APatientIsCreatedWithAddressAndSaved()
		{
			PatientDetails screen = StartWithNewPatient("Berger", "Anna");
			Find<RadioButton>(screen, "radioFemale").Checked = true;
			Find<TextBox>(screen, "textInsurance").Text = "INS-42";
			// The birthday field is a container with a DateTimePicker inside; Checked must be set
			// so that the value counts.
			DateTimePicker birthday = Find<Control>(screen, "dateBirthday").Controls.OfType<DateTimePicker>().Single();
			birthday.Checked = true;
			birthday.Value = new DateTime(1960, 1, 17);
			Find<TextBox>(screen, "textBoxAddress").Text = "Ringstrasse 5";
			Find<TextBox>(screen, "textBoxCity").Text = "Graz";
			// Refresh brings the save prompt for the pending patient, answered Yes here.
			AnswerMessage("Yes");
			MainMenu(main, "extras/Refresh").PerformClick();

			// Lists the company's patients; Single proves that exactly one was stored.
			IPatientDetails patient = alveRix.PatientGet(alveRix.CompanyGet(null)[0], DateTime.MinValue).Single();
			Assert.Equal("Berger", patient.LastName);
			Assert.Equal("Anna", patient.FirstName);
			Assert.Equal(PatientGender.Female, patient.Gender);
			Assert.Equal("INS-42", patient.InsuranceNumber);
			Assert.Equal(new DateTime(1960, 1, 17), patient.DateOfBirth);
			IAddressDetails address = alveRix.AddressGet(patient)[0];
			Assert.Equal("Graz", address.City);
			Assert.Equal("AT", address.Country);
			Assert.Equal(new[] { "Berger, Anna" }, Names(Patients(screen)));
		}

		[Fact]
		public void AnEditedPatientIsSavedWithItsNoteAndPhoto()
		{
			int patientID = AddPatient(AddCompany("Orthopaedie Nord"), "Berger", "Anna");
			PatientDetails screen = Start();
			SelectGroup(screen, 0);
			SelectPatient(screen, 0);

			Find<TextBox>(screen, "textFirstName").Text = "Anna Maria";
			// The notes section is expanded before its controls are used.
			Find<SelectionHandle>(screen, "selectionHandlePatientNotes").IsExpanded = true;
			ZensaRexNoteObj notes = Find<ZensaRexNoteObj>(screen, "obNotePatient");
			// The note's text lives in the RichTextBox on the tabPageNote page.
			notes.Controls.Find("tabPageNote", true).Single().Controls.OfType<RichTextBox>().Single().Text = "check in 6 weeks";
			string photo = AddPhoto(notes);
			AnswerMessage("Yes");
			MainMenu(main, "extras/Refresh").PerformClick();

			IPatientDetails patient = alveRix.PatientGet(patientID, DateTime.MinValue)[0];
			Assert.Equal("Anna Maria", patient.FirstName);
			Assert.Equal("check in 6 weeks", patient.Notes);
			Assert.Equal(photo, alveRix.ImageGet(patient).Single().Name);
		}

		[Fact]
		public void ARenamedStoredPhotoKeepsItsNewName()
		{
			int patientID = AddPatient(AddCompany("Orthopaedie Nord"), "Berger", "Anna");
			// A stored image belongs to a patient through Owner "Patient" and the patient's ID.
			IImages stored = alveRix.ImageNew();
			stored.Owner = "Patient";
			stored.OwnerID = patientID;
			stored.Name = "knee";
			stored.ImageBmp = new System.Drawing.Bitmap(4, 3);
			alveRix.ImageAdd(stored, true);
			PatientDetails screen = Start();
			SelectGroup(screen, 0);
			SelectPatient(screen, 0);

			Find<SelectionHandle>(screen, "selectionHandlePatientNotes").IsExpanded = true;
			ZensaRexNoteObj notes = Find<ZensaRexNoteObj>(screen, "obNotePatient");
			TabControl tabs = Find<TabControl>(notes, "tabControl1");
			tabs.SelectedTab = tabs.TabPages.Cast<TabPage>().Single(t => t.Text == "knee");
			Answer<DialogFormOneTextbox>(dialog => { dialog.TextBoxText = "left knee"; ClickOK(dialog); });
			// The rename dialog was answered in advance, and the menu click runs it.
			ClickImageMenu(notes, "renameImageToolStripMenuItem");
			AnswerMessage("Yes");
			MainMenu(main, "extras/Refresh").PerformClick();
			SelectGroup(screen, 0);
			SelectPatient(screen, 0);

			Assert.Equal("left knee", alveRix.ImageGet(alveRix.PatientGet(patientID, DateTime.MinValue)[0]).Single().Name);
			// The first tab is the note page, so Skip(1) leaves the image tabs alone.
			Assert.Equal(new[] { "left knee" }, tabs.TabPages.Cast<TabPage>().Skip(1).Select(t => t.Text));
		}

		[Fact]
		public void APhotoDeletedRightAfterItWasSavedStaysDeleted()
		{
			int patientID = AddPatient(AddCompany("Orthopaedie Nord"), "Berger", "Anna");
			PatientDetails screen = Start();
			SelectGroup(screen, 0);
			SelectPatient(screen, 0);
			Find<SelectionHandle>(screen, "selectionHandlePatientNotes").IsExpanded = true;
			ZensaRexNoteObj notes = Find<ZensaRexNoteObj>(screen, "obNotePatient");
			string photo = AddPhoto(notes);
			// The new job button stores the patient's changes, including the photo, and switches
			// away; SelectTab then returns to the Patient tab.
			Find<Button>(screen, "buttonNewJob").PerformClick();
			Assert.True(main.Controls.OfType<OBHeaderStrip>().Single().SelectTab("Patient"));

			// The note still shows the photo just stored; it is deleted without reloading the patient.
			TabControl tabs = Find<TabControl>(notes, "tabControl1");
			tabs.SelectedTab = tabs.TabPages.Cast<TabPage>().Single(t => t.Text == photo);
			ClickImageMenu(notes, "deleteImageToolStripMenuItem");
			AnswerMessage("Yes");
			MainMenu(main, "extras/Refresh").PerformClick();
			SelectGroup(screen, 0);
			SelectPatient(screen, 0);

			Assert.Null(alveRix.ImageGet(alveRix.PatientGet(patientID, DateTime.MinValue)[0]));
			// Only the note page remains after the photo is deleted.
			Assert.Single(tabs.TabPages);
		}

		[Fact]
		public void APhotoAddedToANewPatientIsStoredWithIt()
		{
			PatientDetails screen = StartWithNewPatient("Berger", "Anna");
			ZensaRexNoteObj notes = Find<ZensaRexNoteObj>(screen, "obNotePatient");
			// The photo is added before the new patient is first saved.
			string photo = AddPhoto(notes);
			AnswerMessage("Yes");
			MainMenu(main, "extras/Refresh").PerformClick();
			SelectGroup(screen, 0);
			SelectPatient(screen, 0);

			IPatientDetails patient = alveRix.PatientGet(alveRix.CompanyGet(null)[0], DateTime.MinValue).Single();
			Assert.Equal(photo, alveRix.ImageGet(patient).Single().Name);
			Assert.Contains(Find<TabControl>(notes, "tabControl1").TabPages.Cast<TabPage>(), t => t.Text == photo);
		}

		[Fact]
		public void PatientsAreFilteredByTheSearchText()
		{
			int companyID = AddCompany("Orthopaedie Nord");
			AddPatient(companyID, "Berger", "Anna");
			AddPatient(companyID, "O'Neil", "Sean");
			PatientDetails screen = Start();
			SelectGroup(screen, 0);
			TextBox search = Find<TextBox>(screen, "textSearch");

			search.Text = "ber";
			// "ber" matches the surname that begins "Ber", so the search ignores case.
			Assert.Equal(new[] { "Berger, Anna" }, Names(Patients(screen)));
			search.Text = "O'N";
			// A search text with an apostrophe is accepted.
			Assert.Equal(new[] { "O'Neil, Sean" }, Names(Patients(screen)));
			// A bad pattern shows a message and leaves the list as it was.
			AnswerMessage("OK");
			// "[" is refused as a pattern; its message is answered OK, and the list keeps its last
			// result.
			search.Text = "[";
			Assert.Equal(new[] { "O'Neil, Sean" }, Names(Patients(screen)));
			AnswerMessage("OK");
			Find<TextBox>(screen, "textSearchGroupList").Text = "[";
			Assert.Equal(new[] { "Orthopaedie Nord" }, Names(Groups(screen)));
			search.Text = "";
			// An empty search shows both patients again.
			Assert.Equal(2, Patients(screen).Items.Count);
		}

		[Fact]
		public void TheStandardEditionOffersNoProductionSearch()
		{
			AddCompany("Orthopaedie Nord");
			Start();
			ToolStripMenuItem find = MainMenu(main, "Edit/EditFind");
			// The search entry is hidden in this edition, and clicking it still opens no search
			// window.
			Assert.False(find.Available);
			find.PerformClick();
			Assert.Empty(Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "ProductionSearch"));
		}

		[Fact]
		public void DoubleClickingAPatientsJobOpensIt()
		{
			int patientID = AddPatient(AddCompany("Orthopaedie Nord"), "Berger", "Anna");
			AddJob(patientID, "Knee socket", "KD");
			PatientDetails screen = Start();
			// Selects the patient by ID through the screen's public method, without going through
			// a group.
			screen.SelectPatient(patientID);

			ListView jobs = Find<ListView>(screen, "listJobs");
			Assert.Equal("Knee socket", jobs.Items.Cast<ListViewItem>().Single().Text);
			IJobIndex opened = null;
			screen.JobSelected += (sender, e) => opened = e.Job;
			// Answers the next message box that the double-click brings up.
			AnswerMessage("OK");
			System.Drawing.Rectangle item = jobs.Items[0].Bounds;
			// A mouse-down with a click count of 2 stands for a double-click inside the first
			// job's bounds.
			Raise(jobs, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 2, item.X + 2, item.Y + 2, 0));
			Assert.Equal("Knee socket", opened.CustomersJobRef);
		}

		[Fact]
		public void APatientIsDeleted()
		{
			int companyID = AddCompany("Orthopaedie Nord");
			AddPatient(companyID, "Berger", "Anna");
			PatientDetails screen = Start();
			SelectGroup(screen, 0);
			SelectPatient(screen, 0);

			AnswerMessage("Yes");
			// The delete confirmation was answered Yes in advance.
			MainMenu(main, "Edit/DeletePatient").PerformClick();
			Assert.Null(alveRix.PatientGet(alveRix.CompanyGet(null)[0], DateTime.MinValue));
			Assert.Empty(Patients(screen).Items);
		}

		[Fact]
		public void OneDeleteAfterReturningToTheScreenRemovesOnePatientFromAGroup()
		{
			int companyID = AddCompany("Orthopaedie Nord");
			IGroupDetails group = alveRix.GroupNew();
			group.GroupName = "Knees";
			group.CompanyID = companyID;
			alveRix.GroupAdd(group, false);
			group = alveRix.GroupGet(null)[0];
			foreach (string name in new[] { "Berger", "Huber" })
			{
				alveRix.GroupAddPatient(group, alveRix.PatientGet(AddPatient(companyID, name, "Anna"), DateTime.MinValue)[0]);
			}
			PatientDetails screen = Start();
			// Index 0 is the home company's group, so index 1 is Knees.
			SelectGroup(screen, 1);
			SelectPatient(screen, 0);
			OBHeaderStrip strip = main.Controls.OfType<OBHeaderStrip>().Single();
			// Leaves for the job type tab and comes back before deleting, then selects the same
			// group and patient again.
			Find<Button>(screen, "buttonNewJob").PerformClick();
			Assert.Equal("JobType", strip.SelectedTab);
			Assert.True(strip.SelectTab("Patient"));
			SelectGroup(screen, 1);
			SelectPatient(screen, 0);

			MainMenu(main, "Edit/DeletePatient").PerformClick();
			// One delete removes only the selected patient, the first in the group.
			Assert.Equal(new[] { "Huber, Anna" }, Names(Patients(screen)));
		}

		[Fact]
		public void ACopiedPatientIsPastedIntoAGroup()
		{
			int companyID = AddCompany("Orthopaedie Nord");
			int patientID = AddPatient(companyID, "Berger", "Anna");
			IGroupDetails group = alveRix.GroupNew();
			group.GroupName = "Knees";
			group.CompanyID = companyID;
			alveRix.GroupAdd(group, false);
			PatientDetails screen = Start();
			SelectGroup(screen, 0);
			SelectPatient(screen, 0);

			// Character 3 is the key press character that Ctrl+C produces in the patient list.
			Raise(Patients(screen), "OnKeyPress", new KeyPressEventArgs((char)3));
			SelectGroup(screen, 1);
			// Ctrl+V released in the group list pastes the copied patient into the selected group.
			Raise(Groups(screen), "OnKeyUp", new KeyEventArgs(Keys.V | Keys.Control));
			Assert.Equal(new[] { "Berger, Anna" }, Names(Patients(screen)));
			Assert.True(alveRix.PatientMemberOfGroup(alveRix.GroupGet(null)[0], patientID));
		}

		[Fact]
		public void ASmartGroupOfAJobTypeIsHiddenInTheSmartGroupDialog()
		{
			int patientID = AddPatient(AddCompany("Orthopaedie Nord"), "Berger", "Anna");
			AddJob(patientID, "Knee socket", "KD");
			PatientDetails screen = Start();
			// The home company's group and one smart group for the patient's job type.
			Assert.Equal(2, Groups(screen).Items.Count);
			SelectGroup(screen, 0);
			// The smart group settings are kept in the current user's folder; the test saves the
			// file and restores or deletes it in finally.
			string settings = Path.Combine(new ApplicationSettings(typeof(frmMain).Assembly.GetName()).PathCurrentUser, "SmartGroups.config");
			string before = File.Exists(settings) ? File.ReadAllText(settings) : null;
			try
			{
				Answer<SmartGroupDialog>(dialog =>
				{
					// Unchecking the first job type entry hides its smart group.
					Find<ListView>(dialog, "lvwByJob").Items[0].Checked = false;
					ClickOK(dialog);
				});
				MainMenu(main, "File/FileGroups/FileGroupsEditSmartGroup").PerformClick();
				Assert.Single(Groups(screen).Items);
			}
			finally
			{
				if (before != null) File.WriteAllText(settings, before); else File.Delete(settings);
			}
		}

		[Fact]
		public void ASmartGroupOfAJobTypeListsItsPatients()
		{
			int patientID = AddPatient(AddCompany("Orthopaedie Nord"), "Berger", "Anna");
			AddJob(patientID, "Knee socket", "C-Soft");
			PatientDetails screen = Start();
			// Index 1 is the smart group of the C-Soft job type, which lists the patient with such
			// a job.
			SelectGroup(screen, 1);
			Assert.Equal(new[] { "Berger, Anna" }, Names(Patients(screen)));
		}

		[Fact]
		public void TheMainWindowHandsTheInstalledJobTypesToTheOptionsEmailTab()
		{
			AddCompany("Orthopaedie Nord");
			Start();
			string[] listed = null;
			Answer<OptionsDialog>(dialog =>
			{
				// The options dialog's editor list holds job type groups; their names are read,
				// and the dialog is closed.
				listed = Find<ComboBox>(dialog, "comboBoxEditor").Items.Cast<IJobTypeGroup>().Select(g => g.JobTypeName).ToArray();
				dialog.Close();
			});
			MainMenu(main, "extras/Options").PerformClick();
			// Sorted, so the order in the list does not matter.
			Assert.Equal(new[] { "C-Soft", "ValvoVik" }, listed.OrderBy(n => n));
		}

		[Fact]
		public void ANewPatientWithoutLastNameShowsTheValidation()
		{
			AddCompany("Orthopaedie Nord");
			PatientDetails screen = Start();
			SelectGroup(screen, 0);
			Find<Button>(screen, "buttonNewPatient").PerformClick();
			Find<TextBox>(screen, "textFirstName").Text = "Anna";

			string shown = null;
			// Records the message's title and answers it OK.
			WhenShown(f => f.GetType().Name == "MessageBoxForm", f => { shown = f.Text; Click(f, "OK"); });
			// Leaving for a new job validates the unsaved patient; with the last name missing,
			// nothing is stored.
			Find<Button>(screen, "buttonNewJob").PerformClick();
			Assert.NotNull(shown);
			Assert.Null(alveRix.PatientGet(alveRix.CompanyGet(null)[0], DateTime.MinValue));
		}

		[Fact]
		public void TheStandardEditionRequiresLastNameFirstNameAndGender()
		{
			AddCompany("Orthopaedie Nord");
			PatientDetails screen = Start();
			Invalid invalid = new Invalid();
			// Without a new patient in progress the screen is valid and reports nothing.
			Assert.Equal(ValidStatus.VALID, screen.ControlValuesValid(invalid));

			SelectGroup(screen, 0);
			Find<Button>(screen, "buttonNewPatient").PerformClick();
			Find<TextBox>(screen, "textLastName").Text = "   ";
			Assert.Equal(ValidStatus.Error, screen.ControlValuesValid(invalid));
			// A last name of spaces, an empty first name and no chosen gender report three
			// controls in this order. The instance is reused, but the first pass added none.
			Assert.Equal(new[] { "textLastName", "textFirstName", "panelGender" }, invalid.Controls.Select(c => c.Name));

			Find<TextBox>(screen, "textLastName").Text = "Berger";
			Find<TextBox>(screen, "textFirstName").Text = "Anna";
			Find<RadioButton>(screen, "radioMale").Checked = true;
			Assert.Equal(ValidStatus.VALID, screen.ControlValuesValid(new Invalid()));
		}

		[Fact]
		public void ThePatientsScreenIsLeftOnlyWithValidPatientDetails()
		{
			AddCompany("Orthopaedie Nord");
			PatientDetails screen = Start();
			SelectGroup(screen, 0);
			Find<Button>(screen, "buttonNewPatient").PerformClick();
			OBHeaderStrip strip = main.Controls.OfType<OBHeaderStrip>().Single();
			// Adds a job tab so that SelectTab has a target to refuse.
			strip.AddTab("JobType", "Job");

			AnswerMessage("OK");
			// The invalid new patient keeps the strip on the Patient tab, and the message is
			// answered OK.
			Assert.False(strip.SelectTab("JobType"));
			Assert.Equal("Patient", strip.SelectedTab);
		}

		[Fact]
		public void TheLoggedOnUserChangesThePasswordIsDeletedAndLoggedOut()
		{
			int patientID = AddPatient(AddCompany("Orthopaedie Nord"), "Berger", "Anna");
			IUserDetails user = alveRix.UserDetailsNew();
			user.UserName = "tech";
			// Same text as the exception that NoteEditorLauncher throws; PUP holds the password
			// entered at log-on.
			user.EditorID = "Locked";
			user.OBTP = "unlock1";
			user.PUP = "secret1";
			alveRix.UserDetailsAdd(user);
			PatientDetails screen = Start();
			OBHeaderStrip strip = main.Controls.OfType<OBHeaderStrip>().Single();
			// The user logs on to a new job's editor, which is behind a log-on.
			main.JobTypeSelection.AddDefinitionFile(JobsTests.OneEditorJobType("Locked", "NoteEditorLauncher"));
			main.JobTypeSelection.Initialise();
			screen.SelectPatient(patientID);
			// The log-on dialog is answered before the job is created, since launching the editor
			// brings it up.
			Answer<LogOnDialog>(dialog =>
			{
				Find<ComboBox>(dialog, "cboUserName").Text = "tech";
				Find<TextBox>(dialog, "textPassword").Text = "secret1";
				ClickOK(dialog);
			});
			MainMenu(main, "File/FileJobNew").PerformClick();
			Raise(main.JobTypeSelection.Controls.Find("handleSampleApp", true).Single(), "OnClick", EventArgs.Empty);
			Assert.Equal("tech", strip.LoggedOnUser);

			Answer<NewPasswordDialog>(dialog =>
			{
				Find<TextBox>(dialog, "textPassword").Text = "newpass7";
				Find<TextBox>(dialog, "textPasswordRepeat").Text = "newpass7";
				ClickOK(dialog);
			});
			// The extras menu is opened, as a user would, before its entry is chosen.
			MainMenu(main, "extras").ShowDropDown();
			MainMenu(main, "extras/ChangePassword").PerformClick();
			// The stored password is replaced by the new one.
			Assert.Equal("newpass7", alveRix.UserDetailsGet(null).Single().PUP);

			MainMenu(main, "extras/DeleteLoggedInUser").PerformClick();
			Assert.Null(alveRix.UserDetailsGet(null));
			// Deleting the logged-on user removes the only user and clears the name in the strip.
			Assert.Equal("", strip.LoggedOnUser);
		}
	}
}
