namespace MELTAZA.ELNOREN.Data
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Editable settings object bound to one DataRow. Setters raise PropertyChanged and write the
    /// new value back into that row.
    /// </summary>
    public class InfoBase
    {
        private EventHandler<OBPropertyChangedEventArgs> propChanged;
        private DataRow dataRow;
        private bool modified;
        private bool overwrite;
        /// <summary>
        /// Holds the Job type property.
        /// </summary>
        protected string jobType;
        /// <summary>
        /// Holds the country ID property.
        /// </summary>
        protected string countryID;
        /// <summary>
        /// Holds the deliverables property.
        /// </summary>
        protected DeliverablesType deliverables;

        /// <summary>
        /// The accessors lock on the instance, so concurrent subscribe and unsubscribe calls do not
        /// lose handlers.
        /// </summary>
        public event EventHandler<OBPropertyChangedEventArgs> PropertyChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.propChanged += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.propChanged -= value; }
        }

        /// <summary>
        /// Constructor with no parameters.
        /// </summary>
        public InfoBase()
        {
            // These defaults are "Default" and Ots. Several subclasses overwrite them in their own
            // constructors.
            this.jobType = "Default";
            this.countryID = "Default";
            this.deliverables = DeliverablesType.Ots;
        }

        /// <summary>
        /// Constructor with a DataRow.
        /// </summary>
        /// <param name="sourceRow">DataRow instance</param>
        public InfoBase(DataRow sourceRow) : this()
        {
            this.dataRow = sourceRow;
        }

        /// <summary>
        /// Called every time SourceRow is assigned. Overrides copy the row's columns into their
        /// fields.
        /// </summary>
        protected virtual void SetValues()
        {
        }

        /// <summary>
        /// dataRow must be set. Only string cells that parse as true or false count, and anything
        /// else gives false.
        /// </summary>
        protected bool GetBool(string fieldName)
        {
            bool returnValue = false;
            if (this.dataRow.Table.Columns.Contains(fieldName))
            {
                // Store it as a string.
                string tempStr = this.dataRow[fieldName] as string;
                bool tempBool;
                if ((tempStr != null) && (bool.TryParse(tempStr, out tempBool)))
                {
                    returnValue = tempBool;
                }
            }

            return returnValue;
        }

        protected DeliverablesType GetDeliverable(string fieldName)
        {
            // A missing column, a non-string cell or an unknown text all give Custom.
            DeliverablesType returnValue = DeliverablesType.Custom;
            if (this.dataRow.Table.Columns.Contains(fieldName))
            {
                // Store it as a string.
                string tempStr = this.dataRow[fieldName] as string;
                if (tempStr != null)
                {
                    if (StrEq(DeliverablesType.Custom.ToString(), tempStr))
                    {
                        returnValue = DeliverablesType.Custom;
                    }
                    else if (StrEq(DeliverablesType.Ots.ToString(), tempStr))
                    {
                        returnValue = DeliverablesType.Ots;
                    }
                    else if (StrEq(DeliverablesType.Unspecified.ToString(), tempStr))
                    {
                        returnValue = DeliverablesType.Unspecified;
                    }
                }
            }

            return returnValue;
        }

        /// <summary>
        /// A missing column gives an empty string. A DBNull cell also becomes an empty string
        /// through ToString.
        /// </summary>
        protected string GetValue(string fieldName)
        {
            string returnValue = string.Empty;
            if (this.dataRow.Table.Columns.Contains(fieldName))
            {
                // dataRow must not be null here, because it is used without a check.
                returnValue = this.dataRow[fieldName].ToString();
            }

            return returnValue;
        }

        /// <summary>
        /// String comparer.
        /// </summary>
        /// <param name="s1">String 1</param>
        /// <param name="s2">String 2</param>
        /// <returns>True if they are equal, else false</returns>
        protected static bool StrEq(string s1, string s2)
        {
            bool equal = false;

            if (String.Compare(s1, s2, StringComparison.OrdinalIgnoreCase) == 0)
            {
                equal = true;
            }

            return equal;
        }

        /// <summary>
        /// Notifies subscribers that a property has changed.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="propertyValue">Value of the property.</param>
        protected void NotifyPropertyChanged(string propertyName, string propertyValue)
        {
            // If the delegate is not null.
            if (this.propChanged != null)
            {   // notify
                this.propChanged(this, new OBPropertyChangedEventArgs(propertyName, propertyValue));
                // update the database row.
                this.UpdateDataRow(propertyName, propertyValue);
            }
        }

        /// <summary>
        /// Update the sourceRow with the new value.
        /// </summary>
        /// <param name="propertyName">Name of the property</param>
        /// <param name="propertyValue">value of the property.</param>
        private void UpdateDataRow(string propertyName, string propertyValue)
        {
            // The name is matched against the column name, so the names passed to
            // NotifyPropertyChanged must match the table's columns.
            if ((this.dataRow != null) && this.dataRow.Table.Columns.Contains(propertyName))
            {
                this.dataRow[propertyName] = propertyValue;
            }
        }

        /// <summary>
        /// Get/set the source row.
        /// </summary>
        [Browsable(false)]
        public DataRow SourceRow
        {
            get
            {
                return this.dataRow;
            }

            set
            {
                // Setting the row runs SetValues. Setters called from there may raise change
                // events and write back into the same row.
                this.dataRow = value;

                // read the values from the datarow.
                this.SetValues();
            }
        }

        /// <summary>
        /// Overwrite values.
        /// </summary>
        [Browsable(false), Category("Object settings"), Description("When set to true, values can be overwritten.")]
        public bool Overwrite
        {
            get
            {
                return this.overwrite;
            }
            set
            {
                this.overwrite = value;
            }
        }

        /// <summary>
        /// Set when properties are modified.
        /// </summary>
        [Browsable(false), Category("Object settings"), Description("Modified")]
        public bool Modified
        {
            get
            {
                return this.modified;
            }
            set
            {
                this.modified = value;
            }
        }

        /// <summary>
        /// Get/Set the job type.
        /// </summary>
        [Browsable(false), Category("Filter settings"), Description("Job type")]
        public string JobType
        {
            get
            {
                return this.jobType;
            }
            set
            {
                this.jobType = value;
            }
        }

        /// <summary>
        /// Get/set the country ID.
        /// </summary>
        [Browsable(false), Category("Filter settings"), Description("Country ID")]
        public virtual string CountryID
        {
            get
            {
                return this.countryID;
            }
            set
            {
                this.countryID = value;
            }
        }

        /// <summary>
        /// Get/set the deliverables
        /// </summary>
        [Browsable(false), Category("Filter settings"), Description("Deliverables")]
        public virtual DeliverablesType Deliverables
        {
            get
            {
                return this.deliverables;
            }
            set
            {
                this.deliverables = value;
            }
        }
    }

    /// <summary>
    /// An FieldNameAttribute instance.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class FieldNameAttribute : Attribute
    {
        private string fieldName = string.Empty;

        /// <summary>
        /// Constructor with one parameter, the name of the field.
        /// </summary>
        /// <param name="fieldName">The field name.</param>
        public FieldNameAttribute(string fieldName)
        {
            this.fieldName = fieldName;
        }

        /// <summary>
        /// Get the field name.
        /// </summary>
        public string FieldName
        {
            get
            {
                return this.fieldName;
            }
        }
    }
}
