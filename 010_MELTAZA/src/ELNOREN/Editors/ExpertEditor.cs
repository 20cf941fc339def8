/*
 * Builds an editor screen that shows the adjustable values of a connected leg or brace, read
 * through the shared BackgroundEditor.Me object, beside the values of a loaded job. BecomeActive
 * subscribes to BackgroundEditor events and picks pictures by device type. It then fills three
 * slider containers and the stand-mode and secure-mode combo boxes through fillJobAndLegValues;
 * BecomeInactive unsubscribes and clears them again. Slider moves flow back through
 * labelCGBContainer_SliderValueChanged to SetSliderValue, while SliderChanged events update the
 * matching row. The flags unsecurebit, waitscreen and setstandmode carry state from filling to the
 * save and mode handlers, and pn_Middle_SizeChanged stacks the visible sections vertically.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;

using MELTAZA.ELNOREN.Data;


using System.Windows.Forms.VisualStyles;

using MELTAZA.ELNOREN.Editors.ZenvaLiaControls;
using MELTAZA.ELNOREN.Communication;

namespace MELTAZA.ELNOREN.Editors
{
    /// <summary>
    /// Loadable editor whose strings come from a translation file chosen by device type and whose
    /// tab is hidden when the license job is invalid; its input controls are enabled only while
    /// ZeroSetting is OKNoError.
    /// </summary>
    [LoadableEditor(true)]
    public class ExpertEditor : BaseEditor
    {
        // Privates ///////////////////////////////////////////////////////////////////////
        private Dictionary<string, int> sliderPictureDict;
        /// <summary>
        /// Set from the loaded job's SecureMode value in fillJobAndLegValues, true when that value
        /// is non-zero, and makes cmdSaveToLeg_Click ask a second confirmation. Only the job-data
        /// branch updates it, so with no job loaded it keeps its previous value.
        /// </summary>
        private bool unsecurebit;
        /// <summary>
        /// True when the loaded job's StandMode value is non-zero; together with setstandmode it
        /// decides whether cmdSaveToLeg_Click shows the information message after writing. Like
        /// unsecurebit, only the job-data branch sets it.
        /// </summary>
        private bool waitscreen;
        /// <summary>
        /// Tracks whether stand mode is regarded as on: set from the leg's StandMode value (1 gives
        /// true, 0 gives false, anything else leaves it unchanged) and set true once the
        /// information message has been shown, so the message appears at most once until a 0 is
        /// read or index 1 is chosen again.
        /// </summary>
        private bool setstandmode;
        /// <summary>
        /// Confirmation dialog used by cmdSaveToDatabase_Click before saving while a job is loaded;
        /// BecomeInactive hides it together with warnbox.
        /// </summary>
        private Forms.FrmSafetyCritical box = new MELTAZA.ELNOREN.Forms.FrmSafetyCritical(MELTAZA.ELNOREN.Forms.SafetyCriticalDialogType.LeavingWithoutSavingInDatabase);
        /// <summary>
        /// Four-button confirmation dialog reused by the save-to-leg, stand-mode and secure-mode
        /// handlers; each sets MessageText before ShowDialog, and the handlers that widen it to 500
        /// set Width back to 370 on every exit path.
        /// </summary>
        private Forms.FrmSafetyCritical warnbox = new MELTAZA.ELNOREN.Forms.FrmSafetyCritical(MELTAZA.ELNOREN.Forms.SafetyCriticalDialogType.FourButtons);

        /// <summary>
        /// Offset into imageList for the two save buttons: 0 selects images 0 to 3, 4 selects
        /// images 4 to 7 for CBrace and CBraceUndefined. BecomeActive sets it before calling
        /// fillJobAndLegValues, which reads it; a disabled save-to-leg button on a CBrace gets
        /// index 3 + 4 = 7.
        /// </summary>
        private int pic_offs = 0;
        ///////////////////////////////////////////////////////////////////////////////////
        public ExpertEditor()
        {
            InitializeComponent();
            // Maps each slider's internal name to an index in il_sliders for its row icon.
            // fillJobAndLegValues looks names up with the indexer, so a slider whose name is not a
            // key here throws KeyNotFoundException while rows are built. MaxToeHeelLoad_CBR is
            // looked up only for MaxToeHeelLoad on a CBrace, giving index 9.
            sliderPictureDict = new Dictionary<string, int>();
            sliderPictureDict.Add("BasicFlexion", 0);
            sliderPictureDict.Add("IncreasedDamping", 0);
            sliderPictureDict.Add("StanceFlexion", 6);
            sliderPictureDict.Add("SwingExtension", 1);
            sliderPictureDict.Add("DynamicFactor", 2);
            sliderPictureDict.Add("KneeAngleThres", 3);
            sliderPictureDict.Add("MaxToeHeelLoad", 4);
            sliderPictureDict.Add("SwingPhaseDamping", 5);
            sliderPictureDict.Add("StanceExtension", 7);
            sliderPictureDict.Add("InitialSwingFlex", 8);
            sliderPictureDict.Add("StandMode", 0);
            sliderPictureDict.Add("BasicFlexion3", 0);
            sliderPictureDict.Add("IncreasedDamping3", 0);
            sliderPictureDict.Add("SecureMode", 0);
            sliderPictureDict.Add("StanceFlexionPlus", 6);
            sliderPictureDict.Add("StanceFlexionPlusTime", 0);
            sliderPictureDict.Add("StanceFunctionTimer", 0);
            //CBrace
            sliderPictureDict.Add("MaxToeHeelLoad_CBR", 9);
       
        }

        /// <summary>
        /// This public name of this editor. This is used when the user selects an editor
        /// </summary>
        public override string MyDisplayName
        {
            get
            {
                return GetTranslation(700);  // Expert-Editor
     
            }
        }

        /// <summary>
        /// The actual name of this editor. Used internally
        /// </summary>
        public override string MyName
        {
            get { return "Expert Editor"; }
        }

        /// <summary>
        /// The name of the textfile that holds the translation for this editor
        /// if null, then text.dat is used as a default.
        /// </summary>
        protected override string TextDBFilename
        {
            get
            {
                // CBrace and CBraceUndefined read their strings from a separate translation file;
                // every other device type shares one.
                if ((BackgroundEditor.Me.CLegType == cLegTypes.CBrace) || (BackgroundEditor.Me.CLegType == cLegTypes.CBraceUndefined))
                {
                    return "CBraceText.dat";
                }
                else
                {
                    return "ZenvaLiaText.dat";
                }
            }
        }

        protected override bool TextDBXML
        {
            get { return true; }
        }      

        /// <summary>
        /// The property that can be overridden to tell the IControl interface if the tab
        /// that is generated from this editor is to be visible. This allows the user to 
        /// create an IEditor that is responsible for taking the data, performing
        /// a wizard-like thing, and then the tabbed-behaviour continues
        /// To Un-Hide an editor, use the Show method.
        /// </summary>
        public override bool EditorTabVisible
        {
            get
            {
                // The tab is hidden only when the license job is invalid; any other license job
                // shows it.
                if (BackgroundEditor.Me.LJob == MELTAZA.ELNOREN.License.LicenseJob.invalid)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        protected override void TranslateUI()
        {
            base.TranslateUI();
            // Items are rebuilt in a fixed order the handlers depend on: for secure mode index 0
            // is translation 903 and index 1 is 902, for stand mode index 0 is 615 and index 1 is
            // 616. Clearing the items drops the selection, so fillJobAndLegValues runs afterwards
            // to select the entries again.
            cbSecureMode.Items.Clear();
            cbSecureMode.Items.Add(GetTranslation(903)); // off
            cbSecureMode.Items.Add(GetTranslation(902)); // on
            cbStandMode.Items.Clear();
            cbStandMode.Items.Add(GetTranslation(615));
            cbStandMode.Items.Add(GetTranslation(616));
            fillJobAndLegValues();

            lblHdrLeft.Text = GetTranslation(601);  // Werte des Jobs

            lbl2ndMode.Text = GetTranslation(610);
            lbl3rdMode.Text = GetTranslation(617);

            cLblSecureMode.LeftLblText = GetTranslation(901);
            lblSecureMode.Text = GetTranslation(900);

            cLblStandMode.LeftLblText = GetTranslation(800);
            lblRemainingConf.Text = GetTranslation(613);

            lblKnee.Text = GetTranslation(119);  // "Der Kniewinkel"
            lblToeHeel.Text = GetTranslation(120);  // "Die optimale Belastung von Spitze oder Ferse"
            wzdNext.CIText = GetTranslation(622);

            // Both dialogs share header text 3014, the same translation that is passed to the
            // stand-mode information message.
            warnbox.CustomHeaderText = GetTranslation(3014);
            box.CustomHeaderText = GetTranslation(3014);
        }


        #region LoadableEditor Support
        public override bool Initialise()
        {
            bool bRet = base.Initialise();
            return bRet;
        }

        /// <summary>
        /// This method is called whenever this editor is to be shown.
        /// </summary>
        public override void BecomeActive()
        {
            // register all events of BackgroundEditor
            BackgroundEditor.Me.SliderChanged += new BackgroundEditor.SliderChangedDelegate(Me_SliderChanged);
            // Each subscription here has a matching removal in BecomeInactive; removing with a new
            // delegate instance works because delegates compare equal by target and method.
            // Calling BecomeActive twice without BecomeInactive in between would run each handler
            // twice per event.
            BackgroundEditor.Me.ConnectionChanged += new BackgroundEditor.ConnectionChangedDelegate(Me_ConnectionChanged);
            BackgroundEditor.Me.KneeAngleChanged += new BackgroundEditor.KneeAngleChangedDelegate(Me_KneeAngleChanged);
            BackgroundEditor.Me.ToeHeelLoadChanged += new BackgroundEditor.ToeHeelLoadChangedDelegate(Me_ToeHeelLoadChanged);
            // All three slider containers share one handler, which looks only at the internal
            // slider name and not at which container raised the event.
            labelCGBContainerMain.SliderValueChanged += new LabelCGBContainer.SliderValueChangedDelegate(labelCGBContainer_SliderValueChanged);
            labelCGBContainer2ndMode.SliderValueChanged += new LabelCGBContainer.SliderValueChangedDelegate(labelCGBContainer_SliderValueChanged);
            labelCGBContainer3rdMode.SliderValueChanged += new LabelCGBContainer.SliderValueChangedDelegate(labelCGBContainer_SliderValueChanged);
            BackgroundEditor.Me.ReloadJobValues +=new BackgroundEditor.ReloadJobValuesDelegate(Me_ReloadJobValues);

            // initial stand values
            batteryState.Value = BackgroundEditor.Me.BatteryValue;
            // Initial display values are copied once here; afterwards only the subscribed events
            // update the connection, knee-angle and toe-heel displays, and the battery value is
            // set nowhere else in this class.
            connectionState.Value = BackgroundEditor.Me.ConnectionState;
            kneeArcShadow1.Angle = BackgroundEditor.Me.KneeAngle;
            toeHeelShadow1.MaxLoadPercentage = BackgroundEditor.Me.MaxToeHeelLoad;

            // Defaults are reset before the type checks, so switching from a CBrace to another
            // device restores the leg column picture and image offset 0.
            pic_offs = 0;
            pb_valuesInLeg.Visible = true;
            pb_valuesInCBrace.Visible = false;
            toeHeelShadow1.PictureType = ToeHeelShadow.ToeHeelPictureType.Standard;
            // Knee-arc picture by device type: the two Compact types, CLeg2ndMode,
            // CLeg2ndStandMode and CLegBasic, and the two CBrace types each have their own; any
            // other type, CLegFacelift included, gets CFacelift.
            if (BackgroundEditor.Me.CLegType == cLegTypes.CompactBasic || BackgroundEditor.Me.CLegType == cLegTypes.CompactNeu)
            {
                kneeArcShadow1.PictureType = KneeArcShadow.ArcPictureType.Compact;
            }
            else if (BackgroundEditor.Me.CLegType == cLegTypes.CLeg2ndMode || BackgroundEditor.Me.CLegType == cLegTypes.CLeg2ndStandMode || BackgroundEditor.Me.CLegType == cLegTypes.CLegBasic)
            {
                kneeArcShadow1.PictureType = KneeArcShadow.ArcPictureType.C2;
            }
            else if (BackgroundEditor.Me.CLegType == cLegTypes.CBrace || BackgroundEditor.Me.CLegType == cLegTypes.CBraceUndefined)
            {
                kneeArcShadow1.PictureType = KneeArcShadow.ArcPictureType.CBrace;
                toeHeelShadow1.PictureType = ToeHeelShadow.ToeHeelPictureType.CBrace;
                pb_valuesInLeg.Visible = false;
                pb_valuesInCBrace.Visible = true;
                // Only the CBrace branch changes the toe-heel picture, swaps the column pictures
                // and sets the image offset.
                pic_offs = 4;

            }
            else
            {
                kneeArcShadow1.PictureType = KneeArcShadow.ArcPictureType.CFacelift;
            }

            //Leg data

            fillJobAndLegValues();

            BackgroundEditor.Me.GetStandModeStatus();
            BackgroundEditor.Me.GetSecureModeStatus();
 
            //if there is no zero setting
            if (BackgroundEditor.Me.ZeroSetting != ZeroSetting.OKNoError)
            {
                // Controls are enabled only when the zero setting reports OKNoError; every other
                // state disables them, matching the save buttons that fillJobAndLegValues has just
                // disabled.
                DeactivateControls(this);
            }
            else
            {
                ActivateControls(this);
            }

            // The layout handler is called directly because the rows just added change section
            // heights while the panel size may stay the same; the null event args are not read by
            // the handler.
            pn_Middle_SizeChanged(this, null);
            
            base.BecomeActive();
        }

        /// <summary>
        /// Raised by BackgroundEditor when job values are reloaded; repeats the refill, status
        /// requests and enable or disable steps of BecomeActive without changing pictures or
        /// subscriptions, then repaints.
        /// </summary>
        void Me_ReloadJobValues()
        {
            fillJobAndLegValues();
            BackgroundEditor.Me.GetStandModeStatus();
            BackgroundEditor.Me.GetSecureModeStatus();

            if (BackgroundEditor.Me.ZeroSetting != ZeroSetting.OKNoError)
            {
                DeactivateControls(this);
            }
            else
            {
                ActivateControls(this);
            }
            this.Refresh();
        }    
   

        /// <summary>
        /// This method is called whenever this editor hides.
        /// </summary>
        public override void BecomeInactive()
        {
            // When BackgroundEditor has already been disposed, hiding the dialogs, unsubscribing
            // and clearing are all skipped and only the base method runs.
            if (!BackgroundEditor.IsDispoded)
            {
                box.Hide();
                warnbox.Hide();
                // unregister all events of BackgroundEditor
                BackgroundEditor.Me.SliderChanged -= new BackgroundEditor.SliderChangedDelegate(Me_SliderChanged);
                BackgroundEditor.Me.ConnectionChanged -= new BackgroundEditor.ConnectionChangedDelegate(Me_ConnectionChanged);
                BackgroundEditor.Me.KneeAngleChanged -= new BackgroundEditor.KneeAngleChangedDelegate(Me_KneeAngleChanged);
                BackgroundEditor.Me.ToeHeelLoadChanged -= new BackgroundEditor.ToeHeelLoadChangedDelegate(Me_ToeHeelLoadChanged);
                labelCGBContainerMain.SliderValueChanged -= new LabelCGBContainer.SliderValueChangedDelegate(labelCGBContainer_SliderValueChanged);
                labelCGBContainer2ndMode.SliderValueChanged -= new LabelCGBContainer.SliderValueChangedDelegate(labelCGBContainer_SliderValueChanged);
                labelCGBContainer3rdMode.SliderValueChanged -= new LabelCGBContainer.SliderValueChangedDelegate(labelCGBContainer_SliderValueChanged);

                BackgroundEditor.Me.ReloadJobValues -= new BackgroundEditor.ReloadJobValuesDelegate(Me_ReloadJobValues);
                // Clearing the containers here means the next BecomeActive rebuilds every row from
                // current data.
                labelCGBContainerMain.Clear();
                labelCGBContainer2ndMode.Clear();
                labelCGBContainer3rdMode.Clear();
            }

            base.BecomeInactive();
        }
        #endregion

        private void fillJobAndLegValues()
        {
            // Rows are rebuilt from scratch on each call, so repeated calls from TranslateUI,
            // BecomeActive, Me_ReloadJobValues and the secure-mode cancel path never duplicate
            // rows.
            labelCGBContainerMain.Clear();
            labelCGBContainer2ndMode.Clear();
            labelCGBContainer3rdMode.Clear();



            // The save-to-database button follows the zero setting: enabled with image 0 +
            // pic_offs on OKNoError, otherwise disabled with image 1 + pic_offs.
            if (BackgroundEditor.Me.ZeroSetting != ZeroSetting.OKNoError)
            {
                cmdSaveToDatabase.Enabled = false;
                cmdSaveToDatabase.BackgroundImage = imageList.Images[1 + pic_offs];
            }
            else
            {
                cmdSaveToDatabase.Enabled = true;
                cmdSaveToDatabase.BackgroundImage = imageList.Images[0 + pic_offs];
            }


            // Two sources for rows. With job data loaded, each job entry is shown with its job
            // value as text and the leg's range, value and step; with no job, the leg's slider
            // list is shown with "- - -" as text and save to leg is disabled.
            if (BackgroundEditor.Me.JobDataList.Count > 0)
            {
                if (BackgroundEditor.Me.ZeroSetting == ZeroSetting.OKNoError)
                {
                    // Writing to the leg needs both a loaded job and a zero setting of OKNoError,
                    // giving image 2 + pic_offs when enabled and 3 + pic_offs when not.
                    cmdSaveToLeg.Enabled = true;
                    cmdSaveToLeg.BackgroundImage = imageList.Images[2 + pic_offs];                    
                }
                else
                {
                    cmdSaveToLeg.Enabled = false;
                    cmdSaveToLeg.BackgroundImage = imageList.Images[3 + pic_offs];
                }


                foreach (KeyValuePair<string, Slider> keyVal in BackgroundEditor.Me.JobDataList)
                {
                    string sliderName = getTranslationForSlider(keyVal.Key);
                    // Range, step and current value come from the leg via GetSliderValues, while
                    // the text beside each row comes from the job entry, so job and leg values
                    // appear side by side.
                    Slider legValues = BackgroundEditor.Me.GetSliderValues(keyVal.Key);
                    Image sliderIcon = il_sliders.Images[sliderPictureDict[legValues._internalName]];
                    // The brace-specific icon applies only to cLegTypes.CBrace, not to
                    // CBraceUndefined.
                    if ((keyVal.Key.Equals("MaxToeHeelLoad") && (BackgroundEditor.Me.CLegType == cLegTypes.CBrace)))
                    {
                        sliderIcon = il_sliders.Images[sliderPictureDict["MaxToeHeelLoad_CBR"]];
                    }

                    // Order of checks matters: a slider flagged _2ndMode goes to the second-mode
                    // container even if named StandMode or SecureMode, then _3rdMode, then the two
                    // named combo rows, and everything else goes to the main container.
                    // Me_SliderChanged routes updates in the same order.
                    if (keyVal.Value._2ndMode == true)
                    {
                        labelCGBContainer2ndMode.AddCGBSliderLine(keyVal.Key, sliderName, keyVal.Value._value.ToString(), legValues._minValue, legValues._maxValue, legValues._value, legValues._stepsize, sliderIcon);
                        // Showing a section header also enables it, and pn_Middle_SizeChanged lays
                        // out a section only when its header is Enabled.
                        lbl2ndMode.Visible = lbl2ndMode.Enabled = true;
                    }
                    else if (keyVal.Value._3rdMode == true)
                    {
                        labelCGBContainer3rdMode.AddCGBSliderLine(keyVal.Key, sliderName, keyVal.Value._value.ToString(), legValues._minValue, legValues._maxValue, legValues._value, legValues._stepsize, sliderIcon);
                        lbl3rdMode.Visible = lbl3rdMode.Enabled = true;
                    }
                    else if (keyVal.Key.Equals("StandMode"))
                    {
                        // The combo box follows the leg's value: 1 selects index 0, 0 selects
                        // index 1, any other value clears the selection and leaves setstandmode as
                        // it was.
                        if (legValues._value == 1)
                        {
                            cbStandMode.SelectedIndex = 0;
                            setstandmode = true;
                        }
                        else if (legValues._value == 0)
                        {
                            cbStandMode.SelectedIndex = 1;
                            setstandmode = false;
                        }
                        else
                        {
                            cbStandMode.SelectedIndex = -1;
                        }
                        string textofvalue = "- - -";
                        // The right-hand label and waitscreen follow the job's value instead: 0
                        // shows translation 616 and clears waitscreen, any non-zero value shows
                        // 615 and sets it. A job value of 1 with a leg value of 0 shows 615 in the
                        // label while the combo box selects index 1.
                        if (keyVal.Value._value == 0)
                        {
                            textofvalue = GetTranslation(616);
                            waitscreen = false;
                        }
                        else
                        {
                            textofvalue = GetTranslation(615);
                            waitscreen = true;
                        }
                        cLblStandMode.RightLblText = textofvalue;

                        lblRemainingConf.Visible = lblRemainingConf.Enabled = true;
                        cLblStandMode.Visible = true;
                        cbStandMode.Visible = true;
                    }
                    else if (keyVal.Key.Equals("SecureMode"))
                    {
                        // Secure mode maps directly, unlike stand mode: leg value 0 selects index
                        // 0 and 1 selects index 1.
                        if (legValues._value == 0)
                        {
                            cbSecureMode.SelectedIndex = 0;
                        }
                        else if (legValues._value == 1)
                        {
                            cbSecureMode.SelectedIndex = 1;
                        }
                        else
                        {
                            cbSecureMode.SelectedIndex = -1;
                        }
                        string textofvalue = "- - -";
                        // unsecurebit and the label follow the job's SecureMode value: 0 shows 903
                        // and clears the flag, non-zero shows 902 and sets it, which later brings
                        // the extra confirmation in cmdSaveToLeg_Click.
                        if (keyVal.Value._value == 0)
                        {
                            unsecurebit = false; 
                            textofvalue = GetTranslation(903);
                        }
                        else
                        {
                            unsecurebit = true; 
                            textofvalue = GetTranslation(902);
                        }
                        cLblSecureMode.RightLblText = textofvalue;

                        lblSecureMode.Visible = lblSecureMode.Enabled = true;
                        cLblSecureMode.Visible = true;
                        cbSecureMode.Visible = true;
                    }
                    else
                    {
                        labelCGBContainerMain.AddCGBSliderLine(keyVal.Key, sliderName, keyVal.Value._value.ToString(), legValues._minValue, legValues._maxValue, legValues._value, legValues._stepsize, sliderIcon);                  
                    }
                }
            }
            else
            {
                // Without a loaded job the save-to-leg button is disabled here whatever the zero
                // setting is.
                cmdSaveToLeg.Enabled = false;
                cmdSaveToLeg.BackgroundImage = imageList.Images[3 + pic_offs];

                List<Slider> valuesList = BackgroundEditor.Me.GetSliderList();
                foreach (Slider cur in valuesList)
                {
                    string sliderName = getTranslationForSlider(cur._internalName);
               
                    // Same icon rules as the job branch, looked up by the slider's own internal
                    // name.
                    Image sliderIcon = il_sliders.Images[sliderPictureDict[cur._internalName]];
                    if ((cur._internalName.Equals("MaxToeHeelLoad") && (BackgroundEditor.Me.CLegType == cLegTypes.CBrace)))
                    {
                        sliderIcon = il_sliders.Images[sliderPictureDict["MaxToeHeelLoad_CBR"]];
                    }

                    if (cur._2ndMode == true)
                    {
                        labelCGBContainer2ndMode.AddCGBSliderLine(cur._internalName, sliderName, "- - -", cur._minValue, cur._maxValue, cur._value, cur._stepsize, sliderIcon);
                        lbl2ndMode.Visible = lbl2ndMode.Enabled = true;
                    }
                    else if (cur._3rdMode == true)
                    {
                        labelCGBContainer3rdMode.AddCGBSliderLine(cur._internalName, sliderName, "- - -", cur._minValue, cur._maxValue, cur._value, cur._stepsize, sliderIcon);
                        lbl3rdMode.Visible = lbl3rdMode.Enabled = true;
                    }
                    else if (cur._internalName.Equals("StandMode"))
                    {
                        // Only setstandmode is updated in this branch; waitscreen, unsecurebit and
                        // the right-hand label texts keep the values from the last fill that had
                        // job data.
                        if (cur._value == 1)
                        {
                            cbStandMode.SelectedIndex = 0;
                            setstandmode = true;
                        }
                        else if (cur._value == 0)
                        {
                            cbStandMode.SelectedIndex = 1;
                            setstandmode = false;
                        }
                        else
                        {
                            cbStandMode.SelectedIndex = -1;
                        }
                        
                        lblRemainingConf.Visible = lblRemainingConf.Enabled = true;
                        cLblStandMode.Visible = true;
                        cbStandMode.Visible = true;
                    }
                    else if (cur._internalName.Equals("SecureMode"))
                    {
                        if (cur._value == 0)
                        {
                            cbSecureMode.SelectedIndex = 0;
                            
                        }
                        else if (cur._value == 1)
                        {
                            cbSecureMode.SelectedIndex = 1;
                            
                        }
                        else
                        {
                            cbSecureMode.SelectedIndex = -1;
                        }
                        lblSecureMode.Visible = lblSecureMode.Enabled = true;
                        cLblSecureMode.Visible = true;
                        cbSecureMode.Visible = true;
                    }
                    else
                    {
                        labelCGBContainerMain.AddCGBSliderLine(cur._internalName, sliderName, "- - -", cur._minValue, cur._maxValue, cur._value, cur._stepsize, sliderIcon);
                    }
                }

            }

            this.Refresh();
        }

        /// <summary>
        /// Handler shared by all three slider containers. For CBrace only it keeps
        /// StanceFlexionPlus at or above StanceFlexion: a lowered StanceFlexionPlus is raised
        /// before writing, and a raised StanceFlexion pushes StanceFlexionPlus up after writing.
        /// With StanceFlexion at 12, moving StanceFlexionPlus to 8 writes 12; moving StanceFlexion
        /// to 15 while StanceFlexionPlus is 12 writes 15 to both.
        /// </summary>
        private void labelCGBContainer_SliderValueChanged(string internalSliderValue, int newValue)
        {
            // Special case - StanceFlexionPlus may never be smaller than the corresponding StanceFlexion Value ( CBrace only )
            if (BackgroundEditor.Me.CLegType == cLegTypes.CBrace
                && internalSliderValue == "StanceFlexionPlus"
                && newValue < BackgroundEditor.Me.GetSliderValues("StanceFlexion")._value)
            {
                newValue = BackgroundEditor.Me.GetSliderValues("StanceFlexion")._value;
            }

            BackgroundEditor.Me.SetSliderValue(internalSliderValue, newValue);

            if (BackgroundEditor.Me.CLegType == cLegTypes.CBrace
                 && internalSliderValue == "StanceFlexion"
                 && newValue > BackgroundEditor.Me.GetSliderValues("StanceFlexionPlus")._value)
            {
                BackgroundEditor.Me.SetSliderValue("StanceFlexionPlus", newValue);
            }                        
        }
     
        
        #region "Events from background editor"
        #region Delegate Implementors
        private void Me_ToeHeelLoadChanged(double newLoad, double maxLoad, double schleppLoad)
        {
            toeHeelShadow1.LoadPercentage = newLoad;
            toeHeelShadow1.MaxLoadPercentage = maxLoad;
            toeHeelShadow1.LoadSchleppzeiger = schleppLoad;
        }

        private void Me_KneeAngleChanged(double newAngle, double schleppAngle)
        {
            kneeArcShadow1.Angle = newAngle;
            kneeArcShadow1.AngleSchleppzeiger = schleppAngle;
        }

        /// <summary>
        /// The conState argument is not used; the display reads the current state from
        /// BackgroundEditor.Me instead.
        /// </summary>
        private void Me_ConnectionChanged(ZenvaLiaConnectionState conState)
        {
            connectionState.Value = BackgroundEditor.Me.ConnectionState;
        }

        /// <summary>
        /// Routes a changed slider to the row fillJobAndLegValues placed it in, using the same
        /// order of checks. For StandMode and SecureMode only the combo selection changes, with the
        /// same value-to-index mappings; the right-hand labels and the flags are left as they are.
        /// The combo handlers react to these selections only while the combo box has focus.
        /// </summary>
        private void Me_SliderChanged(Slider changedSlider)
        {
            if (changedSlider._2ndMode == true)
            {
                labelCGBContainer2ndMode.ValueChanged(changedSlider._internalName, changedSlider._value);
            }
            else if (changedSlider._3rdMode == true)
            {
                labelCGBContainer3rdMode.ValueChanged(changedSlider._internalName, changedSlider._value);
            }
            else if (changedSlider._internalName == "StandMode")
            {
                if (changedSlider._value == 1)
                {
                    cbStandMode.SelectedIndex = 0;
                }
                else if (changedSlider._value == 0)
                {
                    cbStandMode.SelectedIndex = 1;
                }
                else
                {
                    cbStandMode.SelectedIndex = -1;
                }
            }
            else if (changedSlider._internalName == "SecureMode")
            {
                if (changedSlider._value == 0)
                {
                    cbSecureMode.SelectedIndex = 0;
                }
                else if (changedSlider._value == 1)
                {
                    cbSecureMode.SelectedIndex = 1;
                }
                else
                {
                    cbSecureMode.SelectedIndex = -1;
                }
            }
            else
            {
                labelCGBContainerMain.ValueChanged(changedSlider._internalName, changedSlider._value);
            }
        }
        #endregion

        ///// <summary>
        ///// deactivates all child controls of given control
        ///// </summary>
        ///// <param name="co">a control</param>
        protected override void DeactivateControls(Control co)
        {
            // Disables the two displays, the three containers and both combo boxes explicitly
            // before the base method handles the given control.
            kneeArcShadow1.Enabled = false;
            toeHeelShadow1.Enabled = false;
            labelCGBContainerMain.Enabled = false;
            labelCGBContainer2ndMode.Enabled = false;
            labelCGBContainer3rdMode.Enabled = false;
       
            cbStandMode.Enabled = false;
       
            cbSecureMode.Enabled = false;
            base.DeactivateControls(co);
        }

        ///// <summary>
        ///// activates all child controls of given control
        ///// </summary>
        ///// <param name="co">a control</param>
        protected override void ActivateControls(Control co)
        {
       
            // Counterpart of DeactivateControls: enables the same controls explicitly, then calls
            // the base method.
            kneeArcShadow1.Enabled = true;
            toeHeelShadow1.Enabled = true;
            labelCGBContainerMain.Enabled = true;
            labelCGBContainer2ndMode.Enabled = true;
            labelCGBContainer3rdMode.Enabled = true;


            cbStandMode.Enabled = true;

            cbSecureMode.Enabled = true;
            base.ActivateControls(co);
        }
        

        /// <summary>
        /// allign controls with random resolution
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pn_Middle_SizeChanged(object sender, EventArgs e)
        {
            // Stacks the sections from the top of pn_Middle. extraspace is 0 for CLegFacelift, -2
            // for CBrace and 20 for every other type, and it is added at each step. For a
            // CLegFacelift with a 15-pixel header the header sits at 40 and the main container at
            // 15 + 15 + 40 = 70; for a CBrace the header is at 38 and the container at 15 + 15 +
            // 38 - 2 = 66.
            int topposition = 10;
            int extraspace = 0;
            if (BackgroundEditor.Me.CLegType != cLegTypes.CLegFacelift)
            {
                extraspace = 20;
            }
            if (BackgroundEditor.Me.CLegType == cLegTypes.CBrace)
            {
                extraspace = -2;
            }

            pb_valuesInDB.Top = topposition;
            pb_valuesInLeg.Top = topposition;
            pb_valuesInCBrace.Top = topposition;
            
            topposition = 40+extraspace;
            lblHdrLeft.Top = topposition;

            topposition = lblHdrLeft.Height + 15 + topposition+extraspace;
            labelCGBContainerMain.Top = topposition;
            labelCGBContainerMain.Width = pn_Middle.Width - 10;

            topposition = labelCGBContainerMain.Height +2 + topposition + extraspace;
            // Optional sections are placed only when their header label is Enabled, as set by
            // fillJobAndLegValues; a skipped section adds no height, so later sections move up.
            if (lbl2ndMode.Enabled)
            {
                lbl2ndMode.Top = topposition;

                topposition = lbl2ndMode.Height + 5 + topposition + extraspace;
                labelCGBContainer2ndMode.Top = topposition;
                labelCGBContainer2ndMode.Width = pn_Middle.Width - 10;

                topposition = labelCGBContainer2ndMode.Height + 2 + topposition + extraspace;
            }
            if (lbl3rdMode.Enabled)
            {
                lbl3rdMode.Top = topposition;

                topposition = lbl3rdMode.Height + 5 + topposition + extraspace;
                labelCGBContainer3rdMode.Top = topposition;
                labelCGBContainer3rdMode.Width = pn_Middle.Width - 10;

                topposition = labelCGBContainer3rdMode.Height + 2 + topposition + extraspace;
            }

            if (lblRemainingConf.Enabled)
            {
                lblRemainingConf.Top = topposition;

                topposition = lblRemainingConf.Height + 5 + topposition + extraspace;
                cLblStandMode.Top = topposition;
                // Combo rows use a fixed label width of 314 and put the combo box at the same top
                // as the label.
                cLblStandMode.Width = 314;
                cbStandMode.Top = topposition;

                topposition = cLblStandMode.Height + 2 + topposition + extraspace;                
            }

            if (lblSecureMode.Enabled)
            {
                lblSecureMode.Top = topposition;

                topposition = lblSecureMode.Height + 5 + topposition + extraspace;
                cLblSecureMode.Top = topposition;
                cLblSecureMode.Width = 314;
                cbSecureMode.Top = topposition;

                topposition = cLblSecureMode.Height + 2 + topposition + extraspace;
            }

            // Both save buttons share the final row, 15 plus extraspace below the last placed
            // section.
            topposition = topposition + 15 + extraspace;
            cmdSaveToLeg.Top = topposition;
            cmdSaveToDatabase.Top = topposition;
        }

        private void pbHelp_Click(object sender, EventArgs e)
        {

            ZenvaLiaShowHelp(1021);

        }

        /// <summary>
        /// Acts only while the zero setting is OKNoError and the combo box has focus, so selections
        /// set from code while it is unfocused do not open the dialog. warnbox asks with
        /// translation 3013; on OK, index 1 turns stand mode off and clears setstandmode, and index
        /// 0 turns it on and, if it was off before, shows the information message and sets
        /// setstandmode. On any other result nothing is sent.
        /// </summary>
        private void cbStandMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (BackgroundEditor.Me.ZeroSetting == ZeroSetting.OKNoError && cbStandMode.Focused)
            {
                warnbox.MessageText = GetTranslation(3013);

                warnbox.CancelButtonText = "";
                if (warnbox.ShowDialog(this) == DialogResult.OK)
                {
                    if (cbStandMode.SelectedIndex == 1)
                    {
                        BackgroundEditor.Me.SetStandMode(false);
                        setstandmode = false;
                    }
                    else if (cbStandMode.SelectedIndex == 0)
                    {
                        BackgroundEditor.Me.SetStandMode(true);
                        if (!setstandmode)
                        {
                            ZenvaLiaMsgBox.Show(this, GetTranslation(3014), GetTranslation(3022), MessageType.Information, wait_time:10);
                            setstandmode = true;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Selecting index 1 requires confirmation with translation 910 in a widened warnbox: OK
        /// calls SetSecureMode(false), any other result reruns fillJobAndLegValues so the combo box
        /// is reset from current values. Selecting index 0 calls SetSecureMode(true) with no
        /// confirmation. Width returns to 370 after either outcome of the dialog.
        /// </summary>
        private void cbSecureMode_SelectedIndexChanged_1(object sender, EventArgs e)
        {
            if (BackgroundEditor.Me.ZeroSetting == ZeroSetting.OKNoError && cbSecureMode.Focused)
            {
                if (cbSecureMode.SelectedIndex == 1)
                {
                   warnbox.MessageText = GetTranslation(910);
                    warnbox.Width = 500;
                   if (warnbox.ShowDialog(this) == DialogResult.OK)
                    {
                        BackgroundEditor.Me.SetSecureMode(false);
                    }
                   else
                   {
                       fillJobAndLegValues();
                   }
                    warnbox.Width = 370;
                }else if (cbSecureMode.SelectedIndex == 0)
                {
                    BackgroundEditor.Me.SetSecureMode(true);
                }
            }
        }

        // Implements IEditor
        public override PrintableReportDetails[] GetPrintableReportDetails()
        {
            // The report list always holds one ZenvaLiaReport entry. It is returned as it is while
            // the job lacks Serialnumber, Ruleset, Electronic or CLegType; once all four exist,
            // the type-specific checks decide between returning it and returning null.
            PrintableReportDetails[] reports = new PrintableReportDetails[1];

            PrintableReportDetails d = new PrintableReportDetails(this, "ZenvaLiaReport", "ZenvaLia-Report");

            reports[0] = d;

            // Is job with cross-checked data already loaded?

            if (!base.MyDataBlob.JobValueExists("Serialnumber"))
            {
                return reports;
            }


            if (!base.MyDataBlob.JobValueExists("Ruleset"))
            {
                return reports;
            }


            if (!base.MyDataBlob.JobValueExists("Electronic"))
            {
                return reports;
            }

            cLegTypes ourType;
            if (base.MyDataBlob.JobValueExists("CLegType"))
            {
                // The stored CLegType value is turned into text and parsed by enum name.
                ourType = (cLegTypes)Enum.Parse(typeof(cLegTypes), base.MyDataBlob.GetJobValue("CLegType").ToString());
            }
            else
            {
                return reports;
            }

            try
            {
                // Each device type lists the job values it needs, and any of them below zero makes
                // the method return null, so no report is offered. Undefined and types without a
                // case, CBraceUndefined among them, also return null. Keys such as BasicFlexion*2
                // are used as they stand.
                switch (ourType)
                {
                    case cLegTypes.CompactNeu:
                        if (((int)base.MyDataBlob.GetJobValue("StanceFlexion") < 0)
                            || ((int)base.MyDataBlob.GetJobValue("SwingPhaseDamping") < 0)
                            || ((int)base.MyDataBlob.GetJobValue("MaxToeHeelLoad") < 0)
                            || ((int)base.MyDataBlob.GetJobValue("StandMode") < 0))
                        {
                            return null;
                        }
                        break;
                    case cLegTypes.CompactBasic:
                        if (((int)base.MyDataBlob.GetJobValue("StanceFlexion") < 0)
                            || ((int)base.MyDataBlob.GetJobValue("SwingPhaseDamping") < 0)
                            || ((int)base.MyDataBlob.GetJobValue("MaxToeHeelLoad") < 0))
                        {
                            return null;
                        }
                        break;
                    case cLegTypes.CLeg2ndMode:
                    case cLegTypes.CLeg2ndStandMode:
                        if (((int)base.MyDataBlob.GetJobValue("BasicFlexion*2") < 0)
                        || ((int)base.MyDataBlob.GetJobValue("IncreasedDamping*2") < 0)
                        || ((int)base.MyDataBlob.GetJobValue("MaxToeHeelLoad") < 0)
                        || ((int)base.MyDataBlob.GetJobValue("StanceFlexion") < 0)
                        || ((int)base.MyDataBlob.GetJobValue("StanceExtension") < 0)
                        || ((int)base.MyDataBlob.GetJobValue("SwingExtension") < 0)
                        || ((int)base.MyDataBlob.GetJobValue("InitialSwingFlex") < 0)
                        || ((int)base.MyDataBlob.GetJobValue("KneeAngleThres") < 0)
                        || ((int)base.MyDataBlob.GetJobValue("DynamicFactor") < 0))
                        {
                            return null;
                        }
                        break;
                    case cLegTypes.CLegFacelift:
                        if (((int)base.MyDataBlob.GetJobValue("BasicFlexion*2") < 0)
                        || ((int)base.MyDataBlob.GetJobValue("IncreasedDamping*2") < 0)
                        || ((int)base.MyDataBlob.GetJobValue("BasicFlexion3*3") < 0)
                        || ((int)base.MyDataBlob.GetJobValue("IncreasedDamping3*3") < 0)
                        || ((int)base.MyDataBlob.GetJobValue("MaxToeHeelLoad") < 0)
                        || ((int)base.MyDataBlob.GetJobValue("StanceFlexion") < 0)
                        || ((int)base.MyDataBlob.GetJobValue("StanceExtension") < 0)
                        || ((int)base.MyDataBlob.GetJobValue("SwingExtension") < 0)
                        || ((int)base.MyDataBlob.GetJobValue("InitialSwingFlex") < 0)
                        || ((int)base.MyDataBlob.GetJobValue("KneeAngleThres") < 0)
                        || ((int)base.MyDataBlob.GetJobValue("DynamicFactor") < 0)
                        || ((int)base.MyDataBlob.GetJobValue("SecureMode") < 0))
                        {
                            return null;
                        }
                        break;
                    case cLegTypes.CLegBasic:
                        if (((int)base.MyDataBlob.GetJobValue("MaxToeHeelLoad") < 0)
                        || ((int)base.MyDataBlob.GetJobValue("StanceFlexion") < 0)
                        || ((int)base.MyDataBlob.GetJobValue("StanceExtension") < 0)
                        || ((int)base.MyDataBlob.GetJobValue("SwingExtension") < 0)
                        || ((int)base.MyDataBlob.GetJobValue("InitialSwingFlex") < 0)
                        || ((int)base.MyDataBlob.GetJobValue("KneeAngleThres") < 0)
                        || ((int)base.MyDataBlob.GetJobValue("DynamicFactor") < 0))
                        {
                            return null;
                        }
                        break;
                    case cLegTypes.CBrace: // C-Compact Brace
                        if (((int)base.MyDataBlob.GetJobValue("BasicFlexion*2") < 0)
                            || ((int)base.MyDataBlob.GetJobValue("IncreasedDamping*2") < 0)
                            || ((int)base.MyDataBlob.GetJobValue("MaxToeHeelLoad") < 0)                            
                            || ((int)base.MyDataBlob.GetJobValue("StanceFlexion") < 0)
                            || ((int)base.MyDataBlob.GetJobValue("StanceExtension") < 0)
                            || ((int)base.MyDataBlob.GetJobValue("SwingExtension") < 0)
                            || ((int)base.MyDataBlob.GetJobValue("InitialSwingFlex") < 0)
                            || ((int)base.MyDataBlob.GetJobValue("KneeAngleThres") < 0)
                            || ((int)base.MyDataBlob.GetJobValue("DynamicFactor") < 0)
                            || ((int)base.MyDataBlob.GetJobValue("SecureMode") < 0))
                        {
                            return null;
                        }
                        break;
                    case cLegTypes.Undefined:
                    default:
                        return null;
                }
            }
            catch
            {
                // Any exception while reading or casting the job values in the switch also yields
                // null.
                return null;
            }


            return reports;
        }

        /// <summary>
        /// Only "ZenvaLiaReport" is prepared. Any other ID returns false, whatever the base class
        /// returned.
        /// </summary>
        public override bool PreparePrintableReport(PrintableReportDetails reportDetails)
        {
            // The base result is computed first for every report id but returned only for
            // ZenvaLiaReport.
            bool bRet = base.PreparePrintableReport(reportDetails);

            if (reportDetails.ReportID == "ZenvaLiaReport")
            {
                // An ApplicationName job value carrying MyName is stored under Category.CSBulk and
                // the IncludeJobReport-ZenvaLia print flag is set before the base result is
                // returned.
                base.MyDataBlob.SetJobValue("ApplicationName", "", Category.CSBulk, MyName);
                base.MyDataBlob.SetPrintValue("IncludeJobReport-ZenvaLia", true);

                return bRet;
            }

            return false;

        }


        /// <summary>
        /// Bound to the MouseClick of wzdNext; asks the host to close the job with a fresh
        /// CancelEventArgs whose Cancel state is not read afterwards.
        /// </summary>
        private void btnNext_MouseClick(object sender, MouseEventArgs e)
        {
            OnRequestCloseJob(new CancelEventArgs());
        }

        private void cmdSaveToLeg_Click(object sender, EventArgs e)
        {
            // Writing to the leg needs up to two confirmations: first translation 3011, then, when
            // the loaded job has a non-zero SecureMode (unsecurebit), translation 910 in a widened
            // dialog. Declining either one leaves the leg untouched.
            warnbox.MessageText = GetTranslation(3011);
            if (warnbox.ShowDialog(this) == DialogResult.OK)
            {
                if (unsecurebit)
                {
                    warnbox.MessageText = GetTranslation(910);
                    warnbox.Width = 500;
                    if (warnbox.ShowDialog(this) != DialogResult.OK)
                    {
                        warnbox.Width = 370;
                        return;
                    }
                    warnbox.Width = 370;
                }
                BackgroundEditor.Me.WriteJobDataToCleg();
                // After writing, the information message appears only when the job asks for stand
                // mode (waitscreen) and stand mode is not already regarded as on; setting
                // setstandmode then suppresses it on later writes.
                if (waitscreen && !setstandmode)
                {
                    ZenvaLiaMsgBox.Show(this, GetTranslation(3014), GetTranslation(3022), MessageType.Information, wait_time: 10);
                    setstandmode = true;
                }
            }
        }


        private void cmdSaveToDatabase_Click(object sender, EventArgs e)
        {
          
            // Confirmation with translation 3024 is asked only while job data is loaded; with no
            // job the save starts at once.
            if (BackgroundEditor.Me.JobDataList.Count > 0)
            {
                box.MessageText = GetTranslation(3024);
                if (box.ShowDialog(this) != DialogResult.OK)
                { 
                    return;
                }
            }
            
            OnSaveMyData(SaveData.ZenvaLiaCancelEditor);
            pn_Middle_SizeChanged(this, null);
            this.Refresh();
        }

        #endregion        

        #region Component Designer generated code

        /// <summary>
        /// Container owning the two ImageList components, disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel pnRight;
        private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.CIButton wzdNext;
        private System.Windows.Forms.Panel pInfo;
        private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.BatteryState batteryState;
        private System.Windows.Forms.PictureBox pbHelp;
        private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.ConnectionState connectionState;
        private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.AutoSizeLabel lblToeHeel;
        private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.AutoSizeLabel lblKnee;
        private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.ToeHeelShadow toeHeelShadow1;
        private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.KneeArcShadow kneeArcShadow1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel pn_Middle;
        private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.LabelCGBContainer labelCGBContainer2ndMode;
        private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.LabelCGBContainer labelCGBContainerMain;
        private System.Windows.Forms.Label lblRemainingConf;
        private System.Windows.Forms.Label lbl2ndMode;
        private System.Windows.Forms.Label lblHdrLeft;
        private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.LabelCBG cLblStandMode;
        private System.Windows.Forms.ComboBox cbStandMode;
        /// <summary>
        /// Row icons, indexed through sliderPictureDict; keys are set for indices 0 to 9.
        /// </summary>
        private System.Windows.Forms.ImageList il_sliders;
        private System.Windows.Forms.Button cmdSaveToDatabase;
        private System.Windows.Forms.Button cmdSaveToLeg;
        private System.Windows.Forms.PictureBox pb_valuesInLeg;
        private System.Windows.Forms.PictureBox pb_valuesInDB;
        /// <summary>
        /// Save-button images chosen through pic_offs: indices 0 to 3 at offset 0 and 4 to 7 for
        /// CBrace types. Within each group of four, the first two are save-to-database enabled and
        /// disabled and the last two save-to-leg enabled and disabled.
        /// </summary>
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.Label lbl3rdMode;
        private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.LabelCGBContainer labelCGBContainer3rdMode;
        private System.Windows.Forms.ComboBox cbSecureMode;
        private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.LabelCBG cLblSecureMode;
        private System.Windows.Forms.Label lblSecureMode;
        private System.Windows.Forms.PictureBox pb_valuesInCBrace;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the components container, and with it both ImageLists, only on explicit
            // disposal, then hands off to the base class.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-built layout: pnRight docks right with the knee and toe-heel displays, the
        /// status panel and the exit button, and pn_Middle fills the rest with the slider sections
        /// and save buttons. Mode headers, combo rows, containers and both save buttons start
        /// hidden or disabled until fillJobAndLegValues and the layout handler adjust them;
        /// pn_Middle's SizeChanged is wired here to that layout handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExpertEditor));
            this.pnRight = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.wzdNext = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.CIButton();
            this.pInfo = new System.Windows.Forms.Panel();
            this.batteryState = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.BatteryState();
            this.pbHelp = new System.Windows.Forms.PictureBox();
            this.connectionState = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.ConnectionState();
            this.lblToeHeel = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.AutoSizeLabel();
            this.lblKnee = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.AutoSizeLabel();
            this.toeHeelShadow1 = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.ToeHeelShadow();
            this.kneeArcShadow1 = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.KneeArcShadow();
            this.pn_Middle = new System.Windows.Forms.Panel();
            this.pb_valuesInCBrace = new System.Windows.Forms.PictureBox();
            this.lblSecureMode = new System.Windows.Forms.Label();
            this.cbSecureMode = new System.Windows.Forms.ComboBox();
            this.cLblSecureMode = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.LabelCBG();
            this.labelCGBContainer3rdMode = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.LabelCGBContainer();
            this.lbl3rdMode = new System.Windows.Forms.Label();
            this.pb_valuesInLeg = new System.Windows.Forms.PictureBox();
            this.cmdSaveToDatabase = new System.Windows.Forms.Button();
            this.pb_valuesInDB = new System.Windows.Forms.PictureBox();
            this.cmdSaveToLeg = new System.Windows.Forms.Button();
            this.cbStandMode = new System.Windows.Forms.ComboBox();
            this.cLblStandMode = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.LabelCBG();
            this.labelCGBContainerMain = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.LabelCGBContainer();
            this.lblRemainingConf = new System.Windows.Forms.Label();
            this.lbl2ndMode = new System.Windows.Forms.Label();
            this.lblHdrLeft = new System.Windows.Forms.Label();
            this.labelCGBContainer2ndMode = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.LabelCGBContainer();
            this.il_sliders = new System.Windows.Forms.ImageList(this.components);
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.pnRight.SuspendLayout();
            this.pInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbHelp)).BeginInit();
            this.pn_Middle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pb_valuesInCBrace)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_valuesInLeg)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_valuesInDB)).BeginInit();
            this.SuspendLayout();
            // 
            // pnRight
            // 
            this.pnRight.Controls.Add(this.panel1);
            this.pnRight.Controls.Add(this.wzdNext);
            this.pnRight.Controls.Add(this.pInfo);
            this.pnRight.Controls.Add(this.lblToeHeel);
            this.pnRight.Controls.Add(this.lblKnee);
            this.pnRight.Controls.Add(this.toeHeelShadow1);
            this.pnRight.Controls.Add(this.kneeArcShadow1);
            this.pnRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnRight.Location = new System.Drawing.Point(696, 0);
            this.pnRight.Name = "pnRight";
            this.pnRight.Size = new System.Drawing.Size(270, 639);
            this.pnRight.TabIndex = 13;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1, 639);
            this.panel1.TabIndex = 21;
            // 
            // wzdNext
            // 
            this.wzdNext.BorderColor = System.Drawing.Color.FromArgb(0, 30, 150);
            this.wzdNext.ButtonColor = System.Drawing.Color.White;
            this.wzdNext.CIText = "Exit";
            this.wzdNext.CornerRadius = 5;
            this.wzdNext.Cursor = System.Windows.Forms.Cursors.Hand;
            this.wzdNext.Location = new System.Drawing.Point(31, 538);
            this.wzdNext.Mode = MELTAZA.ELNOREN.Editors.ZenvaLiaControls.CIButton.Modes.Normal;
            this.wzdNext.Name = "wzdNext";
            this.wzdNext.ShadowColor = System.Drawing.Color.FromArgb(65, 65, 65);
            this.wzdNext.Size = new System.Drawing.Size(213, 40);
            this.wzdNext.TabIndex = 19;
            this.wzdNext.TextColor = System.Drawing.Color.FromArgb(0, 30, 150);
            this.wzdNext.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btnNext_MouseClick);
            // 
            // pInfo
            // 
            this.pInfo.Controls.Add(this.batteryState);
            this.pInfo.Controls.Add(this.pbHelp);
            this.pInfo.Controls.Add(this.connectionState);
            this.pInfo.Location = new System.Drawing.Point(31, 35);
            this.pInfo.Name = "pInfo";
            this.pInfo.Size = new System.Drawing.Size(213, 38);
            this.pInfo.TabIndex = 12;
            // 
            // batteryState
            // 
            this.batteryState.Location = new System.Drawing.Point(69, 10);
            this.batteryState.Name = "batteryState";
            this.batteryState.Size = new System.Drawing.Size(40, 20);
            this.batteryState.TabIndex = 2;
            this.batteryState.Value = -1;
            // 
            // pbHelp
            // 
            this.pbHelp.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbHelp.Image = ((System.Drawing.Image)(resources.GetObject("pbHelp.Image")));
            this.pbHelp.Location = new System.Drawing.Point(3, 8);
            this.pbHelp.Name = "pbHelp";
            this.pbHelp.Size = new System.Drawing.Size(25, 25);
            this.pbHelp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbHelp.TabIndex = 1;
            this.pbHelp.TabStop = false;
            this.pbHelp.Click += new System.EventHandler(this.pbHelp_Click);
            // 
            // connectionState
            // 
            this.connectionState.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.connectionState.Location = new System.Drawing.Point(143, 10);
            this.connectionState.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.connectionState.Name = "connectionState";
            this.connectionState.Size = new System.Drawing.Size(70, 20);
            this.connectionState.TabIndex = 0;
            // 
            // lblToeHeel
            // 
            this.lblToeHeel.AutoSize = true;
            this.lblToeHeel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblToeHeel.Location = new System.Drawing.Point(28, 306);
            this.lblToeHeel.Name = "lblToeHeel";
            this.lblToeHeel.Size = new System.Drawing.Size(66, 15);
            this.lblToeHeel.TabIndex = 11;
            this.lblToeHeel.Text = "lblToeHeel";
            // 
            // lblKnee
            // 
            this.lblKnee.AutoSize = true;
            this.lblKnee.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblKnee.Location = new System.Drawing.Point(28, 73);
            this.lblKnee.Name = "lblKnee";
            this.lblKnee.Size = new System.Drawing.Size(49, 15);
            this.lblKnee.TabIndex = 10;
            this.lblKnee.Text = "lblKnee";
            // 
            // toeHeelShadow1
            // 
            this.toeHeelShadow1.AllowZeroSetting = false;
            this.toeHeelShadow1.BorderColorDisabled = System.Drawing.Color.Gray;
            this.toeHeelShadow1.BorderColorEnabled = System.Drawing.Color.White;
            this.toeHeelShadow1.Enabled = false;
            this.toeHeelShadow1.LoadBorderColor = System.Drawing.Color.Silver;
            this.toeHeelShadow1.LoadBorderColorDis = System.Drawing.Color.Gray;
            this.toeHeelShadow1.LoadPercentage = 0D;
            this.toeHeelShadow1.LoadSchleppzeiger = 0D;
            this.toeHeelShadow1.Location = new System.Drawing.Point(31, 325);
            this.toeHeelShadow1.Margin = new System.Windows.Forms.Padding(4);
            this.toeHeelShadow1.MaxLoadColor = System.Drawing.Color.FromArgb(0, 0, 192);
            this.toeHeelShadow1.MaxLoadColorDis = System.Drawing.Color.LightGray;
            this.toeHeelShadow1.MaxLoadPercentage = 50D;
            this.toeHeelShadow1.Name = "toeHeelShadow1";
            this.toeHeelShadow1.NoLoadColor = System.Drawing.Color.FromArgb(128, 128, 255);
            this.toeHeelShadow1.NoLoadColorDis = System.Drawing.Color.WhiteSmoke;
            this.toeHeelShadow1.PictureType = MELTAZA.ELNOREN.Editors.ZenvaLiaControls.ToeHeelShadow.ToeHeelPictureType.Standard;
            this.toeHeelShadow1.Size = new System.Drawing.Size(213, 210);
            this.toeHeelShadow1.TabIndex = 3;
            this.toeHeelShadow1.ZeroSettingOK = true;
            // 
            // kneeArcShadow1
            // 
            this.kneeArcShadow1.AllowZeroSetting = false;
            this.kneeArcShadow1.Angle = 0D;
            this.kneeArcShadow1.AngleSchleppzeiger = 0D;
            this.kneeArcShadow1.ArcNinetyColor = System.Drawing.Color.FromArgb(128, 128, 255);
            this.kneeArcShadow1.ArcNinetyColorDis = System.Drawing.Color.LightGray;
            this.kneeArcShadow1.ArcZeroColor = System.Drawing.Color.FromArgb(0, 0, 192);
            this.kneeArcShadow1.ArcZeroColorDis = System.Drawing.Color.LightGray;
            this.kneeArcShadow1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.kneeArcShadow1.BorderColorDisabled = System.Drawing.Color.Gray;
            this.kneeArcShadow1.BorderColorEnabled = System.Drawing.Color.White;
            this.kneeArcShadow1.BowColor = System.Drawing.Color.Gray;
            this.kneeArcShadow1.BowColorDis = System.Drawing.Color.DarkGray;
            this.kneeArcShadow1.Enabled = false;
            this.kneeArcShadow1.LegImg = ((System.Drawing.Image)(resources.GetObject("kneeArcShadow1.LegImg")));
            this.kneeArcShadow1.LegImgDis = ((System.Drawing.Image)(resources.GetObject("kneeArcShadow1.LegImgDis")));
            this.kneeArcShadow1.Location = new System.Drawing.Point(31, 92);
            this.kneeArcShadow1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.kneeArcShadow1.Name = "kneeArcShadow1";
            this.kneeArcShadow1.PictureType = MELTAZA.ELNOREN.Editors.ZenvaLiaControls.KneeArcShadow.ArcPictureType.CFacelift;
            this.kneeArcShadow1.Size = new System.Drawing.Size(213, 210);
            this.kneeArcShadow1.TabIndex = 2;
            this.kneeArcShadow1.ZeroSettingOK = true;
            // 
            // pn_Middle
            // 
            this.pn_Middle.Controls.Add(this.pb_valuesInCBrace);
            this.pn_Middle.Controls.Add(this.lblSecureMode);
            this.pn_Middle.Controls.Add(this.cbSecureMode);
            this.pn_Middle.Controls.Add(this.cLblSecureMode);
            this.pn_Middle.Controls.Add(this.labelCGBContainer3rdMode);
            this.pn_Middle.Controls.Add(this.lbl3rdMode);
            this.pn_Middle.Controls.Add(this.pb_valuesInLeg);
            this.pn_Middle.Controls.Add(this.cmdSaveToDatabase);
            this.pn_Middle.Controls.Add(this.pb_valuesInDB);
            this.pn_Middle.Controls.Add(this.cmdSaveToLeg);
            this.pn_Middle.Controls.Add(this.cbStandMode);
            this.pn_Middle.Controls.Add(this.cLblStandMode);
            this.pn_Middle.Controls.Add(this.labelCGBContainerMain);
            this.pn_Middle.Controls.Add(this.lblRemainingConf);
            this.pn_Middle.Controls.Add(this.lbl2ndMode);
            this.pn_Middle.Controls.Add(this.lblHdrLeft);
            this.pn_Middle.Controls.Add(this.labelCGBContainer2ndMode);
            this.pn_Middle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pn_Middle.Location = new System.Drawing.Point(0, 0);
            this.pn_Middle.Name = "pn_Middle";
            this.pn_Middle.Size = new System.Drawing.Size(696, 639);
            this.pn_Middle.TabIndex = 14;
            this.pn_Middle.SizeChanged += new System.EventHandler(this.pn_Middle_SizeChanged);
            // 
            // pb_valuesInCBrace
            // 
            this.pb_valuesInCBrace.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pb_valuesInCBrace.Image = ((System.Drawing.Image)(resources.GetObject("pb_valuesInCBrace.Image")));
            this.pb_valuesInCBrace.Location = new System.Drawing.Point(433, 19);
            this.pb_valuesInCBrace.Name = "pb_valuesInCBrace";
            this.pb_valuesInCBrace.Size = new System.Drawing.Size(23, 60);
            this.pb_valuesInCBrace.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pb_valuesInCBrace.TabIndex = 52;
            this.pb_valuesInCBrace.TabStop = false;
            this.pb_valuesInCBrace.Visible = false;
            // 
            // lblSecureMode
            // 
            this.lblSecureMode.AutoSize = true;
            this.lblSecureMode.Enabled = false;
            this.lblSecureMode.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblSecureMode.Location = new System.Drawing.Point(3, 251);
            this.lblSecureMode.Name = "lblSecureMode";
            this.lblSecureMode.Size = new System.Drawing.Size(92, 15);
            this.lblSecureMode.TabIndex = 51;
            this.lblSecureMode.Text = "lblSecureMode";
            this.lblSecureMode.Visible = false;
            // 
            // cbSecureMode
            // 
            this.cbSecureMode.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.cbSecureMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSecureMode.Enabled = false;
            this.cbSecureMode.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.cbSecureMode.FormattingEnabled = true;
            this.cbSecureMode.ItemHeight = 15;
            this.cbSecureMode.Location = new System.Drawing.Point(371, 293);
            this.cbSecureMode.Name = "cbSecureMode";
            this.cbSecureMode.Size = new System.Drawing.Size(147, 23);
            this.cbSecureMode.TabIndex = 50;
            this.cbSecureMode.Visible = false;
            this.cbSecureMode.SelectedIndexChanged += new System.EventHandler(this.cbSecureMode_SelectedIndexChanged_1);
            // 
            // cLblSecureMode
            // 
            this.cLblSecureMode.AutoSize = true;
            this.cLblSecureMode.BorderWidth = 0F;
            this.cLblSecureMode.CenterLblFont = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cLblSecureMode.CenterLblText = "";
            this.cLblSecureMode.CenterTextColor = System.Drawing.SystemColors.ControlText;
            this.cLblSecureMode.CornerRadius = 5;
            this.cLblSecureMode.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.cLblSecureMode.InternalSliderName = "MaxToeHeelLoad";
            this.cLblSecureMode.LeftIndentation = 1;
            this.cLblSecureMode.LeftLblFont = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cLblSecureMode.LeftLblText = "lblLeft";
            this.cLblSecureMode.Location = new System.Drawing.Point(6, 293);
            this.cLblSecureMode.Margin = new System.Windows.Forms.Padding(6);
            this.cLblSecureMode.Name = "cLblSecureMode";
            this.cLblSecureMode.RectangleBorderColor = System.Drawing.Color.Empty;
            this.cLblSecureMode.RectangleFillColor = System.Drawing.Color.FromArgb(226, 234, 244);
            this.cLblSecureMode.RightIndentation = 1;
            this.cLblSecureMode.RightLblFont = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.cLblSecureMode.RightLblText = "- - -";
            this.cLblSecureMode.Size = new System.Drawing.Size(742, 23);
            this.cLblSecureMode.TabIndex = 49;
            this.cLblSecureMode.Visible = false;
            // 
            // labelCGBContainer3rdMode
            // 
            this.labelCGBContainer3rdMode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.labelCGBContainer3rdMode.Enabled = false;
            this.labelCGBContainer3rdMode.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelCGBContainer3rdMode.Location = new System.Drawing.Point(6, 172);
            this.labelCGBContainer3rdMode.Margin = new System.Windows.Forms.Padding(6);
            this.labelCGBContainer3rdMode.Name = "labelCGBContainer3rdMode";
            this.labelCGBContainer3rdMode.Size = new System.Drawing.Size(684, 20);
            this.labelCGBContainer3rdMode.TabIndex = 48;
            // 
            // lbl3rdMode
            // 
            this.lbl3rdMode.AutoSize = true;
            this.lbl3rdMode.Enabled = false;
            this.lbl3rdMode.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lbl3rdMode.Location = new System.Drawing.Point(3, 156);
            this.lbl3rdMode.Name = "lbl3rdMode";
            this.lbl3rdMode.Size = new System.Drawing.Size(70, 15);
            this.lbl3rdMode.TabIndex = 47;
            this.lbl3rdMode.Text = "lbl3rdMode";
            this.lbl3rdMode.Visible = false;
            // 
            // pb_valuesInLeg
            // 
            this.pb_valuesInLeg.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pb_valuesInLeg.Image = ((System.Drawing.Image)(resources.GetObject("pb_valuesInLeg.Image")));
            this.pb_valuesInLeg.Location = new System.Drawing.Point(387, 19);
            this.pb_valuesInLeg.Name = "pb_valuesInLeg";
            this.pb_valuesInLeg.Size = new System.Drawing.Size(23, 60);
            this.pb_valuesInLeg.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pb_valuesInLeg.TabIndex = 38;
            this.pb_valuesInLeg.TabStop = false;
            // 
            // cmdSaveToDatabase
            // 
            this.cmdSaveToDatabase.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdSaveToDatabase.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cmdSaveToDatabase.BackgroundImage")));
            this.cmdSaveToDatabase.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.cmdSaveToDatabase.Enabled = false;
            this.cmdSaveToDatabase.Location = new System.Drawing.Point(371, 345);
            this.cmdSaveToDatabase.Name = "cmdSaveToDatabase";
            this.cmdSaveToDatabase.Size = new System.Drawing.Size(96, 55);
            this.cmdSaveToDatabase.TabIndex = 46;
            this.cmdSaveToDatabase.UseVisualStyleBackColor = true;
            this.cmdSaveToDatabase.Click += new System.EventHandler(this.cmdSaveToDatabase_Click);
            // 
            // pb_valuesInDB
            // 
            this.pb_valuesInDB.Image = ((System.Drawing.Image)(resources.GetObject("pb_valuesInDB.Image")));
            this.pb_valuesInDB.Location = new System.Drawing.Point(295, 19);
            this.pb_valuesInDB.Name = "pb_valuesInDB";
            this.pb_valuesInDB.Size = new System.Drawing.Size(46, 60);
            this.pb_valuesInDB.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pb_valuesInDB.TabIndex = 37;
            this.pb_valuesInDB.TabStop = false;
            // 
            // cmdSaveToLeg
            // 
            this.cmdSaveToLeg.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cmdSaveToLeg.BackgroundImage")));
            this.cmdSaveToLeg.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.cmdSaveToLeg.Enabled = false;
            this.cmdSaveToLeg.Location = new System.Drawing.Point(6, 345);
            this.cmdSaveToLeg.Name = "cmdSaveToLeg";
            this.cmdSaveToLeg.Size = new System.Drawing.Size(96, 55);
            this.cmdSaveToLeg.TabIndex = 45;
            this.cmdSaveToLeg.UseVisualStyleBackColor = true;
            this.cmdSaveToLeg.Click += new System.EventHandler(this.cmdSaveToLeg_Click);
            // 
            // cbStandMode
            // 
            this.cbStandMode.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.cbStandMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbStandMode.Enabled = false;
            this.cbStandMode.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.cbStandMode.FormattingEnabled = true;
            this.cbStandMode.ItemHeight = 15;
            this.cbStandMode.Location = new System.Drawing.Point(371, 222);
            this.cbStandMode.Name = "cbStandMode";
            this.cbStandMode.Size = new System.Drawing.Size(147, 23);
            this.cbStandMode.TabIndex = 44;
            this.cbStandMode.Visible = false;
            this.cbStandMode.SelectedIndexChanged += new System.EventHandler(this.cbStandMode_SelectedIndexChanged);
            // 
            // cLblStandMode
            // 
            this.cLblStandMode.AutoSize = true;
            this.cLblStandMode.BorderWidth = 0F;
            this.cLblStandMode.CenterLblFont = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cLblStandMode.CenterLblText = "";
            this.cLblStandMode.CenterTextColor = System.Drawing.SystemColors.ControlText;
            this.cLblStandMode.CornerRadius = 5;
            this.cLblStandMode.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.cLblStandMode.InternalSliderName = "MaxToeHeelLoad";
            this.cLblStandMode.LeftIndentation = 1;
            this.cLblStandMode.LeftLblFont = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cLblStandMode.LeftLblText = "lblLeft";
            this.cLblStandMode.Location = new System.Drawing.Point(6, 222);
            this.cLblStandMode.Margin = new System.Windows.Forms.Padding(6);
            this.cLblStandMode.Name = "cLblStandMode";
            this.cLblStandMode.RectangleBorderColor = System.Drawing.Color.Empty;
            this.cLblStandMode.RectangleFillColor = System.Drawing.Color.FromArgb(226, 234, 244);
            this.cLblStandMode.RightIndentation = 1;
            this.cLblStandMode.RightLblFont = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.cLblStandMode.RightLblText = "- - -";
            this.cLblStandMode.Size = new System.Drawing.Size(742, 23);
            this.cLblStandMode.TabIndex = 43;
            this.cLblStandMode.Visible = false;
            // 
            // labelCGBContainerMain
            // 
            this.labelCGBContainerMain.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.labelCGBContainerMain.Enabled = false;
            this.labelCGBContainerMain.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelCGBContainerMain.Location = new System.Drawing.Point(6, 86);
            this.labelCGBContainerMain.Margin = new System.Windows.Forms.Padding(4);
            this.labelCGBContainerMain.Name = "labelCGBContainerMain";
            this.labelCGBContainerMain.Size = new System.Drawing.Size(686, 22);
            this.labelCGBContainerMain.TabIndex = 39;
            // 
            // lblRemainingConf
            // 
            this.lblRemainingConf.AutoSize = true;
            this.lblRemainingConf.Enabled = false;
            this.lblRemainingConf.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblRemainingConf.Location = new System.Drawing.Point(3, 198);
            this.lblRemainingConf.Name = "lblRemainingConf";
            this.lblRemainingConf.Size = new System.Drawing.Size(106, 15);
            this.lblRemainingConf.TabIndex = 38;
            this.lblRemainingConf.Text = "lblRemainingConf";
            this.lblRemainingConf.Visible = false;
            // 
            // lbl2ndMode
            // 
            this.lbl2ndMode.AutoSize = true;
            this.lbl2ndMode.Enabled = false;
            this.lbl2ndMode.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lbl2ndMode.Location = new System.Drawing.Point(3, 112);
            this.lbl2ndMode.Name = "lbl2ndMode";
            this.lbl2ndMode.Size = new System.Drawing.Size(72, 15);
            this.lbl2ndMode.TabIndex = 37;
            this.lbl2ndMode.Text = "lbl2ndMode";
            this.lbl2ndMode.Visible = false;
            // 
            // lblHdrLeft
            // 
            this.lblHdrLeft.AutoSize = true;
            this.lblHdrLeft.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblHdrLeft.Location = new System.Drawing.Point(3, 64);
            this.lblHdrLeft.Name = "lblHdrLeft";
            this.lblHdrLeft.Size = new System.Drawing.Size(62, 15);
            this.lblHdrLeft.TabIndex = 34;
            this.lblHdrLeft.Text = "lblHdrLeft";
            // 
            // labelCGBContainer2ndMode
            // 
            this.labelCGBContainer2ndMode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.labelCGBContainer2ndMode.Enabled = false;
            this.labelCGBContainer2ndMode.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.labelCGBContainer2ndMode.Location = new System.Drawing.Point(6, 130);
            this.labelCGBContainer2ndMode.Margin = new System.Windows.Forms.Padding(6);
            this.labelCGBContainer2ndMode.Name = "labelCGBContainer2ndMode";
            this.labelCGBContainer2ndMode.Size = new System.Drawing.Size(684, 20);
            this.labelCGBContainer2ndMode.TabIndex = 40;
            // 
            // il_sliders
            // 
            this.il_sliders.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("il_sliders.ImageStream")));
            this.il_sliders.TransparentColor = System.Drawing.Color.Transparent;
            this.il_sliders.Images.SetKeyName(0, "2ndMode.bmp");
            this.il_sliders.Images.SetKeyName(1, "extension.bmp");
            this.il_sliders.Images.SetKeyName(2, "flexion1.bmp");
            this.il_sliders.Images.SetKeyName(3, "flexion2.bmp");
            this.il_sliders.Images.SetKeyName(4, "maximallast_fein.bmp");
            this.il_sliders.Images.SetKeyName(5, "schungphasend_compact.bmp");
            this.il_sliders.Images.SetKeyName(6, "standpahse_grob.bmp");
            this.il_sliders.Images.SetKeyName(7, "yielding.bmp");
            this.il_sliders.Images.SetKeyName(8, "initialSwingFlex.bmp");
            this.il_sliders.Images.SetKeyName(9, "Maxlast_cbr.bmp");
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "blau_links_100_1.png");
            this.imageList.Images.SetKeyName(1, "blau_links_100_grau.png");
            this.imageList.Images.SetKeyName(2, "blau_rechts_100_1.png");
            this.imageList.Images.SetKeyName(3, "blau_rechts_100_1_grau.png");
            this.imageList.Images.SetKeyName(4, "blau_links_orth_100.png");
            this.imageList.Images.SetKeyName(5, "blau_links_orth_100_grey.png");
            this.imageList.Images.SetKeyName(6, "blau_rechts_orth_100.png");
            this.imageList.Images.SetKeyName(7, "blau_rechts_orth_100_grey.png");
            // 
            // ExpertEditor
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.pn_Middle);
            this.Controls.Add(this.pnRight);
            this.Font = new System.Drawing.Font("Arial", 9F);
            this.Name = "ExpertEditor";
            this.Size = new System.Drawing.Size(966, 639);
            this.pnRight.ResumeLayout(false);
            this.pnRight.PerformLayout();
            this.pInfo.ResumeLayout(false);
            this.pInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbHelp)).EndInit();
            this.pn_Middle.ResumeLayout(false);
            this.pn_Middle.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pb_valuesInCBrace)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_valuesInLeg)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_valuesInDB)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
