/*
 * Tests the job type definitions and the job type selection by building a selection screen over
 * the definitions beside the program, plus XML definition files written into fresh temporary
 * folders. Editor and Configuration compose XML fragments, and WriteDefinitions wraps them in one
 * root element. SampleJobType loads a job type with an exclusive parent editor and a
 * production-only editor for the JobTypeSelectionManager rule tests. The last test runs a whole
 * new job through the main window on a new database file. NoteEditorLauncher and NoteEditor are
 * the classes that the written definitions name in Tests.dll, and PatientsTests reuses
 * OneEditorJobType.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MELTAZA.ELNOREN;
using MELTAZA.ELNOREN.Applications;
using MELTAZA.ELNOREN.Data;
using MELTAZA.ELNOREN.DataLayer;
using MELTAZA.ELNOREN.Forms;
using MELTAZA.ELNOREN.Forms.Controls;
using MELTAZA.ELNOREN.Editors;
using Xunit;

namespace DataStation.Tests
{
	/// <summary>
	/// New jobs: the job type definitions beside the program, the job type selection and its
	/// rules (027 JobTypeSelectionManager).
	/// </summary>
	public class JobsTests
	{
		/// <summary>
		/// The definitions root is the Applications folder below the running program's startup
		/// path, so these tests depend on the shipped definitions being deployed there.
		/// </summary>
		static string ApplicationsFolder
		{
			get { return Path.Combine(Application.StartupPath, "Applications"); }
		}

		/// <summary>
		/// The job type selection screen on the definitions beside the program (and any extra
		/// definition files), as the program initialises it.
		/// </summary>
		static JobTypeSelectionEditor NewSelection(params string[] definitionFiles)
		{
			JobTypeSelectionEditor selection = new JobTypeSelectionEditor();
			selection.ApplicationDefinitionsRootPath = ApplicationsFolder;
			// The root path is the parent directory of the startup folder, one level above the
			// Applications folder.
			selection.OBRootPath = Path.GetDirectoryName(Application.StartupPath);
			// Extra definition files must be added before Initialise so that they are loaded with
			// the shipped ones.
			foreach (string file in definitionFiles)
			{
				selection.AddDefinitionFile(file);
			}
			// A failed initialisation fails the calling test at once, so every caller gets a ready
			// screen; the caller owns it and disposes it.
			Assert.True(selection.Initialise());
			return selection;
		}

		static string[] EditorIDs(IJobTypeConfiguration configuration)
		{
			// Keeps the order of the configuration's Editors list, so the assertions compare the
			// editors in order, not as a set.
			return configuration.Editors.Select(e => e.EditorID).ToArray();
		}

		[Fact]
		public void TheShippedDefinitionsOfferTheKneeAndTheElbowJobTypes()
		{
			using (JobTypeSelectionEditor selection = NewSelection())
			{
				ApplicationContentsManager contents = (ApplicationContentsManager)selection.ApplicationContents;
				// Sorting the keys makes the comparison independent of the dictionary's
				// enumeration order.
				Assert.Equal(new[] { "C-Soft", "ValvoVik" }, contents.JobTypeDefinitions.Keys.OrderBy(k => k).ToArray());

				// The lookup by this name, with the flag set, yields the definition whose ID is
				// C-Soft, so the name and the ID differ here.
				IJobTypeDefinition knee = contents.GetJobTypeDefinition("ZenvaLia", true);
				Assert.Equal("C-Soft", knee.ID);
				Assert.Equal(new[] { "ConnectionEditor", "CalibrationEditor", "ConfigurationEditor", "StandModeEditor", "SecondModeEditor", "OverviewEditor" },
					EditorIDs(knee.FindDefaultConfiguration()));
				Assert.Equal(2, knee.ValidJobTypeConfigurations.Count);

				IJobTypeConfiguration elbow = contents.GetJobTypeDefinition("ValvoVik").FindDefaultConfiguration();
				Assert.Equal("ValvoVik", elbow.ApplicationDefinition.ID);
				// The first editor of the elbow's default configuration is a launcher class that
				// lives inside the program executable itself.
				EditorDefinition myoTest = (EditorDefinition)elbow.Editors[0];
				Assert.Equal("MELTAZA.ELNOREN.Editors.EdElbMyoTestProtectedLauncher", myoTest.EditorClassName);
				Assert.Equal("DataStation.exe", myoTest.EditorDLL.Filename);

				// Only the handles of defined job types come alive, and tabs without any go.
				Assert.True(selection.Controls.Find("handleZenvaLia", true).Single().Enabled);
				Assert.True(selection.Controls.Find("handleValvoVik", true).Single().Enabled);
				Assert.False(selection.Controls.Find("handleMSoft", true).Single().Enabled);
				// Only two tab pages remain after initialisation, in this order.
				TabControl tabs = (TabControl)selection.Controls.Find("tcMain", true).Single();
				Assert.Equal(new[] { "tpLLProsthetic", "tpUpperLimbProsthetic" }, tabs.TabPages.Cast<TabPage>().Select(t => t.Name).ToArray());
			}
		}

		/// <summary>
		/// Writes a definition file into a folder of its own and returns its path.
		/// </summary>
		static string WriteDefinitions(string xml)
		{
			// A GUID in "N" form gives 32 hex digits without hyphens, so each call gets its own
			// folder and no two tests share a definition file.
			string folder = Path.Combine(Path.GetTempPath(), "ds-defs-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			string file = Path.Combine(folder, "Sample.pkd");
			File.WriteAllText(file, "<OBDefinition>" + xml + "</OBDefinition>");
			return file;
		}

		/// <summary>
		/// A definition file of the job type SampleJobType (handle handleSampleApp) with one editor,
		/// the tests' class editorClass.
		/// </summary>
		internal static string OneEditorJobType(string editorID, string editorClass)
		{
			// Configuration always writes jobTypeID Sample, and the Replace moves it to
			// SampleJobType while applicationID stays Sample. For example, ("Notes", "NoteEditor")
			// gives the editor Notes of class DataStation.Tests.NoteEditor, and a configuration
			// Notes with one item at displayOrder 0.
			return WriteDefinitions("<Application><id>Sample</id></Application><JobTypeDefinition><id>SampleJobType</id></JobTypeDefinition>" +
				Editor(editorID, "<editorDLL>Tests.dll</editorDLL><editorClassName>DataStation.Tests." + editorClass + "</editorClassName>") +
				Configuration(editorID, 0, editorID).Replace("<jobTypeID>Sample<", "<jobTypeID>SampleJobType<"));
		}

		static string Editor(string id, string extra)
		{
			// Every editor gets version 1.0, the same editorVersion that Configuration writes into
			// its items, so the items resolve to these editors.
			return "<EditorDefinition><id>" + id + "</id><version>1.0</version>" + extra + "</EditorDefinition>";
		}

		static string Configuration(string id, int preference, params string[] editors)
		{
			// Each item repeats the configuration's id and takes its index as displayOrder. For
			// example, ("LinerA", 1, "Base", "Liner", "LinerA") gives three items with orders 0, 1
			// and 2 and preferenceForDefault 1.
			string xml = "<JobTypeConfiguration><id>" + id + "</id><applicationID>Sample</applicationID><jobTypeID>Sample</jobTypeID>" +
				"<preferenceForDefault>" + preference + "</preferenceForDefault>";
			for (int i = 0; i < editors.Length; i++)
			{
				xml += "<JobTypeConfigurationItem><id>" + id + "</id><editorID>" + editors[i] + "</editorID><editorVersion>1.0</editorVersion>" +
					"<displayOrder>" + i + "</displayOrder></JobTypeConfigurationItem>";
			}
			return xml + "</JobTypeConfiguration>";
		}

		/// <summary>
		/// A job type with a base editor, a liner with two liners to choose one from, and an editor
		/// for production only.
		/// </summary>
		static IJobTypeDefinition SampleJobType()
		{
			// Four configurations with preferences 0 to 3. The tests expect Plain, which has
			// preference 0 and holds Base alone, as the default. Each liner appears only together
			// with its parent Liner, and Carving appears only beside Base.
			ApplicationContentsManager contents = new ApplicationContentsManager(Application.StartupPath);
			contents.PopulateFromXML(WriteDefinitions(
				"<Application><id>Sample</id></Application><JobTypeDefinition><id>Sample</id></JobTypeDefinition>" +
				Editor("Base", "<displayOrder>1</displayOrder>") +
				Editor("Liner", "<displayOrder>2</displayOrder><subEditorsAreExclusive>true</subEditorsAreExclusive>") +
				Editor("LinerA", "<displayOrder>3</displayOrder><parentEditorID>Liner</parentEditorID><parentEditorVersion>1.0</parentEditorVersion>") +
				Editor("LinerB", "<displayOrder>4</displayOrder><parentEditorID>Liner</parentEditorID><parentEditorVersion>1.0</parentEditorVersion>") +
				Editor("Carving", "<displayOrder>5</displayOrder><productionOnly>true</productionOnly>") +
				Configuration("Plain", 0, "Base") +
				Configuration("LinerA", 1, "Base", "Liner", "LinerA") +
				Configuration("LinerB", 2, "Base", "Liner", "LinerB") +
				Configuration("Carved", 3, "Base", "Carving")));
			return contents.GetJobTypeDefinition("Sample");
		}

		[Fact]
		public void AConfigurationWithoutAnApplicationIsLoadedWithTheOthers()
		{
			ApplicationContentsManager contents = new ApplicationContentsManager(Application.StartupPath);
			contents.PopulateFromXML(WriteDefinitions(
				"<Application><id>Sample</id></Application><JobTypeDefinition><id>Sample</id></JobTypeDefinition>" +
				Editor("Base", "") + Configuration("Plain", 0, "Base") +
				Configuration("Loose", 1, "Base").Replace("<applicationID>Sample</applicationID>", "")));
			// The configuration whose applicationID element was removed still loads, and it is
			// listed after Plain in file order.
			Assert.Equal(new[] { "Plain", "Loose" }, contents.GetJobTypeDefinition("Sample").ValidJobTypeConfigurations.Select(c => c.ID));
		}

		[Fact]
		public void SelectionFollowsTheEditorHierarchyToAConfiguration()
		{
			JobTypeSelectionManager manager = new JobTypeSelectionManager();
			manager.TargetJobType = SampleJobType();
			// With no selection made yet, the default configuration decides the start: Plain,
			// holding only Base.
			Assert.Equal("Plain", manager.SelectDefaultConfiguration().ID);

			// A parent whose sub-editors exclude each other brings the first of them along.
			manager.SelectEditor("Liner");
			Assert.Equal("LinerA", manager.GetMatchingConfiguration().ID);
			// Picking the other exclusive sub-editor replaces LinerA, so the selection Base,
			// Liner, LinerB matches the configuration LinerB.
			manager.SelectEditor("LinerB");
			Assert.Equal("LinerB", manager.GetMatchingConfiguration().ID);
			// Dropping the parent drops its sub-editors.
			manager.DeselectEditor("Liner");
			Assert.Equal("Plain", manager.GetMatchingConfiguration().ID);

			// A selection that no configuration holds is not valid: there is nothing to confirm.
			manager.DeselectEditor("Base");
			// With Base dropped no editor is left selected, and no configuration holds an empty
			// selection.
			Assert.False(manager.CurrentEditorSelectionValid);
			Assert.Null(manager.GetMatchingConfiguration());
		}

		[Fact]
		public void ProductionEditorsAreOfferedInProductionModeOnlyAndWhereTheyFit()
		{
			IJobTypeDefinition jobType = SampleJobType();
			JobTypeSelectionManager manager = new JobTypeSelectionManager();
			manager.TargetJobType = jobType;
			// Outside production mode the production-only editor is not even listed.
			Assert.DoesNotContain(manager.AvailableEditorsStatus, s => s.EditorDefinition.EditorID == "Carving");

			manager.ProductionMode = true;
			// The target is assigned again after the mode changes; the test relies on this
			// assignment for Carving to be listed.
			manager.TargetJobType = jobType;
			manager.SelectDefaultConfiguration();
			// The same status object is asserted again after the selection changes, so its
			// Availability is updated in place.
			EditorSelectionStatus carving = manager.AvailableEditorsStatus.Single(s => s.EditorDefinition.EditorID == "Carving");
			Assert.Equal(AvailabilityStatus.Available, carving.Availability);
			manager.SelectEditor("Liner");
			// Once Liner is selected, the only configurations with Liner lack Carving and Carved
			// lacks Liner, so Carving can no longer be added.
			Assert.Equal(AvailabilityStatus.NotOkayToAdd, carving.Availability);
			Assert.False(manager.AvailableEditorsStatus.Single(s => s.EditorDefinition.EditorID == "LinerA").IsVisible);
		}

		/// <summary>
		/// Walks the control tree depth-first, testing each child before descending into it, and
		/// returns the first match in Controls order, or null if there is none.
		/// </summary>
		static T Find<T>(Control root) where T : Control
		{
			foreach (Control control in root.Controls)
			{
				T found = control as T ?? Find<T>(control);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}

		/// <summary>
		/// Reads a private instance field by name and clicks it as a MenuItem. A wrong name makes
		/// GetField return null, and the call then fails with a NullReferenceException.
		/// </summary>
		static void Click(object owner, string menuItem)
		{
			((MenuItem)owner.GetType().GetField(menuItem, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner)).PerformClick();
		}

		/// <summary>
		/// A new job's first save asks for its reference; the second new job of the patient is
		/// first given the first one's reference, which is refused, and keeps a row of its own.
		/// </summary>
		[Fact]
		public void NewJobsAreCreatedEditedSavedUnderReferencesOfTheirOwnAndReopenedFromThePatientsScreen()
		{
			// Each run gets a new database file; EnsureDBStatus builds the schema in it before
			// InitDatabase opens it.
			string file = Path.Combine(Path.GetTempPath(), "ds-test-" + Guid.NewGuid().ToString("N") + ".sdf");
			DBConnectionParameter connection = new DBConnectionParameter();
			connection.DatabaseFilename = file;
			new DBConfigureCE(connection, AlveRixSchema.Load()).EnsureDBStatus();
			AlveRix alveRix = new AlveRix();
			alveRix.InitDatabase(DbmsSys.pocketpc.ToString(), Path.GetDirectoryName(file), Path.GetFileName(file), "", "");
			ICompanyDetails company = alveRix.CompanyNew();
			company.CompanyName = "Orthopaedie Nord";
			IPatientDetails patient = alveRix.PatientNew();
			patient.FirstName = "Anna";
			patient.LastName = "Berger";
			patient.Gender = PatientGender.Female;
			patient.CompanyID = alveRix.CompanyAdd(company, alveRix.AddressNew(), false);
			// PatientAdd returns the new ID, and reading the record back gives the stored patient
			// that later calls are made with.
			patient = alveRix.PatientGet(alveRix.PatientAdd(patient, alveRix.AddressNew(), false), DateTime.MinValue)[0];
			string definitions = OneEditorJobType("Notes", "NoteEditor");

			// Answers in the order the prompts come: the first save gets K-1, the second job is
			// first offered K-1 again and then K-2. A fourth text dialog would make Dequeue throw
			// an InvalidOperationException.
			Queue<string> references = new Queue<string>(new[] { "K-1", "K-1", "K-2" });
			// Only one-text-box dialogs are filled; the answering timer is disposed when the using
			// block ends.
			using (Timer dialogs = DeviceTests.AnswerDialogs(f => { if (f is DialogFormOneTextbox) ((DialogFormOneTextbox)f).TextBoxText = references.Dequeue(); }))
			using (frmMain form = new frmMain(alveRix))
			{
				// The written definition is added to the main window's selection before it is
				// initialised, so its handle handleSampleApp exists.
				form.JobTypeSelection.AddDefinitionFile(definitions);
				form.JobTypeSelection.Initialise();
				PatientDetails patients = Find<PatientDetails>(form);
				patients.CurrentPatient = patient;
				Click(patients, "mnucontextJobNew");
				Control handle = form.JobTypeSelection.Controls.Find("handleSampleApp", true).Single();
				// OnClick is protected, so it is invoked through reflection to imitate a click on
				// the sample job type's handle.
				typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(handle, new object[] { EventArgs.Empty });

				NoteEditor editor = Find<NoteEditor>(form);
				// The header strip's tab shows the editor's MyName.
				Assert.Equal("Sample Notes", Find<MELTAZA.ELNOREN.Forms.Controls.OBHeaderStrip>(form).SelectedTab);
				editor.Note.Text = "left knee";
				MenuStrip menu = form.Controls.OfType<MenuStrip>().Single();
				ToolStripMenuItem fileMenu = (ToolStripMenuItem)menu.Items["mnuFile"];
				// This first save of the new job is where the reference prompt appears and takes
				// K-1.
				fileMenu.DropDownItems["mnuFileSave"].PerformClick();
				fileMenu.DropDownItems["mnuFileCloseJob"].PerformClick();
				// Closing the job removes the editor from the window's control tree.
				Assert.Null(Find<NoteEditor>(form));

				IJobIndex saved = alveRix.JobGet(patient, null, JobSort.NoSort).Single();
				// The stored job type is the job type ID from the definition, not the application
				// ID Sample.
				Assert.Equal("SampleJobType", saved.JobType);
				patients.CurrentJob = saved;
				Click(patients, "mnucontextJobOpen");
				// Reopening runs JobDataToControlValues, which brings the saved note back into the
				// text box.
				Assert.Equal("left knee", Find<NoteEditor>(form).Note.Text);

				Click(patients, "mnucontextJobNew");
				// The same handle starts the patient's second job; its save consumes the remaining
				// K-1 and K-2.
				typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(handle, new object[] { EventArgs.Empty });
				fileMenu.DropDownItems["mnuFileSave"].PerformClick();
				// The references are sorted so that the check does not depend on the order in
				// which JobGet returns the jobs.
				Assert.Equal(new[] { "K-1", "K-2" }, alveRix.JobGet(patient, null, JobSort.NoSort).Select(j => j.CustomersJobRef).OrderBy(r => r).ToArray());
			}
		}
	}

	/// <summary>
	/// The launcher of the tests' NoteEditor behind a log-on: it asks for one until the job's
	/// blob holds the user's name, as a log-on that passed leaves it.
	/// </summary>
	[LoadableEditor(true)]
	public class NoteEditorLauncher : IEditorLauncher
	{
		/// <summary>
		/// Refuses to launch until the job's blob carries a user name. The exception's text,
		/// Locked, matches the EditorID given to the test user in PatientsTests.
		/// </summary>
		public IEditor LaunchEditor(IDataAccessible datablob)
		{
			if (LoginCheck.GetUserName(datablob).Length == 0)
			{
				throw new OBMedicalDevicePasswordRequiredException("Locked");
			}
			return new NoteEditor();
		}
	}

	/// <summary>
	/// A job editor of the tests: one text box for the job value Note.
	/// </summary>
	[LoadableEditor(true)]
	public class NoteEditor : MELTAZA.ELNOREN.Editors.Editor
	{
		/// <summary>
		/// Public, so tests write and read the note directly.
		/// </summary>
		public readonly TextBox Note = new TextBox();

		public NoteEditor()
		{
			Controls.Add(Note);
		}

		/// <summary>
		/// The text that the header strip shows for this editor.
		/// </summary>
		public override string MyName
		{
			get { return "Sample Notes"; }
		}

		/// <summary>
		/// A new job has no Note value, so the default "" leaves the box empty; base then decides
		/// the result.
		/// </summary>
		public override bool JobDataToControlValues()
		{
			Note.Text = (string)GetJobValue("Note", "");
			return base.JobDataToControlValues();
		}

		/// <summary>
		/// The text box is written into the job data before base runs, so a save that follows
		/// stores the current text.
		/// </summary>
		public override bool ControlValuesToJobData()
		{
			SetJobValue("Note", Note.Text);
			return base.ControlValuesToJobData();
		}
	}
}
