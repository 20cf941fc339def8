namespace MELTAZA.ELNOREN.Data
{
    using System;
    using System.Data;

    /// <summary>
    /// Turns a job type, country ID and deliverables kind into views that follow the dataset
    /// relations from JobType down to the Country rows, then to the OTS or Custom rows, then to the
    /// support address rows. Each InitFilter call rebuilds every view from scratch.
    /// </summary>
    internal class ConfigDataHandler : IDisposable
    {
        private bool isDiposed;
        private System.Data.DataView jobTypeView;
        private System.Data.DataView countryView;
        private System.Data.DataView customView;
        private System.Data.DataView otsView;
        private System.Data.DataView customSupportAddressView;
        private System.Data.DataView otsSupportAddressView;

        private const string countryCustomRelation = "Country_Custom";
        private const string countryOtsRelation = "Country_OTS";
        private const string customSupportAddressRelation = "Custom_SupportAddress";
        private const string jobTypeCountryRelation = "JobType_Country";
        private const string otsSupportAddressRelation = "OTS_SupportAddress";
        // default job type if the job type cannot be found
        private string jobType;

        /// <summary>
        /// Constructor with no parameters.
        /// </summary>
        public ConfigDataHandler()
        {
            // setup the default job type, when the job type cannot be found in the config data
            this.jobType = "Default";
        }

        /// <summary>
        /// Escapes a value for use inside a quoted row filter literal.
        /// </summary>
        /// <param name="value">The value to escape.</param>
        /// <returns>The escaped value.</returns>
        private static string EscapeFilterValue(string value)
        {
            // Doubling each single quote keeps the value inside the quoted literal of a RowFilter
            // expression. A null value is passed through as null.
            return (value == null) ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// Create chiuld view.
        /// </summary>
        /// <param name="parentView">Parent view</param>
        /// <param name="relationName">The relation name</param>
        /// <param name="sortColumn">The sort column name</param>
        /// <param name="filter">Filter</param>
        /// <returns>A dataview with rows that match the filter.</returns>
        private static System.Data.DataView CreateChildView(System.Data.DataView parentView,
            string relationName,
            string sortColumn,
            string filter)
        {
            // Stays null when the parent has no rows or the relation does not exist, so callers
            // must treat null as "nothing found".
            System.Data.DataView childView = null;

            if ((parentView != null) && (parentView.Count > 0))
            {
                try
                {
                    // Only the first parent row is followed. If several rows match the parent
                    // filter, the rows after the first are ignored.
                    childView = parentView[0].CreateChildView(relationName);
                }
                catch (System.ArgumentException argEx)
                {
                    // Ignore exception.
                    System.Console.WriteLine(argEx.Message);
                }

                // An empty sort column never matches a column, so passing string.Empty returns the
                // child view unsorted and unfiltered.
                if ((childView != null) && (childView.Table.Columns.Contains(sortColumn)))
                {
                    // sort the dataview.
                    childView.Sort = sortColumn;

                    // The filter must not be null, because Length is read. An empty string means
                    // that every child row is kept.
                    if (filter.Length > 0)
                    {
                        // filter the view.
                        childView.RowFilter = sortColumn + "='" + EscapeFilterValue(filter) + "'";
                    }
                }
            }

            return childView;
        }

        /// <summary>
        /// Get the contact information.
        /// </summary>
        /// <param name="suppAddr">Support adress</param>
        private void GetContactInfo(SupportAddress suppAddr)
        {
            // The OTS view takes precedence over the Custom view. InitFilter fills only one of the
            // two, so at most one is non-null after a call.
            System.Data.DataView viewPointer = this.customSupportAddressView;

            if (this.otsSupportAddressView != null)
            {
                viewPointer = this.otsSupportAddressView;
            }

            // A row is assigned only when the address has none yet. A second call with the same
            // object does not switch it to another country's row.
            if ((viewPointer != null) && (viewPointer.Count > 0) && (suppAddr.SourceRow == null))
            {
                suppAddr.SourceRow = viewPointer[0].Row;
            }
        }

        /// <summary>
        /// Get the production information.
        /// </summary>
        /// <param name="prodInf">The production info</param>
        private void GetProductionInfo(ProductionInfo prodInf)
        {
            // Here Custom is tried before OTS, which is the reverse of the order in
            // GetContactInfo. Unlike that method, this one overwrites any existing SourceRow.
            System.Data.DataView viewPointer = this.customView;
            if (viewPointer == null)
            {
                viewPointer = this.otsView;
            }

            if ((viewPointer != null) && (viewPointer.Count > 0))
            {
                prodInf.SourceRow = viewPointer[0].Row;
            }
        }

        /// <summary>
        /// Contact information.
        /// </summary>
        /// <param name="suppAddr">The support address.</param>
        public void ContactInfo(SupportAddress suppAddr)
        {
            this.GetContactInfo(suppAddr);
        }

        /// <summary>
        /// Initialize the filter.
        /// </summary>
        /// <param name="countryID">The country ID</param>
        /// <param name="jobType">Job type.</param>
        /// <param name="deliverablesType">Deliverables type</param>
        /// <param name="configData">Configuration data.</param>
        public void InitFilter(string countryID, string jobType, DeliverablesType deliverablesType, System.Data.DataSet configData)
        {

            // reset all views before filtering.
            this.jobTypeView = null;
            // Clearing every view first means that an empty or null dataset leaves no views from
            // an earlier call. The old views are dropped without being disposed.
            this.countryView = null;
            this.customView = null;
            this.otsView = null;
            this.customSupportAddressView = null;
            this.otsSupportAddressView = null;

            if ((configData != null) && (configData.Tables.Count > 0))
            {
                // The field is replaced with the caller's value; on a miss the "Default" job type
                // is used instead.
                this.jobType = jobType;
                // The dataset must contain a "JobType" table whenever it has any tables at all.
                this.jobTypeView = new System.Data.DataView(configData.Tables["JobType"]);

                // sort the base table with job types by job type.
                this.jobTypeView.Sort = "Type";
                // filter the base table with job types by job type.
                this.jobTypeView.RowFilter = "Type='" + EscapeFilterValue(this.jobType) + "'";

                if (this.jobTypeView.Count == 0)
                {
                    // fall back to the default job type when the job type cannot be found.
                    this.jobType = "Default";
                    this.jobTypeView.RowFilter = "Type='" + EscapeFilterValue(this.jobType) + "'";
                }

                if ((this.jobTypeView != null) && (this.jobTypeView.Count > 0))
                {
                    // create the view representing the country rows for the job type
                    this.countryView = CreateChildView(this.jobTypeView, jobTypeCountryRelation, "ID", countryID);

                    // create the view representing the ots rows for the country
                    if (deliverablesType == DeliverablesType.Ots)
                    {
                        // An empty filter keeps every OTS row. Only the sort by emailAddress is
                        // applied, and the first row in that order is the one used later.
                        this.otsView = CreateChildView(this.countryView, countryOtsRelation, "emailAddress", string.Empty);
                        
                        this.otsSupportAddressView = CreateChildView(this.otsView, otsSupportAddressRelation, string.Empty, string.Empty);

                    }
                    else
                    {
                        // create the view representing the custom rows for the country
                        this.customView = CreateChildView(this.countryView, countryCustomRelation, "emailAddress", string.Empty);
                        
                        // Every deliverables kind other than Ots, including Unspecified, takes the
                        // Custom branch.
                        this.customSupportAddressView = CreateChildView(this.customView, customSupportAddressRelation, string.Empty, string.Empty);
                    }
                }
            }
        }


        /// <summary>
        /// Get production information
        /// </summary>
        /// <param name="prodInf">The production information.</param>
        public void ProductionInfo(ProductionInfo prodInf)
        {
            this.GetProductionInfo(prodInf);
        }

        /// <summary>
        /// Dispose the object, before the object is ready for collection by the garbage collector.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose the object, before the object is ready for collection by the garbage collector.
        /// </summary>
        /// <param name="disposing"></param>
        private void Dispose(bool disposing)
        {
            // The flag is set even when disposing is false, so a later Dispose(true) call will not
            // dispose the view.
            if (!this.isDiposed)
            {
                if (disposing)
                {
                    if (this.jobTypeView != null)
                    {
                        this.jobTypeView.Dispose();
                    }
                }
            }
            this.isDiposed = true;
        }
    }
}
