using System;

namespace MELTAZA.Vienna.OBComLib
{
    /// <summary>
    /// Contains the data specific to the ConnectionStateChangedEventArgs event
    /// </summary>
    public class ConnectionStateChangedEventArgs : EventArgs
    {
        private ConnectionState newState;

        /// <summary>
        /// Creates an instance of the ConnectionStateChangedEventArgs class
        /// </summary>
        public ConnectionStateChangedEventArgs(ConnectionState newState)
        {
            this.newState = newState;
        }

        /// <summary>
        /// Get the new ConnectionState after the connection state change event was fired.
        /// </summary>
        public ConnectionState NewState
        {
            get { return this.newState; }
        }
    }
}
