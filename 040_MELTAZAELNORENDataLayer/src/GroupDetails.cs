/*
 * Holds one group row and builds the queries tied to it. One is a parameterized SqlCommand listing
 * the patients linked to the group through luPatientGroups, and the other is a plain SQL string
 * that searches GroupDetails by whichever fields are set. The constructor marks the integer fields
 * with -1 and the last-access date with DateTime.MinValue as unset, and both builders read these
 * markers.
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
	internal class GroupDetails : IGroupDetails
	{
		#region Fields
		private byte[] timeStamp;
		private int groupID;
		private string groupName;
		private int addressID;
		private int importID;
		private int companyID;
		/// <summary>
		/// Settable only through the write-only LastAccess property. BuildQueryCmd uses it to limit
		/// patients to those accessed later.
		/// </summary>
		private DateTime lastAccess;
		#endregion

		#region Constructor
		public GroupDetails()
		{
			groupID = -1 ; 
			groupName = string.Empty;

			addressID = -1;
			importID = -1;
			companyID = -1;

			lastAccess = DateTime.MinValue;
		}
		#endregion

		// overridden methods
		#region public methods
		public override string ToString()
		{
			// Returns the name, which is an empty string rather than null for a new group.
			return GroupName;
		}
		#endregion

		#region Properties
		public int CompanyID 
		{
			get{ return this.companyID; }
			set{ this.companyID = value; }
		}

		public byte[] TimeStamp
		{
			get{ return timeStamp; }
			set{ timeStamp = value; }
		}

		public int GroupID
		{
			get{ return groupID; }
			set{ groupID = value; }
		}

		public int ImportID
		{
			get{ return importID; }
			set{ importID = value; }
		}

		public string GroupName
		{
			get{ return groupName;}
			// A name over 255 characters throws FieldStringToLongExeption instead of being
			// truncated.
			set{ groupName = CheckStringLength("GroupName", value, 255);}
		}

		public int AddressID
		{
			get{ return addressID;}
			set{ addressID = value;}
		}

		public DateTime LastAccess
		{
			set{lastAccess = value;}
		}
		#endregion

		#region Command Builders
		public SqlCommand BuildQueryCmd()
		{
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.Text;

			// A date later than DBUtilities.MinDate adds the LastAccess filter; otherwise every
			// patient of the group is returned. Both forms bind the group through @GroupID and
			// order by last and first name.
			if(this.lastAccess > DBUtilities.MinDate)
			{
				string commandText = "SELECT PatientDetails.* "
					+ "FROM PatientDetails "
					+ "INNER JOIN luPatientGroups "
					+ "ON PatientDetails.PatientID = luPatientGroups.PatientID "
					+ "WHERE ( "
					+ "((luPatientGroups.GroupID)=@GroupID) AND ((PatientDetails.LastAccess)>@LastAccess) ) "
					+ "ORDER BY LastName, FirstName";
				cmd.CommandText = commandText;
				SqlParameter p = cmd.Parameters.Add("@GroupID", SqlDbType.Int, 4);
				p.Value = this.groupID;
				p = cmd.Parameters.Add("@LastAccess", SqlDbType.DateTime);
				p.Value = this.lastAccess;
			}
			else
			{
				string commandText = "SELECT PatientDetails.* "
					+ "FROM PatientDetails INNER JOIN luPatientGroups "
					+ "ON PatientDetails.PatientID = luPatientGroups.PatientID "
					+ "WHERE (((luPatientGroups.GroupID)=@GroupID)) ORDER BY LastName, FirstName";
				cmd.CommandText = commandText;
				SqlParameter p = cmd.Parameters.Add("@GroupID", SqlDbType.Int, 4);
				p.Value = this.groupID;
			}

			return cmd;
		}
		#endregion

		#region String Command Builders
		/// <summary>
		/// Returns SQL text rather than a command, with the values written in as literals. Integers
		/// are formatted with the invariant culture, so no culture-specific digits reach the SQL.
		/// </summary>
		public string BuildQuery()
		{
			ArrayList searchCols = new ArrayList();
			string selectString = "select * from GroupDetails";

			if(this.groupID >= 0)
			{
				searchCols.Add("GroupID=" + groupID.ToString(CultureInfo.InvariantCulture));
			}
			if(this.groupName.Length > 0)
			{
				// Doubling each single quote keeps a name such as O'Neil inside its string
				// literal. For example, GroupID -1, name O'Neil and other IDs -1 give select *
				// from GroupDetails WHERE GroupName='O''Neil' order by GroupName.
				searchCols.Add("GroupName='" + this.groupName.Replace("'", "''") + "'");
			}
			if(this.AddressID >= 0)
			{
				searchCols.Add("AddressID=" + this.AddressID.ToString(CultureInfo.InvariantCulture));
			}
			// companyID starts at -1, so a search with no company set lists the groups of every
			// company.
			if(this.companyID >= 0)
			{
				searchCols.Add("CompanyID=" + this.companyID.ToString(CultureInfo.InvariantCulture));
			}

			// With no fields set, the text has no WHERE and lists every group.
			if(searchCols.Count > 0)
			{
				selectString += " WHERE";
				for(int t = 0; t < searchCols.Count; t++)
				{
					if(t == 0)
					{
						selectString += " " + searchCols[t].ToString();
					}
					else
					{
						selectString += " AND " + searchCols[t].ToString();
					}
				}
			}
			selectString += " order by GroupName";

			return selectString;
		}
		#endregion

		// helper methods
		static string CheckStringLength(string fieldName, string checkString, int maxLength)
		{
			// The exception carries the field name and the limit, and the old value stays in place
			// because the assignment never happens.
			if(checkString.Length > maxLength)
			{
				throw new FieldStringToLongExeption(fieldName, maxLength);
			}
			return checkString;
		}
	}
}
