/*
 * Adds groups that exist in the source but not in the target to the target's GroupDetails. Each
 * new group is attached to the target company whose GUID equals the source company's import GUID.
 * StartImport loads target companies with their groups into two views and loads the source groups.
 * UpdateServerGroupDetails uses the view keyed by GUID and group name to detect existing groups,
 * and the view keyed by GUID to find the CompanyID. Inserts go straight to the database through
 * one reused parameterized command.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Collections;

using MELTAZA.ELNOREN.Tools;

namespace MELTAZA.ELNOREN.Data
{
	public class GroupImport
	{
		private OnImportProgress m_OnImportProgress;
		private IOBDataAdapter m_OBDAtarget;
		private IOBDataAdapter m_OBDAsource;
		private ArrayList m_jobTypes;
		private bool m_cancelImport;

		public event OnImportProgress ImportProgress
		{
			add { m_OnImportProgress += value; }
			remove { m_OnImportProgress -= value; }
		}

		public GroupImport()
		{
		}

		public bool CancelImport
		{
			set { m_cancelImport = value; }
			get { return m_cancelImport; }

		}

		public ArrayList JobTypes
		{
			set { m_jobTypes = value; }
		}

		public IOBDataAdapter ObdaTarget
		{
			set { m_OBDAtarget = value; }
			get { return m_OBDAtarget; }

		}

		public IOBDataAdapter ObdaSource
		{
			set { m_OBDAsource = value; }
		}

		public void StartImport()
		{
			string cmdTgt = string.Empty;
			cmdTgt =  "SELECT CompanyDetails.CompanyID, CompanyDetails.CompanyGUID, GroupDetails.GroupName ";
			// The RIGHT OUTER JOIN keeps companies without groups as rows with a null GroupName,
			// so companyTableView can find any target company.
			cmdTgt += "FROM GroupDetails RIGHT OUTER JOIN ";
			cmdTgt += "CompanyDetails ON GroupDetails.CompanyID = CompanyDetails.CompanyID ";

			DataTable targetTable = m_OBDAtarget.QueryDT( cmdTgt, true );
			targetTable.TableName = "TargetGroupDetails";

			DataView targetTableView = new DataView( targetTable );
			targetTableView.Sort = "CompanyGUID, GroupName";
			// Several rows can share a CompanyGUID, one per group; any of them gives the same
			// CompanyID.
			DataView companyTableView = new DataView( targetTable );
			companyTableView.Sort = "CompanyGUID";

			DataTable sourceTable = m_OBDAsource.QueryDT(this.BuildSourceSelectCmd(), true);
			sourceTable.TableName = "SourceGroupDetails";

			DataView sourceTableView = new DataView( sourceTable );
			sourceTableView.Sort = "CompanyGUID, GroupName";

			this.UpdateServerGroupDetails(sourceTableView, targetTableView, companyTableView );
		}

		/// <summary>
		/// The INNER JOIN on CompanyDetails_Import reads only source companies that have a
		/// side-table row, and groups named 'default' are left out. The aliases CompanyGUID and
		/// GroupName match the sort columns of the target view.
		/// </summary>
		private OleDbCommand BuildSourceSelectCmd()
		{
			string cmd = string.Empty;
			OleDbCommand obdCmd = new OleDbCommand();
			obdCmd.CommandType = CommandType.Text;

			cmd  = "SELECT CompanyDetails_Import.ImportGUID as CompanyGUID, GroupDetails.GroupIdentifier AS GroupName ";
			cmd += "FROM CompanyDetails_Import INNER JOIN ";
			cmd += "(CompanyDetails INNER JOIN GroupDetails ON CompanyDetails.CompanyID=GroupDetails.CompanyID) ";
			cmd += "ON CompanyDetails_Import.SourceID=CompanyDetails.CompanyID ";
			cmd += "WHERE (((GroupDetails.GroupIdentifier)<>'default'))";
			obdCmd.CommandText = cmd;

			if( m_jobTypes != null )
			{
				if( m_jobTypes.Count > 0 )
				{
					string filter = string.Empty;
					cmd  = "SELECT distinctrow CompanyDetails_Import.ImportGUID AS CompanyGUID, GroupDetails.GroupIdentifier AS GroupName ";
					cmd += "FROM (CompanyDetails_Import INNER JOIN (CompanyDetails INNER JOIN GroupDetails ON ";
					cmd += "CompanyDetails.CompanyID = GroupDetails.CompanyID) ON ";
					cmd += "CompanyDetails_Import.SourceID = CompanyDetails.CompanyID) INNER JOIN ";
					cmd += "(JobIndex INNER JOIN PatientDetails ON JobIndex.PatientID = PatientDetails.PatientID) ON ";
					cmd += "GroupDetails.GroupID = PatientDetails.GroupID ";
					
					// Example: types "A" and "B" give WHERE ( (JobIndex.JobType)='A' Or
					// (JobIndex.JobType)='B') AND ... The outer parentheses keep the Or terms
					// apart from the 'default' test.
					for( int i = 0; i < m_jobTypes.Count; i++ )
					{
						if( i == 0 )
						{
							filter = " (JobIndex.JobType)='" + m_jobTypes[i].ToString().Replace("'", "''") + "'";
						}
						else
						{
							filter = filter + " Or (JobIndex.JobType)='" + m_jobTypes[i].ToString().Replace("'", "''") + "'";
						}
					}
					cmd = cmd + "WHERE (" + filter + ") AND ((GroupDetails.GroupIdentifier)<>'default')";
					obdCmd.CommandText = cmd;
				}
			}
			return obdCmd;
		}

		/// <summary>
		/// Existing groups are never changed. A source group is inserted only when its company GUID
		/// and name pair is missing and the company itself is in the target; otherwise it is
		/// skipped without notice. Inserts are not added to targetTable, so the views keep the rows
		/// loaded at the start.
		/// </summary>
		private void UpdateServerGroupDetails( DataView sourceTableView, DataView targetTableView, DataView companyTableView )
		{
			int index = 1;
			SqlCommand addcmd = InsertGroupCmd();
			int	companyID = 0;
			Guid guid = Guid.Empty;
			string groupIdentifier = string.Empty;

			foreach( DataRowView dr in sourceTableView )
			{
				// Checked before the progress event that refreshes it, so a cancel stops the loop
				// at the next row.
				if( m_cancelImport )
				{
					break;
				}
				this.RaiseProgressEvent("Groups", index, sourceTableView.Table.Rows.Count );
				index++;

				if( dr["GroupName"] != DBNull.Value )
				{
					groupIdentifier	= (string)dr["GroupName"];
					guid = DBUtilities.ConvertToGUID(dr["CompanyGUID"]);
					int groupindex = GetGroupIndex(targetTableView, guid, groupIdentifier);
					if( groupindex < 0 )
					{
						// add a new row
						int found = companyTableView.Find(guid);
						if( found >= 0 )
						{
							companyID = DBUtilities.ConvertToInt(companyTableView[found]["CompanyID"]);
							addcmd.Parameters["@GroupName"].Value = groupIdentifier;
							addcmd.Parameters["@CompanyID"].Value = companyID;
							// Each inserted group gets a fresh GUID. The same command object is
							// reused, and only its parameter values change per row.
							addcmd.Parameters["@GroupGUID"].Value = Guid.NewGuid();
							m_OBDAtarget.ExecuteNonQuery(addcmd);
						}
					}
				}
			}
		}
		/// <summary>
		/// The parameters have no source columns; UpdateServerGroupDetails sets their values before
		/// each execution.
		/// </summary>
		private static SqlCommand InsertGroupCmd()
		{

			string cmd = string.Empty;
			SqlCommand obdCmd = new SqlCommand();
			obdCmd.CommandType = CommandType.Text;

			cmd += "insert into GroupDetails ";
			cmd += "(";
			cmd += "GroupName, ";
			cmd += "CompanyID, ";
			cmd += "GroupGUID ";
			cmd += ") ";
			cmd += "values (";
			cmd += "@GroupName, ";
			cmd += "@CompanyID, ";
			cmd += "@GroupGUID ";
			cmd += ") ";
			obdCmd.Parameters.Add("@GroupName", SqlDbType.NVarChar, 20);
			obdCmd.Parameters.Add("@CompanyID", SqlDbType.Int);
			obdCmd.Parameters.Add("@GroupGUID", SqlDbType.UniqueIdentifier);
			obdCmd.CommandText = cmd;

			return obdCmd;
		}
		/// <summary>
		/// The key order must match the view's sort, CompanyGUID then GroupName. Find returns -1
		/// when no row has both values.
		/// </summary>
		private static int GetGroupIndex( DataView targetTableView, Guid importGUID, string groupIdentifier )
		{
			int index = -1;
			object[] keys = new object[2];
			keys[0] = importGUID;
			keys[1] = groupIdentifier;
			index = targetTableView.Find(keys);
			return index;
		}
		/// <summary>
		/// The sender is this importer, so DBUpdate's handler can set its CancelImport during the
		/// event.
		/// </summary>
		private void RaiseProgressEvent( string what, int rowsDone, int rowsTodo )
		{
			if( m_OnImportProgress != null )
			{
				ImportProgressEventArgs args = new ImportProgressEventArgs(what, rowsDone, rowsTodo );
				m_OnImportProgress(this,args);
			}
		}
	}
}
