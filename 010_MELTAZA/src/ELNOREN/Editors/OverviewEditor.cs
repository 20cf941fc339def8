/*
 * Shows the parameter values stored in the current job next to those read from the connected
 * device, and lets the user write the job values to the device or save the device values to the
 * database. BecomeActive subscribes to BackgroundEditor.Me events, picks the picture variant and
 * image offset from the device type, fills the value containers through fillJobAndLegValues and
 * lays them out with pnMiddle_SizeChanged. BecomeInactive removes those subscriptions. While
 * filling, the code sorts each slider into one of four containers and sets the warnbit and waitbox
 * flags. btnSaveToLeg_Click later reads those flags to decide whether to ask a second question and
 * whether to show a follow-up message. Live events update the gauges and single container lines
 * without rebuilding the lists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using MELTAZA.ELNOREN.Editors.ZenvaLiaControls;
using MELTAZA.ELNOREN.Forms;
using MELTAZA.ELNOREN.Communication;

namespace MELTAZA.ELNOREN.Editors
{
    /// <summary>
    /// This Class is used to show an overview about the actual values in the KneePro leg and shows the actual
    /// values stored in the job, between you can't edit values
    /// </summary>

    [LoadableEditorAttribute(true)]
    public partial class OverviewEditor : BaseEditor
    {
        /// <summary>
        /// Set while filling the SecureMode line. It starts from the leg value (1 gives true, 0
        /// gives false) and is flipped when the job value is nonzero. Example: leg 0 and job 1 give
        /// false, then true; leg 1 and job 1 give true, then false; job 0 always ends false. When
        /// true, btnSaveToLeg_Click asks for a second confirmation before writing.
        /// </summary>
        private bool warnbit;
        /// <summary>
        /// Follows the same rule as warnbit but for the StandMode line. When true,
        /// btnSaveToLeg_Click shows a message after the job is written and then clears the flag.
        /// </summary>
        private bool waitbox;
        /// <summary>
        /// Offset into imageList: 0 for most device types and 4 for CBrace types, so the button
        /// images come from indices 0–3 or 4–7. Example: with offset 4, an enabled save-to-leg
        /// button uses index 2 + 4 = 6.
        /// </summary>
        private int pic_offs;

        /// <summary>
        /// Yes/no dialog reused for the overwrite question before saving to the database;
        /// BecomeInactive hides it.
        /// </summary>
        private FrmSafetyCritical box = new FrmSafetyCritical(SafetyCriticalDialogType.YesNo);
        /// <summary>
        /// Dialog reused for both questions in btnSaveToLeg_Click; it is widened to 500 for the
        /// second message and set back to 370 on either answer.
        /// </summary>
        private FrmSafetyCritical warnbox = new FrmSafetyCritical(SafetyCriticalDialogType.YesNoSave);

        public OverviewEditor()
        {
            InitializeComponent();
        }

        public override string MyDisplayName
        {
            get { return base.GetTranslation(600); }
        }

        public override string MyName
        {
            get { return "Overview Editor"; }
        }

        protected override string TextDBFilename
        {
            get
            {
                // CBrace and CBraceUndefined devices read their texts from a separate file; every
                // other type, including ERROR, uses the default file.
                if (BackgroundEditor.Me.CLegType == cLegTypes.CBrace || BackgroundEditor.Me.CLegType == cLegTypes.CBraceUndefined)
                    return "CBraceText.dat";
                return "ZenvaLiaText.dat";
               
            }
        }

        protected override bool TextDBXML
        {
            get
            {
                // to make sure that in every country there is a translation for all
                // display controls we NEED to use XML
                // otherwise many languages will be defective and provide the text in English
                return true;
            }
        }

        protected override void TranslateUI()
        {
            base.TranslateUI();
            // Rebuilds the containers first so their line names are translated again; the header
            // texts are assigned afterwards.
            fillJobAndLegValues();

            lblHdrLeft.Text = base.GetTranslation(601); // "Requested parameters"
            lbl2ndMode.Text = base.GetTranslation(610); // "Second Mode"
            lbl3rdMode.Text = GetTranslation(617); // "Third Mode"


            // Runs after fillJobAndLegValues, so it replaces text 900, which that method sets when
            // a SecureMode line exists, until the next refill.
            lblRemainingConf.Text = base.GetTranslation(613);  // "Other conf."

            lblKnee.Text = base.GetTranslation(119);  // "Controlled sector of movement"
            lblToeHeel.Text = base.GetTranslation(120); // "Adjustable load in forefoot area"

            wzdNext.CIText = base.GetTranslation(622); // "Configure Soft Leg"

            // Both dialogs share the same header text.
            warnbox.CustomHeaderText = GetTranslation(3014);
            box.CustomHeaderText = GetTranslation(3014);
        }

        /// <summary>
        /// Is called when this editor becomes activated and events can be connected
        /// </summary>
        public override void BecomeActive()
        {
            // connect to events
            BackgroundEditor.Me.ConnectionChanged += new BackgroundEditor.ConnectionChangedDelegate(Me_ConnectionChanged);
            // Each handler added here is removed in BecomeInactive using an equal delegate;
            // calling BecomeActive twice without BecomeInactive in between registers every handler
            // twice.
            BackgroundEditor.Me.KneeAngleChanged += new BackgroundEditor.KneeAngleChangedDelegate(Me_KneeAngleChanged);
            BackgroundEditor.Me.ToeHeelLoadChanged += new BackgroundEditor.ToeHeelLoadChangedDelegate(Me_ToeHeelLoadChanged);
            BackgroundEditor.Me.SliderChanged += new BackgroundEditor.SliderChangedDelegate(Me_SliderChanged);
            BackgroundEditor.Me.ReloadJobValues += new BackgroundEditor.ReloadJobValuesDelegate(Me_ReloadJobValues);

            // Defaults for the non-CBrace types; the CBrace branch below replaces the offset, the
            // visible value icon and the toe/heel picture.
            pic_offs = 0;
            pb_valuesInLeg.Visible = true;
            pb_valuesInCBrace.Visible = false;
            toeHeelShadow1.PictureType = ShadowBasePanel.CPictureType.CLegFacelift;
            // ERROR is drawn as the compact type, and the second-mode, stand-mode and basic
            // variants as basic. CBrace types switch all three pictures and the image offset; any
            // other type keeps the facelift pictures.
            if (BackgroundEditor.Me.CLegType == cLegTypes.ERROR || BackgroundEditor.Me.CLegType == cLegTypes.CompactNeu)
	        {
                cLegPictureBox1.PictureType = CLegPictureBox.CPictureType.CLegCompact;
                kneeArcShadow1.PictureType = ShadowBasePanel.CPictureType.CLegCompact;

	        }
            else if (BackgroundEditor.Me.CLegType == cLegTypes.CLeg2ndMode || BackgroundEditor.Me.CLegType == cLegTypes.CLeg2ndStandMode || BackgroundEditor.Me.CLegType == cLegTypes.CLegBasic)
	        {
                cLegPictureBox1.PictureType = CLegPictureBox.CPictureType.CLegBasic;
                kneeArcShadow1.PictureType = ShadowBasePanel.CPictureType.CLegBasic;
	        }
            else if (BackgroundEditor.Me.CLegType == cLegTypes.CBrace || BackgroundEditor.Me.CLegType == cLegTypes.CBraceUndefined)
            {
                cLegPictureBox1.PictureType = CLegPictureBox.CPictureType.CBrace;
                kneeArcShadow1.PictureType = ShadowBasePanel.CPictureType.CBrace;
                toeHeelShadow1.PictureType = ShadowBasePanel.CPictureType.CBrace;
                pb_valuesInLeg.Visible = false;
                pb_valuesInCBrace.Visible = true;
                pic_offs = 4;
            }
	        else
            {
                cLegPictureBox1.PictureType = CLegPictureBox.CPictureType.CLegFacelift;
                kneeArcShadow1.PictureType = ShadowBasePanel.CPictureType.CLegFacelift;
            }

            
            
            // The gauges start from the values cached in BackgroundEditor.Me; the event handlers
            // keep them current afterwards.
            batteryState.Value = BackgroundEditor.Me.BatteryValue;
            connectionState.Value = BackgroundEditor.Me.ConnectionState;
            kneeArcShadow1.Angle = BackgroundEditor.Me.KneeAngle;
            toeHeelShadow1.MaxLoadPercentage = BackgroundEditor.Me.MaxToeHeelLoad;


            // Has to run after pic_offs is set, because the button images are chosen with it.
            fillJobAndLegValues();
            // The overrides below enable or disable the two gauges before the base handles the
            // rest of the controls.
            if (BackgroundEditor.Me.ZeroSetting == ZeroSetting.OKNoError)
                ActivateControls(this);
            else
                DeactivateControls(this);

            // Lays out the sections now, because fillJobAndLegValues has just set which section
            // labels are enabled and the panel may not change size.
            pnMiddle_SizeChanged(this, null);

            // and call the base last because it will activate our timer
            base.BecomeActive();
        }


        /// <summary>
        /// Rebuilds all four containers from scratch. When the job holds data, each line gets the
        /// job value as its third argument and the current leg value as its fourth; otherwise the
        /// job column shows "- - -". A slider goes to the second-mode container if flagged
        /// _2ndMode, else to the third-mode one if flagged _3rdMode. Otherwise StandMode and
        /// SecureMode go to the other container as translated texts, and any remaining slider goes
        /// to the main container. pnMiddle_SizeChanged uses the Enabled state of the section labels
        /// set here to decide which sections take space.
        /// </summary>
        private void fillJobAndLegValues()
        {
            // clear old values

            labelCGBContainerMain.Clear();
            labelCGBContainer2ndMode.Clear();
            labelCGBContainer3rdMode.Clear();
            labelCGBContainerOther.Clear();

            // if zero settig is not ok, also save to data base should be turned off
            if (BackgroundEditor.Me.ZeroSetting == ZeroSetting.OKNoError)
            {
                // The enabled image is at index pic_offs and the disabled one at 1 + pic_offs; for
                // example, a disabled CBrace button uses index 5.
                cmdSaveToDatabase.Enabled = true;
                cmdSaveToDatabase.BackgroundImage = this.imageList.Images[pic_offs];
            }
            else
            {
                    cmdSaveToDatabase.Enabled = false;
                    cmdSaveToDatabase.BackgroundImage = this.imageList.Images[1 + pic_offs];
            }
            
            // display values from data base
            if (BackgroundEditor.Me.JobDataList.Count > 0)
            {
                // Writing the job to the leg needs both job data and a valid zero setting; with no
                // job data, the else branch at the bottom disables the button.
                if (BackgroundEditor.Me.ZeroSetting == ZeroSetting.OKNoError)
                {
                    cmdSaveToLeg.Enabled = true;
                    this.cmdSaveToLeg.BackgroundImage = this.imageList.Images[2 + pic_offs];
                }
                else
                {
                    cmdSaveToLeg.Enabled = false;
                    this.cmdSaveToLeg.BackgroundImage = this.imageList.Images[3 + pic_offs];
                }

                string t_str1;
                string t_str_trans_stand;
                string t_str_trans_secure;
                string t_str3;
                string t_str4;

                foreach (KeyValuePair<string, Slider> x in BackgroundEditor.Me.JobDataList)
                {
                    t_str1 = getTranslationForSlider(x.Key);
                 
                    // The mode flags are tested first, so a StandMode or SecureMode slider that
                    // carries a mode flag lands in that mode container, not in the other
                    // container.
                    if (x.Value._2ndMode)
                    {
                        labelCGBContainer2ndMode.AddCGBLine(x.Key, t_str1, x.Value._value.ToString(), BackgroundEditor.Me.GetSliderValues(x.Key)._value.ToString());
                        lbl2ndMode.Visible = true;
                        lbl2ndMode.Enabled = true;
                    }
                    else if (x.Value._3rdMode)
                    {
                        labelCGBContainer3rdMode.AddCGBLine(x.Key, t_str1, x.Value._value.ToString(), BackgroundEditor.Me.GetSliderValues(x.Key)._value.ToString());
                        lbl3rdMode.Visible = true;
                        lbl3rdMode.Enabled = true;
                    }
                    else
                        if (x.Key.Equals("StandMode"))
                        {
                            // Leg value 0 gives text 616 and 1 gives text 615; any other value
                            // leaves "- - -". These assignments also seed waitbox.
                            t_str_trans_stand = "- - -";
                            if (BackgroundEditor.Me.GetSliderValues(x.Key)._value == 0)
                            {
                                t_str_trans_stand = GetTranslation(616);
                                waitbox = false;
                            }
                            else if(BackgroundEditor.Me.GetSliderValues(x.Key)._value == 1)
                            {
                                t_str_trans_stand = GetTranslation(615);
                                waitbox = true;
                            }
                            t_str4 = "- - -";
                            // Job value 0 gives text 616 and clears waitbox. Any other value gives
                            // text 615 and flips waitbox, so it ends true when the leg was 0 and
                            // the job is nonzero.
                            if (x.Value._value == 0)
                            {
                                t_str4 = GetTranslation(616);
                                waitbox = false;
                            }
                            else
                            {
                                t_str4 = GetTranslation(615);
                                if (!waitbox)
                                    waitbox = true;
                                else 
                                    waitbox = false;
                            }

                            // The third argument is the job text and the fourth the leg text, in
                            // the same order as the numeric lines.
                            labelCGBContainerOther.AddCGBLine(x.Key, t_str1, t_str4, t_str_trans_stand);

                            lblRemainingConf.Visible = true;
                            lblRemainingConf.Enabled = true;
                        }
                        else
                            if (x.Key.Equals("SecureMode"))
                            {
                                t_str_trans_secure = "- - -";
                                // Leg value 1 gives text 902 and sets warnbit; 0 gives text 903
                                // and clears it. Other values leave "- - -" and keep the previous
                                // warnbit.
                                if (BackgroundEditor.Me.GetSliderValues(x.Key)._value == 1)
                                {
                                    warnbit = true;
                                    t_str_trans_secure = GetTranslation(902);
                                }
                                else if (BackgroundEditor.Me.GetSliderValues(x.Key)._value == 0)
                                {
                                    warnbit = false;
                                    t_str_trans_secure = GetTranslation(903);
                                }

                                t_str3 = "- - -";
                                // Job value 0 gives text 903 and clears warnbit; otherwise the
                                // text is 902 and warnbit flips. Example: leg 0 and job 1 end with
                                // warnbit true.
                                if (x.Value._value == 0)
                                {
                                    warnbit = false;
                                    t_str3 = GetTranslation(903);
                                }
                                else
                                {
                                    if (!warnbit)
                                        warnbit = true;
                                    else
                                        warnbit = false;
                                    t_str3 = GetTranslation(902);
                                }

                                labelCGBContainerOther.AddCGBLine(x.Key, t_str1, t_str3, t_str_trans_secure);
                                
                                // When a SecureMode line is present, the other-section header
                                // becomes text 900.
                                lblRemainingConf.Text = GetTranslation(900);
                                lblRemainingConf.Visible = true;
                                lblRemainingConf.Enabled = true;
                            }
                            else
                            {
                                labelCGBContainerMain.AddCGBLine(x.Key, t_str1, x.Value._value.ToString(), BackgroundEditor.Me.GetSliderValues(x.Key)._value.ToString());
                            }
                }
            }
            else // no values available
            {
                // With no job data there is nothing to write to the leg, so the button shows its
                // greyed image at 3 + pic_offs.
                cmdSaveToLeg.Enabled = false;
                this.cmdSaveToLeg.BackgroundImage = this.imageList.Images[3 + pic_offs];

                // display values from leg
                List<Slider> lst = BackgroundEditor.Me.GetSliderList();

                string t_str1;
                string t_str_trans;
                string t_str_trans_secure;
                foreach (Slider x in lst)
                {
                    t_str1 = getTranslationForSlider(x._internalName);
                 
                    if (x._2ndMode)
                    {
                        labelCGBContainer2ndMode.AddCGBLine(x._internalName, t_str1, "- - -", x._value.ToString());
                        lbl2ndMode.Visible = true;
                        lbl2ndMode.Enabled = true;
                    }
                     else if (x._3rdMode)
                     {
                         labelCGBContainer3rdMode.AddCGBLine(x._internalName, t_str1, "- - -", x._value.ToString());
                         lbl3rdMode.Visible = true;
                         lbl3rdMode.Enabled = true;
                     }
                    else
                        if (x._internalName.Equals("StandMode"))
                        {
                            t_str_trans = "- - -";
                            // Here any nonzero value shows text 615. This branch does not touch
                            // warnbit or waitbox, so they keep their last values.
                            if (x._value == 0)
                                t_str_trans = GetTranslation(616);
                            else
                                t_str_trans = GetTranslation(615);

                            labelCGBContainerOther.AddCGBLine(x._internalName, t_str1, "- - -", t_str_trans);
                            lblRemainingConf.Visible = true;
                            lblRemainingConf.Enabled = true;
                        }
                        else
                            if (x._internalName.Equals("SecureMode"))
                            {
                                t_str_trans_secure = "- - -";
                                if (x._value == 1)
                                    t_str_trans_secure = GetTranslation(902);
                                else
                                    t_str_trans_secure = GetTranslation(903);

                                labelCGBContainerOther.AddCGBLine(x._internalName, t_str1, "- - -", t_str_trans_secure);
                                lblRemainingConf.Text = GetTranslation(900);
                                lblRemainingConf.Visible = true;
                                lblRemainingConf.Enabled = true;
                            }
                            else
                            {
                                labelCGBContainerMain.AddCGBLine(x._internalName, t_str1, "- - -", x._value.ToString());
                            }
                }
            }
            // repaint the content so it stays visible
            Refresh();
        }


        void Me_ReloadJobValues()
        {
            // Rebuilds the lists when BackgroundEditor.Me reports reloaded job values; it does not
            // call pnMiddle_SizeChanged itself.
            fillJobAndLegValues();
        }

        /// <summary>
        /// Is called when this editor is no longer active and events can be disconnected
        /// </summary>
        public override void BecomeInactive()
        {
            // When BackgroundEditor is disposed, hiding the dialogs and removing the handlers are
            // skipped, and only the base runs.
            if (!BackgroundEditor.IsDispoded)
            {
                // Hides either dialog that is still open so it does not stay on screen after the
                // editor switches.
                box.Hide();
                warnbox.Hide();

                // Removal works because delegates for the same instance method on the same object
                // compare equal.
                BackgroundEditor.Me.ConnectionChanged -= new BackgroundEditor.ConnectionChangedDelegate(Me_ConnectionChanged);
                BackgroundEditor.Me.KneeAngleChanged -= new BackgroundEditor.KneeAngleChangedDelegate(Me_KneeAngleChanged);
                BackgroundEditor.Me.ToeHeelLoadChanged -= new BackgroundEditor.ToeHeelLoadChangedDelegate(Me_ToeHeelLoadChanged);
                BackgroundEditor.Me.SliderChanged -= new BackgroundEditor.SliderChangedDelegate(Me_SliderChanged);
                BackgroundEditor.Me.ReloadJobValues -= new BackgroundEditor.ReloadJobValuesDelegate(Me_ReloadJobValues);
                
            }
            // disconnect from events and stop our active timer
            base.BecomeInactive();
        }

        private void Me_ToeHeelLoadChanged(double newLoad, double maxLoad, double schleppLoad)
        {
            // Copies the three values to the gauge as given, with no range checks.
            toeHeelShadow1.LoadPercentage = newLoad;
            toeHeelShadow1.MaxLoadPercentage = maxLoad;
            toeHeelShadow1.LoadSchleppzeiger = schleppLoad;
        }

        private void Me_KneeAngleChanged(double newAngle, double schleppAngle)
        {
            // Passes both angle values straight to the knee gauge.
            kneeArcShadow1.Angle = newAngle;
            kneeArcShadow1.AngleSchleppzeiger = schleppAngle;
        }


        private void Me_ConnectionChanged(ZenvaLiaConnectionState conState)
        {
            // Reads the current state from BackgroundEditor.Me rather than using the conState
            // argument.
            connectionState.Value = BackgroundEditor.Me.ConnectionState;
        }

        private void Me_SliderChanged(Slider changedSlider)
        {
            // event which is fired if a new value is written to the device
            // display the new value, also coming from a different editor in the correct container

            if (!changedSlider._2ndMode) //check if it's a 2nd mode value
            {
                // Only the _2ndMode flag is tested, so every slider without it goes to the main
                // container with its numeric value.
                labelCGBContainerMain.ValueChanged(changedSlider._internalName, changedSlider._value);
            }
            else
            {
                labelCGBContainer2ndMode.ValueChanged(changedSlider._internalName, changedSlider._value);
            }

            // StandMode and SecureMode also get their translated text in the other container, with
            // the same mapping as the no-job branch of fillJobAndLegValues: nonzero gives 615, and
            // 1 gives 902.
            if (changedSlider._internalName == "StandMode")
            {
                string t_str_trans = "- - -";
                if (changedSlider._value == 0)
                    t_str_trans = GetTranslation(616);
                else
                    t_str_trans = GetTranslation(615);

                labelCGBContainerOther.ValueChanged(changedSlider._internalName, t_str_trans);
            }
            if (changedSlider._internalName == "SecureMode")
            {
                string t_str_trans_secure = "- - -";
                if (changedSlider._value == 1)
                    t_str_trans_secure = GetTranslation(902);
                else
                    t_str_trans_secure = GetTranslation(903);

                labelCGBContainerOther.ValueChanged(changedSlider._internalName, t_str_trans_secure);
            }
        }


        private void btnSaveToLeg_Click(object sender, EventArgs e)
        {
            // '3011' Save to " + BackgroundEditor.Me.CLegTrans + ". Does " + BackgroundEditor.Me.CLegTrans + " work well?
            warnbox.MessageText = GetTranslation(3011);
            // OK counts as confirmation; any other result leaves the device unchanged.
            if (warnbox.ShowDialog(this) == DialogResult.OK)
            {
                // Refusing this second question returns before anything is written.
                if (warnbit == true)
                {
                    warnbox.MessageText = GetTranslation(910);
                    warnbox.Width = 500;
                    if (warnbox.ShowDialog(this) == DialogResult.OK)
                    { 
                        // The width goes back to 370 on both paths, so the dialog has its normal
                        // size for the next question.
                        warnbox.Width = 370;
                        
                    }
                    else
                    {
                        warnbox.Width = 370;
                        return;
                    }
                }
                // warnbit and waitbox are not recalculated here; they keep the values from the
                // last fillJobAndLegValues run.
                BackgroundEditor.Me.WriteJobDataToCleg();
                if (waitbox == true)
                {
                    // '3022' Be careful! In order to ensure your safety the control system for the " + BackgroundEditor.Me.CLegTrans + " was placed in a state to switch off when the knee angle has fallen below 3 degrees within 10 seconds.
                    ZenvaLiaMsgBox.Show(this, GetTranslation(3014), GetTranslation(3022), MessageType.OK, 10);
                    // Cleared so the message is not shown again until a refill sets the flag.
                    waitbox = false;
                }
            }
        }


        protected override void  DeactivateControls(Control co)
        {
            // Disables the two gauges explicitly, then the base handles the control passed in.
            kneeArcShadow1.Enabled = false;
            toeHeelShadow1.Enabled = false;

            base.DeactivateControls(co);
        }

        protected override void ActivateControls(Control co)
        {
            // Enables the two gauges explicitly, then the base handles the control passed in.
            kneeArcShadow1.Enabled = true;
            toeHeelShadow1.Enabled = true;

            base.ActivateControls(co);
        }


        private void pnMiddle_SizeChanged(object sender, EventArgs e)
        {
            // Stacks the middle panel sections from the top using a running y position, and only
            // sections whose label is Enabled take space. t_offs adds 20 pixels to several gaps
            // for every type except facelift and CBrace. Example with a 15-pixel header: for
            // facelift the header sits at 40 and the main container at 40 + 15 + 15 = 70; with
            // t_offs 20 the header sits at 60 and the container at 60 + 15 + 15 + 20 = 110.
            int ystart = 10;

            int t_offs = 0;
            if (BackgroundEditor.Me.CLegType != cLegTypes.CLegFacelift && BackgroundEditor.Me.CLegType != cLegTypes.CBrace)
                t_offs = 20;

            // The three value icons stay at the top whatever the device type.
            pb_valuesInDB.Top = ystart;
            pb_valuesInLeg.Top = ystart;
            pb_valuesInCBrace.Top = ystart;

            ystart = 40 + t_offs;
            
            // labelCGBContainerMain should always be visible
            lblHdrLeft.Top = ystart;
            ystart = ystart + lblHdrLeft.Height + 15 +t_offs;
            labelCGBContainerMain.Top = ystart;
            // Each container spans the panel width minus 10 pixels, so it follows resizing.
            labelCGBContainerMain.Width = pnMiddle.Width - 10;
            ystart = ystart + labelCGBContainerMain.Height + 2 +t_offs;


            // second mode container
            if (lbl2ndMode.Enabled)
            {
                // The second- and third-mode sections each add a 5-pixel gap after their label and
                // 2 pixels after the container, plus t_offs for both.
                lbl2ndMode.Top = ystart;
                ystart = ystart + lbl2ndMode.Height + 5 + t_offs;
                labelCGBContainer2ndMode.Top = ystart;
                labelCGBContainer2ndMode.Width = pnMiddle.Width - 10;
                ystart = ystart + labelCGBContainer2ndMode.Height + 2 + t_offs;
            }
            if (lbl3rdMode.Enabled)
            {
                lbl3rdMode.Top = ystart;
                ystart = ystart + lbl3rdMode.Height + 5 + t_offs;
                labelCGBContainer3rdMode.Top = ystart;
                labelCGBContainer3rdMode.Width = pnMiddle.Width - 10;
                ystart = ystart + labelCGBContainer3rdMode.Height + 2 + t_offs;
            }

            //  remaining conf container
            if (lblRemainingConf.Enabled)
            {
                lblRemainingConf.Top = ystart;
                ystart = ystart + lblRemainingConf.Height + 5 + t_offs;
                labelCGBContainerOther.Top = ystart;
                labelCGBContainerOther.Width = pnMiddle.Width - 10;
                ystart = ystart + labelCGBContainerOther.Height + 2 + t_offs;
            }

            // The buttons sit 15 pixels plus t_offs below the last shown section, so their
            // position depends on how many sections were filled.
            ystart = ystart + 15 + t_offs; // button more space and a little bit more for better distance
            cmdSaveToLeg.Top = ystart;
            cmdSaveToDatabase.Top = ystart;
        }

        private void pbHelp_Click(object sender, EventArgs e)
        {
            // "man_21_conf_overview.chm"
            ZenvaLiaShowHelp(1014);
        }

        private void btnNext_MouseClick(object sender, MouseEventArgs e)
        {
            // The Cancel flag is not read afterwards.
            CancelEventArgs cea = new CancelEventArgs();
            OnRequestCloseJob(cea);           
        }

        private void cmdSaveToDatabase_Click(object sender, EventArgs e)
        {
            // '3024 ' + BackgroundEditor.Me.CLegTrans + ' will be overwritten. Are you sure to do this? Your data will be lost if your answer is "Yes"
            if (BackgroundEditor.Me.JobDataList.Count > 0)
            {
                // The question is asked only when job data exists; with an empty job list the save
                // goes ahead without asking.
                box.MessageText = GetTranslation(3024);
                if (box.ShowDialog(this) != DialogResult.OK)
                    return;
            }

            // Reached after OK in the overwrite dialog or directly when the job list is empty; any
            // other answer returns above.
            OnSaveMyData(SaveData.TargetDataBase);
        }
    }
}
