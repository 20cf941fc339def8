using System;
using System.Data;

namespace MELTAZA.ELNOREN.Data
{
    /// <summary>
    /// Interface needed for Translator classes used by TranslatorExtender. Do not delete.
    /// </summary>
    public interface IOBTranslation
    {
        /// <summary>
        /// Gets the translation for a specific TextID in the current Language, or the default value if not found.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="defVal"></param>
        /// <returns></returns>
        String GetTranslation(int id, String defVal);

        /// <summary>
        /// Gets the translation for a specific TextID from the DB in the current Language.
        /// </summary>
        /// <param name="textID"></param>
        /// <returns></returns>
        String GetTranslation(long textID);
        
        bool CloseConnection();
        bool OpenConnection();
        DataSet getAllTranslations();
        bool updateDB(DataSet whichDS);
        String CurrentLanguage { get; set; }
        String CurrentLanguageISO { get; set; }
        String[] getAvailableLanguages();
        String pathname { get; set; }
        bool CacheText { get; set; }
    }

}
