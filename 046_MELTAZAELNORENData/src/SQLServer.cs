/*
 * Holds one SQL Server entry as four strings, with the clustered flag and the version kept as
 * text, and ToString returning Name.
 */
using System;

namespace MELTAZA.ELNOREN.Data {
   public class SQLServer {
      #region Members
      private string name;
      private string instanceName;
      private string isClustered;
      private string version;
      #endregion Members

      #region Constructors
      public SQLServer() {
      }
      #endregion Constructors

      #region Properties
      public string Name {
         get { return name; }
         set { name = value; }
      }
      public string InstanceName {
         get { return instanceName; }
         set { instanceName = value; }
      }
      public string IsClustered {
         get { return isClustered; }
         set { isClustered = value; }
      }
      public string Version {
         get { return version; }
         set { version = value; }
      }

      #endregion Properties
      #region Methodos
      /// <summary>
      /// Any string conversion of the object, such as a list control's display, shows the name; a
      /// null Name yields null.
      /// </summary>
      public override string ToString() {
         return Name;
      }
      #endregion Methodos
   }
}
