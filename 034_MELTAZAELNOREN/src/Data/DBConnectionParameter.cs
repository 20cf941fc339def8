/*
 * Holds the settings for reaching a database and records whether any of them changed. Each
 * property setter compares the new value with the stored one and sets the modified flag only when
 * they differ, so assigning the same value again leaves the flag untouched; within this class only
 * the Modified setter clears it. Server and database names come from the stored fields when the
 * system value is 1 and are otherwise derived from the CE file path. The password is kept only in
 * encrypted form and is decrypted on each read of the plain property.
 */
using System;
using System.IO;
using MELTAZA.ELNOREN.Tools;

namespace MELTAZA.ELNOREN.Data
{
    /// <summary>
    /// Container for Parameter for connecting to the database
    /// </summary>
    public class DBConnectionParameter : MELTAZA.ELNOREN.Applications.IDBConnectionParameter
    {
        /// <summary>
        /// Every string starts as empty rather than null, so the name getters and StrEq comparisons
        /// begin from a known value. The modified flag is not set here, so a fresh instance does
        /// not count as changed.
        /// </summary>
        public DBConnectionParameter()
        {
            databaseSystem = 0; // 0=mssqlce
            dataBaseConnectionMethod = 0;
            serverName = "";
            databaseName = "";
            databaseUser = "";
            databasePasswordEncrypted = "";
            sqlCeFilename = "";
            databaseType = "";
            databaseAdvanced = false;
            settingsAreDefault = false;
        }

        private string serverName; // server 
        private string databaseName; // database
        private string databaseUser; // logon
        private string databasePasswordEncrypted; //password
        private string sqlCeFilename; //sqlcefilename
        private string databaseType; // databasetype

        private bool settingsAreDefault;
        private bool modified;
        public bool Modified
        {
            get { return modified; }
            set { modified = value; }
        }

        private int dataBaseConnectionMethod; // dataBasseConnectionMethod
        private int databaseSystem; // database system
        private bool databaseAdvanced; // Flag is true when showing advanced
        public bool DatabaseAdvanced
        {
            get { return databaseAdvanced; }
            set
            {
                if (databaseAdvanced != value)
                {
                    databaseAdvanced = value;
                    modified = true;
                }
            }
        }
        public string DatabaseFilename
        {
            get { return sqlCeFilename; }
            set
            {
                // The comparison ignores case, so changing only the letter case of the path, for
                // example "A.sdf" to "a.sdf", neither stores the new spelling nor sets modified.
                if (!StrEq(sqlCeFilename, value))
                {
                    sqlCeFilename = value;
                    modified = true;
                }
            }
        }

        public string ServerName
        {
            get
            {

                if (this.databaseSystem == 1)
                {
                    return serverName;
                }
                // For any system value other than 1, the name is the directory of the CE file, so
                // "C:\data\app.sdf" gives "C:\data". An empty path returns "" before Path is
                // called, while a null path still reaches Path.GetDirectoryName.
                if (sqlCeFilename != null && sqlCeFilename.Length == 0)
                {
                    return "";
                }
                return Path.GetDirectoryName(sqlCeFilename);
            }
            set
            {
                if (!StrEq(serverName, value))
                {
                    serverName = value;
                    modified = true;
                }
            }
        }
        public string DatabaseName
        {
            get
            {
                if (this.databaseSystem == 1)
                {
                    return databaseName;
                }
                // Outside system 1 this is the file part of the same path, for example "app.sdf".
                // The stored databaseName is then ignored, although its setter still updates the
                // field.
                return Path.GetFileName(sqlCeFilename);
            }
            set
            {
                if (!StrEq(databaseName, value))
                {
                    databaseName = value;
                    modified = true;
                }
            }
        }
        public string DatabaseUser
        {
            get { return databaseUser; }
            set
            {
                if (!StrEq(databaseUser, value))
                {
                    databaseUser = value;
                    modified = true;
                }
            }
        }
        public string DatabasePasswordPlain
        {
            get
            {

                // Decryption runs on every read, and this class keeps no plain copy of the
                // password.
                Crypto c = new Crypto();
                return c.DecryptPwd(this.databasePasswordEncrypted);
            }
            set
            {

                // The plain value is first turned into its encrypted form and then compared
                // ordinally with the stored text, so this check is case-sensitive, unlike the
                // other string properties.
                string newValue = Crypto.EncStr(value);
                if (!StrEq(newValue, this.databasePasswordEncrypted,false))
                {
                    databasePasswordEncrypted = newValue;
                    modified = true;
                }
            }
        }

        public string DatabasePasswordEncrypted
        {
            get { return databasePasswordEncrypted; }
            set
            {
                if (!StrEq(value, databasePasswordEncrypted,false))
                {
                    databasePasswordEncrypted = value;
                    modified = true;
                }
            }
        }
        public int DatabaseSystem
        {
            get { return databaseSystem; }
            set
            {
                if (databaseSystem != value)
                {
                    databaseSystem = value;
                    modified = true;
                }
            }
        }

        public int DataBaseConnectionMethod
        {
            get { return dataBaseConnectionMethod; }
            set
            {
                if (dataBaseConnectionMethod != value)
                {
                    dataBaseConnectionMethod = value;
                    modified = true;
                }
            }
        }
        public bool SettingsAreDefault
        {
            get { return settingsAreDefault; }
            set
            {
                if (settingsAreDefault != value)
                {
                    settingsAreDefault = value;
                    modified = true;
                }
            }
        }

        /// <summary>
        /// helper function for properties setter functions.
        /// Do a case insesitive string equal test.
        /// </summary>
        private static bool StrEq(string s1, string s2)
        {
            return StrEq(s1, s2, true);
        }


        private static bool StrEq(string s1, string s2, bool ignoreCase)
        {
            bool ret = false;

            if (ignoreCase)
            {
                // String.Compare treats two nulls as equal and null as less than any string, so
                // replacing null with "" counts as a change.
                if (String.Compare(s1, s2, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    ret = true;
                }
            }
            else if (String.Compare(s1, s2, StringComparison.Ordinal) == 0)
            {
                ret = true;
            }

            return ret;
        }
    }
}
