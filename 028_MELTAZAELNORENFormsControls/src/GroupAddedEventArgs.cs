using System;

namespace MELTAZA.ELNOREN.Forms.Controls
{
    /// <summary>
    /// GroupAdded event arguments class
    /// </summary>
    public class GroupAddedEventArgs : EventArgs
    {
        #region Member variables
        private int groupID;
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public GroupAddedEventArgs()
        {
            // -1 means no group ID has been given.
            this.groupID = -1;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="groupID">GroupID of recently added group</param>
        public GroupAddedEventArgs(int groupID) : this()
        {
            // Runs after the default constructor, so this replaces the -1.
            this.groupID = groupID;
        }
        #endregion

        #region Public properties
        /// <summary>
        /// Gets/sets the GroupID of the recently added group
        /// </summary>
        /// <value>Recently added group's identifier</value>
        public int GroupID
        {
            get { return this.groupID; }
            set { this.groupID = value; } 
        }
        #endregion
    }
}
