/*
 * Carries an event identifier and a list of values as event data; both constructors start from
 * that identifier and fill Values, either from one wrapped value or from a whole list.
 */
namespace MELTAZA.ELNOREN.Applications
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    public class GenericPluginEventArgs : EventArgs
    {
        #region Private members

        private string eventID;
        private List<object> values;

        #endregion

        #region Constructors

        public GenericPluginEventArgs(string eventID, object value)
            : base()
        {
            this.eventID = eventID;
            this.values = new List<object>();
            // A null value still yields a list holding one null entry, so Values.Count is 1.
            this.values.Add(value);
        }

        public GenericPluginEventArgs(string eventID, List<object> values)
            : base()
        {
            this.eventID = eventID;
            // The caller's list is stored without copying, so later changes to it show through
            // Values, and a null list stays null.
            this.values = values;
        }

        #endregion

        #region Public properties

        public string EventID
        {
            get { return this.eventID; }
            set { this.eventID = value; }
        }

        public List<object> Values
        {
            get { return this.values; }
            set { this.values = value; }

        }

        #endregion



    }
}
