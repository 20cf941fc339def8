/*
 * Pairs a display label with a server name, both starting as empty strings so neither property
 * reads as null until it is assigned.
 */
using System.Data.Sql;
using System.ComponentModel;
using System.Windows.Forms;
using System.Security.Principal;

namespace DBManager
{
    public class ServerInfo 
    {
        string displayName;
        string serverName;

        public ServerInfo()
        {
            displayName = string.Empty;
            serverName = string.Empty;
        }
        public string DisplayName
        {
            get { return displayName; }
            set { displayName = value; }
        }
        public string ServerName
        {
            get { return serverName; }
            set { serverName = value; }
        }
        /// <summary>
        /// Returning only the display name means that formatting the object as text, such as an
        /// item in a Windows Forms list, shows the label and not ServerName.
        /// </summary>
        public override string ToString()
        {
            return displayName;
        }
   }
}
