/*
 * Moves property values between an in-memory IDataInspectable blob and a set of SQL Server value
 * tables, one table per data type, whose names and ids come from the DataTypes table and whose
 * property ids come from the PropertyName table. Every value row carries JobID, OrderID,
 * PropertyID, PackageID, myValue, Label and TimeStamp, and job-level values are the rows whose
 * OrderID is -1. The DataAdapter setter must run first because every query goes through that
 * adapter; Init then caches views of both lookup tables for StoreBlob, while FindJobData loads its
 * own copies. Saving first deletes rows for blob entries marked deleted and then writes every
 * current entry, creating PropertyName rows on demand and reusing one cached insert and update
 * command per value table. Loading reads the job rows and then each order's rows in descending
 * OrderID, and pushes them into the blob together with their package details.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Windows.Forms;

using MELTAZA.ELNOREN.Data;
using MELTAZA.ELNOREN.Tools;

namespace MELTAZA.ELNOREN.DataLayer
{
	/// <summary>
	/// Deals with the Base properties of the BlobClass
	/// just properties relating to the Data Access of Blob.
	/// </summary>
	internal class BlobData : IDisposable
	{

		#region Class definitions

		/// <summary>
		/// Adapter through which every query, update and delete runs; nothing in this class creates
		/// it, so it must be supplied through DataAdapter before any other member is called.
		/// </summary>
		private IOBDataAdapter	obda;

		/// <summary>
		/// Set by the first Dispose call, so a later call releases nothing a second time.
		/// </summary>
		private bool			disposed = false;
		#endregion

		#region Store IDataInspectable
		// DataViews of stuff we need to keep around
		private DataView	availableDataTypesView;
		/// <summary>
		/// Lookup views built by Init and shared by the save helpers; each helper sets its own Sort
		/// before searching, because Find and FindRows only search on the current sort key.
		/// </summary>
		private DataView	availablePropertyNamesView;

		// SqlCommands are used to insert/update/select data from the database
		private SqlCommand	dt_bitInsertCmd;
		/// <summary>
		/// Insert and update commands are built on first use by InsertCmd and UpdateCmd, one per
		/// value table, and are reused afterwards with fresh parameter values for each row.
		/// </summary>
		private SqlCommand	dt_floatInsertCmd;
		private SqlCommand	dt_imageInsertCmd;
		private SqlCommand	dt_intInsertCmd;
		private SqlCommand	dt_nvarChar255InsertCmd;
		private SqlCommand	dt_realInsertCmd;
		private SqlCommand	dt_textInsertCmd;
		private SqlCommand	dt_tinyintInsertCmd;
		/// <summary>
		/// These two hold the insert commands for the dt_bigint and dt_datetime tables.
		/// </summary>
		private SqlCommand  dt_bigintCmd;
        private SqlCommand  dt_datetimeCmd;
		private SqlCommand	dt_bitUpdateCmd;
		private SqlCommand	dt_floatUpdateCmd;
		private SqlCommand	dt_imageUpdateCmd;
		private SqlCommand	dt_intUpdateCmd;
		private SqlCommand	dt_nvarChar255UpdateCmd;
		private SqlCommand	dt_realUpdateCmd;
		private SqlCommand	dt_textUpdateCmd;
		private SqlCommand	dt_tinyintUpdateCmd;
		private SqlCommand	dt_bigintUpdateCmd;
        private SqlCommand	dt_datetimeUpdateCmd;
		/// <summary>
		/// Single select command shared by every value table; SelectCmd swaps the table name in its
		/// CommandText on each call and keeps the same three parameters.
		/// </summary>
		private SqlCommand	propertyValuesSelectCmd;
		#endregion

		#region Constructors and Destructors
		/// <summary>
		/// Constructor
		/// </summary>
		public BlobData()
		{
		}
		#endregion

		#region Properties
		/// <summary>
		/// Write-only; the adapter given here is used for all later database work until it is
		/// replaced.
		/// </summary>
		public IOBDataAdapter DataAdapter
		{
			set
			{
				this.obda = value;
			}
		}
		#endregion

		#region IDataStorable
		/// <summary>
		/// Rebuilds the blob's contents from the database, job-level values first and then the
		/// values of each order of the job. Job rows are pushed with orderID -1 and order rows with
		/// jobID -1, which is how StoreDataInBlob chooses between SetJobValue and SetOrderValue.
		/// </summary>
		public void FindJobData(int jobID, IDataInspectable blob)
		{
			// Step one - Find all the available Data Types
			DataTable dataTypeTable			= GetDataTypes();
			DataTable propertyNamesTable	= GetPropertyNames();
			DataView propertyNamesView		= new DataView(propertyNamesTable);
			// Sorting by PropertyID lets GetPropertyName turn each row's PropertyID into a name
			// with a single Find.
			propertyNamesView.Sort			= "PropertyID";

			// Step Two - Blob Data

			// Step two.i - Get the data set
			DataSet blobDataSet = this.GetJobData(jobID, dataTypeTable);
				
			if (blobDataSet != null)
			{
				// GetJobData adds a table only for value tables that returned rows, so zero tables
				// means the job has no job-level values and the blob is left untouched.
				if (blobDataSet.Tables.Count > 0)
				{
					// Foop through the blob data set to put
					// the retrieved data into the blob
					this.StoreDataInBlob(blobDataSet, propertyNamesView, blob, jobID, -1);	
					blobDataSet.AcceptChanges();	// Mark all blob data as saved
				}					
			}

			// Step three - Order data

			// Step three.i - Find a list of all the available orders
			DataTable orderTable = this.GetAllOrders(jobID);
						
			// Step three.ii - For each order, find all the data stored and put it into the blob file
			int orderID;
			DataSet orderDataSet;

			if (orderTable != null)
			{
				foreach (DataRow orderRow in orderTable.Rows)
				{
					// Orders arrive in descending OrderID, so for a job with orders 5 and 2, the
					// values of order 5 are pushed into the blob before those of order 2.
					orderID			= DBUtilities.ConvertToInt(orderRow["OrderID"]);
					orderDataSet	= GetOrderData(jobID, orderID, dataTypeTable);
					if (orderDataSet != null)
					{
						if (orderDataSet.Tables.Count > 0)
						{
							// Foop through the blob data set to put
							// the retrieved data into the blob.
							this.StoreDataInBlob(orderDataSet, propertyNamesView, blob, -1, orderID);	
							orderDataSet.AcceptChanges();	// Mark all order data as saved
						}					
					}
				}
			}			
			// Runs after both passes, so it covers the job values and the order values alike.
			blob.AcceptChanges();

		}

		public void DeleteJobData(int jobID)
		{
			DataTable dataTypesTable = this.GetDataTypes();

			string tableName;
			SqlCommand cmd		= new SqlCommand();
			cmd.CommandType		= CommandType.Text;
			cmd.Parameters.AddWithValue("@JobID", jobID);

			foreach (DataRow row in dataTypesTable.Rows)
			{
				tableName = (string)row["TableName"];
				if (jobID >= 0)
				{
					cmd.CommandText = "delete from " + tableName + " where JobID=@JobID";
					obda.ExecuteNonQuery(cmd);
				}
			}
		}

		/// <summary>
		/// Same as DeleteJobData but matching only OrderID, so rows with that order id are removed
		/// from every value table whatever their JobID; a negative orderID deletes nothing.
		/// </summary>
		public void DeleteOrderData(int orderID)
		{
			DataTable dataTypesTable = this.GetDataTypes();

			string tableName;
			SqlCommand cmd		= new SqlCommand();
			cmd.CommandType		= CommandType.Text;
			cmd.Parameters.AddWithValue("@OrderID", orderID);

			foreach (DataRow row in dataTypesTable.Rows)
			{
				tableName = (string)row["TableName"];
				if (orderID >= 0)
				{
					cmd.CommandText = "delete from " + tableName + " where OrderID=@OrderID";
					obda.ExecuteNonQuery(cmd);
				}
			}
		}

		/// <summary>
		/// Saves job values and then order values with the views cached by Init, so Init must have
		/// run after DataAdapter was set; the helpers set Sort on those views whenever they have
		/// rows to process. insertOnly applies to job values only, and order values always go
		/// through a lookup followed by an update or insert.
		/// </summary>
		public void StoreBlob(IDataInspectable blob, int jobID, int orderID, bool insertOnly)
		{
			this.StoreJobData(blob, jobID, this.availableDataTypesView, this.availablePropertyNamesView, insertOnly);	
			this.StoreOrderData(blob, jobID, orderID, this.availableDataTypesView, this.availablePropertyNamesView);
		}

		/// <summary>
		/// Loads DataTypes and PropertyName and wraps them in views kept for the life of this
		/// object; PropertyName rows added later by GetPropertyID go into the same table, so the
		/// cache keeps up with ids created during saves.
		/// </summary>
		public void Init()
		{
			// DataViews for location of data for particular property ids
			DataTable dataTypeTable		= this.GetDataTypes();
			this.availableDataTypesView = new DataView(dataTypeTable);
			DataTable propertyNamesTable			= this.GetPropertyNames();
			this.availablePropertyNamesView			= new DataView(propertyNamesTable);
		}
		#endregion

		#region Convenience functions
		/// <summary>
		/// Returns the shared select for one value table, matching JobID, PropertyID and PackageID
		/// but not OrderID. Only the first call creates the command and its three Int parameters;
		/// later calls only rewrite CommandText, so values set earlier stay on the parameters until
		/// they are overwritten.
		/// </summary>
		private SqlCommand SelectCmd(string tableName)
		{
			string sqlSelect = "";
			
			if (propertyValuesSelectCmd == null)
			{
				propertyValuesSelectCmd = new SqlCommand();
				propertyValuesSelectCmd.CommandType = CommandType.Text;

				sqlSelect							= "SELECT * FROM " + tableName + " WHERE JobID=@JobID ";
				sqlSelect							+= "AND PropertyID=@PropertyID ";
				sqlSelect							+= "AND PackageID=@PackageID";
				propertyValuesSelectCmd.CommandText = sqlSelect;

				propertyValuesSelectCmd.Parameters.Add("@JobID", SqlDbType.Int);
				propertyValuesSelectCmd.Parameters.Add("@PropertyID", SqlDbType.Int);
				propertyValuesSelectCmd.Parameters.Add("@PackageID", SqlDbType.Int);
			}
			else
			{
				sqlSelect							= "SELECT * FROM " + tableName + " WHERE JobID=@JobID ";	
				sqlSelect							+= "AND PropertyID=@PropertyID ";
				sqlSelect							+= "AND PackageID=@PackageID";
				propertyValuesSelectCmd.CommandText = sqlSelect;
			}
			return propertyValuesSelectCmd;
		}

		/// <summary>
		/// Returns the cached insert command for a value table and builds it on the first request;
		/// the name match ignores case, so dt_INT and dt_int share one command. A table name
		/// outside the ten matched here gets null.
		/// </summary>
		private SqlCommand InsertCmd(string tableName)
		{
			SqlCommand retCmd = null;
			if (StrEq("dt_bit", tableName))
			{
				if (dt_bitInsertCmd == null)
				{
					dt_bitInsertCmd = NewInsertCmd(tableName);	
					retCmd = dt_bitInsertCmd;
				}
				else
				{
					retCmd = dt_bitInsertCmd;
				}
			}
			else if (StrEq("dt_float", tableName))
			{
				if (dt_floatInsertCmd == null)
				{
					dt_floatInsertCmd = NewInsertCmd(tableName);	
					retCmd = dt_floatInsertCmd;
				}
				else
				{
					retCmd = dt_floatInsertCmd;
				}
			}
			else if (StrEq("dt_image", tableName))
			{
				if (dt_imageInsertCmd == null)
				{
					dt_imageInsertCmd = NewInsertCmd(tableName);
					retCmd = dt_imageInsertCmd;
				}
				else
				{
					retCmd = dt_imageInsertCmd;
				}
			}
			else if (StrEq("dt_int", tableName))
			{
				if (dt_intInsertCmd == null)
				{
					dt_intInsertCmd = NewInsertCmd(tableName);
					retCmd = dt_intInsertCmd;
				}
				else
				{
					retCmd = dt_intInsertCmd;
				}
			}
			else if (StrEq("dt_nvarChar255", tableName))
			{
				if (dt_nvarChar255InsertCmd == null)
				{
					dt_nvarChar255InsertCmd = NewInsertCmd(tableName);
					retCmd = dt_nvarChar255InsertCmd;
				}
				else
				{
					retCmd = dt_nvarChar255InsertCmd;
				}
			}
			else if (StrEq("dt_real", tableName))
			{
				if (dt_realInsertCmd == null)
				{
					dt_realInsertCmd = NewInsertCmd(tableName);
					retCmd = dt_realInsertCmd;
				}
				else
				{
					retCmd = dt_realInsertCmd;
				}
			}
			else if (StrEq("dt_text", tableName))
			{
				if (dt_textInsertCmd == null)
				{
					dt_textInsertCmd = NewInsertCmd(tableName);
					retCmd = dt_textInsertCmd;
				}
				else
				{
					retCmd = dt_textInsertCmd;
				}
			}
			else if (StrEq("dt_tinyint", tableName))
			{
				if (dt_tinyintInsertCmd == null)
				{
					dt_tinyintInsertCmd = NewInsertCmd(tableName);
					retCmd = dt_tinyintInsertCmd;
				}
				else
				{
					retCmd = dt_tinyintInsertCmd;
				}
			}
			else if (StrEq("dt_bigint", tableName))
			{
				if (dt_bigintCmd == null)
				{
					dt_bigintCmd = NewInsertCmd(tableName);
					retCmd = dt_bigintCmd;
				}
				else
				{
					retCmd = dt_bigintCmd;
				}
			}
			else if (StrEq("dt_datetime", tableName))
			{
				if (dt_datetimeCmd == null)
				{
					dt_datetimeCmd = NewInsertCmd(tableName);
					retCmd = dt_datetimeCmd;
				}
				else
				{
					retCmd = dt_datetimeCmd;
				}
			}
			return retCmd;
		}

		private static SqlCommand NewInsertCmd(string tableName)
		{			
			string sqlInsert = string.Empty;

			SqlCommand cmd = new SqlCommand();
			cmd.CommandType	= CommandType.Text;

			sqlInsert		+= "INSERT INTO " + tableName;
			sqlInsert		+= " (JobID, OrderID, PropertyID, PackageID, myValue, Label, TimeStamp) VALUES";
			sqlInsert		+= " (@JobID, @OrderID, @PropertyID, @PackageID, @myValue, @Label, @TimeStamp)";
			cmd.CommandText	= sqlInsert;

			cmd.Parameters.Add("@JobID", SqlDbType.Int);
			cmd.Parameters.Add("@PropertyID", SqlDbType.Int);
			cmd.Parameters.Add("@PackageID", SqlDbType.Int);
			cmd.Parameters.Add("@Label", SqlDbType.NVarChar);
			cmd.Parameters.Add("@TimeStamp", SqlDbType.DateTime);
			cmd.Parameters.Add("@OrderID", SqlDbType.Int);

			if (StrEq("dt_bit", tableName))
			{
				cmd.Parameters.Add("@myValue", SqlDbType.Bit);
			}
			else if (StrEq("dt_float", tableName))
			{
				cmd.Parameters.Add("@myValue", SqlDbType.Float);
			}
			else if (StrEq("dt_image", tableName))
			{
				cmd.Parameters.Add("@myValue", SqlDbType.Image);
			}
			else if (StrEq("dt_int", tableName))
			{
				cmd.Parameters.Add("@myValue", SqlDbType.Int);
			}
			else if (StrEq("dt_nvarChar255", tableName))
			{
				cmd.Parameters.Add("@myValue", SqlDbType.NVarChar, 255);
			}
			else if (StrEq("dt_real", tableName))
			{
				cmd.Parameters.Add("@myValue", SqlDbType.Real);
			}
			else if (StrEq("dt_text", tableName))
			{
				cmd.Parameters.Add("@myValue", SqlDbType.Text);
			}
			else if (StrEq("dt_tinyint", tableName))
			{
				cmd.Parameters.Add("@myValue", SqlDbType.TinyInt);
			}
			else if (StrEq("dt_bigint", tableName))
			{
				cmd.Parameters.Add("@myValue", SqlDbType.BigInt);
			}
			else if (StrEq("dt_datetime", tableName))
			{
				cmd.Parameters.Add("@myValue", SqlDbType.DateTime);
			}
			return cmd;
		}

		/// <summary>
		/// Counterpart of InsertCmd for update commands, with the same case-insensitive table match
		/// and the same null result for an unknown table name.
		/// </summary>
		private SqlCommand UpdateCmd(string tableName)
		{
			SqlCommand retCmd = null;
			if (StrEq("dt_bit", tableName))
			{
				if (dt_bitUpdateCmd == null)
				{
					dt_bitUpdateCmd = NewUpdateCmd(tableName);	
					retCmd = dt_bitUpdateCmd;
				}
				else
				{
					retCmd = dt_bitUpdateCmd;
				}
			}
			else if (StrEq("dt_float", tableName))
			{
				if (dt_floatUpdateCmd == null)
				{
					dt_floatUpdateCmd = NewUpdateCmd(tableName);	
					retCmd = dt_floatUpdateCmd;
				}
				else
				{
					retCmd = dt_floatUpdateCmd;
				}
			}
			else if (StrEq("dt_image", tableName))
			{
				if (dt_imageUpdateCmd == null)
				{
					dt_imageUpdateCmd = NewUpdateCmd(tableName);
					retCmd = dt_imageUpdateCmd;
				}
				else
				{
					retCmd = dt_imageUpdateCmd;
				}
			}
			else if (StrEq("dt_int", tableName))
			{
				if (dt_intUpdateCmd == null)
				{
					dt_intUpdateCmd = NewUpdateCmd(tableName);
					retCmd = dt_intUpdateCmd;
				}
				else
				{
					retCmd = dt_intUpdateCmd;
				}
			}
			else if (StrEq("dt_nvarChar255", tableName))
			{
				if (dt_nvarChar255UpdateCmd == null)
				{
					dt_nvarChar255UpdateCmd = NewUpdateCmd(tableName);
					retCmd = dt_nvarChar255UpdateCmd;
				}
				else
				{
					retCmd = dt_nvarChar255UpdateCmd;
				}
			}
			else if (StrEq("dt_real", tableName))
			{
				if (dt_realUpdateCmd == null)
				{
					dt_realUpdateCmd = NewUpdateCmd(tableName);
					retCmd = dt_realUpdateCmd;
				}
				else
				{
					retCmd = dt_realUpdateCmd;
				}
			}
			else if (StrEq("dt_text", tableName))
			{
				if (dt_textUpdateCmd == null)
				{
					dt_textUpdateCmd = NewUpdateCmd(tableName);
					retCmd = dt_textUpdateCmd;
				}
				else
				{
					retCmd = dt_textUpdateCmd;
				}
			}
			else if (StrEq("dt_tinyint", tableName))
			{
				if (dt_tinyintUpdateCmd == null)
				{
					dt_tinyintUpdateCmd = NewUpdateCmd(tableName);
					retCmd = dt_tinyintUpdateCmd;
				}
				else
				{
					retCmd = dt_tinyintUpdateCmd;
				}
			}
			else if (StrEq("dt_bigint", tableName))
			{
				if (dt_bigintUpdateCmd == null)
				{
					dt_bigintUpdateCmd = NewUpdateCmd(tableName);
					retCmd = dt_bigintUpdateCmd;
				}
				else
				{
					retCmd = dt_bigintUpdateCmd;
				}
			}
			else if (StrEq("dt_datetime", tableName))
			{
				if (dt_datetimeUpdateCmd == null)
				{
					dt_datetimeUpdateCmd = NewUpdateCmd(tableName);
					retCmd = dt_datetimeUpdateCmd;
				}
				else
				{
					retCmd = dt_datetimeUpdateCmd;
				}
			}
			return retCmd;
		}

		/// <summary>
		/// Ordinal equality that ignores case; two null strings also count as equal, because
		/// String.Compare returns 0 for them.
		/// </summary>
		private static bool StrEq(string s1, string s2)
		{
			bool result = false;
			if (String.Compare(s1, s2, StringComparison.OrdinalIgnoreCase) == 0)
			{
				result = true;
			}
			return result;
		}

		private static SqlCommand NewUpdateCmd(string tableName)
		{ 
			string sqlUpdate = string.Empty;

			SqlCommand cmd = new SqlCommand();
			cmd.CommandType	= CommandType.Text;

			sqlUpdate		+= "Update " + tableName + " SET ";
			sqlUpdate		+= "JobID=@JobID, ";
			sqlUpdate		+= "OrderID=@OrderID, ";
			sqlUpdate		+= "PropertyID=@PropertyID, ";
			sqlUpdate		+= "PackageID=@PackageID, ";
			sqlUpdate		+= "Label=@Label, ";
			sqlUpdate		+= "TimeStamp=@TimeStamp, ";
			sqlUpdate		+= "myValue=@myValue ";
			sqlUpdate		+= "where id=@id";
			cmd.CommandText	= sqlUpdate;

			cmd.Parameters.Add("@JobID", SqlDbType.Int);
			cmd.Parameters.Add("@PropertyID", SqlDbType.Int);
			cmd.Parameters.Add("@PackageID", SqlDbType.Int);
			cmd.Parameters.Add("@Label", SqlDbType.NVarChar);
			cmd.Parameters.Add("@TimeStamp", SqlDbType.DateTime);
			cmd.Parameters.Add("@OrderID", SqlDbType.Int);
			cmd.Parameters.Add("@id", SqlDbType.Int);

			if (StrEq("dt_bit", tableName))
			{
				cmd.Parameters.Add("@myValue", SqlDbType.Bit);
			}
			else if (StrEq("dt_float", tableName))
			{
				cmd.Parameters.Add("@myValue", SqlDbType.Float);
			}
			else if (StrEq("dt_image", tableName))
			{
				cmd.Parameters.Add("@myValue", SqlDbType.Image);
			}
			else if (StrEq("dt_int", tableName))
			{
				cmd.Parameters.Add("@myValue", SqlDbType.Int);
			}
			else if (StrEq("dt_nvarChar255", tableName))
			{
				cmd.Parameters.Add("@myValue", SqlDbType.NVarChar, 255);
			}
			else if (StrEq("dt_real", tableName))
			{
				cmd.Parameters.Add("@myValue", SqlDbType.Real);
			}
			else if (StrEq("dt_text", tableName))
			{
				cmd.Parameters.Add("@myValue", SqlDbType.Text);
			}
			else if (StrEq("dt_tinyint", tableName))
			{
				cmd.Parameters.Add("@myValue", SqlDbType.TinyInt);
			}
			else if (StrEq("dt_bigint", tableName))
			{
				cmd.Parameters.Add("@myValue", SqlDbType.BigInt);
			}
			else if (StrEq("dt_datetime", tableName))
			{
				cmd.Parameters.Add("@myValue", SqlDbType.DateTime);
			}

			return cmd;
		}

		/// <summary>
		/// Saves only the blob's most recent order section. Rows deleted from that section are
		/// removed from the database first, then every current row is written, and accepting the
		/// section's data set drops its deleted rows and marks the rest unchanged. Deletions are
		/// matched on the orderID argument, while rows are written under the OrderID of that order
		/// section.
		/// </summary>
		private void StoreOrderData(IDataInspectable blob, int jobID, int orderID,
									DataView availableDataTypesView,
									DataView availablePropertyNamesView)
		{
			IDataBlobOrderSection	blobOrder	= blob.GetMostRecentOrder();
			DataSet					blobDataSet = blob.GetOrderDataSet(blobOrder.OrderID);

			DataTable blobDataTable = blobDataSet.Tables["BlobDataTable"];

			DeleteOrderRow(blobDataTable, orderID, jobID, availableDataTypesView, availablePropertyNamesView);
			StoreModifiedOrderRows(blobDataTable, blobOrder.OrderID, jobID, availableDataTypesView, availablePropertyNamesView);
			blobDataSet.AcceptChanges();
		}

		/// <summary>
		/// Saves the blob's job-level values; the BlobDataTable in the set from GetJobDataSet holds
		/// one row per value, and the helpers read its Key, DataType, Value, PackageID,
		/// VersionLabel and TimeStamp columns.
		/// </summary>
		private void StoreJobData(IDataInspectable blob, int jobID,
			DataView availableDataTypesView,
			DataView availablePropertyNamesView, bool insertOnly)
		{
			// Read blob data into a data set
			DataSet blobDataSet = blob.GetJobDataSet(SerialiseMode.AllData);

			// Get data table
			DataTable blobDataTable = blobDataSet.Tables["BlobDataTable"];

			// Data references to the job should be in a different
			// column to the data references in an order.  Hence
			// we must delete all the references in the database
			// to this job, and only then store all the data
			// from the blob, as all data pertain to the job...
			this.DeleteJobRow(blobDataTable, jobID, availableDataTypesView, availablePropertyNamesView);

			// Store modified job data
			this.StoreModifiedJobRows(blobDataTable, jobID,
				availableDataTypesView, 
				availablePropertyNamesView, insertOnly);

			// Accepting the set after the database writes drops its deleted rows and marks the
			// remaining rows unchanged.
			blobDataSet.AcceptChanges();
		}

		/// <summary>
		/// Writes every row that is not deleted, not only the added or modified ones, because
		/// CurrentRows also includes unchanged rows. The data-type view is sorted by DataTypeName
		/// for GetTableToStoreJobData and the property view by PropertyName then DataTypeID for the
		/// two-key Find in GetPropertyID; both sorts are set here because DeleteOrderRow leaves the
		/// views sorted on other keys.
		/// </summary>
		private void StoreModifiedOrderRows(DataTable blobDataTable, int orderID, int jobID, DataView availableDataTypesView, DataView availablePropertyNamesView)
		{
			DataRow[] dataRowsToSave = blobDataTable.Select(null, null, DataViewRowState.CurrentRows);
			if (dataRowsToSave.Length > 0)
			{
				availableDataTypesView.Sort		= "DataTypeName";
				availablePropertyNamesView.Sort	= "PropertyName, DataTypeID";
				foreach (DataRow row in dataRowsToSave)
				{
					// Find a location for the data
					string dataType		= (string)row["DataType"];
					int dataTypeID		= -1;
					string tableName	= GetTableToStoreJobData(dataType, availableDataTypesView, ref dataTypeID);
					// GetTableToStoreJobData leaves dataTypeID at -1 when the row's DataType
					// string has no DataTypes entry. Such rows are skipped, and a message box
					// naming the type appears only when that DataType is not System.DBNull.
					if (dataTypeID > 0)
					{
						// Tables have been created, store the data
						string propertyName			= (string)row["Key"];
						// A property name not yet known under this data type gets a new
						// PropertyName row here, so one name can own several PropertyIDs, one per
						// data type.
						int propertyID				= this.GetPropertyID(propertyName, dataTypeID, availablePropertyNamesView);
						this.StoreBlobOrderData(tableName, jobID, orderID, row, propertyID);
					}
					else
					{
						if (dataType != typeof(DBNull).ToString())
						{
							string err = "No table found to store a " + dataType + " value!";
							MessageBox.Show(err);
						}
					}
				}
			}
		}

		/// <summary>
		/// Removes from the database every value that was deleted from the blob's order table.
		/// Deleted rows keep only their Original version, which is why Key is read through
		/// DataRowVersion.Original. One name may map to several PropertyIDs, so FindRows on the
		/// PropertyName sort returns all of them and each is deleted from its own table; e.g. a
		/// name registered under two data types causes two deletes in two tables.
		/// </summary>
		private void DeleteOrderRow(DataTable blobDataTable, int orderID, int jobID, DataView availableDataTypesView, DataView availablePropertyNamesView)
		{
			DataRow[] dataRowsToSave = blobDataTable.Select(null, null, DataViewRowState.Deleted);
			if (dataRowsToSave.Length > 0)
			{
				availableDataTypesView.Sort		= "DataTypeID";
				availablePropertyNamesView.Sort	= "PropertyName";
				SqlCommand cmd					= new SqlCommand();
				cmd.CommandType					= CommandType.Text;

				// The three parameter objects are created once and given new values before each
				// execution; between tables only CommandText changes.
				SqlParameter orderIDParam		= new SqlParameter("@OrderID", -1);
				SqlParameter jobIDParam			= new SqlParameter("@JobID", -1);
				SqlParameter propertyIDParam	= new SqlParameter("@PropertyID", -1);

				cmd.Parameters.Add(orderIDParam);
				cmd.Parameters.Add(jobIDParam);
				cmd.Parameters.Add(propertyIDParam);

				foreach (DataRow row in dataRowsToSave)
				{
					object propertyNameObj = row["Key", DataRowVersion.Original];
					
					if (propertyNameObj != null)
					{                        
						// Find the available property ids and their associated data type with this name
						string propertyName				= (string)propertyNameObj;
						DataRowView[] availableProperties	= availablePropertyNamesView.FindRows(propertyName);
						foreach (DataRowView drv in availableProperties)
						{
							// Get the data type id
							int dataTypeID	= (int)drv["DataTypeID"];
							int propertyID	= (int)drv["PropertyID"];

							// Find the data type location relevant to this property id
							int index		= availableDataTypesView.Find(dataTypeID);
							if (index >= 0)
							{
								// Get the table name
								string tableName = (string)availableDataTypesView[index]["TableName"];

								// Delete all data for this property id
								cmd.CommandText		= "delete from " + tableName + " where OrderID=@OrderID AND JobID=@JobID And PropertyID=@PropertyID";
								orderIDParam.Value	= orderID;
								jobIDParam.Value	= jobID;
								propertyIDParam.Value = propertyID;
								obda.ExecuteNonQuery(cmd);
							}
						}
					}
				}
			}
		}
	
		/// <summary>
		/// Job-side twin of StoreModifiedOrderRows with the same sorts and lookups. Rows go to
		/// StoreBlobJobData with OrderID -1, the marker GetJobData reads back as job-level, and a
		/// missing table is reported on the console instead of in a message box.
		/// </summary>
		private void StoreModifiedJobRows(DataTable blobDataTable, int jobID, DataView availableDataTypesView, DataView availablePropertyNamesView, bool insertOnly)
		{

			DataRow[] dataRowsToSave = blobDataTable.Select(null, null, DataViewRowState.CurrentRows);
			if (dataRowsToSave.Length > 0)
			{
				availableDataTypesView.Sort		= "DataTypeName";
				availablePropertyNamesView.Sort	= "PropertyName, DataTypeID";
				foreach (DataRow row in dataRowsToSave)
				{
					// Find a location for the data
					string dataType		= (string)row["DataType"];
					int dataTypeID		= -1;
					string tableName	= GetTableToStoreJobData(dataType, availableDataTypesView, ref dataTypeID);
					if (dataTypeID > 0)
					{
						// Tables have been created, store the data
						string propertyName			= (string)row["Key"];
						int propertyID				= this.GetPropertyID(propertyName, dataTypeID, availablePropertyNamesView);
						this.StoreBlobJobData(tableName, jobID, -1, row, propertyID, insertOnly);
					}
					else
					{
						if (dataType != typeof(DBNull).ToString())
						{
							string err = "No table found to store a " + dataType + " value!";
							Console.WriteLine(err);
						}
					}
				}
			}
		}

		/// <summary>
		/// Job-side twin of DeleteOrderRow. The delete matches only JobID and PropertyID, so rows
		/// of that property are removed for every OrderID of the job, order-level rows included. A
		/// new command is built for each table and property id.
		/// </summary>
		private void DeleteJobRow(DataTable blobDataTable, int jobID, DataView availableDataTypesView, DataView availablePropertyNamesView)
		{
			DataRow[] dataRowsToSave = blobDataTable.Select(null, null, DataViewRowState.Deleted);
			if (dataRowsToSave.Length > 0)
			{
				availableDataTypesView.Sort		= "DataTypeID";
				availablePropertyNamesView.Sort	= "PropertyName";
				foreach (DataRow row in dataRowsToSave)
				{
					object propertyNameObj = row["Key", DataRowVersion.Original];
					if (propertyNameObj != null)
					{						
						// Find the available property ids and their associated data type with this name
						string propertyName			 = (string)propertyNameObj;
						DataRowView[] availableProperties = availablePropertyNamesView.FindRows(propertyName);
						foreach (DataRowView rowView in availableProperties)
						{
							// Get the data type id
							int dataTypeID = (int)rowView["DataTypeID"];
							int propertyID = (int)rowView["PropertyID"];

							// Find the data type location relevant to this property id
							int index = availableDataTypesView.Find(dataTypeID);
							if (index >= 0)
							{
								// Get the table name
								string tableName = (string)availableDataTypesView[index]["TableName"];

								// Delete all data for this property id
								SqlCommand deleteCmd	= new SqlCommand();
								deleteCmd.CommandType	= CommandType.Text;
								deleteCmd.CommandText	= "delete from " + tableName 
									+ " where JobID=@JobID" 
									+ " and PropertyID=@PropertyID";
								deleteCmd.Parameters.AddWithValue("@JobID", jobID);
								deleteCmd.Parameters.AddWithValue("@PropertyID", propertyID);
								obda.ExecuteNonQuery(deleteCmd);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Reads one package together with its group name. The left outer join keeps a package
		/// whose group row is missing and gives a null PackageGroupName instead of no row; the
		/// timestamp comes back as Time, the column StoreDataInBlob reads.
		/// </summary>
		private DataTable GetPackageInfo(int packageID)
		{
			string sqlQuery		= string.Empty;
			DataTable retTable	= null;

			SqlCommand cmd						= new SqlCommand();
			sqlQuery							+= "SELECT Package.PackageID AS PackageID, Package.PackageGroupID, ";
			sqlQuery							+= "Package.PackageName, Package.VersionLabel, Package.TimeStamp AS Time, ";
			sqlQuery							+= "PackageGroup.PackageGroupID AS PackageGroupID, PackageGroup.PackageGroupName ";
			sqlQuery							+= "FROM Package LEFT OUTER JOIN ";
			sqlQuery							+= "PackageGroup ON Package.PackageGroupID = PackageGroup.PackageGroupID ";
			sqlQuery							+= "WHERE (Package.PackageID=@PackageID)";

			cmd.CommandText = sqlQuery;

			SqlParameter param					= cmd.Parameters.Add("@PackageID", SqlDbType.Int);
			param.Value							= packageID;

			retTable							= obda.QueryDT(cmd, true);

			return retTable;
		}

		/// <summary>
		/// Writes one order value through a DataTable rather than a text command. The lookup finds
		/// any row for the same order, job, property and package; the first match is overwritten in
		/// place, otherwise a new row is added, and UpdateTable pushes the change. Returns the
		/// first column of the written row, or -1 when the query gives no table or the update
		/// yields no value.
		/// </summary>
		private int StoreBlobOrderData(string tableName, int jobID, int orderID, DataRow row, int propertyID)
		{
			int returnID	= -1;
			DataRow newRow	= null;

			// PackageID is cast directly for the lookup, so the blob row must hold a boxed int in
			// that column; the stored PackageID goes through ConvertToInt.
			int packageID	= (int)row["PackageID"];
			SqlCommand cmd	= QueryValueCmd(tableName, orderID, jobID, propertyID, packageID);

			DataTable dt = obda.QueryDT(cmd, true);
			if (dt != null)
			{
				dt.TableName = tableName;
				if (dt.Rows.Count > 0)
				{
					newRow							= dt.Rows[0];
					newRow["JobID"]					= jobID;
					newRow["OrderID"]				= orderID;
					newRow["PropertyID"]			= propertyID;
					newRow["PackageID"]				= DBUtilities.ConvertToInt(row["PackageID"]);
					newRow["myValue"]				= row["Value"];
					newRow["Label"]					= DBUtilities.ConvertToString(row["VersionLabel"]);
					newRow["TimeStamp"]				= DBUtilities.ConvertToDateTimeSQL(row["TimeStamp"]);
				}
				else
				{
					newRow							= dt.NewRow();
					newRow["JobID"]					= jobID;
					newRow["OrderID"]				= orderID;
					newRow["PropertyID"]			= propertyID;
					newRow["PackageID"]				= DBUtilities.ConvertToInt(row["PackageID"]);
					newRow["myValue"]				= row["Value"];
					newRow["Label"]					= DBUtilities.ConvertToString(row["VersionLabel"]);
					newRow["TimeStamp"]				= DBUtilities.ConvertToDateTimeSQL(row["TimeStamp"]);
					dt.Rows.Add(newRow);
				}
				returnID = UpdateTable(dt, newRow, tableName);
				// The table is only needed for this single write, so it is disposed before
				// returning.
				dt.Dispose();
			}
			return returnID;
		}

		/// <summary>
		/// Builds the lookup used by StoreBlobOrderData; unlike SelectCmd it also matches OrderID
		/// and creates a new command on each call.
		/// </summary>
		private static SqlCommand QueryValueCmd(string tableName, int orderID, int jobID, int propertyID, int packageID)
		{
			SqlCommand cmd			= new SqlCommand();
			cmd.CommandType			= CommandType.Text;
			cmd.CommandText			= "SELECT * FROM " + tableName + " ";
			cmd.CommandText			+= "WHERE OrderID=@OrderID ";
			cmd.CommandText			+= "AND JobID=@JobID ";
			cmd.CommandText			+= "AND PropertyID=@PropertyID ";
			cmd.CommandText			+= "AND PackageID=@PackageID";
			cmd.Parameters.AddWithValue("@OrderID", orderID);
			cmd.Parameters.AddWithValue("@JobID", jobID);
			cmd.Parameters.AddWithValue("@PropertyID", propertyID);
			cmd.Parameters.AddWithValue("@PackageID", packageID);
			return cmd;
		}

		/// <summary>
		/// Pushes the changes in dt through the adapter and, when Update reports success, returns
		/// column 0 of newRow as an int; the result stays -1 if Update reports failure or that
		/// column is still DBNull. An InvalidOperationException for a table without a primary key
		/// is rethrown with a message naming the table and the original exception as inner
		/// exception, and any other InvalidOperationException is rethrown unchanged.
		/// </summary>
		private int UpdateTable(DataTable dt, DataRow newRow, string tableName)
		{
			int retVal = -1;

			try
			{
				if (obda.Update(dt, false))
				{
					if (newRow[0] != DBNull.Value)
					{
						retVal = (int)newRow[0];
					}
				}
			}
			catch (System.InvalidOperationException ioe)
			{
				if (dt.PrimaryKey.Length == 0)
				{
					throw new System.InvalidOperationException("Error updating " + tableName + " property table.  This may be because no primary key is defined", ioe);
				}
				else
				{
					throw;
				}
			}

			return retVal;
		}

		/// <summary>
		/// Writes one job value. With insertOnly the row is inserted at once, with no check for an
		/// existing row. Otherwise the shared select looks for a row with the same job, property
		/// and package; the first match is rewritten by id, and no match leads to an insert.
		/// Returns whatever obda.ExecuteNonQuery gives for the command that ran, or -1 when the
		/// insert path gets no command for the table.
		/// </summary>
		private int StoreBlobJobData(string tableName, int jobID, int orderID, DataRow row, int propertyID, bool insertOnly)
		{
			int returnID = -1;

			if(insertOnly)
			{
				SqlCommand currentInsertCmd = InsertCmd(tableName);
				currentInsertCmd.Parameters["@JobID"].Value			= jobID;
				currentInsertCmd.Parameters["@PropertyID"].Value	= propertyID;
				currentInsertCmd.Parameters["@PackageID"].Value		= DBUtilities.ConvertToInt(row["PackageID"]);
				currentInsertCmd.Parameters["@Label"].Value			= DBUtilities.ConvertToString(row["VersionLabel"]);
				currentInsertCmd.Parameters["@TimeStamp"].Value		= DBUtilities.ConvertToDateTimeSQL(row["TimeStamp"]);
				currentInsertCmd.Parameters["@OrderID"].Value		= orderID;
				currentInsertCmd.Parameters["@myValue"].Value		= row["Value"];
					returnID = obda.ExecuteNonQuery(currentInsertCmd);
			}
			else
			{
				// Select
				propertyValuesSelectCmd = SelectCmd(tableName);
				// The select ignores OrderID, so a match can be any row of the job with this
				// property and package; the update then sets its OrderID to the value passed in,
				// which is -1 when called from StoreModifiedJobRows.
				propertyValuesSelectCmd.Parameters["@JobID"].Value		= jobID;
				propertyValuesSelectCmd.Parameters["@PropertyID"].Value	= propertyID;
				propertyValuesSelectCmd.Parameters["@PackageID"].Value	= DBUtilities.ConvertToInt(row["PackageID"]);
				DataTable selectTable = obda.QueryDT(propertyValuesSelectCmd, true);
				if (selectTable.Rows.Count > 0)
				{
					// Update
					SqlCommand currentUpdateCmd = UpdateCmd(tableName);
					currentUpdateCmd.Parameters["@JobID"].Value			= jobID;
					currentUpdateCmd.Parameters["@PropertyID"].Value	= propertyID;
					currentUpdateCmd.Parameters["@PackageID"].Value		= DBUtilities.ConvertToInt(row["PackageID"]);
					currentUpdateCmd.Parameters["@Label"].Value			= DBUtilities.ConvertToString(row["VersionLabel"]);
					currentUpdateCmd.Parameters["@TimeStamp"].Value		= DBUtilities.ConvertToDateTimeSQL(row["TimeStamp"]);
					currentUpdateCmd.Parameters["@OrderID"].Value		= orderID;
					currentUpdateCmd.Parameters["@myValue"].Value		= row["Value"];
					// The id of the first matching row selects the row that the update command
					// rewrites.
					currentUpdateCmd.Parameters["@id"].Value			= selectTable.Rows[0]["id"];
					returnID = obda.ExecuteNonQuery(currentUpdateCmd);
				}
				else
				{
					// Insert
					SqlCommand currentInsertCmd = InsertCmd(tableName);
					if (currentInsertCmd != null)
					{
						currentInsertCmd.Parameters["@JobID"].Value	= jobID;
						currentInsertCmd.Parameters["@PropertyID"].Value	= propertyID;
						currentInsertCmd.Parameters["@PackageID"].Value		= DBUtilities.ConvertToInt(row["PackageID"]);
						currentInsertCmd.Parameters["@Label"].Value			= DBUtilities.ConvertToString(row["VersionLabel"]);
						currentInsertCmd.Parameters["@TimeStamp"].Value		= DBUtilities.ConvertToDateTimeSQL(row["TimeStamp"]);
						currentInsertCmd.Parameters["@OrderID"].Value		= orderID;
						currentInsertCmd.Parameters["@myValue"].Value		= row["Value"];
						returnID = obda.ExecuteNonQuery(currentInsertCmd);
					}
				}
			}
			return returnID;
		}

		/// <summary>
		/// Pushes every row of every table in ds into the blob. jobID is checked first: a
		/// non-negative jobID sends each value to SetJobValue with Category.NotSet and the editor
		/// name noeditor, otherwise a non-negative orderID sends it to SetOrderValue, and with both
		/// negative nothing is set. A row whose PackageID is 0 or more and whose package is found
		/// is stored with the IPackage the blob returns for that group, name, version label and
		/// time; otherwise the value is stored without a package.
		/// </summary>
		private void StoreDataInBlob(DataSet ds, DataView propertyNamesView, IDataInspectable blob, int jobID, int orderID)
		{

			foreach (DataTable dt in ds.Tables)
			{
				foreach (DataRow row in dt.Rows)
				{
					int packageID = (int)row["PackageID"];
					if (packageID >= 0)
					{
						DataTable packageTable = this.GetPackageInfo(packageID);
						if (packageTable != null)
						{
							if (packageTable.Rows.Count > 0)
							{
								string packageGroupName		= DBUtilities.ConvertToString(packageTable.Rows[0]["PackageGroupName"]);
								string packageName			= DBUtilities.ConvertToString(packageTable.Rows[0]["PackageName"]);
								string versionLabel			= DBUtilities.ConvertToString(packageTable.Rows[0]["VersionLabel"]);
								DateTime time				= DBUtilities.ConvertToDateTime(packageTable.Rows[0]["Time"]);
								MELTAZA.ELNOREN.Data.IPackage package			= blob.GetPackage(packageGroupName, packageName, versionLabel, time);
								// A PropertyID missing from the view yields an empty property
								// name, which is still passed to the blob.
								string propertyName		= GetPropertyName(row["PropertyID"], propertyNamesView);
								if (jobID >= 0)
								{
									blob.SetJobValue(propertyName, row["myValue"], Category.NotSet, "noeditor", package);
								}
								else if (orderID >= 0)
								{
									blob.SetOrderValue(propertyName, orderID, row["myValue"], package);
								}
							}
							else 
							{
								string propertyName		= GetPropertyName(row["PropertyID"], propertyNamesView);
								if (jobID >= 0)
								{
									blob.SetJobValue(propertyName, row["myValue"], Category.NotSet, "noeditor");
								}
								else if (orderID >= 0)
								{
									blob.SetOrderValue(propertyName, orderID, row["myValue"]);
								}
							}
						}
						else
						{
							string propertyName		= GetPropertyName(row["PropertyID"], propertyNamesView);
							if (jobID >= 0)
							{
								blob.SetJobValue(propertyName, row["myValue"], Category.NotSet, "noeditor");
							}
							else if (orderID >= 0)
							{
								blob.SetOrderValue(propertyName, orderID, row["myValue"]);
							}
						}
					}
					else
					{
						string propertyName		= GetPropertyName(row["PropertyID"], propertyNamesView);
						if (jobID >= 0)
						{
							blob.SetJobValue(propertyName, row["myValue"], Category.NotSet, "noeditor");
						}
						else if (orderID >= 0)
						{
							blob.SetOrderValue(propertyName, orderID, row["myValue"]);
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns the job's Orders rows with the highest OrderID first; FindJobData loads the
		/// order values in that sequence.
		/// </summary>
		private DataTable GetAllOrders(int jobID)
		{
			SqlCommand	cmd		= new SqlCommand();
			DataTable	retTable= null;

			cmd.CommandType		= CommandType.Text;
			cmd.CommandText		= "SELECT * FROM Orders WHERE JobID=@JobID ORDER BY OrderID DESC";

			cmd.Parameters.AddWithValue("@JobID", jobID);

			retTable			= obda.QueryDT(cmd, true);

			return retTable;
		}

		/// <summary>
		/// Collects job-level rows, those with OrderID -1, from every value table into one DataSet.
		/// The command and its two parameters are built once and only the table name in CommandText
		/// changes per table. Only non-empty results are added, each under its value-table name; if
		/// two DataTypes rows shared a TableName and both returned rows, Tables.Add would throw a
		/// DuplicateNameException.
		/// </summary>
		private DataSet GetJobData(int jobID, DataTable dataTypesTable)
		{
			DataSet retSet		= new DataSet("Blob");
			retSet.Locale		= CultureInfo.InvariantCulture;
			string tableName;
			SqlCommand cmd		= new SqlCommand();
			cmd.CommandType		= CommandType.Text;
			SqlParameter jobParm= new SqlParameter("@JobID", jobID);
			SqlParameter orderParm = new SqlParameter("@OrderID", -1);
			cmd.Parameters.Add(jobParm);
			cmd.Parameters.Add(orderParm);

			foreach (DataRow row in dataTypesTable.Rows)
			{
				tableName					= (string)row["TableName"];

				cmd.CommandText = "SELECT * FROM " + tableName + " WHERE JobID=@JobID AND OrderID=@OrderID";
					
				DataTable dt = obda.QueryDT(cmd, true);
				if (dt != null)
				{
					dt.TableName = tableName;
					if (dt.Rows.Count > 0)
					{
						retSet.Tables.Add(dt);                            
					}
				}
			}
			return retSet;
		}

		/// <summary>
		/// Same collection for a single order, matching OrderID and JobID, with a new command from
		/// GetOrderValues for each table.
		/// </summary>
		private DataSet GetOrderData(int jobID, int orderID, DataTable dataTypesTable)
		{
			DataSet retSet		= new DataSet("Blob");
			retSet.Locale		= CultureInfo.InvariantCulture;
			string tableName;

			foreach (DataRow row in dataTypesTable.Rows)
			{
				tableName					= (string)row["TableName"];

				// Select
				SqlCommand cmd = GetOrderValues(tableName, orderID, jobID);
				DataTable dt = obda.QueryDT(cmd, true);
				if (dt != null)
				{
					dt.TableName = tableName;
					if (dt.Rows.Count > 0)
					{
						retSet.Tables.Add(dt);
					}
				}
			}
			return retSet;
		}

		private static SqlCommand GetOrderValues(string tableName, int orderID, int jobID)
		{
			SqlCommand retCmd = new SqlCommand();
			retCmd.CommandType	= CommandType.Text;
			retCmd.CommandText	= "SELECT * FROM " + tableName + " ";
			retCmd.CommandText	+= "WHERE OrderID=@OrderID ";
			retCmd.CommandText	+= "AND JobID=@JobID";
			retCmd.Parameters.AddWithValue("@OrderID", orderID);
			retCmd.Parameters.AddWithValue("@JobID", jobID);
			return retCmd;
		}

		/// <summary>
		/// Reads the whole DataTypes table; callers use its TableName, DataTypeID and DataTypeName
		/// columns to map the blob's DataType string to a value table and a data type id.
		/// </summary>
		private DataTable GetDataTypes()
		{
			DataTable		retTable = null;
			SqlCommand		cmd		= new SqlCommand();
			cmd.CommandType			= CommandType.Text;
			cmd.CommandText			= "select * from DataTypes";
			retTable				= obda.QueryDT(cmd, true);
			retTable.TableName		= "DataTypes";
			return					retTable;
		}

		/// <summary>
		/// Reads the whole PropertyName table, whose PropertyID, PropertyName and DataTypeID
		/// columns tie each name and data type to an id; Init keeps this table so that
		/// GetPropertyID can add rows to it.
		/// </summary>
		private DataTable GetPropertyNames()
		{
			DataTable		retTable = null;
			SqlCommand		cmd		= new SqlCommand();
			cmd.CommandType			= CommandType.Text;
			cmd.CommandText			= "select * from PropertyName";
			retTable				= obda.QueryDT(cmd, true);
			retTable.TableName		= "PropertyName";
			return					retTable;
		}

		/// <summary>
		/// Maps a PropertyID to its name; the view must be sorted by PropertyID and idObj must be a
		/// boxed int. An unknown id gives an empty string.
		/// </summary>
		private static string GetPropertyName(object idObj, DataView propertyNamesView)
		{
			string retPropertyName = string.Empty;
			int index = propertyNamesView.Find((int)idObj);
			if (index >= 0)
			{
				retPropertyName = (string)propertyNamesView[index]["PropertyName"];
			}
			return retPropertyName;
		}

		/// <summary>
		/// Finds the value table and DataTypeID for a DataType string in a view sorted by
		/// DataTypeName. dataTypeID is reset to -1 before the search, so on a miss the caller gets
		/// -1 and an empty table name, the signal the save loops test for.
		/// </summary>
		private static string GetTableToStoreJobData(string dataTypeName, DataView dataTypeView, ref int dataTypeID)
		{
			string retVal = string.Empty;
			dataTypeID = -1;
			int index = dataTypeView.Find(dataTypeName);
			if (index >= 0)
			{
				retVal		= (string)dataTypeView[index]["TableName"];
				dataTypeID	= (int)dataTypeView[index]["DataTypeID"];
			}
			return retVal;
		}

		/// <summary>
		/// Finds the propertyid given a 
		/// property name and a data type id.
		/// 
		/// If no property id has been found a new record is
		/// created (with the passed in name & datatype id),
		/// and the property id of the value inserted into the property
		/// name table is returned.
		/// </summary>
		private int GetPropertyID(string propertyName, int dataTypeID, DataView availablePropertyNames)
		{
			int retVal = -1;
			// A dataTypeID of 0 or less, or an empty name, returns -1 without searching or
			// inserting; propertyName must not be null, since its Length is read.
			if (dataTypeID > 0 && propertyName.Length > 0)
			{
				object[] keys	= {propertyName, dataTypeID};
				// The two-key Find needs the view sorted by PropertyName then DataTypeID, which
				// StoreModifiedJobRows and StoreModifiedOrderRows set; e.g. the keys (Width, 3)
				// match only the row for that name under data type 3.
				int index		= availablePropertyNames.Find(keys);
				if (index >= 0)
				{
					DataRowView row		= availablePropertyNames[index];
					retVal				= DBUtilities.ConvertToID(row["PropertyID"]);
				}
				else
				{
					// Dangerous, as not encapsulated in the OBDataAdapter
					DataTable pnTable	= availablePropertyNames.Table;
					DataRow row			= pnTable.NewRow();
					row["PropertyName"]	= propertyName;
					row["DataTypeID"]	= dataTypeID;
					// The row goes into the view's own table, so the next Find for the same name
					// and type finds it instead of adding a second PropertyName row.
					pnTable.Rows.Add(row);

					try
					{
						// Update the database with this data
						obda.Update(pnTable, false);
						// Column 0 of the new row is read as the new PropertyID. If the update
						// fails, the error is written to the console, the new row is removed
						// from the cached table and the exception is passed on.
						if (row[0] != DBNull.Value)
						{
							retVal = (int)row[0];
						}
					}
					catch (Exception ex)
					{
						Console.WriteLine(ex.Message);
						pnTable.Rows.Remove(row);
						throw;
					}
				}
			}
			return retVal;
		}

		/// <summary>
		/// Lists the value table and PropertyID of each property whose name matches propName with
		/// LIKE, so % and _ in propName act as wildcards. Because it is static it uses the adapter
		/// passed in, not the one set on an instance.
		/// </summary>
		public static DataTable GetAllProperties(string propName, IOBDataAdapter da)
		{
			SqlCommand	cmd					= new SqlCommand();
			string		sqlQuery			= "SELECT DataTypes.TableName, PropertyName.PropertyID ";
			sqlQuery						+= "FROM PropertyName INNER JOIN ";
			sqlQuery						+= "DataTypes ON PropertyName.DataTypeID = DataTypes.DataTypeID ";
			sqlQuery						+= "WHERE (PropertyName.PropertyName LIKE @PropertyName) ";

			cmd.CommandText					= sqlQuery;

			cmd.Parameters.Add("@PropertyName", SqlDbType.Text);
			SqlParameter propertyNameParam				= (SqlParameter) cmd.Parameters["@PropertyName"];
			propertyNameParam.Value			= propName;

			DataTable			retVal					= da.QueryDT(cmd, true);
			return retVal;		
		}
		#endregion

		#region IDisposable implementation
		/// <summary>
		/// Releases the cached views and commands; calls after the first do nothing.
		/// </summary>
		public void Dispose()
		{
			
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Views and commands are released only when disposing is true; either way the object is
		/// then marked as disposed, and that flag makes later calls return at once.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (!this.disposed)
			{
				if(disposing)
				{
					if (this.availableDataTypesView != null)
					{
						availableDataTypesView.Dispose();
						availableDataTypesView = null;
					}
					if (this.availablePropertyNamesView != null)
					{
						availablePropertyNamesView.Dispose();
						availablePropertyNamesView = null;
					}

					DisposeCmd(this.dt_bitInsertCmd);
					DisposeCmd(this.dt_floatInsertCmd);
					DisposeCmd(this.dt_imageInsertCmd);
					DisposeCmd(this.dt_intInsertCmd);
					DisposeCmd(this.dt_nvarChar255InsertCmd);
					DisposeCmd(this.dt_realInsertCmd);
					DisposeCmd(this.dt_textInsertCmd);
					DisposeCmd(this.dt_tinyintInsertCmd);

					DisposeCmd(this.dt_bitUpdateCmd);
					DisposeCmd(this.dt_floatUpdateCmd);
					DisposeCmd(this.dt_imageUpdateCmd);
					DisposeCmd(this.dt_intUpdateCmd);
					DisposeCmd(this.dt_nvarChar255UpdateCmd);
					DisposeCmd(this.dt_realUpdateCmd);
					DisposeCmd(this.dt_textUpdateCmd);
					DisposeCmd(this.dt_tinyintUpdateCmd);

					DisposeCmd(this.dt_bigintUpdateCmd);
					DisposeCmd(this.dt_datetimeUpdateCmd);
					DisposeCmd(this.dt_bigintCmd);
					DisposeCmd(this.dt_datetimeCmd);

					DisposeCmd(this.propertyValuesSelectCmd);
				}
				this.disposed = true;
			}
		}	
		/// <summary>
		/// Disposes one cached command and passes over commands that were never built.
		/// </summary>
		private static void DisposeCmd(SqlCommand cmd)
		{
			if (cmd != null)
			{
				cmd.Dispose();
				cmd = null;
			}
		}
		#endregion
	}
}
