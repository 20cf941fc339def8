/*
 * Declares two contracts. One is for anything that can show a status message. The other is for a
 * database backup component that raises backup and translation events and is given its connection
 * and settings.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace MELTAZA.ELNOREN.Applications
{
    public interface IStatusUpdatable
    {
        void SetStatus(string statusMessage) ;
    }

    public interface IOBDataBaseBackup
    {
        event EventHandler<DataBaseBackupEventArgs> DataBaseBackup;
        event EventHandler<GetTranslationEventArgs> GetTranslation;

        IDBConnectionParameter ConnectionParameters
        {
            get;
            set;
        }

        /// <summary>
        /// The caller assigns the settings object through this setter.
        /// </summary>
        MELTAZA.ELNOREN.Tools.IApplicationSettings AppSettings
        {
            get;
            set;
        }

        void TranslateUI();
    }
}
