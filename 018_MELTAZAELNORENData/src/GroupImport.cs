/*
 * Adds to the target's GroupDetails the groups that exist in the source but not yet in the target,
 * matching companies by CompanyGUID and groups by name. StartImport reads distinct pairs of
 * company GUID and group name from the source and leaves out groups named 'default'. When job
 * types are set, only groups whose patients have matching jobs are read. It loads the target's
 * companies joined with their groups and builds two sorted views over that one table: one by GUID
 * and name to test whether a group exists, and one by GUID alone to find the target CompanyID.
 * Missing groups are inserted one by one with a new GroupGUID; a group whose company is not yet in
 * the target is skipped.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using MELTAZA.ELNOREN.Tools;

namespace MELTAZA.ELNOREN.Data
{
    /// <summary>
    /// Verfeinert die Import-Funktionalitaet fuer Group-Daten
    /// </summary>
    public class GroupImport
    {
		private IOBDataAdapter		obdaTarget;
		private IOBDataAdapter		obdaSource;
		private bool				cancelImport;
		/// <summary>
		/// Restricts the source query; when null or empty, groups are read regardless of jobs.
		/// </summary>
		private ArrayList			jobTypes;
        private OnImportProgress    importProgress;

        public GroupImport()
        {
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

		#region Private Helpers

        // Ergaenzen fehlender ImportGUIDs in der DataTable am Sender:
        private static void AddGroupImportGUIDs(DataTable sourceTable)
        {
            // Fills empty ImportGUIDs with new "N"-format strings in the in-memory table only.
            foreach (DataRow row in sourceTable.Rows)
            {
                Guid g = DBUtilities.ConvertToGUID(row["ImportGUID"]);
                if (g == Guid.Empty)
                {
                    g = Guid.NewGuid();
                    row["ImportGUID"] = g.ToString("N");
                }
            }
        }

        // Ermitteln der Index-Nr. bzw. Row einer Group, anhand
        // CompanyGUID + GroupName
        private static int GetGroupIndex(DataView targetTableView, Guid importGUID, string groupIdentifier)
        {
            // Keys must follow the view's sort order, CompanyGUID then GroupName; Find returns -1
            // when the pair is absent.
            int retVal = -1;
            object[] keyValue = new object[2];
            keyValue[0] = importGUID;
            keyValue[1] = groupIdentifier;

            retVal = targetTableView.Find(keyValue);
            return retVal;
        }

        // Erzeugen eines InsertCommand
        private static SqlCommand InsertGroupCmd()
        {
            string sqlCmdStrg = string.Empty;
            SqlCommand retVal = new SqlCommand();

            retVal.CommandType = CommandType.Text;

            sqlCmdStrg += "insert into GroupDetails ";
            sqlCmdStrg += "(";
            sqlCmdStrg += "GroupName, ";
            sqlCmdStrg += "CompanyID, ";
            sqlCmdStrg += "GroupGUID ";
            sqlCmdStrg += ") ";
            sqlCmdStrg += "values (";
            sqlCmdStrg += "@GroupName, ";
            sqlCmdStrg += "@CompanyID, ";
            sqlCmdStrg += "@GroupGUID ";
            sqlCmdStrg += ") ";

            // These parameters have no source columns; UpdateServerGroupDetails sets their values
            // before each execution.
            retVal.Parameters.Add("@GroupName", System.Data.SqlDbType.NVarChar, 20);
            retVal.Parameters.Add("@CompanyID", SqlDbType.Int);
            retVal.Parameters.Add("@GroupGUID", SqlDbType.UniqueIdentifier);

            retVal.CommandText = sqlCmdStrg;
            return retVal;
        }

        // SourceTable am Sender: Wichtig:
        // Field[0]: CompanyGUID !
        // Field[1]: GroupIdentifier = grupName !
        private OleDbCommand BuildSourceSelectCmd()
        {
            string sqlCmdStrg = string.Empty;
            OleDbCommand retVal = new OleDbCommand();
            retVal.CommandType = CommandType.Text;

            // Without job types, GROUP BY yields each company and group pair once, and the
            // source's GroupIdentifier is renamed GroupName to match the target column.
            sqlCmdStrg =  "SELECT CompanyDetails.CompanyGUID, GroupDetails.GroupIdentifier AS GroupName ";
            sqlCmdStrg += "FROM CompanyDetails INNER JOIN GroupDetails ON CompanyDetails.CompanyID = GroupDetails.CompanyID ";
            sqlCmdStrg += "WHERE (((GroupDetails.GroupIdentifier)<>'default')) ";
            sqlCmdStrg += "GROUP BY CompanyDetails.CompanyGUID, GroupDetails.GroupIdentifier";
            retVal.CommandText = sqlCmdStrg;

            if (jobTypes != null && jobTypes.Count > 0)
            {
                string temp = string.Empty;
                sqlCmdStrg =  "SELECT DISTINCTROW CompanyDetails.CompanyGUID, GroupDetails.GroupIdentifier AS GroupName ";
                sqlCmdStrg += "FROM ((CompanyDetails INNER JOIN GroupDetails ON CompanyDetails.CompanyID = GroupDetails.CompanyID) ";
                sqlCmdStrg += "INNER JOIN PatientDetails ON GroupDetails.GroupID = PatientDetails.GroupID) ";
                sqlCmdStrg += "INNER JOIN JobIndex ON PatientDetails.PatientID = JobIndex.PatientID ";

                // The Or list is built apart so it can be wrapped in parentheses before the AND
                // with the 'default' filter; job types A and B give WHERE ( (JobIndex.JobType)='A'
                // Or (JobIndex.JobType)='B') AND the filter.
                for (int i = 0; i < jobTypes.Count; i++)
                {
                    if (i == 0)
                    {
                        temp = " (JobIndex.JobType)='" + jobTypes[i].ToString().Replace("'", "''") + "'";
                    }
                    else
                    {
                        temp += " Or (JobIndex.JobType)='" + jobTypes[i].ToString().Replace("'", "''") + "'";
                    }
                }
                sqlCmdStrg += "WHERE (" + temp + ") AND ((GroupDetails.GroupIdentifier)<>'default')";
                retVal.CommandText = sqlCmdStrg;
            }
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

		#region Import-Functions

        // Transfer des SourceTable auf den Server:  Hinweis: Da die Companies bereits da
		// sind, WIRD NIE etwas geaendert, falls die Eintraege vorhanden sind!
        private void UpdateServerGroupDetails(DataView sourceTableView, DataView targetTableView, DataView targetCompanyView)
        {
            // One insert command serves all rows; its parameter values are overwritten before each
            // execution.
            int counter = 1;
            string importGRoupIdentifier = string.Empty;
            Guid groupGUID = Guid.Empty;
            SqlCommand insertGroupCmd = InsertGroupCmd();

            foreach (DataRowView sourceRow in sourceTableView)
            {
                if (this.cancelImport)
                {
                    break;
                }
                // The total counts every source row, including rows skipped below.
                this.RaiseProgressEvent("Groups", counter, sourceTableView.Table.Rows.Count);
                counter++;

                // Rows with a null or empty group name are skipped.
                if (sourceRow["GroupName"] != System.DBNull.Value)
                {
                    // source kennt shcon GroupName aber noch nicht die GUID:
                    importGRoupIdentifier = (string)sourceRow["GroupName"];

                    if (importGRoupIdentifier.Length > 0)
                    {
                        // groupGUID holds the source row's CompanyGUID here; it is used both for
                        // the pair lookup and to find the target company.
                        groupGUID = DBUtilities.ConvertToGUID(sourceRow["CompanyGUID"]);

                        int importGroupRowIndex = GetGroupIndex(targetTableView, groupGUID, importGRoupIdentifier);

                        // Inserts go straight to the database, not into the target table, so both
                        // views keep the state loaded in StartImport.
                        if (importGroupRowIndex < 0)
                        {
                            groupGUID = DBUtilities.ConvertToGUID(sourceRow["CompanyGUID"]);

                            // When no target company has this GUID, the group is skipped without
                            // notice.
                            int companyTargetIndex = targetCompanyView.Find(groupGUID);
                            if (companyTargetIndex >= 0)
                            {
                                int companyID = DBUtilities.ConvertToInt(targetCompanyView[companyTargetIndex]["CompanyID"]);
                                // Valid Group: Insert in target !
                                insertGroupCmd.Parameters["@GroupName"].Value = importGRoupIdentifier;
                                insertGroupCmd.Parameters["@CompanyID"].Value = companyID;
                                // Each inserted group gets a new GroupGUID; nothing from the
                                // source group is carried over except its name.
                                insertGroupCmd.Parameters["@GroupGUID"].Value = Guid.NewGuid();

                                this.obdaTarget.ExecuteNonQuery(insertGroupCmd);
                            }
                        }
                    }
                }
            }
        }
		#endregion

		#region public method

		// Starten des Import der Groups:
        public void StartImport()
        {
            string cmdString = string.Empty;
            DataTable sourceTable = this.obdaSource.QueryDT(BuildSourceSelectCmd(), true);
            // A null source result means no groups are imported.
            if (sourceTable != null)
            {
                sourceTable.TableName = "SourceGroupDetails";
                DataView sourceTableView = new DataView(sourceTable);
                sourceTableView.Sort = "CompanyGUID, GroupName";


                // The RIGHT OUTER JOIN keeps every target company, with a null GroupName when it
                // has no groups, so the company view also finds companies with no groups yet.
                cmdString =  "SELECT CompanyDetails.CompanyID, CompanyDetails.CompanyGUID, GroupDetails.GroupName ";
                cmdString += "FROM GroupDetails RIGHT OUTER JOIN ";
                cmdString += "CompanyDetails ON GroupDetails.CompanyID = CompanyDetails.CompanyID ";

                DataTable targetTable = obdaTarget.QueryDT(cmdString, true);

                targetTable.TableName = "TargetGroupDetails";
                DataView targetTableView = new DataView(targetTable);
                targetTableView.Sort = "CompanyGUID, GroupName";

                // A second view over the same table, sorted only by CompanyGUID; a company with
                // several groups has several rows, and Find returns one of them, each carrying the
                // same CompanyID.
                DataView targetCompanyView = new DataView(targetTable);
                targetCompanyView.Sort = "CompanyGUID";

                this.UpdateServerGroupDetails(sourceTableView, targetTableView, targetCompanyView);
            }
        }
		#endregion
    }
}
