using System;

namespace MELTAZA.ELNOREN.Data
{
    /// <summary>
    /// Arguments for a job or state data changed event
    /// </summary>
    public class DataChangedEventArgs : EventArgs
    {
        #region Class Variables

        /// <summary>
        /// The key for the data item being changed.
        /// </summary>
        private string newKey;

        /// <summary>
        /// The value of the item being changed.
        /// </summary>
        private object value;

        /// <summary>
        /// The category of the item being changed.
        /// </summary>
        private Category cat;

        /// <summary>
        /// The editor of the item being changed (so object introducing change can event handle)
        /// </summary>
        private string currentEditor;

        /// <summary>
        /// Holds value of the property for the item being changed.
        /// </summary>
        private object previousValue;

        /// <summary>
        /// Used to cancel the change notified. Can be set by the event activated to inform the sender that the change must
        /// not occur. This is a bit of a hack for now since we don't do anything with it when informing events<BR/>
        /// Perhaps have event info loaded with the proposed data change id to track and respond to events to tell the sender?
        /// </summary>
        private bool cancelProposedChange;

        #endregion Class Variables.

        #region Constructors.

        /// <summary>
        /// Constructor that accepts the parameters
        /// </summary>
        /// <param name="key"></param>
        /// <param name="newValue"></param>
        /// <param name="previousValue"></param>
		/// <param name="cat"></param>
		/// <param name="editor"></param>
        public DataChangedEventArgs ( string key, object newValue, object previousValue, Category cat, string editor )
        {
            // Key, values, category and editor are fixed here. Only the cancel flag can change
            // after construction.
            this.newKey = key;
            this.value = newValue;
            this.cat = cat;
            this.currentEditor = editor;
            this.previousValue = previousValue;
        }

        /// <summary>
        /// The key of the value object. The key is unique for the old and new values.
        /// </summary>
        /// <returns></returns>
        public string Key
        {
            get { return newKey; }
        }

        /// <summary>
        /// The value of the item being changed.
        /// </summary>
        public object Data
        {
            get { return value; }
        }

        /// <summary>
        /// The value of the data item that the value is replacing.
        /// </summary>
        public object PreviousData
        {
            get { return previousValue; }
        }

        /// <summary>
        /// The category of the item being changed.
        /// </summary>
        public Category Category
        {
            get { return cat; }
        }

        /// <summary>
        /// The editor of the item being changed
        /// </summary>
        public string Editor
        {
            get { return currentEditor; }
        }

        /// <summary>
        /// Indicates if the data changed by this event (ie does new value equal previous value)
        /// </summary>
        public Boolean DataChanged
        {
            // Handlers can use this to skip work when a set only repeats the value already stored.
            get
            {
              // The following compares actual value rather than reference, introduced as an extra check when
              // one or other of the values is null to handle the following:
              //
              //      1) Values that are defaulted to "" when changed from null would otherwise flag a change
              //         and can result in a "jumping" dialog as it tries to edit the control against the data
              //
              //      2) More importantly as some controls such as grid columns edit cells - they attempt to move the cell editor to the default
              //         position originally when in the null field.
              if (previousValue == null || value == null)
              {
                // Both values null counts as no change.
                if (previousValue == null && value == null)
                {
                  return false;
                }
                // Null becoming an empty string also counts as no change, so a field first
                // defaulted to "" does not look edited. The rule runs one way only: null to ""
                // gives false, but "" to null gives true.
                if (previousValue == null && value is string && ((string)value).Length == 0)
                {
                  return false;
                }
                // Any other pairing with exactly one null is a change, for example null to 0.
                return true;
              }
              else
              {
                // Relies on the previous value's Equals, so boxed values compare by value only
                // when their types match. A boxed int 1 against a boxed long 1 reports a change.
                return !previousValue.Equals ( value );
              }
            }
        }

        /// <summary>
        /// Can be set by the event activated to inform the sender that the change must
        /// not occur. This is a bit of a hack for now since we don't do anything with it when informing events<BR/>
        /// Perhaps have event info loaded with the proposed data change id to track and respond to events to tell the sender?
        /// </summary>
        public Boolean CancelProposedChange
        {
            // This class only stores the flag, so it carries a handler's answer back to whoever
            // raised the event.
            get { return cancelProposedChange; }
            set { cancelProposedChange = value; }
        }

        #endregion Constructors.
    }
}
