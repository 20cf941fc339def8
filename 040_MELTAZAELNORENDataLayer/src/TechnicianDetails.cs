using System;

using System.Data;
using System.Data.SqlClient;

using MELTAZA.ELNOREN.Data;

namespace MELTAZA.ELNOREN.DataLayer
{
    /// <summary>
    /// This class is the counterpart of the AlveRix.xsd. It adds validation and some
    /// functions that provide the ability to cleanly access the data but is 
    /// not intended to update the data. You should still use the xsd for all 
    /// data acess and update.
    /// </summary>
    internal class TechnicianDetails : ITechnicianDetails
    {
        #region fields  Database fields are type sensitive, so no casting needed.

        /// <summary>
        /// Field values match the database column types, so they are assigned to command parameters
        /// without casting.
        /// </summary>
        private string firstName;
        private string lastName;

        private Guid technicianGUID;
        private int addressID;
        private int technicianID;
        private byte[] timeStamp;
        private int importID;

        private int companyID;
        #endregion

        #region construction
        /// <summary>
        /// A value of -1 in an ID field means "not set". SelectCommand relies on this to decide
        /// which filter it uses, so a real key of 0 still counts as set.
        /// </summary>
        public TechnicianDetails()
        {
            this.firstName = string.Empty;
            this.lastName = string.Empty;

            this.technicianGUID = Guid.Empty;
            this.addressID = -1;
            this.technicianID = -1;
            this.importID = -1;

            this.companyID = -1;
        }

        #endregion

        #region properties


        /// <summary>
        /// First name for this technician.
        /// </summary>
        public string FirstName
        {
            get { return this.firstName; }
            // Values longer than 30 characters throw FieldStringToLongExeption, and the field
            // keeps its previous value. A null value throws on the Length check instead.
            set { this.firstName = CheckStringLength("FirstName", value, 30); }
        }

        /// <summary>
        /// Last name for this technician.
        /// </summary>
        public string LastName
        {
            get { return this.lastName; }
            set { this.lastName = CheckStringLength("LastName", value, 30); }
        }

        /// <summary>
        /// The company ID for the company this technician belongs to.
        /// </summary>
        public int CompanyID
        {
            get { return companyID; }
            set { companyID = value; }
        }

        /// <summary>
        /// Returns a string of the form "LastName, FirstName"
        /// </summary>
        public string DisplayName
        {
            get
            {
                // Unlike ToString, an empty last name with a first name gives ", First" here
                // rather than just "First".
                string name = this.lastName;
                if (this.firstName.Length > 0)
                {
                    name += ", " + this.firstName;
                }
                return name;
            }
        }

		/// <summary>
		/// The GUID for this technician
		/// </summary>
        public Guid TechnicianGUID 
        {
            get { return this.technicianGUID; }
            set { this.technicianGUID = value; }
        }
        
        /// <summary>
        /// The AddressID of the address that corresponds to this technician
        /// </summary>
        public int AddressID 
        {
            get { return this.addressID; }
            set { this.addressID = value; }
        }

        /// <summary>
        /// Primary key for the table storing technician details.
        /// </summary>
        public int TechnicianID 
        {
            get { return this.technicianID; }
            set { this.technicianID = value; }
        }

		/// <summary>
		/// Timestamp on the database record for concurrency checking.
		/// </summary>
        public byte[] TimeStamp
        {
            // No constructor default is set, so this stays null until it is assigned from a
            // database row.
            get { return this.timeStamp; }
            set { this.timeStamp = value; }
        }

        /// <summary>
        /// The import ID of the database where the record was initially created. Defaults to -1 for 
        /// records not imported.
        /// </summary>
        public int ImportID 
        {
            get { return this.importID; }
            set { this.importID = value; }
        }

        #endregion

        #region functions
        /// <summary>
        /// Converts the technician to a string of the form "Lastname, Firstname".
        /// Returns just the first name if LastName is unavailable; returns an
        /// empty string if both names are empty.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            //
            // Write out last name then first name.
            //
            string name = string.Empty;
            // Both names are checked so that no dangling separator appears. For example, "Smith"
            // and "Ann" give "Smith, Ann", "" and "Ann" give "Ann", and "Smith" and "" give
            // "Smith".
            if (this.lastName.Length > 0)
            {
                name = this.lastName;
                if (this.firstName.Length > 0)
                {
                    name += ", " + this.firstName;
                }
            }
            else if (this.firstName.Length > 0)
            {
                name = this.firstName;
            }
            return name;
        }

        /// <summary>
        /// This command will allow removal of a single row.
        /// 
        /// Execute this command using CDA.DataBlob.
        /// Example:
        /// <code>
        /// 
        /// TechnicianDetails tech = new TechnicianDetails();
        /// tech.TechnicianID = 1; // Set TechnicianID of technician to be deleted
        /// 
        /// SqlCommand cmd = tech.DeleteCommand();
        /// 
        /// this.cdaObject.DataBlob( cmd, QryType.DELETE );
        /// cmd.Dispose();
        /// 
        /// </code>
        /// </summary>
        /// <returns>
        /// returns a SqlCommand object.
        /// </returns>
        public SqlCommand DeleteCommand()
        {
            // The command is returned unexecuted and the caller disposes it. If TechnicianID is
            // still -1, the delete matches no row unless such a key exists.
            SqlCommand cmd = new SqlCommand();
            cmd.CommandText = "DELETE FROM [dbo].[TechnicianDetails] WHERE ([TechnicianID] = @TechnicianID)";
            cmd.CommandType = System.Data.CommandType.Text;

            System.Data.SqlClient.SqlParameter p1 = new System.Data.SqlClient.SqlParameter("@TechnicianID", System.Data.SqlDbType.Int);

            p1.Value = this.technicianID;

            cmd.Parameters.Add(p1);
            return cmd;
        }

        /// <summary>
        /// This command will allow update of a single row.
        /// 
        /// Execute this command using CDA.DataBlob
        /// </summary>
        /// <returns>
        /// returns a SqlCommand object.
        /// </returns>
        public SqlCommand UpdateCommand()
        {
            SqlCommand cmd = new SqlCommand();
            // The trailing SELECT returns the updated row, including the new ts value. This lets
            // the caller refresh its timestamp for later concurrency checks. The ts value is not
            // compared in the WHERE clause; TechnicianAdd compares it before the update.
            cmd.CommandText = "UPDATE [dbo].[TechnicianDetails] SET [FirstName] = @FirstName, " +
                "[LastName] = @LastName, [AddressID] = @AddressID, [TechnicianGUID] = @TechnicianGUID, " +
                "[ImportID] = @ImportID, [CompanyID] = @CompanyID " +
                "WHERE ([TechnicianID] = @TechnicianID); " +
                "SELECT TechnicianID, FirstName, LastName, AddressID, TechnicianGUID, ts, " +
                "ImportID, CompanyID FROM TechnicianDetails WHERE (TechnicianID = @TechnicianID)";

            cmd.CommandType = System.Data.CommandType.Text;
            // No size is given for the NVarChar parameters, so SqlClient infers the size from each
            // value.
            System.Data.SqlClient.SqlParameter p1 = new System.Data.SqlClient.SqlParameter("@FirstName", System.Data.SqlDbType.NVarChar);
            p1.Value = this.firstName;
            cmd.Parameters.Add(p1);

            System.Data.SqlClient.SqlParameter p2 = new System.Data.SqlClient.SqlParameter("@LastName", System.Data.SqlDbType.NVarChar);
            p2.Value = this.lastName;
            cmd.Parameters.Add(p2);

            System.Data.SqlClient.SqlParameter p3 = new System.Data.SqlClient.SqlParameter("@AddressID", System.Data.SqlDbType.Int);
            p3.Value = this.addressID;
            cmd.Parameters.Add(p3);

            System.Data.SqlClient.SqlParameter p4 = new System.Data.SqlClient.SqlParameter("@TechnicianGUID", System.Data.SqlDbType.UniqueIdentifier);
            p4.Value = this.technicianGUID;
            cmd.Parameters.Add(p4);

            System.Data.SqlClient.SqlParameter p5 = new System.Data.SqlClient.SqlParameter("@ImportID", System.Data.SqlDbType.Int);
            p5.Value = this.importID;
            cmd.Parameters.Add(p5);

            System.Data.SqlClient.SqlParameter p6 = new System.Data.SqlClient.SqlParameter("@CompanyID", System.Data.SqlDbType.Int);
            p6.Value = this.companyID;
            cmd.Parameters.Add(p6);

            System.Data.SqlClient.SqlParameter p7 = new System.Data.SqlClient.SqlParameter("@TechnicianID", System.Data.SqlDbType.Int);
            p7.Value = this.technicianID;
            cmd.Parameters.Add(p7);
            return cmd;
        }

        /// <summary>
        /// The command allows the ID (TechnicianID field) and the timestamp for a given GUID to be
        /// retrieved.
        /// 
        /// In general it is assumed that no other properties but GUID are set. This function 
        /// will just ignore other properties which have been set if the GUID refers to an item in 
        /// the database.
        /// </summary>
        /// <returns>A <see cref="SqlCommand">SqlCommand</see> if a GUID has been set. Otherwise 
        /// null will be returned</returns>
        public SqlCommand IdentityCommand()
        {
            SqlCommand sqlCmd = null;

            // An empty GUID cannot identify a row, so the method returns null. Callers must handle
            // a null command.
            if ( technicianGUID != Guid.Empty )
            {
                sqlCmd = new SqlCommand();
                sqlCmd.CommandType = CommandType.Text;

                sqlCmd.CommandText = @"SELECT TechnicianID, ts FROM TechnicianDetails WHERE TechnicianGUID=@TechnicianGUID";

                sqlCmd.Parameters.AddWithValue( "@TechnicianGUID", this.technicianGUID );
            }
            
            return sqlCmd;
        }

        /// <summary>
        /// This command will allow insertion of a single row.
        /// 
        /// Execute this command using CDA.DataBlob
        /// </summary>
        /// <returns>
        /// returns a SqlCommand object.
        /// </returns>
        public SqlCommand InsertCommand()
        {
            SqlCommand cmd = new SqlCommand();
            // TechnicianID and ts are not inserted, which leaves them for the database to assign.
            // Use IdentityCommand with the GUID to read them back afterwards.
            cmd.CommandText = "INSERT INTO [TechnicianDetails] ([FirstName], [LastName], " +
                "[AddressID], [TechnicianGUID], [ImportID], [CompanyID]) VALUES " +
                "(@FirstName, @LastName, @AddressID, @TechnicianGUID, @ImportID, @CompanyID)";

            cmd.CommandType = System.Data.CommandType.Text;
            System.Data.SqlClient.SqlParameter p1 = new System.Data.SqlClient.SqlParameter("@FirstName", System.Data.SqlDbType.NVarChar);
            p1.Value = this.firstName;
            cmd.Parameters.Add(p1);

            System.Data.SqlClient.SqlParameter p2 = new System.Data.SqlClient.SqlParameter("@LastName", System.Data.SqlDbType.NVarChar);
            p2.Value = this.lastName;
            cmd.Parameters.Add(p2);

            System.Data.SqlClient.SqlParameter p3 = new System.Data.SqlClient.SqlParameter("@AddressID", System.Data.SqlDbType.Int);
            p3.Value = this.addressID;
            cmd.Parameters.Add(p3);

            System.Data.SqlClient.SqlParameter p4 = new System.Data.SqlClient.SqlParameter("@TechnicianGUID", System.Data.SqlDbType.UniqueIdentifier);
            p4.Value = this.technicianGUID;
            cmd.Parameters.Add(p4);

            System.Data.SqlClient.SqlParameter p5 = new System.Data.SqlClient.SqlParameter("@ImportID", System.Data.SqlDbType.Int);
            p5.Value = this.importID;
            cmd.Parameters.Add(p5);

            System.Data.SqlClient.SqlParameter p6 = new System.Data.SqlClient.SqlParameter("@CompanyID", System.Data.SqlDbType.Int);
            p6.Value = this.companyID;
            cmd.Parameters.Add(p6);

            return cmd;
        }

        /// <summary>
        /// This command will allow selection of a single row.
        /// 
        /// Execute this command using CDA.DataBlob
        /// </summary>
        /// 
        /// <returns>A SQLCommand for querying the technician</returns>
        public SqlCommand SelectCommand()
        {
            SqlCommand cmd = new SqlCommand();
            cmd.CommandText = "SELECT * FROM TechnicianDetails";

            // Filters are chosen in priority order. TechnicianID wins over GUID, and GUID wins
            // over the name and company filters. Once a key is set, the other properties are
            // ignored.
            if (technicianID >= 0)
            {
                cmd.CommandText = "SELECT * FROM TechnicianDetails where TechnicianID=@TechnicianID";
                
                System.Data.SqlClient.SqlParameter p1 = new System.Data.SqlClient.SqlParameter("@TechnicianID", System.Data.SqlDbType.Int);
                p1.Value = this.technicianID;
                cmd.Parameters.Add(p1);
            }
            else if (this.technicianGUID != Guid.Empty)
            {
                cmd.CommandText = "SELECT * FROM TechnicianDetails where TechnicianGUID=@TechnicianGUID";

                cmd.Parameters.AddWithValue("@TechnicianGUID", this.technicianGUID);
                
            }
            else
            {
                // Set name and company fields are joined with AND. If none are set, the command
                // selects every technician.
                string whereClause = string.Empty;
                if (this.lastName.Length > 0)
                {
                    whereClause = " WHERE LastName=@LastName";
                    System.Data.SqlClient.SqlParameter p2 = new System.Data.SqlClient.SqlParameter("@LastName", System.Data.SqlDbType.NVarChar);
                    p2.Value = this.LastName;
                    cmd.Parameters.Add(p2);
                }
                if (this.firstName.Length > 0)
                {
                    if (whereClause.Length > 0)
                    {
                        whereClause += " AND FirstName=@FirstName";
                    }
                    else
                    {
                        whereClause = " WHERE FirstName=@FirstName";
                    }

                    System.Data.SqlClient.SqlParameter p3 = new System.Data.SqlClient.SqlParameter("@FirstName", System.Data.SqlDbType.NVarChar);
                    p3.Value = this.firstName;
                    cmd.Parameters.Add(p3);
                }

                // Setting only a first name of "Ann" and company 3 gives " WHERE
                // FirstName=@FirstName AND CompanyID=@CompanyID".
                if (this.companyID >= 0)
                {
                    if (whereClause.Length > 0)
                    {
                        whereClause += " AND CompanyID=@CompanyID";
                    }
                    else
                    {
                        whereClause = " WHERE CompanyID=@CompanyID";
                    }

                    System.Data.SqlClient.SqlParameter p7 = new System.Data.SqlClient.SqlParameter("@CompanyID", System.Data.SqlDbType.Int);
                    p7.Value = this.companyID;
                    cmd.Parameters.Add(p7);
                }

                cmd.CommandText += whereClause;
            }
            cmd.CommandType = System.Data.CommandType.Text;
            return cmd;
        }

        #endregion

        #region utilities
        /// <summary>
        ///  General length check, throws if the string is longer than the allowed length
        /// </summary>
        private static string CheckStringLength(string fieldName, string checkString , int maxLength)
        {
            // checkString must not be null. The limit is inclusive, so exactly maxLength
            // characters passes.
            if (checkString.Length > maxLength)
            {
                throw new FieldStringToLongExeption(fieldName, maxLength);
            }
            return checkString;
        }

        #endregion
    }
}
