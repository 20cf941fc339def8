/*
 * Looks up translated strings by numeric text ID and language column, either from a
 * password-protected OLE DB database through table [HAM] or from an encrypted, binary-serialized
 * DataSet file. The constructor picks the source; file mode loads the DataSet lazily on the first
 * lookup. Lookups return the text, "?"+ID when no text exists or "#"+ID on an internal error, and
 * the overloads taking a default turn these markers into "marker: default". An optional cache is
 * filled only from database results, and failed lookups can be appended to a shared log file.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Security.Cryptography;
using MELTAZA.ELNOREN.Tools;
using System.Globalization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization;
using System.Reflection;

namespace MELTAZA.ELNOREN.Data
{
    public class OBTranslation : IOBTranslation, IDisposable
    {
        // Class Vars

        private static bool logging = false;
        /// <summary>
        /// Path of the database or encrypted file; also written, without extension, into each log
        /// line.
        /// </summary>
        private String dbPathName = "";
        /// <summary>
        /// Stays null in file mode, which is why OpenConnection returns false there.
        /// </summary>
        private OleDbConnection connection;
        private String language;

        // cache the text entries
        private System.Collections.Hashtable cachedText;
        /// <summary>
        /// Keys in cachedText have the form "k"+ID+":"+language, e.g. "k42:English"; values are the
        /// raw database text, so a cached empty string stands for a known-missing entry. Caching
        /// stays off until CacheText is set.
        /// </summary>
        private bool cacheText = false;
        /// <summary>
        /// Set once by the constructor; true selects the encrypted DataSet file instead of the
        /// database.
        /// </summary>
        private bool xmlData = false;
        /// <summary>
        /// Loaded on the first file-mode lookup and reused afterwards; while the file cannot be
        /// read it stays null and loading is tried again on every lookup.
        /// </summary>
        DataSet translationSet;

        // Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="pathName"></param>
        public OBTranslation(String pathName)
            :this(pathName, "English", false)
        {
        }
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="pathName"></param>
        /// <param name="initialLanguage"></param>
        public OBTranslation(String pathName, String initialLanguage)
            : this(pathName, initialLanguage, false)
        {
        }

        public OBTranslation(String pathName, String initialLanguage, bool xml)
        {
            // logging is static, so each new instance resets it for all instances before the
            // machine setting is read again.
            logging = false;
            cachedText = new System.Collections.Hashtable();
            dbPathName = pathName;
            language = initialLanguage;

            // Database mode only builds the connection through init, which throws
            // FileNotFoundException for a missing file; file mode only checks here that the file
            // exists.
            if (!xml)
            {
                xmlData = false;
              init();  
            }
            else
            {
                xmlData = true;
                if (!File.Exists(dbPathName))
                    throw new FileNotFoundException("Text database '" + dbPathName + "' not found", dbPathName);
            }
            
            
            // determine whether errors should be logged

            IApplicationSettings ams = new ApplicationSettings(System.Reflection.Assembly.GetEntryAssembly().GetName(), "CommonSettings.config");
            // When the machine setting TranslationErrorLogging is true, writeErrorLog appends
            // failed IDs; otherwise it returns at once.
            if (ams.getMachineSettingBoolean("TranslationErrorLogging", false))
            {
                // all executables that set TranslationErrorLogging = true
                // will log errors for the same translation files
                logging = true;
            }
            
        }


        /// <summary>
        /// Builds, but does not open, the OLE DB connection; called from the constructor and again
        /// by the pathname setter.
        /// </summary>
        private void init()
        {
            if (File.Exists(dbPathName))
            {

                // create the db connection
                connection = new OleDbConnection(
                    "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbPathName +
                    ";Jet OLEDB:Database Password=CHANGEME;");
            }
            else
            {
                throw new FileNotFoundException("Text database '" + dbPathName + "' not found", dbPathName);
            }

        }
        /// <summary>
        /// Opens connection
        /// </summary>
        /// <returns> True if success AND database is intialized(not null) </returns>
        public bool OpenConnection()
        {
            // Returns true when the connection was already open or opens now, false when there is
            // no connection. Exceptions from Open are not caught.
            bool didSucceed = false;
            if (connection != null)
            {
                if (connection.State != ConnectionState.Open)
                {
                    connection.Open();
                    if (connection.State == ConnectionState.Open)
                    {
                        didSucceed = true;
                    }
                }
                else if (connection.State == ConnectionState.Open)
                {
                    didSucceed = true;
                }
            }
            return didSucceed;
        }


        /// <summary>
        /// True only when an open connection was closed by this call; false if there was none or it
        /// was not open.
        /// </summary>
        public bool CloseConnection()
        {
            bool returnValue = false;
            if ((connection != null) && (connection.State == ConnectionState.Open))
            {
                connection.Close();
                if ((connection.State == ConnectionState.Closed))
                {
                    returnValue = true;
                }
            }
            return returnValue;
        }
        

        /// <summary>
        /// Reads the whole file through a DES decryptor and deserializes a DataSet from it with
        /// BinaryFormatter. A missing file or any exception during decryption or deserialization
        /// gives null, which GetTextTranslation treats as an internal error.
        /// </summary>
        public DataSet openEncryptedXML()
        {
            if (!File.Exists(dbPathName))
                return null;

            DataSet ds = null;
            FileStream fileStream =
                new FileStream(dbPathName, FileMode.Open,
                    FileAccess.Read);
            try
            {
                DESCryptoServiceProvider cryptoProvider =
                    new DESCryptoServiceProvider();
                cryptoProvider.Key = System.Text.Encoding.ASCII.GetBytes("CHANGEME");
                cryptoProvider.IV = System.Text.Encoding.ASCII.GetBytes("CHANGEME");

                System.Security.Cryptography.CryptoStream cryptoStream =
                    new CryptoStream(fileStream,
                        cryptoProvider.CreateDecryptor(),
                        System.Security.Cryptography.CryptoStreamMode.Read);

                BinaryFormatter binaryFormatter = new BinaryFormatter(null,
                    new StreamingContext(StreamingContextStates.File));

                using (StreamReader reader = new StreamReader(cryptoStream))
                {
                    ds = (DataSet)binaryFormatter.Deserialize(reader.BaseStream);
                    reader.Close();
                }
                fileStream.Close();
            }
            catch (Exception) { return null; }
            return ds;
        }

        /// <summary>
        /// Gets the translation of the given id, returning the default value if not found
        /// </summary>
        /// <param name="id">The text ID</param>
        /// <param name="defVal">The value to return if not found</param>
        /// <returns>The translation of the given text id</returns>
        public String GetTranslation(int id, String defVal)
        {
            String tmp;

            
            // The int ID widens to long and selects GetTranslation(long), which uses the current
            // language.
            tmp = GetTranslation(id);
           
            return CheckTranslation(tmp, defVal);
        }

        /// <summary>
        /// Gets the translation for the passed text id using the textlang as the language,
        /// if not found then returns the defVal
        /// </summary>
        /// <param name="id">text id</param>
        /// <param name="defVal">default value</param>
        /// <param name="language">The language of the translation</param>
        /// <returns></returns>
        public String GetTranslation(int id, String defVal, String language)
        {
            // An empty language falls back to the current language; language must not be null
            // here.
            if (language.Length == 0)
            {
                language = this.language;
            }

            String tmp = GetTextTranslation(id, language);

            return CheckTranslation(tmp, defVal);
        }

        /// <summary>
        /// Only the first character is tested: "?" means not found and "#" means an internal error,
        /// and both come back as marker plus default. Example: trans "?42" with defVal "Cancel"
        /// gives "?42: Cancel", while trans "Abbrechen" is returned unchanged.
        /// </summary>
        private static String CheckTranslation(String trans, string defVal)
        {   
            String retVal = defVal;
            if (trans.IndexOf("?", 0, 1) == 0)
            {
                // the translation was not found
                retVal = trans + ": " + defVal;
            }
            else if (trans.IndexOf("#", 0, 1) == 0)
            {
                // an internal error occurred while reading the translation
                retVal = trans + ": " + defVal;
            }
            else
            {
                // the translation was found
                retVal = trans;
            }
            return retVal;

        }

        /// <summary>
        /// Gets the translation for the passed text id
        /// </summary>
        /// <param name="textID">text id</param>
        /// <returns></returns>
        public String GetTranslation(long textID)
        {
                // use the current language as the language
            return GetTextTranslation(textID, language);
        }
        /// <summary>
        /// Returns the text translation for the given text id in the passed language
        /// </summary>
        /// <param name="textID"></param>
        /// <param name="language"></param>
        /// <returns></returns>
        private String GetTextTranslation(long textID, String language)
        {

            // determine if we opened the connection to close it later
            bool closeConnection = false;
            object retValObj;
            String retVal = null;

            // A cache hit sets retVal, which keeps the database query below from running; a cached
            // empty string becomes the missing marker.
            if (cacheText)
            {
                if (cachedText.ContainsKey("k" + textID + ":" + language))
                {
                    retVal = (String)(cachedText["k" + textID + ":" + language]);
                    if (retVal == "")
                    {
                        // an empty cached entry means missing text
                        retVal = "?" + textID;
                    }
                }
            }

            // query db for the text string
            if (xmlData)
            {
                // File mode always searches the DataSet, and each failure returns at once with its
                // marker after a log entry; the cache is not filled on this path.
                if (translationSet == null)
                    translationSet = openEncryptedXML();

                if (translationSet == null)
                {
                    writeErrorLog(textID);
                    return ("#" + textID);
                }

                // Exactly one row must match the ID; zero or several matching rows count as not
                // found.
                DataRow[] dr = translationSet.Tables[0].Select("TextID=" + textID);
                if (dr.Length != 1)
                {
                    // did not find the translation, so return default with ?
                    writeErrorLog(textID);
                    return ("?" + textID);
                }
                DataRow r = dr[0];
                try
                {
                    // Indexing by a language that is not a column throws, and the catch turns that
                    // into "#"+ID.
                    retValObj = r[language];
                    if ((retValObj == null) || (retValObj is DBNull))
                    {
                        writeErrorLog(textID);
                        return ("?" + textID);
                    }
                    retVal = (String)(retValObj);
                    if (retVal.Length == 0)
                    {
                        writeErrorLog(textID);
                        return ("?" + textID);
                    }
                }
                catch (Exception) { writeErrorLog(textID); return ("#" + textID); }

            }

            // Database mode runs only when no cached value was found and a connection exists; when
            // neither applies, null is returned.
            if (!xmlData && (retVal == null) && (connection != null))
            {
                // The language is placed between square brackets as a column name, so a name
                // containing "]" is refused as an internal error.
                if (language != null && language.IndexOf(']') >= 0)
                {
                    // a column name cannot contain a closing bracket
                    return ("#" + textID);
                }

                // For ID 42 and language English the query is SELECT [English] FROM [HAM] WHERE
                // TextID=42; ExecuteScalar returns the first column of the first row, or null when
                // no row matches.
                OleDbCommand command =
                new OleDbCommand("SELECT [" + language + "] FROM [HAM] WHERE TextID="
                + textID, connection);

                // A connection opened here is closed again in the finally block; one that was
                // already open is left open for the caller.
                if (connection.State == ConnectionState.Closed)
                {
                    // need to open connection
                    OpenConnection();
                    closeConnection = true;
                }
                try
                {
                    retValObj = command.ExecuteScalar();
                    if ((retValObj != null) && (retValObj.GetType() != typeof(System.DBNull)))
                    {
                        retVal = (String)(retValObj);
                        // Only non-null results are cached, empty strings included, so a row
                        // without text is not queried again while an absent row is queried on
                        // every call.
                        if (cacheText)
                        {
                            cachedText.Add("k" + textID + ":" + language, retVal);
                        }
                        // sometimes the result is an empty string which
                        // indicates that this column may not exist for an
                        // existing entry so we have to check it
                        if (retVal == "")
                        {
                            // return missing text ?TextID
                            retVal = "?" + textID;
                        }
                    }
                    else
                    {
                        // did not find the translation, so return default with ?
                        retVal = "?" + textID;
                    }
                }
                catch (OleDbException)
                {
                    // return internal error #ID (error in SELECT)
                    retVal = "#" + textID;

                }
                finally
                {
                    if (closeConnection)
                    {
                        CloseConnection();
                    }
                }
            }
            return (retVal);
        }

        /// <summary>
        /// Treats every column of the first table as a language name, except textid, glossaryid and
        /// glossarytextid compared case-insensitively. Database mode loads only the schema of [HAM]
        /// with FillSchema, no rows; file mode decrypts the whole file.
        /// </summary>
        public String[] getAvailableLanguages()
        {
            DataSet srcSchema = new DataSet();;
            string sqlCommand;
            ArrayList al = new ArrayList();
            if (!xmlData)
            {
                sqlCommand = "SELECT * FROM [HAM]";
                OleDbDataAdapter adapter = new OleDbDataAdapter(sqlCommand, connection);
                adapter.FillSchema(srcSchema, SchemaType.Source, "HAM");
            }
            else
            {
                srcSchema = openEncryptedXML();
            }
            foreach (DataColumn c in srcSchema.Tables[0].Columns)
            {
                String strColName = c.ColumnName;
                if (string.Compare("textid",strColName,StringComparison.InvariantCultureIgnoreCase) != 0
                    && string.Compare("glossaryid", strColName, StringComparison.InvariantCultureIgnoreCase) != 0
                    && string.Compare("glossarytextid", strColName, StringComparison.InvariantCultureIgnoreCase) != 0)
                {
                    al.Add(c.ColumnName);
                }
            }
            return (String[])(al.ToArray(typeof(String)));
        }

        /// <summary>
        /// Returns the first language, in column order, that the current culture's native name
        /// starts with, ignoring case. Example: NativeName "Deutsch (Deutschland)" matches column
        /// "Deutsch". Returns an empty string when nothing matches.
        /// </summary>
        public string getDefaultLanguage()
        {
            String[] strLanguages = getAvailableLanguages();
            String curLang = System.Globalization.CultureInfo.CurrentCulture.NativeName;
            foreach (String cult in strLanguages)
            {
                if (curLang.StartsWith(cult, StringComparison.InvariantCultureIgnoreCase))
                {
                    return cult;
                }
            }
            return String.Empty;
        }

        /// <summary>
        /// Write a translation error to log file
        /// </summary>
        /// <param name="textID"></param>
        private void writeErrorLog(long textID)
        {
            // Appends one line per call to a fixed file under the common application data folder:
            // timestamp, database file name without extension, current language and ID. The
            // instance's current language is written even when the lookup used another language.
            if (!logging)
                return;
            String path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"EvvoDor\DataStation\MissingTranslationsLog.txt");

            StreamWriter logFile = new StreamWriter(path, true);
            logFile.WriteLine(DateTime.Now.ToString() + " " + Path.GetFileNameWithoutExtension(dbPathName) + " " + language + " " + textID);
            logFile.Flush();
            logFile.Close();


        }

        /// <summary>
        /// Returns the entire translation set.
        /// </summary>
        public DataSet getAllTranslations()
        {
            // TextID becomes the primary key so rows can be matched when the set is passed back to
            // updateDB. Fill or key errors go to standard error, and the returned set may then be
            // empty or without a key.
            string selectStr = "SELECT * FROM [HAM] ORDER BY TextID";

            OleDbCommand selectCmd = new OleDbCommand(selectStr, connection);

            OleDbDataAdapter da = new OleDbDataAdapter();

            da.SelectCommand = selectCmd;

            DataSet ds = new DataSet();
            try
            {
                // the ds must have a primary key for updates to work
                da.Fill(ds, "HAM");
                ds.Tables["HAM"].PrimaryKey = new DataColumn[] { ds.Tables["HAM"].Columns["TextID"] };
                
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex.ToString());
            }
            return ds;
        }
       
        /// <summary>
        /// Update the database from the data set
        /// </summary>
        /// <param name="whichDS"></param>
        /// <returns></returns>
        public bool updateDB(DataSet whichDS)
        {

            // Update does not run this select text; the adapter uses the insert, update and delete
            // commands built below from the columns of the passed set's first table.
            OleDbDataAdapter da = new OleDbDataAdapter("SELECT * FROM [HAM] ORDER BY TextID", connection);

            // generate the insert, update and delete commands

            OleDbCommand insertCmd = new OleDbCommand();
            OleDbCommand updateCmd = new OleDbCommand();
            OleDbCommand deleteCmd = new OleDbCommand();

            string commandText1 = "TextID";
            string commandText2 = "@TextIDVal";
            string commandText3 = "TextID=@TextIDVal";

            // OLE DB binds parameters by position, so the order of Add calls must follow the
            // placeholders: TextID first, then each other column in table order, and for updates
            // the original TextID last.
            insertCmd.Parameters.Add("@TextID", OleDbType.Integer, 32, "TextID");
            updateCmd.Parameters.Add("@TextID", OleDbType.Integer, 32, "TextID");
            deleteCmd.Parameters.Add("@TextID", OleDbType.Integer, 32, "TextID");

            // Example: columns TextID, English and Deutsch give INSERT INTO [HAM]
            // (TextID,English,Deutsch) VALUES (@TextIDVal,?,?) and UPDATE [HAM] SET
            // TextID=@TextIDVal,English=?,Deutsch=? WHERE TextID=?.
            foreach (DataColumn c in whichDS.Tables[0].Columns)
            {
                if (c.ColumnName != "TextID")
                {
                    commandText1 += "," + c.ColumnName; // value for insert

                    commandText2 += ",?"; // value for insert

                    insertCmd.Parameters.Add("@" + c.ColumnName + "Val", OleDbType.VarWChar, 0, c.ColumnName);
                    commandText3 += "," + c.ColumnName + "=?";
                    updateCmd.Parameters.Add("@" + c.ColumnName + "Val", OleDbType.VarWChar, 0, c.ColumnName);             
                }
                
            }
            // The WHERE parameter reads the row's original TextID, so a row whose TextID was
            // edited is still found by its stored key.
            OleDbParameter p = updateCmd.Parameters.Add("@OldTextID", OleDbType.Integer, 32, "TextID");
            p.SourceVersion = DataRowVersion.Original;
            
            insertCmd.CommandText = "INSERT INTO [HAM] (" + commandText1 + ") VALUES (" + commandText2 + ")";
            updateCmd.CommandText = "UPDATE [HAM] SET " + commandText3 + " WHERE TextID=?";
            deleteCmd.CommandText = "DELETE FROM [HAM] WHERE TextID=?";

            insertCmd.Connection = connection;
            updateCmd.Connection = connection;
            deleteCmd.Connection = connection;

            da.UpdateCommand = updateCmd;
            da.DeleteCommand = deleteCmd;
            da.InsertCommand = insertCmd;

            // Update applies the inserted, changed and deleted rows of table "HAM" in the set;
            // exceptions propagate, otherwise the result is always true.
            da.Update(whichDS, "HAM");
            return (true);
        }

        /// <summary>
        /// Translation database filename
        /// </summary>
        public String pathname
        {
            get { return dbPathName; }
            // Setting the path rebuilds the connection through init, which throws if the file does
            // not exist; xmlData is not changed.
            set { dbPathName = value; init(); }
        }

        /// <summary>
        /// Gets or sets the current language
        /// </summary>
        public String CurrentLanguage
        {
            get { return language; }
            set 
            { 
                // The cache is replaced whenever the language is set, even to the same value.
                language = value;
                cachedText = new System.Collections.Hashtable();
            }
        }

        public String CurrentLanguageISO
        {
            // Any name not listed, null included, maps to "en".
            get
            {
                string strLanguage = "";
                switch (language)
                {
                    case "Deutsch":
                        strLanguage = "de";
                        break;
                    case "English":
                        strLanguage = "en";
                        break;
                    case "Français":
                        strLanguage = "fr";
                        break;
                    case "Español":
                        strLanguage = "es";
                        break;
                    case "Italiano":
                        strLanguage = "it";
                        break;
                    case "Svenska":
                        strLanguage = "sv"; // "se" = Northern Saami
                        break;
                    case "Nederlands":
                        strLanguage = "nl";
                        break;
                    case "Türkçe":
                        strLanguage = "tr";
                        break;
                    default:
                        strLanguage = "en";
                        break;
                }
                return strLanguage;
            }
            set
            {
                // Codes are compared in lower case; both "se" and "sv" select Svenska and any
                // other code selects English. Each branch goes through CurrentLanguage, so the
                // cache is reset as well.
                switch (value.ToLower())
                {
                    case "de":
                        CurrentLanguage = "Deutsch";
                        break;
                    case "en":
                        CurrentLanguage = "English";
                        break;
                    case "fr":
                        CurrentLanguage = "Français";
                        break;
                    case "es":
                        CurrentLanguage = "Español";
                        break;
                    case "it":
                        CurrentLanguage = "Italiano";
                        break;
                    case "se":
                        CurrentLanguage = "Svenska";
                        break;
                    case "sv":
                        CurrentLanguage = "Svenska";
                        break;
                    case "nl":
                        CurrentLanguage = "Nederlands";
                        break;
                    case "tr":
                        CurrentLanguage = "Türkçe";
                            break;
                    default:
                        CurrentLanguage = "English";
                        break;
                }
            }
        }

     
        /// <summary>
        /// Gets the value indicating whether the database connection is currently open
        /// </summary>
        public bool ConnectionIsOpen
        {
            get
            {
                if(connection == null)
                    return false;
                return connection.State == ConnectionState.Open;
            }
        }

        /// <summary>
        /// logging is static, so this setter switches logging for every instance.
        /// </summary>
        public bool LogErrors
        {
            get { return logging; }
            set { logging = value; }
        }

        public bool CacheText
        {
            get { return cacheText; }
            set { cacheText = value; }
        }


        #region IDisposable Members

        /// <summary>
        /// Closes an open connection; the connection object itself stays assigned.
        /// </summary>
        public void Dispose()
        {
            if (connection != null)
            {
                if (connection.State == ConnectionState.Open)
                {                    
                    connection.Close();
                }
            }
        }

        #endregion
    }
}
