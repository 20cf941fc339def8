/*
 * Holds one row of the AddressDetails table in memory and builds the SqlCommand objects that read
 * and write it. The property setters trim and truncate text, compare values case-insensitively
 * through the base class helper StrEq, and raise the changed flag only when a value really
 * differs, so Changed tells whether the object has unsaved edits. The Build methods turn the
 * current field values into parameterised commands: insert and update write the same fifteen
 * columns, BuildSelectCmd filters by GUID or by whichever fields are filled, and BuildSQLQuery
 * picks a join for each address type to list addresses with their owner's name. Every command is
 * returned without a connection, so the caller must attach one and run it.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using System.Text;
using MELTAZA.ELNOREN.Data;
using MELTAZA.ELNOREN.Tools;

namespace MELTAZA.ELNOREN.DataLayer
{
	/// <summary>
	/// Address details of the typical DataLayer Details class.  The Details class maps 
	/// closely to their Class-defined Database Tables.
	/// </summary>
	[ Serializable ]
	class AddressDetails : Details, IAddressDetails
	{
		/// <summary>
		/// Holds the row's ts column; BuildGetIdentityCmd selects it, but nothing in this class
		/// assigns it except the TimeStamp setter.
		/// </summary>
		private byte[] timeStamp;
		#region Private global variables

		private string		address;
		private string		email;
		private string		city;
		private string		stateCounty;
		private string		country;
		private string		fax;
		private string		phone;
		private string		postCode;
		private string		mobile;
		private string		contactName;
		/// <summary>
		/// Dirty flag raised by the setters when a value differs; it is never cleared here except
		/// through the Changed setter, so whoever saves the row must reset it.
		/// </summary>
		private bool		changed;
		/// <summary>
		/// Starts at -1; BuildUpdateCmd uses it as the only key in its WHERE clause.
		/// </summary>
		private int			addressID;
		private int			importID;
		/// <summary>
		/// Starts at -1, and -1 means no company: SelectAddressContact and BuildSelectCmd add a
		/// CompanyID filter only when the value is 0 or more.
		/// </summary>
		private int			companyID;

		/// <summary>
		/// Stored as the enum but exposed as an int through AddressType; it picks the query in
		/// BuildSQLQuery and is sent as an int parameter by every command.
		/// </summary>
		private AddressTypeEnum	addressType;
		private Guid		addressGuid;
		/// <summary>
		/// Written to the ImportGUID column by insert and update; no member here assigns it outside
		/// the constructor.
		/// </summary>
		private Guid		importGUID;

		#endregion Private global variables

	 
		#region Member-access variables

		/// <summary>
		/// Returns the contact name, address, city, state/county, post code and
		/// country, joined by commas and skipping empty parts.
		/// </summary>
		public string DisplayName
		{
			// Builds the text through AppendString, so empty parts are skipped with no doubled
			// commas. For example, an empty contact name, address "1 High St" and city "Leeds",
			// with the rest empty, give "1 High St, Leeds". Email, phone, fax and mobile are never
			// included.
			get
			{
				string displayName = string.Empty;
				displayName = AppendString( displayName, contactName );
				displayName = AppendString( displayName, address );
				displayName = AppendString( displayName, city );
				displayName = AppendString( displayName, stateCounty );
				displayName = AppendString( displayName, postCode );
				displayName = AppendString( displayName, country );
				return displayName;
			}
		}
		
		/// <summary>
		/// Plain pass-through; unlike the other setters it does not raise the changed flag.
		/// </summary>
		public byte[] TimeStamp
		{
			get { return timeStamp; }
			set { timeStamp=value; }
		}
		public string ContactName
		{
			get { return contactName; }
			set
			{
				// The comparison ignores case and is made against the untrimmed value. So setting
				// "leeds" when the city is "Leeds" leaves the stored text and the flag alone,
				// while setting " Leeds " stores "Leeds" and still marks the object changed.
				if( !StrEq( contactName, value) )
				{
					// Trim runs before the limit, so only the trimmed text is cut to 255
					// characters. A null value gets past StrEq because null never equals a string,
					// then Trim throws.
					contactName = CheckStringLength( value.Trim(), 255 );
					changed = true;
				}
			}
		}
		public string Address
		{
			get { return address; }
			set
			{
				if( !StrEq(address, value) )
				{
					changed = true;
					address = CheckStringLength( value.Trim(), 155);
				}
			}
		}
		public string Email
		{
			get { return email; }
			set
			{
				if( !StrEq(email, value) )
				{
					changed = true;
					// The 60-character limit matches the @Email size that BuildSelectCmd declares;
					// the other setters match their parameter sizes the same way.
					email = CheckStringLength(value.Trim(), 60);
				}
			}
		}
		public string City
		{
			get { return city; }
			set
			{
				if( !StrEq(city, value) )
				{
					changed = true;
					city = CheckStringLength(value.Trim(),50);
				}
			}
		}
		public string StateCounty
		{
			get { return stateCounty; }
			set
			{
				if( !StrEq(stateCounty, value) )
				{
					changed = true;
					stateCounty = CheckStringLength(value.Trim(), 50);
				}
			}
		}
		public string Country
		{
			get { return country; }
			set
			{
				if( !StrEq(country, value) )
				{
					changed = true;
					country = CheckStringLength(value.Trim(),50);
				}
			}
		}
		public string Fax
		{
			get { return fax; }
			set
			{
				if( !StrEq(fax, value) )
				{
					changed = true;
					fax = CheckStringLength( value.Trim(), 50 );
				}
			}
		}
		public string Phone
		{
			get { return phone; }
			set
			{
				if( !StrEq(phone, value) )
				{
					changed = true;
					phone = CheckStringLength( value.Trim(), 50 );
					// ValidatePhone runs after the field is stored and the flag is raised, so it
					// sees the trimmed, truncated number, and the object is already updated
					// whatever it does.
					DBUtilities.ValidatePhone( phone );
				}
			}
		}
		public string PostCode
		{
			get { return postCode; }
			set
			{
				if( !StrEq(postCode, value) )
				{
					changed = true;
					// Post codes are cut to 15 characters, so a 20-character value keeps only its
					// first 15.
					postCode = CheckStringLength( value.Trim(), 15 );
				}
			}
		}
		public string Mobile
		{
			get { return mobile; }
			set
			{
				if( !StrEq(mobile, value) )
				{
					changed = true;
					mobile = CheckStringLength( value.Trim(), 50 );
				}
			}
		}
		/// <summary>
		/// Settable from outside, so a caller can clear it after saving the row or force a save.
		/// </summary>
		public bool Changed
		{
			get { return changed; }
			set { changed = value; }
		}
		public int CompanyID
		{
			get { return companyID; }
			set
			{
				if( companyID != value )
				{
					changed = true;
					companyID = value;
				}
			}
		}
		public int AddressID
		{
			get { return addressID; }
			set
			{
				if( addressID != value )
				{
					changed = true;
					addressID = value;
				}
			}
		}
		public int AddressType
		{
			get { return (int)addressType; }
			set
			{
				// The cast accepts any int without checking that it names a defined enum member,
				// and the raw number is what the commands later send.
				AddressTypeEnum enAddrType = (AddressTypeEnum)value;
				if( addressType != enAddrType )
				{
					changed = true;
					addressType = enAddrType;
				}
			}
		}

		/// <summary>
		/// Neither this setter nor the AddressGUID setter raises the changed flag, so assigning
		/// these alone does not mark the object for saving.
		/// </summary>
		public int ImportID
		{
			get { return importID; }
			set {  importID = value; }
		}
		public Guid AddressGUID
		{
			get { return addressGuid; }
			set { addressGuid = value; }
		}
		#endregion
		/// <summary>
		/// Adds the ", " separator only when both the text so far and the new part are non-empty; a
		/// null part would throw on Length.
		/// </summary>
		private static string AppendString( string displayName, string toAppend )
		{
			if( toAppend.Length > 0 )
			{
				if( displayName.Length > 0 )
					displayName = displayName + ", ";
				displayName = displayName + toAppend;
			}
			return displayName;
		}

		/// <summary>
		/// The fields are set directly rather than through the properties, so the string fields
		/// start as empty strings, which the Length checks elsewhere rely on. The ID fields start
		/// at the -1 sentinel, and the object starts unchanged.
		/// </summary>
		public AddressDetails( )
		{
			addressID = -1;
			address = string.Empty;
			email = string.Empty;
			city = string.Empty;
			stateCounty = string.Empty;
			country = string.Empty;
			fax = string.Empty;
			phone = string.Empty;
			postCode = string.Empty;
			mobile = string.Empty;
			addressGuid = Guid.Empty;
			importGUID = Guid.Empty;
			importID = -1;
			addressType = AddressTypeEnum.None;
			contactName = string.Empty;
			companyID = -1;
			changed = false;
		}

		/// <summary>
		/// Returns the contact name followed by the post code, city and address,
		/// where these are set.
		/// </summary>
		public override string ToString( )
		{
			// Starts with the contact name even when it is empty, so an empty name with post code
			// "LS1" and city "Leeds" gives ", LS1, Leeds". The order here is post code, city, then
			// address, unlike DisplayName.
			string toStr = contactName;

			if( postCode.Length > 0 )
				toStr = toStr + ", " + postCode;
			if( City.Length > 0 )
				toStr = toStr + ", " + City;
			if( address.Length > 0 )
				toStr = toStr + ", " + address;

			return toStr;
		}		
		/// <summary>
		/// The INNER JOIN returns only addresses that a CompanyDetails row points to through
		/// AddressID. The rows are sorted by company name, business unit and customer number.
		/// </summary>
		private SqlCommand SelectAddressCompany( )
		{
			SqlCommand cmd = new SqlCommand( );
			cmd.CommandText = "SELECT AddressDetails.*, CompanyDetails.CompanyName, " +
				"CompanyDetails.BusinessUnitID, CompanyDetails.CustomerNumber " +
				"FROM AddressDetails INNER JOIN " +
				"CompanyDetails ON AddressDetails.AddressID = CompanyDetails.AddressID " +
				"WHERE AddressType=@AddressType ORDER BY CompanyDetails.CompanyName, " +
				"CompanyDetails.BusinessUnitID, CompanyDetails.CustomerNumber";
			SqlParameter parameter = new SqlParameter( "@AddressType", SqlDbType.Int );
			// Convert.ToInt32 gives the enum's underlying number, which matches the int stored in
			// the AddressType column.
			parameter.Value = Convert.ToInt32( addressType );
			cmd.Parameters.Add(parameter);
			cmd.CommandType = CommandType.Text;
			return cmd;
		}

		private SqlCommand SelectAddressContact( )
		{
			SqlCommand cmd = new SqlCommand( );
			cmd.CommandText = "SELECT AddressDetails.* FROM " +
				"AddressDetails ";
			cmd.CommandText = cmd.CommandText + "WHERE AddressType=@AddressType ";
			if( companyID >= 0 )
				cmd.CommandText = cmd.CommandText + "AND CompanyID=@CompanyID ";
			cmd.CommandText = cmd.CommandText + "ORDER BY AddressDetails.City, " +
				"AddressDetails.Address";

			SqlParameter parameter = new SqlParameter( "@AddressType", SqlDbType.Int );
			parameter.Value = Convert.ToInt32( addressType );
			cmd.Parameters.Add(parameter);
			// Repeats the companyID test from the text so that @CompanyID exists exactly when the
			// SQL names it; if the two drifted apart, the command would fail on an undeclared or
			// missing parameter.
			if( companyID >= 0 )
			{
				parameter = new SqlParameter( "@CompanyID", SqlDbType.Int );
				parameter.Value = companyID;
				cmd.Parameters.Add(parameter);
			}
			cmd.CommandType = CommandType.Text;
			return cmd;
		}

		private SqlCommand SelectAddressGroup( )
		{
			SqlCommand cmd = new SqlCommand( );
			cmd.CommandText = "SELECT AddressDetails.*, GroupDetails.GroupName " +
				"FROM AddressDetails INNER JOIN " +
				"GroupDetails ON AddressDetails.AddressID = GroupDetails.AddressID " +
				"WHERE AddressType=@AddressType ORDER BY GroupDetails.GroupName";
			SqlParameter parameter = new SqlParameter( "@AddressType", SqlDbType.Int );
			parameter.Value = Convert.ToInt32( addressType );
			cmd.Parameters.Add(parameter);
			cmd.CommandType = CommandType.Text;
			return cmd;
		}

		/// <summary>
		/// Lists addresses linked from PatientDetails, ordered by last name then first name; like
		/// the company and group queries, it ignores companyID.
		/// </summary>
		private SqlCommand SelectAddressPatient( )
		{
			SqlCommand cmd = new SqlCommand( );
			cmd.CommandText = "SELECT AddressDetails.*, PatientDetails.LastName, " +
				"PatientDetails.FirstName FROM AddressDetails INNER JOIN " +
				"PatientDetails ON AddressDetails.AddressID = PatientDetails.AddressID " +
				"WHERE AddressType=@AddressType ORDER BY PatientDetails.LastName, " +
				"PatientDetails.FirstName";
			SqlParameter parameter = new SqlParameter( "@AddressType", SqlDbType.Int );
			parameter.Value = Convert.ToInt32( addressType );
			cmd.Parameters.Add(parameter);
			cmd.CommandType = CommandType.Text;
			return cmd;
		}

		/// <summary>
		/// Static and given the type as an argument, unlike its siblings that read the field;
		/// BuildSQLQuery passes the current addressType.
		/// </summary>
		private static SqlCommand SelectAddressTechnician( AddressTypeEnum addressType )
		{
			SqlCommand cmd = new SqlCommand( );
			cmd.CommandText = "SELECT AddressDetails.*, TechnicianDetails.LastName, " +
				"TechnicianDetails.FirstName FROM AddressDetails INNER JOIN " +
				"TechnicianDetails ON AddressDetails.AddressID = TechnicianDetails.AddressID " +
				"WHERE AddressType=@AddressType ORDER BY TechnicianDetails.LastName, " +
				"TechnicianDetails.FirstName";
			SqlParameter parameter = new SqlParameter( "@AddressType", SqlDbType.Int );
			parameter.Value = Convert.ToInt32( addressType );
			cmd.Parameters.Add(parameter);
			cmd.CommandType = CommandType.Text;
			return cmd;
		}

		/// <summary>
		/// Returns null when no GUID is set, so callers must check for null before running it.
		/// BuildInsertCmd's text does not return the new AddressID or ts, and this query can read
		/// them back by the GUID that the insert wrote.
		/// </summary>
		public SqlCommand BuildGetIdentityCmd( )
		{
			SqlCommand cmd = null;

			if( addressGuid != Guid.Empty )
			{
				cmd = new SqlCommand( );
				cmd.CommandType = CommandType.Text;
				cmd.CommandText = "SELECT [AddressID], [ts] FROM AddressDetails WHERE " +
					"AddressGUID=@AddressGUID";
				cmd.Parameters.AddWithValue( "@AddressGUID", addressGuid );
			}
			return cmd;
		}

		/// <summary>
		/// Also returns null for an empty GUID; otherwise it selects the whole row matching the
		/// GUID.
		/// </summary>
		public SqlCommand BuildGUIDCmd( )
		{
			SqlCommand cmd = null;

			if( addressGuid != Guid.Empty )
			{
				cmd = new SqlCommand( );
				cmd.CommandType = CommandType.Text;
				cmd.CommandText = "SELECT * FROM AddressDetails WHERE (AddressGUID=@AddressGUID)";
				cmd.Parameters.AddWithValue( "@AddressGUID", addressGuid );
			}
			return cmd;
		}

		/// <summary>
		/// AddressID is not among the inserted columns, so the row's ID is not taken from this
		/// object. The named parameters are matched to the placeholders by name, so the order they
		/// are added in does not matter.
		/// </summary>
		public SqlCommand BuildInsertCmd( )
		{
			SqlCommand cmd = new SqlCommand( );
			cmd.CommandText = "INSERT INTO [AddressDetails] ([Address], [Email], ";
			cmd.CommandText = cmd.CommandText + "[City], [StateCounty], [Fax], ";
			cmd.CommandText = cmd.CommandText + "[Phone], [PostCode], [Mobile], [AddressGUID], ";
			cmd.CommandText = cmd.CommandText + "[ImportID], [Country], [ContactName], [AddressType], ";
			cmd.CommandText = cmd.CommandText + "[ImportGUID], [CompanyID]) ";
			cmd.CommandText = cmd.CommandText + "VALUES (@Address, @Email, @City, @StateCounty, ";
			cmd.CommandText = cmd.CommandText + "@Fax, @Phone, @PostCode, ";
			cmd.CommandText = cmd.CommandText + "@Mobile, @AddressGUID, @ImportID, ";
			cmd.CommandText = cmd.CommandText + "@Country, @ContactName, @AddressType, ";
			cmd.CommandText = cmd.CommandText + "@ImportGUID, @CompanyID); ";
			// NVarChar with no size, so SqlClient takes the size from each value; the setters have
			// already capped the lengths.
			SqlParameter parameter = new SqlParameter( "@Address", SqlDbType.NVarChar );
			parameter.Value = address;
			cmd.Parameters.Add(parameter);
			parameter = new SqlParameter( "@Email", SqlDbType.NVarChar );
			parameter.Value = email;
			cmd.Parameters.Add(parameter);
			parameter = new SqlParameter( "@City", SqlDbType.NVarChar );
			parameter.Value = city;
			cmd.Parameters.Add(parameter);
			parameter = new SqlParameter( "@StateCounty", SqlDbType.NVarChar );
			parameter.Value = stateCounty;
			cmd.Parameters.Add(parameter);
			parameter = new SqlParameter( "@Fax", SqlDbType.NVarChar );
			parameter.Value = fax;
			cmd.Parameters.Add(parameter);
			parameter = new SqlParameter( "@Phone", SqlDbType.NVarChar );
			parameter.Value = phone;
			cmd.Parameters.Add(parameter);
			parameter = new SqlParameter( "@PostCode", SqlDbType.NVarChar );
			parameter.Value = postCode;
			cmd.Parameters.Add(parameter);
			parameter = new SqlParameter( "@Mobile", SqlDbType.NVarChar );
			parameter.Value = mobile;
			cmd.Parameters.Add(parameter);
			parameter = new SqlParameter( "@AddressGUID", SqlDbType.UniqueIdentifier );
			parameter.Value = addressGuid;
			cmd.Parameters.Add(parameter);
			parameter = new SqlParameter( "@ImportID", SqlDbType.Int );
			parameter.Value = importID;
			cmd.Parameters.Add(parameter);
			parameter = new SqlParameter( "@Country", SqlDbType.NVarChar );
			parameter.Value = country;
			cmd.Parameters.Add(parameter);
			parameter = new SqlParameter( "@ContactName", SqlDbType.NVarChar );
			parameter.Value = contactName;
			cmd.Parameters.Add(parameter);
			parameter = new SqlParameter( "@AddressType", SqlDbType.Int );
			parameter.Value = Convert.ToInt32( addressType );
			cmd.Parameters.Add(parameter);
			parameter = new SqlParameter( "@ImportGUID", SqlDbType.UniqueIdentifier );
			parameter.Value = importGUID;
			cmd.Parameters.Add(parameter);
			parameter = new SqlParameter( "@CompanyID", SqlDbType.Int );
			parameter.Value = companyID;
			cmd.Parameters.Add(parameter);
			cmd.CommandType = CommandType.Text;
			return cmd;
		}

		/// <summary>
		/// Builds a lookup from this object's fields: a set GUID is the only filter, otherwise each
		/// filled field becomes an equality test, and the tests are joined with AND.
		/// </summary>
		public SqlCommand BuildSelectCmd( )
		{
			ArrayList where = new ArrayList();
			StringBuilder sql = new StringBuilder();
			SqlCommand cmd = new SqlCommand();
			SqlParameter parameter;

			// Populate the where clause and parameter lists.
			if( addressGuid != Guid.Empty )
			{
				where.Add( "AddressGUID=@AddressGUID" );
				// When the GUID is set, no other field is used, so a GUID search ignores the
				// address type and company.
				parameter = new SqlParameter( "@AddressGUID", SqlDbType.UniqueIdentifier );
				parameter.Value = addressGuid;
				cmd.Parameters.Add( parameter );
			}
			else
			{
				// Empty strings mean "do not filter on this field"; an address with only City
				// "Leeds" and PostCode "LS1" gives "SELECT * FROM AddressDetails WHERE City=@City
				// AND PostCode=@PostCode AND AddressType=@AddressType".
				if( address.Length > 0 )
				{
					where.Add( "Address=@Address" );
					parameter = new SqlParameter( "@Address", SqlDbType.NVarChar, 155 );
					parameter.Value = address;
					cmd.Parameters.Add( parameter );
				}
				if( email.Length > 0 )
				{
					where.Add( "Email=@Email" );
					parameter = new SqlParameter( "@Email", SqlDbType.NVarChar, 60 );
					parameter.Value = email;
					cmd.Parameters.Add( parameter );
				}
				if( city.Length > 0 )
				{
					where.Add( "City=@City" );
					parameter = new SqlParameter( "@City", SqlDbType.NVarChar, 50 );
					parameter.Value = city;
					cmd.Parameters.Add( parameter );
				}
				if( stateCounty.Length > 0 )
				{
					where.Add( "StateCounty=@StateCounty" );
					parameter = new SqlParameter( "@StateCounty", SqlDbType.NVarChar, 50 );
					parameter.Value = stateCounty;
					cmd.Parameters.Add( parameter );
				}
				if( fax.Length > 0 )
				{
					where.Add( "Fax=@Fax" );
					parameter = new SqlParameter( "@Fax", SqlDbType.NVarChar, 50 );
					parameter.Value = fax;
					cmd.Parameters.Add( parameter );
				}
				if( phone.Length > 0 )
				{
					where.Add( "Phone=@Phone" );
					parameter = new SqlParameter( "@Phone", SqlDbType.NVarChar, 50 );
					parameter.Value = phone;
					cmd.Parameters.Add( parameter );
				}
				if( postCode.Length > 0 )
				{
					where.Add( "PostCode=@PostCode" );
					parameter = new SqlParameter( "@PostCode", SqlDbType.NVarChar, 15 );
					parameter.Value = postCode;
					cmd.Parameters.Add( parameter );
				}
				if( mobile.Length > 0 )
				{
					where.Add( "Mobile=@Mobile" );
					parameter = new SqlParameter( "@Mobile", SqlDbType.NVarChar, 50 );
					parameter.Value = mobile;
					cmd.Parameters.Add( parameter );
				}
				if( country.Length > 0 )
				{
					where.Add( "Country=@Country" );
					parameter = new SqlParameter( "@Country", SqlDbType.NVarChar, 50 );
					parameter.Value = country;
					cmd.Parameters.Add( parameter );
				}
				if( contactName.Length > 0 )
				{
					where.Add( "ContactName=@ContactName" );
					parameter = new SqlParameter( "@ContactName", SqlDbType.NVarChar, 255 );
					parameter.Value = contactName;
					cmd.Parameters.Add( parameter );
				}
				// The same -1 sentinel as in SelectAddressContact: a negative companyID leaves the
				// company out of the filter.
				if( companyID >= 0 )
				{
					where.Add( "CompanyID=@CompanyID" );
					parameter = new SqlParameter( "@CompanyID", SqlDbType.Int );
					parameter.Value = companyID;
					cmd.Parameters.Add( parameter );
				}
				where.Add( "AddressType=@AddressType" );
				// Added on every non-GUID search, so an address-type filter is always present, and
				// AddressTypeEnum.None is matched literally rather than skipped.
				parameter = new SqlParameter( "@AddressType", SqlDbType.Int );
				parameter.Value = (int)addressType;
				cmd.Parameters.Add( parameter );
			}

			// Build the SQL command
			if( where.Count > 0 )
			{
				sql.Append( "SELECT * FROM AddressDetails WHERE " );
				for( int i = 0; i < where.Count; i++ )
				{
					// The first condition follows WHERE directly and each later one is prefixed
					// with " AND ", which keeps the SQL valid for any number of filters.
					if( i == 0 )
						sql.Append( where[i].ToString() );
					else
						sql.Append( " AND " + where[i].ToString() );
				}
			}
			// CommandType is left at its default, Text, which matches this plain SQL.
			cmd.CommandText = sql.ToString();

			return cmd;
		}

		/// <summary>
		/// Chooses the listing query for the current address type; any type other than the five
		/// tested gets null, which the caller has to handle.
		/// </summary>
		public SqlCommand BuildSQLQuery( )
		{
			SqlCommand cmd = null;

			if( addressType == AddressTypeEnum.Company )
				cmd = SelectAddressCompany();
			else if( addressType == AddressTypeEnum.Group )
				cmd = SelectAddressGroup();
			else if( addressType == AddressTypeEnum.Patient )
				cmd = SelectAddressPatient();
			else if( addressType == AddressTypeEnum.Technician )
				cmd = SelectAddressTechnician( addressType );
			else  if( addressType == AddressTypeEnum.Contact )
				cmd = SelectAddressContact();
			else
				return null;
			
			return cmd;
		}

		/// <summary>
		/// Overwrites all fifteen columns that the insert writes, AddressGUID included, on the
		/// single row matching addressID; the changed flag is left as it is.
		/// </summary>
		public SqlCommand BuildUpdateCmd( )
		{
			SqlCommand cmd = new SqlCommand();
			cmd.CommandText = "UPDATE [AddressDetails] SET [Address] = @Address, ";
			cmd.CommandText = cmd.CommandText + "[Email] = @Email, [City] = @City, ";
			cmd.CommandText = cmd.CommandText + "[StateCounty] = @StateCounty, [Fax] = @Fax, ";
			cmd.CommandText = cmd.CommandText + "[Phone] = @Phone, [PostCode] = @PostCode, ";
			cmd.CommandText = cmd.CommandText + "[Mobile] = @Mobile, [AddressGUID] = @AddressGUID, ";
			cmd.CommandText = cmd.CommandText + "[ImportID] = @ImportID, [Country] = @Country, ";
			cmd.CommandText = cmd.CommandText + "[ContactName] = @ContactName, ";
			cmd.CommandText = cmd.CommandText + "[AddressType] = @AddressType, ";
			cmd.CommandText = cmd.CommandText + "[ImportGUID] = @ImportGUID, [CompanyID] = @CompanyID ";
			// The row is found only by AddressID, so an object still holding the constructor's -1
			// updates whatever row, if any, has that ID.
			cmd.CommandText = cmd.CommandText + "WHERE ([AddressID] = @AddressID)";
			SqlParameter parameter = new SqlParameter( "@Address", SqlDbType.NVarChar );
			parameter.Value = address;
			cmd.Parameters.Add(parameter);
			parameter = new SqlParameter( "@Email", SqlDbType.NVarChar );
			parameter.Value = email;
			cmd.Parameters.Add(parameter);
			parameter = new SqlParameter( "@City", SqlDbType.NVarChar );
			parameter.Value = city;
			cmd.Parameters.Add(parameter);
			parameter = new SqlParameter( "@StateCounty", SqlDbType.NVarChar );
			parameter.Value = stateCounty;
			cmd.Parameters.Add(parameter);
			parameter = new SqlParameter( "@Fax", SqlDbType.NVarChar );
			parameter.Value = fax;
			cmd.Parameters.Add(parameter);
			parameter = new SqlParameter( "@Phone", SqlDbType.NVarChar );
			parameter.Value = phone;
			cmd.Parameters.Add(parameter);
			parameter = new SqlParameter( "@PostCode", SqlDbType.NVarChar );
			parameter.Value = postCode;
			cmd.Parameters.Add(parameter);
			parameter = new SqlParameter( "@Mobile", SqlDbType.NVarChar );
			parameter.Value = mobile;
			cmd.Parameters.Add(parameter);
			parameter = new SqlParameter( "@AddressGUID", SqlDbType.UniqueIdentifier );
			parameter.Value = addressGuid;
			cmd.Parameters.Add(parameter);
			parameter = new SqlParameter( "@ImportID", SqlDbType.Int );
			parameter.Value = importID;
			cmd.Parameters.Add(parameter);
			parameter = new SqlParameter( "@Country", SqlDbType.NVarChar );
			parameter.Value = country;
			cmd.Parameters.Add(parameter);
			parameter = new SqlParameter( "@ContactName", SqlDbType.NVarChar );
			parameter.Value = contactName;
			cmd.Parameters.Add(parameter);
			parameter = new SqlParameter( "@AddressType", SqlDbType.Int );
			parameter.Value = Convert.ToInt32( addressType );
			cmd.Parameters.Add(parameter);
			parameter = new SqlParameter( "@ImportGUID", SqlDbType.UniqueIdentifier );
			parameter.Value = importGUID;
			cmd.Parameters.Add(parameter);
			// @AddressID is added among the column parameters; because SqlClient binds parameters
			// by name, its place in the list has no effect.
			parameter = new SqlParameter( "@AddressID", SqlDbType.Int );
			parameter.Value = addressID;
			cmd.Parameters.Add(parameter);
			parameter = new SqlParameter( "@CompanyID", SqlDbType.Int );
			parameter.Value = companyID;
			cmd.Parameters.Add(parameter);
			cmd.CommandType = CommandType.Text;
			return cmd;
		}
	}
}
