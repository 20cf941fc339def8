using System;

namespace MELTAZA.ELNOREN.Data
{
    /// <summary>
    /// The order step of the import. Orders of version 4 export databases are not imported
    /// (DBUpdate.GetOrders does nothing), so the step holds only the cancel flag that DBUpdate
    /// hands on to each step whose progress it forwards.
    /// </summary>
    internal class OrderImport
    {
        private bool cancelImport;

        /// <summary>
        /// Property liesst das CancelImport-Flag
        /// </summary>
        public bool CancelImport
        {
            get
            {
                return cancelImport;
            }
            set
            {
                cancelImport = value;
            }
        }
    }
}
