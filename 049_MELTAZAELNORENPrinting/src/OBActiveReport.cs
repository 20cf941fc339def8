/*
 * Extends an ActiveReports report with helpers that change the controls of its Detail section at
 * run time. The helpers find controls by tag, text or name and then show or hide, move, retext,
 * resize or load images into them; they also add labels, check boxes and lines, and copy a
 * vertical band of controls in from another report. Public operations report an integer status
 * from the constants below, with ALL_OK for success and ERROR_NO_CHANGES when nothing matched. A
 * hashtable maps Label and CheckBox text to the controls carrying it. It is filled in the
 * constructor and again when a layout loads, DetailSectionCopy adds to it, and only TextReplace
 * reads it. Extent helpers compute bounding boxes of controls so a copy can be limited to a
 * vertical range and the print width can be set.
 */
namespace MELTAZA.ELNOREN.Printing
{
    #region Usings
    using System;
    using System.ComponentModel;
    using System.Drawing;

    using System.Windows.Forms;
    using System.Collections;
    using DataDynamics.ActiveReports;
    using DataDynamics.ActiveReports.Document;
    using System.IO;
    using System.Collections.Generic;
    #endregion

    /// <summary>
    /// Every member works on the section named "Detail", and most lookups identify a control's kind
    /// by its runtime type name, such as "Label" or "Picture".
    /// </summary>
    public class OBActiveReport : ActiveReport3
    {
        /// <summary>
        /// Section created in InitializeComponent and registered under the name "Detail".
        /// DetailSectionCopy resizes it through this field, while the other members reach the
        /// section through Sections["Detail"].
        /// </summary>
        private DataDynamics.ActiveReports.Detail Detail;
        /// <summary>
        /// Maps a control's Text to an ArrayList of every indexed Label or CheckBox with that text.
        /// Keys use Hashtable's default string equality, so they are case-sensitive, and an entry
        /// is never removed or rekeyed when a control's text changes.
        /// </summary>
        private Hashtable controlsIndex = null;
        /// <summary>
        /// Prefixes already handed out by GenerateUniquePrefix. The list is created on first use
        /// and kept for the life of this report, so repeated copies from the same source get
        /// distinct names.
        /// </summary>
        private List<string> prefixes = null;

        /// <summary>
        /// Status codes returned by the public methods; callers compare results against these
        /// values.
        /// </summary>
        public const int ALL_OK = 0;
        public const int ERROR_FILE_MISSING = 1;
        public const int ERROR_NO_CHANGES = 2;
        public const int ERROR_EMPTY_REPORT = 3;
        public const int ERROR_BAD_TOOLBAR_POSITION = 4;
        public const int ERROR_NO_REPORT_CURRENT = 5;
        public const int ERROR_ENTITY_TYPE_NOT_SUPPORTED = 6;
        public const int ERROR_ENTITY_CROSSES_RANGE_BOUNDARY = 7;
        public const int ERROR_NO_ENTITIES_FOUND = 8;
        public const int ERROR_NETWORK_NOT_FOUND = 9;
        public const int ERROR_EXCEPTION = 10;
        /// <summary>
        /// Used as a sentinel in DetailSectionFindExtents: the extents start at plus or minus 32767
        /// so that any real control coordinate replaces them.
        /// </summary>
        public const int MAXINTEGER = 32767;
        /// <summary>
        /// Results of CheckEntityInVerticalRange, sharing their values with ALL_OK (0) and
        /// ERROR_FILE_MISSING (1). They are only compared in that method's callers, next to
        /// ERROR_ENTITY_CROSSES_RANGE_BOUNDARY (7).
        /// </summary>
        private const int ENTITY_OUTSIDE_RANGE = ALL_OK;
        private const int ENTITY_INSIDE_RANGE = ERROR_FILE_MISSING;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
      
        /// <summary>
        /// The index must exist before InitializeReport fills it. InitializeComponent must run
        /// before InitializeReport so that the Detail section is already in Sections when
        /// PopulateControlIndex looks it up by name.
        /// </summary>
        public OBActiveReport()
        {
            controlsIndex = new Hashtable();
            // Loading a layout brings in a new set of controls, so the handler fills the index
            // again from the Detail section.
            LayoutLoaded += new EventHandler(this.OBActiveReport_LayoutLoaded);            

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            InitializeReport();
        }

        /// <summary>
        /// Fills the text index from the controls currently in the Detail section; the constructor
        /// and the LayoutLoaded handler both call it.
        /// </summary>
        public void InitializeReport()
        {            
            PopulateControlIndex();
        }

        private void PopulateControlIndex()
        {
            foreach (ARControl c in Sections["Detail"].Controls)
            {
                AddControlToIndex(c);
            }
        }

        /// <summary>
        /// Only Label and CheckBox controls have a key. Any other type, or one whose Text is empty,
        /// leaves indexString empty and is not indexed. Controls with identical text share one
        /// ArrayList, so a single TextReplace call can change all of them.
        /// </summary>
        private void AddControlToIndex(ARControl arControl)
        {
            string indexString = "";

            if (arControl is DataDynamics.ActiveReports.Label)
            {
                indexString = ((DataDynamics.ActiveReports.Label)arControl).Text;
            }
            else if (arControl is DataDynamics.ActiveReports.CheckBox)
            {
                indexString = ((DataDynamics.ActiveReports.CheckBox)arControl).Text;
            }

            if (indexString != "")
            {
                ArrayList alControls;

                if (controlsIndex.ContainsKey(indexString))
                {
                    alControls = (ArrayList)controlsIndex[indexString];
                    alControls.Add(arControl);
                }
                else
                {
                    ArrayList newArrayList = new ArrayList();
                    newArrayList.Add(arControl);
                    controlsIndex.Add(indexString, newArrayList);
                }
            }
        }
        #region ActiveReports Designer generated code
        /// <summary>
        /// Builds the single Detail section, 2 units tall on an 8.5 by 11 page, and adds it to
        /// Sections, which is where every other member finds it by name.
        /// </summary>
        private void InitializeComponent()
        {
            this.Detail = new DataDynamics.ActiveReports.Detail();

            this.Detail.Height = 2F;
            this.Detail.Name = "Detail";
            this.PageSettings.PaperHeight = 11F;
            this.PageSettings.PaperWidth = 8.5F;

            this.Sections.Add(this.Detail);
        }
        #endregion

        /// <summary>
        /// Sets Visible on every Detail control whose string Tag matches Tag, ignoring case. With
        /// MatchWholeTag the whole tag must equal Tag; otherwise Tag need only appear inside it, so
        /// "name" matches both "NAME" and "FIRSTNAME1". Controls without a tag are skipped. ALL_OK
        /// is returned whenever something matched, even if Visible already had the requested value.
        /// </summary>
        public int SetVisibilityByTag(string Tag, bool Visibility, bool MatchWholeTag)
        {
            int i;
            int intControlCount;
            bool TagFound = false;

            intControlCount = this.Sections["Detail"].Controls.Count;
            for (i = 0; i < intControlCount; ++i)
            {
                // The cast expects any Tag that is set to be a string; a tag of another type
                // throws InvalidCastException here.
                string controlTag = (string)this.Sections["Detail"].Controls[i].Tag;

                if (controlTag != null)
                {
                    controlTag = controlTag.ToUpper();

                    if (MatchWholeTag == true)
                    {
                        if (controlTag == Tag.ToUpper())
                        {
                            this.Sections["Detail"].Controls[i].Visible = Visibility;
                            TagFound = true;
                        }
                    }
                    else
                    {
                        // IndexOf returns -1 when the text is absent, so a result of at least
                        // ALL_OK (0) means it occurs anywhere in the tag. An empty Tag therefore
                        // matches every tagged control.
                        if (controlTag.IndexOf(Tag.ToUpper()) >= OBActiveReport.ALL_OK)
                        {
                            this.Sections["Detail"].Controls[i].Visible = Visibility;
                            TagFound = true;
                        }
                    }
                }
            }

            if (TagFound == true)
            {
                return OBActiveReport.ALL_OK;
            }
            else
            {
                return OBActiveReport.ERROR_NO_CHANGES;
            }
        }

        /// <summary>
        /// Finds candidates through the text index rather than by scanning the section, so only
        /// indexed controls can be changed; labels and check boxes made by AddLabel or AddCheckBox
        /// are never found here. ControlType is compared with the runtime type name, so only
        /// "Label" and "CheckBox" can match.
        /// </summary>
        public int TextReplace(string ControlType, string OldText, string NewText)
        {
            DataDynamics.ActiveReports.Label lblControl = null;
            DataDynamics.ActiveReports.CheckBox chkControl = null;

            bool ControlFound = false;
            // The lookup is exact and case-sensitive, so OldText must match the indexed text
            // character for character.
            if (controlsIndex.ContainsKey(OldText))
            {
                ArrayList alControls = (ArrayList)controlsIndex[OldText];
                if (alControls != null)
                {
                    foreach (ARControl alControl in alControls)
                    {
                        if (alControl.GetType().Name == ControlType)
                        {
                            switch (ControlType)
                            {
                                case "Label":
                                    lblControl = (DataDynamics.ActiveReports.Label)alControl;
                                    // The control stays in the index under the text it had when
                                    // indexed. Once its text has been replaced, this check fails
                                    // and a later call with the same OldText skips it. Label text
                                    // is compared ignoring case, check box text exactly.
                                    if (lblControl.Text.ToUpper() == OldText.ToUpper())
                                    {
                                        lblControl.Text = NewText;
                                        // Removing and adding again moves the control to the end
                                        // of the Detail Controls collection. The foreach runs over
                                        // the index's ArrayList, not that collection, so the loop
                                        // is not disturbed.
                                        this.Sections["Detail"].Controls.Remove(lblControl);
                                        this.Sections["Detail"].Controls.Add(lblControl);
                                        ControlFound = true;
                                    }
                                    break;
                                case "CheckBox":
                                    chkControl = (DataDynamics.ActiveReports.CheckBox)alControl;
                                    if (chkControl.Text == OldText)
                                    {
                                        chkControl.Text = NewText;
                                        this.Sections["Detail"].Controls.Remove(chkControl);
                                        this.Sections["Detail"].Controls.Add(chkControl);
                                        ControlFound = true;
                                    }
                                    break;
                            }
                        }
                    }
                }
            }
            if (ControlFound == true)
            {
                return OBActiveReport.ALL_OK;
            }
            else
            {
                return OBActiveReport.ERROR_NO_CHANGES;
            }
        }
        /// <summary>
        /// Assigns the image to every Picture control whose Name equals ControlName, ignoring case,
        /// and moves each match to the end of the Controls collection. Returns ERROR_NO_CHANGES
        /// when no Picture has that name.
        /// </summary>
        public int ImageBoxLoadImage(string ControlName, Image WhichImage)
        {
            int i;
            int intControlCount;
            bool ControlFound = false;
            DataDynamics.ActiveReports.Picture tmpPicture = null;

            intControlCount = this.Sections["Detail"].Controls.Count;
            for (i = 0; i < intControlCount; ++i)
            {
                // The type is matched by its runtime name, so only controls whose class is named
                // exactly Picture qualify.
                if (this.Sections["Detail"].Controls[i].GetType().Name == "Picture")
                {
                    if (this.Sections["Detail"].Controls[i].Name.ToUpper() == ControlName.ToUpper())
                    {
                        tmpPicture = (DataDynamics.ActiveReports.Picture)this.Sections["Detail"].Controls[i];

                        tmpPicture.Image = WhichImage;
                        this.Sections["Detail"].Controls.RemoveAt(i);
                        this.Sections["Detail"].Controls.Add(tmpPicture);

                        ControlFound = true;
                    }
                }
            }

            if (ControlFound == true)
            {
                return OBActiveReport.ALL_OK;
            }
            else
            {
                return OBActiveReport.ERROR_NO_CHANGES;
            }
        }
        /// <summary>
        /// Uses the same name lookup as ImageBoxLoadImage. Width and Height are narrowed from
        /// double to the float values the control stores.
        /// </summary>
        public int ImageBoxSetSize(string ControlName, double Width, double Height)
        {
            int i;
            int intControlCount;
            bool ControlFound = false;
            DataDynamics.ActiveReports.Picture tmpPicture = null;

            intControlCount = this.Sections["Detail"].Controls.Count;
            for (i = 0; i < intControlCount; ++i)
            {
                if (this.Sections["Detail"].Controls[i].GetType().Name == "Picture")
                {
                    if (this.Sections["Detail"].Controls[i].Name.ToUpper() == ControlName.ToUpper())
                    {
                        tmpPicture = (DataDynamics.ActiveReports.Picture)this.Sections["Detail"].Controls[i];

                        tmpPicture.Height = (float)Height;
                        tmpPicture.Width = (float)Width;

                        this.Sections["Detail"].Controls.RemoveAt(i);
                        this.Sections["Detail"].Controls.Add(tmpPicture);

                        ControlFound = true;
                    }
                }
            }

            if (ControlFound == true)
            {
                return OBActiveReport.ALL_OK;
            }
            else
            {
                return OBActiveReport.ERROR_NO_CHANGES;
            }
        }
        /// <summary>
        /// Returns the first ChartControl in the Detail section whose Name equals controlName,
        /// ignoring case, or null when none does. Unlike the other lookups it tests the type with
        /// is, so subclasses also match.
        /// </summary>
        public DataDynamics.ActiveReports.ChartControl GetChartControlReference(string controlName)
        {
            int i;
            int intControlCount = this.Sections["Detail"].Controls.Count;

            for (i = 0; i < intControlCount; ++i)
            {
                if (this.Sections["Detail"].Controls[i] is DataDynamics.ActiveReports.ChartControl)
                {
                    if (this.Sections["Detail"].Controls[i].Name.ToUpper() == controlName.ToUpper())
                    {
                        return (DataDynamics.ActiveReports.ChartControl)this.Sections["Detail"].Controls[i];
                    }
                }
            }
            
            return null;
        }

        /// <summary>
        /// Copies the size and position of the matching control into the ref arguments. Matching
        /// continues after a hit, so if several controls share the name, the last one in collection
        /// order wins. When nothing matches, the ref values keep what the caller passed in and
        /// ERROR_NO_CHANGES is returned.
        /// </summary>
        public int ControlGet(string ControlName,ref double Width, ref double Height, ref double Left, ref double Top)
        {
            int i;
            int intControlCount;
			bool ControlFound = false;
            intControlCount = this.Sections["Detail"].Controls.Count;
            for (i = 0; i < intControlCount; ++i)
            {
                // Only these runtime type names are considered, so a CheckBox or ChartControl with
                // the requested name is never found here.
                if (this.Sections["Detail"].Controls[i].GetType().Name == "Picture" ||this.Sections["Detail"].Controls[i].GetType().Name == "Label" ||this.Sections["Detail"].Controls[i].GetType().Name == "Shape" ||this.Sections["Detail"].Controls[i].GetType().Name == "Line" ||this.Sections["Detail"].Controls[i].GetType().Name == "Text")
                {
                    if (this.Sections["Detail"].Controls[i].Name.ToUpper() == ControlName.ToUpper())
                    {
                        Height = this.Sections["Detail"].Controls[i].Height;
                        Width = this.Sections["Detail"].Controls[i].Width;
                        Left = this.Sections["Detail"].Controls[i].Left;
                        Top = this.Sections["Detail"].Controls[i].Top;
                        
						ControlFound = true;
                    }
                }
            }

            if (ControlFound == true)
            {
                return OBActiveReport.ALL_OK;
            }
            else
            {
                return OBActiveReport.ERROR_NO_CHANGES;
            }
        }
        /// <summary>
        /// Sets Checked on every check box whose Text equals Text, ignoring case, and moves each
        /// match to the end of the collection.
        /// </summary>
        public int CheckBoxSetValue(string Text, bool Value)
        {
            int i;
            int intControlCount;
            bool ControlFound = false;
            DataDynamics.ActiveReports.CheckBox tmpCheckBox = null;

            intControlCount = this.Sections["Detail"].Controls.Count;
            for (i = 0; i < intControlCount; ++i)
            {
                if (this.Sections["Detail"].Controls[i].GetType().Name == "CheckBox")
                {
                    tmpCheckBox = (DataDynamics.ActiveReports.CheckBox)this.Sections["Detail"].Controls[i];

                    if (tmpCheckBox.Text.ToUpper() == Text.ToUpper())
                    {
                        tmpCheckBox.Checked = Value;
                        // After RemoveAt(i), the next control slides into slot i and the changed
                        // one goes to the end. Stepping i and the count back makes the loop
                        // examine the slid-in control and stop before the moved one. Example:
                        // controls c0 to c3 with a match at 1 become c0, c2, c3, c1; the loop then
                        // checks c2 and c3 and ends before c1.
                        this.Sections["Detail"].Controls.RemoveAt(i);
                        this.Sections["Detail"].Controls.Add(tmpCheckBox);
                        --i;
                        --intControlCount;
                        ControlFound = true;
                    }
                }
            }

            if (ControlFound == true)
            {
                return OBActiveReport.ALL_OK;
            }
            else
            {
                return OBActiveReport.ERROR_NO_CHANGES;
            }
        }
        /// <summary>
        /// Reports the bounding box of one control of Report's Detail section through the ref
        /// arguments. Rectangular controls use Left and Top plus Width and Height, and a Line uses
        /// its endpoints sorted so that Left is no greater than Right and Top no greater than
        /// Bottom. Any other type name returns ERROR_ENTITY_TYPE_NOT_SUPPORTED and leaves the ref
        /// values as they were.
        /// </summary>
        private int DetailSectionFindEntityExtents(OBActiveReport Report, int Index, ref double Left, ref double Right, ref double Top, ref double Bottom)
        {
            DataDynamics.ActiveReports.Line tmpControl = null;
            DataDynamics.ActiveReports.ARControl currentControl = Report.Sections["Detail"].Controls[Index];
            
            switch (currentControl.GetType().Name)
            {
                case "ChartControl":
                case "TextBox":
                case "CheckBox":
                case "Label":
                case "Picture":
                case "Shape":
                    Left = currentControl.Left;
                    Right = currentControl.Left + currentControl.Width;
                    Top = currentControl.Top;
                    Bottom = currentControl.Top + currentControl.Height;
                    return ALL_OK;
                case "Line":
                    tmpControl = (DataDynamics.ActiveReports.Line)currentControl;
                    // Example: X1 = 5 and X2 = 2 give Left 2 and Right 5, whichever way round the
                    // line was drawn.
                    if (tmpControl.X1 < tmpControl.X2)
                    {
                        Left = tmpControl.X1;
                        Right = tmpControl.X2;
                    }
                    else
                    {
                        Left = tmpControl.X2;
                        Right = tmpControl.X1;
                    }

                    if (tmpControl.Y1 < tmpControl.Y2)
                    {
                        Top = tmpControl.Y1;
                        Bottom = tmpControl.Y2;
                    }
                    else
                    {
                        Top = tmpControl.Y2;
                        Bottom = tmpControl.Y1;
                    }
                    return ALL_OK;
                default:
                    return ERROR_ENTITY_TYPE_NOT_SUPPORTED;
            }
        }
        /// <summary>
        /// Classifies a vertical span against a range: INSIDE when it lies wholly within RangeTop
        /// to RangeBottom, CROSSES when it overlaps an edge, and OUTSIDE otherwise. Touching an
        /// edge counts as outside. With a range of 1 to 3, spans 0.5 to 1 and 3 to 4 are outside, 2
        /// to 4 crosses, and 1 to 3 is inside.
        /// </summary>
        private int CheckEntityInVerticalRange(double EntityTop, double EntityBottom, double RangeTop, double RangeBottom)
        {
            // is entity range in specified range
            if (EntityTop >= RangeTop)
            {
                if (EntityBottom <= RangeBottom)
                {
                    return ENTITY_INSIDE_RANGE;
                }
                else if (EntityTop < RangeBottom)
                {
                    return ERROR_ENTITY_CROSSES_RANGE_BOUNDARY;
                }
            }
            else
            {
                // Here the entity starts above RangeTop, so it reaches into the range only when
                // its bottom passes below RangeTop. A bottom exactly equal to RangeTop falls
                // through to outside.
                if (EntityBottom > RangeTop | EntityBottom > RangeBottom)
                {
                    return ERROR_ENTITY_CROSSES_RANGE_BOUNDARY;
                }
            }
            return ENTITY_OUTSIDE_RANGE;
        }

        /// <summary>
        /// Copies without renaming the copied controls; see the overload below.
        /// </summary>
        public int DetailSectionCopy(OBActiveReport SourceReport, double VerticalOffset, double RangeTop, double RangeBottom)
        {
            return DetailSectionCopy(SourceReport, VerticalOffset, RangeTop, RangeBottom, false);
        }

        /// <summary>
        /// Copies the Detail controls of SourceReport that lie wholly inside the vertical range
        /// into this report's Detail section, shifted down by VerticalOffset. Passing -1 for both
        /// range ends copies every control and skips the extent check. Controls that cross a range
        /// edge are left out, and so are in-range controls whose type has no case below, such as
        /// TextBox.
        /// </summary>
        public int DetailSectionCopy(OBActiveReport SourceReport, double VerticalOffset, double RangeTop, double RangeBottom, bool prefixComponentsWithReportName)
        {
            int i = 0;
            int SC = 0;
            bool EntityInRange = false;
            double L = 0;
            double R = 0;
            double T = 0;
            double B = 0;

            string reportMNemonic = "";
            // One prefix is made per call, so every renamed control from this copy shares it.
            // Example: copying twice from a report named "Page" turns a label named "Title" first
            // into "Page1Title" and then into "Page2Title".
            if (prefixComponentsWithReportName)
            {
                reportMNemonic = this.GenerateUniquePrefix(SourceReport.Name);
            }

            int Result = 0;

            DataDynamics.ActiveReports.CheckBox newCheckBoxControl = new DataDynamics.ActiveReports.CheckBox();
            DataDynamics.ActiveReports.Label newLabelControl = new DataDynamics.ActiveReports.Label();
            DataDynamics.ActiveReports.Picture newPictureControl = new DataDynamics.ActiveReports.Picture();
            DataDynamics.ActiveReports.Line newLineControl = new DataDynamics.ActiveReports.Line();
            DataDynamics.ActiveReports.Shape newShapeControl = new DataDynamics.ActiveReports.Shape();

            SC = SourceReport.Sections["Detail"].Controls.Count;
            // ALL_OK is 0, so the loop starts at the first control.
            for (i = ALL_OK; i < SC; ++i)
            {
                if (RangeTop == -1 && RangeBottom == -1)
                {
                    EntityInRange = true;
                }
                else
                {
                    Result = DetailSectionFindEntityExtents(SourceReport, i, ref L, ref R, ref T, ref B);
                    if (Result != ALL_OK)
                    {
                        // Returning here leaves any copies already added in this report; the
                        // caller gets ERROR_ENTITY_TYPE_NOT_SUPPORTED.
                        return Result;
                    }
                    

                    // Crossing and outside results are treated alike, so a control straddling
                    // RangeTop or RangeBottom is dropped whole rather than cut.
                    switch (CheckEntityInVerticalRange(T, B, RangeTop, RangeBottom))
                    {
                        case ENTITY_INSIDE_RANGE:
                            EntityInRange = true;
                            break;
                        case ERROR_ENTITY_CROSSES_RANGE_BOUNDARY:
                            EntityInRange = false;
                            break;
                        default:
                            EntityInRange = false;
                            break;
                    }    
                }

                if (EntityInRange == true)
                {
                    switch (SourceReport.Sections["Detail"].Controls[i].GetType().Name)
                    {
                        case "CheckBox":
                            DataDynamics.ActiveReports.CheckBox currentCheckBoxControl = (DataDynamics.ActiveReports.CheckBox)SourceReport.Sections["Detail"].Controls[i];

                            newCheckBoxControl = new DataDynamics.ActiveReports.CheckBox();
                            newCheckBoxControl.BackColor = currentCheckBoxControl.BackColor;
                            newCheckBoxControl.CheckAlignment = currentCheckBoxControl.CheckAlignment;
                            newCheckBoxControl.Checked = currentCheckBoxControl.Checked;
                            newCheckBoxControl.ClassName = currentCheckBoxControl.ClassName;
                            newCheckBoxControl.DataField = currentCheckBoxControl.DataField;
                            // The font is cloned so the copy does not share a Font object with the
                            // source control.
                            newCheckBoxControl.Font = (Font)currentCheckBoxControl.Font.Clone();
                            // Unnamed source controls leave the copy with the name a new control
                            // starts with. Named ones get the prefix, which stays empty unless
                            // renaming was requested.
                            if(!string.IsNullOrEmpty(currentCheckBoxControl.Name))
                            {
                                newCheckBoxControl.Name = reportMNemonic + currentCheckBoxControl.Name;
                            }
                            newCheckBoxControl.ForeColor = currentCheckBoxControl.ForeColor;
                            newCheckBoxControl.Size = currentCheckBoxControl.Size;
                            newCheckBoxControl.Style = currentCheckBoxControl.Style;
                            newCheckBoxControl.Tag = currentCheckBoxControl.Tag;
                            newCheckBoxControl.Text = currentCheckBoxControl.Text;
                            newCheckBoxControl.Visible = currentCheckBoxControl.Visible;
                            newCheckBoxControl.WordWrap = currentCheckBoxControl.WordWrap;
                            newCheckBoxControl.Location = currentCheckBoxControl.Location;
                            // Location carries over the source position unchanged, and only Top is
                            // then moved, so the copy keeps its horizontal place. Example: a
                            // source Top of 1.5 with VerticalOffset 4 lands at 5.5.
                            newCheckBoxControl.Top = newCheckBoxControl.Top + (float)VerticalOffset;

                            this.Sections["Detail"].Controls.Add(newCheckBoxControl);
                            // Indexing the copy under its text lets TextReplace reach it together
                            // with any other control that has the same text.
                            this.AddControlToIndex(newCheckBoxControl);
                            break;
                        case "ChartControl":
                            DataDynamics.ActiveReports.ChartControl currentChartControl = (DataDynamics.ActiveReports.ChartControl)SourceReport.Sections["Detail"].Controls[i];

                            // The copy takes the source's series and chart areas (the same
                            // objects); the source chart stays where it is.
                            DataDynamics.ActiveReports.ChartControl newChartControl = new DataDynamics.ActiveReports.ChartControl();
                            newChartControl.DataField = currentChartControl.DataField;
                            newChartControl.Size = currentChartControl.Size;
                            newChartControl.Location = currentChartControl.Location;
                            if (!string.IsNullOrEmpty(currentChartControl.Name))
                            {
                                newChartControl.Name = reportMNemonic + currentChartControl.Name;
                            }
                            newChartControl.Tag = currentChartControl.Tag;
                            newChartControl.Visible = currentChartControl.Visible;
                            foreach (DataDynamics.ActiveReports.Chart.Series currentSeries in currentChartControl.Series)
                            {
                                newChartControl.Series.Add(currentSeries);
                            }
                            for (int j = 0; j < currentChartControl.ChartAreas.Count; ++j)
                            {
                                newChartControl.ChartAreas.Add(currentChartControl.ChartAreas[j]);
                            }
                            newChartControl.Top = newChartControl.Top + (float)VerticalOffset;

                            this.Sections["Detail"].Controls.Add(newChartControl);
                            // A chart is neither a Label nor a CheckBox, so this call adds nothing
                            // to the index; the same holds for pictures, lines and shapes.
                            this.AddControlToIndex(newChartControl);
                            break;
                        case "Label":
                            DataDynamics.ActiveReports.Label currentLabelControl = (DataDynamics.ActiveReports.Label)SourceReport.Sections["Detail"].Controls[i];

                            newLabelControl = new DataDynamics.ActiveReports.Label();
                            newLabelControl.Alignment = currentLabelControl.Alignment;
                            newLabelControl.Angle = currentLabelControl.Angle;
                            newLabelControl.BackColor = currentLabelControl.BackColor;
                            newLabelControl.ClassName = currentLabelControl.ClassName;
                            newLabelControl.DataField = currentLabelControl.DataField;
                            newLabelControl.Font = (Font)currentLabelControl.Font.Clone();
                            newLabelControl.ForeColor = currentLabelControl.ForeColor;
                            newLabelControl.Size = currentLabelControl.Size;
                            newLabelControl.HyperLink = currentLabelControl.HyperLink;
                            newLabelControl.Location = currentLabelControl.Location;
                            newLabelControl.MultiLine = currentLabelControl.MultiLine;
                            if (!string.IsNullOrEmpty(currentLabelControl.Name))
                            {
                                newLabelControl.Name = reportMNemonic + currentLabelControl.Name;
                            }
                            newLabelControl.RightToLeft = currentLabelControl.RightToLeft;
                            newLabelControl.Style = currentLabelControl.Style;
                            newLabelControl.Tag = currentLabelControl.Tag;
                            newLabelControl.Text = currentLabelControl.Text;
                            newLabelControl.VerticalAlignment = currentLabelControl.VerticalAlignment;
                            newLabelControl.Visible = currentLabelControl.Visible;
                            newLabelControl.WordWrap = currentLabelControl.WordWrap;
                            // Location already copied the source position, so adding the offset to
                            // Top moves only the vertical position, as for the other types.
                            newLabelControl.Top = newLabelControl.Top + (float)VerticalOffset;

                            this.Sections["Detail"].Controls.Add(newLabelControl);
                            this.AddControlToIndex(newLabelControl);
                            break;
                        case "Picture":
                            DataDynamics.ActiveReports.Picture currentPictureControl = (DataDynamics.ActiveReports.Picture)SourceReport.Sections["Detail"].Controls[i];

                            newPictureControl = new DataDynamics.ActiveReports.Picture();
                            newPictureControl.BackColor = currentPictureControl.BackColor;
                            newPictureControl.DataField = currentPictureControl.DataField;
                            newPictureControl.Description = currentPictureControl.Description;
                            newPictureControl.Size = currentPictureControl.Size;
                            newPictureControl.HyperLink = currentPictureControl.HyperLink;
                            newPictureControl.Image = currentPictureControl.Image;
                            newPictureControl.Location = currentPictureControl.Location;
                            newPictureControl.LineColor = currentPictureControl.LineColor;
                            newPictureControl.LineStyle = currentPictureControl.LineStyle;
                            newPictureControl.LineWeight = currentPictureControl.LineWeight;
                            if (!string.IsNullOrEmpty(currentPictureControl.Name))
                            {
                                newPictureControl.Name = reportMNemonic + currentPictureControl.Name;
                            }
                            newPictureControl.PictureAlignment = currentPictureControl.PictureAlignment;
                            newPictureControl.SizeMode = currentPictureControl.SizeMode;
                            newPictureControl.Tag = currentPictureControl.Tag;
                            newPictureControl.Title = currentPictureControl.Title;
                            newPictureControl.Visible = currentPictureControl.Visible;
                            newPictureControl.Width = currentPictureControl.Width;
                            newPictureControl.Top = newPictureControl.Top + (float)VerticalOffset;

                            this.Sections["Detail"].Controls.Add(newPictureControl);
                            this.AddControlToIndex(newPictureControl);
                            break;
                        case "Line":
                            DataDynamics.ActiveReports.Line currentLineControl = (DataDynamics.ActiveReports.Line)SourceReport.Sections["Detail"].Controls[i];

                            newLineControl = new DataDynamics.ActiveReports.Line();
                            newLineControl.AnchorBottom = currentLineControl.AnchorBottom;
                            newLineControl.DataField = currentLineControl.DataField;
                            newLineControl.Size = currentLineControl.Size;
                            newLineControl.LineColor = currentLineControl.LineColor;
                            newLineControl.LineWeight = currentLineControl.LineWeight;
                            newLineControl.LineStyle = currentLineControl.LineStyle;
                            newLineControl.Location = currentLineControl.Location;
                            if (!string.IsNullOrEmpty(currentLineControl.Name))
                            {
                                newLineControl.Name = reportMNemonic + currentLineControl.Name;
                            }
                            newLineControl.Tag = currentLineControl.Tag;
                            newLineControl.Visible = currentLineControl.Visible;
                            // A line's position comes from its endpoints, so the offset is added
                            // to both Y1 and Y2 instead of Top.
                            newLineControl.Y1 = newLineControl.Y1 + (float)VerticalOffset;
                            newLineControl.Y2 = newLineControl.Y2 + (float)VerticalOffset;

                            this.Sections["Detail"].Controls.Add(newLineControl);
                            this.AddControlToIndex(newLineControl);
                            break;
                        case "Shape":
                            DataDynamics.ActiveReports.Shape currentShapeControl = (DataDynamics.ActiveReports.Shape)SourceReport.Sections["Detail"].Controls[i];

                            newShapeControl = new DataDynamics.ActiveReports.Shape();
                            newShapeControl.BackColor = currentShapeControl.BackColor;
                            newShapeControl.DataField = currentShapeControl.DataField;
                            newShapeControl.Size = currentShapeControl.Size;
                            newShapeControl.LineColor = currentShapeControl.LineColor;
                            newShapeControl.LineStyle = currentShapeControl.LineStyle;
                            newShapeControl.LineWeight = currentShapeControl.LineWeight;
                            newShapeControl.Location = currentShapeControl.Location;
                            if (!string.IsNullOrEmpty(currentShapeControl.Name))
                            {
                                newShapeControl.Name = reportMNemonic + currentShapeControl.Name;
                            }
                            newShapeControl.Style = currentShapeControl.Style;
                            newShapeControl.Tag = currentShapeControl.Tag;
                            newShapeControl.Visible = currentShapeControl.Visible;
                            newShapeControl.Top = newShapeControl.Top + (float)VerticalOffset;

                            this.Sections["Detail"].Controls.Add(newShapeControl);
                            this.AddControlToIndex(newShapeControl);
                            break;
                    }
                }
            }
            // Fits the Detail section to its controls after the additions. The method reports
            // ALL_OK even when no control was in range.
            this.Detail.SizeToFit(true);
            return ALL_OK;
        }

        /// <summary>
        /// Returns reportName followed by the smallest counter, starting at 1, that this report has
        /// not handed out yet, and records it. Example: with "Sales1" and "Sales2" already taken,
        /// "Sales" yields "Sales3".
        /// </summary>
        private string GenerateUniquePrefix(string reportName)
        {
            if (this.prefixes == null)
            {
                this.prefixes = new List<string>();
            }

            int counter = 1;

            while (this.prefixes.Contains(reportName + counter))
            {
                ++counter;
            }

            this.prefixes.Add(reportName + counter);
            return reportName + counter;
        }


        /// <summary>
        /// Public way to fit the Detail section, looked up by name, to its controls.
        /// </summary>
        public void SizeToFit()
        {
            this.Sections["Detail"].SizeToFit(true);
        }

        /// <summary>
        /// Computes extents with no vertical filter: -1 for both approximate bounds means every
        /// considered control counts.
        /// </summary>
        public int DetailSectionFindExtents(OBActiveReport SourceReport, bool IncludeInvisibleEntities, ref double Left, ref double Right, ref double Top, ref double Bottom)
        {
            return DetailSectionFindExtents(SourceReport, IncludeInvisibleEntities, ref Left, ref Right, ref Top, ref Bottom, -1, -1);
        }

        /// <summary>
        /// Computes the bounding box that encloses the Detail controls of SourceReport. Invisible
        /// controls are skipped unless IncludeInvisibleEntities is true, and with a range only
        /// controls wholly inside it count. Returns ERROR_NO_ENTITIES_FOUND when nothing counted,
        /// which leaves the ref values at their sentinels.
        /// </summary>
        public int DetailSectionFindExtents(OBActiveReport SourceReport, bool IncludeInvisibleEntities, ref double Left, ref double Right, ref double Top, ref double Bottom, double ApproximateTop, double ApproximateBottom)
        {
            int i = 0;
            int SC = 0;
            bool EntityInRange = false;
            int Result = 0;
            double ControlLeft = 0, ControlRight = 0, ControlTop = 0, ControlBottom = 0;
            bool ControlFound = false;

            // Top and Left start high and Bottom and Right start low, so the first counted control
            // sets all four. Example: controls spanning 1 to 2 and 3 to 5 vertically give Top 1
            // and Bottom 5.
            Top = MAXINTEGER;
            Bottom = -MAXINTEGER;
            Left = MAXINTEGER;
            Right = -MAXINTEGER;

            SC = SourceReport.Sections["Detail"].Controls.Count;

            for (i = ALL_OK; i < SC; ++i)
            {
                if (SourceReport.Sections["Detail"].Controls[i].Visible == true || IncludeInvisibleEntities == true)
                {
                    // Extents are computed before the range test, so one unsupported control stops
                    // the whole scan with ERROR_ENTITY_TYPE_NOT_SUPPORTED, even if it lies outside
                    // the range.
                    Result = DetailSectionFindEntityExtents(SourceReport, i, ref ControlLeft, ref ControlRight, ref ControlTop, ref ControlBottom);
                    if (Result != ALL_OK)
                    {
                        return Result;                        
                    }
                    // -1 for both bounds is the no-filter marker, so a range of exactly -1 to -1
                    // cannot be requested.
                    if (ApproximateTop == -1 && ApproximateBottom == -1)
                    {
                        EntityInRange = true;
                    }
                    else
                    {
                        switch (CheckEntityInVerticalRange(ControlTop, ControlBottom, ApproximateTop, ApproximateBottom))
                        {
                            
                            case ERROR_ENTITY_CROSSES_RANGE_BOUNDARY:
                                EntityInRange = false;
                                break;
                            case ENTITY_INSIDE_RANGE:
                                EntityInRange = true;
                                break;
                            default:
                                EntityInRange = false;
                                break;
                        }
                    }

                    if (EntityInRange == true)
                    {
                        ControlFound = true;

                        if (ControlLeft < Left)
                        {
                            Left = ControlLeft;
                        }
                        if (ControlRight > Right)
                        {
                            Right = ControlRight;
                        }

                        if (ControlTop < Top)
                        {
                            Top = ControlTop;
                        }
                        if (ControlBottom > Bottom)
                        {
                            Bottom = ControlBottom;
                        }
                    }
                }
            }
            if (ControlFound == true)
            {
                return ALL_OK;
            }
            else
            {
                return ERROR_NO_ENTITIES_FOUND;
            }
        }

        /// <summary>
        /// Builds the style by adding flag values to Regular (0). Each flag is added at most once,
        /// so the sum equals a bitwise OR; bold and italic together give 3, which is Bold | Italic.
        /// </summary>
        private FontStyle GetFontStyle(int FontSize, bool FontBold, bool FontItalic)
        {
            FontStyle tmpStyle;

            tmpStyle = FontStyle.Regular;
            if (FontBold == true)
            {
                tmpStyle = (FontStyle)((int)tmpStyle + (int)FontStyle.Bold);
            }
            if (FontItalic == true)
            {
                tmpStyle = (FontStyle)((int)tmpStyle + (int)FontStyle.Italic);
            }
            return tmpStyle;
        }

        /// <summary>
        /// Adds a new Arial label to the Detail section and always returns ALL_OK. Alignment is
        /// cast straight to TextAlignment without a range check. The label is not put in the text
        /// index, so TextReplace cannot find it.
        /// </summary>
        public int AddLabel(string Text, double Width, double Height, double Left, double Top, int Alignment, int FontSize, bool FontBold, bool FontItalic)
        {
            DataDynamics.ActiveReports.Label tmpLabel = new DataDynamics.ActiveReports.Label();

            tmpLabel.Text = Text;
            tmpLabel.Alignment = (DataDynamics.ActiveReports.TextAlignment)Alignment;

            tmpLabel.Height = (float)Height;
            tmpLabel.Width = (float)Width;
            tmpLabel.Left = (float)Left;
            tmpLabel.Top = (float)Top;

            // The size is in points, the unit this Font constructor uses.
            tmpLabel.Font = new Font("Arial", FontSize, GetFontStyle(FontSize, FontBold, FontItalic));

            this.Sections["Detail"].Controls.Add(tmpLabel);
            return ALL_OK;
        }
        /// <summary>
        /// Adds an Arial check box with the given state and geometry. Like AddLabel, it does not
        /// touch the text index and always returns ALL_OK.
        /// </summary>
        public int AddCheckBox(string Text, bool Checked, double Width, double Height, double Left, double Top, int Alignment, int FontSize, bool FontBold, bool FontItalic)
        {
            DataDynamics.ActiveReports.CheckBox tmpCheckBox = new DataDynamics.ActiveReports.CheckBox();

            tmpCheckBox.Text = Text;
            tmpCheckBox.Checked = Checked;

            tmpCheckBox.Width = (float)Width;
            tmpCheckBox.Height = (float)Height;
            tmpCheckBox.Left = (float)Left;
            tmpCheckBox.Top = (float)Top;

            tmpCheckBox.Font = new Font("Arial", FontSize, GetFontStyle(FontSize, FontBold, FontItalic));

            this.Sections["Detail"].Controls.Add(tmpCheckBox);

            return ALL_OK;
        }
        /// <summary>
        /// Creates a line between the two endpoints. An exception while building or adding it
        /// becomes ERROR_EXCEPTION instead of reaching the caller.
        /// </summary>
        public int AddLine(double X1, double Y1, double X2, double Y2)
        {
            try
            {
                DataDynamics.ActiveReports.Line tmpLine = new DataDynamics.ActiveReports.Line();
                tmpLine.X1 = (float)X1;
                tmpLine.Y1 = (float)Y1;
                tmpLine.X2 = (float)X2;
                tmpLine.Y2 = (float)Y2;

                this.Sections["Detail"].Controls.Add(tmpLine);
                return ALL_OK;
            }
            catch
            {
                return ERROR_EXCEPTION;
            }
        }
        /// <summary>
        /// Shifts every control whose string Tag matches Tag, using the same case-insensitive whole
        /// or partial matching as SetVisibilityByTag. Lines move by offsetting both endpoints;
        /// other controls move by Top and Left. Example: VerticalOffset 0.5 and HorizontalOffset -1
        /// move a line from (2,1)-(4,1) to (1,1.5)-(3,1.5).
        /// </summary>
        public int MoveByTag(string Tag, double VerticalOffset, double HorizontalOffset, bool MatchWholeTag)
        {
            DataDynamics.ActiveReports.Line tmpLine;
            int i = 0;
            int intControlCount = 0;
            bool TagFound = false;

            tmpLine = new DataDynamics.ActiveReports.Line();
            intControlCount = this.Sections["Detail"].Controls.Count;
            for (i = 0; i < intControlCount; ++i)
            {
                string controltag = (string)this.Sections["Detail"].Controls[i].Tag;

                if (controltag != null)
                {
                    controltag = controltag.ToUpper();

                    if (MatchWholeTag == true)
                    {
                        if (controltag == Tag.ToUpper())
                        {
                            if (this.Sections["Detail"].Controls[i].GetType().Name == "Line")
                            {
                                tmpLine = (DataDynamics.ActiveReports.Line)this.Sections["Detail"].Controls[i];
                                tmpLine.X1 = tmpLine.X1 + (float)HorizontalOffset;
                                tmpLine.X2 = tmpLine.X2 + (float)HorizontalOffset;
                                tmpLine.Y1 = tmpLine.Y1 + (float)VerticalOffset;
                                tmpLine.Y2 = tmpLine.Y2 + (float)VerticalOffset;
                            }
                            else
                            {
                                this.Sections["Detail"].Controls[i].Top = this.Sections["Detail"].Controls[i].Top + (float)VerticalOffset;
                                this.Sections["Detail"].Controls[i].Left = this.Sections["Detail"].Controls[i].Left + (float)HorizontalOffset;
                            }
                            TagFound = true;
                        }
                    }
                    else
                    {
                        if (controltag.IndexOf(Tag.ToUpper()) >= ALL_OK)
                        {
                            if (this.Sections["Detail"].Controls[i].GetType().Name == "Line")
                            {
                                tmpLine = (DataDynamics.ActiveReports.Line)this.Sections["Detail"].Controls[i];
                                tmpLine.X1 = tmpLine.X1 + (float)HorizontalOffset;
                                tmpLine.X2 = tmpLine.X2 + (float)HorizontalOffset;
                                tmpLine.Y1 = tmpLine.Y1 + (float)VerticalOffset;
                                tmpLine.Y2 = tmpLine.Y2 + (float)VerticalOffset;
                                // In partial mode a moved line is taken out and added at the end
                                // of the collection. As in CheckBoxSetValue, stepping i and the
                                // count back examines the control that slid into slot i and stops
                                // before the moved line is reached again.
                                this.Sections["Detail"].Controls.RemoveAt(i);
                                this.Sections["Detail"].Controls.Add(tmpLine);
                                --i;
                                --intControlCount;
                            }
                            else
                            {
                                this.Sections["Detail"].Controls[i].Top = this.Sections["Detail"].Controls[i].Top + (float)VerticalOffset;
                                this.Sections["Detail"].Controls[i].Left = this.Sections["Detail"].Controls[i].Left + (float)HorizontalOffset;
                            }
                            TagFound = true;
                        }
                    }

                }
            }

            if (TagFound == true)
            {
                return OBActiveReport.ALL_OK;
            }
            else
            {
                return OBActiveReport.ERROR_NO_CHANGES;
            }
        }
        /// <summary>
        /// Writes the Text of each Label in the Detail section to FileName, one per line in
        /// collection order, creating the file or overwriting it. Any failure, such as a bad path,
        /// returns ERROR_EXCEPTION.
        /// </summary>
        public int LabelsTextSave(string FileName)
        {
            FileInfo myFile;
            StreamWriter myStream;
            DataDynamics.ActiveReports.Label tmpLabel;
            int i = 0;
            int intControlCount = 0;

            try
            {
                tmpLabel = new DataDynamics.ActiveReports.Label();
                myFile = new FileInfo(FileName);
                myStream = myFile.CreateText();

                intControlCount = this.Sections["Detail"].Controls.Count;
                for (i = 0; i < intControlCount; ++i)
                {
                    if (this.Sections["Detail"].Controls[i].GetType().Name == "Label")
                    {
                        tmpLabel = (DataDynamics.ActiveReports.Label)this.Sections["Detail"].Controls[i];

                        myStream.WriteLine(tmpLabel.Text);
                    }
                }
                myStream.Close();
                return OBActiveReport.ALL_OK;
            }
            catch
            {
                return OBActiveReport.ERROR_EXCEPTION;
            }
        }
        /// <summary>
        /// Sets all four margins and the gutter to zero and turns mirrored margins off; always
        /// returns 0, the value of ALL_OK.
        /// </summary>
        public int MarginsAndGutterInitialise()
        {
            this.PageSettings.Margins.Bottom = 0;
            this.PageSettings.Margins.Left = 0;
            this.PageSettings.Margins.Right = 0;
            this.PageSettings.Margins.Top = 0;

            this.PageSettings.MirrorMargins = false;
            this.PageSettings.Gutter = 0;

            return 0;
        }
        /// <summary>
        /// Sets PrintWidth to the right edge of the visible Detail controls, not to their span:
        /// controls reaching from Left 0.5 to Right 7.25 give 7.25. On any failure the width is
        /// left unchanged and the extent status is returned.
        /// </summary>
        public int SetPrintWidth()
        {
            int Result;
            double Left, Right, Top, Bottom, Height;

            Height = 0;
            Bottom = Height;
            Top = Height;
            Left = Height;
            Right = Height;

            // This report is its own source, and invisible controls are excluded.
            Result = this.DetailSectionFindExtents(this, false, ref Left, ref Right, ref Top, ref Bottom);
            if (Result == ALL_OK)
            {
                this.PrintWidth = (float)Right;
            }
            return Result;
        }
        private void OBActiveReport_LayoutLoaded(object sender, EventArgs e)
        {
            PopulateControlIndex();
        }
    }
}
