/*
 * Builds the EMG print report. PrepareReports checks readiness, loads the translation table on
 * first use and runs PrepareEMGReport. PrepareEMGReport opens the report layout, fills its labels,
 * appends any print note to the job notes and fills the myoChart control. Subclasses supply the
 * data through the virtual hooks; the base versions return empty or zero values, and
 * IsPrintingReady returns false, so this class alone produces no report.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

using MELTAZA.ELNOREN.Data;
using MELTAZA.ELNOREN.Printing;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Chart;
using DataDynamics.ActiveReports.Chart.Annotations;
using DataDynamics.ActiveReports.Chart.Graphics;

namespace MELTAZA.TORTALIN.PRINTING.EMG
{
    public class EMGPrinting : PrintJob
    {
        private bool m_blackAndWhiteMode;
        protected double m_emgFactor;

        /// <summary>
        /// Chart taken from the report by PrepareEMGReport; DrawMyoChart, BlackAndWhiteMode and
        /// DrawThresholds all use it, so they only work after that point. It must hold series CH1
        /// and CH2 with the annotations th1, th1Text, th2 and th2Text.
        /// </summary>
        protected ChartControl myoChart;

        public EMGPrinting() {}

        /// <summary>
        /// The base mapping returns the key unchanged; the private indexer sends the THCH1 and
        /// THCH2 caption lookups through here.
        /// </summary>
        protected virtual string TranslateItem(string key)
        {
            return key;
        }

        protected virtual bool IsPrintingReady()
        {
            return false;
        }

        protected virtual void FillMyoChart()
        {
        }

        /// <summary>
        /// Returns null without touching the report when not ready. Otherwise it creates the
        /// translation table only if none is loaded, so later calls reuse it.
        /// </summary>
        public override System.Collections.ArrayList PrepareReports()
        {
            if (!IsPrintingReady())
            {
                return null;
            }

            if(this.obTranslation == null)
            {
                this.obTranslation = new MELTAZA.ELNOREN.Data.OBTranslation(this.GetFixedDataItemPath("ValvoVikText.dat", false), base.Language, true);
            }
            this.PrepareEMGReport();
            return this.generatedReports;
        }

        #region properties

        public double EMGFactor { set { this.m_emgFactor = value; } }

        private string this[string key]
        {
            get { return TranslateItem(key); }
        }

        #endregion

        protected virtual double GetEMGValue(int idx) { return 0; }

        /// <summary>
        /// Plots one point per channel for every blocksize-th index from toidx down to fromidx, so
        /// the sample at toidx lands at time 0. Each sample is scaled by its channel's boost
        /// percentage (BoostCH1 of 150 gives a factor of 1.5) and clipped to the Y axis maximum. i1
        /// and i2 pick the sample inside each block.
        /// </summary>
        protected void DrawMyoChart(Byte blocksize, float tmPerBlock, int fromidx, int toidx, Byte i1, Byte i2)
        {
            DataPointsCollection ch1 = myoChart.Series["CH1"].Points;
            DataPointsCollection ch2 = myoChart.Series["CH2"].Points;

            int k1 = (int)this.DataBlob.GetPrintValue("BoostCH1");
            int k2 = (int)this.DataBlob.GetPrintValue("BoostCH2");

            // The first division is integer division, so a partial block is dropped: from 0 to
            // 1005 with blocksize 10 and 20 ms per block gives 100 * 20 / 1000 = 2.0 seconds.
            double t2 = (toidx - fromidx) / blocksize * tmPerBlock / 1000.0F;

            myoChart.ChartAreas[0].Axes["AxisX"].Min = 0;
            myoChart.ChartAreas[0].Axes["AxisX"].Max = t2;

            float time = 0;
            float timestep = tmPerBlock / 1000.0F;
            // Both channels are clipped against this one maximum, read once before the loop.
            double maxCH1 = myoChart.ChartAreas[0].Axes["AxisY"].Max;
            double pe1, pe2;

            // In the example above this visits 1005, 995, ... 5, giving 101 points from 0 to 2.0
            // s.
            for (int i = toidx; i >= fromidx; i -= blocksize)
            {
                pe1 = GetEMGValue(i + i1) * (k1 / 100.0);
                pe2 = GetEMGValue(i + i2) * (k2 / 100.0);

                if (pe1 > maxCH1)
                    ch1.AddXY(time, maxCH1);
                else
                    ch1.AddXY(time, pe1);

                if (pe2 > maxCH1)
                    ch2.AddXY(time, maxCH1);
                else
                    ch2.AddXY(time, pe2);

                time += timestep;
            }
        }

        /// <summary>
        /// Dashes both the CH2 line and its th2 threshold line when true and makes them solid when
        /// false; the line stays red and 2 wide either way. It reads the th2 annotation, so it must
        /// be set before DrawThresholds can remove th2.
        /// </summary>
        protected bool BlackAndWhiteMode
        {
            set
            {
                m_blackAndWhiteMode = value;
                AnnotationLine annotationLine = (AnnotationLine)myoChart.Series["CH2"].Annotations["th2"];
                if (value)
                {
                    annotationLine.Line.Style = LineStyle.Dash;
                    myoChart.Series["CH2"].Properties["Line"] = new Line(System.Drawing.Color.Red, 2, LineStyle.Dash);
                }
                else
                {
                    annotationLine.Line.Style = LineStyle.Solid;
                    myoChart.Series["CH2"].Properties["Line"] = new Line(System.Drawing.Color.Red, 2, LineStyle.Solid);
                }
            }
            get { return m_blackAndWhiteMode; }
        }

        /// <summary>
        /// Maps a threshold to the chart's Y scale as (15 * th + 4) / 14; for example 10 becomes
        /// 154 / 14 = 11.
        /// </summary>
        protected virtual float ConvertTH(object th)
        {
            return (float)((15 * Convert.ToDouble(th) + 4 ) / 14);
        }

        /// <summary>
        /// A non-null threshold moves its channel's line to the converted height and puts the
        /// translated caption 5 units above it. A null one removes both the line and its caption
        /// from the series.
        /// </summary>
        protected virtual void DrawThresholds(object th1, object th2)
        {
            AnnotationLine th_1 = (AnnotationLine)myoChart.Series["CH1"].Annotations["th1"];
            AnnotationLine th_2 = (AnnotationLine)myoChart.Series["CH2"].Annotations["th2"];
            AnnotationTextBar annotationCH1 = (AnnotationTextBar)myoChart.Series["CH1"].Annotations["th1Text"];
            AnnotationTextBar annotationCH2 = (AnnotationTextBar)myoChart.Series["CH2"].Annotations["th2Text"];
            
            if (th1 != null)
            {
                th_1.StartPoint.Y = ConvertTH(th1);
                th_1.EndPoint.Y = ConvertTH(th1);
                annotationCH1.AnchorPoint.Y = ConvertTH(th1) + 5;
                annotationCH1.Text = this["THCH1"];
            }
            else
            {
                myoChart.Series["CH1"].Annotations.Remove(myoChart.Series["CH1"].Annotations["th1"]);
                myoChart.Series["CH1"].Annotations.Remove(myoChart.Series["CH1"].Annotations["th1Text"]);
            }

            if (th2 != null)
            {
                th_2.StartPoint.Y = ConvertTH(th2);
                th_2.EndPoint.Y = ConvertTH(th2);
                annotationCH2.AnchorPoint.Y = ConvertTH(th2) + 5;
                annotationCH2.Text = this["THCH2"];
            }
            else
            {
                myoChart.Series["CH2"].Annotations.Remove(myoChart.Series["CH2"].Annotations["th2"]);
                myoChart.Series["CH2"].Annotations.Remove(myoChart.Series["CH2"].Annotations["th2Text"]);
            }
        }

        private void DoTranslation()
        {
            whichARPrintReport.LabelTextReplace("NoteTitle", this.obTranslation.GetTranslation(55192)+ ":");
            whichARPrintReport.LabelTextReplace("Side", this.obTranslation.GetTranslation(55193) + ":");
            whichARPrintReport.LabelTextReplace("ElectrodeSettings", this.obTranslation.GetTranslation(55194) + ":");
            whichARPrintReport.LabelTextReplace("MyoSignals", this.obTranslation.GetTranslation(55195));
        }

        protected virtual double Ch1Setting
        {
            get { return 0.0; }
        }

        protected virtual double Ch2Setting
        {
            get { return 0.0; }
        }

        protected virtual string BoostCaption4printing()
        {
            return "";
        }

        protected virtual string BoostLevels4printing(byte byChannel)
        {
            return "";
        }

        protected virtual string AmputationSide
        {
            get{ return "Undefined";}
        }

        /// <summary>
        /// The layout is opened into the scratch report CopyReport, copied into ValvoVikReport, and
        /// the scratch report is deleted at the end. The layout must contain entries matching the
        /// strings passed to LabelTextReplace, such as "CH1 =" and "boostCH1 =".
        /// </summary>
        protected virtual void PrepareEMGReport()
        {
            this.whichARPrintReport.ReportCreate("ValvoVikReport");
            this.whichARPrintReport.ReportCreate("CopyReport");
            this.whichARPrintReport.ReportSetCurrent("CopyReport");
            string str = GetFixedDataItemPath("ValvoVikReport.rpx", false);
            int err = whichARPrintReport.ReportOpen(str);
            // An open error is only shown with its code; the report is still built.
            if (err != 0)
            {
                MessageBox.Show("Error - " + err);
            }
            this.whichARPrintReport.ReportSetCurrent("ValvoVikReport");

            whichARPrintReport.CopyAll("CopyReport", 0.0);

            whichARPrintReport.LabelTextReplace("CH1 =", "CH1 = " + Ch1Setting.ToString());
            whichARPrintReport.LabelTextReplace("CH2 =", "CH2 = " + Ch2Setting.ToString());

            whichARPrintReport.LabelTextReplace("Boost values", BoostCaption4printing());
            whichARPrintReport.LabelTextReplace("boostCH1 =", BoostLevels4printing(1));
            whichARPrintReport.LabelTextReplace("boostCH2 =", BoostLevels4printing(2));

            // Neither is assigned below, so DrawThresholds gets two nulls here and removes both
            // threshold lines.
            object th1 = null;
            object th2 = null;

            // Each print with a non-empty note appends it, with a timestamp, to the stored
            // job notes. Printing twice stores the note twice.
            string myoNote = (string)this.DataBlob.GetPrintValue("myoNote", "");
            if (myoNote != "")
            {
                string s = "";
                object o = this.DataBlob.GetParentValue(ParentDataLevel.JobLevel, "Notes");
                if (!Convert.IsDBNull(o))
                {
                    s = (String)o;
                }
                // The stored text is the existing notes, a blank line, the translated heading with
                // the current time in general date format and a colon, another blank line, then
                // the note.
                s += CRLF + CRLF + this.obTranslation.GetTranslation(55198) 
                    + " " + System.DateTime.Now.ToString("G") + " :" + CRLF + CRLF + myoNote;
                this.DataBlob.SetParentValue(ParentDataLevel.JobLevel, "Notes", s);
            }


            string tmp;
            tmp = "";
            GetPrintData_ProgramName(ref tmp);
            whichARPrintReport.LabelTextReplace("lbProgname", tmp);

            myoChart = whichARPrintReport.GetChartControl("myoChart");
            // These are direct unboxing casts, so both values must be stored as int. They set
            // where the two custom threshold axes are drawn.
            int OnTH = (int)this.DataBlob.GetPrintValue("OnTH");
            int HiTH = (int)this.DataBlob.GetPrintValue("HiTH");
            CustomAxis th1Axis = (CustomAxis)myoChart.ChartAreas[0].Axes["customAxis6"];
            CustomAxis th2Axis = (CustomAxis)myoChart.ChartAreas[0].Axes["customAxis8"];

            th1Axis.PlacementLocation = OnTH;
            th2Axis.PlacementLocation = HiTH;

            whichARPrintReport.LabelTextReplace("lbSide", this.AmputationSide);

            // Runs before DrawThresholds because a subclass may set BlackAndWhiteMode here, and
            // that setter reads th2.
            this.FillMyoChart();

            whichARPrintReport.LabelTextReplace("myoNote", myoNote);
            this.DrawThresholds(th1, th2);
            this.DoTranslation();

            //construct ReportDetails object
            ReportDetails timeActiveSummaryReportDetails = new ReportDetails();
            timeActiveSummaryReportDetails.ReportName = "ValvoVikReport";
            timeActiveSummaryReportDetails.ReportLength = 5.7;
            //add object to the arraylist
            this.generatedReports.Add(timeActiveSummaryReportDetails);

            whichARPrintReport.ReportDelete("CopyReport");
        }

        /// <summary>
        /// Both callers pass false, which selects the directory of the executing assembly. With
        /// true, the FixedData folder in the parent of that directory is used. If there is no
        /// parent, the path stays empty and only the file name is returned.
        /// </summary>
        private string GetFixedDataItemPath(string fixedDataItemFilename, bool useSeparateFixedDataDir)
        {
            //the reading directory path
            string pathStr = "";
            //check the DEPLOYMENT case
            //if the FixedData was keep as the separate reading directory
            if (useSeparateFixedDataDir)
            {
                //the new full filename of assembly was location of bin directory instead
                string assemblyFullPathAndFilename = System.Reflection.Assembly.GetExecutingAssembly().Location;
                //the new directory of assembly was parent directory of current directory
                DirectoryInfo assemblyDirInfo = new DirectoryInfo(Path.GetDirectoryName(assemblyFullPathAndFilename));

                if (assemblyDirInfo.Parent != null)
                {
                    assemblyDirInfo = assemblyDirInfo.Parent;
                    pathStr = Path.Combine(assemblyDirInfo.FullName, "FixedData") + Path.DirectorySeparatorChar;	
                }
            }
            else	//the FixedData was work on same directory with bin
            {
                //get the new directory of assembly was current directory
                pathStr = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            }

            //return full path and filename of reading file
            string fullPathAndFilename = Path.Combine(pathStr, fixedDataItemFilename);
            return fullPathAndFilename;
        }

        /// <summary>
        /// The base version returns false, and PrepareEMGReport ignores the result and prints
        /// whatever string comes back.
        /// </summary>
        public virtual bool GetPrintData_ProgramName(ref string strElbProgramName)
        {
            return false;
        }

        static private string CRLF = Environment.NewLine;
    }
}
