/*
 * Holds a user's per-country email and delivery settings, backed by a data row. Assigning
 * SourceRow runs SetValues, which copies the row's columns into the fields and base properties
 * without change tracking. After that, the string properties follow the fill-once rule shared with
 * the other info types. Deliverables and the two boolean properties accept a change only when
 * Overwrite is set. Each accepted change sets Modified and raises PropertyChanged, which also
 * writes back to SourceRow when a handler is attached.
 */
namespace MELTAZA.ELNOREN.Data
{
    using System.Data;
    using System.ComponentModel;

    /// <summary>
    /// A class representing the user country settings.
    /// </summary>
    public class UserCountrySettings : InfoBase
    {
        private string emailAlias;
        private string emailAddress;
        private string ccEmailAlias;
        private string ccEmailAddress;
        private bool sentBy;
        private bool orderConfirmation;
        private DeliverablesType deliverables;

        /// <summary>
        /// Constructor with no paramters.
        /// </summary>
        public UserCountrySettings()
        {
            // Writes the protected jobType field set by the base constructor, replacing its
            // "Default" with an empty string.
            this.jobType = string.Empty;
            // CountryID goes through the override to the plain base setter, so clearing it raises
            // no event.
            this.CountryID = string.Empty;
            this.Deliverables = DeliverablesType.Custom;
            this.emailAlias = string.Empty;
            this.emailAddress = string.Empty;
            this.ccEmailAlias = string.Empty;
            this.ccEmailAddress = string.Empty;
        }

        /// <summary>
        /// The parameterless constructor runs first; assigning SourceRow then loads the row through
        /// SetValues.
        /// </summary>
        public UserCountrySettings(DataRow dr) : this()
        {
            this.SourceRow = dr;
        }


        protected override void SetValues()
        {    // setup the values.
            // CountryID uses the override, which stores the value without comparing or notifying,
            // so loading never marks the object modified.
            this.CountryID = this.GetValue("CountryID");
            this.emailAlias = this.GetValue("EmailAlias");
            this.emailAddress = this.GetValue("EmailAddress");
            this.ccEmailAddress = this.GetValue("CCEmailAddress");
            this.ccEmailAlias = this.GetValue("CCEmailAlias");
            // These values are stored directly so the row's data is loaded whatever
            // Overwrite is set to.
            base.Deliverables = this.GetDeliverable("Deliverables");
            // GetBool returns the parsed value only for a text cell that bool.TryParse accepts,
            // ignoring case and surrounding spaces; a missing column, a non-text cell, or text
            // such as "yes" gives false.
            this.orderConfirmation = this.GetBool("OrderConfirmation");
            this.sentBy = this.GetBool("SentBy");
        }

        /// <summary>
        /// Deliverables
        /// </summary>
        [Category("User Info"), Browsable(true), Description("Deliverables")]
        public override DeliverablesType Deliverables
        {
            // Reads the base field that SetValues filled with GetDeliverable. That method matches
            // "Custom", "Ots" or "Unspecified" ignoring case and gives Custom for anything else,
            // so "OffTheShelf" in the row loads as Custom.
            get
            {
                return base.Deliverables;
            }
            set
            {
                // Unlike the string properties, there is no first-fill allowance here: with
                // Overwrite false any change is ignored, for example setting Ots over Custom.
                if (this.Overwrite && base.Deliverables != value)
                {
                    base.Deliverables = value;
                    this.Modified = true;
                    // The enum name, such as "Ots", is what the event carries and, with a handler
                    // attached, what is written to a "Deliverables" column if SourceRow has one.
                    this.NotifyPropertyChanged("Deliverables", base.Deliverables.ToString());
                }
            }
        }

        /// <summary>
        /// Order confirmation
        /// </summary>
        [Category("User Info"), Browsable(true), Description("OrderConfirmation"), FieldName("orderConfirmation")]
        public bool OrderConfirmation
        {
            get
            {
                return this.orderConfirmation;
            }
            set
            {
                if (this.Overwrite && this.orderConfirmation != value)
                {
                    this.orderConfirmation = value;
                    this.Modified = true;
                    // bool.ToString gives "True" or "False", which GetBool can parse back on the
                    // next load.
                    this.NotifyPropertyChanged("orderConfirmation", this.orderConfirmation.ToString());
                }
            }
        }

        /// <summary>
        /// Sent by
        /// </summary>
        [Category("User Info"), Browsable(true), Description("SentBy"), FieldName("sentBy")]
        public bool SentBy
        {
            get
            {
                return this.sentBy;
            }
            set
            {
                // Follows the same Overwrite-only rule as OrderConfirmation.
                if (this.Overwrite && this.sentBy != value)
                {
                    this.sentBy = value;
                    this.Modified = true;
                    this.NotifyPropertyChanged("sentBy", this.sentBy.ToString());
                }
            }
        }

        /// <summary>
        /// CC email alias
        /// </summary>
        [Category("User Info"), Browsable(true), Description("CcEmailAlias"), FieldName("ccEmailAlias")]
        public string CcEmailAlias
        {
            get
            {
                return this.ccEmailAlias;
            }
            set
            {
                // Fill-once rule: an empty alias accepts any value; once it is set, a different
                // value, compared ignoring case, is taken only when Overwrite is true.
                if ((this.ccEmailAlias.Length == 0) || this.Overwrite)
                {   // compare the value to the working variable.
                    if (!StrEq(this.ccEmailAlias, value))
                    {
                        this.ccEmailAlias = value;
                        this.Modified = true;
                        this.NotifyPropertyChanged("ccEmailAlias", value);
                    }
                }
            }
        }

        /// <summary>
        /// Email address to CC emails to.
        /// </summary>
        [Category("User Info"), Browsable(true), Description("CcEmailAddress"), FieldName("ccEmailAddress")]
        public string CcEmailAddress
        {
            get
            {
                return this.ccEmailAddress;
            }
            set
            {
                if ((this.ccEmailAddress.Length == 0) || this.Overwrite)
                {   // compare the value to the working variable.
                    if (!StrEq(this.ccEmailAddress, value))
                    {
                        this.ccEmailAddress = value;
                        this.Modified = true;
                        this.NotifyPropertyChanged("ccEmailAddress", value);
                    }
                }
            }
        }

        /// <summary>
        /// Email address to send emails to. 
        /// </summary>
        [Category("User Info"), Browsable(true), Description("EmailAddress"), FieldName("emailAddress")]
        public string EmailAddress
        {
            get
            {
                return this.emailAddress;
            }
            set
            {
                // With an address already loaded and Overwrite false, a new address is dropped
                // silently and Modified stays as it was.
                if ((this.emailAddress.Length == 0) || this.Overwrite)
                {   // compare the value to the working variable.
                    if (!StrEq(this.emailAddress, value))
                    {
                        this.emailAddress = value;
                        this.Modified = true;
                        this.NotifyPropertyChanged("emailAddress", value);                  
                    }
                }
            }
        }

        /// <summary>
        /// Alias for sending emails to.
        /// </summary>
        [Category("User Info"), Browsable(true), Description("EmailAlias"), FieldName("emailAlias")]
        public string EmailAlias
        {
            get
            {
                return this.emailAlias;
            }
            set
            {
                if ((this.emailAlias.Length == 0) || this.Overwrite)
                {   // compare the value to the working variable.
                    if (!StrEq(this.emailAlias, value))
                    {
                        this.emailAlias = value;
                        this.Modified = true;
                        this.NotifyPropertyChanged("emailAlias", value);
                    }
                }
            }
        }

        /// <summary>
        /// Get country ID.
        /// </summary>
        [Category("User Info"), Browsable(true), Description("Country ID"), FieldName("countryID")]
        public override string CountryID
        {
            get
            {
                return base.CountryID;
            }
            set
            {
                // Unlike CountryInfo.CountryID, this setter does not compare, does not mark the
                // object modified and does not raise PropertyChanged, so edits to it are not
                // written back to SourceRow.
                base.CountryID = value;
            }
        }
    }
}
