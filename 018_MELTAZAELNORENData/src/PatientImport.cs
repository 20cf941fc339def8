using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using MELTAZA.ELNOREN.Tools;

namespace MELTAZA.ELNOREN.Data
{
    /// <summary>
    /// Copies the patients of the source (those with jobs of the chosen job types, or all without a
    /// choice) into the target's PatientDetails. A patient is matched by PatientGUID, as JobImport
    /// and AddressImport find it again, so only patients not yet on the target are added; existing
    /// ones are never changed. A new patient goes to the target company of its company's GUID, or
    /// to the home company when that company is not on the target (CompanyImport leaves the
    /// source's home company out), and into the target group of the same name of that company.
    /// </summary>
    internal class PatientImport
    {
        private OnImportProgress importProgress;
        private IOBDataAdapter obdaTarget;
        private IOBDataAdapter obdaSource;
        private ArrayList jobTypes;
        /// <summary>
        /// A CompanyID on the target side; -1 means no home company, and patients of companies not
        /// on the target are then left out.
        /// </summary>
        private int homeCompanyID;
        /// <summary>
        /// Read once per source row; DBUpdate sets it after each progress event of this object.
        /// </summary>
        private bool cancelImport;

        public event OnImportProgress ImportProgress
        {
            add
            {
                importProgress += value;
            }
            remove
            {
                importProgress -= value;
            }
        }

        public PatientImport()
        {
            homeCompanyID = -1;
        }

        #region Public Properties

        public int HomeCompanyID
        {
            get
            {
                return homeCompanyID;
            }
            set
            {
                homeCompanyID = value;
            }
        }

        public bool CancelImport
        {
            get
            {
                return cancelImport;
            }
            set
            {
                cancelImport = value;
            }
        }

        public ArrayList JobTypes
        {
            get
            {
                return jobTypes;
            }
            set
            {
                jobTypes = value;
            }
        }

        public IOBDataAdapter ObdaTarget
        {
            get
            {
                return obdaTarget;
            }
            set
            {
                obdaTarget = value;
            }
        }

        public IOBDataAdapter ObdaSource
        {
            get
            {
                return obdaSource;
            }
            set
            {
                obdaSource = value;
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Runs the patient step. A null source table ends it without any write to the target.
        /// </summary>
        public void StartImport()
        {
            DataTable sourceTable = obdaSource.QueryDT(BuildSourceSelectCmd(), true);

            if (sourceTable != null)
            {
                DataView targetPatients = new DataView(obdaTarget.QueryDT("SELECT PatientID, PatientGUID FROM PatientDetails", true));
                targetPatients.Sort = "PatientGUID";

                DataView targetCompanies = new DataView(obdaTarget.QueryDT("SELECT CompanyID, CompanyGUID FROM CompanyDetails", true));
                targetCompanies.Sort = "CompanyGUID";

                string groupSelect = "SELECT GroupDetails.GroupID, GroupDetails.GroupName, GroupDetails.CompanyID ";
                groupSelect += "FROM GroupDetails";
                DataView targetGroups = new DataView(obdaTarget.QueryDT(groupSelect, true));
                targetGroups.Sort = "CompanyID, GroupName";

                UpdateServerPatientDetails(sourceTable, targetPatients, targetCompanies, targetGroups);
            }
        }
        #endregion

        #region Import-Functions

        private void UpdateServerPatientDetails(DataTable sourceTable, DataView targetPatients, DataView targetCompanies, DataView targetGroups)
        {
            int counter = 1;
            SqlCommand insertPatientCmd = InsertPatientCmd();
            SqlCommand insertMemberCmd = InsertMemberCmd();

            foreach (DataRow sourceRow in sourceTable.Rows)
            {
                // A cancel stops the loop; the patients inserted so far stay on the target.
                if (cancelImport)
                {
                    break;
                }
                RaiseProgressEvent("Patients", counter, sourceTable.Rows.Count);
                counter++;

                Guid patientGUID = GetGUID(sourceRow["PatientGUID"], DBUtilities.ConvertToInt(sourceRow["PatientID"]));
                if (targetPatients.Find(patientGUID) >= 0)
                {
                    continue;
                }

                int companyID = homeCompanyID;
                int companyIndex = targetCompanies.Find(DBUtilities.ConvertToGUID(sourceRow["CompanyGUID"]));
                if (companyIndex >= 0)
                {
                    companyID = DBUtilities.ConvertToInt(targetCompanies[companyIndex]["CompanyID"]);
                }
                if (companyID < 0)
                {
                    continue;
                }

                insertPatientCmd.Parameters["@CompanyID"].Value = companyID;
                insertPatientCmd.Parameters["@ImportedPatientID"].Value = DBUtilities.ConvertToInt(sourceRow["PatientID"]);
                insertPatientCmd.Parameters["@DateOfBirth"].Value = DBUtilities.ConvertToDateTimeSQL(sourceRow["DateOfBirth"]);
                insertPatientCmd.Parameters["@PatientGUID"].Value = patientGUID;
                insertPatientCmd.Parameters["@FirstName"].Value = DBUtilities.ConvertToString(sourceRow["FirstName"]);
                insertPatientCmd.Parameters["@LastName"].Value = DBUtilities.ConvertToString(sourceRow["LastName"]);
                insertPatientCmd.Parameters["@Gender"].Value = (int)DBUtilities.ConvertToGender(sourceRow["Sex"]);
                insertPatientCmd.Parameters["@LastAccess"].Value = DateTime.Now;
                obdaTarget.ExecuteNonQuery(insertPatientCmd);

                SqlCommand findCmd = new SqlCommand("SELECT PatientID FROM PatientDetails WHERE PatientGUID=@PatientGUID");
                findCmd.Parameters.AddWithValue("@PatientGUID", patientGUID);
                int patientID = obdaTarget.ExecuteScalar(findCmd);

                object[] groupKey = new object[2];
                groupKey[0] = companyID;
                groupKey[1] = DBUtilities.ConvertToString(sourceRow["GroupName"]);
                int groupIndex = targetGroups.Find(groupKey);
                if (patientID >= 0 && groupIndex >= 0)
                {
                    insertMemberCmd.Parameters["@PatientID"].Value = patientID;
                    insertMemberCmd.Parameters["@GroupID"].Value = targetGroups[groupIndex]["GroupID"];
                    obdaTarget.ExecuteNonQuery(insertMemberCmd);
                }
            }
        }

        /// <summary>
        /// The patient's GUID. A patient without one gets a new GUID, which is written back to the
        /// source so that a later run finds the patient again (as CompanyImport does for companies).
        /// </summary>
        private Guid GetGUID(object obj, int patientID)
        {
            Guid retVal = DBUtilities.ConvertToGUID(obj);
            if (retVal == Guid.Empty)
            {
                retVal = Guid.NewGuid();
                OleDbCommand updateCmd = new OleDbCommand("UPDATE PatientDetails SET PatientGUID=? WHERE PatientID=?");
                updateCmd.Parameters.AddWithValue("PatientGUID", retVal.ToString("N"));
                updateCmd.Parameters.AddWithValue("PatientID", patientID);
                obdaSource.ExecuteNonQuery(updateCmd);
            }
            return retVal;
        }
        #endregion

        #region Private Helpers

        /// <summary>
        /// The source's patients with the GUID and the group name (GroupIdentifier) of their group's
        /// company, restricted to patients with jobs of the chosen types, as CompanyImport does.
        /// </summary>
        private OleDbCommand BuildSourceSelectCmd()
        {
            OleDbCommand retVal = new OleDbCommand();
            retVal.CommandType = CommandType.Text;

            string expression = "SELECT DISTINCTROW PatientDetails.*, CompanyDetails.CompanyGUID, GroupDetails.GroupIdentifier AS GroupName ";
            expression += "FROM (CompanyDetails INNER JOIN GroupDetails ON CompanyDetails.CompanyID = GroupDetails.CompanyID) ";
            expression += "INNER JOIN PatientDetails ON GroupDetails.GroupID = PatientDetails.GroupID";

            if (jobTypes != null && jobTypes.Count > 0)
            {
                expression = "SELECT DISTINCTROW PatientDetails.*, CompanyDetails.CompanyGUID, GroupDetails.GroupIdentifier AS GroupName ";
                expression += "FROM ((CompanyDetails INNER JOIN GroupDetails ON CompanyDetails.CompanyID = GroupDetails.CompanyID) ";
                expression += "INNER JOIN PatientDetails ON GroupDetails.GroupID = PatientDetails.GroupID) ";
                expression += "INNER JOIN JobIndex ON PatientDetails.PatientID = JobIndex.PatientID ";

                for (int i = 0; i < jobTypes.Count; i++)
                {
                    expression += (i == 0 ? "WHERE" : " Or") + " (JobIndex.JobType)=?";
                    retVal.Parameters.AddWithValue("JobType" + i, jobTypes[i].ToString());
                }
            }
            retVal.CommandText = expression;
            return retVal;
        }

        // InsertCommand fuer PatientDetails:
        private static SqlCommand InsertPatientCmd()
        {
            SqlCommand retVal = new SqlCommand();

            string sql = "INSERT INTO PatientDetails (CompanyID, ImportedPatientID, DateOfBirth, PatientGUID, ";
            sql += "FirstName, LastName, Gender, LastAccess) ";
            sql += "VALUES (@CompanyID, @ImportedPatientID, @DateOfBirth, @PatientGUID, ";
            sql += "@FirstName, @LastName, @Gender, @LastAccess)";

            retVal.CommandText = sql;
            retVal.CommandType = CommandType.Text;

            retVal.Parameters.Add("@CompanyID", SqlDbType.Int);
            retVal.Parameters.Add("@ImportedPatientID", SqlDbType.Int);
            retVal.Parameters.Add("@DateOfBirth", SqlDbType.DateTime);
            retVal.Parameters.Add("@PatientGUID", SqlDbType.UniqueIdentifier);
            retVal.Parameters.Add("@FirstName", SqlDbType.NVarChar, 50);
            retVal.Parameters.Add("@LastName", SqlDbType.NVarChar, 50);
            retVal.Parameters.Add("@Gender", SqlDbType.Int);
            retVal.Parameters.Add("@LastAccess", SqlDbType.DateTime);

            return retVal;
        }

        // InsertCommand fuer die Gruppen-Mitgliedschaft:
        private static SqlCommand InsertMemberCmd()
        {
            SqlCommand retVal = new SqlCommand();
            retVal.CommandText = "INSERT INTO luPatientGroups (PatientID, GroupID) VALUES (@PatientID, @GroupID)";
            retVal.CommandType = CommandType.Text;
            retVal.Parameters.Add("@PatientID", SqlDbType.Int);
            retVal.Parameters.Add("@GroupID", SqlDbType.Int);
            return retVal;
        }

        private void RaiseProgressEvent(string what, int rowsDone, int rowsTodo)
        {
            if (importProgress != null)
            {
                ImportProgressEventArgs e = new ImportProgressEventArgs(what, rowsDone, rowsTodo);
                importProgress(this, e);
            }
        }
        #endregion
    }
}
