/*
 * Holds a support contact address that is read from a configuration row and edited through a
 * property grid. Unlike ProductionInfo, SetValues copies each column straight into its field.
 * Loading a row therefore replaces every value whatever Overwrite is, leaves Modified as it was
 * and raises no events. Edits after loading go through the setters, which follow the fill-once
 * rule: a change is taken only while the field is empty or Overwrite is set, and it then marks the
 * object modified and raises PropertyChanged under the column name.
 */
namespace MELTAZA.ELNOREN.Data
{
    using System.ComponentModel;
    using System.Data;

    /// <summary>
    /// Names ContactName as the property a property grid selects first.
    /// </summary>
    [DefaultProperty("ContactName")]
    public class SupportAddress : InfoBase
    {
        private string contactName;
        private string address1;
        private string address2;
        private string address3;
        private string telephone;
        private string fax;
        private string email;

        /// <summary>
        /// Constructor with no parameters.
        /// </summary>
        public SupportAddress() : base()
        {
            // Fields start empty so the setters accept a first value before any row is loaded.
            this.contactName = string.Empty;
            this.address1 = string.Empty;
            this.address2 = string.Empty;
            this.address3 = string.Empty;
            this.telephone = string.Empty;
            this.fax = string.Empty;
            this.email = string.Empty;
        }

        /// <summary>
        /// Constructor with one parameter.
        /// </summary>
        /// <param name="sourceRow">A DataRow instance.</param>
        public SupportAddress(DataRow sourceRow) : this()
        {
            // ConfigDataHandler.GetContactInfo assigns SourceRow only while it is still null, so
            // an address built with a row keeps that row and its values through later lookups.
            this.SourceRow = sourceRow;
        }

        [Category("Support Address"), Description("Contact name"), FieldName("ContactName")]
        public string ContactName
        {
            get
            {
                return this.contactName;
            }

            set
            {
                // Fill-once rule: a contact name that is already set stays unchanged when a
                // different name is assigned with Overwrite false; with Overwrite true the new
                // name is stored and the change is announced.
                if ((this.contactName.Length == 0) || this.Overwrite)
                {
                    // Values equal apart from case count as no change, so changing "Main St" to
                    // "MAIN ST" stores nothing.
                    if (!StrEq(this.contactName, value))
                    {
                        this.contactName = value;
                        this.Modified = true;
                        // NotifyPropertyChanged writes the value into the ContactName column of
                        // SourceRow only when a PropertyChanged handler is attached.
                        this.NotifyPropertyChanged("ContactName", value);

                    }
                }
            }
        }

        [Category("Support Address"), Description("Street"), FieldName("Address1")]
        public string Address1
        {
            get
            {
                return this.address1;
            }

            set
            {
                if ((this.address1.Length == 0) || this.Overwrite)
                {
                    if (!StrEq(this.address1, value))
                    {
                        this.address1 = value;
                        this.Modified = true;
                        this.NotifyPropertyChanged("Address1", value);
                    }
                }
            }
        }

        [Category("Support Address"), Description("City"), FieldName("Address2")]
        public string Address2
        {
            get
            {
                return this.address2;
            }

            set
            {
                if ((this.address2.Length == 0) || this.Overwrite)
                {
                    if (!StrEq(this.address2, value))
                    {
                        this.address2 = value;
                        this.Modified = true;
                        this.NotifyPropertyChanged("Address2", value);
                    }
                }
            }
        }

        [Category("Support Address"), Description("Zip"), FieldName("Address3")]
        public string Address3
        {
            get
            {
                return this.address3;
            }

            set
            {
                if ((this.address3.Length == 0) || this.Overwrite)
                {
                    if (!StrEq(this.address3, value))
                    {
                        this.address3 = value;
                        this.Modified = true;
                        this.NotifyPropertyChanged("Address3", value);
                    }
                }
            }
        }

        [Category("Support Address"), Description("Fax number"), FieldName("Fax")]
        public string Fax
        {
            get
            {
                return this.fax;
            }

            set
            {
                // Fax, Telephone and Email follow the same rule; none of the setters checks the
                // format of the text.
                if ((this.fax.Length == 0) || this.Overwrite)
                {
                    if (!StrEq(this.fax, value))
                    {
                        this.fax = value;
                        this.Modified = true;
                        this.NotifyPropertyChanged("Fax", value);
                    }
                }
            }
        }

        [Category("Support Address"), Description("Phone number"), FieldName("Telephone")]
        public string Telephone
        {
            get
            {
                return this.telephone;
            }

            set
            {
                if ((this.telephone.Length == 0) || this.Overwrite)
                {
                    if (!StrEq(this.telephone, value))
                    {
                        this.telephone = value;
                        this.Modified = true;
                        this.NotifyPropertyChanged("Telephone", value);
                    }
                }
            }
        }

        [Category("Support Address"), Description("Email address"), FieldName("Email")]
        public string Email
        {
            get
            {
                return this.email;
            }

            set
            {
                if ((this.email.Length == 0) || this.Overwrite)
                {
                    if (!StrEq(this.email, value))
                    {
                        this.email = value;
                        this.Modified = true;
                        this.NotifyPropertyChanged("Email", value);
                    }
                }
            }
        }

        protected override void SetValues()
        {
            // Writing the fields directly skips the Length check, StrEq and NotifyPropertyChanged,
            // so a row load neither marks the object modified nor writes anything back to the row.
            this.contactName = this.GetValue("ContactName");
            this.address1 = this.GetValue("Address1");
            this.address2 = this.GetValue("Address2");
            this.address3 = this.GetValue("Address3");
            this.telephone = this.GetValue("Telephone");
            this.fax = this.GetValue("Fax");
            // A column missing from the row yields an empty string, which clears any value the
            // field held before this row was assigned.
            this.email = this.GetValue("Email");
        }
    }
}
