/*
 * Reads country settings from an XML config file under a root directory into a DataSet, then
 * answers lookups by narrowing that data through a chain of DataViews. The chain runs from the
 * Country table filtered by ID, to its related job type rows filtered by type and deliverables, to
 * the support address rows related to those. Each public lookup first rebuilds the views through
 * InitFilter, then hands the first matching row to the caller's ProductionInfo or SupportAddress
 * as its SourceRow. Data arrives when ObRootPath is set or when ConfigData is assigned directly;
 * before either, lookups leave the targets untouched.
 */
using System;
using System.IO;
using System.Data;
using System.Globalization;

namespace MELTAZA.ELNOREN.Data
{
    #region

	public class CountrySettingsCompa : MELTAZA.ELNOREN.Tools.ObPlugin, IDisposable, ICountrySettings
	{
        private const string configFile = @"CountrySettings.config";
		private string countryID;
 		private string supportedJobType;
		private string jobType;
		private bool disposed;
		private DataSet configData;
		private DataView jobTypeView;
		private DataView countryView;
		private DataView supportAddressView;
        private DeliverablesType deliverablesType;
        private DirectoryInfo obRootPath;

        /// <summary>
        /// Chains to the parameterless constructor first, so plugin fields and defaults are already
        /// set when the path setter triggers loading.
        /// </summary>
        public CountrySettingsCompa(DirectoryInfo obRootPath) : this()
		{
			// This goes through the ObRootPath setter, which loads the config file.
			this.ObRootPath = obRootPath;
		}

        public CountrySettingsCompa()
        {
            // ok, fields from ObPlugin
            myName =  "Country Settings Compatibility Plugin";
            myIdentifier = @"CDFB4177-8C05-4de8-A20B-D2AF3952E1CE";
            myLoadable = true;    

            // our own fields
            deliverablesType = DeliverablesType.Custom;
            countryID = "Default";
            supportedJobType = "Compatibility";
        }

        #endregion

        #region protected methodes

        /// <summary>
        /// Builds a view of the rows related to the first row of parentView through the named
        /// relation. It returns null when the parent is null or empty, or when the relation name is
        /// rejected, in which case the ArgumentException is only written to the console. The sort
        /// is applied only if the child table has that column.
        /// </summary>
        private static DataView CreateChildView(DataView parentView, string relationName, string sortColumn, string filter)
		{
			DataView childView = null;
			if(parentView != null && parentView.Count > 0)
			{
				try
				{
					childView = parentView[0].CreateChildView(relationName);
				}
				catch(ArgumentException aex)
				{
					Console.WriteLine(aex.Message);
				}

				if(childView != null && childView.Table.Columns.Contains(sortColumn))
				{
					childView.Sort = sortColumn;
					if(filter.Length>0)
					{
						// For example, sortColumn "Type" with filter "A'B" gives the expression
						// Type='A''B'.
						childView.RowFilter = sortColumn + "='" + EscapeFilterValue(filter) + "'";
					}
				}
			}
			return childView;
		}

		/// <summary>
		/// Doubling single quotes keeps the value inside the quoted literal of a RowFilter
		/// expression; null is returned unchanged.
		/// </summary>
		private static string EscapeFilterValue(string value)
		{
			return value == null ? value : value.Replace("'", "''");
		}

		public override string ToString()
		{
			return base.myName;
		}

		/// <summary>
		/// Any value other than Ots, Custom included, yields the custom filter.
		/// </summary>
		private string DeliverablesFilter()
		{
			string deliverablesFilter = "deliverables='custom'";
			if(deliverablesType == DeliverablesType.Ots)
			{
				deliverablesFilter = "deliverables='ots'";
			}
			return deliverablesFilter;
		}

		private void FindCountrySettingsConfigFile()
		{
			if(obRootPath !=null && Directory.Exists(obRootPath.FullName))
			{
				string configFileName = Path.Combine(obRootPath.FullName, configFile);
				if(File.Exists(configFileName))
				{
					LoadConfigFile(configFileName);
				}
			}
		}

		private void GetContactInfo(SupportAddress supportAddress)
		{
            DataView supportAddressView = this.supportAddressView;
            // An address that already has a SourceRow keeps it; only an unbound one takes the
            // first related contact row.
            if(supportAddressView !=null && supportAddressView.Count>0 && supportAddress.SourceRow == null)
            {
                supportAddress.SourceRow = supportAddressView[0].Row;
            }
 		}

		private void GetProductionInfo(ProductionInfo prodInfo)
		{
			// With no matching job type row, the ProductionInfo keeps whatever SourceRow it had.
			if(jobTypeView != null && jobTypeView.Count > 0)
			{
				prodInfo.SourceRow = jobTypeView[0].Row;
			}
		}

		/// <summary>
		/// The views are cleared first so that a call with no loaded data or no matching country
		/// leaves them null instead of reusing an earlier result. The lookups depend on the DataSet
		/// defining relations named Country_JobType and JobType_supportAddress.
		/// </summary>
		private void InitFilter(string countryID, string jobType, DeliverablesType deliverablesType)
		{
            countryView = null;
			jobTypeView = null;
            supportAddressView = null;

			this.countryID = countryID;
			this.jobType = jobType;
			this.deliverablesType = deliverablesType;

			if(configData !=null	&& configData.Tables.Count>0)
			{
				countryView = new DataView(configData.Tables["Country"]);
				countryView.Sort = "ID";
				countryView.RowFilter = "ID='" + EscapeFilterValue(this.countryID) + "'";
				if(countryView !=null && countryView.Count>0)
                {
                    // Only the first country row's job types are reached, so if several Country
                    // rows share an ID, the rest are ignored.
                    jobTypeView = CreateChildView(countryView, "Country_JobType", "Type", string.Empty);
                    if(jobTypeView !=null)
                    {
                        // For example, jobType "Full" with Ots deliverables gives Type='Full' AND
                        // deliverables='ots'.
                        string filter = "Type='" + EscapeFilterValue(this.jobType) + "' AND " + DeliverablesFilter();
                        jobTypeView.RowFilter = filter;
                        // Support addresses are taken from the first job type row that survives
                        // the filter above.
                        supportAddressView = CreateChildView(jobTypeView, @"JobType_supportAddress", "ContactName", string.Empty);
                    }
                }
			}
		}

		private void LoadConfigFile(string fileName)
		{
			// The DataSet is created once; later loads read into the same DataSet instead of
			// replacing it.
			if(configData == null)
			{
				// dataset culture must be invariant culture otherwise xml read win fail
				configData = new DataSet();
				configData.Locale = CultureInfo.InvariantCulture;
			}
			configData.ReadXml(fileName);
		}
		private void ProductionInfo(ProductionInfo productionInfo)
		{
			GetProductionInfo(productionInfo);
		}

		private void SupportAddress(SupportAddress supportAddress)
		{
			GetContactInfo(supportAddress);
		}
        #endregion

        #region public members

        #region public properties

        public DataSet ConfigData
        {
            get
            {
                return configData;
            }
            set
            {
                configData = value;
            }
        }

        #endregion

        #region public methods

        public void GetCountrySettings(string countryID, string jobType, ProductionInfo productionInfo, SupportAddress supportAddress)
        {
            // The deliverables value comes from productionInfo, and one filter pass serves both
            // lookups, so the support address follows the same job type row chosen for the
            // production info.
            InitFilter(countryID, jobType, productionInfo.Deliverables);
            this.ProductionInfo(productionInfo);
            this.SupportAddress(supportAddress);
        }

        public void GetProductionInfo(string countryID, string jobType, ProductionInfo productionInfo)
        {
            InitFilter(countryID, jobType, productionInfo.Deliverables);
            this.ProductionInfo(productionInfo);
        }

        public void GetSupportAddress(string countryID, string jobType, SupportAddress supportAddress)
        {
            InitFilter(countryID, jobType, supportAddress.Deliverables);
            this.SupportAddress(supportAddress);
        }

        #endregion

        #region public properties

        public string SupportedJobType
        {
            get
            {
                return supportedJobType;
            }
        }

        public DirectoryInfo ObRootPath
        {
            get
            {
                return obRootPath;
            }
            // The config is loaded right away when CountrySettings.config exists in that
            // directory; a missing directory or file leaves configData as it was.
            set
            {
                obRootPath = value;
                FindCountrySettingsConfigFile();
            }
        }
        #endregion

        #region Dispose

        public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// disposing is true only on the call from Dispose(), and only then are the DataSet and
		/// country view released; the flag makes later calls do nothing more.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if(disposed == false) 
			{
				if(disposing == true) 
				{
					if(configData != null)
					{
						configData.Dispose();
						configData = null;
					}
					if(countryView !=null)
					{
						countryView.Dispose();
						countryView = null;
					}
				}
			}
			disposed = true;
		}
        #endregion
        #endregion
    }
}
