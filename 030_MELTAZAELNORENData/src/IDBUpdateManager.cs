/*
 * Declares the contract for a database import component. Callers set server, database, credential,
 * path and job-type properties, then call the import methods. Events typed by the
 * OnImportProgress, OnEnsureCompatible and OnGetEditorPath delegates let the host react during the
 * work.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Data;
using System.Windows.Forms;

namespace MELTAZA.ELNOREN.Data
{
    public interface IDBUpdateManager
    {
        event OnImportProgress ImportProgress;
        event OnEnsureCompatible EnsureCompatible;
        event OnGetEditorPath GetEditorPath;
        void OpenUI();
        bool StartImport();
        bool InitImport();
        ArrayList JobTypes();
        int HomeCompanyID { get; set; }
        /// <summary>
        /// Get-only, so the implementation decides this value rather than callers.
        /// </summary>
        string DBGuid { get; }
        DataSet ImportDetails { get; set; }
        string ServerUserName { get; set; }
        bool ShowProgress { get; set; }
        string ServerUserPassword { get; set; }
        string ServerName { get; set; }
        string DataBaseName { get; set; }
        string DataBaseSource { get; set; }
        DBConnectionParameter ConnectionParameter { get; set; }
        /// <summary>
        /// Marked obsolete, so code that uses it gets a compiler warning pointing to OBRootPath.
        /// </summary>
        [Obsolete("PlugInPath propety is now obsolete. OBRootPath is used instead.")]
        string PlugInPath { get; set; }
        string OBRootPath { get; set; }
        ArrayList JobTypesToImport { get; set; }
        Form ParentForm { get; set; }
        OBTranslation Translation { get; set; }
        bool ImportCheck();
        /// <summary>
        /// Returned as read-only, so consumers cannot add or remove entries through it.
        /// </summary>
        ReadOnlyCollection<JobTypeImportStatus> JobTypesFromSourceDb { get; }
    }
}
