/*
 * Holds the properties of one job in several keyed stores: job, state and print values, each in
 * its own BlobDataSet, plus one BlobDataSet per order kept in a table keyed by order ID. It also
 * reads and writes a bound parent DataView, whose first row is the job row and is linked through
 * DataRelations to patient, company, order and address rows, and an optional free-form additional
 * DataSet. Job and state writes pass through SetValue, which can raise proposal and change events
 * so a listener can cancel the write before it reaches the store. BlobDataSet stores each value
 * under Key, PackageID, VersionLabel and Timestamp; getDataSet turns complex values into SOAP
 * strings and records type names, and setDataSet adopts a DataSet and converts values back. A
 * parent view must be attached with SetParentDataView before any parent accessor returns data, and
 * assemblies that define custom value types must be registered with AddTypeAssembly before
 * serialised values are read.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace MELTAZA.ELNOREN.Data {
	/// <summary>
	///		This is the new version of the DataBlob class, originally coded as part of the C110 project.
	///		The DataBlob can be serialised and transferred between computer systems in order to get data
	///		to and from individual functional units.  It is stored in the Job_Properties field of the
	///		Job_Index table (at present).
	/// </summary>
	public class DataBlob: IDataInspectable
		, IDataStorable
		, IDataAccessible
	{

		#region DataChanged Event Handlers

		/// <summary>
		/// Runs the job-change pipeline for SetValue. Nothing happens unless a JobDataChanged
		/// listener exists, so with no such listener the proposal handlers never run and nothing
		/// can cancel the write. Otherwise every proposal handler sees the same args object first
		/// and can set CancelProposedChange; the change handlers run only if none did. SetValue
		/// reads that same flag afterwards to decide whether to store the value.
		/// </summary>
		protected virtual void OnJobDataChanged(DataChangedEventArgs e) {
			// If there's a listener, continue the 'publish' process
			if(JobDataChangedEventHandler != null) {
				// There's an internal interceptor type EventHandler to allow this class to
				// show whether the proposed change should be allowed or not
				if(JobDataChangeProposedEventHandler != null) {
					// Proposal handlers run before publication, so one of them can set
					// e.CancelProposedChange and stop the listeners below from hearing about the
					// change.
					JobDataChangeProposedEventHandler(this, e);
				}
				// If change has not been cancelled by the interceptor, publish
				if(!e.CancelProposedChange) {
					JobDataChangedEventHandler(this, e);
				}
			}
		}

		/// <summary>
		/// Same pipeline as OnJobDataChanged, but for state values. It uses the separate state
		/// proposal and change delegates, so job listeners never see state changes and job
		/// listeners cannot veto them.
		/// </summary>
		protected virtual void OnStateDataChanged(DataChangedEventArgs e) {
					
			// If there's a listener, continue the 'publish' process
			if(StateDataChangedEventHandler != null) {
				// There's an internal interceptor type EventHandler to allow this class to
				// show whether the proposed change should be allowed or not
				if(StateDataChangeProposedEventHandler != null) {
					StateDataChangeProposedEventHandler(this, e);
				}
				// If change has not been cancelled by the interceptor, publish
				if(!e.CancelProposedChange) {
					StateDataChangedEventHandler(this, e);
				}

			}
		}

		/// <summary>
		/// Backing delegate for JobDataChanged. OnJobDataChanged tests it for null before invoking
		/// it, because a delegate with no subscribers is null.
		/// </summary>
		private DataChangedEventHandler JobDataChangedEventHandler;
		public event DataChangedEventHandler JobDataChanged {
			// Synchronized makes each instance accessor hold a lock on this DataBlob, so
			// concurrent subscribe and unsubscribe calls cannot lose an update to the combined
			// delegate. The same pattern guards the other three events.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				JobDataChangedEventHandler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				JobDataChangedEventHandler -= value;
			}
		}

		private DataChangedEventHandler StateDataChangedEventHandler;
		public event DataChangedEventHandler StateDataChanged {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				StateDataChangedEventHandler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				StateDataChangedEventHandler -= value;
			}
		}

		/// <summary>
		/// Interceptor delegate. Its handlers run before JobDataChanged and may cancel the change
		/// by setting CancelProposedChange on the shared event args.
		/// </summary>
		private DataChangedEventHandler JobDataChangeProposedEventHandler;
		public event DataChangedEventHandler JobDataChangeProposed {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				JobDataChangeProposedEventHandler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				JobDataChangeProposedEventHandler -= value;
			}
		}

		private DataChangedEventHandler StateDataChangeProposedEventHandler;
		public event DataChangedEventHandler StateDataChangeProposed {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				StateDataChangeProposedEventHandler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				StateDataChangeProposedEventHandler -= value;
			}
		}


		#endregion

		#region Fields

		/// <summary>
		/// Plain flag exposed through NewJob. Nothing in this class reads it to change behaviour.
		/// </summary>
		private bool newJob;
		/// <summary>
		/// Job-level properties. SetValue routes BlobSection.Job here, and it is the only store
		/// whose dirty state, accepted changes and version queries are exposed directly.
		/// </summary>
		private DataBlob.BlobDataSet jobData;
		private DataBlob.BlobDataSet stateData;
		/// <summary>
		/// Bound parent rows. Row 0 of this view is taken as the current job row, and patient,
		/// company, order and address rows are reached from it through the relation names below. It
		/// stays null until SetParentDataView is called, so parent accessors return null or false
		/// until then.
		/// </summary>
		private DataView parentData;
		private DataBlob.BlobDataSet printData;
		/// <summary>
		/// Caller-supplied DataSet for the additional-value methods. It is held by reference, so
		/// later edits through SetAdditionalValue change the caller's tables.
		/// </summary>
		private DataSet additionalData;
		/// <summary>
		/// Maps an int order ID to its DataBlobOrderSection. GetOrderSection adds an entry for any
		/// unknown ID, so read-only calls can still grow this table.
		/// </summary>
		private Hashtable orderCollection;
		private ArrayList historicalJobBlobs;
		private IDataAccessible recentJobBlob;
		private ArrayList owners;
		/// <summary>
		/// These table, column and relation names must match the DataSet behind parentData.
		/// CreateParentDataSet builds its schema from them, and GetParentDataRow and the address
		/// methods look rows up by them.
		/// </summary>
		private string parentDataCompanyTableName;
		private string parentDataPatientTableName;
		private string parentDataJobIndexTableName;
		private string parentDataOrderTableName;
		private string parentDataCompanyIDFieldName;
		private string parentDataPatientIDFieldName;
		private string parentDataJobIndexIDFieldName;
		private string parentDataOrderIDFieldName;
		private string parentDataCompanyPatientRelationshipName;
		private string parentDataPatientJobRelationshipName;
		private string parentDataJobOrderRelationshipName;
		private string parentDataAddressTableName;
		private string parentDataTechnicianTableName;
		private string parentDataAddressIDFieldName;
		private string parentDataTechnicianIDFieldName;
		private string parentDataAddressCompanyRelationshipName;
		private string parentDataAddressPatientRelationshipName;
		private string parentDataAddressOrderRelationshipName;
		private string parentDataTechnicianOrderRelationshipName;

		#endregion

		#region Constructor

		/// <summary>
		/// Instantiate the internal data sets and collections and set the default
		/// table, field and relationship names used for the parent data.
		/// </summary>
		public DataBlob() {
			// The three stores always exist after construction, so the value methods never
			// null-check them. Parent and additional data start null until they are supplied.
			jobData = new BlobDataSet();
			stateData = new BlobDataSet();
			printData = new BlobDataSet();
			orderCollection = new Hashtable();

			// Default key values to be used for parent data content when bound to the parent
			// data view.
			parentDataCompanyTableName = "Companies";
			// These defaults are the names CreateParentDataSet uses, so a DataSet built by this
			// class binds without any renaming. The Set...Name methods override them for a schema
			// that uses other names.
			parentDataPatientTableName = "Patients";
			parentDataJobIndexTableName = "JobIndex";
			parentDataOrderTableName = "Orders";
			parentDataCompanyIDFieldName = "CompanyID";
			parentDataPatientIDFieldName = "PatientID";
			parentDataJobIndexIDFieldName = "JobID";
			parentDataOrderIDFieldName = "OrderID";
			parentDataCompanyPatientRelationshipName = "CompanyPatient";
			parentDataPatientJobRelationshipName = "PatientJobIndex";
			parentDataJobOrderRelationshipName = "JobIndexOrder";
			parentDataAddressTableName = "AddressDetails";
			parentDataTechnicianTableName = "TechnicianDetails";
			parentDataAddressIDFieldName = "AddressID";
			parentDataTechnicianIDFieldName = "TechnicianID";
			parentDataAddressCompanyRelationshipName = "AddressCompany";
			parentDataAddressPatientRelationshipName = "AddressPatient";
			parentDataAddressOrderRelationshipName = "AddressOrder";
			parentDataTechnicianOrderRelationshipName = "TechnicianOrder";

			newJob = false;
			// Both lists start empty rather than null, so AddHistoricalJobBlob and AddOwner can
			// append at once.
			historicalJobBlobs = new ArrayList();
			owners = new ArrayList();
		}
		#endregion


		#region Properties

		/// <summary>
		///		Returns a value distinguishing whether the job data has been changed
		///		since the last save.  This is a step towards the IDataStorable interface.
		/// </summary>
		public bool JobDataDirty {
			get {
				return this.jobData.IsDirty;
			}
		}

		/// <summary>
		/// Returns a value distinguishing whether the parent data has been changed
		///		since the last save.  This is a step towards the IDataStorable interface.
		/// </summary>
		public bool ParentDataDirty {
			get {
				// Counts the parent data as dirty if any table in the parent DataSet has a
				// modified, added or deleted row. It stops at the first hit. It returns false when
				// no parent view is bound.
				bool retval = false;
				DataSet ds = GetParentDataSet();
				if(ds != null) {
					DataRow[] changedRows;
					foreach(DataTable t in ds.Tables) {
						// Select with an empty filter and sort, restricted by row state, returns
						// only rows in that state. Checking three states in turn covers every kind
						// of unsaved edit.
						changedRows = t.Select("", "", DataViewRowState.ModifiedCurrent);
						if(changedRows != null && changedRows.Length > 0) {
							retval = true;
							break;
						}

						changedRows = t.Select("", "", DataViewRowState.Added);
						if(changedRows != null && changedRows.Length > 0) {
							retval = true;
							break;
						}

						changedRows = t.Select("", "", DataViewRowState.Deleted);
						if(changedRows != null && changedRows.Length > 0) {
							retval = true;
							break;
						}
					}
				}
				return retval;
			}
		}

		/// <summary>
		///		Returns a value distinguishing whether the order data has been changed for
		///		any of the orders within this blob since the last save.  This is a step towards the IDataStorable interface.
		/// </summary>
		public bool OrderDataDirty {
			get {
				// True as soon as any order section reports unsaved values. With no order sections
				// it returns false.
				foreach(DataBlobOrderSection orderSection in this.orderCollection.Values) {
					if(orderSection.OrderData.IsDirty) {
						return true;
					}
				}
				return false;
			}
		}
		#endregion

		#region Individual Property Methods

		/// <summary>
		///		Gets the named Job value.
		/// </summary>
		/// <param name="key">The name of the value to retrieve.</param>
		/// <returns>The value of the named item, null if not present.</returns>
		public object GetJobValue(string key) {
			// Reads the unpackaged, unversioned entry: BlobDataSet.getValue fills in empty group
			// and name, an empty label and DateTime.MinValue. A missing key gives null, and DBNull
			// is returned as is, unlike the defaulting overloads that go through GetValue.
			return jobData.getValue(key);
		}
		/// <summary>
		///		Removes the named Job value, if it exists.  If the key does not
		///		exist, returns false.
		/// </summary>
		/// <param name="key">The name of the value to remove.</param>
		/// <returns>True if the key was found and the property deleted.  False otherwise.</returns>
		public bool DeleteJobValue(String key) {
			// Deletes only the unpackaged, unversioned row for the key. Versioned or packaged rows
			// with the same key are kept.
			return jobData.DeleteValue(key);
		}

		/// <summary>
		///		Removes the named Job value, if it exists.  If the key does not
		///		exist, returns false.
		/// </summary>
		/// <param name="key">The name of the value to remove.</param>
		/// <param name="package">The package for which the property apply.</param>
		/// <returns>True if the key was found and the property deleted.  False otherwise.</returns>
		public bool DeleteJobValue(String key, IPackage package) {
			return jobData.DeleteValue(key, package);
		}

		public bool DeleteOrderValue(string key, int orderID) {
			// GetOrderSection creates a section for an unknown ID, so deleting from an order that
			// was never used still leaves an empty section behind.
			DataBlobOrderSection o = (DataBlobOrderSection)GetOrderSection(orderID);
			if(o != null) {
			return o.OrderData.DeleteValue(key);
			}
			return false;
		}

		public bool DeleteOrderValue(string key, int orderID, IPackage package) {
		DataBlobOrderSection o = (DataBlobOrderSection)GetOrderSection(orderID);
			if(o != null) {
			return o.OrderData.DeleteValue(key, package);
			}
			return false;
		}

		public object GetJobValue(string key, object defaultValue) {
			// Goes through GetValue, so both a missing value and a stored DBNull yield
			// defaultValue.
			return GetValue(BlobSection.Job, key, defaultValue, null);
		}

		public bool SetJobValue(string key, object newValue, Category cat, string editor) {
			// SetValue may raise JobDataChanged, depending on cat, and returns false if a proposal
			// handler cancels the change.
			return SetValue(BlobSection.Job, key, newValue, cat, editor);
		}

		public bool JobValueExists(string key) {
			return ValueExists(BlobSection.Job, key, null);
		}

		public object GetStateValue(string key) {
			// Reads the state store directly, without defaulting and without any change event.
			return stateData.getValue(key);
		}

		public object GetStateValue(string key, object defaultValue) {
			return GetValue(BlobSection.State, key, defaultValue, null);
		}
		public object GetStateValue(string key, object defaultValue, IPackage package) {
			return GetValue(BlobSection.State, key, defaultValue, package);
		}

		public bool DeleteStateValue(string key) {
			return stateData.DeleteValue(key);
		}

		public bool DeleteStateValue(string key, IPackage package) {
			return stateData.DeleteValue(key, package);
		}

		public bool SetStateValue(string key, object newValue, Category cat, string editor) {

			return SetValue(BlobSection.State, key, newValue, cat, editor);
		}

		public bool StateValueExists(string key) {
			return ValueExists(BlobSection.State, key, null);
		}

		public bool StateValueExists(string key, IPackage package) {
			return ValueExists(BlobSection.State, key, package);
		}

		public bool StateValueExists(string key, string packageGroup, string packageName) {
			// Builds the package from its group and name. valueExists returns false at once if no
			// package row with that identity was ever registered.
			return ValueExists(BlobSection.State, key, new PropertyPackage(packageGroup, packageName));
		}

		#region Additional Data

		public object GetAdditionalValue(string tableName, string key, object defaultValue) {
			return GetAdditionalValue(null, tableName, key, defaultValue);
		}

		public object GetAdditionalValue(string tableName, string key) {
			return GetAdditionalValue(null, tableName, key, null);
		}

		/// <summary>
		/// Reads a cell from the additional DataSet. With a rowID the row is found by primary key,
		/// which must be a single column; without one, the first row is used, so the table must
		/// hold at least one row. A missing DataSet, table or column throws. Only a row that is not
		/// found falls back to defaultValue; a DBNull cell is returned as DBNull.
		/// </summary>
		public object GetAdditionalValue(object rowID, string tableName, string key, object defaultValue) {
			object retval = null;

			if(additionalData != null) {
				if(additionalData.Tables.Contains(tableName)) {
					DataTable t = additionalData.Tables[tableName];
					if(t.Columns.Contains(key)) {
						DataRow r = null;
						if(rowID != null) {
							// Rows.Find with one key object works only for a one-column primary
							// key, so composite keys are rejected here with an exception rather
							// than a failed lookup.
							if(t.PrimaryKey != null && t.PrimaryKey.Length == 1) {
								r = t.Rows.Find(rowID);
							} else {
								throw new ArgumentException("Primary key of additional table [" + tableName + "] does not contain a single column, but value " +  key + " is being queried from a row identified with: " + rowID.ToString()); 
							}
						} else {
							r = t.Rows[0];
						}
						if(r != null) {
							retval = r[key];
						}
					} else {
						throw new ArgumentException("Additional data table [" + tableName + "] does not include a column " + key, "key" );
					}
				} else {
					throw new ArgumentException("Additional data table [" + tableName + "] does not exist", "tableName" );
				}

			} else {
				throw new System.NullReferenceException("No Additional data in datablob.  Can't retrieve value " + tableName + ":" + key);
			}
			// The null test catches only the row-not-found case, because a DataRow indexer returns
			// DBNull, never null, for an empty cell.
			if(retval == null) {
				retval = defaultValue;
			}

			return retval;

		}
		#endregion

		#region Parent Data

		public object GetParentValue(ParentDataLevel level, string key) {

			// GetParentDataRow(level) resolves orders through the most recent order and throws for
			// pdlAddress, so address values must go through the GetParentAddressValue overloads.
			DataRow parentRow = GetParentDataRow(level);
			object retval = null;

			if(parentRow != null) {
				// An unknown column makes the DataRow indexer throw ArgumentException. It is
				// swallowed here, so a missing column reads as null, just like a missing row.
				try {
					retval = parentRow[key];
				} catch(System.ArgumentException) {
				}
			}

			return retval;
		}

		public object GetParentValue(ParentDataLevel level, string key, object defaultValue) {
			object retval = GetParentValue(level, key);
			// Both a missing value and a database null fall back to defaultValue, so callers never
			// see DBNull from this overload.
			if(retval == null || retval is System.DBNull) {
				return defaultValue;
			}

			return retval;
		}

		public object GetParentAddressValue(string key, int addressID) {
			return GetParentAddressValue(key, addressID, null);
		}

		public object GetParentAddressValue(string key, int addressID, object defaultValue) {

			// Looks the row up by ID in the address table. It must match exactly one row,
			// otherwise the default is returned.
			DataRow addressRow = GetParentDataRow(ParentDataLevel.pdlAddress, addressID);
			object retval = null;

			if(addressRow != null) {
				retval = addressRow[key];
			}

			if(retval != null && !(retval is System.DBNull)) {
				return retval;
			}

			return defaultValue;
		}

		public object GetParentAddressValue(string key, ParentDataLevel whichAddressLevel, object defaultValue) {
			// An order-level address belongs to the order with the latest OrderDate. With no order
			// sections, 0 is passed and only an order row whose ID is 0 would match. For other
			// levels the ID is ignored.
			if(whichAddressLevel == ParentDataLevel.pdlOrder && this.GetMostRecentOrder() != null) {
				return GetParentAddressValue(key, whichAddressLevel, this.GetMostRecentOrder().OrderID, defaultValue);
			} else {
				return GetParentAddressValue(key, whichAddressLevel, 0, defaultValue);
			}
		}

		public object GetParentAddressValue(string key, ParentDataLevel whichAddressLevel, int orderID, object defaultValue) {
			DataRow parentRow;
			// Only order rows need an ID. Job, patient and company rows are reached from the job
			// row, and pdlAddress here would throw inside GetParentDataRow.
			if(whichAddressLevel == ParentDataLevel.pdlOrder) {
				parentRow = GetParentDataRow(whichAddressLevel, orderID);
			} else {
				parentRow = GetParentDataRow(whichAddressLevel);
			}
			object retval = null;

			if(parentRow != null) {
				// Addresses are parents of company, patient and order rows, so the address is
				// found by walking the relation upward from the chosen row.
				DataRow addressRow = parentRow.GetParentRow(GetParentDataRelationshipName(ParentDataLevel.pdlAddress, whichAddressLevel));
				if(addressRow != null) {
					retval = addressRow[key];
				}
			}

			if(retval != null && !(retval is System.DBNull)) {
				return retval;
			}

			return defaultValue;
		}

		public bool SetParentAddressValue(string key, ParentDataLevel whichAddressLevel, object value) {
			if (whichAddressLevel == ParentDataLevel.pdlOrder && this.GetMostRecentOrder() != null) {
				return SetParentAddressValue(key, whichAddressLevel, this.GetMostRecentOrder().OrderID, value);
			} else {
				return SetParentAddressValue(key, whichAddressLevel, 0, value);
			}
		}

		public bool SetParentAddressValue(string key, ParentDataLevel whichAddressLevel, int orderID, object value) {
			DataRow parentRow;
			if(whichAddressLevel == ParentDataLevel.pdlOrder) {
				parentRow = GetParentDataRow(whichAddressLevel, orderID);
			} else {
				parentRow = GetParentDataRow(whichAddressLevel);
			}

			if(parentRow != null) {
				// Same walk as in GetParentAddressValue. If the row already has an address, the
				// value is written to it; if not, an address row is created and linked below.
				DataRow addressRow = parentRow.GetParentRow(GetParentDataRelationshipName(ParentDataLevel.pdlAddress, whichAddressLevel));
				if(addressRow != null) {
					addressRow[key] = value;
					return true;
				} else {
					//We need to add a new address entry manually:
					//get a non-colliding fake ID for the new address record:
					int fakeID = -1;
					// The address table is reached through the bound view's DataSet, so a parent
					// view must be attached before this branch runs.
					DataSet parentDS = this.parentData.Table.DataSet;
					// Sorting IDs ascending puts the smallest first, and the new ID is one below
					// it so it cannot collide. For example, existing IDs 3 and 7 give 2; an empty
					// table gives -1; existing -1 gives -2.
					DataRow[] addressIDRows = parentDS.Tables[this.parentDataAddressTableName].Select("", this.parentDataAddressIDFieldName + " ASC");
					if(addressIDRows.Length > 0) {
						fakeID = (int)addressIDRows[0][this.parentDataAddressIDFieldName] - 1;
					}
					//create the new address row
					addressRow = parentDS.Tables[this.parentDataAddressTableName].NewRow();
					// The key column has to be filled before Rows.Add, because this table is the
					// parent side of the address relations and its ID column must be unique.
					addressRow[this.parentDataAddressIDFieldName] = fakeID;
					addressRow[key] = value;

					System.Console.WriteLine("Creating new address entry automatically: " + fakeID);
					// After the row is added, the parent row's own address ID column is set to
					// fakeID, which is what the address relation uses to connect the two rows.
					parentDS.Tables[this.parentDataAddressTableName].Rows.Add(addressRow);

					//link the parent/child row together:
					parentRow[this.parentDataAddressIDFieldName] = fakeID;

					return true;
				}
			}

			return false;
		}

		public object GetParentOrderValue(string key, int orderID) {
			return GetParentOrderValue(key, orderID, null);
		}

		public object GetParentOrderValue(string key, int orderID, object defaultValue) {

			// The order row is searched only among the child order rows of the current job row.
			// Orders of other jobs in the same DataSet cannot be found.
			DataRow orderRow = GetParentDataRow(ParentDataLevel.pdlOrder, orderID);
			object retval = null;

			if(orderRow != null) {
				retval = orderRow[key];
			}

			if(retval != null && !(retval is System.DBNull)) {
				return retval;
			}

			return defaultValue;
		}


		public bool ParentValueExists(ParentDataLevel level, string key) {
			// Order level resolves to the most recent order, and pdlAddress throws, as in
			// GetParentValue.
			DataRow parentRow = GetParentDataRow(level);
			bool retval = false;

			if(parentRow != null) {
				// This tests whether the column exists, not whether it holds a value, so a DBNull
				// cell still counts as existing.
				retval = parentRow.Table.Columns.Contains(key);
			}

			return retval;
		}

		public bool ParentOrderValueExists(string key, int orderID) {
			DataRow orderRow = GetParentDataRow(ParentDataLevel.pdlOrder, orderID);
			bool retval = false;

			if(orderRow != null) {
				retval = orderRow.Table.Columns.Contains(key);
			}

			return retval;
		}
		#endregion

		#region Print Data

		public object GetPrintValue(string key) {
			return printData.getValue(key);
		}

		public object GetPrintValue(string key, object defaultValue) {
			return GetValue(BlobSection.Print, key, defaultValue, null);
		}

		public void ClearPrintValues() {
			// Rebuilds the print store from scratch. It also empties that store's list of type
			// assemblies, though AddTypeAssembly never fills it for print data.
			printData.ClearAllValues();
		}

		public bool SetPrintValue(string key, object newValue) {
			// Print writes pass Category.Other, which is tested against JobPublic and StatePublic.
			// SetValue also raises no event for the Print section whatever the category is.
			return SetValue(BlobSection.Print, key, newValue, Category.Other, "");
		}

		public bool PrintValueExists(string key) {
			return ValueExists(BlobSection.Print, key, null);
		}
		#endregion

		/// <summary>
		///		This method deserialises all serialised objects stored in the job data.
		/// </summary>
		public void DeserialiseAll() {
			if (jobData != null) {
				// Turns every SOAP-serialised row of the job store back into an object. Changing
				// those cells marks the rows as modified, so JobDataDirty may become true.
				jobData.DeserialiseAll();
			}
		}

		public bool NewJob {
			get {
				return newJob;
			} set {
				newJob = value;
			}
		}

		#endregion

		public string SummaryString {
			get {
				// Builds the text "<short date> <short time> - <ref>". Either part is left out
				// when its parent column is missing or null. For example, with no DateCreated but
				// a reference "R1", the result is just "R1".
				string retval = "";

				object jobDateCreated = GetParentValue(ParentDataLevel.JobLevel, "DateCreated", null);
				if (jobDateCreated != null) {
					DateTime date = (DateTime) jobDateCreated;

					retval = date.ToShortDateString() + " " + ((DateTime) jobDateCreated).ToShortTimeString() + " - ";					
				}

				// GetParentValue with a null default turns DBNull into null, so the string cast
				// below only ever sees a real value.
				object ojr = GetParentValue(ParentDataLevel.JobLevel, "CustomersJobRef", null);
				if (ojr != null) {
					string ojrstr = (string) ojr;
					if (ojrstr.Length > 0) {
						retval += ojr;
					}
				}

				return retval;
			}
		}

		#region Orders Methods

		public IDataBlobOrderSection GetOrderSection(int orderID) {
			// Get-or-create: an unknown ID gets a new, empty section that is stored before it is
			// returned. Every order accessor below goes through this method, so none of them can
			// return null for a section.
			if(orderCollection.ContainsKey(orderID)) {
				return (DataBlobOrderSection)orderCollection[orderID];
			} else {
				IDataBlobOrderSection newOrder = new DataBlobOrderSection();
				newOrder.OrderID = orderID;
				orderCollection.Add(orderID, newOrder);
				return newOrder;
			}
		}

		public IDataBlobOrderSection GetMostRecentOrder() {
			IDataBlobOrderSection latestOrder = null;
			foreach(DataBlobOrderSection order in orderCollection.Values) {
				// The strict > keeps the first section found when dates tie. Hashtable enumeration
				// order is not defined, so which tied order wins is not fixed.
				if(latestOrder == null || order.OrderDate > latestOrder.OrderDate) {
					latestOrder = order;
				}
			}
			return latestOrder;
		}

		public bool ChangeOrderID(int existingOrderID, int newOrderID) {
			bool returnValue = false;
			// Returns true only when existingOrderID is present and newOrderID is free; the
			// section is then stored under the new key.
			if(orderCollection.ContainsKey(existingOrderID)) {
				IDataBlobOrderSection myOrder = (DataBlobOrderSection)orderCollection[existingOrderID];
				myOrder.OrderID = newOrderID;
				if(!orderCollection.ContainsKey(newOrderID)) {
					orderCollection.Remove(existingOrderID);
					orderCollection.Add(newOrderID, myOrder);
					returnValue = true;
				}
			}
			return returnValue;
		}

		private void UpdateAvailableOrders() {
			// Search the current parent data view for any orders that are attached and create new entries
			if(this.parentData != null && this.parentData.Count > 0 && this.parentData.Table.ChildRelations.Contains(this.parentDataJobOrderRelationshipName)) {
				// Creates a section for every order row under the current job row that has a
				// non-null ID, so orders already present in the parent data can be reached through
				// the order methods. Sections that already exist are kept, because GetOrderSection
				// only adds missing ones.
				foreach(DataRow orderRow in this.parentData[0].Row.GetChildRows(this.parentDataJobOrderRelationshipName)) {
					if(orderRow[this.parentDataOrderIDFieldName] != null && orderRow[this.parentDataOrderIDFieldName] != DBNull.Value) {
						this.GetOrderSection((int) orderRow[this.parentDataOrderIDFieldName]);
					}
				}
			}
		}
		public IDataBlobOrderSection CreateOrder() {
			// New orders get negative IDs from GetNextOrderID, so they stay apart from the
			// positive IDs that come from order rows.
			return this.CreateOrder(this.GetNextOrderID());
		}
		
		private int GetNextOrderID() {
			bool FakeIDTaken = false;
			int FakeID = -1;
			// Restarts the scan after every clash until a full pass finds no match. For example,
			// with sections -1 and -2 present, the first pass moves to -2, the second to -3, and
			// the third finds no match, so -3 is returned.
			do {
				FakeIDTaken = false;
				foreach(IDataBlobOrderSection os in this.orderCollection.Values) {
					if(os.OrderID == FakeID) {
						FakeIDTaken = true;
						FakeID--;
						break;
					}
				}
			} while(FakeIDTaken);
			return FakeID;
		}

		public IDataBlobOrderSection CreateOrder(int orderID) {
			DataBlobOrderSection newOrder = new DataBlobOrderSection();
			newOrder.OrderID = orderID;
			// Hashtable.Add throws ArgumentException if this ID already has a section, unlike
			// GetOrderSection, which returns the existing one.
			this.orderCollection.Add(orderID, newOrder);
			return newOrder;
		}

		public ArrayList GetAllOrderSections() {
			// The returned list is new, but it holds the live section objects, so edits to a
			// section affect this blob.
			return new ArrayList(this.orderCollection.Values);
		}

		public DataSet GetOrderDataSet(int orderID) {
			DataBlobOrderSection orderSection = (DataBlobOrderSection)this.GetOrderSection(orderID);
			BlobDataSet orderData = orderSection.OrderData;
			// getDataSet returns the store's own DataSet, not a copy. After this call, complex
			// values in it are stored as SOAP strings until they are read again or deserialised.
			return orderData.getDataSet(SerialiseMode.smSerialiseComplexElementsOnly);
		}

		public bool SetOrderDataSet(int orderID, DataSet orderDS) {
			DataBlobOrderSection orderSection = (DataBlobOrderSection)this.GetOrderSection(orderID);
			BlobDataSet orderData = orderSection.OrderData;
			// The section's store adopts orderDS by reference and disposes its previous DataSet.
			// The incoming set must have the BlobDataSet table and column names.
			return orderData.setDataSet(orderDS);
		}

		public DataSet GetOrderDataSet(int orderID, SerialiseMode sMode) {
			DataBlobOrderSection orderSection = (DataBlobOrderSection)this.GetOrderSection(orderID);
			BlobDataSet orderData = orderSection.OrderData;
			return orderData.getDataSet(sMode);
		}

		public object GetOrderValue(string propertyName, int orderID, object defaultValue) {
			object returnValue = GetOrderValue(propertyName, orderID);


			// Only null maps to defaultValue here. A stored DBNull is passed through, unlike the
			// GetValue-based job and state overloads.
			if(returnValue == null) {
				return defaultValue;

			}
			return returnValue;
		}
		public bool OrderValueExists(string propertyName, int orderID) {
			DataBlobOrderSection orderSection = (DataBlobOrderSection)this.GetOrderSection(orderID);
			BlobDataSet orderData = orderSection.OrderData;
			return orderData.valueExists(propertyName);
		}

		public bool OrderValueExists(string propertyName, int orderID, IPackage package) {
			DataBlobOrderSection orderSection = (DataBlobOrderSection)this.GetOrderSection(orderID);
			BlobDataSet orderData = orderSection.OrderData;
			return orderData.valueExists(propertyName, package);
		}

		public object GetOrderValue(string propertyName, int orderID) {
			DataBlobOrderSection orderSection = (DataBlobOrderSection)this.GetOrderSection(orderID);
			BlobDataSet orderData = orderSection.OrderData;

			// Reads the unpackaged, unversioned entry, with an empty label and DateTime.MinValue.
			object retval = orderData.getValue(propertyName);
			return retval;
		}

		public object GetVersionedOrderValue(string propertyName, int orderID, string versionLabel, DateTime timestamp, IPackage package) {
			DataBlobOrderSection orderSection = (DataBlobOrderSection)this.GetOrderSection(orderID);
			BlobDataSet orderData = orderSection.OrderData;

			// versionLabel and timestamp are part of the row key, so an exact match is needed. An
			// empty label with DateTime.MinValue selects the unversioned entry.
			object retval = orderData.getValue(propertyName, versionLabel, timestamp, package);
			return retval;
		}

		public object GetVersionedOrderValue(string propertyName, int orderID, string versionLabel, DateTime timestamp) {
			return GetVersionedOrderValue(propertyName, orderID, versionLabel, timestamp, null);
		}

		public object GetVersionedOrderValue(string propertyName, int orderID, string versionLabel) {
			// DateTime.MinValue together with an empty label is the key used for values stored
			// without a timestamp.
			return GetVersionedOrderValue(propertyName, orderID, versionLabel, DateTime.MinValue, null);
		}

		public object GetVersionedOrderValue(string propertyName, int orderID, DateTime timestamp) {
			return GetVersionedOrderValue(propertyName, orderID, "", timestamp, null);
		}

		public object GetOrderValue(string propertyName, int orderID, object defaultValue, IPackage package) {
			DataBlobOrderSection orderSection = (DataBlobOrderSection)this.GetOrderSection(orderID);
			BlobDataSet orderData = orderSection.OrderData;

			object returnValue = orderData.getValue(propertyName, "", DateTime.MinValue, package);
			
			if(returnValue == null) {
				return defaultValue;
			}
			return returnValue;
		}

		public object GetOrderValue(string propertyName, int orderID, IPackage package) {
			DataBlobOrderSection orderSection = (DataBlobOrderSection)this.GetOrderSection(orderID);
			BlobDataSet orderData = orderSection.OrderData;
			return orderData.getValue(propertyName, "", DateTime.MinValue, package);
		}

		public bool SetOrderValue(string propertyName, int orderID, object value) {
			DataBlobOrderSection orderSection = (DataBlobOrderSection)this.GetOrderSection(orderID);
			BlobDataSet orderData = orderSection.OrderData;
			// Writes straight into the order store. Order values never go through SetValue, so no
			// change event is raised and nothing can cancel them.
			return orderData.setValue(propertyName, value);
		}

		public bool SetOrderValue(string propertyName, int orderID, object value, IPackage package) {
			DataBlobOrderSection orderSection = (DataBlobOrderSection)this.GetOrderSection(orderID);
			BlobDataSet orderData = orderSection.OrderData;
			return orderData.setValue(propertyName, value, "", DateTime.MinValue, package);
		}

		public bool SetVersionedOrderValue(string propertyName, int orderID, object value, string versionLabel, DateTime timestamp, IPackage package) {
			DataBlobOrderSection orderSection = (DataBlobOrderSection)this.GetOrderSection(orderID);
			BlobDataSet orderData = orderSection.OrderData;
			// setValue registers the package if it is new, then adds or updates the row keyed by
			// key, package ID, label and timestamp.
			return orderData.setValue(propertyName, value, versionLabel, timestamp, package);
		}

		public bool SetVersionedOrderValue(string propertyName, int orderID, object value, string versionLabel, DateTime timestamp) {
			DataBlobOrderSection orderSection = (DataBlobOrderSection)this.GetOrderSection(orderID);
			BlobDataSet orderData = orderSection.OrderData;
			return orderData.setValue(propertyName, value, versionLabel, timestamp);
		}

		public bool SetVersionedOrderValue(string propertyName, int orderID, object value, string versionLabel) {
			return SetVersionedOrderValue(propertyName, orderID, value, versionLabel, DateTime.MinValue);
		}

		public bool SetVersionedOrderValue(string propertyName, int orderID, object value, DateTime timestamp) {
			return SetVersionedOrderValue(propertyName, orderID, value, "", timestamp);
		}

		#endregion

		#region Versioned Data methods

		#region Job Data

		public object GetJobValue(string key, object defaultValue, string packageGroupName, string packageName) {
			return GetJobValue(key, defaultValue,  new PropertyPackage(packageGroupName, packageName));
		}

		public object GetJobValue(string key, object defaultValue, IPackage package) {
			return GetValue(BlobSection.Job, key, defaultValue, package);
		}

		public object GetJobValue(string key, string packageGroupName, string packageName) {
			return GetJobValue(key, null, packageGroupName, packageName);
		}

		public bool JobValueExists(string key, string packageGroupName, string packageName) {
			return JobValueExists(key, new PropertyPackage(packageGroupName, packageName));
		}

		public bool JobValueExists(string key, IPackage package) {
			return ValueExists(BlobSection.Job, key, package);
		}

		public bool JobValueExists(string key, string versionLabel, IPackage package) {
			return ValueExists(BlobSection.Job, key, versionLabel, DateTime.MinValue, package);
		}

		public bool JobValueExists(string key, DateTime timestamp, IPackage package) {
			return ValueExists(BlobSection.Job, key, "", timestamp, package);
		}

		public object GetVersionedJobValue(string key, string versionLabel) {
			return GetValue(BlobSection.Job, key, null, versionLabel, DateTime.MinValue, null);
		}

		public object GetVersionedJobValue(string key, string versionLabel, IPackage package) {
			return GetValue(BlobSection.Job, key, null, versionLabel, DateTime.MinValue, package);
		}
		public object GetVersionedJobValue(string key, DateTime timestamp, IPackage package) {
			return GetValue(BlobSection.Job, key, null, "", timestamp, package);
		}

		public object GetVersionedJobValue(string key, DateTime timestamp) {
			return GetValue(BlobSection.Job, key, null, "", timestamp, null);
		}

		public object GetVersionedJobValue(string key) {
			return null;
		}

		public bool SetVersionedJobValue(string key, object value, DateTime versionTimestamp, Category cat, string editor) {
			// Both the label and the timestamp are key parts. Storing "Cost" under timestamp T
			// adds a new row next to the unversioned "Cost" row instead of replacing it.
			return SetJobValue(key, value, cat, editor, "", "", "", versionTimestamp);
		}

		public bool SetVersionedJobValue(string key, object value, string versionLabel, Category cat, string editor) {
			return SetJobValue(key, value, cat, editor, "", "", versionLabel, DateTime.MinValue);
		}
		#endregion

		private bool SetJobValue(string key, object value, Category cat, string editorName
			, string packageGroupName, string packageName, string versionLabel, DateTime timestamp) {

			// Group and name are wrapped into a new PropertyPackage. When both are empty,
			// setPackage registers nothing and the value is stored with package ID -1.
			return SetJobValue(key, value, cat, editorName, versionLabel, timestamp, new PropertyPackage(packageGroupName, packageName));
		}

		private bool SetJobValue(string key, object value, Category cat, string editorName, string versionLabel, DateTime timestamp, IPackage package) {
			return SetValue(BlobSection.Job, key, value, cat, editorName, versionLabel, timestamp, package);
		}

		public bool SetJobValue(string key, object value, Category cat, string editorName, string versionLabel, IPackage package) {
			return SetValue(BlobSection.Job, key, value, cat, editorName, versionLabel, DateTime.MinValue, package);
		}

		#region Wrappers

		private BlobDataSet GetBlobDataSet(BlobSection section) {
			// Maps a section to its store. Any section other than Job, State or Print returns
			// null, which CopyOrderPackageGroup relies on when it tests for BlobSection.Order.
			switch(section) {
				case BlobSection.Job:
					return jobData;
					
				case BlobSection.State:
					return stateData;
		
				case BlobSection.Print:
					return printData;

			}
			return null;
		}

		private bool ValueExists(BlobSection section, string key, IPackage package) {
			BlobDataSet ds =  GetBlobDataSet(section);
			// A Print or Job or State section always resolves to a store here. Passing any other
			// section would leave ds null.
			return ds.valueExists(key, package);
		}

		private bool ValueExists(BlobSection section, string key, string versionLabel, DateTime timestamp, IPackage package) {
			BlobDataSet ds =  GetBlobDataSet(section);
			return ds.valueExists(key, versionLabel, timestamp, package);
		}

		private bool SetValue(BlobSection section, string key, object value, Category cat, string editorName) {
			return SetValue(section, key, value, cat, editorName, "", DateTime.MinValue, null);
		}
		private bool SetValue(BlobSection section, string key, object value, Category cat, string editorName, IPackage package) {
			return SetValue(section, key, value, cat, editorName, "", DateTime.MinValue, package);
		}

		private bool SetValue(BlobSection section, string key, object value, Category cat, string editorName
			, string versionLabel, DateTime timestamp, IPackage package) {

			// Starts true, so values whose category is not public are written without any event.
			bool writeDB = true;

			BlobDataSet ds =  GetBlobDataSet(section);

			// If the change is publishable to the rest of the system, publish it (allowing for 
			// interception and cancellation)
			// Obtain the old value to allow editors to work with before and after comparison
			object kv = ds.getValue(key, versionLabel, timestamp, package);

			// Category is tested as bit flags. Either public bit publishes the change, and the
			// event raised depends on the section, not on which bit is set. So a state value
			// flagged JobPublic still raises the state events, and print writes raise nothing.
			if(((cat & Category.JobPublic) == Category.JobPublic) ||
			   ((cat & Category.StatePublic) == Category.StatePublic)) {
				// The args carry the new value, the previous value (null if the key was absent)
				// and the editor name, so proposal handlers can compare before and after.
				DataChangedEventArgs dcea = new DataChangedEventArgs(key, value, kv, cat, editorName);
				// raise the event
				if (section == BlobSection.Job) {
					OnJobDataChanged(dcea);	
				} else if (section == BlobSection.State) {
					OnStateDataChanged(dcea);
				}

				// test to see if any interception has pulled the plug and adjust action accordingly
				if(dcea.CancelProposedChange) {
					// A handler set CancelProposedChange on the shared args, so the store is left
					// unchanged and false is returned.
					writeDB = false;
				}
			}	// End publishing change phase

			if(writeDB) {
				// The result of setValue becomes the return value, so callers get true only when
				// the write actually ran.
				writeDB = ds.setValue(key, value, versionLabel, timestamp, package);
			}
			return writeDB;
		}

		private object GetValue(BlobSection section, string key, object defaultValue, IPackage package) {
			return GetValue(section, key, defaultValue, "", DateTime.MinValue, package);
		}
		private object GetValue(BlobSection section, string key, object defaultValue, string versionLabel, DateTime timestamp, IPackage package) {
			BlobDataSet ds =  GetBlobDataSet(section);
			object returnValue = ds.getValue(key, versionLabel, timestamp, package);
			// Null and DBNull are both treated as absent, so callers get defaultValue instead of a
			// database null.
			if(returnValue == null || returnValue == DBNull.Value) {
				returnValue = defaultValue;
			}
			return returnValue;
		}

		/// <summary>
		///		Sets the named Job value against the named package.
		/// </summary>
		/// <param name="key">The name of the value to set.</param>
		/// <param name="value">The new value for the named item.</param>
		/// <param name="cat">The category under which this property is categorized.  It describes
		///		the property value context and use characteristics.</param>
		/// <param name="editorName">The name of the editor (should be the assembly name,
		///		or class name, or some unique identifier) responsible for editing this
		///		property.  Helps to identify how to interpret properties and allows
		///		property interception for logging to occur based on editor identification.</param>
		/// <returns>True unless the change was cancelled.</returns>
		public bool SetJobValue(string key, object value, Category cat, string editorName, string packageGroupName, string packageName) {

			// A new PropertyPackage is built for each call. Its identity is then looked up by
			// group, name, label and timestamp inside setPackage.
			return SetValue(BlobSection.Job, key, value, cat, editorName, new PropertyPackage(packageGroupName, packageName));
		}

		public bool SetJobValue(string key, object value, Category cat, string editorName, IPackage package) {
			return SetValue(BlobSection.Job, key, value, cat, editorName, package);
		}

		public ArrayList QueryPackages(string packageGroupName) {
			// Lists the packages of one group in the job store, one entry per package name.
			return this.jobData.QueryPackages(packageGroupName);
		}

		public ArrayList QueryStatePackages(string packageGroupName) {
			return this.stateData.QueryPackages(packageGroupName);
		}

		/**
		 *	<summary>Get a list of PropertyPackages in the specified group for the specified order ID</summary>
		 *	<param name="packageGroupName">The group name to search for.</param>
		 *	<param name="orderID">The order ID</param>
		 */
		public ArrayList QueryOrderPackages(string packageGroupName, int orderID) {
			// GetOrderSection always returns a section, creating it if needed, so the empty-list
			// fallback is reached only if OrderData is null.
			DataBlobOrderSection orderSection = (DataBlobOrderSection)this.GetOrderSection(orderID);
			if(orderSection != null && orderSection.OrderData != null) {
				return orderSection.OrderData.QueryPackages(packageGroupName);
			}
			return new ArrayList();
		}

		#endregion
		#endregion

		#region "State" Data

		private bool SetStateValue(string key, object newValue, Category cat, string editor, string versionLabel, DateTime timestamp) {

			// State writes go through SetValue, so StatePublic and JobPublic categories raise the
			// state events and can be cancelled.
			return SetValue(BlobSection.State, key, newValue, cat, editor, versionLabel, timestamp, null);
		}

		public bool SetVersionedStateValue(string key, object value, DateTime versionTimestamp, Category cat, string editor) {
			return SetStateValue(key, value, cat, editor, "", versionTimestamp);
		}

		public bool SetVersionedStateValue(string key, object value, string versionLabel, Category cat, string editor) {
			return SetStateValue(key, value, cat, editor, versionLabel, DateTime.MinValue);
		}

		#endregion
		#region Parent Data

		public bool SetParentValue(ParentDataLevel level, string key, object newValue) {
			// Writes only when the row exists, the column exists and ValueChanged reports a real
			// difference. It returns false in any other case, so an unchanged value leaves the
			// row's state untouched.
			DataRow parentRow = GetParentDataRow(level);
			bool retval = false;

			if(parentRow != null && parentRow.Table.Columns.Contains(key) && ValueChanged(parentRow[key], newValue)) {
				parentRow[key] = newValue;
				retval = true;

				// Changing the job ID would drop the row out of a view filtered on the old ID, and
				// parentData[0] would then point at nothing. Moving the filter keeps the row
				// visible. For example, a filter "JobID = -1" becomes "JobID = 42".
				if(key == parentDataJobIndexIDFieldName && level == ParentDataLevel.JobLevel) {
					//Set the Job rowfilter to the new Job Index ID
					this.parentData.RowFilter = parentDataJobIndexIDFieldName + " = " + newValue.ToString();
				}
			}

			return retval;
		}

		private bool ValueChanged(object currentValue, object newValue) {
		
			// Compares by Equals, so values of different boxed types count as changed. For
			// example, int 5 against long 5 gives true. Null against DBNull also counts as a
			// change.
			bool bRetVal = true;
			
			if( currentValue != null && currentValue != System.DBNull.Value )
			{
				if( currentValue.Equals(newValue) )
					bRetVal = false;
			}
			else if( currentValue == null && newValue == null )
				bRetVal = false;
			else if( currentValue == System.DBNull.Value && newValue == System.DBNull.Value )
				bRetVal = false;
			
			return bRetVal;
		}

		public bool SetParentOrderValue(string key, int orderID, object newValue) {
			DataRow orderRow = GetParentDataRow(ParentDataLevel.pdlOrder, orderID);
			bool retval = false;

			if(orderRow != null) {
				// There is no column check or comparison here: an unknown column makes the indexer
				// throw, and every call marks the row modified.
				orderRow[key] = newValue;
				retval = true;
			}

			return retval;
		}

		public bool SetParentAddressValue(string key, int addressID, object newValue) {
			DataRow addressRow = GetParentDataRow(ParentDataLevel.pdlAddress, addressID);
			bool retval = false;

			if(addressRow != null) {
				addressRow[key] = newValue;
				retval = true;
			}

			return retval;
		}

		public bool SetAdditionalValue(string tableName, string key, object value) {
			// The cast to object[] picks the array overload directly, so the row ID stays null and
			// the "first row, or create by primary key" rules apply.
			return SetAdditionalValue((object[]) null, tableName, key, value);
		}

		public bool SetAdditionalValue(object rowID, string tableName, string key, object value) {
			// A caller can pass a composite key as an object[] typed as object. Any other value is
			// wrapped as a one-element key.
			if(rowID != null && rowID is object[]) {
				return SetAdditionalValue((object[]) rowID, tableName, key, value);
			}
			object[] rowIDArr = new object[1];
			rowIDArr[0] = rowID;
			return SetAdditionalValue(rowIDArr, tableName, key, value);
		}

		public bool SetAdditionalValue(object[] rowID, string tableName, string key, object value) {
			bool retval = false;
			// Unlike GetAdditionalValue, a missing DataSet, table or column returns false here
			// instead of throwing.
			if(this.additionalData != null) {
				if(this.additionalData.Tables.Contains(tableName)) {
					DataTable t = this.additionalData.Tables[tableName];
					if(t.Columns.Contains(key)) {
						DataRow r = null;
						bool makeRow = false;
						// Find is used only when the key has as many parts as the primary key.
						// Otherwise the first row, if there is one, stands for the table.
						if(rowID != null && rowID.Length == t.PrimaryKey.Length) {
							r = t.Rows.Find(rowID);
						} else {
							if(t.Rows.Count > 0) {
								r = t.Rows[0];
							}
						}
						if(r != null) {
							r[key] = value;
							retval = true;
						} else {
							// When no row matches, a row is created only if a key was given, or if
							// the key-less write targets the single primary-key column itself. For
							// example, writing "ID" = 5 into an empty table keyed on "ID" adds a
							// row with ID 5.
							if(rowID != null && rowID.Length > 0) {
								makeRow = true;
							} else {
								if(t.PrimaryKey != null && t.PrimaryKey.Length == 1 && key == t.PrimaryKey[0].ColumnName) {
									makeRow = true;
								}
							}
							if(makeRow) {
								r = t.NewRow();
								r[key] = value;
								// Key parts are copied after the value, so when key is itself a
								// primary-key column, the rowID part wins.
								if(t.PrimaryKey != null && t.PrimaryKey.Length > 0 && rowID != null && rowID.Length == t.PrimaryKey.Length) {
									int i = 0;
									foreach(DataColumn c in t.PrimaryKey) {
										r[c] = rowID[i];
										i++;
									}
								}
								// Rows.Add enforces the primary key, so a row whose key already
								// exists throws here.
								t.Rows.Add(r);
								retval = true;
							}
						}
					} else {
						retval = false;
					}
				} else {
					retval = false;
				}
			} else {
				retval = false;
			}
			return retval;
		}

		#endregion

		#region Version data-related methods

		public object GetVersionedStateValue(string key) {
			return null;
		}

		public object GetVersionedStateValue(string key, DateTime timestamp) {
			// State values stored under a timestamp need an exact timestamp match, and the
			// unversioned entry uses DateTime.MinValue.
			return GetValue(BlobSection.State, key, null, "", timestamp, null);
		}

		public object GetVersionedStateValue(string key, string versionLabel) {
			return GetValue(BlobSection.State, key, null, versionLabel, DateTime.MinValue, null);
		}

		public ArrayList QueryVersionsOfJobValue(string key) {
			// Returns the distinct non-empty version labels stored for the key across all packages
			// of the job store.
			return this.jobData.QueryVersionsOfValue(key);
		}

		public IPackage GetPackage(string packageGroupName, string packageName, string versionLabel) {
			// Only builds the package description. Nothing is registered until a value is written
			// with it.
			return new PropertyPackage(packageGroupName, packageName, versionLabel);
		}

		public IPackage GetPackage(string packageGroupName, string packageName, DateTime timestamp) {
			return new PropertyPackage(packageGroupName, packageName, timestamp);
		}

		public IPackage GetPackage(string packageGroupName, string packageName) {
			return new PropertyPackage(packageGroupName, packageName);
		}

		public IPackage GetPackage(string packageGroupName, string packageName, string versionLabel, DateTime timestamp) {
			return new PropertyPackage(packageGroupName, packageName, versionLabel, timestamp);
		}

		#endregion

		#region Package clear and copy methods

		public bool ClearJobValuesForPackage(IPackage package) {
			// By default the package row itself is removed once none of its values are left.
			return ClearJobValuesForPackage(package, null, true);
		}

		public bool ClearJobValuesForPackage(IPackage package, bool removePackageIfEmpty) {
			return this.jobData.ClearValuesForPackage(package, null, removePackageIfEmpty);
		}

		/**
		 *	<summary>Removes all of the property values from the specified package.</summary>
		 */
		public bool ClearStateValuesForPackage(IPackage package) {
			return ClearStateValuesForPackage(package, null, true);
		}

		public bool ClearStateValuesForPackage(IPackage package, bool removePackageIfEmpty) {
			return this.stateData.ClearValuesForPackage(package, null, removePackageIfEmpty);
		}

		public bool ClearStateValuesForPackage(IPackage package, ArrayList exceptProperties) {
			return ClearStateValuesForPackage(package, exceptProperties, true);
		}

		private bool ClearStateValuesForPackage(IPackage package, ArrayList exceptProperties, bool removePackageIfEmpty) {
			return this.stateData.ClearValuesForPackage(package, exceptProperties, removePackageIfEmpty);
		}

		public bool ClearJobValuesForPackage(IPackage package, ArrayList exceptProperties) {
			return ClearJobValuesForPackage(package, exceptProperties, true);
		}

		public bool ClearJobValuesForPackage(IPackage package, ArrayList exceptProperties, bool removePackageIfEmpty) {
			return this.jobData.ClearValuesForPackage(package, exceptProperties, removePackageIfEmpty);
		}

		public bool ClearOrderValuesForPackage(IPackage package, int orderID) {
			return ClearOrderValuesForPackage(package, orderID, true);
		}

		public bool ClearOrderValuesForPackage(IPackage package, int orderID, bool removePackageIfEmpty) {
			// GetOrderSection creates the section if needed, so clearing an unknown order still
			// leaves an empty section behind.
			DataBlobOrderSection orderSection = (DataBlobOrderSection)this.GetOrderSection(orderID);
			if(orderSection != null) {
					DataBlob.BlobDataSet orderData = orderSection.OrderData;
					if(orderData != null) {
						return orderData.ClearValuesForPackage(package, null, removePackageIfEmpty);
					}
			}
			return false;
		}

		/**
		 *	<summary>Used to copy the contents of an order package group from one group to another.
		 *  The primary application is in storing a "staging package" version and instantiating it as the real thing
		 *  once the user chooses an order ownership.</summary>
		 *		<param name="sourcePackageGroupName">The group name to select.</param>
		 *		<param name="targetPackageGroupName">The group name to copy properties into.</param>
		 *		<param name="orderID">The order ID</param>
		 */
		public bool CopyOrderPackageGroup(string sourcePackageGroupName, string targetPackageGroupName, int orderID) {
			bool retval = true;
			// QueryPackages returns one package per name. A source package with several labels or
			// timestamps contributes only the one QueryPackages picked.
			ArrayList packages = QueryOrderPackages(sourcePackageGroupName, orderID);
			DataBlobOrderSection os = (DataBlobOrderSection)this.GetOrderSection(orderID);
			foreach(IPackage srcPkg in packages) {
				IPackage targetPkg;
				// The target keeps the source name, label and timestamp and changes only the
				// group, so each copied package has a matching twin in the target group.
				targetPkg = GetPackage(targetPackageGroupName, srcPkg.PackageName, srcPkg.VersionLabel, srcPkg.Timestamp);
				// With a null target store, CopyPackageValues writes back into the same order
				// store. These writes call setValue directly, so no change events are raised.
				os.OrderData.CopyPackageValues(srcPkg, targetPkg, null);
			}
			return retval;
		}

		public bool CopyOrderPackageGroup(string sourcePackageGroupName, string targetPackageGroupName, int orderID, BlobSection targetSection) {
			bool retval = true;
			ArrayList packages = QueryOrderPackages(sourcePackageGroupName, orderID);
			DataBlobOrderSection os = (DataBlobOrderSection)this.GetOrderSection(orderID);
			DataBlob.BlobDataSet targetBlobDS = null;
			// BlobSection.Order keeps targetBlobDS null, which makes the copy stay inside the
			// order store. Job, State and Print send the values to that blob-level store instead.
			if(targetSection != BlobSection.Order) {
				targetBlobDS = this.GetBlobDataSet(targetSection);
			}
			foreach(IPackage srcPkg in packages) {
				IPackage targetPkg;
				targetPkg = GetPackage(targetPackageGroupName, srcPkg.PackageName, srcPkg.VersionLabel, srcPkg.Timestamp);
				os.OrderData.CopyPackageValues(srcPkg, targetPkg, targetBlobDS);
			}
			return retval;
		}

		/// <summary>
		///		Get a summary of all of the versions of a specific key.  This can be used to present a view of
		///		all versions of a specific key - for example, cost, without having to re-create the entire set
		///		from property ID.
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public ArrayList QueryTimestampedVersionsOfJobValue(string key) {
			// Returns the distinct timestamps stored for the key in ascending order.
			// DateTime.MinValue, used for unversioned rows, is left out.
			return this.jobData.QueryTimestampedVersionsOfValue(key);
		}

		#endregion

		public DataSet GetJobDataSet() {
			// The complex-only mode serialises reference-type values other than strings into SOAP
			// text in place, and the live DataSet is returned.
			return jobData.getDataSet(SerialiseMode.smSerialiseComplexElementsOnly);
		}

		public DataSet GetJobDataSet(SerialiseMode sMode) {
			return jobData.getDataSet(sMode);
		}
	
		/// <summary>
		///		Accepts changes made to the parent data, the job data and all order sections.
		/// </summary>
		public void AcceptChanges() {
			// Accepts the parent DataSet, the job store and every order store. State and print
			// stores are not touched here.
			DataSet pds = this.GetParentDataSet();
			if(pds != null) {
				pds.AcceptChanges();
			}
			this.jobData.AcceptChanges();
			if(this.orderCollection != null) {
				foreach(DataBlobOrderSection orderSection in this.orderCollection.Values) {
					orderSection.OrderData.AcceptChanges();
				}
			}
		}

		public bool SetJobDataSet(DataSet data) {
			// The job store adopts the given DataSet by reference and converts values back to the
			// types recorded in its DataType column.
			return jobData.setDataSet(data);
		}

		public DataSet GetStateDataSet() {
			return stateData.getDataSet(SerialiseMode.smSerialiseComplexElementsOnly);
		}

		public DataSet GetStateDataSet(SerialiseMode sMode) {
			return stateData.getDataSet(sMode);
		}

		public void ApplyDataTypesToData() {
			// Applies each store's recorded DataType names to its values. Order stores are not
			// included.
			this.jobData.ApplyDataTypesToData();
			this.stateData.ApplyDataTypesToData();
			this.printData.ApplyDataTypesToData();
		}

		public void UpdateDataTypesFromData() {
			this.jobData.UpdateDataTypesFromData();
			this.stateData.UpdateDataTypesFromData();
			this.printData.UpdateDataTypesFromData();
		}

		#region Print and parent DataSet methods

		public DataSet GetPrintDataSet() {
			return printData.getDataSet(SerialiseMode.smSerialiseComplexElementsOnly);
		}

		public DataSet GetPrintDataSet(SerialiseMode sMode) {
			return printData.getDataSet(sMode);
		}

		public DataSet GetParentDataSet() {
			// Returns the DataSet behind the bound view, so edits to it are edits to the caller's
			// parent data.
			if(parentData == null) {
				return null;
			}
			return parentData.Table.DataSet;
		}

		private DataRow GetParentDataRow(ParentDataLevel whichLevel) {
			int itemID = 0;

			// Order level resolves to the most recent order, by OrderDate. With no order sections
			// the ID stays 0.
			if(whichLevel == ParentDataLevel.pdlOrder) {
				IDataBlobOrderSection order = GetMostRecentOrder();
				if(order != null) {
					itemID = order.OrderID;
				}
			} else if(whichLevel == ParentDataLevel.pdlAddress) {
				// An address cannot be chosen without an ID, so this overload refuses pdlAddress.
				throw new Exception("For ParentDataLevel.pdlAddress, the GetParentDataRow(ParentDataLevel whichLevel, int itemID)  override should be used");
			}

			return GetParentDataRow(whichLevel, itemID);
		}

		private DataRow GetParentDataRow(ParentDataLevel whichLevel, int itemID) {
			DataRow retval = null;

			// An unbound or empty view yields null at every level, so parent reads fail softly
			// until a job row is present.
			if(parentData != null && parentData.Count > 0) {
				switch(whichLevel) {
					case ParentDataLevel.JobLevel:
						// The job row is always the first row of the view, so the view's filter
						// decides which job this blob represents.
						retval = parentData[0].Row;
						break;

					case ParentDataLevel.PatientLevel:
						retval = parentData[0].Row.GetParentRow(parentDataPatientJobRelationshipName);
						break;

					case ParentDataLevel.CompanyLevel:
						// Company is two relations up from the job. A job row with no patient
						// parent makes the second GetParentRow call fail on null.
						retval = parentData[0].Row.GetParentRow(parentDataPatientJobRelationshipName).GetParentRow(parentDataCompanyPatientRelationshipName);
						break;

					case ParentDataLevel.pdlOrder:
						DataRow[] orderRows = parentData[0].Row.GetChildRows(parentDataJobOrderRelationshipName);

						foreach(DataRow orderRow in orderRows) {
							// Order IDs are cast to int, so every child order row must hold a
							// non-null integer ID.
							if((int) orderRow[this.parentDataOrderIDFieldName] == itemID) {
								retval = orderRow;
								break;
							}
						}
						break;
					case ParentDataLevel.pdlAddress:
						DataSet jds = parentData.Table.DataSet;
						if(jds.Tables.Contains(this.parentDataAddressTableName)) {
							// Filter such as "AddressID=5". Exactly one matching row is required.
							// No match or several matches leave the result null.
							DataRow[] addressRow = jds.Tables[this.parentDataAddressTableName].Select(this.parentDataAddressIDFieldName + "=" + itemID);
							if(addressRow.Length == 1) {
								retval = addressRow[0];
							}
						}
						break;
				}
			}
			return retval;
		}
		/// <summary>
		/// Create an empty dataset configured with the required structure to be used as parent
		/// data.
		/// </summary>
		/// <returns></returns>
		public DataSet CreateParentDataSet() {
			// Builds the parent schema from the configured names: six tables with integer ID
			// columns and six relations. Every relation runs from a parent ID column to the
			// same-named column in the child table.
			DataSet ds = new DataSet();
			DataTable companies = ds.Tables.Add(this.parentDataCompanyTableName);
			DataTable patients = ds.Tables.Add(this.parentDataPatientTableName);
			DataTable jobs = ds.Tables.Add(this.parentDataJobIndexTableName);
			DataTable orders = ds.Tables.Add(this.parentDataOrderTableName);

			companies.Columns.Add(this.parentDataCompanyIDFieldName, typeof(int));

			patients.Columns.Add(this.parentDataPatientIDFieldName, typeof(int));
			patients.Columns.Add(this.parentDataCompanyIDFieldName, typeof(int));

			jobs.Columns.Add(this.parentDataPatientIDFieldName, typeof(int));
			jobs.Columns.Add(this.parentDataJobIndexIDFieldName, typeof(int));

			orders.Columns.Add(this.parentDataJobIndexIDFieldName, typeof(int));
			orders.Columns.Add(this.parentDataOrderIDFieldName, typeof(int));

			DataRelation drl;
			// DataRelation created this way also adds constraints, so the parent ID column becomes
			// unique and child rows must point to an existing parent or leave the ID null.
			drl = new DataRelation(this.parentDataPatientJobRelationshipName,
				patients.Columns[this.parentDataPatientIDFieldName], jobs.Columns[this.parentDataPatientIDFieldName]);
			ds.Relations.Add(drl);

			drl = new DataRelation(this.parentDataCompanyPatientRelationshipName,
				companies.Columns[this.parentDataCompanyIDFieldName], patients.Columns[this.parentDataCompanyIDFieldName]);
			ds.Relations.Add(drl);

			drl = new DataRelation(this.parentDataJobOrderRelationshipName,
				jobs.Columns[this.parentDataJobIndexIDFieldName], orders.Columns[this.parentDataJobIndexIDFieldName]);
			ds.Relations.Add(drl);

			// Address and technician tables are added after the core tables, with an AddressID
			// column added to companies, patients and orders so they can link upward to an
			// address.
			DataTable addresses = ds.Tables.Add(this.parentDataAddressTableName);
			DataTable technicians = ds.Tables.Add(this.parentDataTechnicianTableName);
			addresses.Columns.Add(this.parentDataAddressIDFieldName, typeof(int));
			companies.Columns.Add(this.parentDataAddressIDFieldName, typeof(int));
			patients.Columns.Add(this.parentDataAddressIDFieldName, typeof(int));
			orders.Columns.Add(this.parentDataAddressIDFieldName, typeof(int));

			technicians.Columns.Add(this.parentDataTechnicianIDFieldName, typeof(int));
			orders.Columns.Add(this.parentDataTechnicianIDFieldName, typeof(int));

			drl = new DataRelation(this.parentDataAddressCompanyRelationshipName,
				addresses.Columns[this.parentDataAddressIDFieldName], companies.Columns[this.parentDataAddressIDFieldName]);
			ds.Relations.Add(drl);

			drl = new DataRelation(this.parentDataAddressPatientRelationshipName,
				addresses.Columns[this.parentDataAddressIDFieldName], patients.Columns[this.parentDataAddressIDFieldName]);
			ds.Relations.Add(drl);

			drl = new DataRelation(this.parentDataAddressOrderRelationshipName,
				addresses.Columns[this.parentDataAddressIDFieldName], orders.Columns[this.parentDataAddressIDFieldName]);
			ds.Relations.Add(drl);

			return ds;
		}

		public bool SetParentDataView(DataView data) {
			// The view is kept by reference. Filtering or sorting it later changes which row
			// counts as the job row.
			parentData = data;

			// Search the current parent data view for any orders that are attached and create new entries
			UpdateAvailableOrders();

			// After binding, UpdateAvailableOrders makes sure each order row under the job has a
			// section.
			return true;
		}

		public bool SetParentDataView(DataSet data) {
			// No filter: every current job row is visible, and the first one becomes the current
			// job. The DataSet must contain a table with the configured job table name.
			DataView dv = new DataView(data.Tables[this.parentDataJobIndexTableName], "", "", DataViewRowState.CurrentRows);
			return SetParentDataView(dv);
		}

		public bool SetParentDataView(DataSet data, int currentJobID) {
			// Filters to a single job ID, so row 0 of the view is that job, as long as the ID
			// exists.
			DataView dv = new DataView(data.Tables[this.parentDataJobIndexTableName], this.parentDataJobIndexIDFieldName + " = " + currentJobID, "", DataViewRowState.CurrentRows);
			return SetParentDataView(dv);
		}
		#endregion

		#region Additional DataSet Stuff

		public bool SetAdditionalDataSet(DataSet data) {
			// Replaces any earlier additional DataSet without merging.
			this.additionalData = data;
			return true;
		}

		public DataSet GetAdditionalDataSet() {
			return this.additionalData;
		}
		#endregion

		#region Parent Data Member Accessors

		public string GetParentDataTableName(ParentDataLevel level) {
			// Unknown levels return an empty string rather than throwing.
			switch(level) {
				case ParentDataLevel.CompanyLevel:
					return this.parentDataCompanyTableName;

				case ParentDataLevel.PatientLevel:
					return this.parentDataPatientTableName;

				case ParentDataLevel.JobLevel:
					return this.parentDataJobIndexTableName;

				case ParentDataLevel.pdlOrder:
					return this.parentDataOrderTableName;

				case ParentDataLevel.pdlAddress:
					return this.parentDataAddressTableName;

				case ParentDataLevel.pdlTechnician:
					return this.parentDataTechnicianTableName;

				default:
					return "";
			}
		}

		public void SetParentDataTableName(ParentDataLevel level, string tableName) {
			switch(level) {
				case ParentDataLevel.CompanyLevel:
					this.parentDataCompanyTableName = tableName;
					break;

				case ParentDataLevel.PatientLevel:
					this.parentDataPatientTableName = tableName;
					break;

				case ParentDataLevel.JobLevel:
					this.parentDataJobIndexTableName = tableName;
					break;

				case ParentDataLevel.pdlOrder:
					this.parentDataOrderTableName = tableName;
					break;

				case ParentDataLevel.pdlAddress:
					this.parentDataAddressTableName = tableName;
					break;

				case ParentDataLevel.pdlTechnician:
					this.parentDataTechnicianTableName = tableName;
					break;
			}
		}

		public string GetParentDataIDFieldName(ParentDataLevel level) {
			switch(level) {
				case ParentDataLevel.CompanyLevel:
					return this.parentDataCompanyIDFieldName;

				case ParentDataLevel.PatientLevel:
					return this.parentDataPatientIDFieldName;

				case ParentDataLevel.JobLevel:
					return this.parentDataJobIndexIDFieldName;

				case ParentDataLevel.pdlOrder:
					return this.parentDataOrderIDFieldName;

				case ParentDataLevel.pdlAddress:
					return this.parentDataAddressIDFieldName;

				case ParentDataLevel.pdlTechnician:
					return this.parentDataTechnicianIDFieldName;

				default:
					return "";
			}	
		}

		public void SetParentDataIDFieldName(ParentDataLevel level, string fieldName) {
			switch(level) {
				case ParentDataLevel.CompanyLevel:
					this.parentDataCompanyIDFieldName = fieldName;
					break;

				case ParentDataLevel.PatientLevel:
					this.parentDataPatientIDFieldName = fieldName;
					break;

				case ParentDataLevel.JobLevel:
					this.parentDataJobIndexIDFieldName = fieldName;
					break;

				case ParentDataLevel.pdlOrder:
					this.parentDataOrderIDFieldName = fieldName;
					break;

				case ParentDataLevel.pdlAddress:
					this.parentDataAddressIDFieldName = fieldName;
					break;

				case ParentDataLevel.pdlTechnician:
					this.parentDataTechnicianIDFieldName = fieldName;
					break;
			}
		}

		public string GetParentDataRelationshipName(ParentDataLevel parentLevel, ParentDataLevel childLevel) {
			// Each known parent/child pair returns its name. Any other pair returns an empty
			// string, which GetParentRow will not resolve.
			if(parentLevel == ParentDataLevel.CompanyLevel && childLevel == ParentDataLevel.PatientLevel) {
				return this.parentDataCompanyPatientRelationshipName;
			}

			if(parentLevel == ParentDataLevel.PatientLevel && childLevel == ParentDataLevel.JobLevel) {
				return this.parentDataPatientJobRelationshipName;
			}

			if(parentLevel == ParentDataLevel.JobLevel && childLevel == ParentDataLevel.pdlOrder) {
				return this.parentDataJobOrderRelationshipName;
			}

			if(parentLevel == ParentDataLevel.pdlAddress && childLevel == ParentDataLevel.CompanyLevel) {
				return this.parentDataAddressCompanyRelationshipName;
			}

			if(parentLevel == ParentDataLevel.pdlAddress && childLevel == ParentDataLevel.PatientLevel) {
				return this.parentDataAddressPatientRelationshipName;
			}

			if(parentLevel == ParentDataLevel.pdlAddress && childLevel == ParentDataLevel.pdlOrder) {
				return this.parentDataAddressOrderRelationshipName;
			}

			if(parentLevel == ParentDataLevel.pdlTechnician && childLevel == ParentDataLevel.pdlOrder) {
				return this.parentDataTechnicianOrderRelationshipName;
			}

			return "";
		}

		public void SetParentDataRelationshipName(ParentDataLevel parentLevel, ParentDataLevel childLevel, string relationshipName) {
			// Unlike the getter, this setter also accepts address relations with address given as
			// the child level. Pairs it does not list are ignored without error.
			if(parentLevel == ParentDataLevel.CompanyLevel && childLevel == ParentDataLevel.PatientLevel) {
				this.parentDataCompanyPatientRelationshipName = relationshipName;
				return;
			}

			if(parentLevel == ParentDataLevel.PatientLevel && childLevel == ParentDataLevel.JobLevel) {
				this.parentDataPatientJobRelationshipName = relationshipName;
				return;
			}

			if(parentLevel == ParentDataLevel.JobLevel && childLevel == ParentDataLevel.pdlOrder) {
				this.parentDataJobOrderRelationshipName = relationshipName;
				// The order scan depends on this relation name, so renaming it rescans the bound
				// view for order rows.
				UpdateAvailableOrders();
				return;
			}

			if(parentLevel == ParentDataLevel.CompanyLevel && childLevel == ParentDataLevel.pdlAddress) {
				this.parentDataAddressCompanyRelationshipName = relationshipName;
				return;
			}

			if(parentLevel == ParentDataLevel.PatientLevel && childLevel == ParentDataLevel.pdlAddress) {
				this.parentDataAddressPatientRelationshipName = relationshipName;
				return;
			}

			if(parentLevel == ParentDataLevel.pdlOrder && childLevel == ParentDataLevel.pdlAddress) {
				this.parentDataAddressOrderRelationshipName = relationshipName;
				return;
			}

			if(childLevel == ParentDataLevel.CompanyLevel && parentLevel == ParentDataLevel.pdlAddress) {
				this.parentDataAddressCompanyRelationshipName = relationshipName;
				return;
			}

			if(childLevel == ParentDataLevel.PatientLevel && parentLevel == ParentDataLevel.pdlAddress) {
				this.parentDataAddressPatientRelationshipName = relationshipName;
				return;
			}

			if(childLevel == ParentDataLevel.pdlOrder && parentLevel == ParentDataLevel.pdlAddress) {
				this.parentDataAddressOrderRelationshipName = relationshipName;
			}
		}
		#endregion

		#region Owner list methods

		public ArrayList GetOwnersList() {
			// Returns the live list, so callers that change it change the blob's owners directly.
			return this.owners;
		}

		public void ClearOwnersList() {
			if(this.owners != null) {
				// Clears in place, so lists already handed out by GetOwnersList also become empty.
				this.owners.Clear();
			} else {
				this.owners = new ArrayList();
			}
		}

		public DataBlobOwner AddOwner(string ownerName, string ownerVersion, Guid ownerGUID) {
			// Duplicate names are allowed. Use OwnerNameExists first if names must be unique.
			DataBlobOwner newOwner = new DataBlobOwner(ownerName, ownerVersion, ownerGUID);
			this.owners.Add(newOwner);
			return newOwner;
		}

		public bool OwnerNameExists(string ownerName) {
			// Linear scan with exact, case-sensitive string comparison on Name.
			foreach(DataBlobOwner o in this.owners) {
				if(o.Name == ownerName) {
					return true;
				}
			}
			return false;
		}

		#endregion

		public IDataAccessible RecentJobBlob {
			get {
				return this.recentJobBlob;
			}
			set {
				this.recentJobBlob = value;
			}
		}

		public ArrayList HistoricalJobBlobs {
			get {
				// The live list is returned, not a copy.
				return this.historicalJobBlobs;
			}
		}

		public void AddHistoricalJobBlob(IDataAccessible historicalJobBlob) {
			this.historicalJobBlobs.Add(historicalJobBlob);
		}

		public void AddTypeAssembly(Assembly typeAssembly) {
			// Registers the assembly only with the job and state stores, so only their SOAP values
			// can resolve its types. Registering the same simple name twice makes Hashtable.Add
			// throw.
			this.jobData.AddTypeAssembly(typeAssembly);
			this.stateData.AddTypeAssembly(typeAssembly);
		}
		#region Internal BlobDataSets - JobData, StateData, OrderData, PrintData

		/// <summary>
		/// Key-value store backed by a two-table DataSet. The values table is keyed by Key,
		/// PackageID, VersionLabel and Timestamp, so one key can hold one value per combination.
		/// The packages table gives each group, name, label and timestamp combination an
		/// auto-incremented ID. PackageID -1 marks values that belong to no package.
		/// </summary>
		[Serializable]
		internal class BlobDataSet {
			#region Newer methods...
			private const string BlobDataSetName = "BlobDataSet";

			private const string BlobDataTableName = "BlobDataTable";
			private const string BlobColumn_Key = "Key";
			private const string BlobColumn_Value = "Value";
			private const string BlobColumn_PackageID = "PackageID";
			private const string BlobColumn_VersionLabel = "VersionLabel";
			private const string BlobColumn_Timestamp = "Timestamp";
			private const string BlobColumn_IsSerialised = "IsSerialised";

			private const string BlobPackageTableName = "BlobPackageTable";

			private const string BlobColumnPackages_PackageGroup = "PackageGroup";
			private const string BlobColumnPackages_PackageName = "PackageName";

			/// <summary>
			/// The store's whole state. getDataSet hands this object out and setDataSet replaces
			/// it, so callers and the store share it.
			/// </summary>
			private DataSet data;

			/// <summary>
			/// Maps a simple assembly name to the registered Assembly, for
			/// CurrentDomain_AssemblyResolve during SOAP deserialisation.
			/// </summary>
			private Hashtable typeAssemblies;

			public BlobDataSet() {
				typeAssemblies = new Hashtable();
				initTables();
			}

			/**
			 *	Initialises a new DataSet with tables...
			 */
			private void initTables() {
				// Also used by ClearAllValues, so it must build a complete empty schema on a new
				// DataSet.
				data = new DataSet(BlobDataSetName);

				DataColumn c;

				// The Value column is typed object, so it can hold any value. Serialised values
				// are held there as SOAP strings, with IsSerialised set to true.
				DataTable values = new DataTable(BlobDataTableName);
				values.Columns.Add(new DataColumn(BlobColumn_Key));
				values.Columns.Add(new DataColumn(BlobColumn_Value, typeof(object)));
				c = new DataColumn(BlobColumn_PackageID, typeof(int));
				values.Columns.Add(c);
				values.Columns.Add(new DataColumn(BlobColumn_VersionLabel, typeof(string)));
				values.Columns.Add(new DataColumn(BlobColumn_Timestamp, typeof(DateTime)));
				values.Columns.Add(new DataColumn(BlobColumn_IsSerialised, typeof(bool)));
				// A four-part key lets the same key hold separate rows per package, label and
				// timestamp. "" with DateTime.MinValue is the unversioned entry. For example,
				// ("Cost", -1, "", MinValue) and ("Cost", -1, "v2", MinValue) are two rows.
				DataColumn[] pk = new DataColumn[4];
				pk[0] = values.Columns[BlobColumn_Key];
				pk[1] = values.Columns[BlobColumn_PackageID];
				//Including the version label in the primary key means that two versions
				//can store values for the same key.
				pk[2] = values.Columns[BlobColumn_VersionLabel];
				pk[3] = values.Columns[BlobColumn_Timestamp];
				values.PrimaryKey = pk;

				data.Tables.Add(values);

				DataTable packages = new DataTable(BlobPackageTableName);
				c = new DataColumn(BlobColumn_PackageID, typeof(int));
				// With the default seed and step, IDs start at 0 and count up, so they never clash
				// with the -1 that marks "no package".
				c.AutoIncrement = true;
				packages.Columns.Add(c);
				packages.Columns.Add(new DataColumn(BlobColumnPackages_PackageGroup, typeof(string)));
				packages.Columns.Add(new DataColumn(BlobColumnPackages_PackageName, typeof(string)));
				packages.Columns.Add(new DataColumn(BlobColumn_VersionLabel, typeof(string)));
				packages.Columns.Add(new DataColumn(BlobColumn_Timestamp, typeof(DateTime)));
				// A package's identity includes its own label and timestamp, so the same group and
				// name with a different label is a different package ID.
				pk = new DataColumn[4];
				pk[0] = packages.Columns[BlobColumnPackages_PackageGroup];
				pk[1] = packages.Columns[BlobColumnPackages_PackageName];
				pk[2] = packages.Columns[BlobColumn_VersionLabel];
				pk[3] = packages.Columns[BlobColumn_Timestamp];
				packages.PrimaryKey = pk;
			
				data.Tables.Add(packages);
			}

			public object getValue(string key) {
				// Empty group and name mean no package. The chain ends with "" and
				// DateTime.MinValue, i.e. the unversioned, unpackaged row.
				return this.getValue(key, "", "");
			}

			public object getValue(string key, string packageGroupName, string packageName) {
				return this.getValue(key, packageGroupName, packageName, "", DateTime.MinValue);
			}

			public object getValue(string key, string packageGroupName, string packageName, string versionLabel) {
				return this.getValue(key, packageGroupName, packageName, versionLabel, DateTime.MinValue);
			}

			public object getValue(string key, string packageGroupName, string packageName, DateTime timestamp) {
				return this.getValue(key, packageGroupName, packageName, "", timestamp);
			}

			public object getValue(string key, string versionLabel) {
				return this.getValue(key, "", "", versionLabel, DateTime.MinValue);
			}

			public object getValue(string key, DateTime timestamp) {
				return getValue(key, "", "", "", timestamp);
			}
			
			/// <summary>
			/// Reads an exact row. valueExists is checked first, because Find would return null for
			/// a missing key and the IsSerialised cast would then fail. Serialised rows are
			/// deserialised on every read and the stored text is left alone, so each read returns a
			/// new object and changes to it are not stored unless it is written back.
			/// </summary>
			public object getValue(string key,  string versionLabel, DateTime timestamp, IPackage package) {
				object retval = null;
	            object[] keyArray = new object[4];
				int packageID = -1;

				// A null package, or one that was never registered, gives -1, which is also what
				// unpackaged values are stored under.
				packageID = this.getPackageID(package);

				DataRowCollection rows = this.data.Tables[BlobDataTableName].Rows;
				if(this.valueExists(key, versionLabel, timestamp, package)) {
					keyArray[0] = key; 
					if(packageID > -1) {
						keyArray[1] =  packageID;
					} else{
						keyArray[1] = -1;
					}
					keyArray[2] =  versionLabel;
					keyArray[3] =  timestamp;
					DataRow r = rows.Find(keyArray);
					
					bool serialised = (bool)r[BlobColumn_IsSerialised];
					if(serialised) {
						retval = null;
						retval = DeserialiseSoap((string) r[BlobColumn_Value]);
					} else {
						retval = r[BlobColumn_Value];
					}
							
				} else {
					retval = null;
				}
				return retval;
			}

			public object getValue(string key, string packageGroupName, string packageName, string versionLabel, DateTime timestamp) {
				return this.getValue(key, versionLabel, timestamp, new PropertyPackage(packageGroupName, packageName));
			}

			public bool DeleteValue(string key) {
				return DeleteValue(key, "", DateTime.MinValue, null);
			}

			public bool DeleteValue(string key, IPackage package) {
				return DeleteValue(key, "", DateTime.MinValue, package);
			}

			/// <summary>
			/// Deletes an exact row. If the row was added since the last AcceptChanges it is
			/// removed at once; otherwise it is marked deleted and counts toward IsDirty until
			/// accepted.
			/// </summary>
			public bool DeleteValue(string key, string versionLabel, DateTime timestamp, IPackage package) {
				int packageID = -1;
				object[] keyArray = new object[4];

				packageID = this.getPackageID(package);

				DataRowCollection rows = this.data.Tables[BlobDataTableName].Rows;
					keyArray[0] = key; 
					if(packageID > -1) {
						keyArray[1] =  packageID;
					} else{
						keyArray[1] = -1;
					}
					keyArray[2] =  versionLabel;
					keyArray[3] =  timestamp;
				DataRow r = rows.Find(keyArray);
				if(r != null) {
					r.Delete();
					// After the delete, the package row is dropped when it no longer has any
					// values.
					RemovePackageIfEmpty(packageID);

				}
				return true;
			}

			private void RemovePackageIfEmpty(int packageID) {
				// DataTable.Select with only a filter returns current rows, so values marked
				// deleted just before do not keep the package alive.
				DataRow[] valueRows = this.data.Tables[BlobDataTableName].Select("PackageID = " + packageID.ToString());
				if(valueRows != null && valueRows.Length > 0) { 		
					//Since package id's are shared by values, if there's any values associated
					//return without doing anything.
					return;
				}
				DataRow[] packageRows = this.data.Tables[BlobPackageTableName].Select("PackageID = " + packageID);
				if(packageRows.Length > 0) {
					// Rows.Remove takes the package row out at once instead of marking it deleted,
					// so package-table changes never show in IsDirty.
					this.data.Tables[BlobPackageTableName].Rows.Remove(packageRows[0]);
				}


			}


			/// <summary>
			///		This method goes through all of the data and deserialises any items which
			///		are currently in a serialised state.
			/// </summary>
			public void DeserialiseAll() {
				bool isSerialised;
				// Every serialised row is rebuilt into an object, which requires its type's
				// assembly to be loadable, either normally or through the registered type
				// assemblies.
				foreach(DataRow dr in data.Tables[BlobDataTableName].Rows) {
					isSerialised = (bool) dr[BlobColumn_IsSerialised];
					if(isSerialised) {
						dr[BlobColumn_Value] = this.DeserialiseSoap((string) dr[BlobColumn_Value]);
						dr[BlobColumn_IsSerialised] = false;
					}
				}
			}

			public bool setValue(string key, object newValue) {
				return setValue(key, newValue, "", "");
			}

			public bool setValue(string key, object newValue, string packageGroupName, string packageName) {
				return setValue(key, newValue, packageGroupName, packageName,"", DateTime.MinValue);
			}
			
			/// <summary>
			/// Writes obj with a SoapFormatter into memory and reads the text back. The object's
			/// type must be serializable, or Serialize throws.
			/// </summary>
			private string SerialiseObject(object obj) {
				//We need to create our formatter
				MemoryStream ms = new MemoryStream();


				System.Runtime.Serialization.Formatters.Soap.SoapFormatter f = new System.Runtime.Serialization.Formatters.Soap.SoapFormatter();
				// Simple assembly style writes assembly names without strong-name details, so
				// reading them back does not require an exact assembly match.
				f.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
				f.Serialize(ms, obj);
				// Rewinding is needed before the reader starts, because Serialize leaves the
				// stream at its end.
				ms.Position = 0;
				StreamReader sr = new StreamReader(ms);
				string ret = sr.ReadToEnd();
				return ret;
			}

			/// <summary>
			/// Writes the SOAP text into a stream, rewinds it and deserialises. AutoFlush pushes
			/// the written text into the MemoryStream before Position is reset.
			/// </summary>
			private object DeserialiseSoap(string soap) {
				MemoryStream ms = new MemoryStream();
				StreamWriter sw = new StreamWriter(ms);
				System.Runtime.Serialization.Formatters.Soap.SoapFormatter ff = new System.Runtime.Serialization.Formatters.Soap.SoapFormatter();
				sw.AutoFlush = true;
				sw.Write(soap);
				ms.Position = 0;

				// define the AssemblyResolve method
				ResolveEventHandler eh = new ResolveEventHandler(this.CurrentDomain_AssemblyResolve);
				// The resolver is attached only for the duration of Deserialize, so it can supply
				// types from registered assemblies that the runtime cannot find by itself, and
				// detached afterwards.
				AppDomain.CurrentDomain.AssemblyResolve += eh;

				object retval = ff.Deserialize(ms);

				// remove the AssemblyResolve method
				AppDomain.CurrentDomain.AssemblyResolve -= eh;

				return retval;
			}

			/// <summary>
			/// Adds a row when no value exists for the exact key, or updates the existing row
			/// otherwise. Null is stored as DBNull. Only new rows register their package, because
			/// an update reuses the ID found by getPackageID.
			/// </summary>
			public bool setValue(string key, object newValue, string versionLabel, DateTime timestamp, IPackage package) {
				int packageID = -1;
				object[] keyArray = new object[4];
				string val = "";
				bool ser = false;

				// getValue returns null only when the row is missing; a stored DBNull comes back
				// as DBNull, so that case takes the update path.
				if(this.getValue(key, versionLabel, timestamp, package) == null) {

					DataRow dr =  this.data.Tables[BlobDataTableName].NewRow();

					dr[BlobColumn_Key] =  key;
					if(ser) {
						dr[BlobColumn_Value] = val;
					} else {
						if(newValue == null) {
							dr[BlobColumn_Value] = DBNull.Value;
						} else {
							dr[BlobColumn_Value] =  newValue;
						}
					}
			
					// Check for package and get its ID
					packageID = this.setPackage(package);
					// setPackage returns -1 for a null or blank package, and that -1 marks the row
					// as unpackaged.
					if(packageID > -1) {
						dr[BlobColumn_PackageID] =  packageID;
					} else {
						dr[BlobColumn_PackageID] = -1;
					}
					dr[BlobColumn_VersionLabel] =  versionLabel;
					dr[BlobColumn_Timestamp] =  timestamp;
					dr[BlobColumn_IsSerialised] = ser;

					this.data.Tables[BlobDataTableName].Rows.Add(dr);
				} else {
					//Otherwise we're going to find the exact row and update this value.
					packageID = this.getPackageID(package);
					// The row is found again with the same four-part key that getValue matched.
					DataRowCollection rows = this.data.Tables[BlobDataTableName].Rows;
					keyArray[0] = key;
					if(packageID > -1) {
						keyArray[1] = packageID;
					} else {
						keyArray[1] = -1;
					}
					keyArray[2] = versionLabel;
					keyArray[3] = timestamp;
					DataRow r = rows.Find(keyArray);
					
					if(ser) {
						newValue = val;
					}

					//If the original value and the new type are different,
					//for example, a string and a date, or a date and an int, then replace the value.
					object originalValue = r[BlobColumn_Value];
					// Writes only on a real change: null becomes DBNull, a change of type is
					// written, and otherwise Equals decides. For example, stored int 5 with new
					// int 5 is left alone, stored DBNull with new 5 differs in type and is
					// written, and stored 5 with new "5" is replaced.
					if((originalValue != null && originalValue != DBNull.Value) || newValue != null) {
						if(newValue == null) {
							r[BlobColumn_Value] = DBNull.Value;
						}
						else if(!originalValue.GetType().Equals(newValue.GetType())) {
							r[BlobColumn_Value] = newValue;
						}
						else if(!originalValue.Equals(newValue)) {
							r[BlobColumn_Value] = newValue;
						}
					}
					// The flag is reset to match ser, so a row that held SOAP text ends up flagged
					// as holding a live value once it is written.
					if((bool) r[BlobColumn_IsSerialised] != ser) {
						r[BlobColumn_IsSerialised] = ser;
					}
				}
				return true;
			}

			public bool setValue(string key, object newValue, string packageGroupName, string packageName, string versionLabel, DateTime timestamp) {
				return setValue(key, newValue, versionLabel, timestamp, new PropertyPackage(packageGroupName, packageName));
			}

			public bool setValue(string key, object newValue, string versionLabel) {
				return setValue(key, newValue, "", "", versionLabel, DateTime.MinValue);
			}

			public bool setValue(string key, object newValue, DateTime timestamp) {
				return setValue(key, newValue, "", "", "", timestamp);
			}

			public bool setValue(string key, object newValue, string versionLabel, DateTime timestamp) {
				return setValue(key, newValue, "", "", versionLabel, timestamp);
			}

			public bool valueExists(string key) {
				return valueExists(key, "", "");
			}

			public bool valueExists(string key, string packageGroupName, string packageName) {
				return valueExists(key, packageGroupName, packageName, "", DateTime.MinValue);
			}

			public bool valueExists(string key, IPackage package) {
				return valueExists(key, "", DateTime.MinValue, package);
			}

			public bool valueExists(string key, string packageGroupName, string packageName, string versionLabel, DateTime timestamp) {
					return valueExists(key, versionLabel, timestamp, new PropertyPackage(packageGroupName, packageName));
			}

			/// <summary>
			/// Tests for an exact row. A named package that has no package row returns false at
			/// once. A null or blank package is looked up as -1, the unpackaged ID.
			/// </summary>
			public bool valueExists(string key, string versionLabel, DateTime timestamp, IPackage package) {
				int packageID = -1;
				object[] keyArray = new object[4];
				// Blank group and name together mean no package, so such a package is never looked
				// up in the packages table.
				if(package != null) {
					if(package.PackageGroupName.Length > 0 || package.PackageName.Length > 0) {
						packageID = this.getPackageID(package);
						if(packageID < 0) {
							return false;
						}
					}
				}
				keyArray[0] = key;
				if(packageID > -1) {
					keyArray[1] = packageID;
				} else {
					keyArray[1] = -1;
				}
				keyArray[2] = versionLabel;
				keyArray[3] = timestamp;
				DataRowCollection rows = this.data.Tables[BlobDataTableName].Rows;
				// Contains matches the four parts against the primary key columns in order: key,
				// package ID, label, timestamp.
				return rows.Contains(keyArray);
			}
			
			public void AcceptChanges() {
				data.AcceptChanges();
			}

			/// <summary>
			/// Prepares the DataSet for transfer and returns it by reference. Type names are
			/// recorded first, then complex values are serialised, unless the mode is
			/// smSerialiseNoElements.
			/// </summary>
			public DataSet getDataSet(SerialiseMode sMode) {
				// This runs before serialising, so rows about to become SOAP text still get their
				// original type recorded. ApplyDataTypesToData later skips those rows because of
				// their IsSerialised flag.
				this.UpdateDataTypesFromData();
				//Start serialisation of objects if necessary here
				if(sMode != SerialiseMode.smSerialiseNoElements) {
					this.SerialiseObjects(sMode);
				}
				
				return data;
			}
			
			/// <summary>
			/// Turns live values into SOAP text in place and flags them. Rows already serialised,
			/// or marked deleted, are skipped.
			/// </summary>
			private void SerialiseObjects(SerialiseMode sMode) {
				string val = "";
				object o;
				foreach(DataRow dr in this.data.Tables[BlobDataTableName].Rows) {
					if(dr.RowState != DataRowState.Deleted && !(bool) dr[BlobColumn_IsSerialised]) {
						o = dr[BlobColumn_Value];
						// smSerialiseAllElements serialises every value. The other modes serialise
						// only serializable reference types other than string, so numbers, dates
						// and strings stay as they are.
						if(sMode == SerialiseMode.smSerialiseAllElements || (o.GetType().IsClass && o.GetType() != typeof(string) && o.GetType().IsSerializable)) {
							val = this.SerialiseObject(o);
							dr[BlobColumn_IsSerialised] = true;
							dr[BlobColumn_Value] = val;
							// Accepting the row stops the conversion itself from showing up as an
							// unsaved change in IsDirty.
							dr.AcceptChanges();
						}
					}
				}
			}
			
			public bool setDataSet(DataSet dataSet) {
				// The old DataSet is disposed and replaced by the caller's object. The new one
				// must have the same table and column names, because every method reaches its
				// tables by those constants.
				this.data.Dispose();
				this.data = dataSet;
				this.ApplyDataTypesToData();
				return true;
			}

			private int setPackage(string packageGroup, string packageName) {
				return setPackage(new PropertyPackage(packageGroup, packageName));
			}

			/// <summary>
			/// Returns the package's ID, adding a package row first if none matches group, name,
			/// label and timestamp. A null or blank package returns -1 without touching the table.
			/// </summary>
			private int setPackage(IPackage package) {
				int packageID = -1;
				DataRow r;
				DataRowCollection rows;
				object[] keyArray = new object[4];
				
				if(package != null) {
					if(package.PackageGroupName.Length > 0 || package.PackageName.Length > 0) {
						rows = data.Tables[BlobPackageTableName].Rows;
						keyArray[0] = package.PackageGroupName;
						keyArray[1] = package.PackageName;
						keyArray[2] = package.VersionLabel;
						keyArray[3] = package.Timestamp;
						r = rows.Find(keyArray);

						if(r != null) {
							packageID = (int) r[BlobColumn_PackageID];
						} else {
							DataRow dr = this.data.Tables[BlobPackageTableName].NewRow();

							dr[BlobColumnPackages_PackageGroup] = package.PackageGroupName;
							dr[BlobColumnPackages_PackageName] = package.PackageName;
							dr[BlobColumn_VersionLabel] = package.VersionLabel;
							dr[BlobColumn_Timestamp] = package.Timestamp;
							this.data.Tables[BlobPackageTableName].Rows.Add(dr);
							// The ID is read after Rows.Add, because the auto-increment column is
							// filled when the row is created and kept when it is added.
							packageID = (int) dr[BlobColumn_PackageID];
						}
					}
				}
				return packageID;
			} // End "Set Package" Method

			/// <summary>
			/// Lookup only; unlike setPackage it never adds a row, and returns -1 when nothing
			/// matches.
			/// </summary>
			private int getPackageID(IPackage package) {
				object[] keyArray = new object[4];
				int packageID = -1;
				if(package != null) {
					keyArray[0] = package.PackageGroupName;
					keyArray[1] = package.PackageName;
					keyArray[2] = package.VersionLabel;
					keyArray[3] = package.Timestamp;
					DataRow r = data.Tables[BlobPackageTableName].Rows.Find(keyArray);

					if(r != null) {
						packageID = (int) r[BlobColumn_PackageID];
					}
				}
				return packageID;
			}

			private int getPackageID(string packageGroupName, string packageName) {
				return getPackageID(new PropertyPackage(packageGroupName, packageName));
			}

			/// <summary>
			/// Doubles single quotes so a value stays inside its quoted literal in a Select filter.
			/// For example, it's becomes it''s.
			/// </summary>
			private static string EscapeFilterValue(string value) {
				if(value == null) {
					return value;
				}
				return value.Replace("'", "''");
			}
			
			/// <summary>
			/// Lists the packages of a group, one PropertyPackage per distinct name. Rows are
			/// sorted by name, and the first row seen for each name supplies the label and
			/// timestamp.
			/// </summary>
			public ArrayList QueryPackages(string packageGroupName) {
				DataRow[] packageRows = null;
				string lastPackageName = "";
				packageRows =
					data.Tables[BlobPackageTableName].Select("PackageGroup='" + EscapeFilterValue(packageGroupName) + "'", "PackageName ASC");
				
				PropertyPackage package;
				ArrayList packages = new ArrayList();

				string versionLabel;
				DateTime timestamp;

				foreach(DataRow r in packageRows) {
					// Rows come sorted by name, so comparing with the previous name is enough to
					// skip the later rows of the same package.
					if((string) r[BlobColumnPackages_PackageName] != lastPackageName) {
						lastPackageName = (string) r[BlobColumnPackages_PackageName];
						versionLabel = (string) r[BlobColumn_VersionLabel];
						timestamp = (DateTime) r[BlobColumn_Timestamp];
						package = new PropertyPackage(packageGroupName, lastPackageName, versionLabel, timestamp);
						packages.Add(package);
					} 
				}
				return packages;
			}

			/**
			 *	<summary>Removes all of the property values from the specified package except for any listed as exceptions.</summary>
			 */
			public bool ClearValuesForPackage(IPackage package, ArrayList exceptProperties) {
				return ClearValuesForPackage(package, exceptProperties, true);
			}
			/// <summary>
			/// Deletes every value in the package except keys listed in exceptProperties. With
			/// removePackageIfEmpty set, the package row is then dropped if nothing is left. An
			/// unknown package does nothing.
			/// </summary>
			public bool ClearValuesForPackage(IPackage package, ArrayList exceptProperties, bool removePackageIfEmpty) {
				int packageID = this.getPackageID(package);
				if(packageID > -1) {
					DataRow[] valueRows;

					// The filter returns current rows only, so values already marked deleted are
					// not deleted again.
					valueRows = data.Tables[BlobDataTableName].Select("PackageID=" + packageID);

					foreach(DataRow r in valueRows) {
						if(exceptProperties == null || !exceptProperties.Contains(r[BlobColumn_Key])) {
							r.Delete();
						}
					}
					// When exceptions survive, RemovePackageIfEmpty finds them and keeps the
					// package.
					if(removePackageIfEmpty) {
						this.RemovePackageIfEmpty(packageID);
					}
				}
				return true;
			}

			/// <summary>
			/// Returns the distinct version labels for a key across all packages, sorted. Rows with
			/// an empty label match the starting value and are not listed, so only labelled
			/// versions appear. For example, labels "", "a", "a", "b" give ["a", "b"].
			/// </summary>
			public ArrayList QueryVersionsOfValue(string key) {
				DataRow[] valueRows;
				ArrayList versions = new ArrayList();
				string lastVersionLabel = "";
			
				valueRows =
					data.Tables[BlobDataTableName].Select("Key='" + EscapeFilterValue(key) +"'", "VersionLabel ASC");
			
				foreach(DataRow r in valueRows) {
				if((string) r[BlobColumn_VersionLabel] != lastVersionLabel) {
					lastVersionLabel = (string) r[BlobColumn_VersionLabel];
					versions.Add(r[BlobColumn_VersionLabel]);
				} 
			}
				return versions;
			}

			//This is basically the same as QueryVersionsOfValue, but it queries the timestamp values for a given property.
			//This lets us see multiple versions of a given property value (ie, cost) without having to request the entire
			//data set, which would be the alternative...
			public ArrayList QueryTimestampedVersionsOfValue(string key) {
				// Same pattern as QueryVersionsOfValue, but on timestamps: the starting value is
				// DateTime.MinValue, so unversioned rows are left out. For example, MinValue, T1,
				// T1, T2 give [T1, T2].
				DataRow[] valueRows;
				ArrayList versions = new ArrayList();
				DateTime lastTimestamp = new DateTime(DateTime.MinValue.Ticks);
			
				valueRows =
					data.Tables[BlobDataTableName].Select("Key='" + EscapeFilterValue(key) +"'", "Timestamp ASC");
			
				foreach(DataRow r in valueRows) {
					if((DateTime) r[BlobColumn_Timestamp] != lastTimestamp) {
						lastTimestamp = (DateTime) r[BlobColumn_Timestamp];
						versions.Add(r[BlobColumn_Timestamp]);
					} 
				}
				return versions;
			}

			//Added to help reset the local BlobDataSet when the remote data store doesn't exist.  (upon "create job" for example)
			public void ClearAllValues() {
				// Drops the registered assemblies as well as every value and package, so types
				// must be registered again before serialised values can be read.
				this.typeAssemblies.Clear();
				// A new DataSet is built. Any DataSet handed out earlier by getDataSet is no
				// longer this store's data.
				this.initTables();
			}
	
			/// <summary>
			///		Returns whether there have been changes to the data in this BlobDataSet
			///		which have not been saved.  This can be checked as a step before saving
			///		to determine whether the database store operation is necessary.
			///		
			///		This is the BlobDataSet version of the IDataStorable GetDataDirty method.  Dirty means
			///		unsaved changes exist.
			/// </summary>
			public bool IsDirty {
				// Only the values table is checked. Package rows are added or removed without
				// being reported here.
				get {
					DataRow[] acceptable;

					acceptable = this.data.Tables[BlobDataTableName].Select("", "", DataViewRowState.ModifiedCurrent);
					if(acceptable != null && acceptable.Length > 0) {
						return true;
					}
					
					acceptable = this.data.Tables[BlobDataTableName].Select("", "", DataViewRowState.Added);
					if(acceptable != null && acceptable.Length > 0) {
						return true;
					}
					
					acceptable = this.data.Tables[BlobDataTableName].Select("", "", DataViewRowState.Deleted);
					if(acceptable != null && acceptable.Length > 0) {
						return true;
					}
					return false;
				}
			}

			/// <summary>
			/// Records the runtime type name of each live, non-serialised value in a DataType
			/// column, adding the column if it is missing, so ApplyDataTypesToData can restore the
			/// type later. A DBNull value is recorded as "System.DBNull".
			/// </summary>
			public void UpdateDataTypesFromData() {
				if(!this.data.Tables[BlobDataTableName].Columns.Contains("DataType")) {
					this.data.Tables[BlobDataTableName].Columns.Add("DataType", typeof(string));
				}
				bool ocs;
				foreach(DataRow r in this.data.Tables[BlobDataTableName].Rows) {
					if(r.RowState != DataRowState.Deleted) {
						if(!(bool) r[BlobColumn_IsSerialised]) {
							ocs = false;
							// ocs remembers whether the row already had pending changes. Rows that
							// were unchanged are accepted again afterwards, so recording the type
							// does not make the store look dirty.
							if(r.RowState != DataRowState.Unchanged) {
								ocs = true;
							}
							r["DataType"] = r[BlobColumn_Value].GetType().ToString();
							if(!ocs) {
								r.AcceptChanges();
							}
						}
					}
				}
			}

			/// <summary>
			/// Converts each live, non-serialised value back to the type named in its DataType
			/// column. For example, "42" with DataType "System.Int32" becomes the int 42. Nothing
			/// happens if the column is absent.
			/// </summary>
			public void ApplyDataTypesToData() {
				if(this.data.Tables[BlobDataTableName].Columns.Contains("DataType")) {
					bool ocs;
					foreach(DataRow r in this.data.Tables[BlobDataTableName].Rows) {
						if(r.RowState != DataRowState.Deleted) {
							if(!(bool) r[BlobColumn_IsSerialised]) {
								ocs = false;
								if(r.RowState != DataRowState.Unchanged) {
									ocs = true;
								}
								// Type.GetType with a name that is not assembly-qualified finds
								// only core-library and calling-assembly types. Other names give
								// null and the value is left as it is.
								Type t = Type.GetType((string) r["DataType"]);
								if (t != null) {
									r[BlobColumn_Value] = Convert.ChangeType(r[BlobColumn_Value], t);
								}
								// Rows that were unchanged before conversion are accepted again,
								// so a freshly adopted DataSet does not start out dirty.
								if(!ocs) {
									r.AcceptChanges();
								}
							}
						}
					}
				}
			}

			/// <summary>
			/// Copies every row of the source package into targetPackage, keeping key, value, label
			/// and timestamp. Writes go to targetSection when given, otherwise back into this
			/// store. setValue registers the target package and either adds or updates each row.
			/// </summary>
			public void CopyPackageValues(IPackage sourcePackage, IPackage targetPackage, BlobDataSet targetSection) {
				if(sourcePackage != null && targetPackage != null) {
					int sourcePackageID;
					sourcePackageID = this.getPackageID(sourcePackage);

					DataRow[] valueRows;

					// Select returns an array, so rows added to this same table while copying do
					// not disturb the loop.
					valueRows = data.Tables[BlobDataTableName].Select("PackageID = " + sourcePackageID);

					if(valueRows != null) {
						string key;
						object val;
						string vl;
						DateTime ts;
						foreach(DataRow r in valueRows) {
							key = (string) r[BlobColumn_Key];
							val = r[BlobColumn_Value];
							vl = (string) r[BlobColumn_VersionLabel];
							ts = (DateTime) r[BlobColumn_Timestamp];

							// Writes go straight to BlobDataSet.setValue, so copied values bypass
							// the DataBlob change events.
							if(targetSection != null) {
								targetSection.setValue(key, val, vl, ts, targetPackage);
							} else {
								this.setValue(key, val, vl, ts, targetPackage);
							}
						}
					}
				}
			}

			#region Assembly resolution stuff
			/// <summary>
			/// Called by the runtime when an assembly cannot be found during deserialisation. It
			/// maps the requested name to a registered assembly by simple name, or returns null so
			/// the normal load failure follows.
			/// </summary>
			private System.Reflection.Assembly CurrentDomain_AssemblyResolve(object sender, System.ResolveEventArgs args) {
				System.Console.WriteLine("Unresolved name: " + args.Name);
				Assembly retval = (Assembly) typeAssemblies[new AssemblyName(args.Name).Name];
				return retval;
			}

			/// <summary>
			/// Keyed by simple name to match the lookup in CurrentDomain_AssemblyResolve.
			/// Hashtable.Add throws if that name is already registered.
			/// </summary>
			public void AddTypeAssembly(Assembly typeAssembly) {
				this.typeAssemblies.Add(typeAssembly.GetName().Name, typeAssembly);
			}
			#endregion
			#endregion

		}
		#endregion
	
	}
}
