/*
 * Carries the production settings of a country and fills them from a configuration row. Assigning
 * SourceRow runs SetValues, which pushes every column through the public setters;
 * ConfigDataHandler.GetProductionInfo does this with the first row of the custom view, or of the
 * OTS view when there is no custom view. Each setter takes a value only while its field is empty
 * or Overwrite is set, and ignores a value that differs only in case. Otherwise it marks the
 * object modified and calls NotifyPropertyChanged with the column name, which raises
 * PropertyChanged and, only when a handler is attached, writes the value back into that column of
 * SourceRow.
 */
namespace MELTAZA.ELNOREN.Data
{
    using System.ComponentModel;
    using System.Data;

    /// <summary>
    /// Information about a country.
    /// </summary>
    public class ProductionInfo : InfoBase
    {
        /// <summary>
        /// Each field holds the raw column text; an empty string means not yet set, and that is
        /// what lets the next load fill it.
        /// </summary>
        private string orderConfirmation;
        private string sendOrderAsFax;
        private string minProductionTime;
        private string shippingDateChooser;
        private string emailAddress;
        private string emailAlias;
        private string faxAllowed;
        private string emailAddressCC;
        private string emailAliasCC;
        private string partDeliveryAllowed;

        /// <summary>
        /// Constructor with no parameters.
        /// </summary>
        public ProductionInfo() : base()
        {
            // Every field starts empty because the setters treat an empty field as open for
            // writing.
            this.partDeliveryAllowed = string.Empty;
            this.minProductionTime = string.Empty;
            this.shippingDateChooser = string.Empty;
            this.emailAddress = string.Empty;
            this.emailAlias = string.Empty;
            this.faxAllowed = string.Empty;
            this.emailAddressCC = string.Empty;
            this.emailAliasCC = string.Empty;
            // Starting empty lets the first load from a row fill the fax and order confirmation
            // settings; until then they read as "false".
            this.sendOrderAsFax = string.Empty;
            this.orderConfirmation = string.Empty;
        }

        /// <summary>
        /// The parameterless constructor runs first, so every field is empty when SetValues reads
        /// the row, and every column present in the row is taken.
        /// </summary>
        public ProductionInfo(DataRow sourceRow) : this()
        {
            this.SourceRow = sourceRow;
        }

        [Category("Production Info"), Description("Part delivery"), FieldName("orderConfirmation")]
        public string OrderConfirmation
        {
            get
            {
                // An unset value reads as "false"; a stored value such as "true" is returned as
                // stored, with no parsing.
                return (this.orderConfirmation.Length == 0) ? "false" : this.orderConfirmation;
            }

            set
            {
                // Fill-once rule: when the field holds "yes" and Overwrite is false, setting "no"
                // is ignored; when Overwrite is true it becomes "no", Modified turns true and the
                // change is announced.
                if ((this.orderConfirmation.Length == 0) || Overwrite)
                {
                    // A value equal but for case, such as "TRUE" against "true", counts as no
                    // change and leaves Modified untouched.
                    if (!StrEq(this.orderConfirmation, value))
                    {
                        this.orderConfirmation = value;
                        this.Modified = true;
                        // The name passed here is both the event's property name and the SourceRow
                        // column that NotifyPropertyChanged updates, so it has to match the column
                        // spelling used in SetValues.
                        this.NotifyPropertyChanged("orderConfirmation", value);
                    }
                }
            }
        }

        [Category("Production Info"), Description("Part delivery"), FieldName("partDeliveryAllowed")]
        public string PartDeliveryAllowed
        {
            get
            {
                return this.partDeliveryAllowed;
            }

            set
            {
                // Follows the same fill-once rule as OrderConfirmation, but an unset value reads
                // back as an empty string, not "false".
                if ((this.partDeliveryAllowed.Length == 0) || this.Overwrite)
                {
                    if (!StrEq(this.partDeliveryAllowed, value))
                    {
                        this.partDeliveryAllowed = value;
                        this.Modified = true;
                        this.NotifyPropertyChanged("partDeliveryAllowed", value);
                    }
                }
            }
        }

        [Category("Production Info"), Description("Production time"), FieldName("minProductionTime")]
        public string MinProductionTime
        {
            get
            {
                return this.minProductionTime;
            }

            set
            {
                // The time is kept as text exactly as read; nothing here checks that it is a
                // number.
                if ((this.minProductionTime.Length == 0) || this.Overwrite)
                {
                    if (!StrEq(this.minProductionTime, value))
                    {
                        this.minProductionTime = value;
                        this.Modified = true;
                        this.NotifyPropertyChanged("minProductionTime", value);
                    }
                }
            }
        }

        [Category("Production Info"), Description("Shipping date"), FieldName("ShippingDateChooser")]
        public string ShippingDateChooser
        {
            get
            {
                return this.shippingDateChooser;
            }

            set
            {
                if ((this.shippingDateChooser.Length == 0) || this.Overwrite)
                {
                    if (!StrEq(this.shippingDateChooser, value))
                    {
                        this.shippingDateChooser = value;
                        this.Modified = true;
                        this.NotifyPropertyChanged("ShippingDateChooser", value);
                    }
                }
            }
        }

        [Category("Production Info"), Description("Email address"), FieldName("emailAddress")]
        public string EmailAddress
        {
            get
            {
                return this.emailAddress;
            }

            set
            {
                if ((this.emailAddress.Length == 0) || this.Overwrite)
                {
                    if (!StrEq(this.emailAddress, value))
                    {
                        this.emailAddress = value;
                        this.Modified = true;
                        this.NotifyPropertyChanged("emailAddress", value);
                    }
                }
            }
        }

        [Category("Production Info"), Description("Email alias"), FieldName("emailAlias")]
        public string EmailAlias
        {
            get
            {
                return this.emailAlias;
            }

            set
            {
                if ((this.emailAlias.Length == 0) || this.Overwrite)
                {
                    if (!StrEq(this.emailAlias, value))
                    {
                        this.emailAlias = value;
                        this.Modified = true;
                        this.NotifyPropertyChanged("emailAlias", value);
                    }
                }
            }
        }

        [Category("Production Info"), Description("Fax allowed"), FieldName("FaxAllowed")]
        public string FaxAllowed
        {
            get
            {
                return this.faxAllowed;
            }

            set
            {
                // FaxAllowed and SendOrderAsFax are independent fields; setting one never changes
                // the other.
                if ((this.faxAllowed.Length == 0) || this.Overwrite)
                {
                    if (!StrEq(this.faxAllowed, value))
                    {
                        this.faxAllowed = value;
                        this.Modified = true;
                        this.NotifyPropertyChanged("FaxAllowed", value);
                    }
                }
            }
        }

        [Category("Production Info"), Description("CC email address"), FieldName("emailAddressCC")]
        public string EmailAddressCC
        {
            get
            {
                return this.emailAddressCC;
            }

            set
            {
                if ((this.emailAddressCC.Length == 0) || this.Overwrite)
                {
                    if (!StrEq(this.emailAddressCC, value))
                    {
                        this.emailAddressCC = value;
                        this.Modified = true;
                        this.NotifyPropertyChanged("emailAddressCC", value);
                    }
                }
            }
        }

        [Category("Production Info"), Description("CC email alias"), FieldName("emailAliasCC")]
        public string EmailAliasCC
        {
            get
            {
                return this.emailAliasCC;
            }

            set
            {
                if ((this.emailAliasCC.Length == 0) || this.Overwrite)
                {
                    if (!StrEq(this.emailAliasCC, value))
                    {
                        this.emailAliasCC = value;
                        this.Modified = true;
                        this.NotifyPropertyChanged("emailAliasCC", value);
                    }
                }
            }
        }

        [Category("Production Info"), Description("When set to true, the order will be send as a fax."), FieldName("SendOrderAsFax")]
        public string SendOrderAsFax
        {
            get
            {
                // Like OrderConfirmation, an unset value reads as "false", so callers get a value
                // even before any row is loaded.
                return (this.sendOrderAsFax.Length == 0) ? "false" : this.sendOrderAsFax;
            }

            set
            {
                if ((this.sendOrderAsFax.Length == 0) || this.Overwrite)
                {
                    if (!StrEq(this.sendOrderAsFax, value))
                    {
                        this.sendOrderAsFax = value;
                        this.Modified = true;
                        this.NotifyPropertyChanged("SendOrderAsFax", value);
                    }
                }
            }
        }

        /// <summary>
        /// Reads the settings from the row's columns; a field already filled changes only while
        /// Overwrite is set.
        /// </summary>
        protected override void SetValues()
        {
            // GetValue yields an empty string for a column the row lacks, and for a DBNull cell,
            // whose text is empty; an empty value on an empty field compares equal and is skipped.
            this.MinProductionTime = this.GetValue("minProductionTime");
            this.ShippingDateChooser = this.GetValue("ShippingDateChooser");
            this.EmailAddress = this.GetValue("emailAddress");
            this.EmailAlias = this.GetValue("emailAlias");
            this.FaxAllowed = this.GetValue("FaxAllowed");
            this.EmailAddressCC = this.GetValue("emailAddressCC");
            this.EmailAliasCC = this.GetValue("emailAliasCC");
            // Each setter raises its own PropertyChanged event when its value is taken, so a
            // handler sees up to ten events per load, in this order.
            this.PartDeliveryAllowed = this.GetValue("partDeliveryAllowed");
            // An empty field accepts the row value on the first load.
            this.SendOrderAsFax = this.GetValue("SendOrderAsFax");
            // On a reload with Overwrite false, only fields that are still empty take the new
            // row's values; the others keep the earlier row's text even though SourceRow now
            // points at the new row.
            this.OrderConfirmation = this.GetValue("orderConfirmation");
        }
    }
}
