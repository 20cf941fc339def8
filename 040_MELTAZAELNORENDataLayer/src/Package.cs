/*
 * Describes one row of the Package table and builds SQL for it. The ids start at -1, the name and
 * version label start empty, and the timestamp starts at DBUtilities.MinDate. BuildQueryCmd treats
 * those starting values as "not set" and filters only on assigned fields, while BuildInsertCmd
 * writes every column except PackageID exactly as held. BuildQuery produces a lookup on id, group
 * and name as literal SQL text instead of parameters, sorted by PackageName. The name length is
 * enforced on assignment by a private CheckStringLength.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using MELTAZA.ELNOREN.Data;
using MELTAZA.ELNOREN.Tools;

namespace MELTAZA.ELNOREN.DataLayer
{
	/// <summary>
	/// Summary description for Package.
	/// </summary>
	internal class Package : IPackage
	{
		#region variabels

		private int packageID;
		private int packageGroupID;
		private string packageName;
		private DateTime timeStamp;
		private int blobPackageID;
		private string versionLabel; 

		#endregion

		/// <summary>
		/// BuildQueryCmd skips -1 and empty values, but BuildInsertCmd does not check them, so an
		/// insert from a fresh instance sends PackageGroupID -1 and an empty name.
		/// </summary>
		public Package()
		{
			this.packageID = -1;
			this.blobPackageID = -1;
			this.packageGroupID = -1;
			this.packageName = String.Empty;
			this.timeStamp = DBUtilities.MinDate;
			this.versionLabel = String.Empty;
		}

		#region properties 

		/// <summary>
		/// The PackageID
		/// </summary>
		public int PackageID
		{
			get
			{
				return packageID;
			}
			set
			{
				packageID = value;
			}
		}

		/// <summary>
		/// The BlobPackageID
		/// </summary>
		public int BlobPackageID
		{
			get
			{
				return blobPackageID;
			}
			set
			{
				blobPackageID = value;
			}
		}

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
		/// The PackageName
		/// </summary>
		public string PackageName
		{
			get
			{
				return packageName;
			}
			set
			{
				// Names longer than 255 characters are rejected here, which matches the size of
				// the @PackageName parameter.
				packageName = CheckStringLength("PackageName",value,255);
			}
		}

		/// <summary>
		/// The VersionLabel
		/// </summary>
		public string VersionLabel
		{
			get
			{
				return versionLabel;
			}
			set
			{
				// Stored without a length check. It must not be null, because BuildQueryCmd reads
				// its Length.
				versionLabel = value;
			}
		}

		/// <summary>
		/// Gets and sets the package timestamp
		/// </summary>
		public DateTime TimeStamp
		{
			get
			{
				return timeStamp;
			}
			set
			{
				// Stored as given. BuildQueryCmd filters on it only when it is later than
				// DBUtilities.MinDate, the constructor default.
				timeStamp = value;
			}
		}

		#endregion

		#region builders
		/// <summary>
		/// Builds a query for our parameters of this instance.
		/// </summary>
		/// <returns>The query set with parameters</returns>
		public SqlCommand BuildQueryCmd()
		{
			ArrayList tmpArray = new ArrayList();
			string retStr = "select * from Package";
			SqlCommand retCmd = new SqlCommand();
			SqlParameter param;

			// The test is ">= 0", so 0 counts as an assigned id here, while BuildQuery needs an id
			// above 0.
			if (this.packageID >= 0)
			{
				tmpArray.Add("PackageID=@PackageID");
				param = new SqlParameter( "@PackageID", SqlDbType.Int);
				param.Value = this.packageID;
				retCmd.Parameters.Add( param );
			}
			
			if (this.packageGroupID >= 0)
			{
				tmpArray.Add("PackageGroupID=@PackageGroupID");
				param = new SqlParameter( "@PackageGroupID", SqlDbType.Int);
				param.Value = this.packageGroupID;
				retCmd.Parameters.Add( param );
			}

			if (this.packageName.Length >0)
			{
				tmpArray.Add("PackageName=@PackageName");
				param = new SqlParameter( "@PackageName", SqlDbType.NVarChar,255);
				param.Value = this.packageName;
				retCmd.Parameters.Add( param );
			}

			if (this.versionLabel.Length >0)
			{
				tmpArray.Add("VersionLabel=@VersionLabel");
				param = new SqlParameter( "@VersionLabel", SqlDbType.NVarChar,255);
				param.Value = this.versionLabel;
				retCmd.Parameters.Add( param );
			}

			if (this.timeStamp > DBUtilities.MinDate)
			{
				tmpArray.Add("TimeStamp=@TimeStamp");
				param = new SqlParameter( "@TimeStamp", SqlDbType.DateTime);
				param.Value = this.timeStamp;
				retCmd.Parameters.Add( param );
			}

			// With no assigned field the WHERE is left off and every Package row is selected.
			// Group 3 with label "x" gives "select * from Package WHERE
			// PackageGroupID=@PackageGroupID AND VersionLabel=@VersionLabel".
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

			retCmd.CommandText = retStr;
			return retCmd;
		}

		/// <summary>
		/// Builds an insert statement with the parameters set with this instance of PackageInfo
		/// </summary>
		/// <returns> The insert statement with parameters set </returns>
		public SqlCommand BuildInsertCmd()
		{
			string retStr = "INSERT INTO Package";
			SqlCommand retCmd = new SqlCommand();
			SqlParameter param;
			
			// All four columns are always written without any check, and PackageID is never part
			// of the insert.
			param = new SqlParameter( "@PackageGroupID", SqlDbType.Int);
			param.Value = this.packageGroupID;
			retCmd.Parameters.Add( param );

			param = new SqlParameter( "@PackageName", SqlDbType.NVarChar,255);
			param.Value = this.packageName;
			retCmd.Parameters.Add( param );

			param = new SqlParameter( "@VersionLabel", SqlDbType.NVarChar,255);
			param.Value = this.versionLabel;
			retCmd.Parameters.Add( param );

			param = new SqlParameter( "@TimeStamp", SqlDbType.DateTime );
			param.Value = this.timeStamp;
			retCmd.Parameters.Add( param );

	
			string paramNames = string.Empty;
			string paramVarNames = string.Empty;
			int num = 0;

			foreach(SqlParameter par in retCmd.Parameters)
			{
				if (num == 0)
				{
					paramVarNames += par.ParameterName;
					paramNames += par.ParameterName.Replace("@",string.Empty);
					num++;
				}
				else
				{
					paramVarNames += ", " + par.ParameterName;
					paramNames += ", " + par.ParameterName.Replace("@",string.Empty);
				}
			}

			// The result is always "INSERT INTO Package (PackageGroupID, PackageName,
			// VersionLabel, TimeStamp) VALUES (@PackageGroupID, @PackageName, @VersionLabel,
			// @TimeStamp)".
			retCmd.CommandText = (retStr + " (" + paramNames + ") VALUES (" + paramVarNames +")");

			return retCmd;
		}
		#endregion 

		#region oldstuff

		/// <summary>
		/// Returns SQL text with the values embedded instead of a command. Ids count only when
		/// above 0, and VersionLabel and TimeStamp are never used.
		/// </summary>
		public string BuildQuery()
		{
			string retStr = string.Empty;
			ArrayList tmpArray = new ArrayList();

			retStr = "select * from Package";

			if (this.packageID > 0)
			{
				tmpArray.Add("PackageID=" + this.packageID.ToString());
			}
			
			if (this.packageGroupID > 0)
			{
				tmpArray.Add("PackageGroupID=" + this.packageGroupID.ToString());
			}

			if (this.packageName.Length >0)
			{
				// Each single quote is doubled to keep the name inside the literal, so the name
				// a'b becomes 'a''b'.
				tmpArray.Add("PackageName='" + this.packageName.Replace("'", "''") +"'");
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

			retStr += " order by PackageName";

			return retStr;
		}

		#endregion

		#region Helper functions

		/// <summary>
		/// Returns checkString unchanged when its length is at most maxLength, so 255 characters
		/// pass a 255 limit. Otherwise it throws FieldStringToLongExeption with the field name and
		/// limit. A null string fails on Length with NullReferenceException.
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
