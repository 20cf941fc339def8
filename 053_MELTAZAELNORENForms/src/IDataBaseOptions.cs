/*
 * Declares a database options contract whose implementers ask handlers, through events, for SQL
 * server lists, database lists, translations and connection tests, and which holds the backup
 * flag, connection parameters and application settings.
 */
using System;

namespace MELTAZA.ELNOREN.Forms
{
    public interface IDataBaseOptions
    {
        event EventHandler<ListSqlServerDatabaseEventArgs> GetDataBases;
        event EventHandler<MELTAZA.ELNOREN.Applications.GetTranslationEventArgs> GetTranslation;
        event EventHandler<TestConnectionEventArgs> TestConnection;
        event EventHandler<ListSqlServersEventArgs> GetSqlServers;

        bool EnableBackup { get; set; }
        MELTAZA.ELNOREN.Applications.IDBConnectionParameter ConnectionParameter { get; set; }
        MELTAZA.ELNOREN.Tools.IApplicationSettings AppSettings { get; set; }

        void TranslateUI();
    }
}
