/*
 * Reads a file as UTF-8 text, then parses the same file into an XmlDocument and fills a DataSet
 * from it. Import reports success as whether that DataSet was produced. The raw text from the most
 * recent read stays available through XML. Read and parse errors are shown in a message box rather
 * than thrown. The file name, key, data blob and data layer properties only store values for
 * callers, and ReadFile and Import use their argument rather than FileName.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Xml;

using MELTAZA.ELNOREN.DataLayer;

namespace MELTAZA.ELNOREN.Data
{
    /// <summary>
    /// Imports bdx files.
    /// </summary>
    public class ImportBdxFilesV1AsXML : IDisposable 
    {
        public ImportBdxFilesV1AsXML () 
        {
            fileAsXML = string.Empty;
            fileName = string.Empty;
            encryptKey = string.Empty;
        }

        #region Implement of IDisposable
        public void Dispose() 
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion // Implement of IDisposable


        private DataSet ReadFile(string fileName)
        {
            // Cleared first so that XML reflects only this call; if opening the file fails, it
            // stays empty.
            fileAsXML = string.Empty;
            DataSet dataSet= null;
            System.IO.StreamReader sr = null;
            XmlNodeReader xmlNodeReader = null;

            try
            {
				// Read in file all at once
                sr = new System.IO.StreamReader (fileName ,System.Text.Encoding.UTF8);

                // The file is read twice, once here as text and again by Load below, so both reads
                // must succeed for a result.
                fileAsXML = sr.ReadToEnd();
                sr.Close();

                // Parse xml into a Document
                XmlDocument xmlDoc = new XmlDocument();
                // With no resolver, Load does not fetch external DTDs or entities that the file
                // refers to.
                xmlDoc.XmlResolver = null;
                xmlDoc.Normalize();
                xmlDoc.Load(fileName);

                DataSet loadedSet = new DataSet();
                // Without a schema, ReadXml infers tables and columns from the element structure
                // of the document.
                loadedSet.ReadXml(new XmlNodeReader(xmlDoc));
                dataSet = loadedSet;

                xmlNodeReader = new XmlNodeReader(xmlDoc);
                string str = string.Empty;
                while(xmlNodeReader.Read())
                {
                    str = xmlNodeReader.Name + "  " + xmlNodeReader.Value;
                }
            }
            catch(XmlException ex)
            {
                // The error is not rethrown, so callers see only a null return. dataSet is
                // assigned only after ReadXml succeeds, so any earlier failure leaves it null.
                string str = "Messsage:\n" + ex.Message + "\n\nStack:\n" + ex.StackTrace;
                MessageBox.Show(str);
            }
            catch(System.Exception ex)
            {
                string str = "Messsage:\n" + ex.Message + "\n\nStack:\n" + ex.StackTrace;
                MessageBox.Show(str);
                if(dataSet != null)
                {
                    dataSet.Dispose();
                    dataSet = null;
                }
            }
            finally
            {
                if(sr != null)
				{
                    sr.Close();
                }
                if(xmlNodeReader != null)
				{
					xmlNodeReader.Close ();
				}
            }

            return dataSet;
        }

        private void Dispose(bool disposing) 
        {
            if(!disposed) 
            {
            } 
            disposed = true;
        }

        public bool Import(string fileName)
        {
            bool imported = false;
            // Success depends only on a non-null DataSet, and that DataSet is not stored on the
            // instance.
            DataSet zensaRex = ReadFile(fileName);

            if(zensaRex != null)
            {
                imported = true;
            }

            return imported;
        }

        public string XML
        {
            // Holds the text from the last ReadFile call, or an empty string before any import.
            get{return fileAsXML;}
        }

        public string FileName
        {
            get{return fileName;}
            set{fileName = value;}
        }

        public IDataInspectable DataBlob 
        { 
            get {return dataBlob; }
            set {dataBlob = value; }
        }

        public string EncryptKey
        {
            set{encryptKey = value;}
        }

        public IAlveRix DataLayer
        {
            get{return dataLayer;}
            set{dataLayer = value;}
        }

        #region Members

        string      fileAsXML;
        bool        disposed;
        string      fileName;
        string      encryptKey;
        IAlveRix dataLayer;
        IDataInspectable     dataBlob;

        #endregion
    }
}
