/*
 * Holds a country ID as an editable property for a property grid; a change that is more than a
 * difference in letter case marks the object modified and raises a change event under the row
 * column name "ID".
 */
namespace MELTAZA.ELNOREN.Data
{
    using System.ComponentModel;

    public class CountryInfo : InfoBase
    {
        private string countryID;

        /// <summary>
        /// Constructor with no parameters.
        /// </summary>
        public CountryInfo()
        {
            this.countryID = string.Empty;
        }

        /// <summary>
        /// Constructor with the country ID.
        /// </summary>
        /// <param name="countryID"></param>
        public CountryInfo(string countryID)
        {
            this.countryID = countryID;
        }

        [Category("Country Info"), Browsable(true), Description("Country Info"), FieldName("ID")]
        public override string CountryID
        {
            get
            {
                return this.countryID;
            }
            set
            {
                // StrEq ignores case, so changing "se" to "SE" counts as no change and raises
                // nothing.
                if (!StrEq(this.countryID, value))
                {
                    this.countryID = value;
                    this.Modified = true;
                    this.NotifyPropertyChanged("ID", value);
                }
            }
        }
    }
}
