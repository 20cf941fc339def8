/*
 * Describes one job type for display and builds the SQL text that lists the job types used in
 * JobIndex. ToString chooses the display text from the full, name and summary strings, treating
 * the string "?0" as having no usable text.
 */
using System;
using System.Data.SqlClient;
using System.Globalization;
using MELTAZA.ELNOREN.Tools;

namespace MELTAZA.ELNOREN.DataLayer
{
    public class JobTypeGroup : IJobTypeGroup
    {
        #region Private Variables

        private string jobTypeName;
        private string jobTypeSummaryText;
        private string jobTypeFullText;
        private bool import;
        private bool orderable;
        private int companyID;
        private DeliverablesType deliverablesType;

        #endregion

        #region Constructor

        public JobTypeGroup()
        {
            import = false;
            jobTypeName = string.Empty;
            deliverablesType = DeliverablesType.unknown;
        }

        #endregion

        #region Private Functions

        /// <summary>
        /// Ordinal comparison that ignores case; two nulls compare as equal.
        /// </summary>
        private static bool StrEq(string s1, string s2)
        {
            bool retValue = false;
            int iRet = string.Compare(s1, s2, StringComparison.OrdinalIgnoreCase);
            if (iRet == 0)
            {
                retValue = true;
            }
            return retValue;
        }

        public override string ToString()
        {
            // Starts from JobTypeFullText. It switches to JobTypeName if the full text is null, or
            // if it equals "?0" while the name is non-empty. It then switches to the summary text
            // if the result is still "?0" and a summary exists.
            string retValue = jobTypeFullText;
            if (jobTypeName.Length > 0 && StrEq(retValue,"?0") || (retValue == null))
            {
                // if can't find a language string then use english
                retValue = jobTypeName;
            }
            if ((jobTypeSummaryText != null) && (jobTypeSummaryText.Length > 0) && StrEq(retValue, "?0")) 
            { 
                retValue = jobTypeSummaryText;
            }
			return retValue;
        }

        #endregion

        #region Public Functions

        /// <summary>
        /// Builds plain SQL text with no parameters. The company id is written as invariant-culture
        /// digits, so 42 gives "CompanyDetails.CompanyID=42". Because companyID is not set in the
        /// constructor it starts at 0, so a new instance filters on company 0 unless CompanyID is
        /// set to a negative number.
        /// </summary>
        public string BuildQuery()
        {
            string selectQuery = string.Empty;

            if ( this.companyID >= 0 )
            {
                // Joins JobIndex through PatientDetails to CompanyDetails so that only job types
                // of that company's patients are grouped.
                selectQuery = "SELECT JobIndex.JobType ";
                selectQuery += "FROM JobIndex INNER JOIN ";
                selectQuery += "PatientDetails ON JobIndex.PatientID = PatientDetails.PatientID INNER JOIN ";
                selectQuery += "CompanyDetails ON PatientDetails.CompanyID = CompanyDetails.CompanyID ";
                selectQuery += "WHERE (CompanyDetails.CompanyID=" + this.companyID.ToString(CultureInfo.InvariantCulture) + ") ";
                selectQuery += "Group by JobIndex.JobType";
            }
            else
            {
                // A negative company id lists every distinct JobType in JobIndex.
                selectQuery = "SELECT JobType ";
                selectQuery += "FROM JobIndex ";
                selectQuery += "GROUP BY JobType";
            }
            return selectQuery;
        }

        #endregion

        #region Property Functions

        public bool Import
        {
            get { return import; }
            set { import = value; }
        }

        public int CompanyID
        {
           get { return companyID; }
           set { companyID = value; }
        }

        public string JobTypeSummaryText
        {
            get { return jobTypeSummaryText; }
            set { jobTypeSummaryText = value; }
        }

        public string JobTypeFullText
        {
            get { return jobTypeFullText; }
            set { jobTypeFullText = value; }
        }

        public string JobTypeName
        {
            get { return jobTypeName; }
            set { jobTypeName = value; }
        }

        public DeliverablesType DeliverablesType
        {
            get { return deliverablesType; }
            set { deliverablesType = value; }
        }

        public bool Orderable
        {
           get
           {
              return this.orderable;
           }
           set
           {
              this.orderable = value;
           }
        }

		#endregion

    }
}
