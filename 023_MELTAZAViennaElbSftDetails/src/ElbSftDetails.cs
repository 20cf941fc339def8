/*
 * Implements an About plugin that answers requests passed in a context object and builds the text
 * panel for the About dialog. PerformAction is meant to run first: it loads the plugin's package
 * data and lazily creates the application translation table that the title and panel text are read
 * from. A splash title request gets the translated application name plus version back in the
 * context. The panel getter fills a new DetailsControl with the name, license lines, manufacturer
 * address, article number and origin line. Dispose releases the last panel built.
 */
using MELTAZA.ELNOREN.Tools;
using MELTAZA.Vienna.ElbSftCommon;
using MELTAZA.ELNOREN.Data;

using System;
using System.Windows.Forms;

namespace MELTAZA.Vienna.ElbSftDetails
{
    /// <summary>
    /// About plugin for ValvoVik: it answers the splash screen title request and builds the
    /// details panel shown in the dialog.
    /// </summary>
    public class ElbSftDetails : AboutPluginBase, IAboutPlugin, IDisposable
    {
        /// <summary>
        /// The same constant serves as the plugin name and as the key passed to LoadPkdFile.
        /// </summary>
        const string myName = "ValvoVik";

        bool disposed;				// Has Dispose already been called?
        private DetailsControl detailsControl;

        /// <summary>
        /// Stays null until the first PerformAction and is built at most once per instance after
        /// that.
        /// </summary>
        private OBTranslation    _oTransApp = null;

        //  ---------------------------------------------------------------------
        //	CONSTRUCTORS ****************************************************
        //  ---------------------------------------------------------------------
        public ElbSftDetails()
        {
        }
        //  ---------------------------------------------------------------------
        public override string ToString()
        {
            return AppNameAndVersion();
        }
        //  ---------------------------------------------------------------------
        //	METHODS ****************************************************
        //  ---------------------------------------------------------------------
        #region IAboutPlugin Members

        //	Returns the unique identifier for this plugin
        public string Identifier
        {
            get
            {
                // A fixed string, so every instance reports the same identifier.
                return "AD958FFA-EA7F-4C84-85CB-EBCDD6BC19A1";
            }
        }
        //  ---------------------------------------------------------------------
        //	Returns the plugin name.
        public string Name
        {
            get
            {
                return ElbSftDetails.myName;
            }
        }
        //  ---------------------------------------------------------------------
        public void PerformAction(IAboutPluginContext context)
        {
            base.PerformAction(context);
            base.LoadPkdFile(myName);

            // The table takes the language current in the base translation at this moment; later
            // language changes are not picked up by this instance.
            if (_oTransApp == null)
            {
                _oTransApp = new OBTranslation(Tools.GetFixedDataItemPath("ValvoVikText.dat", false),
                                base.ObTranslation.CurrentLanguage,
                                true);
            }

            // Splash image requests end here, and requests other than the two named ones only get
            // the loading steps above.
            if (context.AnyText == "GetSplashScreenImage")
                return;    //Skip

            if (context.AnyText == "GetSplashScreenTitle")
            {
                context.AnyObject = AppNameAndVersion();
            }

        }//PerformAction
        //  ---------------------------------------------------------------------
        private string AppNameAndVersion()
        {
            // Text code 50000 falls back to "ValvoVik 2010", so the result reads "ValvoVik 2010
            // " followed by Tools.ElbSft_Version.
            string strAppName = GetTranslationEx(_oTransApp, 50000, "ValvoVik 2010");
            return strAppName + " " + Tools.ElbSft_Version;
        }
        //  ---------------------------------------------------------------------
        public System.Windows.Forms.UserControl ProvidedUserControl
        {
            get
            {
                int nIndPos = 8;


                string txtLicList = "";
                string txtLines = GetAppVersion;
                // If reading the license information throws, the panel is still built with an
                // empty license section.
                try
                {
                    string txtReplace = GetLicenseInfo(txtLines, nIndPos);
                    // Strips literal \par markers because the lines are shown through Text, where
                    // they would appear verbatim.
                    txtLicList = txtReplace.Replace("\\par", "");
                }
                catch
                {
                }

                // Each read of this property builds a new control and keeps only the latest one in
                // detailsControl for Dispose.
                detailsControl = new DetailsControl();
                RichTextBox boxDetails = detailsControl.RtfBox;
                // The bracketed strings are the defaults passed for each text code, and each label
                // is followed by its value on the same or following lines.
                boxDetails.Text =
                    GetTranslationEx(_oTransApp, 55231, "[Name]") + ": " + AppNameAndVersion() + "\r\n" +
                    txtLicList +
                    GetTranslationEx(_oTransApp, 55232, "[Manufacturer]") + "" +
                        ": " + "\r\n" +
                        "    " + "Example Medical Products GmbH" + "\r\n" +
                        "    " + "Musterstrasse 1" + "\r\n" +
                        "    " + "1000 Musterstadt" + "\r\n" +
                        "    " + "Austria" + "\r\n" +
                    GetTranslationEx(_oTransApp,  55233, "[Art. No.]") + ": " + "646C42=V1.6" + "\r\n" +
                    GetTranslationEx(_oTransApp,  55234, "[Made In Austria]");

                return detailsControl;
            }
        }
        #endregion
        //  ---------------------------------------------------------------------
        public string GetTranslationEx(OBTranslation oTransApp, int nCode, string strDefault)
        {
            // Thin wrapper over the static base lookup that returns its result unchanged.
            string strRet = AboutPluginBase.GetTranslation(oTransApp, nCode, strDefault);

            return strRet;
        }
        //  ---------------------------------------------------------------------
        //  ---------------------------------------------------------------------
        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        //  ---------------------------------------------------------------------
        private void Dispose(bool disposing)
        {
            // The flag turns repeated Dispose calls into no-ops.
            if (!this.disposed)
            {
                if (disposing)
                {
                    // Only a panel that has been built is disposed; if the property was never
                    // read, there is nothing to release.
                    if (this.detailsControl != null)
                    {
                        this.detailsControl.Dispose();
                        this.detailsControl = null;
                    }
                }
                this.disposed = true;
            }
        }
        #endregion
    }//class
}//namespace
