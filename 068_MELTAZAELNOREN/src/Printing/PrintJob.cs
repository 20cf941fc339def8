using System;
using System.Collections;
using System.Windows.Forms;
using MELTAZA.ELNOREN.Data;
using MELTAZA.ELNOREN.Common;
using System.IO;
using System.Reflection;
using System.Collections.Generic;
using System.Data;

namespace MELTAZA.ELNOREN.Printing
{
    /// <summary>
    /// Prepares the job reports (order, questions and answers, limb statistics)
    /// from the values held in the data blob.
    /// </summary>
    public class PrintJob : PrintGenerator
    {
        /// <summary>
        /// Conversion constant used in weight calculation
        /// </summary>
        protected const double PoundsPerKG = 2.205;

        /// <summary>
        /// Estimated characters of text per line
        /// Used in calculating label heights.
        /// </summary>
        private const int estimatedCharactersPerLine = 98;

        /// <summary>
        /// Reference to the Options Selector query engine
        /// </summary>
        protected IOptionSelectorQueryable osEngine = null;

        /// <summary>
        /// Full path to the directory holding the fixed data items,
        /// eg the sketch database (mainly for convenience of internal use)
        /// </summary>
        protected string FixedDataPath;

        /// <summary>
        /// Reference to the object that handles the text translations
        /// </summary>
        protected OBTranslation obTranslation;

        //private reference to dll name
        private string dllName = "";
        /// <summary>
        /// Gets a value that identifies this specific ELNOREN Options Selector dll type uniquely
        /// </summary>
        protected string DLLName
        {
            get { return dllName; }
            set { dllName = value; }
        }

        //private field
        private string textDatabaseFileName = "";

        /// <summary>
        /// Gets/sets the name of the text database for the loaded Options Selector dll
        /// </summary>
        protected string TextDatabaseFileName
        {
            get { return textDatabaseFileName; }
            set { textDatabaseFileName = value; }
        }
   
        /// <summary>
        /// Prepare the reports and return the generated reports collection.
        /// </summary>
        public override ArrayList PrepareReports()
        {
            //Get the reference to the Options Selector engine to be used for this reports
            if (osEngine == null)
            {
                // Fetched once and then reused. The standard order report calls into this engine,
                // so it must be set before that report runs.
                this.osEngine = (IOptionSelectorQueryable)DataBlob.GetStateValue("osEngine");
            }


            // Order ---------------------------------------------------------------

            //if automatic printing and attachment to email of one of the reports was requested
            if (((bool)DataBlob.GetPrintValue("IncludeJobReport-Order", false)))
            {
                //do the order report
                PrepareOrderReport();
            }

            // This is the shared collection that every Prepare method appends to, in the order
            // those methods are called.
            return this.generatedReports;
        }
   
        /// <summary>
        /// Prepare the Info Report
        /// </summary>
        protected virtual void PrepareCategoriesQuestionsAnswersReport()
        {
            whichARPrintReport.ReportCreate("QAReport");
            whichARPrintReport.ReportSetCurrent("QAReport");
            double reportLength;
            int rowsUsed = 0;
            IProcessing proc = whichARPrintReport;

            //Display "Specification"
            proc.AddLabel(this.obTranslation.GetTranslation(10001, "Specification"), 3, 0.2, 0.5, 0, 0, 9, true, false);

            // Rows are read as QARow0, QARow1, and so on. The scan stops at the first index where
            // category, question and answer are all empty, so rows after a blank row are never
            // printed.
            int currentRow = 0;
            bool continueLooking = true;

            while (continueLooking)
            {
                continueLooking = false;

                string category = (string)DataBlob.GetPrintValue("QARow" + currentRow.ToString() + "-Category", "");
                string question = (string)DataBlob.GetPrintValue("QARow" + currentRow.ToString() + "-Question", "");
                string answer = (string)DataBlob.GetPrintValue("QARow" + currentRow.ToString() + "-Answer", "");

                // The first row sits 0.35 below the "Specification" title. Each later row is 0.35
                // lower: row 0 at 0.35, row 2 at 1.05.
                double vertOffset = 0.35 + (rowsUsed * 0.35);

                if (!(string.IsNullOrEmpty(category)))
                {                    
                    continueLooking = true;
                    // Category and question share the same box at left 0.25. Only the bold flag
                    // tells them apart.
                    proc.AddLabel(category, 2.5, 0.35, 0.25, vertOffset, 2, 9, true, false);
                }

                if (!(string.IsNullOrEmpty(question)))
                {
                    continueLooking = true;
                    proc.AddLabel(question, 2.5, 0.35, 0.25, vertOffset, 2, 9, false, false);
                }

                if (!(string.IsNullOrEmpty(answer)))
                {
                    continueLooking = true;
                    
                    // Answers go in a separate column at left 3, 5 wide.
                    proc.AddLabel(answer, 5, 0.35, 3, vertOffset, 0, 9, false, true);
                }

                if (continueLooking)
                {
                    rowsUsed++;
                }

                currentRow++;
            }

            whichARPrintReport.SizeToFit();
            // This matches the row layout plus a 0.15 margin. For example, 3 rows give 0.35 + 1.05
            // + 0.15 = 1.55.
            reportLength = 0.35 + (rowsUsed * 0.35) + 0.15;
            ReportDetails details = new ReportDetails();
            details.ReportName = "QAReport";
            details.ReportLength = reportLength;
            // Unlike the order report, this sheet asks for the short header.
            details.RequiresFullHeader = false;
            generatedReports.Add(details);
        }
         
        /// <summary>
        /// Prepare the Order Report as per details last entered 
        /// to the data blob.
        /// </summary>
        /// <remarks>Determines whether to prepare plain or imported Bureau1 Print</remarks>
        protected void PrepareOrderReport()
        {
            // The imported list is used only when an import is open and B1Mode is false. Setting
            // B1Mode forces the catalogue path even with an import loaded.
            bool b1Mode = (bool)DataBlob.GetStateValue("B1Mode", false);

            // check if valid B1 data file is loaded
            DataSet data = DataBlob.GetAdditionalDataSet();
            bool isB1Open = false;
            if (data != null)
            {
                // An import counts as open when the additional data set holds this table, whether
                // or not the table has the expected columns.
                if (data.Tables.Contains("AZU_OBCD_OrderableItems"))
                {
                    isB1Open = true;
                }
            }
      
            //if there is an open Bureau1 Exchange file and B1 mode is not set
            if (isB1Open  && (b1Mode == false))
            {
                //prepare order print reports based on the data from the active Bureau1 exchange file
                PrepareImportedB1OrderReport();
            }
            else
            {
                //prepare order print report based on data from internal database
                PrepareStandardOrderReport();
            }
        }

        /// <summary>
        /// Prepare the Order Report as defined in an imported Bureau1 Data package
        /// </summary>
        protected void PrepareImportedB1OrderReport()
        {
            //reference to the open b1 export package
            DataSet data = DataBlob.GetAdditionalDataSet(); 

            B1OrderItemsList itemTable =null;

            if (data != null)
            {
                // build the B1 orderdata collection
                if (data.Tables.Contains("AZU_OBCD_OrderableItems"))
                {
                    itemTable = new B1OrderItemsList(data.Tables["AZU_OBCD_OrderableItems"]);                  
                }
            }

            //Refs the orderable items
            List<B1OrderableItem> itemList=null;

            if (itemTable != null)
            {
                // This is null when the table lacks ItemArticleNumber or ItemDefaultQuantity. In
                // that case no order report is added at all.
                itemList = itemTable.B1OrderableItems;
            }
    
            //Check for data
            if (itemList != null)
            {

            // Ok to proceed with B1 print preparation ------------------------------
         
            whichARPrintReport.ReportCreate("OrderReport");
                whichARPrintReport.ReportSetCurrent("OrderReport");
                // Item rows start at 0.35, below the column headers placed at 0.2.
                double vertOffset = 0.35;
                IProcessing proc = whichARPrintReport;

                //Add the main header
                proc.AddLabel(this.obTranslation.GetTranslation(80000L) + " (" + this.obTranslation.GetTranslation(80004, "imported from B1")  + ")", 4, 0.2, 0.5, 0, 0, 9, true, false);

                //Add column headers
                proc.AddLabel(this.obTranslation.GetTranslation(80001L), 0.75, 0.35, 0.5, 0.2, 0, 9, true, false);
                proc.AddLabel(this.obTranslation.GetTranslation(80002L), 1.5, 0.35, 1.25, 0.2, 0, 9, true, false);
                proc.AddLabel(this.obTranslation.GetTranslation(80003L), 3, 0.35, 2.5, 0.2, 0, 9, true, false);

                
                foreach (B1OrderableItem item in itemList)
                {
                   int qty = item.Quantity;
                   string refCode = item.ArticleName;

                   string text = "";

                   //Display the quantity
                   proc.AddLabel(qty.ToString(), 0.75, 0.35, 0.5, vertOffset, 0, 9, false, false);

                   //Display the ItemNumber
                   proc.AddLabel(refCode, 1.25, 0.35, 1.25, vertOffset, 0, 9, false, false);

                   //Display the ItemName
                   proc.AddLabel(text, 5, 0.35, 2.5, vertOffset, 0, 8, false, false);

                   // Text longer than estimatedCharactersPerLine gets 0.35 to leave room for a
                   // wrapped second line. Shorter text gets 0.22.
                   if (text.Length > estimatedCharactersPerLine)
                   {
                       vertOffset += 0.35;
                   }
                   else
                   {
                       vertOffset += 0.22;
                   }
                }

                //Estimate report end
                whichARPrintReport.SizeToFit();					

                //Finalise the report height with some margins
                vertOffset += 0.15;

                //Detemine the report length
                ReportDetails details = new ReportDetails();
                details.ReportName = "OrderReport";
                // Length is the running offset plus the margin. For example, 10 short items give
                // 0.35 + 10 × 0.22 + 0.15 = 2.7.
                details.ReportLength = vertOffset;
                details.RequiresFullHeader = true;

                //Add the report to the generated reports array
                base.generatedReports.Add(details);
            }
        }

        /// <summary>
        /// Prepare the Order Report using the ELNOREN standard data structures and approaches
        /// </summary>
        protected void PrepareStandardOrderReport()
        {
            whichARPrintReport.ReportCreate("OrderReport");
            whichARPrintReport.ReportSetCurrent("OrderReport");
            double vertOffset = 0.35;
            IProcessing proc = whichARPrintReport;

            //Add the main header
            proc.AddLabel(this.obTranslation.GetTranslation(80000L), 3, 0.2, 0.5, 0, 0, 9, true, false);

            //Add column headers
            proc.AddLabel(this.obTranslation.GetTranslation(80001L), 0.75, 0.35, 0.5, 0.2, 0, 9, true, false);
            proc.AddLabel(this.obTranslation.GetTranslation(80002L), 1.5, 0.35, 1.25, 0.2, 0, 9, true, false);
            proc.AddLabel(this.obTranslation.GetTranslation(80003L), 3, 0.35, 2.5, 0.2, 0, 9, true, false);

            int available = 0;
            string sName = "";
            string strDisplayName_Plural_English = "";
            // Every value below is read against this single most recent order ID.
            int prevOrderID = DataBlob.GetMostRecentOrder().OrderID;
            ArrayList packages = (DataBlob.QueryOrderPackages("OrderedItems", prevOrderID));
            int linesPrinted = 0;

            for (int pack = 0; pack < packages.Count; pack++)
            {
                IPackage package = (IPackage)packages[pack];
              
                // The stored Quantity must be a boxed int, or this cast throws.
                available = (int)DataBlob.GetOrderValue("Quantity", prevOrderID, 0, package);
                sName = DataBlob.GetOrderValue("Name", prevOrderID, "", package).ToString();
                bool isIncorporated = (bool)DataBlob.GetOrderValue("IsIncorporated", prevOrderID, false, package);

               
                // Packages with zero or negative quantity, and incorporated packages, are skipped
                // and take no space.
                if (available > 0 && isIncorporated == false)
                {
                    
                    //Get the country code from the App data blob
                    string curCountryID = Convert.ToString(DataBlob.GetParentValue(ParentDataLevel.CompanyLevel, "CountryID", ""));

                    //Get the OS data from the order blob
                    string sOSProductName = DataBlob.GetOrderValue("OSProductName", prevOrderID, "", package).ToString();
                    // Product name, component type and the name read above identify the article in
                    // the engine query.
                    string sOSComponentType = DataBlob.GetOrderValue("OSComponentType", prevOrderID, "", package).ToString();

                    //query the OS engine to get the values for the properties catalogueCode, displayName, and articleNumber
                    PropertyValueCollection propertyAndValuesToQuery = new PropertyValueCollection();
                    propertyAndValuesToQuery.Add("catalogueCode");

             
                    //try to get the local language version of displayName
                    string sDisplayNameProperty = "displayName_English";
                    // The localised display name is used when the engine defines it for this
                    // language. Otherwise displayName_English is used, and the same property is
                    // reused for the catalogue lookup below.
                    if (this.osEngine.CheckPropertyExists("displayName_" + this.Language))
                    {
                        sDisplayNameProperty = "displayName_" + this.Language;
                    }
                    propertyAndValuesToQuery.Add(sDisplayNameProperty);
             

                    propertyAndValuesToQuery.Add("articleNumber");

                    // Reset for each package so a name found for an earlier package cannot carry
                    // over.
                    strDisplayName_Plural_English = "";

                    //get the value of the article number property
                    string sArticleNumber_Plural = DataBlob.GetOrderValue("ArticleNumber", prevOrderID, sName, package).ToString();

                    // ArticleNumber defaults to sName when it is absent. That is why a value equal
                    // to sName is treated as "no stored number" further down.
                    OSArticleQueryResultSet osResultSet = this.osEngine.performQuery(sOSProductName, sOSComponentType, sName, propertyAndValuesToQuery);

       
                    // Only a single unambiguous match is used. Zero or several matches leave the
                    // display name empty, and the row falls back to FreeformEntry.
                    if (osResultSet.ResultCount == 1)
                    {
                        PropertyValueCollection item = osResultSet[0];

                        PropertyValueCollection propertyAndValuesToQuery2 = new PropertyValueCollection();
                        string strCatalogueCode= "";

                        strDisplayName_Plural_English = Convert.ToString(item[sDisplayNameProperty].getFirstValueOrDefault(""));

                        if (item.propertyExists("catalogueCode"))
                        {
                            strCatalogueCode = Convert.ToString(item["catalogueCode"].getFirstValueOrDefault(""));
                        }

                        // A stored article number wins. The catalogue articleNumber is used only
                        // when the stored value is empty or equals the default name.
                        if ((sArticleNumber_Plural == "") || (sArticleNumber_Plural == sName))
                        {
                            if (item.propertyExists("articleNumber"))
                            {
                                //this is the new article number from the catalogue
                                sArticleNumber_Plural = Convert.ToString(item["articleNumber"].getFirstValueOrDefault(sArticleNumber_Plural));
                                
                            }
                        }


                        // When the article carries a catalogue code, the catalogue entry's name
                        // replaces the article's name, again only on exactly one match.
                        if ((strCatalogueCode != null) && (strCatalogueCode != ""))
                        {
                            propertyAndValuesToQuery2.Add("catalogueCode", strCatalogueCode);

                            //query the OS engine to get the display name of the catalogue entry
                            PropertyValueCollection propertyAndValuesToQuery3 = new PropertyValueCollection();                            
                            propertyAndValuesToQuery3.Add(sDisplayNameProperty);

                            OSArticleQueryResultSet osResultSet2 = this.osEngine.performQuery(propertyAndValuesToQuery2, propertyAndValuesToQuery3, "Catalogue", "Info");

                            if (osResultSet2.ResultCount == 1)
                            {
                                // parent info
                                PropertyValueCollection item2 = osResultSet2[0];

                                // An empty catalogue name here also replaces the article name, so
                                // the row then takes FreeformEntry.
                                strDisplayName_Plural_English = Convert.ToString(item2[sDisplayNameProperty].getFirstValueOrDefault(""));
                            }
                        }
                    }

                    //use a default name
                    if (strDisplayName_Plural_English != "")
                    {
                        sName = strDisplayName_Plural_English;
                    }
                    else
                    {
                        // Without a name from the engine, the free-text entry of the order is
                        // printed instead, and may itself be empty.
                        sName = DataBlob.GetOrderValue("FreeformEntry", prevOrderID, "", package).ToString();
                    }
                    
               

                    /***********************************************************************************/
                    /// Execute only if either component name of type or component name returned something
                    /***********************************************************************************/
                    if ((sName != "") || (sOSComponentType != "") || (sOSProductName != ""))
                    {
                        
                        // A row is printed when any of name, component type or product name is
                        // set. The name column can therefore be blank.
                        proc.AddLabel(available.ToString(), 0.75, 0.35, 0.5, vertOffset, 0, 9, false, false);

                        //Display the ArticleNumber from the article numbering service
                        proc.AddLabel(sArticleNumber_Plural, 1.25, 0.35, 1.25, vertOffset, 0, 9, false, false);

                        //Display the OS componentName
                        proc.AddLabel(sName, 5, 0.35, 2.5, vertOffset, 0, 8, false, false);

                        linesPrinted++;

                        // Same wrap rule as the imported list: over estimatedCharactersPerLine
                        // characters takes 0.35, otherwise 0.22.
                        if (sName.Length > estimatedCharactersPerLine)
                        {
                            vertOffset += 0.35;
                        }
                        else
                        {
                            vertOffset += 0.22;
                        }
                    }
                }
            }

            string additionalNotes = (string)(DataBlob.GetPrintValue("AdditionalOrderNotesForPrinting", ""));

            if (!string.IsNullOrEmpty(additionalNotes))
            {
                //If some details were entered on the user interface for the device notes, then
                //print them as well
                int estLines = EstimateNumberOfLines(additionalNotes);

                //Add the device header for the notes 
                proc.AddLabel(this.obTranslation.GetTranslation(80005, "Additional Information"), 3, 0.2, 0.5, vertOffset, 0, 9, true, false);
                // Leaves room for the 0.2-tall notes header.
                vertOffset += 0.2;

                //Add the notes
                double notesHeight = estLines * 0.22;
                // The notes box is 0.22 per estimated line. For example, one 200-character line
                // estimates 4 lines, giving 0.88.
                proc.AddLabel(additionalNotes, 7, notesHeight, 0.5, vertOffset, 0, 9, false, false);
                // The extra 0.1 separates the notes from the report end before the final 0.15
                // margin.
                vertOffset += notesHeight + 0.1;      
            }

            //Estimate report end
            whichARPrintReport.SizeToFit();					

            //Finalise the report height with some margins
            vertOffset += 0.15;

            //Detemine the report length
            ReportDetails orderDetails = new ReportDetails();
            orderDetails.ReportName = "OrderReport";
            // For example, 4 short items and no notes give 0.35 + 0.88 + 0.15 = 1.38.
            orderDetails.ReportLength = vertOffset;
            orderDetails.RequiresFullHeader = true;

            //Add the report to the generated reports array
            base.generatedReports.Add(orderDetails);
        }

        /// <summary>
        /// Estimates number of lines of text based on the number of characters in a string
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private int EstimateNumberOfLines(string str)
        {
            // Starts at 1, so the estimate is always one line more than the text needs. Null or
            // empty input returns 1.
            int estLines = 1;

            if (!string.IsNullOrEmpty(str))
            {
                //hard return separated lines. 
                string[] delimiter = { Environment.NewLine };
                // Only Environment.NewLine ("\r\n" on Windows) splits lines. A lone "\n" stays
                // inside one line and counts toward its length.
                string[] lines = str.Split(delimiter, StringSplitOptions.None);

                foreach (string line in lines)
                {
                    if (!string.IsNullOrEmpty(line))
                    {
                        // Integer division means exactly 98 characters already counts as 2 lines.
                        // For example, 97 gives 1 line, 98 gives 2 and 196 gives 3.
                        int subCount = (line.Length / estimatedCharactersPerLine) + 1;
                        estLines += subCount;
                    }
                    else
                    {
                        //blank line
                        estLines++;
                    }
                }
            }

            return estLines;
        }



        /// <summary>
        /// Prepare the Limb Sketch report as per details last entered 
        /// to the data blob.
        /// </summary>
        protected void PrepareLimbStatisticsReport(string reportPathAndFilename)
        {
            int ret = 0;
            int intCurrentStumpLength = 0;
            int intHistoricalComparedStumpLength = 0;
            int[,] intCurrentStumpMeasurements = new int[1, 1];
            int[,] intHistoricalStumpMeasurements = new int[1, 1];
            bool boolHistoricalValuesExist = false;

            // The template is loaded and edited in a scratch report named CopyReport. Its contents
            // are copied into this live report at the end, then the scratch is deleted.
            whichARPrintReport.ReportCreate("LimbStatisticsReport");

            //load from the document folder
            whichARPrintReport.ReportCreate("CopyReport");
            whichARPrintReport.ReportSetCurrent("CopyReport");

            // 1 means the template file could not be loaded. Any non-zero result only shows a
            // message, and the layout below still runs.
            ret = whichARPrintReport.ReportOpen(reportPathAndFilename);

            if (ret == 1)
            {
                MessageBox.Show("Error - " + ret + "\nCould not load report file" + reportPathAndFilename);
            }
            else if (ret != 0)
            {
                //there was an error
                MessageBox.Show("Error - " + ret);
            }

            //do translations
            whichARPrintReport.LabelTextReplace("lblDetailsType", this.obTranslation.GetTranslation(110000L));
            whichARPrintReport.LabelTextReplace("lblCurrentJob", this.obTranslation.GetTranslation(110001L));
            whichARPrintReport.LabelTextReplace("ValueCurrentJobReferenceAndDate", DataBlob.SummaryString);
            whichARPrintReport.LabelTextReplace("lblCurrentStumpLength", this.obTranslation.GetTranslation(110003L) + ":");
            // The unit suffix is appended regardless of value, so a missing value prints as "mm"
            // alone.
            whichARPrintReport.LabelTextReplace("ValueCurrentStumpLength", DataBlob.GetPrintValue("CurrentStumpLength", "").ToString() + "mm");
            whichARPrintReport.LabelTextReplace("lblCurrentVolume", this.obTranslation.GetTranslation(110005L) + ":");
            whichARPrintReport.LabelTextReplace("ValueCurrentVolume", DataBlob.GetPrintValue("CurrentStumpVolume", "").ToString() + "mm³");

            //get the current details
            intCurrentStumpLength = Convert.ToInt32(DataBlob.GetPrintValue("CurrentStumpLength", 0));
            // The stored value must be an int[,] for this cast. Column 0 holds the row label and
            // columns 1 to 3 hold the three values. The 1×1 default has no columns 1 to 3, so the
            // layout block below is skipped.
            intCurrentStumpMeasurements = (int[,])DataBlob.GetPrintValue("CurrentStumpMeasurements", new int[1, 1]);

            // The comparison is drawn only when both the length and the measurements of the
            // earlier job are present.
            if (DataBlob.PrintValueExists("HistoricalComparedStumpLength") && DataBlob.PrintValueExists("HistoricalStumpMeasurements"))
            {
                boolHistoricalValuesExist = true;
                //get the historical details
                intHistoricalComparedStumpLength = Convert.ToInt32(DataBlob.GetPrintValue("HistoricalComparedStumpLength", 0));
                intHistoricalStumpMeasurements = (int[,])DataBlob.GetPrintValue("HistoricalStumpMeasurements", new int[1, 1]);

                //do translations
                whichARPrintReport.LabelTextReplace("lblComparedJob", this.obTranslation.GetTranslation(110002L));
                whichARPrintReport.LabelTextReplace("ValueComparedJobReferenceAndDate", DataBlob.GetPrintValue("HistoricalBlobSummaryString", "").ToString());
                whichARPrintReport.LabelTextReplace("lblComparedStumpLength", this.obTranslation.GetTranslation(110003L) + ":");
                whichARPrintReport.LabelTextReplace("ValueComparedStumpLength", DataBlob.GetPrintValue("HistoricalComparedStumpLength", "").ToString() + "mm");
                whichARPrintReport.LabelTextReplace("lblOriginalStumpLength", this.obTranslation.GetTranslation(110004L) + ":");
                whichARPrintReport.LabelTextReplace("ValueComparedOriginalStumpLength", DataBlob.GetPrintValue("HistoricalStumpLength", "").ToString() + "mm");
                whichARPrintReport.LabelTextReplace("lblComparedVolume", this.obTranslation.GetTranslation(110005L) + ":");
                whichARPrintReport.LabelTextReplace("ValueComparedVolume", DataBlob.GetPrintValue("HistoricalStumpVolume", "").ToString() + "mm³");
            }
            else
            {
                //Hide "Previous job" text if there are no historical details
                whichARPrintReport.SetVisibilityByTag("ComparedJob", false, true);
            }

            //Hide the extra "Example" text
            whichARPrintReport.SetVisibilityByTag("Example", false, true);
            
            //repeat what was done for the measures group on the report
            if (intCurrentStumpMeasurements.GetUpperBound(1) == 3)
            {
                //get the guage details from the report
                double labelWidth = 0, labelHeight = 0, labelLeft = 0, labelTop = 0, shapeWidth = 0, shape4Height = 0;
                double[] stat1or5Left = new double[6];
                double shape4Top = 0;
                
                whichARPrintReport.ControlGet("label7", ref labelWidth, ref labelHeight, ref labelLeft, ref labelTop);
                // Each call overwrites shapeWidth, shape4Height and shape4Top. After these six
                // calls they hold the values of shape7, while each shape's left is kept in
                // stat1or5Left.
                whichARPrintReport.ControlGet("shape2", ref shapeWidth, ref shape4Height, ref stat1or5Left[0], ref shape4Top);
                whichARPrintReport.ControlGet("shape3", ref shapeWidth, ref shape4Height, ref stat1or5Left[1], ref shape4Top);
                whichARPrintReport.ControlGet("shape4", ref shapeWidth, ref shape4Height, ref stat1or5Left[2], ref shape4Top);
                whichARPrintReport.ControlGet("shape5", ref shapeWidth, ref shape4Height, ref stat1or5Left[3], ref shape4Top);
                whichARPrintReport.ControlGet("shape6", ref shapeWidth, ref shape4Height, ref stat1or5Left[4], ref shape4Top);
                whichARPrintReport.ControlGet("shape7", ref shapeWidth, ref shape4Height, ref stat1or5Left[5], ref shape4Top);

                //set where the first label should start
                double currTop, intMaxTop, vertSpacing;
				double offset = 0;

                if (boolHistoricalValuesExist)
                {
                    // The margin above and below the rows is 0.5 when the earlier job is shown,
                    // and 0.1 otherwise.
                    currTop = (shape4Top + labelHeight + 0.5);
                    intMaxTop = (shape4Top + shape4Height) - (labelHeight + 0.5);
                }
                else
                {
                    currTop = (shape4Top + labelHeight + 0.1);
                    intMaxTop = (shape4Top + shape4Height) - (labelHeight + 0.1);
                }

                //get number of rows needed
                int numOfRows;
                if (boolHistoricalValuesExist)
                {
                    // With a comparison, the row count is the longer of the two arrays, so the
                    // shorter side has empty rows.
                    numOfRows = (Math.Max(intCurrentStumpMeasurements.GetUpperBound(0),intHistoricalStumpMeasurements.GetUpperBound(0))) + 1;
                }
                else
                {
                    numOfRows = intCurrentStumpMeasurements.GetUpperBound(0) + 1;
                }

                //configure array to hold tops of labels
                double[] topArray = new double[numOfRows];

                //space labels evenly
                vertSpacing = ((intMaxTop - currTop) / numOfRows);

                //work out offset so that current colour labels overlapped historical colour measurements
                if (boolHistoricalValuesExist)
                {
					// The earlier job's rows are shifted by the length difference times 0.02
					// spacings. For example, a 50 mm difference at spacing 0.5 moves them by 0.5,
					// one full row.
					offset = (intCurrentStumpLength - intHistoricalComparedStumpLength) * 0.02 * vertSpacing;

					//If the limb position doesn't fill the available vertical range, then adjust the labels
					//down to make them more visually balanced
					int minNumbOfRows = intCurrentStumpMeasurements.GetUpperBound(0) + 1;
					if (numOfRows > minNumbOfRows)
					{
						// When the earlier job has more rows, all rows move down by half the
						// surplus, rounded up. For example, 9 rows against 6 current rows shifts
						// them by 2 spacings.
						int offsetRows = (int)Math.Ceiling((numOfRows - minNumbOfRows) / 2.0);
						currTop += (offsetRows * vertSpacing);
						intMaxTop += (offsetRows * vertSpacing);
					}

                }

                double tempTop, tempStartLeft, tempGBLeft, tempHeight, tempHeightLow, tempStartH;

                // Despite their names, these are horizontal positions between the current and
                // earlier value columns, taken from the shape lefts and labelWidth.
                tempTop = stat1or5Left[2] + shapeWidth + 0.1;
                tempStartLeft = tempTop + 0.1;
                tempGBLeft = (stat1or5Left[3] - 0.2);
                tempHeight = tempGBLeft + 0.1;
                tempStartH = tempStartLeft + labelWidth;
                // This is the midpoint between tempTop and the value set on the line above. That
                // value is overwritten inside the loop, so this must stay before it.
                tempHeightLow = (tempTop + tempHeight) / 2;

                double tempHeightHigh = tempHeightLow;

                double tempGBLeftLow = tempGBLeft - labelWidth;
                double tempGBLeftHigh = tempStartLeft;

                //Build up all the bars and labels
                for (int i = 0; i < numOfRows; i++)
                {
                    topArray[i] = currTop + (i * vertSpacing);

                    //Does a measurement exist for this row?
                    if (intCurrentStumpMeasurements.GetUpperBound(0) >= i)
                    {
                        whichARPrintReport.AddLabel(intCurrentStumpMeasurements[i, 1].ToString(), labelWidth, labelHeight, stat1or5Left[0], topArray[i], 1, 10, false, false);
                        whichARPrintReport.AddLabel(intCurrentStumpMeasurements[i, 2].ToString(), labelWidth, labelHeight, stat1or5Left[1], topArray[i], 1, 10, false, false);
                        whichARPrintReport.AddLabel(intCurrentStumpMeasurements[i, 3].ToString(), labelWidth, labelHeight, stat1or5Left[2], topArray[i], 1, 10, false, false);
                    }
                    //Does a Historical measurement exist for this row?  
                    if (boolHistoricalValuesExist)
                    {
                        if (intHistoricalStumpMeasurements.GetUpperBound(0) >= i)
                        {
                            // The earlier job's values use the same row tops plus offset, so they
                            // line up by length rather than by index.
                            whichARPrintReport.AddLabel(intHistoricalStumpMeasurements[i, 1].ToString(), labelWidth, labelHeight, stat1or5Left[3], (topArray[i] + offset), 1, 10, false, false);
                            whichARPrintReport.AddLabel(intHistoricalStumpMeasurements[i, 2].ToString(), labelWidth, labelHeight, stat1or5Left[4], (topArray[i] + offset), 1, 10, false, false);
                            whichARPrintReport.AddLabel(intHistoricalStumpMeasurements[i, 3].ToString(), labelWidth, labelHeight, stat1or5Left[5], (topArray[i] + offset), 1, 10, false, false);
                        }
                    }

                    //calc bars mid point
                    tempHeight = topArray[i] + (labelHeight / 2);

                    double tempTopTemp = topArray[i];

                    //Does a measurement exist for this row?
                    if (intCurrentStumpMeasurements.GetUpperBound(0) >= i)
                    {
                        //add the bars on the report
                        whichARPrintReport.AddLine(tempTop, tempHeight, tempStartLeft, tempHeight);
                        whichARPrintReport.AddLine(tempStartH, tempHeight, tempHeightLow, tempHeight);

                        //add the row labels
                        whichARPrintReport.AddLabel(intCurrentStumpMeasurements[i, 0].ToString(), labelWidth, labelHeight, tempGBLeftHigh, tempTopTemp, 1, 10, false, false);
                    }

                    //Historical data
                    if (boolHistoricalValuesExist)
                    {
                        //Does a measurement exist for this row?
                        if (intHistoricalStumpMeasurements.GetUpperBound(0) >= i)
                        {
                            //add the bars on the report
                            whichARPrintReport.AddLine(tempHeightHigh, tempHeight + offset, tempGBLeftLow, tempHeight + offset);
                            whichARPrintReport.AddLine(tempGBLeft, tempHeight + offset, (tempGBLeft + 0.1), tempHeight + offset);

                            //add the row labels
                            whichARPrintReport.AddLabel(intHistoricalStumpMeasurements[i, 0].ToString(), labelWidth, labelHeight, tempGBLeftLow, (tempTopTemp + offset), 1, 10, false, false);
                        }
                    }
                } //next row

                //add label at Stump Left
                double stumpLabelWidth = 0, stumpLabelHeight = 0, stumpLabelLeft = 0, stumpLabelTop = 0;
                // The stump length row is aligned with the template's label26 rather than with the
                // measurement rows.
                whichARPrintReport.ControlGet("label26", ref stumpLabelWidth, ref stumpLabelHeight, ref stumpLabelLeft, ref stumpLabelTop);
                // labelHeight from label7 is used here, not label26's own height, so this bar
                // matches the measurement rows.
                tempHeight = stumpLabelTop + (labelHeight / 2);

                //add the bars on the report
                //White
                whichARPrintReport.AddLine(tempTop, tempHeight, tempStartLeft, tempHeight);
                whichARPrintReport.AddLine(tempStartH, tempHeight, tempHeightLow, tempHeight);
                
                //Stump Left label
                whichARPrintReport.AddLabel(intCurrentStumpLength.ToString(), labelWidth, labelHeight, tempGBLeftHigh, stumpLabelTop, 1, 10, false, false);

                //Historical if it exists
                if (boolHistoricalValuesExist)
                {
                    //add the bars on the report
                    //Blue
                    whichARPrintReport.AddLine(tempHeightHigh, tempHeight, tempGBLeftLow, tempHeight);
                    whichARPrintReport.AddLine(tempGBLeft, tempHeight, (tempGBLeft + 0.1), tempHeight);
                    //Stump Left label
                    whichARPrintReport.AddLabel(intHistoricalComparedStumpLength.ToString(), labelWidth, labelHeight, tempGBLeftLow, stumpLabelTop, 1, 10, false, false);
                }
            }

            //copy report to live report
            whichARPrintReport.ReportSetCurrent("LimbStatisticsReport");
            // Everything laid out on CopyReport, including the hidden and replaced labels, is
            // carried into the live report here.
            whichARPrintReport.CopyAll("CopyReport", 0);

            //return report details
            ReportDetails details = new ReportDetails();

            details.ReportName = "LimbStatisticsReport";
            // The length is fixed at 7 whatever the number of rows, because the template's own
            // size sets the layout.
            details.ReportLength = 7;

            this.generatedReports.Add(details);

            //delete copy report
            whichARPrintReport.ReportDelete("CopyReport");
        }

        /// <summary>
        /// Returns the amputation side as an obcd valid side setting based on what is available
        /// in the contained data blob
        /// </summary>
        /// <returns></returns>
        protected Side GetAmputationSideFromDataBlob()
        {
            Side side = Side.unknown;
                
            //Get amputation side
            try
            {
                // The direct cast works when a Side value is stored. Any other stored value throws
                // and goes to the string fallback below.
                side = (Side)DataBlob.GetJobValue("AmputationSide");
            }
            catch
            {
                string s = Convert.ToString(DataBlob.GetJobValue("AmputationSide"));
                // Only lowercase "l" and "r" are recognised. Anything else, including null, gives
                // Side.unknown.
                switch (s)
                {
                    case "l":
                        side = Side.left;
                        break; 
                    case "r":
                        side = Side.right;
                        break; 
                    default:
                        side = Side.unknown;
                        break; 
                }
            }

            return side; 
        }

        /// <summary>
        /// Returns the patient weight in local units printable format 
        /// 
        /// Converts from the OE native unit (Kg) to pounds value as required by US clients
        /// </summary>
        /// <returns></returns>
        protected string GetPatientWeightInLocalUnits()
        {
            //Get patient weight (kg is native unit in the OE interface)
            double PatientWeight = (double)DataBlob.GetJobValue("PatientWeight", 0.0); ;
            double PatientWeightLocal = PatientWeight;

            //work out the localised amounts
            object countryID = (Convert.ToString(DataBlob.GetParentValue(ParentDataLevel.CompanyLevel, "CountryID")));

            //Localise visible units
            string patientWeightString = "";
            // A weight of zero or below, or an unusable country value, returns an empty string
            // rather than "0kg".
            if ((countryID != null) && (countryID != System.DBNull.Value) && (countryID is string) && (PatientWeight > 0))
            {
                // Only the exact value "US" switches to pounds. Every other country, including a
                // lowercase "us", prints kilograms.
                if ((string)countryID == "US")
                {
                    // The result is not rounded and uses the current culture's number format. For
                    // example, 70 kg prints as about 154.35lbs.
                    PatientWeightLocal = PatientWeight * PoundsPerKG;
                    patientWeightString = PatientWeightLocal.ToString() + "lbs";
                }
                else
                {
                    PatientWeightLocal = PatientWeight;
                    patientWeightString = PatientWeightLocal.ToString() + "kg"; 
                }
            }

            return patientWeightString; 
        }

        /// <summary>
        /// Gets the full path to a fixed data item
        /// </summary>
        /// <param name="fixedDataItemFilename">Fixed data item filename (eg. "OrthoticsandProstheticsCAFSv1.mdb")</param>
        /// <param name="useSeparateFixedDataDir">Indicates whether the path should point to the FixedData directory</param>
        /// <returns></returns>
        protected string GetFixedDataItemPath(string fixedDataItemFilename, bool useSeparateFixedDataDir)
        {
            string s = "";
            if (useSeparateFixedDataDir)
            {
                //Gets the location of the currently executing assembly
                string location = Assembly.GetExecutingAssembly().Location;
                DirectoryInfo dirInfo = new DirectoryInfo(Path.GetDirectoryName(location));
                //works if you deploy print job in the \BIN\ folder
                if (dirInfo.Parent != null)
                {
                    dirInfo = dirInfo.Parent;
                    s = Path.Combine(dirInfo.FullName, "FixedData") + Path.DirectorySeparatorChar;
                }
            }
            else
            {
                // This uses the folder of the assembly that called this method, which need not be
                // the one holding this class.
                s = Path.GetDirectoryName(Assembly.GetCallingAssembly().Location);
            }

            //Construct the full file path
            string databaseFileFullName = Path.Combine(s, fixedDataItemFilename);

            return databaseFileFullName;
        }

    }
}
