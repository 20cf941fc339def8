#region Using References

using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;

using DataDynamics.ActiveReports.Viewer;

#endregion

namespace MELTAZA.ELNOREN.Printing
{
    /// <summary>
    /// Form that holds named report templates, applies edits to the one marked current, and
    /// previews or prints it. Most public methods return one of the status constants below instead
    /// of throwing.
    /// </summary>
    public class ARPrinting : System.Windows.Forms.Form, IPresentation, IProcessing
    {
        /// <summary>
        /// Status values from OBActiveReport are compared to ALL_OK and returned as they are, so
        /// they share this numbering.
        /// </summary>
        public const int ALL_OK = 0;                                //Everything fine.

        public const int ERROR_FILE_MISSING = 1;                    //The specified template filename was not found.
        public const int ERROR_NO_CHANGES = 2;                      //An attempt was made to perform a modification after 
        //the document had been 'run'.
        public const int ERROR_EMPTY_REPORT = 3;                    //An attempt was made to Run an empty document.
        public const int ERROR_BAD_TOOLBAR_POSITION = 4;            //A bad toolbar position was specified. A toolbar with
        //a position greater than the number of tools was 
        //passed as an argument.
        public const int ERROR_NO_REPORT_CURRENT = 5;               //An attempt was made to call a method that requires the 
        //existence of a current report.
        public const int ERROR_ENTITY_TYPE_NOT_SUPPORTED = 6;       //An attempt was made to call a method that requires
        //an entity type that is not supported.
        public const int ERROR_ENTITY_CROSSES_RANGE_BOUNDARY = 7;   //One (or more) controls in the range specified 
        //spans the range boundary and its position cannot
        //be specified.
        public const int ERROR_NO_ENTITIES_FOUND = 8;               //The call to the function to locate entities did not
        //return any values.
        public const int ERROR_NETWORK_NOT_FOUND = 9;               //The template cannot be found. This occurs if the
        //template is installed on a network disk that is not
        //mapped, or if the mapping path is incorrect. 

        public const int ERROR_EXCEPTION = 10;                      //A .NET exception occurred.

        /// <summary>
        /// 32767 is the largest signed 16-bit value, not int.MaxValue.
        /// </summary>
        public const int MAXINTEGER = 32767;                        //Maximum size of integer.

        /// <summary>
        /// Maps each report name to its OBActiveReport. CurrentReport is the key that the editing,
        /// preview and print methods act on.
        /// </summary>
        private Hashtable Reports = new Hashtable();
        private PrintDocument printDocument = new PrintDocument();
        private Viewer Viewer;
        private System.Windows.Forms.Button buttonPrint;
        private System.Windows.Forms.Button buttonClose;
        private string CurrentReport;
        private bool documentPrintedOK;
        private System.Windows.Forms.Button btnPageSetup;
        private System.Windows.Forms.Label lblPrinterName;
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Set only by the page setup dialog's OK. It stays true for the life of the form.
        /// </summary>
        private bool pageSettingsChanged = false;

        public ARPrinting()
        {
            InitializeComponent();

            //=====================================================================
            //If we cannot detect the existence of a printer then disable the print
            //button. This is to prevent users viewing a report, clicking the print
            //button and then getting the data dynanmics report that the following
            //message...

            //No appropriate printer found.

            //The or Change Printer button can be used to install a driver.

            //Another possible error is:

            //The attempt to print has failed. Either no printer is 
            //currently installed or the current printer is bad. If 
            //the problem persists, please contact you help desk.

            //=====================================================================
            buttonPrint.Enabled = PrintDriverInstalled();
            // Page setup needs a working printer for the same reason printing does, so it follows
            // the print button's state.
            btnPageSetup.Enabled = buttonPrint.Enabled;

            //=====================================================================
            //The tools in the Toolbar collection that are not required must be
            //removed. We also need to set the display units to millimetres.
            //
            //NOTE: several other toolbar positions contain tools that need to be
            //available (FIND, SEARCH etc)
            //=====================================================================

            //=====================================================================
            //PageSettings.Gutter property doesn't work unless setting display unit
            //as Mm.
            //=====================================================================
            Viewer.ReportViewer.DisplayUnits = DisplayUnits.Mm;
            //=====================================================================
            Viewer.Toolbar.DisplayToolTips = false;
            // Tools are removed from the highest index down, so each index still refers to the
            // tool's original position. Removing in ascending order would shift later tools down
            // and take out the wrong ones. Tools 12 to 18 are kept, along with any beyond 23.
            Viewer.Toolbar.Tools.RemoveAt(23);
            Viewer.Toolbar.Tools.RemoveAt(22);
            Viewer.Toolbar.Tools.RemoveAt(21);
            Viewer.Toolbar.Tools.RemoveAt(20);
            Viewer.Toolbar.Tools.RemoveAt(19);
            Viewer.Toolbar.Tools.RemoveAt(11);
            Viewer.Toolbar.Tools.RemoveAt(10);
            Viewer.Toolbar.Tools.RemoveAt(9);
            Viewer.Toolbar.Tools.RemoveAt(8);
            Viewer.Toolbar.Tools.RemoveAt(7);
            Viewer.Toolbar.Tools.RemoveAt(6);
            Viewer.Toolbar.Tools.RemoveAt(5);
            Viewer.Toolbar.Tools.RemoveAt(4);
            Viewer.Toolbar.Tools.RemoveAt(3);
            Viewer.Toolbar.Tools.RemoveAt(2);
            Viewer.Toolbar.Tools.RemoveAt(1);
            Viewer.Toolbar.Tools.RemoveAt(0);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ARPrinting));
            this.Viewer = new DataDynamics.ActiveReports.Viewer.Viewer();
            this.buttonPrint = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.btnPageSetup = new System.Windows.Forms.Button();
            this.lblPrinterName = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // viewer
            // 
            this.Viewer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Viewer.BackColor = System.Drawing.SystemColors.Control;
            this.Viewer.Document = new DataDynamics.ActiveReports.Document.Document("ARNet Document");
            this.Viewer.Location = new System.Drawing.Point(8, 16);
            this.Viewer.Name = "Viewer";
            this.Viewer.ReportViewer.BackColor = System.Drawing.SystemColors.Control;
            this.Viewer.ReportViewer.CurrentPage = 0;
            this.Viewer.ReportViewer.MultiplePageCols = 3;
            this.Viewer.ReportViewer.MultiplePageRows = 2;
            this.Viewer.ReportViewer.ViewType = DataDynamics.ActiveReports.Viewer.ViewType.Normal;
            this.Viewer.Size = new System.Drawing.Size(826, 643);
            this.Viewer.TabIndex = 0;
            this.Viewer.TableOfContents.Text = "Contents";
            this.Viewer.TableOfContents.Width = 200;
            this.Viewer.TabTitleLength = 35;
            this.Viewer.Toolbar.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // buttonPrint
            // 
            this.buttonPrint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonPrint.Location = new System.Drawing.Point(572, 667);
            this.buttonPrint.Name = "buttonPrint";
            this.buttonPrint.Size = new System.Drawing.Size(128, 23);
            this.buttonPrint.TabIndex = 1;
            this.buttonPrint.Text = "Print...";
            this.buttonPrint.UseVisualStyleBackColor = true;
            this.buttonPrint.Click += new System.EventHandler(this.buttonPrint_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.Location = new System.Drawing.Point(706, 667);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(128, 23);
            this.buttonClose.TabIndex = 2;
            this.buttonClose.Text = "Close Window";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // btnPageSetup
            // 
            this.btnPageSetup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnPageSetup.Location = new System.Drawing.Point(12, 665);
            this.btnPageSetup.Name = "btnPageSetup";
            this.btnPageSetup.Size = new System.Drawing.Size(128, 23);
            this.btnPageSetup.TabIndex = 1;
            this.btnPageSetup.Text = "Page Setup...";
            this.btnPageSetup.UseVisualStyleBackColor = true;
            this.btnPageSetup.Click += new System.EventHandler(this.btnPageSetup_Click);
            // 
            // lblPrinterName
            // 
            this.lblPrinterName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblPrinterName.Location = new System.Drawing.Point(146, 667);
            this.lblPrinterName.Name = "lblPrinterName";
            this.lblPrinterName.Size = new System.Drawing.Size(420, 23);
            this.lblPrinterName.TabIndex = 3;
            this.lblPrinterName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblPrinterName.Visible = false;
            // 
            // ARPrinting
            // 
            this.ClientSize = new System.Drawing.Size(842, 702);
            this.Controls.Add(this.lblPrinterName);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.btnPageSetup);
            this.Controls.Add(this.buttonPrint);
            this.Controls.Add(this.Viewer);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ARPrinting";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);

        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Any error from File.Exists, such as a malformed path, is treated as a missing file.
        /// </summary>
        private bool IsFile(string FileName)
        {
            try
            {
                return File.Exists(FileName);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Preview or print the current report.
        /// </summary>
        /// <param name="PreviewOnly"></param>
        /// <param name="ShowSetupDialog"></param>
        /// <returns></returns>
        private int PrintIt(
            bool PreviewOnly,
            bool ShowSetupDialog)
        {
            // Unlike the public modifiers, this has no catch, so exceptions from the settings, Run
            // or Print reach the caller of Preview or Print.
            Object report;
            OBActiveReport templateAR = null;

            if (CurrentReport == "")
                return ERROR_EMPTY_REPORT;

            report = Reports[CurrentReport];
            templateAR = (OBActiveReport)report;

            //=======================================================================
            //Set the printer settings. This must be done before the value of the
            //gutter, or the margins are set.
            //=======================================================================
            if (!PrintDriverInstalled())
                templateAR.MarginsAndGutterInitialise();
            else
            {
                //=======================================================================
                //Get the printer...
                //=======================================================================
                templateAR.Document.Printer.PrinterSettings = PrintPageSettings.PrinterSettings;
                // PrinterName is copied from the settings just assigned so the document and the
                // label name the same printer.
                templateAR.Document.Printer.PrinterName = templateAR.Document.Printer.PrinterSettings.PrinterName;
                lblPrinterName.Text = templateAR.Document.Printer.PrinterName;

                //=======================================================================
                //Get Page Settings
                //=======================================================================
                templateAR.PageSettings.Margins.Left = PrintPageSettings.Margins.Left * 0.01f;
                templateAR.PageSettings.Margins.Right = PrintPageSettings.Margins.Right * 0.01f;
                templateAR.PageSettings.Margins.Top = PrintPageSettings.Margins.Top * 0.01f;
                templateAR.PageSettings.Margins.Bottom = PrintPageSettings.Margins.Bottom * 0.01f;

                // Mirrored margins and gutter are switched off so only the four margins above
                // shape the page.
                templateAR.PageSettings.MirrorMargins = false;
                templateAR.PageSettings.Gutter = 0.0f;
                //=======================================================================
                //This handles a custom paper size
                //=======================================================================
                try
                {
                    // Reading the paper source and size goes to the printer and may throw
                    // InvalidPrinterException. In that case the template gets the same
                    // initialisation used when no driver is installed.
                    templateAR.PageSettings.PaperSource = PrintPageSettings.PaperSource.Kind;
                    templateAR.PageSettings.PaperKind = PrintPageSettings.PaperSize.Kind;
                    // A custom paper (as Mono names each paper of a CUPS printer) gives its size.
                    if (PrintPageSettings.PaperSize.Kind == PaperKind.Custom)
                    {
                        templateAR.PageSettings.PaperWidth = PrintPageSettings.PaperSize.Width / 100f;
                        templateAR.PageSettings.PaperHeight = PrintPageSettings.PaperSize.Height / 100f;
                    }
                }
                catch (InvalidPrinterException)
                {
                    templateAR.MarginsAndGutterInitialise();
                }
            }

            //=======================================================================
            //VERSION 1.44b2:
            //Make sure that the page width is set. The CreatePages method of the 
            //ReportDocument object created a page with height PageHeight and width
            //PageWidth. This will change the width of the individual sections of
            //the report. Sections other than the detail (page)  Section can have
            //their widths redefined at run time.
            //=======================================================================
            templateAR.SetPrintWidth();

            //=======================================================================
            //VERSION 2.00:
            //The viewer must be hooked up 
            //=======================================================================
            Viewer.Document = templateAR.Document;

            //=======================================================================
            //1.44b2:
            //The building of the document has been moved here. This is to ensure 
            //that the default printer is visible to TemplateAR.AddLabel (which uses 
            //the page width etc)
            //=======================================================================
            templateAR.Run();

            //=======================================================================
            //Preview without a print
            //=======================================================================
            if (PreviewOnly)
            {
                // The returned status is not checked. A failure here leaves the display units as
                // they were.
                SetDisplayUnitsForPreview();
                // When the form is already showing, the viewer's document is replaced in place and
                // no second dialog is opened. ShowDialog blocks until the window closes. Preview
                // never changes DocumentPrintedOK.
                if (!this.Visible)
                    this.ShowDialog();
                return ALL_OK;
            }

            // The outcome of printing goes only into DocumentPrintedOK. The method returns ALL_OK
            // whether or not the print succeeded, so callers must read that property.
            documentPrintedOK = Viewer.Document.Print(ShowSetupDialog, false);

            return ALL_OK;
        }

        /// <summary>
        /// Set the display units of the viewer to match the paper size.
        /// </summary>
        /// <returns></returns>
        private int SetDisplayUnitsForPreview()
        {
            try
            {
                //=================================================================
                //VERSION 1.2
                //The Photo fails as the screen used is too low resolution. So we
                //will tell the viewer to use inches for Letter and Legal paper,
                //otherwise use millimeters.
                //=================================================================
                if (PaperSize == PaperKind.Letter || PaperSize == PaperKind.Legal)
                    Viewer.ReportViewer.DisplayUnits = DisplayUnits.Inches;
                else
                    Viewer.ReportViewer.DisplayUnits = DisplayUnits.Mm;
                //=================================================================
                return ALL_OK;
            }
            catch
            {
                return ERROR_EXCEPTION;
            }
        }

        #endregion
        #region Public Methods

        /// <summary>
        /// Create a Report, and while we are at it, hook up the ActiveReport
        /// printer and its associated form up.
        /// </summary>
        /// <param name="Name"></param>
        public void ReportCreate(
            string Name)
        {
            //-----------------------------------------------------------------
            //We need to instantiate a Template each time, then
            //stuff these into a collection (Hashtable).
            //
            //I moved this interface into its own class, as the PRINTER object
            //kept being overwritten by the last labelling manipulation. The 
            //class has all the properties methods and events the PRINTER 
            //object had, so the print manipulators are defaulted to a Viewer,
            //and a Template. 
            //-----------------------------------------------------------------
            OBActiveReport template = new OBActiveReport();
            template.Name = Name;

            // Hashtable.Add throws on a duplicate name or a null name. The new report is not made
            // current.
            Reports.Add(Name, template);
            //-----------------------------------------------------------------
            //VERSION 1.2:
            //If you want to get rid of the trial license splash screen on the
            //resulting document (the WaterMark function) then you need to set
            //the owner's name and license key.
            //-----------------------------------------------------------------
            template.SetLicense("<ACTIVEREPORTS_LICENSE_KEY>");
        }


        /// <summary>
        /// Delete a Report.
        /// </summary>
        /// <param name="Name"></param>
        public void ReportDelete(
            string Name)
        {
            // Removing a name that is not present does nothing. Deleting the current report clears
            // CurrentReport, so later calls return ERROR_NO_REPORT_CURRENT or ERROR_EMPTY_REPORT.
            Reports.Remove(Name);

            if (Name == CurrentReport)
                CurrentReport = "";
        }

        /// <summary>
        /// Set a 'current' report.
        /// </summary>
        /// <param name="Name"></param>
        public void ReportSetCurrent(
            string Name)
        {
            // The name is not checked against Reports. An unknown name gives a null template, and
            // the methods that catch exceptions then return ERROR_EXCEPTION.
            CurrentReport = Name;
        }

        /// <summary>
        /// Check whether a report exists under the name given.
        /// </summary>
        /// <param name="Name"></param>
        /// <returns></returns>
        public bool ReportExists(
            string Name)
        {
            try
            {
                //---------------------------------------------------------------------
                //See if we can get a report object for this key.
                //---------------------------------------------------------------------
                if (Reports.Count > 0 && Reports[Name] != null)
                    return true;
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Open the ARD file specified, and assign it to the current viewer.
        /// </summary>
        /// <param name="FileName"></param>
        /// <returns></returns>
        public int ReportOpen(
            string FileName)
        {
            try
            {
                Object report;
                OBActiveReport templateAR;

                if (CurrentReport == "")
                    return ERROR_NO_REPORT_CURRENT;

                // Checked before loading so that a missing file gives ERROR_FILE_MISSING rather
                // than ERROR_EXCEPTION.
                if (IsFile(FileName) == false)
                    return ERROR_FILE_MISSING;

                report = Reports[CurrentReport];
                templateAR = (OBActiveReport)report;

                //================================================================
                //load the layout.
                //================================================================
                templateAR.LoadLayout(FileName);

                //================================================================
                //make the changes stick (assumes a reference)
                //================================================================
                Reports[CurrentReport] = templateAR;

                return ALL_OK;

            }
            catch
            {
                return ERROR_EXCEPTION;
            }
        }
        /// <summary>
        /// Preview a ARD file.
        /// </summary>
        /// <returns></returns>
        public int Preview()
        {
            ToolbarSetup();
            return PrintIt(true, false);
        }
        /// <summary>
        /// Print a Report silently or having shown a print driver 
        /// dialog box.
        /// </summary>
        /// <param name="ShowSetupDialog"></param>
        /// <returns></returns>
        public int Print(
            bool ShowSetupDialog)
        {
            return PrintIt(false, ShowSetupDialog);
        }

        /// <summary>
        /// Show the Printer Setup dialog box.
        /// </summary>
        /// <returns></returns>
        public int PrinterSetup()
        {
            try
            {
                return ALL_OK;
            }
            catch
            {
                return ERROR_EXCEPTION;
            }
        }

        /// <summary>
        /// Added this check as the print manager fails to 
        /// serialize the PrintDialog on some pcs which do not have
        /// a print driver installed.
        /// </summary>
        public bool PrintDriverInstalled()
        {
            try
            {
                // A new PrintDocument targets the default printer. IsValid is false when no
                // default printer is set, and any exception also counts as no driver.
                PrintDocument printDoc = new PrintDocument();
                return printDoc.PrinterSettings.IsValid;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Set the visibility level for each report Field attached 
        /// Tag-value.
        /// </summary>
        /// <param name="Tag"></param>
        /// <param name="Visibility"></param>
        /// <param name="MatchWholeTag"></param>
        /// <returns></returns>
        public int SetVisibilityByTag(
            string Tag,
            bool Visibility,
            bool MatchWholeTag)
        {
            int Status = 0;
            try
            {

                Object report;
                OBActiveReport templateAR;

                if (CurrentReport == "")
                    return ERROR_NO_REPORT_CURRENT;

                report = Reports[CurrentReport];
                templateAR = (OBActiveReport)report;

                Status = templateAR.SetVisibilityByTag(Tag, Visibility, MatchWholeTag);

                // A non-OK status is returned without writing the template back to Reports.
                if (Status != ALL_OK)
                    return Status;

                Reports[CurrentReport] = templateAR;

                return ALL_OK;

            }
            catch
            {
                return ERROR_EXCEPTION;
            }
        }

        /// <summary>
        /// Replace the Text property of all static labels containing the String OldText
        /// with NewText.
        /// </summary>
        /// <param name="OldText"></param>
        /// <param name="NewText"></param>
        /// <returns></returns>
        public int LabelTextReplace(
            string OldText,
            string NewText)
        {
            int Status = 0;
            try
            {

                Object report;
                OBActiveReport templateAR;

                if (CurrentReport == "")
                    return ERROR_NO_REPORT_CURRENT;

                report = Reports[CurrentReport];
                templateAR = (OBActiveReport)report;

                // The "Label" type name restricts the replacement to labels. CheckBoxTextReplace
                // uses the same call with "CheckBox".
                Status = templateAR.TextReplace("Label", OldText, NewText);

                if (Status != ALL_OK)
                    return Status;

                Reports[CurrentReport] = templateAR;

                return ALL_OK;

            }
            catch
            {
                return ERROR_EXCEPTION;
            }
        }

        /// <summary>
        /// Load an image into the ImageBox control contained in the RPT file under 
        /// the ControlName.
        /// </summary>
        /// <param name="ControlName"></param>
        /// <param name="WhichImage"></param>
        /// <returns></returns>
        public int ImageBoxLoadImage(
          string ControlName,
          Image WhichImage)
        {
            int Status = 0;
            try
            {
                Object report;
                OBActiveReport templateAR;

                if (CurrentReport == "")
                    return ERROR_NO_REPORT_CURRENT;


                report = Reports[CurrentReport];
                templateAR = (OBActiveReport)report;

                Status = templateAR.ImageBoxLoadImage(ControlName, WhichImage);

                if (Status != ALL_OK)
                    return Status;

                Reports[CurrentReport] = templateAR;

                return ALL_OK;

            }
            catch
            {
                return ERROR_EXCEPTION;
            }
        }

        /// <summary>
        /// Load an image, from the file specified, into the ImageBox control contained in the RPT file under 
        /// the ControlName.
        /// </summary>
        /// <param name="ControlName"></param>
        /// <param name="ImageFilename"></param>
        /// <returns></returns>
        public int ImageBoxLoadFile(
            string ControlName,
            string ImageFilename)
        {
            try
            {
                Image WhichImage = null;

                if (CurrentReport == "")
                    return ERROR_NO_REPORT_CURRENT;

                if (IsFile(ImageFilename) == false)
                    return ERROR_FILE_MISSING;

                // Image.FromFile keeps the file open for as long as the image exists. The image is
                // handed to the template and not disposed here.
                WhichImage = Image.FromFile(ImageFilename);

                return ImageBoxLoadImage(ControlName, WhichImage);
            }
            catch
            {
                return ERROR_EXCEPTION;
            }
        }

        /// <summary>
        /// Change the size of an image control.
        /// </summary>
        /// <param name="ControlName"></param>
        /// <param name="Width"></param>
        /// <param name="Height"></param>
        /// <returns></returns>
        public int ImageBoxSetSize(
          string ControlName,
          double Width,
          double Height)
        {
            int Status = ALL_OK;
            try
            {
                Object report;
                OBActiveReport templateAR;

                if (CurrentReport == "")
                    return ERROR_NO_REPORT_CURRENT;

                report = Reports[CurrentReport];
                templateAR = (OBActiveReport)report;

                Status = templateAR.ImageBoxSetSize(ControlName, Width, Height);

                if (Status != ALL_OK)
                    return Status;

                Reports[CurrentReport] = templateAR;

                return ALL_OK;

            }
            catch
            {
                return ERROR_EXCEPTION;
            }
        }


        /// <summary>
        /// Return the chart control of the current report with the name given.
        /// </summary>
        /// <param name="controlName"></param>
        /// <returns></returns>
        public DataDynamics.ActiveReports.ChartControl GetChartControl(string controlName)
        {
            try
            {
                // Callers get null both when there is no current report and when any exception
                // occurs, so null does not tell the two apart.
                if (CurrentReport == "")
                {
                    return null;
                }

                Object report = Reports[CurrentReport];
                OBActiveReport templateAR = (OBActiveReport)report;

                return templateAR.GetChartControlReference(controlName);
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Return the dimentions and position of the control specified on the ActiveReport
        /// </summary>
        /// <param name="ControlName"></param>
        /// <param name="Width"></param>
        /// <param name="Height"></param>
        /// <param name="Left"></param>
        /// <param name="Top"></param>
        /// <returns></returns>
        public int ControlGet(
          string ControlName,
          ref double Width,
          ref double Height,
          ref double Left,
          ref double Top)
        {
            try
            {
                if (CurrentReport == "")
                    return ERROR_NO_REPORT_CURRENT;

                Object report = Reports[CurrentReport];
                OBActiveReport templateAR = (OBActiveReport)report;

                // The ref arguments are filled only by the template's call. When an error code is
                // returned, they may still hold the caller's values.
                return templateAR.ControlGet(ControlName, ref Width, ref Height, ref Left, ref Top);
            }
            catch
            {
                return ERROR_EXCEPTION;
            }
        }

        /// <summary>
        /// Set the value of the checkbox specified.
        /// </summary>
        /// <param name="Text"></param>
        /// <param name="Value"></param>
        /// <returns></returns>
        public int CheckBoxSetValue(
            string Text,
            bool Value)
        {
            try
            {
                if (CurrentReport == "")
                    return ERROR_NO_REPORT_CURRENT;

                Object report = Reports[CurrentReport];
                OBActiveReport templateAR = (OBActiveReport)report;

                return templateAR.CheckBoxSetValue(Text, Value);
            }
            catch
            {
                return ERROR_EXCEPTION;
            }
        }

        /// <summary>
        /// Replace the Text property of all static checkboxes containing 
        /// the String OldText with NewText.
        /// </summary>
        /// <param name="OldText"></param>
        /// <param name="NewText"></param>
        /// <returns></returns>
        public int CheckBoxTextReplace(
            string OldText,
            string NewText)
        {
            int Status = 0;
            try
            {

                Object report;
                OBActiveReport templateAR;

                if (CurrentReport == "")
                    return ERROR_NO_REPORT_CURRENT;

                report = Reports[CurrentReport];
                templateAR = (OBActiveReport)report;

                Status = templateAR.TextReplace("CheckBox", OldText, NewText);

                if (Status != ALL_OK)
                    return Status;

                Reports[CurrentReport] = templateAR;

                return ALL_OK;

            }
            catch
            {
                return ERROR_EXCEPTION;
            }
        }

        /// <summary>
        /// Copy the detail section information from another ARD file into this one.
        /// </summary>
        /// <param name="SourceReport"></param>
        /// <param name="VerticalOffset"></param>
        /// <returns></returns>
        public int CopyAll(
            string SourceReport,
            double VerticalOffset)
        {
            Object report;
            OBActiveReport templateAR = null;
            OBActiveReport copyFromAR = null;

            if (CurrentReport == "")
                return ERROR_NO_REPORT_CURRENT;

            report = Reports[CurrentReport];
            templateAR = (OBActiveReport)report;

            report = Reports[SourceReport];
            copyFromAR = (OBActiveReport)report;

            // Passes -1 in the two positions where CopyRange passes the cut top and bottom. There
            // is no catch here, so an exception reaches the caller, and a SourceReport that is not
            // registered gives a null source.
            return templateAR.DetailSectionCopy(copyFromAR, VerticalOffset, -1, -1);
        }
        /// <summary>
        /// Copy ARD fields from the copy source. The range is rounded up to the 
        /// nearest greater control.
        /// </summary>
        /// <param name="SourceReport"></param>
        /// <param name="VerticalOffset"></param>
        /// <param name="ApproximateTop"></param>
        /// <param name="ApproximateBottom"></param>
        /// <param name="Height"></param>
        /// <returns></returns>
        public int CopyRange(
            string SourceReport,
            double VerticalOffset,
            double ApproximateTop,
            double ApproximateBottom,
            ref double Height)
        {
            return CopyRange(SourceReport, VerticalOffset, ApproximateTop, ApproximateBottom, ref Height, false);
        }

        /// <summary>
        /// Copy ARD fields from the copy source. The range is rounded up to the 
        /// nearest greater control.
        /// </summary>
        /// <param name="SourceReport"></param>
        /// <param name="VerticalOffset"></param>
        /// <param name="ApproximateTop"></param>
        /// <param name="ApproximateBottom"></param>
        /// <param name="Height"></param>
        /// <param name="rename"></param>
        /// <returns></returns>
        public int CopyRange(
            string SourceReport,
            double VerticalOffset,
            double ApproximateTop,
            double ApproximateBottom,
            ref double Height,
            bool rename)
        {
            Object report;
            OBActiveReport templateAR = null;
            OBActiveReport copyFromAR = null;
            int Status = 0;
            double RangeTop = 0;
            double RangeBottom = 0;
            double CutTop = 0;
            double CutBottom = 0;

            try
            {
                // The lookup happens before the empty-name check. An empty or unknown key returns
                // null from the Hashtable rather than throwing, so the check below still applies.
                report = Reports[CurrentReport];
                templateAR = (OBActiveReport)report;

                report = Reports[SourceReport];
                copyFromAR = (OBActiveReport)report;

                if (CurrentReport == "")
                    return ERROR_NO_REPORT_CURRENT;

                // The approximate top and bottom are widened to whole controls. A control that
                // crosses the range boundary is reported through Status rather than copied.
                Status = templateAR.DetailSectionFindExtents(
                    copyFromAR,
                    true,  //modify height
                    ref RangeTop,
                    ref RangeBottom,
                    ref CutTop,
                    ref CutBottom,
                    ApproximateTop,
                    ApproximateBottom);

                if (Status != ALL_OK)
                    return Status;

                // Shifting by VerticalOffset minus CutTop is meant to put the top of the cut at
                // VerticalOffset. For example, VerticalOffset 5.0 with CutTop 2.0 passes 3.0.
                Status = templateAR.DetailSectionCopy(copyFromAR, VerticalOffset - CutTop, CutTop, CutBottom, rename);
                // Height is the size of the rounded-out cut, not of the requested range. A cut
                // from 2.0 to 3.5 gives 1.5 even if the approximate range was narrower. It is set
                // even when the copy itself returned an error status. It is left untouched when
                // finding the extents fails.
                Height = CutBottom - CutTop;

                return Status;
            }
            catch
            {
                return ERROR_EXCEPTION;
            }
        }
        /// <summary>
        /// Add an ARD Text label to the active report.
        /// </summary>
        /// <param name="Text"></param>
        /// <param name="Width"></param>
        /// <param name="Height"></param>
        /// <param name="Left"></param>
        /// <param name="Top"></param>
        /// <returns></returns>
        public int AddLabel(
          string Text,
          double Width,
          double Height,
          double Left,
          double Top)
        {
            // The font size argument is the constant ERROR_EXCEPTION, so labels made through this
            // overload get font size 10. Renumbering that constant would change their size.
            // Alignment is 0, and neither bold nor italic is set.
            return AddLabel(Text, Width, Height, Left, Top, 0, ERROR_EXCEPTION, false, false);
        }
        /// <summary>
        /// Add an ARD Text label to the active report.
        /// </summary>
        /// <param name="Text"></param>
        /// <param name="Width"></param>
        /// <param name="Height"></param>
        /// <param name="Left"></param>
        /// <param name="Top"></param>
        /// <param name="Alignment"></param>
        /// <param name="FontSize"></param>
        /// <param name="Bold"></param>
        /// <param name="Italic"></param>
        /// <returns></returns>
        public int AddLabel(
            string Text,
            double Width,
            double Height,
            double Left,
            double Top,
            int Alignment,
            int FontSize,
            bool Bold,
            bool Italic)
        {
            try
            {
                if (CurrentReport == "")
                    return ERROR_NO_REPORT_CURRENT;

                Object report = Reports[CurrentReport];
                OBActiveReport templateAR = (OBActiveReport)report;

                return templateAR.AddLabel(Text, Width, Height, Left, Top, Alignment, FontSize, Bold, Italic);
            }
            catch
            {
                return ERROR_EXCEPTION;
            }
        }
        /// <summary>
        /// Add a static checkbox to the ARD.
        /// </summary>
        /// <param name="Text"></param>
        /// <param name="Checked"></param>
        /// <param name="Width"></param>
        /// <param name="Height"></param>
        /// <param name="Left"></param>
        /// <param name="Top"></param>
        /// <returns></returns>
        public int AddCheckBox(
            string Text,
            bool Checked,
            double Width,
            double Height,
            double Left,
            double Top)
        {
            // As in the short AddLabel, the font size passed is ERROR_EXCEPTION, which is 10.
            // Alignment is 0, with no bold or italic.
            return AddCheckBox(Text, Checked, Width, Height, Left, Top, 0, ERROR_EXCEPTION, false, false);
        }
        /// <summary>
        /// Add a static checkbox to the ARD.
        /// </summary>
        /// <param name="Text"></param>
        /// <param name="Checked"></param>
        /// <param name="Width"></param>
        /// <param name="Height"></param>
        /// <param name="Left"></param>
        /// <param name="Top"></param>
        /// <param name="Alignment"></param>
        /// <param name="FontSize"></param>
        /// <param name="Bold"></param>
        /// <param name="Italic"></param>
        /// <returns></returns>
        public int AddCheckBox(
            string Text,
            bool Checked,
            double Width,
            double Height,
            double Left,
            double Top,
            int Alignment,
            int FontSize,
            bool Bold,
            bool Italic)
        {
            try
            {
                if (CurrentReport == "")
                    return ERROR_NO_REPORT_CURRENT;

                Object report = Reports[CurrentReport];
                OBActiveReport templateAR = (OBActiveReport)report;

                return templateAR.AddCheckBox(Text, Checked, Width, Height, Left, Top, Alignment, FontSize, Bold, Italic);
            }
            catch
            {
                return ERROR_EXCEPTION;
            }
        }

        /// <summary>
        /// Add a line to the current report.
        /// </summary>
        /// <param name="X1"></param>
        /// <param name="Y1"></param>
        /// <param name="X2"></param>
        /// <param name="Y2"></param>
        /// <returns></returns>
        public int AddLine(double X1, double Y1, double X2, double Y2)
        {
            try
            {
                if (CurrentReport == "")
                    return ERROR_NO_REPORT_CURRENT;

                Object report = Reports[CurrentReport];
                OBActiveReport templateAR = (OBActiveReport)report;

                return templateAR.AddLine(X1, Y1, X2, Y2);
            }
            catch
            {
                return ERROR_EXCEPTION;
            }

        }

        /// <summary>
        /// Move the entity represented by the properties VerticalOffset and
        /// HorizontalOffset.
        /// </summary>
        /// <param name="Tag"></param>
        /// <param name="VerticalOffset"></param>
        /// <param name="HorizontalOffset"></param>
        /// <param name="MatchWholeTag"></param>
        /// <returns></returns>
        public int MoveByTag(
            string Tag,
            double VerticalOffset,
            double HorizontalOffset,
            bool MatchWholeTag)
        {
            try
            {
                if (CurrentReport == "")
                    return ERROR_NO_REPORT_CURRENT;

                Object report = Reports[CurrentReport];
                OBActiveReport templateAR = (OBActiveReport)report;

                return templateAR.MoveByTag(Tag, VerticalOffset, HorizontalOffset, MatchWholeTag);
            }
            catch
            {
                return ERROR_EXCEPTION;
            }
        }

        /// <summary>
        /// List the content of all label fields in a document.
        /// </summary>
        /// <param name="FileName"></param>
        /// <returns></returns>
        public int LabelsTextSave(
            string FileName)
        {
            try
            {
                if (CurrentReport == "")
                    return ERROR_NO_REPORT_CURRENT;

                Object report = Reports[CurrentReport];
                OBActiveReport templateAR = (OBActiveReport)report;

                return templateAR.LabelsTextSave(FileName);
            }
            catch
            {
                return ERROR_EXCEPTION;
            }
        }

        /// <summary>
        /// When called, clears the captions of the viewer's Toolbar buttons.
        /// </summary>
        public void ToolbarSetup()
        {
            //===================================================================
            //Wipe out the captions - this is set at design time.
            //===================================================================
            for (int x = 0; x <= Viewer.Toolbar.Tools.Count - 1; x++ )
                Viewer.Toolbar.Tools[x].Caption = "";
        }

        /// <summary>
        /// Change the tooltip of a toolbar control.
        /// </summary>
        /// <param name="ToolbarPosition"></param>
        /// <param name="TranslatedText"></param>
        /// <returns></returns>
        public int ToolTipTranslate(
            int ToolbarPosition,
            string TranslatedText)
        {
            try
            {
                // ToolbarPosition is an index into the toolbar left after the constructor's
                // removals, not into the viewer's original toolbar.
                if (ToolbarPosition > Viewer.Toolbar.Tools.Count)
                    return ERROR_BAD_TOOLBAR_POSITION;

                Viewer.Toolbar.Tools[ToolbarPosition].ToolTip = TranslatedText;
                return ALL_OK;
            }
            catch
            {
                return ERROR_EXCEPTION;
            }
        }

        /// <summary>
        /// Toggle the visibility of a control on the Toolbar
        /// </summary>
        /// <param name="ToolbarPosition"></param>
        /// <param name="Visibility"></param>
        /// <returns></returns>
        public int ToolbarButtonSetVisibility(
            int ToolbarPosition,
            bool Visibility)
        {
            try
            {
                // As in ToolTipTranslate, the position counts only the tools that survived the
                // constructor's removals.
                if (ToolbarPosition > Viewer.Toolbar.Tools.Count)
                    return ERROR_BAD_TOOLBAR_POSITION;

                Viewer.Toolbar.Tools[ToolbarPosition].Visible = Visibility;

                return ALL_OK;
            }
            catch
            {
                return ERROR_EXCEPTION;
            }
        }

        /// <summary>
        /// Change the text of the preview window caption.
        /// </summary>
        /// <param name="TranslatedText"></param>
        /// <returns></returns>
        public int PreviewCaptionTranslate(
            string TranslatedText)
        {
            try
            {
                // Sets the form's title bar text.
                Text = TranslatedText;
                return ALL_OK;
            }
            catch
            {
                return ERROR_EXCEPTION;
            }
        }

        public int SizeToFit()
        {
            if (CurrentReport == "")
                return ERROR_NO_REPORT_CURRENT;

            // There is no catch here. An unknown current name throws a NullReferenceException to
            // the caller.
            OBActiveReport templateAR = (OBActiveReport)Reports[CurrentReport];
            templateAR.SizeToFit();

            return ALL_OK;
        }

        #endregion

        #region Events

        private void buttonClose_Click(object sender, System.EventArgs e)
        {
            // Closing a form shown with ShowDialog hides it rather than disposing it, so a later
            // Preview can show it again.
            Close();
        }

        private void buttonPrint_Click(object sender, System.EventArgs e)
        {
            //===================================================================
            //Show the dialog as usual
            //===================================================================
            PrintDialog pd = new PrintDialog();
            // The dialog edits the same printDocument whose DefaultPageSettings back
            // PrintPageSettings.
            pd.Document = printDocument;
            pd.AllowSomePages = true;
            // UseEXDialog selects the newer Windows print dialog; without it the dialog may not
            // appear on 64-bit systems.
            pd.UseEXDialog = true;
            DialogResult result = pd.ShowDialog();
            if (result == DialogResult.OK)
            {
                this.Cursor = Cursors.WaitCursor;
                // Cancelling the dialog leaves DocumentPrintedOK at its previous value.
                documentPrintedOK = Viewer.Document.Print(false, false, false);
                this.Cursor = Cursors.Default;
            }
        }

        #endregion

        public PaperKind PaperSize
        {
            get
            {
                PaperKind retVal = PaperKind.Letter;
                // Without a valid default printer, Letter is returned. An InvalidPrinterException
                // while reading the paper also leaves Letter.
                if (PrintDriverInstalled())
                {
                    try
                    {
                        if (PrintPageSettings != null)
                        {
                            retVal = PrintPageSettings.PaperSize.Kind;
                        }
                        else
                        {
                            // Used only when PrintPageSettings is null, which can happen only
                            // after PrintDocument is set to a document without default settings.
                            // The default printer's paper is used instead.
                            PrintDocument temp = new PrintDocument();
                            retVal = temp.PrinterSettings.DefaultPageSettings.PaperSize.Kind;
                        }
                    }
                    catch (InvalidPrinterException)
                    {

                    }
                }
                return retVal;
            }
        }

        public double PaperHeight
        {
            get
            {
                double retVal = 11;
                if (PrintDriverInstalled())
                {
                    try
                    {
                        if (PrintPageSettings != null)
                        {
                            // PaperSize.Height is in hundredths of an inch, so 1100 becomes 11.0
                            // inches. The fallback of 11 is the Letter height, matching
                            // PaperSize's Letter default.
                            retVal = PrintPageSettings.PaperSize.Height / 100d;
                        }
                        else
                        {
                            PrintDocument temp = new PrintDocument();
                            retVal = temp.PrinterSettings.DefaultPageSettings.PaperSize.Height / 100d;
                        }
                    }

                    catch (InvalidPrinterException)
                    {

                    }
                }
                return retVal;
            }
        }

        public double PaperWidth
        {
            get
            {
                double retVal = 8.5;
                if (PrintDriverInstalled())
                {
                    try
                    {
                        if (PrintPageSettings != null)
                        {
                            // PaperSize.Width is in hundredths of an inch, so 850 becomes 8.5
                            // inches. The fallback of 8.5 is the Letter width.
                            retVal = PrintPageSettings.PaperSize.Width / 100d;
                        }
                        else
                        {
                            PrintDocument temp = new PrintDocument();
                            retVal = temp.PrinterSettings.DefaultPageSettings.PaperSize.Width / 100d;
                        }
                    }
                    catch (InvalidPrinterException)
                    {

                    }
                }
                return retVal;
            }
        }

        public bool PaperLandscape
        {
            get
            {
                // Defaults to landscape when there is no driver or the printer is invalid.
                bool retVal = true;
                if (PrintDriverInstalled())
                {
                    try
                    {
                        if (PrintPageSettings != null)
                        {
                            // Reads the landscape setting from the page settings, which the dialog
                            // here does not let the user change.
                            retVal = PrintPageSettings.Landscape;
                        }
                        else
                        {
                            PrintDocument doc = new PrintDocument();
                            retVal = doc.PrinterSettings.DefaultPageSettings.Landscape;
                        }
                    }
                    catch (InvalidPrinterException)
                    {

                    }
                }
                return retVal;
            }
        }

        public PrintDocument PrintDocument
        {
            get
            {
                return printDocument;
            }
            set
            {
                printDocument = value;
            }
        }

        public PageSettings PrintPageSettings
        {
            get
            {
                // Page settings always come from printDocument, so replacing PrintDocument also
                // replaces what PrintPageSettings, PaperSize, PaperHeight, PaperWidth and
                // PaperLandscape report.
                return printDocument.DefaultPageSettings;
            }
            set
            {
                printDocument.DefaultPageSettings = value;
            }
        }

        public bool DocumentPrintedOK
        {
            get
            {
                return documentPrintedOK;
            }
        }

        public string PrintButtonText
        {
            set
            {
                buttonPrint.Text = value;
            }
        }

        public string CloseButtonText
        {
            set
            {
                buttonClose.Text = value;
            }
        }

        public string PageSettingsButtonText
        {
            set
            {
                btnPageSetup.Text = value;
                // An empty or null caption hides the page setup button, and any other text shows
                // it.
                if (string.IsNullOrEmpty(value))
                {
                    btnPageSetup.Visible = false;
                }
                else
                {
                    btnPageSetup.Visible = true;
                }
            }
        }

        public bool PageSettingsChanged { get { return pageSettingsChanged; } }

        private void btnPageSetup_Click(object sender, EventArgs e)
        {
            // With no installed printers, the click does nothing.
            if (PrinterSettings.InstalledPrinters.Count > 0)
            {
                try
                {
                    PageSetupDialog dlg = new PageSetupDialog();
                    // With EnableMetric, the dialog shows margins in millimetres on metric systems
                    // and converts them back to hundredths of an inch.
                    dlg.EnableMetric = true;
                    dlg.Document = printDocument;

                    // Orientation cannot be changed here, so PaperLandscape only reflects settings
                    // made elsewhere.
                    dlg.AllowOrientation = false;
                    dlg.AllowMargins = true;
                    dlg.AllowPaper = true;
                    dlg.AllowPrinter = true;

                    DialogResult result = dlg.ShowDialog();

                    if (result == DialogResult.OK)
                    {
                        // OK closes the preview window rather than refreshing it. The caller is
                        // expected to check PageSettingsChanged and preview again with the new
                        // settings. Nothing in this class ever resets the flag to false.
                        pageSettingsChanged = true;
                        this.Close();
                    }
                }
                catch (InvalidPrinterException)
                {
                }
            }
        }


    }
}
