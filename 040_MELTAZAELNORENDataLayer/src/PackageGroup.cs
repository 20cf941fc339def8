/*
 * Holds a package group's id and name and turns them into a literal SQL lookup on the PackageGroup
 * table, sorted by name. The id counts only when it is above 0 and the name only when it is
 * non-empty. With neither set, every group is returned. The name is limited to 255 characters when
 * it is assigned.
 */
using System;
using System.Data.SqlClient;
using System.Collections;
using MELTAZA.ELNOREN.Data;
using MELTAZA.ELNOREN.Tools;

namespace MELTAZA.ELNOREN.DataLayer
{
	internal class PackageGroup : IPackageGroup
	{
		#region variables
		private int packageGroupID;
		private string packageGroupName; 
		#endregion

		public PackageGroup()
		{
			this.packageGroupID = -1;
			this.packageGroupName = String.Empty;
		}

		#region properties
		/// <summary>
		/// The PackageGroupID
		/// </summary>
		public int PackageGroupID
		{
			get
			{
				return packageGroupID;
			}
			set
			{
				packageGroupID = value;
			}
		}

		/// <summary>
		/// the PackageGroupName
		/// </summary>
		public string PackageGroupName
		{
			get
			{
				return packageGroupName;
			}
			set
			{
				packageGroupName = CheckStringLength("PackageGroupName",value,255);
			}
		}

		#endregion

		#region methods

		public string BuildQuery()
		{
			string retStr = string.Empty;
			ArrayList tmpArray = new ArrayList();

			retStr = "select * from PackageGroup";

			if (this.packageGroupID > 0)
			{
				tmpArray.Add("PackageGroupID=" + this.packageGroupID.ToString());
			}

			if (this.packageGroupName.Length >0)
			{
				// The name is compared with LIKE, so % and _ in it act as wildcards. Single quotes
				// are doubled to keep the name inside the literal.
				tmpArray.Add("PackageGroupName LIKE '" + this.packageGroupName.Replace("'", "''") +"'");
			}

			if (tmpArray.Count > 0)
			{
				retStr += " WHERE";
				for(int i =0; i < tmpArray.Count; i++)
				{
					if (i==0)
					{
						retStr += " "+ tmpArray[i].ToString();
					}
					else
					{
						retStr += " AND " + tmpArray[i].ToString();
					}
				}
			}

			retStr += " order by PackageGroupName";

			return retStr;
		}

		#endregion

		#region Helper functions

		/// <summary>
		/// Throws FieldStringToLongExeption when checkString is longer than maxLength, and
		/// otherwise returns it unchanged.
		/// </summary>
		private static string CheckStringLength(string fieldName,string checkString, int maxLength)
		{
			if (checkString.Length > maxLength)
			{
				throw new FieldStringToLongExeption(fieldName,maxLength);
			}
			return checkString;
		}

		#endregion
	}
}
