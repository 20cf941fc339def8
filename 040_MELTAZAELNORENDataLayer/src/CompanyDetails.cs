/*
 * Holds one CompanyDetails row in memory and turns it into ADO.NET SqlCommand objects for listing,
 * selecting, inserting, updating, deleting and searching company records. The constructor seeds
 * defaults that the command builders treat as unset: empty strings, a fresh GUID, the current
 * region's country code, and -1 for the integer IDs. Each builder adds a parameter or clause only
 * for the fields that pass its own test, then assembles the SQL text from what it added. Commands
 * come back without a connection, so the caller must attach one and run them. Update and Delete
 * return null while CompanyID is still negative.
 */
using System;
using System.Collections;
using System.Data;
using System.Globalization;

using MELTAZA.ELNOREN.Tools;
using MELTAZA.ELNOREN.Data;
using System.Data.SqlClient;

namespace MELTAZA.ELNOREN.DataLayer
{
	internal class CompanyDetails : ICompanyDetails
	{
		#region Fields
		private byte[] timeStamp;
		/// <summary>
		/// Stays -1 until a caller sets it. Update and Delete return null while it is negative, and
		/// BuildQuery uses it only when the GUID is empty.
		/// </summary>
		private int companyID;
		private string companyName;
		private string countryID;
		private string customerNumber;
		private string businessUnitID;
		private string notes;
		private System.Guid companyGUID;
		/// <summary>
		/// -1 means no address, and every builder adds AddressID only when it is zero or more.
		/// </summary>
		private int addressID;
		private int importID;
		#endregion

		#region Constructor
		/// <summary>
		/// The fields are still null when this runs, so each string test takes the null branch and
		/// sets the field to an empty string. The builders rely on that, because they read Length
		/// without a null check.
		/// </summary>
		internal CompanyDetails()
		{
			if((companyName == null) || (companyName.Length < 0))
			{
				companyName = System.String.Empty;
			}

			#region ISO country
			// Defaults the country to the two-letter code of the machine's current region, so a
			// new object carries a country before one is set. Insert and BuildQuery then use it as
			// a value or a filter.
			countryID = RegionInfo.CurrentRegion.TwoLetterISORegionName;
			// Upper-casing with the invariant culture keeps the result independent of the current
			// culture's casing rules.
			countryID = countryID.ToUpper(CultureInfo.InvariantCulture);
			#endregion

			if((customerNumber == null) || (customerNumber.Length < 0))
			{
				customerNumber = System.String.Empty;
			}
			if((businessUnitID == null) || (businessUnitID.Length < 0))
			{
				businessUnitID = System.String.Empty;
			}
			if((notes == null) || (notes.Length < 0))
			{
				notes = System.String.Empty;
			}

			// Each instance gets a fresh GUID, so BuildQuery takes its GUID branch for any new
			// object unless CompanyGUID is set to Guid.Empty.
			companyGUID = System.Guid.NewGuid();

			// These -1 values are the unset marker that the builders test with >= 0.
			addressID = -1;
			importID = -1;
			companyID = -1;
		}
		#endregion

		#region Readonly/calculated properties
		public string DisplayName
		{
			// return a string that represents the company.
			// if available, the CompanyName is returned along with the customerNumber
			// and BusinessUnitID.
			get
			{
				return BuildDisplayName();
			}
		}
		#endregion

		#region Properties
		public byte[] TimeStamp
		{
			get{ return timeStamp; }
			set{ timeStamp = value; }
		}

		public int CompanyID
		{
			get{ return companyID; }
			set{ companyID = value; }
		}

		public string CompanyName
		{
			get{ return companyName;}
			// A longer value is cut to 255 characters instead of being rejected. A null value
			// throws at the Length read in CheckStringLength.
			set{ companyName = CheckStringLength("CompanyName", value, 255);}
		}

		public string CountryID
		{
			get{ return countryID; }
			// The limit of 3 matches the NVarChar size used for @CountryID.
			set{ countryID = CheckStringLength("CountryID", value, 3); }
		}

		public string CustomerNumber
		{
			get{ return customerNumber;}
			set{ customerNumber = CheckStringLength("CustomerNumber", value, 10);}
		}

		public string BusinessUnitID
		{
			get{ return businessUnitID;}
			set{ businessUnitID = CheckStringLength("BusinessUnitID", value, 20);}
		}

		public string Notes
		{
			get{ return notes;}
			set{ notes = CheckStringLength("Notes", value, 500);}
		}

		public System.Guid CompanyGUID
		{
			get{ return companyGUID;}
			set{ companyGUID = value;}
		}

		public int AddressID
		{
			get{ return addressID;}
			set{ addressID = value;}
		}

		public int ImportID
		{
			get{ return importID;}
			set{ importID = value;}
		}
		#endregion

		#region Factory methods to produce commands
		/// <summary>
		/// Returns a command with no parameters and no connection that lists every company ordered
		/// by name.
		/// </summary>
		public static SqlCommand AllCompaniesCommand()
		{
			// create an empty select command.
			SqlCommand sqlCmd = new SqlCommand();
			sqlCmd.CommandText = "select * from CompanyDetails order by CompanyName";
			sqlCmd.CommandType = CommandType.Text;
			return sqlCmd;
		}

		#endregion

		// overridden methods
		#region public methods
		public override string ToString()
		{
			// object.ToString gives the type name, which is kept only when the company name is
			// empty.
			string asTxt = base.ToString();
			if(this.CompanyName.Length > 0)
			{
				asTxt = this.CompanyName;
			}
			return asTxt;
		}
		#endregion

		// Functions that build commands to update the database table
		#region Insert
		public SqlCommand InsertCompanyCmd()
		{
			// INSERT INTO Table (column-list) VALUES (data_values)
			// the column list must relate to the data to be inserted in order.
			string tableName = "INSERT INTO CompanyDetails";
			SqlCommand sCmd = new SqlCommand();
			sCmd.CommandType = CommandType.Text;
			SqlParameter p;

			// This test holds for any length, so CompanyName is always inserted, as an empty
			// string when no name was set. The other strings go in only when they are non-empty.
			if(companyName.Length >= 0)
			{
				p = new SqlParameter("@CompanyName", SqlDbType.NVarChar, 255);
				p.Value = companyName;
				sCmd.Parameters.Add(p);
			}
			if(countryID.Length > 0)
			{
				p = new SqlParameter("@CountryID", SqlDbType.NVarChar, 3);
				p.Value = countryID;
				sCmd.Parameters.Add(p);
			}
			if(customerNumber.Length > 0)
			{
				p = new SqlParameter("@CustomerNumber", SqlDbType.NVarChar, 10);
				p.Value = customerNumber;
				sCmd.Parameters.Add(p);
			}
			if(businessUnitID.Length > 0)
			{
				p = new SqlParameter("@BusinessUnitID", SqlDbType.NVarChar, 20);
				p.Value = businessUnitID;
				sCmd.Parameters.Add(p);
			}
			if(notes.Length > 0)
			{
				p = new SqlParameter("@Notes", SqlDbType.NVarChar, 500);
				p.Value = notes;
				sCmd.Parameters.Add(p);
			}
			// The GUID is added in every case, including Guid.Empty.
			p = new SqlParameter("@CompanyGUID", SqlDbType.UniqueIdentifier);
			p.Value = companyGUID;
			sCmd.Parameters.Add(p);

			// CompanyID, ImportID and TimeStamp are never part of the insert.
			if(addressID >= 0)
			{
				p = new SqlParameter("@AddressID", SqlDbType.Int);
				p.Value = addressID;
				sCmd.Parameters.Add(p);
			}

			// iterate through the added parameters to build the command
			string sqlFieldNames = string.Empty;
			string sqlValues = string.Empty;
			int i = 0;
			// Column names are the parameter names with '@' stripped, so each parameter name must
			// equal its column name, and the order of the Add calls sets the column order.
			// Example: name 'Acme', country 'DE', other strings empty and address -1 give INSERT
			// INTO CompanyDetails (CompanyName, CountryID, CompanyGUID) VALUES (@CompanyName,
			// @CountryID, @CompanyGUID).
			foreach(SqlParameter p1 in sCmd.Parameters)
			{
				if(i == 0)
				{
					sqlValues += p1.ParameterName;
					sqlFieldNames += p1.ParameterName.Replace("@", System.String.Empty);
					i++;
				}
				else
				{
					sqlValues += ", " + p1.ParameterName;
					sqlFieldNames += ", " + p1.ParameterName.Replace("@", System.String.Empty);
				}
			}

			// create the command
			sCmd.CommandText = tableName + " (" + sqlFieldNames + ") VALUES (" + sqlValues + ")";

			return sCmd;
		}
		#endregion

		#region Update
		public SqlCommand UpdateCompanyCmd()
		{
			// This stays null when CompanyID is negative, so callers must check for null before
			// executing.
			SqlCommand sCmd = null;
			// the primary key, CompanyId, does not qualify for an update
			// but all other fields do, so first query the dataset to
			// see which fields have changes and then issue a command
			// to update the specified fields in the matching
			// record.
			if(companyID >= 0)
			{
				// Each column whose test passes is written back, whether or not it changed.
				// CompanyName, CustomerNumber and Notes are always set because their tests hold
				// for any length. CountryID and BusinessUnitID are set only when non-empty,
				// CompanyGUID when it is not empty, and AddressID when it is zero or more.
				ArrayList updateCols = new ArrayList();
				string updateString = String.Empty;
				string whereString = String.Empty;
				sCmd = new SqlCommand();
				sCmd.CommandType = CommandType.Text;
				SqlParameter p = null;

				// The record to be updated is specified by the value of the
				// CompanyID field
				whereString = " WHERE CompanyID=@CompanyID";
				// @CompanyID appears only in the WHERE clause and never in SET, so the key itself
				// is not changed.
				p = new SqlParameter("@CompanyID", SqlDbType.Int);
				p.Value = this.CompanyID;
				sCmd.Parameters.Add(p);
					
				if(companyName.Length >= 0)
				{
					updateCols.Add("CompanyName=@CompanyName");
					p = new SqlParameter("@CompanyName", SqlDbType.NVarChar, 255);
					p.Value = companyName;
					sCmd.Parameters.Add(p);
				}
					
				if(countryID.Length > 0)
				{
					updateCols.Add("CountryID=@CountryID");
					p = new SqlParameter("@CountryID", SqlDbType.NVarChar, 3);
					p.Value = countryID;
					sCmd.Parameters.Add(p);
				}

				if(customerNumber.Length >= 0)
				{
					updateCols.Add("CustomerNumber=@CustomerNumber");
					p = new SqlParameter("@CustomerNumber", SqlDbType.NVarChar, 10);
					p.Value = customerNumber;
					sCmd.Parameters.Add(p);
				}

				if(businessUnitID.Length > 0)
				{
					updateCols.Add("BusinessUnitID=@BusinessUnitID");
					p = new SqlParameter("@BusinessUnitID", SqlDbType.NVarChar, 20);
					p.Value = businessUnitID;
					sCmd.Parameters.Add(p);
				}

				if(notes.Length >= 0)
				{
					updateCols.Add("Notes=@Notes");
					p = new SqlParameter("@Notes", SqlDbType.NVarChar, 500);
					p.Value = notes;
					sCmd.Parameters.Add(p);
				}

				if(companyGUID != System.Guid.Empty)
				{
					updateCols.Add("CompanyGUID=@CompanyGUID");
					p = new SqlParameter("@CompanyGUID", SqlDbType.UniqueIdentifier);
					p.Value = companyGUID;
					sCmd.Parameters.Add(p);
				}

				if(addressID >= 0)
				{
					updateCols.Add("AddressID=@AddressID");
					p = new SqlParameter("@AddressID", SqlDbType.Int);
					p.Value = addressID;
					sCmd.Parameters.Add(p);
				}

				// Build the updateString to contain the update column parameters fromm above.
				if(updateCols.Count > 0)
				{
					// CompanyName is always in the list, so this branch always runs and the text
					// is never left empty. Example: CompanyID 7, name 'Acme', country 'DE', other
					// strings empty and address -1 give UPDATE CompanyDetails SET
					// CompanyName=@CompanyName, CountryID=@CountryID,
					// CustomerNumber=@CustomerNumber, Notes=@Notes, CompanyGUID=@CompanyGUID WHERE
					// CompanyID=@CompanyID.
					updateString = "UPDATE CompanyDetails SET ";
					for(int t = 0; t < updateCols.Count; t++)
					{
						if(t == 0)
						{
							updateString += updateCols[t].ToString();
						}
						else
						{
							updateString += ", " + updateCols[t].ToString();
						}
					}
					updateString += whereString;
				}

				sCmd.CommandText = updateString;
			}
			return sCmd;
		}
		#endregion

		#region Select by key
		/// <summary>
		/// The key's runtime type picks the lookup column: a boxed int matches CompanyID and a Guid
		/// matches CompanyGUID. Any other type, including null, returns null.
		/// </summary>
		public static SqlCommand SelectCompanyCmd(object key)
		{
			SqlCommand theComp = null;
			if(key is int)
			{
				int key_ = (int)key;
				string commandText = "SELECT * FROM CompanyDetails WHERE CompanyID=@CompanyID";
				theComp = new SqlCommand();
				theComp.CommandText = commandText;
				theComp.CommandType = CommandType.Text;
				SqlParameter p = theComp.Parameters.Add("@CompanyID", SqlDbType.Int);
				p.Value = key_;
			}
			else if(key is System.Guid)
			{
				System.Guid key_ = (System.Guid)key;
				string commandText = "SELECT * FROM CompanyDetails WHERE CompanyGUID=@CompanyGUID";
				theComp = new SqlCommand();
				theComp.CommandText = commandText;
				theComp.CommandType = CommandType.Text;
				SqlParameter p = theComp.Parameters.Add("@CompanyGUID", SqlDbType.UniqueIdentifier);
				p.Value = key_;
			}
			return theComp;
		}
		#endregion

		#region Delete
		public SqlCommand DeleteCompanyCmd()
		{
			SqlCommand cmd = null;
			// Without a stored key there is nothing to match, so null is returned.
			if(this.CompanyID >= 0)
			{
				cmd = new SqlCommand();
				cmd.CommandType = CommandType.Text;
				// note that the natural key (Company ID) column
				// needs to be referred to with @ prefixed.
				cmd.CommandText = "DELETE FROM CompanyDetails WHERE CompanyID=@CompanyID";
				// AddWithValue infers the parameter type from the int value.
				cmd.Parameters.AddWithValue("@CompanyID", this.CompanyID);
			}
			return cmd;
		}
		#endregion

		#region Build Query
		/// <summary>
		/// Builds a search on the most specific known key. It uses the GUID if that is not empty,
		/// else CompanyID if it is set, else name plus customer number when both are non-empty.
		/// Failing those, it joins every set field among AddressID, BusinessUnitID, CountryID and
		/// Notes with AND. Only one branch's columns are used, so a GUID match ignores all other
		/// fields.
		/// </summary>
		public SqlCommand BuildQuery()
		{
			ArrayList queryCols = new ArrayList();

			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.Text;
			SqlParameter p = null;

			// In the absence of a validated databaseKey then I have to query
			// on one or more fields to determine if ONE exact match exists
			// and pick up the databaseKey
			// If the GUID is NOT empty then USE it in the query...
			if(companyGUID != System.Guid.Empty)
			{
				queryCols.Add("CompanyGUID=@CompanyGUID");
				p = new SqlParameter("@CompanyGUID", SqlDbType.UniqueIdentifier);
				p.Value = companyGUID;
				cmd.Parameters.Add(p);
			}
			else if(companyID >= 0)
			{
				queryCols.Add("CompanyID=@CompanyID");
				p = new SqlParameter("@CompanyID", SqlDbType.Int);
				p.Value = companyID;
				cmd.Parameters.Add(p);
			}
			// Otherwise build a query from what we know
			else if((companyName.Length > 0) && (customerNumber.Length > 0))
			{
				queryCols.Add("CompanyName=@CompanyName");
				cmd.Parameters.AddWithValue("@CompanyName", companyName);
				queryCols.Add("CustomerNumber=@CustomerNumber");
				cmd.Parameters.AddWithValue("@CustomerNumber", customerNumber);
			}
			else
			{
				// In this fallback the country is non-empty unless it was cleared, because the
				// constructor fills it from the current region, so the search is usually narrowed
				// to that country.
				if(addressID >= 0)
				{
					queryCols.Add("AddressID=@AddressID");
					p = new SqlParameter("@AddressID", SqlDbType.Int);
					p.Value = addressID;
					cmd.Parameters.Add(p);
				}

				if(businessUnitID.Length > 0)
				{
					queryCols.Add("BusinessUnitID=@BusinessUnitID");
					p = new SqlParameter("@BusinessUnitID", SqlDbType.NVarChar, 20);
					p.Value = businessUnitID;
					cmd.Parameters.Add(p);
				}

				if(countryID.Length > 0)
				{
					queryCols.Add("CountryID=@CountryID");
					p = new SqlParameter("@CountryID", SqlDbType.NVarChar, 3);
					p.Value = countryID;
					cmd.Parameters.Add(p);
				}

				if(notes.Length > 0)
				{
					queryCols.Add("Notes=@Notes");
					p = new SqlParameter("@Notes", SqlDbType.NVarChar, 500);
					p.Value = notes;
					cmd.Parameters.Add(p);
				}
			}


			// With no criteria the command lists every company, and the result is always ordered
			// by name. Example: empty GUID, ID -1, name 'Acme', empty customer number, address 3
			// and country 'DE' give SELECT * FROM CompanyDetails WHERE AddressID=@AddressID AND
			// CountryID=@CountryID ORDER BY CompanyName.
			System.Text.StringBuilder selectString = new System.Text.StringBuilder("SELECT * FROM CompanyDetails");
			if(queryCols.Count > 0)
			{
				selectString = new System.Text.StringBuilder("SELECT * FROM CompanyDetails WHERE ");

				for(int t = 0; t < queryCols.Count; t++)
				{
					if(t == 0)
					{
						selectString.Append(queryCols[t].ToString());
					}
					else
					{
						selectString.Append(" AND " + queryCols[t].ToString());
					}
				}
			}
			cmd.CommandText = selectString.ToString() + " ORDER BY CompanyName";

			return cmd;
		}
		#endregion

		// helper methods
		static string CheckStringLength(string fieldName, string checkString, int maxLength)
		{
			// A value over the limit keeps only its first maxLength characters. For example, 12
			// characters with a limit of 10 keep the first 10.
			if(checkString.Length > maxLength)
			{
				return checkString.Substring(0, maxLength);
			}
			return checkString;
		}
		#region Private methods
		/// <summary>
		/// Joins the non-empty values among name, business unit and customer number with ', ' in
		/// that order. For example, 'Acme', '' and '12345' give 'Acme, 12345'. When all three are
		/// empty it returns '?', so a display never shows a blank.
		/// </summary>
		private string BuildDisplayName()
		{
			string s = string.Empty;
			if(this.companyName.Length > 0)
			{
				s = companyName;
			}
			else
			{
				s = string.Empty;
			}
			if(this.businessUnitID.Length > 0)
			{
				if(s.Length > 0)
				{
					s = s + ", " + businessUnitID;
				}
				else
				{
					s += businessUnitID;
				}
			}
			if(this.customerNumber.Length > 0)
			{
				if(s.Length > 0)
				{
					s = s + ", " + customerNumber;
				}
				else
				{
					s += customerNumber;
				}
			}

			// default
			if(s.Length == 0)
			{
				s = "?";
			}
			return s;
		}
		#endregion
	}
}
