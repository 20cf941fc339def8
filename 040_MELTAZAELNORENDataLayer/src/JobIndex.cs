/*
 * Holds one JobIndex table row in memory and builds the parameterized SqlCommands that read,
 * insert and update it; it never runs them itself. The constructor sets marker values (-1 for ids
 * and status, empty strings, DBUtilities.MinDate for dates), and the command builders read these
 * as "not set" and leave those columns out of the SQL. The Carved, Closed, Emailed and Forwarded
 * flags look only at the first entry of Orders. BuildInsertCmd takes its column names from its
 * parameter names, so each parameter name must equal its column name. BuildUpdateCmd lists each
 * "Column=@Param" pair by hand.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Collections.Generic;
using MELTAZA.ELNOREN.Applications;
using MELTAZA.ELNOREN.Tools;

namespace MELTAZA.ELNOREN.DataLayer
{
	 internal class JobIndex : IJobIndex
	{
		#region Private Variables

		/// <summary>
		/// Row version bytes read and written through TimeStamp; BuildMaxIdentityCmd selects the ts
		/// column next to JobID so it can be read back.
		/// </summary>
		private byte[] timestamp;
		/// <summary>
		/// May be null or empty; every status flag then reports false.
		/// </summary>
		private IOrders[] ordersList;
		private string customersJobRef;
		private string jobType;
		private string fileType;
		private int importID;
		private int patientID;
		/// <summary>
		/// -1 means no stored row yet. BuildSelectCmd filters on it when it is 0 or more, but
		/// BuildUpdateCmd needs it above 0.
		/// </summary>
		private int jobID;
		private DeliverablesType deliverables;
		private List<IImages> imageList;
		private DateTime dateCreated;
		private DateTime dateSaved;
		private DateTime orderDateSent;
		private int status;
		/// <summary>
		/// Every command builder uses the GUID only when it is exactly 32 characters long; any
		/// other length is left out of the SQL without an error.
		/// </summary>
		private string jobGUID;
		private string notes;
		private string appVersion;
		private string application;

		#endregion

		#region Constructor

		public JobIndex()
		{
			// These defaults are what the builders skip, so a fresh instance gives an insert with
			// no columns and a select with no WHERE text. orderDateSent starts at
			// DateTime.MinValue, not DBUtilities.MinDate, and no command here reads it.
			imageList = null;
			deliverables = 0;
			importID = -1;
			patientID = -1;
			jobID = -1;
			customersJobRef = string.Empty;
			dateCreated = DBUtilities.MinDate;
			dateSaved = DBUtilities.MinDate;
			jobType = string.Empty;
			jobGUID = string.Empty;
			notes = string.Empty;
			status = -1;
			orderDateSent = DateTime.MinValue;
			fileType = string.Empty;
            application = string.Empty;
            appVersion = string.Empty;
		}

		#endregion

		#region Property Functions

        /// <summary>
        /// True only when the first order's ToolPathDate is later than DBUtilities.MinDate; later
        /// orders are not consulted. Closed, Emailed and Forwarded below use the same test on
        /// DateClosed, DateSent and DateForwarded.
        /// </summary>
        public bool Carved
        {
           get
           {
              bool retValue = false;
              if (ordersList != null && ordersList.Length > 0)
              {
                 IOrders order = ordersList[0];
                 if (order.ToolPathDate > DBUtilities.MinDate)
                 {
                    retValue = true;
                 }
              }
              return retValue;
           }
        }

        public bool Closed
        {
           get
           {
              bool retValue = false;
              if (ordersList != null && ordersList.Length > 0)
              {
                 IOrders order = ordersList[0];
                 if (order.DateClosed > DBUtilities.MinDate)
                 {
                    retValue = true;
                 }
              }
              return retValue;
           }
        }

        public bool Emailed
        {
           get
           {
              bool isEmailed = false;
              //Show as emailed if the first export order has been emailed.
              if (ordersList != null && ordersList.Length > 0) 
              {
                 IOrders order = ordersList[0];
                 if (order.DateSent > DBUtilities.MinDate) 
                 {
                    isEmailed = true;
                 }
              }
              return isEmailed;
           }
        }

        public bool Forwarded
        {
           get
           {
              bool retValue = false;
              if (ordersList != null && ordersList.Length > 0)
              {
                 IOrders order = ordersList[0];
                 if (order.DateForwarded > DBUtilities.MinDate)
                 {
                    retValue = true;
                 }
              }
              return retValue;
           }
        }

        public string AppVersion
        {
           get { return this.appVersion; }
           set { this.appVersion = value; }
        }

        public string Application
        {
           get { return this.application; }
           set { this.application = value; }
        }

		public List<IImages> ImageList
		{
			get { return imageList; }
			set { imageList = value; }
		}

        public byte[] TimeStamp
        {
           get { return this.timestamp; }
           set { this.timestamp = value; }
        }

		public IOrders[] Orders
		{
			get { return ordersList; }
			set { ordersList = value; }
		}

		public string CustomersJobRef
		{
			get { return customersJobRef; }
			// Cut to 40 characters to fit the NVarChar(40) parameter used in insert and update; a
			// null value throws when CheckStringLength reads its Length.
			set { customersJobRef = CheckStringLength("CustomersJobRef", value, 40); }
		}

		public string JobType
		{
			get { return jobType; }
			// Cut to 100 characters to match the NVarChar(100) JobType parameter.
			set { jobType = CheckStringLength("JobType", value, 100); }
		}

		public int JobID
		{
			get { return jobID; }
			set { jobID = value; }
		}

		public int ImportID
		{
			get { return importID; }
			set { importID = value; }
		}

		public int PatientID
		{
			get { return patientID; }
			set { patientID = value; }
		}

		public DateTime DateCreated
		{
			get
			{
				// Values earlier than DBUtilities.MinDate read back as DBUtilities.MinDate; for
				// example, DateTime.MinValue is clamped. The field keeps the raw value, and the
				// insert and update builders test that field, not this getter.
				if (dateCreated < DBUtilities.MinDate)
				{
					return DBUtilities.MinDate;
				}
				else
				{
					return dateCreated;
				}
			}
			set { dateCreated = value; }
		}

		public DateTime DateSaved
		{
			get
			{
				if (dateSaved < DBUtilities.MinDate)
				{
					return DBUtilities.MinDate;
				}
				else
				{
					return dateSaved;
				}
			}
			set { dateSaved = value; }
		}

		public DeliverablesType Deliverables
		{
			get { return deliverables; }
			set { deliverables = value; }
		}

		public DateTime OrderDateSent
		{
			get { return orderDateSent; }
			set { orderDateSent = value; }
		}

		public int Status
		{
			get { return status; }
			set { status = value; }
		}

		public string FileType
		{
			get { return fileType; }
			set
			{
				// Lower-cased with the invariant culture and then cut to 10 characters, so
				// "ABCDEFGHIJKL" is stored as "abcdefghij". A null value throws here.
				string tempFileType = value.ToLower(CultureInfo.InvariantCulture);
				if (tempFileType.Length > 10)
				{
					fileType = tempFileType.Substring(0, 10);
				}
				else
				{
					fileType = tempFileType;
				}
			}
		}

		public string JobGUID
		{
			get { return jobGUID; }
			set { jobGUID = value; }
		}

		public string Notes
		{
			get { return notes; }
			set { notes = value; }
		}
        
		#endregion

		#region Private Functions

		/// <summary>
		/// Returns the input when it fits; otherwise returns its first maxLength characters. Null
		/// input throws on Length.
		/// </summary>
		private static string CheckStringLength(string fieldName, string checkString, int maxLength)
		{
			string retString = checkString;
			if (checkString.Length > maxLength)
			{
				retString = checkString.Substring(0, maxLength);
			}
			return retString;
		}

		#endregion

        /// <summary>
        /// Finds rows that share the job's GUID. Because of the descending sort, the first row read
        /// is the one with the highest JobID, together with its ts value.
        /// </summary>
        public static SqlCommand BuildMaxIdentityCmd(IJobIndex jobIndex)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.Text;
            cmd.CommandText = "SELECT JobID, ts FROM JobIndex WHERE JobGUID=@JobGUID ORDER BY JobID DESC";
            cmd.Parameters.AddWithValue("@JobGUID", jobIndex.JobGUID);
            return cmd;
        }

	    #region Public Functions

		/// <summary>
		/// Uses the current field values as they are, with no sentinel check, so an unset PatientID
		/// queries for -1.
		/// </summary>
		public SqlCommand SelectWithRefPatientIdCmd()
		{
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.Text;
			cmd.CommandText = "SELECT * FROM JobIndex WHERE CustomersJobRef=@CustomersJobRef AND PatientID=@PatientID";
		    cmd.Parameters.AddWithValue("@CustomersJobRef", customersJobRef);
		    cmd.Parameters.AddWithValue("@PatientID", patientID);

            return cmd;
		}

		public SqlCommand BuildInsertCmd()
		{
			string fieldNames = "INSERT INTO JobIndex";
            
			SqlCommand cmd = new SqlCommand();
			SqlParameter param;

            if ( importID >= 0 ) 
            {
                param = new SqlParameter("@ImportedJobID", SqlDbType.Int);
                param.Value = importID;
                cmd.Parameters.Add(param);
            }

		    if ( patientID >= 0 ) 
            {
                param = new SqlParameter("@PatientID", SqlDbType.Int);
                param.Value = patientID;			    
                cmd.Parameters.Add(param);
		    }

			if (customersJobRef.Length > 0)
			{
				param = new SqlParameter("@CustomersJobRef", SqlDbType.NVarChar, 40);
				param.Value = customersJobRef;
				cmd.Parameters.Add(param);
			}

			if (jobGUID.Length == 32)
			{
				param = new SqlParameter("@JobGUID", SqlDbType.NVarChar);
				param.Value = jobGUID;
				cmd.Parameters.Add(param);
			}

			if (dateCreated > DBUtilities.MinDate)
			{
				param = new SqlParameter("@DateCreated", SqlDbType.DateTime);
				param.Value = dateCreated;
                cmd.Parameters.Add(param);
			}

			if (dateSaved > DBUtilities.MinDate)
			{
				param = new SqlParameter("@DateSaved", SqlDbType.DateTime);
				param.Value = dateSaved;
                cmd.Parameters.Add(param);
			}

			if (jobType.Length > 0)
			{
				param = new SqlParameter("@JobType", SqlDbType.NVarChar, 100);
				param.Value = jobType;
                cmd.Parameters.Add(param);
			}
			if (notes.Length > 0)
			{
				param = new SqlParameter("@Notes", SqlDbType.NVarChar);
				param.Value = notes;
				cmd.Parameters.Add(param);
			}

			// Deliverables is written only when it is not DeliverablesType.unknown, as its int
			// value.
			if (deliverables != DeliverablesType.unknown)
			{
				param = new SqlParameter("@Deliverables", SqlDbType.Int);
				param.Value = (int)deliverables;
				cmd.Parameters.Add(param);
			}

			if (fileType.Length > 0)
			{
				param = new SqlParameter("@FileType", SqlDbType.NVarChar);
				param.Value = fileType;
				cmd.Parameters.Add(param);
			}

        // AddWithValue takes the parameter type from the string value, not from an explicit
        // SqlDbType as the parameters above do.
        if ( this.application.Length > 0 )
        {
            cmd.Parameters.AddWithValue("@Application", application);       
        }

        if ( this.appVersion.Length > 0 )
        {
            cmd.Parameters.AddWithValue("@AppVersion", appVersion);
        }

			string valueNames = string.Empty;
			string valueFields = string.Empty;
			// j only marks whether the first parameter has been written, so commas appear only
			// between names.
			int j = 0;

			foreach (SqlParameter p in cmd.Parameters)
			{
				if (j == 0)
				{
					valueFields += p.ParameterName;
					// Removing '@' turns "@ImportedJobID" into the column name ImportedJobID.
					valueNames += p.ParameterName.Replace("@", string.Empty);
					j++;
				}
				else
				{
					valueFields = valueFields + ", " + p.ParameterName;
					valueNames = valueNames + ", " + p.ParameterName.Replace("@", string.Empty);
				}
			}

			// With no parameters, this gives "INSERT INTO JobIndex () VALUES ()".
			cmd.CommandText = fieldNames + " (" + valueNames + ") VALUES (" + valueFields + ")";

			return cmd;
		}

		public SqlCommand BuildSelectCmd(JobSort sort)
		{
			ArrayList filterValues = new ArrayList();
            string cmdStr = string.Empty;

			SqlCommand cmd = new SqlCommand();
			SqlParameter param;
			if (jobGUID.Length == 32 && jobID >= 0)
			{
				filterValues.Add("JobGUID=@JobGUID");
				param = new SqlParameter("@JobGUID", SqlDbType.NVarChar);
				param.Value = jobGUID;
				cmd.Parameters.Add(param);
                filterValues.Add("JobID=@JobID");
                param = new SqlParameter("@JobID", SqlDbType.Int);
                param.Value = jobID;
                cmd.Parameters.Add(param);
			}
			else if (jobGUID.Length == 32) 
			{
				filterValues.Add("JobGUID=@JobGUID");
				param = new SqlParameter("@JobGUID", SqlDbType.NVarChar);
				param.Value = jobGUID;
				cmd.Parameters.Add(param);
			}
			else if ( jobID >= 0 )
			{
				filterValues.Add("JobID=@JobID");
                param = new SqlParameter("@JobID", SqlDbType.Int);
                param.Value = jobID;
				cmd.Parameters.Add(param);
			}
			else
			{
                if ( patientID >= 0 )
                {
                    filterValues.Add("PatientID=@PatientID");
                    cmd.Parameters.AddWithValue("@PatientID", patientID);
                }
			    if (customersJobRef.Length > 0)
				{
				    filterValues.Add("CustomersJobRef=@CustomersJobRef");
					cmd.Parameters.AddWithValue("@CustomersJobRef", customersJobRef);
				}
			}

			// With no filter, CommandText stays at the SqlCommand default and only CommandType is
			// set.
			if (filterValues.Count > 0)
			{
				cmdStr = "SELECT * from JobIndex WHERE ";
				for (int i = 0; i < filterValues.Count; i++)
				{
					if (i == 0)
					{
						cmdStr += filterValues[i].ToString();
					}
					else
					{
						cmdStr = cmdStr + " AND " + filterValues[i];
					}
				}
				// NoSort still orders by CustomersJobRef descending. Any value not listed sorts
				// the same way as ModifiedASC.
				switch (sort)
				{
					case JobSort.NoSort:
						cmdStr += " order by CustomersJobRef DESC";
						break;
					case JobSort.CreatedASC:
						cmdStr += " order by DateCreated ASC";
						break;
					case JobSort.CreatedDESC:
						cmdStr += " order by DateCreated DESC";
						break;
					case JobSort.ModifiedASC:
						cmdStr += " order by DateSaved ASC";
						break;
					case JobSort.ModifiedDESC:
						cmdStr += " order by DateSaved DESC";
						break;
					default:
						cmdStr += " order by DateSaved ASC";
						break;
				}
                cmd.CommandText = cmdStr;
			}
			cmd.CommandType = CommandType.Text;
			return cmd;
		}

		public SqlCommand BuildUpdateCmd()
		{
			ArrayList filterValues = new ArrayList();
			string cmdStr = string.Empty;
            string whereClause = string.Empty;
			SqlCommand cmd = new SqlCommand();

			SqlParameter param;

            // @JobID is added to the parameters first but appears last in the text. Named
            // parameters do not depend on position.
            if (JobID > 0)
            {
                whereClause = " WHERE JobID=@JobID";
                param = new SqlParameter("@JobID", SqlDbType.Int);
                param.Value = JobID;
                cmd.Parameters.Add(param);
            }
            else
            {
                return null;
            }

            if (importID > 0)
            {
                filterValues.Add("ImportedJobID=@ImportedJobID");
                param = new SqlParameter("@ImportedJobID", SqlDbType.Int);
                param.Value = importID;
                cmd.Parameters.Add(param);
            }

			if (customersJobRef.Length > 0)
			{
				filterValues.Add("CustomersJobRef=@CustomersJobRef");
				param = new SqlParameter("@CustomersJobRef", SqlDbType.NVarChar, 40);
				param.Value = customersJobRef;
				cmd.Parameters.Add(param);
			}

			if (dateCreated > DBUtilities.MinDate)
			{
				filterValues.Add("DateCreated=@DateCreated");
				param = new SqlParameter("@DateCreated", SqlDbType.DateTime);
				param.Value = dateCreated;
				cmd.Parameters.Add(param);
			}

			if (dateSaved > DBUtilities.MinDate)
			{
				filterValues.Add("DateSaved=@DateSaved");
				param = new SqlParameter("@DateSaved", SqlDbType.DateTime);
				param.Value = dateSaved;
				cmd.Parameters.Add(param);
			}

			if (jobType.Length > 0)
			{
				filterValues.Add("JobType=@JobType");
				param = new SqlParameter("@JobType", SqlDbType.NVarChar, 100);
				param.Value = jobType;
				cmd.Parameters.Add(param);
			}

			// Unlike insert and select, update skips a PatientID of 0.
			if (patientID > 0)
			{
				filterValues.Add("PatientID=@PatientID");
				param = new SqlParameter("@PatientID", SqlDbType.Int);
				param.Value = patientID;
				cmd.Parameters.Add(param);
			}

			if (jobGUID.Length == 32)
			{
				filterValues.Add("JobGUID=@JobGUID");
				param = new SqlParameter("@JobGUID", SqlDbType.NVarChar);
				param.Value = jobGUID;
				cmd.Parameters.Add(param);
			}

			if (importID > 0)
			{
                filterValues.Add("ImportID=@ImportID");
                param = new SqlParameter("@ImportID", SqlDbType.Int);
                param.Value = importID;
                cmd.Parameters.Add(param);
			}

			if (notes.Length >= 0)
			{
				filterValues.Add("Notes=@Notes");
				param = new SqlParameter("@Notes", SqlDbType.NText);
				param.Value = notes;
				cmd.Parameters.Add(param);
			}

			if (deliverables != DeliverablesType.unknown)
			{
				filterValues.Add("Deliverables=@Deliverables");
                param = new SqlParameter("@Deliverables", SqlDbType.Int);
                param.Value = (int)deliverables;
                cmd.Parameters.Add(param);
			}

			if (fileType.Length > 0)
			{
				filterValues.Add("FileType=@FileType");
				param = new SqlParameter("@FileType", SqlDbType.NVarChar);
				param.Value = fileType;
				cmd.Parameters.Add(param);
			}

	         if ( this.application.Length > 0 )
	         {
                filterValues.Add("Application=@Application");
                cmd.Parameters.AddWithValue("@Application", application);
	         }

	         if ( this.appVersion.Length > 0 )
	         {
                filterValues.Add("AppVersion=@AppVersion");
	            cmd.Parameters.AddWithValue("@AppVersion", appVersion);
	         }

			if (filterValues.Count > 0)
			{
				cmdStr = "UPDATE JobIndex SET ";
				for (int i = 0; i < filterValues.Count; i++)
				{
					if (i == 0)
					{
						cmdStr += filterValues[i].ToString();
					}
					else
					{
						cmdStr = cmdStr + ", " + filterValues[i];
					}
				}
				// The WHERE clause is added only when there is a SET list, so an empty SET list
				// leaves CommandText empty.
				cmdStr += whereClause;
			}

			cmd.CommandText = cmdStr;
			return cmd;
		}

		#endregion
	}
}
