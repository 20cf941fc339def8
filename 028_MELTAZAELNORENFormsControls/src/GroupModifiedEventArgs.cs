using System;

namespace MELTAZA.ELNOREN.Forms.Controls
{
    /// <summary>
    /// GroupModified event arguments class
    /// </summary>
    public class GroupModifiedEventArgs : EventArgs
    {
        #region Member variables
        private int groupID;
        private string groupName;
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public GroupModifiedEventArgs()
        {
            this.groupID = -1;
            // Starts as an empty string, not null, when no name is given.
            this.groupName = String.Empty;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="groupID">GroupID of recently modified group</param>
        /// <param name="groupName">Name of the modified group</param>
        public GroupModifiedEventArgs(int groupID, string groupName) : this()
        {
            this.groupID = groupID;
            // A null passed here replaces the empty default.
            this.groupName = groupName;
        }
        #endregion

        #region Public properties
        /// <summary>
        /// Gets/sets the GroupID of the recently modified group
        /// </summary>
        /// <value>Recently modified group's identifier</value>
        public int GroupID
        {
            get { return this.groupID; }
            set { this.groupID = value; }
        }

        /// <summary>
        /// Gets/sets the name of the recently modified group
        /// </summary>
        /// <value>Group's name</value>
        public string GroupName
        {
            get { return this.groupName; }
            set { this.groupName = value; }
        }
        #endregion
    }
}
