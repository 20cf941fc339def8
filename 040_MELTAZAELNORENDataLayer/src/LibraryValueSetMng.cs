/*
 * Builds SqlCommands for library value sets; it never runs them itself. LibraryValueSets holds
 * named, typed sets. LibraryValues holds each set's entries, and each entry links a key, a data
 * table name, a ValueID and a PackageID to a set. SelectLibraryValueDataCmd and
 * DeleteLibraryValueDataCmd read the table from an entry's DataTable column and its row from
 * id=ValueId. Table names cannot be passed as parameters, so they are bracket-quoted into the SQL
 * text; every other value is passed as a parameter.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using MELTAZA.ELNOREN.Data;

namespace MELTAZA.ELNOREN.DataLayer
{
	internal class LibraryValueSetMng
	{
        #region Public Functions

        /// <summary>
        /// Private constructor: the class is used only through its static members.
        /// </summary>
        private LibraryValueSetMng()
        {
        }

		/// <summary>
		/// Wraps the name in brackets and doubles any ']', so "Val]ues" becomes "[Val]]ues]". Null
		/// is returned as null, which string concatenation then inserts as empty text.
		/// </summary>
		private static string QuoteTableName(string tableName)
		{
			if (tableName == null)
			{
				return tableName;
			}
			return "[" + tableName.Replace("]", "]]") + "]";
		}

		public static SqlCommand AddValueSetCmd(ILibraryValueSet valueSet)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.Text;
			cmd.CommandText = "Insert into LibraryValueSets (ValueSetType, ValueSetName) values (@ValueSetType, @ValueSetName)";
			cmd.Parameters.AddWithValue("@ValueSetType", valueSet.LibraryValueSetType);
			cmd.Parameters.AddWithValue("@ValueSetName", valueSet.LibraryValueSetName);
			return cmd;
		}

		/// <summary>
		/// Deletes only the LibraryValues entry named by the row's LibraryValuesID;
		/// DeleteLibraryValueDataCmd removes the data row it points to.
		/// </summary>
		public static SqlCommand DeleteLibraryValueCmd(DataRow row)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.Text;
			
            string tableName = row["DataTable"].ToString();

			cmd.CommandText = "DELETE FROM LibraryValues WHERE LibraryValuesID=@LibraryValuesID";
		    cmd.Parameters.AddWithValue("@LibraryValuesID", row["LibraryValuesID"]);
			return cmd;
		}

		/// <summary>
		/// Expects a LibraryValues row: DataTable names the table and ValueId is matched against
		/// that table's id column.
		/// </summary>
		public static SqlCommand DeleteLibraryValueDataCmd(DataRow row)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.Text;
			
			string tableName = row["DataTable"].ToString();

			cmd.CommandText = "DELETE FROM " + QuoteTableName(tableName) + " WHERE id=@ValueId";
            cmd.Parameters.AddWithValue("@ValueId", row["ValueId"]);
            return cmd;
		}

		public static SqlCommand DeleteValueSetCmd(int valueSetID)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.Text;
			cmd.CommandText = "DELETE FROM LibraryValueSets WHERE ValueSetID=@ValueSetID";
			cmd.Parameters.AddWithValue("@ValueSetID", valueSetID);
			return cmd;
		}

		/// <summary>
		/// Matches key, table and set together, so the same key under a different table or set is a
		/// separate entry.
		/// </summary>
		public static SqlCommand GetValueIDCmd(ILibraryValue value, string tableName, int valueSetId)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.Text;
			cmd.CommandText = "SELECT ValueID FROM LibraryValues WHERE (ValueKey=@ValueKey AND DataTable=@DataTable AND ValueSetID=@ValueSetID)";
			cmd.Parameters.AddWithValue("@ValueKey", value.Key);
		    cmd.Parameters.AddWithValue("@DataTable", tableName);
		    cmd.Parameters.AddWithValue("@ValueSetID", valueSetId);
			return cmd;
		}

		public static SqlCommand GetValueSetIDCmd(ILibraryValueSet valueSet)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.Text;
			cmd.CommandText = "Select ValueSetID from LibraryValueSets where ValueSetType=@ValueSetType And ValueSetName=@ValueSetName";
			cmd.Parameters.AddWithValue("@ValueSetType", valueSet.LibraryValueSetType);
			cmd.Parameters.AddWithValue("@ValueSetName", valueSet.LibraryValueSetName);
			return cmd;
		}

		public static SqlCommand IdentityValueCmd(string tableName)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.Text;
			// Gets the id of the row just added on this connection. Run it on the same connection
			// as the insert.
			cmd.CommandText = "select max(id) from " + QuoteTableName(tableName) + " where id = @@IDENTITY";
			return cmd;
		}

		public static SqlCommand InsertValueCmd(string tableName, ILibraryValue libVal)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.Text;
			// Data tables are expected to store the value in a column named myValue.
			cmd.CommandText = "Insert into " + QuoteTableName(tableName) + " (myValue) values (@myValue)";
			cmd.Parameters.AddWithValue("@myValue", libVal.Value);
			return cmd;
		}

		/// <summary>
		/// Takes the key from the entry at valueIndex in AllLibraryValues, while the value id, set
		/// id, package and table name are supplied by the caller.
		/// </summary>
		public static SqlCommand InsertValueSetCmd(ILibraryValueSet valueSet, int valueIndex, int valueSetId, 
			int packageID, int valueID, string dataTableName)
		{
			ILibraryValue tmpValue = valueSet.AllLibraryValues[valueIndex];
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.Text;
			cmd.CommandText = "Insert into LibraryValues (ValueID, ValueKey, DataTable, ValueSetID, PackageID) values (@ValueID, @ValueKey, @DataTable, @ValueSetID, @PackageID)";
			cmd.Parameters.AddWithValue("@ValueID", valueID);
			cmd.Parameters.AddWithValue("@ValueKey", tmpValue.Key);
			cmd.Parameters.AddWithValue("@DataTable", dataTableName);
			cmd.Parameters.AddWithValue("@ValueSetID", valueSetId);
			cmd.Parameters.AddWithValue("@PackageID", packageID);
            return cmd;
		}

		/// <summary>
		/// Same query as the int overload below, with the set id read from the row's ValueSetID
		/// column.
		/// </summary>
		public static SqlCommand SelectAllValuesOfSetCmd(DataRow row)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.Text;
			cmd.CommandText = "SELECT * FROM LibraryValues WHERE ValueSetID=@ValueSetID";
		    cmd.Parameters.AddWithValue("@ValueSetID", row["ValueSetID"]);
			return cmd;
		}

		public static SqlCommand SelectAllValuesOfSetCmd(int valueSetID)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.Text;
			cmd.CommandText = "SELECT * FROM LibraryValues WHERE ValueSetID=@ValueSetID";
			cmd.Parameters.AddWithValue("@ValueSetID", valueSetID);
			return cmd;
		}

		public static SqlCommand SelectLibraryValueDataCmd(DataRow row)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.Text;
			
			string tableName = row["DataTable"].ToString();

			cmd.CommandText = "SELECT * FROM " + QuoteTableName(tableName) + " WHERE id=@ValueId";
			cmd.Parameters.AddWithValue("@ValueId", row["ValueId"]);
        
			return cmd;
		}

        public static SqlCommand SelectPackageCmd(int packageID)
        {
            SqlCommand cmd = new SqlCommand();

            cmd.CommandType = CommandType.Text;
            // Returns the package name together with the name of its package group.
            cmd.CommandText = "SELECT PackageGroup.PackageGroupName, Package.PackageName FROM Package INNER JOIN PackageGroup ON Package.PackageGroupID = PackageGroup.PackageGroupID WHERE (Package.PackageID=@PackageID)";
            cmd.Parameters.AddWithValue("@PackageID", packageID);
            return cmd;
        }

		/// <summary>
		/// Filters by type only, so it returns every set of that type; the overload below also
		/// matches the set name.
		/// </summary>
		public static SqlCommand SelectValueSetCmd(string libraryValueSetType)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.Text;
			cmd.CommandText = "SELECT * FROM LibraryValueSets WHERE ValueSetType=@ValueSetType";
		    cmd.Parameters.AddWithValue("@ValueSetType", libraryValueSetType);
			return cmd;
		}

		public static SqlCommand SelectValueSetCmd(ILibraryValueSet valueSet)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.Text;
			cmd.CommandText = "SELECT * FROM LibraryValueSets WHERE ValueSetType=@ValueSetType AND ValueSetName=@ValueSetName";
			cmd.Parameters.AddWithValue("@ValueSetType", valueSet.LibraryValueSetType);
			cmd.Parameters.AddWithValue("@ValueSetName", valueSet.LibraryValueSetName);
			return cmd;
		}

        #endregion
    }
}
