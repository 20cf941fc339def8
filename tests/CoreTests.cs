/*
 * Exercises several separate parts of the application as xUnit facts, each building its own
 * objects, so no state passes between tests. The DataBlob facts cover a round trip of job values
 * through a DataSet written and read as XML, repeated serialisation, and parent data views made
 * with CreateParentDataSet, filled row by row and bound with SetParentDataView. The other facts
 * check CommandManager's undo and redo on a combo box, phone number validation, plugin probing of
 * the startup folder, and hooking an event whose delegate type is not EventHandler.
 */
using System;
using System.Collections;
using System.Linq;
using System.Data;
using System.IO;
using System.Windows.Forms;
using MELTAZA.ELNOREN.Applications;
using MELTAZA.ELNOREN.Data;
using MELTAZA.ELNOREN.Editors;
using MELTAZA.ELNOREN.Tools;
using MELTAZA.ELNOREN.Tools.Undo;
using Xunit;

namespace DataStation.Tests
{
	public class CoreTests
	{
		[Fact]
		public void DataBlobJobValuesSurviveSerialisationAndReadBack()
		{
			DataBlob blob = new DataBlob();
			blob.SetJobValue("Weight", 72.5, Category.JobPublic, "test");
			// The double and the list go through the same serialisation below, which asks for
			// complex elements only; the asserts need both to come back equal from the stored
			// DataSet.
			blob.SetJobValue("Sizes", new ArrayList { 38, 39 }, Category.JobPublic, "test");

			StringWriter xml = new StringWriter();
			// The schema is written with the data and read back with ReadSchema, so the stored
			// DataSet keeps its column types instead of having them inferred from the XML text.
			blob.GetJobDataSet(SerialiseMode.smSerialiseComplexElementsOnly).WriteXml(xml, XmlWriteMode.WriteSchema);
			DataSet stored = new DataSet();
			stored.ReadXml(new StringReader(xml.ToString()), XmlReadMode.ReadSchema);

			DataBlob reread = new DataBlob();
			reread.SetJobDataSet(stored);
			Assert.Equal(72.5, reread.GetJobValue("Weight"));
			Assert.Equal(new ArrayList { 38, 39 }, (ArrayList)reread.GetJobValue("Sizes"));
		}

		[Fact]
		public void AJobValueReadAfterSerialisingAllElementsTwiceKeepsItsValue()
		{
			DataBlob blob = new DataBlob();
			blob.SetJobValue("Weight", 72.5, Category.JobPublic, "test");

			// Both results are dropped; the test only needs the blob's own value to still read
			// 72.5 after a second full serialisation, not just after the first.
			blob.GetJobDataSet(SerialiseMode.smSerialiseAllElements);
			blob.GetJobDataSet(SerialiseMode.smSerialiseAllElements);

			Assert.Equal(72.5, blob.GetJobValue("Weight"));
		}

		[Fact]
		public void SettingAnAddressValueOfAPatientWithoutAddressAddsTheAddress()
		{
			DataBlob blob = new DataBlob();
			DataSet parent = blob.CreateParentDataSet();
			// The Street column is added before the row, so the row's values go in column order:
			// the address ID 7 first, then the street.
			parent.Tables["AddressDetails"].Columns.Add("Street", typeof(string));
			parent.Tables["AddressDetails"].Rows.Add(7, "Old Road");
			parent.Tables["Companies"].Rows.Add(1, 7);
			// The patient row's last value is DBNull, so patient 2 has no address of its own,
			// while its company 1 points at address row 7.
			parent.Tables["Patients"].Rows.Add(2, 1, DBNull.Value);
			parent.Tables["JobIndex"].Rows.Add(2, 3);
			blob.SetParentDataView(parent);

			// The set must succeed and leave the company's row 7 as it was, so the patient gets an
			// address of its own instead of writing into the one it shares.
			Assert.True(blob.SetParentAddressValue("Street", ParentDataLevel.PatientLevel, "Main Street"));
			Assert.Equal("Main Street", blob.GetParentAddressValue("Street", ParentDataLevel.PatientLevel, null));
			Assert.Equal("Old Road", blob.GetParentAddressValue("Street", ParentDataLevel.CompanyLevel, null));
		}

		[Fact]
		public void AJobsViewMakesOrderSectionsOnlyForThatJobsOrdersUnderTheConfiguredIDField()
		{
			DataBlob blob = new DataBlob();
			// The order level's ID field name is set before CreateParentDataSet is called, and the
			// Orders rows below give the job ID first and the order number second.
			blob.SetParentDataIDFieldName(ParentDataLevel.pdlOrder, "OrderNo");
			DataSet parent = blob.CreateParentDataSet();
			parent.Tables["JobIndex"].Rows.Add(DBNull.Value, 3);
			parent.Tables["JobIndex"].Rows.Add(DBNull.Value, 4);
			parent.Tables["Orders"].Rows.Add(3, 10);
			parent.Tables["Orders"].Rows.Add(4, 11);
			// Passing 3 limits the view to one job: of orders 10 and 11, only 10 belongs to job 3,
			// so exactly one section is expected, with OrderID 10.
			blob.SetParentDataView(parent, 3);

			Assert.Equal(new[] { 10 }, blob.GetAllOrderSections().Cast<IDataBlobOrderSection>().Select(o => o.OrderID));
		}

		[Fact]
		public void AnOrderAddressValueOfAJobWithoutOrdersIsTheDefaultAndIsNotSet()
		{
			DataBlob blob = new DataBlob();
			DataSet parent = blob.CreateParentDataSet();
			parent.Tables["JobIndex"].Rows.Add(DBNull.Value, 3);
			blob.SetParentDataView(parent);

			// With no order rows the getter returns the default passed in, and the setter reports
			// false because there is no order row to hold the value.
			Assert.Equal("none", blob.GetParentAddressValue("Street", ParentDataLevel.pdlOrder, "none"));
			Assert.False(blob.SetParentAddressValue("Street", ParentDataLevel.pdlOrder, "Main Street"));
		}

		[Fact]
		public void SummaryOfAJobWithoutCustomersReferenceShowsItsDate()
		{
			DataBlob blob = new DataBlob();
			DataSet parent = blob.CreateParentDataSet();
			parent.Tables["JobIndex"].Columns.Add("DateCreated", typeof(DateTime));
			parent.Tables["JobIndex"].Columns.Add("CustomersJobRef", typeof(string));
			DateTime created = new DateTime(2020, 5, 4, 10, 30, 0);
			// CustomersJobRef is DBNull, so the summary is expected to end with the separator and
			// nothing after it.
			parent.Tables["JobIndex"].Rows.Add(DBNull.Value, 3, created, DBNull.Value);
			blob.SetParentDataView(parent);

			// Both sides use ToShortDateString and ToShortTimeString, so the expected text follows
			// the current culture rather than one fixed format.
			Assert.Equal(created.ToShortDateString() + " " + created.ToShortTimeString() + " - ", blob.SummaryString);
		}

		[Fact]
		public void CommandManagerUndoesAndRedoesAComboSelection()
		{
			OBComboBox combo = new OBComboBox();
			combo.Items.AddRange(new object[] { "left", "right" });
			combo.SelectedItem = "left";
			// StoreCurrentValue records "left" as the value to return to before the selection
			// moves to "right"; the command made next takes that pair.
			combo.StoreCurrentValue();
			combo.SelectedItem = "right";
			CommandManager manager = new CommandManager();
			manager.ExecuteCommand(new ComboValidateCommand(combo));

			manager.Undo();
			Assert.Equal("left", combo.SelectedItem);

			// The selection is set back to right by hand before Redo, and the second Undo must
			// still restore left, so a redone command stays undoable.
			combo.SelectedItem = "right";
			manager.Redo();
			manager.Undo();
			Assert.Equal("left", combo.SelectedItem);
		}

		[Fact]
		public void ReselectingTheSameComboItemLeavesNothingToUndo()
		{
			OBComboBox combo = new OBComboBox();
			combo.Items.AddRange(new object[] { "left", "right" });
			combo.SelectedItem = "right";
			combo.StoreCurrentValue();
			CommandManager manager = new CommandManager();
			manager.ExecuteCommand(new ComboValidateCommand(combo));
			combo.SelectedItem = "left";

			// Stored and current values were both "right" when the command ran, so Undo must leave
			// the combo alone and the manual change to "left" stays.
			manager.Undo();
			Assert.Equal("left", combo.SelectedItem);
		}

		[Fact]
		public void PhoneNumbersOfDigitsAndTheirSignsAreValidAndTextIsNot()
		{
			// Digits with plus signs, spaces, brackets and dashes pass; letters make the text
			// invalid even when a digit is among them.
			Assert.True(DBUtilities.ValidatePhone("0511123456"));
			Assert.True(DBUtilities.ValidatePhone("+49 (511) 123-456"));
			Assert.False(DBUtilities.ValidatePhone("office-2"));
		}

		[Fact]
		public void PluginManagerFindsTheAssemblyThatImplementsAPluginInterface()
		{
			// Probing looks in the startup folder for assemblies with a type implementing
			// IObPlugin; the nested SamplePlugin is what makes Tests.dll qualify, while
			// PluginManager.dll must not be listed.
			PluginManager manager = new PluginManager(Application.StartupPath, typeof(IObPlugin));

			ArrayList plugins = manager.ProbeAssemblies();

			Assert.Contains(plugins.Cast<string>(), f => Path.GetFileName(f) == "Tests.dll");
			Assert.DoesNotContain(plugins.Cast<string>(), f => Path.GetFileName(f) == "PluginManager.dll");
		}

		/// <summary>A plug-in for PluginManager to find.</summary>
		public class SamplePlugin : IObPlugin
		{
			public string Identifier { get { return "sample"; } }
			public string Name { get { return "sample"; } }
			public string Language { get; set; }
			public string RootPath { get; set; }
			public bool Loadable { get { return true; } }
		}

		[Fact]
		public void LegacyControlEventRunsTheHandlerWithTheEventsArguments()
		{
			LegacyControl control = new LegacyControl();
			object sender = null;
			// The event is hooked by its name; the handler is called with the returned
			// ControlEvent as sender instead of the control, and that object keeps the event's
			// name and original arguments, as the asserts check.
			ControlEvent consumer = LegacyUtilities.AddEventHandler(control, "SaveMyDataV3", delegate(object s, EventArgs e) { sender = s; });
			LegacySaveArgs args = new LegacySaveArgs();

			control.Save(args);

			Assert.Same(consumer, sender);
			Assert.Equal("SaveMyDataV3", consumer.EventName);
			Assert.Same(args, consumer.EventArgs);
		}

		public class LegacySaveArgs { }
		public delegate void LegacySaveHandler(object sender, LegacySaveArgs e);
		/// <summary>A control whose event passes arguments of its own type, as an ActiveX control's events do.</summary>
		public class LegacyControl
		{
			public event LegacySaveHandler SaveMyDataV3;
			/// <summary>
			/// Save raises SaveMyDataV3 with the control as sender; the test calls it only after
			/// AddEventHandler has attached a handler.
			/// </summary>
			public void Save(LegacySaveArgs e) { SaveMyDataV3(this, e); }
		}
	}
}
