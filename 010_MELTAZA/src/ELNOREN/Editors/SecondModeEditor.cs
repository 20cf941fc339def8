/*
 * A WinForms editor page for tuning two damping values through sliders on a tab page, with a
 * second tab holding a parallel slider pair for some device types, and preset buttons that push
 * fixed value pairs. All device state goes through the shared BackgroundEditor.Me object.
 * BecomeActive subscribes to its slider, connection, knee-angle and toe/heel-load events, copies
 * its current values into the display controls, and starts a timer whose tick asks, through a
 * confirmation dialog, to call SwitchMode(2). BecomeInactive removes those subscriptions and may
 * offer SwitchMode(1). Tab changes confirm and call SwitchMode(3) or SwitchMode(2).
 */
namespace MELTAZA.ELNOREN.Editors {
    using MELTAZA.ELNOREN.Editors.ZenvaLiaControls;
    using MELTAZA.ELNOREN.Forms;
    using MELTAZA.Vienna.Forms.Controls;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    using MELTAZA.ELNOREN.Communication;
    using MELTAZA.ELNOREN.License;

    [LoadableEditorAttribute(true)]
    public class SecondModeEditor : BaseEditor {
        /// <summary>
        /// Only ActivateControls sets this to true. While it is false, SelectedIndexChanged shows
        /// no dialog and switches no mode, so a tab change made by code (such as the reset in
        /// BecomeActive) does not prompt the user.
        /// </summary>
        private bool TabEnabled;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel pnMiddle;
        private System.Windows.Forms.Button btnBike;
        private System.Windows.Forms.Panel pnLeft;
        private System.Windows.Forms.Button btnStretched;
        private System.Windows.Forms.Button btnCCSki;
        private System.Windows.Forms.Button btnSkate;
        private System.Windows.Forms.Button btnFlexed;
        private System.Windows.Forms.Label lblLeft;
        private DampingShadow dampingShadow1;
        private System.Windows.Forms.Label lblMaxAngle;
        private System.Windows.Forms.Label lblMaxDmp;
        private System.Windows.Forms.Label lblMinDmp;
        private System.Windows.Forms.PictureBox pbMin;
        private System.Windows.Forms.PictureBox pbMax;
        private System.Windows.Forms.Panel pnRight;
        private System.Windows.Forms.Panel panel2;
        private CIButton wzdNext;
        private System.Windows.Forms.Panel pInfo;
        private BatteryState batteryState;
        private System.Windows.Forms.PictureBox pbHelp;
        private ConnectionState connectionState;
        private AutoSizeLabel lblToeHeel;
        private AutoSizeLabel lblKnee;
        private ToeHeelShadow toeHeelShadow1;
        private KneeArcShadow kneeArcShadow1;
        private System.Windows.Forms.Timer tmr_2NdMode;
        private AutoSizeLabel lblText;
        private OBSubTab obSubTab1;
        private OBSubTabPage obSubTabPage1;
        private ColoredSlider sldPrg;
        private System.Windows.Forms.Label lblSldPrg;
        private ColoredSlider sldDmp;
        private System.Windows.Forms.Label lblSldDmp;
        private OBSubTabPage obSubTabPage2;
        private System.Windows.Forms.Label lblSldDmp3;
        private ColoredSlider sldPrg3;
        private ColoredSlider sldDmp3;
        private System.Windows.Forms.Label label2ndMode;
        private System.Windows.Forms.Label lblSldPrg3;
        private System.Windows.Forms.Label label3rdMode;
        private CLegPictureBox pb_leftImage;
        private ShadowBorder shadowBorder1;
        /// <summary>
        /// Shared confirmation dialog, reused with a different MessageText by the Bike preset, the
        /// tab change and BecomeInactive. It lives as long as the editor and is only hidden in
        /// BecomeInactive.
        /// </summary>
        private FrmSafetyCritical box = new FrmSafetyCritical(SafetyCriticalDialogType.FirstVersion);
        /// <summary>
        /// Separate dialog used only by the timer tick, so a pending tick prompt never shares
        /// message text with the main dialog.
        /// </summary>
        private FrmSafetyCritical box_cancel = new FrmSafetyCritical(SafetyCriticalDialogType.FirstVersion);
        
        public SecondModeEditor() {
            this.InitializeComponent();
        }
        
        /// <summary>
        /// Uses translation key 500 for the two second-mode device types and 530 for every other
        /// type.
        /// </summary>
        public override string MyDisplayName {
            get {
                if (((BackgroundEditor.Me.CLegType == cLegTypes.CLeg2ndMode) 
                            || (BackgroundEditor.Me.CLegType == cLegTypes.CLeg2ndStandMode))) {
                    return this.GetTranslation(500);
                }
                return this.GetTranslation(530);
            }
        }
        
        public override string MyName {
            get {
                return "2nd Mode Editor";
            }
        }
        
        /// <summary>
        /// Brace device types read their texts from a different text database than all other types.
        /// </summary>
        protected override string TextDBFilename {
            get {
                if (((BackgroundEditor.Me.CLegType == cLegTypes.CBrace) 
                            || (BackgroundEditor.Me.CLegType == cLegTypes.CBraceUndefined))) {
                    return "CBraceText.dat";
                }
                return "ZenvaLiaText.dat";
            }
        }
        
        protected override bool TextDBXML {
            get {
                return true;
            }
        }
        
        protected override void TranslateUI() {
            base.TranslateUI();
            this.lblLeft.Text = this.GetTranslation(508);
            this.btnBike.Text = this.GetTranslation(509);
            this.btnFlexed.Text = this.GetTranslation(510);
            this.btnSkate.Text = this.GetTranslation(511);
            this.btnCCSki.Text = this.GetTranslation(512);
            this.btnStretched.Text = this.GetTranslation(513);
            this.obSubTabPage1.Text = this.GetTranslation(500);
            this.obSubTabPage2.Text = this.GetTranslation(520);
            this.label2ndMode.Text = this.GetTranslation(501);
            this.label3rdMode.Text = this.GetTranslation(521);
            this.lblText.Text = this.GetTranslation(502);
            this.lblMaxAngle.Text = this.GetTranslation(503);
            this.lblMinDmp.Text = this.GetTranslation(504);
            this.lblMaxDmp.Text = this.GetTranslation(505);
            this.lblSldDmp.Text = this.GetTranslation(506);
            this.lblSldPrg.Text = this.GetTranslation(507);
            this.lblSldDmp3.Text = this.GetTranslation(506);
            this.lblSldPrg3.Text = this.GetTranslation(507);
            this.lblKnee.Text = this.GetTranslation(119);
            this.lblToeHeel.Text = this.GetTranslation(120);
            this.wzdNext.CIText = this.GetTranslation(600);
            this.box.CustomHeaderText = this.GetTranslation(3014);
            this.box_cancel.CustomHeaderText = this.GetTranslation(3014);
            // Runs last because the translated texts can change the height of lblText, and the
            // middle-panel layout stacks controls below that height.
            this.pnMiddle_SizeChanged(this, null);
        }
        
        /// <summary>
        /// Stacks the middle controls from y = 50 downward. With the designer heights (tab 180,
        /// lblText 15, shadow 210): the tab sits at 50, lblText at 240, the damping shadow at 275,
        /// and i ends at 495. The legend rows then go to 425, 445 and 465, which overlaps the lower
        /// part of the shadow. The event args are not used, so TranslateUI can pass null.
        /// </summary>
        private void pnMiddle_SizeChanged(object sender, System.EventArgs e) {
            int i = 50;
            this.obSubTab1.Top = i;
            this.obSubTab1.Width = (this.pnMiddle.Width - 20);
            i = (i + (this.obSubTab1.Height + 10));
            this.lblText.Top = i;
            this.lblText.Width = (this.pnMiddle.Width - 20);
            i = (i + (this.lblText.Height + 20));
            this.dampingShadow1.Top = i;
            i = (i + (this.dampingShadow1.Height + 10));
            this.lblMaxAngle.Top = (i - 70);
            this.lblMinDmp.Top = (i - 50);
            this.pbMin.Top = (i - 50);
            this.lblMaxDmp.Top = (i - 30);
            this.pbMax.Top = (i - 30);
        }
        
        public override void BecomeActive() {
            // These four subscriptions pair with the removals in BecomeInactive. Delegate addition
            // stacks, so a second activation without a deactivation in between would deliver each
            // event twice.
            BackgroundEditor.Me.SliderChanged += new BackgroundEditor.SliderChangedDelegate(this.Me_SliderChanged);
            BackgroundEditor.Me.ConnectionChanged += new BackgroundEditor.ConnectionChangedDelegate(this.Me_ConnectionChanged);
            BackgroundEditor.Me.KneeAngleChanged += new BackgroundEditor.KneeAngleChangedDelegate(this.Me_KneeAngleChanged);
            BackgroundEditor.Me.ToeHeelLoadChanged += new BackgroundEditor.ToeHeelLoadChangedDelegate(this.Me_ToeHeelLoadChanged);
            this.batteryState.Value = BackgroundEditor.Me.BatteryValue;
            this.connectionState.Value = BackgroundEditor.Me.ConnectionState;
            this.kneeArcShadow1.Angle = BackgroundEditor.Me.KneeAngle;
            this.toeHeelShadow1.MaxLoadPercentage = BackgroundEditor.Me.MaxToeHeelLoad;
            // Hides the third-mode page before the index reset below, so index 0 always refers to
            // the first page.
            this.setTabVisibilty();
            this.SetColoredSliderValues(this);
            // Clears the flag before changing SelectedIndex, so any SelectedIndexChanged raised by
            // the reset skips the confirmation dialog.
            this.TabEnabled = false;
            this.obSubTab1.SelectedIndex = 0;
            this.box.CancelButtonText = "";
            // CLegBasic shares the second-mode pictures. Any type not named in these branches
            // falls through to the third-mode pictures. Only the brace branch sets the toe/heel
            // and damping pictures; the other branches keep the designer's third-mode picture for
            // those two.
            if (((BackgroundEditor.Me.CLegType == cLegTypes.CLeg2ndMode) 
                        || ((BackgroundEditor.Me.CLegType == cLegTypes.CLeg2ndStandMode) 
                        || (BackgroundEditor.Me.CLegType == cLegTypes.CLegBasic)))) {
                this.pb_leftImage.PictureType = CLegPictureBox.PicType.CLeg2ndMode;
                this.kneeArcShadow1.PictureType = KneeArcShadow.PicType.CLeg2ndMode;
            }
            else if (((BackgroundEditor.Me.CLegType == cLegTypes.CBrace) 
                        || (BackgroundEditor.Me.CLegType == cLegTypes.CBraceUndefined))) {
                this.pb_leftImage.PictureType = CLegPictureBox.PicType.CBrace;
                this.kneeArcShadow1.PictureType = KneeArcShadow.PicType.CBrace;
                this.toeHeelShadow1.PictureType = ToeHeelShadow.PicType.CBrace;
                this.dampingShadow1.PictureType = DampingShadow.PicType.CBrace;
            }
            else {
                this.pb_leftImage.PictureType = CLegPictureBox.PicType.CLeg3rdMode;
                this.kneeArcShadow1.PictureType = KneeArcShadow.PicType.CLeg3rdMode;
            }

            // Without a valid zero setting, the controls stay disabled and the timer is never
            // started, so no mode-switch prompt appears.
            if ((BackgroundEditor.Me.ZeroSetting == ZeroSetting.OKNoError)) {
                // Seeds the damping preview from the slider values that SetColoredSliderValues
                // just loaded.
                this.dampingShadow1.StartDamping = this.sldDmp.Value;
                this.dampingShadow1.DampingProgression = this.sldPrg.Value;
                this.ActivateControls(this);
            }
            else {
                this.DeactivateControls(this);
            }
            base.BecomeActive();

            // The timer starts only after base activation. The designer sets no Interval, so the
            // Windows Forms default of 100 ms applies and the prompt follows activation almost at
            // once.
            if ((BackgroundEditor.Me.ZeroSetting == ZeroSetting.OKNoError)) {
                this.tmr_2NdMode.Start();
            }
        }
        
        /// <summary>
        /// Only CLegFacelift and Undefined keep the third-mode page. Every other type has it hidden
        /// here. This method never shows the page again.
        /// </summary>
        private void setTabVisibilty() {
            switch (BackgroundEditor.Me.CLegType) {
                
            case cLegTypes.CLegFacelift:
            case cLegTypes.Undefined:
                return;
            }

            this.obSubTab1.HideTabPage(this.obSubTabPage2);
        }
        
        /// <summary>
        /// The switch-back prompt needs all of these: a valid zero setting, SecondMode set, a live
        /// connection, ConClose false, and the dialog not already on screen. The last check avoids
        /// calling ShowDialog on a dialog that is already visible.
        /// </summary>
        public override void BecomeInactive() {
            this.TabEnabled = false;
            if (((BackgroundEditor.Me.ZeroSetting == ZeroSetting.OKNoError) 
                        && (BackgroundEditor.Me.SecondMode 
                        && ((BackgroundEditor.Me.ConnectionState == ZenvaLiaConnectionState.Connected) 
                        && (BackgroundEditor.Me.ConClose == false 
                        && (this.box.Visible == false)))))) {
                this.box.MessageText = this.GetTranslation(3016);

                if ((this.box.ShowDialog(this) == DialogResult.OK)) {
                    BackgroundEditor.Me.SwitchMode(1);
                }
            }
            // When the background editor reports itself disposed, the dialogs and event removals
            // are skipped and only base deactivation runs.
            if ((BackgroundEditor.IsDispoded != true)) {
                this.box.Hide();
                this.box_cancel.Hide();
                // A new delegate over the same target and method compares equal to the one added
                // in BecomeActive, so this removes that subscription.
                BackgroundEditor.Me.SliderChanged -= new BackgroundEditor.SliderChangedDelegate(this.Me_SliderChanged);
                BackgroundEditor.Me.ConnectionChanged -= new BackgroundEditor.ConnectionChangedDelegate(this.Me_ConnectionChanged);
                BackgroundEditor.Me.KneeAngleChanged -= new BackgroundEditor.KneeAngleChangedDelegate(this.Me_KneeAngleChanged);
                BackgroundEditor.Me.ToeHeelLoadChanged -= new BackgroundEditor.ToeHeelLoadChangedDelegate(this.Me_ToeHeelLoadChanged);
            }
            base.BecomeInactive();
        }
        
        /// <summary>
        /// The tab shows only for Facelift, the two second-mode types, Undefined and the two brace
        /// types, and never when the license job is invalid. CLegBasic is therefore hidden here,
        /// even though BecomeActive has a branch for it.
        /// </summary>
        public override bool EditorTabVisible {
            get {
                if ((((((BackgroundEditor.Me.CLegType != cLegTypes.CLegFacelift) 
                            && ((BackgroundEditor.Me.CLegType != cLegTypes.CLeg2ndMode) 
                            && (BackgroundEditor.Me.CLegType != cLegTypes.CLeg2ndStandMode))) 
                            && (BackgroundEditor.Me.CLegType != cLegTypes.Undefined)) 
                            && ((BackgroundEditor.Me.CLegType != cLegTypes.CBrace) 
                            && (BackgroundEditor.Me.CLegType != cLegTypes.CBraceUndefined))) 
                            || (BackgroundEditor.Me.LJob == LicenseJob.invalid))) {
                    return false;
                }
                return true;
            }
        }
        
        /// <summary>
        /// Passes the live load, the maximum and the Schleppzeiger value straight to the toe/heel
        /// display with no scaling.
        /// </summary>
        private void Me_ToeHeelLoadChanged(double newLoad, double maxLoad, double schleppLoad) {
            this.toeHeelShadow1.LoadPercentage = newLoad;
            this.toeHeelShadow1.MaxLoadPercentage = maxLoad;
            this.toeHeelShadow1.LoadSchleppzeiger = schleppLoad;
        }
        
        private void Me_KneeAngleChanged(double newAngle, double schleppAngle) {
            this.kneeArcShadow1.Angle = newAngle;
            this.kneeArcShadow1.AngleSchleppzeiger = schleppAngle;
        }
        
        /// <summary>
        /// Ignores its argument and reads the state again from BackgroundEditor.Me.
        /// </summary>
        private void Me_ConnectionChanged(ZenvaLiaConnectionState conState) {
            this.connectionState.Value = BackgroundEditor.Me.ConnectionState;
        }
        
        /// <summary>
        /// Refreshes the sliders through the base SetColoredSliderValues, naming the one slider
        /// that changed.
        /// </summary>
        private void Me_SliderChanged(Slider changedSlider) {
            this.SetColoredSliderValues(this, changedSlider);
        }
        
        /// <summary>
        /// Besides the shared base behaviour, this disables the three live displays and the tab
        /// control, and clears TabEnabled so tab changes stop prompting.
        /// </summary>
        protected override void DeactivateControls(System.Windows.Forms.Control co) {
            this.kneeArcShadow1.Enabled = false;
            this.toeHeelShadow1.Enabled = false;
            this.dampingShadow1.Enabled = false;
            this.obSubTab1.Enabled = false;
            this.TabEnabled = false;
            base.DeactivateControls(co);
        }
        
        /// <summary>
        /// The reverse of DeactivateControls. It is the only place TabEnabled becomes true.
        /// </summary>
        protected override void ActivateControls(System.Windows.Forms.Control co) {
            this.kneeArcShadow1.Enabled = true;
            this.toeHeelShadow1.Enabled = true;
            this.dampingShadow1.Enabled = true;
            this.obSubTab1.Enabled = true;
            this.TabEnabled = true;
            base.ActivateControls(co);
        }

        /// <summary>
        /// Shared by sldPrg, sldPrg3 and the preset buttons. The value is taken from the event
        /// args, written to the device under the slider's InternalSliderName, and shown as the
        /// progression in the damping preview. Unlike sldDmp_ValueChanged, it writes even when the
        /// value is unchanged.
        /// </summary>
        private void sldD_ValueChanged(object sender, ValueChangedEventArgs e) {
            var newVal = e.value;
            ColoredSlider sldlr = ((ColoredSlider)(sender));
            BackgroundEditor.Me.SetSliderValue(sldlr.InternalSliderName, newVal);
            this.dampingShadow1.DampingProgression = newVal;
            // Disables the slider after each write. Nothing in this handler enables it again.
            sldlr.Enabled = false;
        }
        
        /// <summary>
        /// The only preset that asks for confirmation first. It always targets the first-tab pair,
        /// because the third-mode path disables this button. The handlers receive 20 and 0
        /// directly, so neither slider's Value property is set here.
        /// </summary>
        private void btnBike_Click(object sender, System.EventArgs e) {
            this.box.MessageText = this.GetTranslation(3010);
            if ((this.box.ShowDialog(this) == DialogResult.OK)) {
                this.sldDmp_ValueChanged(this.sldDmp, new ValueChangedEventArgs(20));
                this.sldD_ValueChanged(this.sldPrg, new ValueChangedEventArgs(0));
            }
        }
        
        /// <summary>
        /// Preset values per button (start damping/progression): Flexed 75/40, Skate 75/30, CCSki
        /// 60/20, Stretched 120/50. The selected tab decides whether the first or third-mode slider
        /// pair is written.
        /// </summary>
        private void btnFlexed_Click(object sender, System.EventArgs e) {
            if ((this.obSubTab1.SelectedIndex == 0)) {
                this.sldDmp_ValueChanged(this.sldDmp, new ValueChangedEventArgs(75));
                this.sldD_ValueChanged(this.sldPrg, new ValueChangedEventArgs(40));
                return;
            }
            this.sldDmp_ValueChanged(this.sldDmp3, new ValueChangedEventArgs(75));
            this.sldD_ValueChanged(this.sldPrg3, new ValueChangedEventArgs(40));
        }
        
        private void btnSkate_Click(object sender, System.EventArgs e) {
            if ((this.obSubTab1.SelectedIndex == 0)) {
                this.sldDmp_ValueChanged(this.sldDmp, new ValueChangedEventArgs(75));
                this.sldD_ValueChanged(this.sldPrg, new ValueChangedEventArgs(30));
                return;
            }

            this.sldDmp_ValueChanged(this.sldDmp3, new ValueChangedEventArgs(75));
            this.sldD_ValueChanged(this.sldPrg3, new ValueChangedEventArgs(30));
        }
        
        private void btnCCSki_Click(object sender, System.EventArgs e) {
            if ((this.obSubTab1.SelectedIndex == 0)) {
                this.sldDmp_ValueChanged(this.sldDmp, new ValueChangedEventArgs(60));
                this.sldD_ValueChanged(this.sldPrg, new ValueChangedEventArgs(20));
                return;
            }
            this.sldDmp_ValueChanged(this.sldDmp3, new ValueChangedEventArgs(60));
            this.sldD_ValueChanged(this.sldPrg3, new ValueChangedEventArgs(20));
        }
        
        private void btnStretched_Click(object sender, System.EventArgs e) {
            if ((this.obSubTab1.SelectedIndex == 0)) {
                this.sldDmp_ValueChanged(this.sldDmp, new ValueChangedEventArgs(120));
                this.sldD_ValueChanged(this.sldPrg, new ValueChangedEventArgs(50));
                return;
            }
            this.sldDmp_ValueChanged(this.sldDmp3, new ValueChangedEventArgs(120));
            this.sldD_ValueChanged(this.sldPrg3, new ValueChangedEventArgs(50));
        }
        
        /// <summary>
        /// Opens help topic 1010.
        /// </summary>
        private void pbHelp_Click(object sender, System.EventArgs e) {
            this.ZenvaLiaShowHelp(1010);
        }
        
        /// <summary>
        /// Skips the device write when the new value equals the preview's current StartDamping. For
        /// example, pressing Flexed and then Skate sends 75 only once, while the progression 30 is
        /// still written.
        /// </summary>
        private void sldDmp_ValueChanged(object sender, ValueChangedEventArgs e) {
            var newVal = e.value;
            ColoredSlider sldlr = ((ColoredSlider)(sender));
            if ((this.dampingShadow1.StartDamping != (newVal))) {
                BackgroundEditor.Me.SetSliderValue(sldlr.InternalSliderName, newVal);
                this.dampingShadow1.StartDamping = newVal;
                sldlr.Enabled = false;
            }
        }
        
        /// <summary>
        /// Index 1 means the third-mode page: after confirmation it calls SwitchMode(3), shows text
        /// 523, disables the Bike preset and previews the third-mode sliders. Any other index
        /// confirms SwitchMode(2) and restores the first-tab state. If the dialog is not confirmed,
        /// no mode is switched and the newly selected tab stays selected.
        /// </summary>
        private void SelectedIndexChanged(object sender, System.EventArgs e) {
            if (((this.obSubTab1.SelectedIndex == 1) 
                        && this.TabEnabled)) {
                this.box.MessageText = (this.GetTranslation(3013));
                if ((this.box.ShowDialog(this) == DialogResult.OK)) {
                    BackgroundEditor.Me.SwitchMode(3);
                    this.lblText.Text = this.GetTranslation(523);
                    this.btnBike.Enabled = false;
                    this.dampingShadow1.StartDamping = this.sldDmp3.Value;
                    this.dampingShadow1.DampingProgression = this.sldPrg3.Value;
                }
            }
            else if (this.TabEnabled) {
                this.box.MessageText = (this.GetTranslation(3013));
                if ((this.box.ShowDialog(this) == DialogResult.OK)) {
                    BackgroundEditor.Me.SwitchMode(2);
                    this.lblText.Text = this.GetTranslation(502);
                    this.btnBike.Enabled = true;
                    this.dampingShadow1.StartDamping = this.sldDmp.Value;
                    this.dampingShadow1.DampingProgression = this.sldPrg.Value;
                }
            }
            // Runs whatever the dialog result, so the sliders always reflect the device after a
            // tab change.
            this.SetColoredSliderValues(this);
        }
        
        /// <summary>
        /// Asks the host to switch to the tab named "Overview Editor".
        /// </summary>
        private void btnNext_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e) {
            this.OnTabSwitchRequest(new TabSwitchRequestedEventArgs("Overview Editor"));
        }
        
        /// <summary>
        /// Stops the timer first, so each activation shows this prompt at most once. On
        /// confirmation it calls SwitchMode(2). On refusal it leaves for the overview editor,
        /// unless ConClose is set.
        /// </summary>
        private void tmr_2NdMode_Tick(object sender, System.EventArgs e) {
            this.tmr_2NdMode.Stop();
            this.box_cancel.MessageText = (this.GetTranslation(3013));
            if ((this.box_cancel.ShowDialog(this) == DialogResult.OK)) {
                BackgroundEditor.Me.SwitchMode(2);
            }
            else if ((BackgroundEditor.Me.ConClose == false)) {
                this.OnTabSwitchRequest(new TabSwitchRequestedEventArgs("Overview Editor"));
            }
        }
        
        /// <summary>
        /// components owns the tab control, its pages and the timer created with it, so disposing
        /// the container also releases them.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if ((disposing && (this.components != null))) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// The designer starts with obSubTab1 disabled at index 1 and with the live displays
        /// disabled. BecomeActive resets the index and ActivateControls enables them. All four
        /// sliders share the range 1 to 15, while the preset values are passed to the handlers
        /// without going through the sliders.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SecondModeEditor));
            this.pnMiddle = new System.Windows.Forms.Panel();
            this.obSubTab1 = new MELTAZA.Vienna.Forms.Controls.OBSubTab(this.components);
            this.obSubTabPage1 = new MELTAZA.Vienna.Forms.Controls.OBSubTabPage(this.components);
            this.label2ndMode = new System.Windows.Forms.Label();
            this.sldPrg = new ColoredSlider();
            this.lblSldPrg = new System.Windows.Forms.Label();
            this.sldDmp = new ColoredSlider();
            this.lblSldDmp = new System.Windows.Forms.Label();
            this.obSubTabPage2 = new MELTAZA.Vienna.Forms.Controls.OBSubTabPage(this.components);
            this.label3rdMode = new System.Windows.Forms.Label();
            this.lblSldPrg3 = new System.Windows.Forms.Label();
            this.lblSldDmp3 = new System.Windows.Forms.Label();
            this.sldPrg3 = new ColoredSlider();
            this.sldDmp3 = new ColoredSlider();
            this.lblText = new AutoSizeLabel();
            this.lblMaxAngle = new System.Windows.Forms.Label();
            this.lblMaxDmp = new System.Windows.Forms.Label();
            this.lblMinDmp = new System.Windows.Forms.Label();
            this.pbMin = new System.Windows.Forms.PictureBox();
            this.pbMax = new System.Windows.Forms.PictureBox();
            this.dampingShadow1 = new DampingShadow();
            this.btnBike = new System.Windows.Forms.Button();
            this.pnLeft = new System.Windows.Forms.Panel();
            this.pb_leftImage = new CLegPictureBox();
            this.lblLeft = new System.Windows.Forms.Label();
            this.btnStretched = new System.Windows.Forms.Button();
            this.btnCCSki = new System.Windows.Forms.Button();
            this.btnSkate = new System.Windows.Forms.Button();
            this.btnFlexed = new System.Windows.Forms.Button();
            this.shadowBorder1 = new ShadowBorder();
            this.pnRight = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.wzdNext = new CIButton();
            this.pInfo = new System.Windows.Forms.Panel();
            this.batteryState = new BatteryState();
            this.pbHelp = new System.Windows.Forms.PictureBox();
            this.connectionState = new ConnectionState();
            this.lblToeHeel = new AutoSizeLabel();
            this.lblKnee = new AutoSizeLabel();
            this.toeHeelShadow1 = new ToeHeelShadow();
            this.kneeArcShadow1 = new KneeArcShadow();
            this.tmr_2NdMode = new System.Windows.Forms.Timer(this.components);
            this.pnMiddle.SuspendLayout();
            this.obSubTab1.SuspendLayout();
            this.obSubTabPage1.SuspendLayout();
            this.obSubTabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbMin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbMax)).BeginInit();
            this.pnLeft.SuspendLayout();
            this.pnRight.SuspendLayout();
            this.pInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbHelp)).BeginInit();
            this.SuspendLayout();
            // 
            // pnMiddle
            // 
            this.pnMiddle.Controls.Add(this.obSubTab1);
            this.pnMiddle.Controls.Add(this.lblText);
            this.pnMiddle.Controls.Add(this.lblMaxAngle);
            this.pnMiddle.Controls.Add(this.lblMaxDmp);
            this.pnMiddle.Controls.Add(this.lblMinDmp);
            this.pnMiddle.Controls.Add(this.pbMin);
            this.pnMiddle.Controls.Add(this.pbMax);
            this.pnMiddle.Controls.Add(this.dampingShadow1);
            this.pnMiddle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnMiddle.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.pnMiddle.Location = new System.Drawing.Point(304, 0);
            this.pnMiddle.Name = "pnMiddle";
            this.pnMiddle.Size = new System.Drawing.Size(424, 716);
            this.pnMiddle.TabIndex = 4;
            this.pnMiddle.SizeChanged += new System.EventHandler(this.pnMiddle_SizeChanged);
            // 
            // obSubTab1
            // 
            this.obSubTab1.ArrowIndent = 10;
            this.obSubTab1.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.obSubTab1.Controls.Add(this.obSubTabPage1);
            this.obSubTab1.Controls.Add(this.obSubTabPage2);
            this.obSubTab1.CustomBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(197)))), ((int)(((byte)(212)))), ((int)(((byte)(232)))));
            this.obSubTab1.Enabled = false;
            this.obSubTab1.FocusColor = System.Drawing.Color.Black;
            this.obSubTab1.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold);
            this.obSubTab1.ItemSize = new System.Drawing.Size(0, 25);
            this.obSubTab1.Location = new System.Drawing.Point(3, 54);
            this.obSubTab1.Name = "obSubTab1";
            this.obSubTab1.Padding = new System.Drawing.Point(20, 3);
            this.obSubTab1.Radius = 5;
            this.obSubTab1.SelectedColor = System.Drawing.Color.FromArgb(((int)(((byte)(197)))), ((int)(((byte)(212)))), ((int)(((byte)(232)))));
            this.obSubTab1.SelectedIndex = 1;
            this.obSubTab1.ShowFocus = false;
            this.obSubTab1.Size = new System.Drawing.Size(415, 180);
            this.obSubTab1.TabColor = System.Drawing.Color.White;
            this.obSubTab1.TabFontColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(30)))), ((int)(((byte)(150)))));
            this.obSubTab1.TabIndex = 0;
            this.obSubTab1.SelectedIndexChanged += new System.EventHandler(this.SelectedIndexChanged);
            // 
            // obSubTabPage1
            // 
            this.obSubTabPage1.Appearance = MELTAZA.Vienna.Forms.Controls.OBSubTabPage.CustomTabAppearance.none;
            this.obSubTabPage1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(197)))), ((int)(((byte)(212)))), ((int)(((byte)(232)))));
            this.obSubTabPage1.Controls.Add(this.label2ndMode);
            this.obSubTabPage1.Controls.Add(this.sldPrg);
            this.obSubTabPage1.Controls.Add(this.lblSldPrg);
            this.obSubTabPage1.Controls.Add(this.sldDmp);
            this.obSubTabPage1.Controls.Add(this.lblSldDmp);
            this.obSubTabPage1.Location = new System.Drawing.Point(4, 29);
            this.obSubTabPage1.Name = "obSubTabPage1";
            this.obSubTabPage1.Size = new System.Drawing.Size(192, 67);
            this.obSubTabPage1.TabIndex = 0;
            this.obSubTabPage1.Text = "2nd";
            // 
            // label2ndMode
            // 
            this.label2ndMode.AutoSize = true;
            this.label2ndMode.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.label2ndMode.Location = new System.Drawing.Point(3, 9);
            this.label2ndMode.Name = "label2ndMode";
            this.label2ndMode.Size = new System.Drawing.Size(86, 15);
            this.label2ndMode.TabIndex = 16;
            this.label2ndMode.Text = "label2ndMode";
            // 
            // sldPrg
            // 
            this.sldPrg.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.sldPrg.GradientImage = ((System.Drawing.Image)(resources.GetObject("sldPrg.GradientImage")));
            this.sldPrg.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.sldPrg.InternalSliderName = "IncreasedDamping";
            this.sldPrg.Location = new System.Drawing.Point(6, 110);
            this.sldPrg.Margin = new System.Windows.Forms.Padding(4);
            this.sldPrg.MaxValue = 15;
            this.sldPrg.MinValue = 1;
            this.sldPrg.Name = "sldPrg";
            this.sldPrg.Size = new System.Drawing.Size(350, 30);
            this.sldPrg.TabIndex = 10;
            this.sldPrg.Value = 1;
            this.sldPrg.ValueChanged += new System.EventHandler<MELTAZA.ELNOREN.Editors.ZenvaLiaControls.ValueChangedEventArgs>(this.sldD_ValueChanged);
            // 
            // lblSldPrg
            // 
            this.lblSldPrg.AutoSize = true;
            this.lblSldPrg.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblSldPrg.Location = new System.Drawing.Point(3, 91);
            this.lblSldPrg.Name = "lblSldPrg";
            this.lblSldPrg.Size = new System.Drawing.Size(58, 15);
            this.lblSldPrg.TabIndex = 9;
            this.lblSldPrg.Text = "lblSldPrg";
            // 
            // sldDmp
            // 
            this.sldDmp.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.sldDmp.GradientImage = ((System.Drawing.Image)(resources.GetObject("sldDmp.GradientImage")));
            this.sldDmp.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.sldDmp.InternalSliderName = "BasicFlexion";
            this.sldDmp.Location = new System.Drawing.Point(6, 57);
            this.sldDmp.Margin = new System.Windows.Forms.Padding(4);
            this.sldDmp.MaxValue = 15;
            this.sldDmp.MinValue = 1;
            this.sldDmp.Name = "sldDmp";
            this.sldDmp.Size = new System.Drawing.Size(350, 30);
            this.sldDmp.TabIndex = 8;
            this.sldDmp.Value = 1;
            this.sldDmp.ValueChanged += new System.EventHandler<MELTAZA.ELNOREN.Editors.ZenvaLiaControls.ValueChangedEventArgs>(this.sldDmp_ValueChanged);
            // 
            // lblSldDmp
            // 
            this.lblSldDmp.AutoSize = true;
            this.lblSldDmp.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblSldDmp.Location = new System.Drawing.Point(3, 38);
            this.lblSldDmp.Name = "lblSldDmp";
            this.lblSldDmp.Size = new System.Drawing.Size(64, 15);
            this.lblSldDmp.TabIndex = 7;
            this.lblSldDmp.Text = "lblSldDmp";
            // 
            // obSubTabPage2
            // 
            this.obSubTabPage2.Appearance = MELTAZA.Vienna.Forms.Controls.OBSubTabPage.CustomTabAppearance.none;
            this.obSubTabPage2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(197)))), ((int)(((byte)(212)))), ((int)(((byte)(232)))));
            this.obSubTabPage2.Controls.Add(this.label3rdMode);
            this.obSubTabPage2.Controls.Add(this.lblSldPrg3);
            this.obSubTabPage2.Controls.Add(this.lblSldDmp3);
            this.obSubTabPage2.Controls.Add(this.sldPrg3);
            this.obSubTabPage2.Controls.Add(this.sldDmp3);
            this.obSubTabPage2.Location = new System.Drawing.Point(4, 29);
            this.obSubTabPage2.Name = "obSubTabPage2";
            this.obSubTabPage2.Size = new System.Drawing.Size(407, 147);
            this.obSubTabPage2.TabIndex = 1;
            this.obSubTabPage2.Text = "3rd";
            // 
            // label3rdMode
            // 
            this.label3rdMode.AutoSize = true;
            this.label3rdMode.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.label3rdMode.Location = new System.Drawing.Point(3, 9);
            this.label3rdMode.Name = "label3rdMode";
            this.label3rdMode.Size = new System.Drawing.Size(84, 15);
            this.label3rdMode.TabIndex = 14;
            this.label3rdMode.Text = "label3rdMode";
            // 
            // lblSldPrg3
            // 
            this.lblSldPrg3.AutoSize = true;
            this.lblSldPrg3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblSldPrg3.Location = new System.Drawing.Point(3, 91);
            this.lblSldPrg3.Name = "lblSldPrg3";
            this.lblSldPrg3.Size = new System.Drawing.Size(58, 15);
            this.lblSldPrg3.TabIndex = 13;
            this.lblSldPrg3.Text = "lblSldPrg";
            // 
            // lblSldDmp3
            // 
            this.lblSldDmp3.AutoSize = true;
            this.lblSldDmp3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblSldDmp3.Location = new System.Drawing.Point(3, 38);
            this.lblSldDmp3.Name = "lblSldDmp3";
            this.lblSldDmp3.Size = new System.Drawing.Size(64, 15);
            this.lblSldDmp3.TabIndex = 12;
            this.lblSldDmp3.Text = "lblSldDmp";
            // 
            // sldPrg3
            // 
            this.sldPrg3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.sldPrg3.GradientImage = ((System.Drawing.Image)(resources.GetObject("sldPrg3.GradientImage")));
            this.sldPrg3.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.sldPrg3.InternalSliderName = "IncreasedDamping3";
            this.sldPrg3.Location = new System.Drawing.Point(6, 110);
            this.sldPrg3.Margin = new System.Windows.Forms.Padding(4);
            this.sldPrg3.MaxValue = 15;
            this.sldPrg3.MinValue = 1;
            this.sldPrg3.Name = "sldPrg3";
            this.sldPrg3.Size = new System.Drawing.Size(350, 30);
            this.sldPrg3.TabIndex = 11;
            this.sldPrg3.Value = 1;
            this.sldPrg3.ValueChanged += new System.EventHandler<MELTAZA.ELNOREN.Editors.ZenvaLiaControls.ValueChangedEventArgs>(this.sldD_ValueChanged);
            // 
            // sldDmp3
            // 
            this.sldDmp3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.sldDmp3.GradientImage = ((System.Drawing.Image)(resources.GetObject("sldDmp3.GradientImage")));
            this.sldDmp3.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.sldDmp3.InternalSliderName = "BasicFlexion3";
            this.sldDmp3.Location = new System.Drawing.Point(6, 57);
            this.sldDmp3.Margin = new System.Windows.Forms.Padding(4);
            this.sldDmp3.MaxValue = 15;
            this.sldDmp3.MinValue = 1;
            this.sldDmp3.Name = "sldDmp3";
            this.sldDmp3.Size = new System.Drawing.Size(350, 30);
            this.sldDmp3.TabIndex = 9;
            this.sldDmp3.Value = 1;
            this.sldDmp3.ValueChanged += new System.EventHandler<MELTAZA.ELNOREN.Editors.ZenvaLiaControls.ValueChangedEventArgs>(this.sldDmp_ValueChanged);
            // 
            // lblText
            // 
            this.lblText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblText.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblText.Location = new System.Drawing.Point(10, 264);
            this.lblText.Name = "lblText";
            this.lblText.Size = new System.Drawing.Size(383, 15);
            this.lblText.TabIndex = 14;
            this.lblText.Text = "lblText";
            // 
            // lblMaxAngle
            // 
            this.lblMaxAngle.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblMaxAngle.Location = new System.Drawing.Point(253, 478);
            this.lblMaxAngle.Name = "lblMaxAngle";
            this.lblMaxAngle.Size = new System.Drawing.Size(134, 17);
            this.lblMaxAngle.TabIndex = 13;
            this.lblMaxAngle.Text = "lblMaxAngle";
            // 
            // lblMaxDmp
            // 
            this.lblMaxDmp.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblMaxDmp.Location = new System.Drawing.Point(253, 523);
            this.lblMaxDmp.Name = "lblMaxDmp";
            this.lblMaxDmp.Size = new System.Drawing.Size(158, 15);
            this.lblMaxDmp.TabIndex = 12;
            this.lblMaxDmp.Text = "lblMaxDmp";
            this.lblMaxDmp.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblMinDmp
            // 
            this.lblMinDmp.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblMinDmp.Location = new System.Drawing.Point(253, 505);
            this.lblMinDmp.Name = "lblMinDmp";
            this.lblMinDmp.Size = new System.Drawing.Size(158, 15);
            this.lblMinDmp.TabIndex = 11;
            this.lblMinDmp.Text = "lblMinDmp";
            this.lblMinDmp.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pbMin
            // 
            this.pbMin.BackColor = System.Drawing.Color.Lime;
            this.pbMin.Location = new System.Drawing.Point(228, 509);
            this.pbMin.Name = "pbMin";
            this.pbMin.Size = new System.Drawing.Size(23, 12);
            this.pbMin.TabIndex = 10;
            this.pbMin.TabStop = false;
            // 
            // pbMax
            // 
            this.pbMax.BackColor = System.Drawing.Color.Red;
            this.pbMax.Location = new System.Drawing.Point(228, 527);
            this.pbMax.Name = "pbMax";
            this.pbMax.Size = new System.Drawing.Size(23, 11);
            this.pbMax.TabIndex = 9;
            this.pbMax.TabStop = false;
            // 
            // dampingShadow1
            // 
            this.dampingShadow1.DampingProgression = 50;
            this.dampingShadow1.Location = new System.Drawing.Point(13, 325);
            this.dampingShadow1.Margin = new System.Windows.Forms.Padding(4);
            this.dampingShadow1.Name = "dampingShadow1";
            this.dampingShadow1.PictureType = DampingShadow.PicType.CLeg3rdMode;
            this.dampingShadow1.Size = new System.Drawing.Size(213, 210);
            this.dampingShadow1.StartDamping = 0;
            this.dampingShadow1.TabIndex = 2;
            // 
            // btnBike
            // 
            this.btnBike.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnBike.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnBike.Location = new System.Drawing.Point(32, 408);
            this.btnBike.Name = "btnBike";
            this.btnBike.Size = new System.Drawing.Size(248, 29);
            this.btnBike.TabIndex = 2;
            this.btnBike.Text = "btnBike";
            this.btnBike.UseVisualStyleBackColor = true;
            this.btnBike.Click += new System.EventHandler(this.btnBike_Click);
            // 
            // pnLeft
            // 
            this.pnLeft.Controls.Add(this.pb_leftImage);
            this.pnLeft.Controls.Add(this.lblLeft);
            this.pnLeft.Controls.Add(this.btnStretched);
            this.pnLeft.Controls.Add(this.btnCCSki);
            this.pnLeft.Controls.Add(this.btnSkate);
            this.pnLeft.Controls.Add(this.btnFlexed);
            this.pnLeft.Controls.Add(this.btnBike);
            this.pnLeft.Controls.Add(this.shadowBorder1);
            this.pnLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnLeft.Location = new System.Drawing.Point(0, 0);
            this.pnLeft.Name = "pnLeft";
            this.pnLeft.Size = new System.Drawing.Size(304, 716);
            this.pnLeft.TabIndex = 2;
            // 
            // pb_leftImage
            // 
            this.pb_leftImage.CBraceImage = ((System.Drawing.Image)(resources.GetObject("pb_leftImage.CBraceImage")));
            this.pb_leftImage.CLegImage = ((System.Drawing.Image)(resources.GetObject("pb_leftImage.CLegImage")));
            this.pb_leftImage.CompactImage = null;
            this.pb_leftImage.FaceliftImage = ((System.Drawing.Image)(resources.GetObject("pb_leftImage.FaceliftImage")));
            this.pb_leftImage.Location = new System.Drawing.Point(32, 54);
            this.pb_leftImage.Margin = new System.Windows.Forms.Padding(4);
            this.pb_leftImage.Name = "pb_leftImage";
            this.pb_leftImage.PictureType = CLegPictureBox.PicType.CLeg3rdMode;
            this.pb_leftImage.Size = new System.Drawing.Size(240, 300);
            this.pb_leftImage.TabIndex = 8;
            // 
            // lblLeft
            // 
            this.lblLeft.AutoSize = true;
            this.lblLeft.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblLeft.Location = new System.Drawing.Point(30, 381);
            this.lblLeft.Name = "lblLeft";
            this.lblLeft.Size = new System.Drawing.Size(42, 15);
            this.lblLeft.TabIndex = 7;
            this.lblLeft.Text = "lblLeft";
            // 
            // btnStretched
            // 
            this.btnStretched.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnStretched.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnStretched.Location = new System.Drawing.Point(32, 549);
            this.btnStretched.Name = "btnStretched";
            this.btnStretched.Size = new System.Drawing.Size(248, 29);
            this.btnStretched.TabIndex = 6;
            this.btnStretched.Text = "btnStretched";
            this.btnStretched.UseVisualStyleBackColor = true;
            this.btnStretched.Click += new System.EventHandler(this.btnStretched_Click);
            // 
            // btnCCSki
            // 
            this.btnCCSki.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnCCSki.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnCCSki.Location = new System.Drawing.Point(32, 514);
            this.btnCCSki.Name = "btnCCSki";
            this.btnCCSki.Size = new System.Drawing.Size(248, 29);
            this.btnCCSki.TabIndex = 5;
            this.btnCCSki.Text = "btnCCSki";
            this.btnCCSki.UseVisualStyleBackColor = true;
            this.btnCCSki.Click += new System.EventHandler(this.btnCCSki_Click);
            // 
            // btnSkate
            // 
            this.btnSkate.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSkate.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnSkate.Location = new System.Drawing.Point(32, 478);
            this.btnSkate.Name = "btnSkate";
            this.btnSkate.Size = new System.Drawing.Size(248, 29);
            this.btnSkate.TabIndex = 4;
            this.btnSkate.Text = "btnSkate";
            this.btnSkate.UseVisualStyleBackColor = true;
            this.btnSkate.Click += new System.EventHandler(this.btnSkate_Click);
            // 
            // btnFlexed
            // 
            this.btnFlexed.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnFlexed.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnFlexed.Location = new System.Drawing.Point(32, 443);
            this.btnFlexed.Name = "btnFlexed";
            this.btnFlexed.Size = new System.Drawing.Size(248, 29);
            this.btnFlexed.TabIndex = 3;
            this.btnFlexed.Text = "btnFlexed";
            this.btnFlexed.UseVisualStyleBackColor = true;
            this.btnFlexed.Click += new System.EventHandler(this.btnFlexed_Click);
            // 
            // shadowBorder1
            // 
            this.shadowBorder1.BorderColorDisabled = System.Drawing.Color.Gray;
            this.shadowBorder1.BorderColorEnabled = System.Drawing.Color.White;
            this.shadowBorder1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.shadowBorder1.Location = new System.Drawing.Point(32, 54);
            this.shadowBorder1.Name = "shadowBorder1";
            this.shadowBorder1.Size = new System.Drawing.Size(245, 305);
            this.shadowBorder1.TabIndex = 1;
            // 
            // pnRight
            // 
            this.pnRight.Controls.Add(this.panel2);
            this.pnRight.Controls.Add(this.wzdNext);
            this.pnRight.Controls.Add(this.pInfo);
            this.pnRight.Controls.Add(this.lblToeHeel);
            this.pnRight.Controls.Add(this.lblKnee);
            this.pnRight.Controls.Add(this.toeHeelShadow1);
            this.pnRight.Controls.Add(this.kneeArcShadow1);
            this.pnRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnRight.Location = new System.Drawing.Point(728, 0);
            this.pnRight.Name = "pnRight";
            this.pnRight.Size = new System.Drawing.Size(281, 716);
            this.pnRight.TabIndex = 5;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.White;
            this.panel2.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1, 716);
            this.panel2.TabIndex = 22;
            // 
            // wzdNext
            // 
            this.wzdNext.AutoSize = true;
            this.wzdNext.BorderColor = System.Drawing.Color.White;
            this.wzdNext.ButtonColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(74)))), ((int)(((byte)(35)))));
            this.wzdNext.CIText = "Next";
            this.wzdNext.CornerRadius = 5;
            this.wzdNext.Cursor = System.Windows.Forms.Cursors.Hand;
            this.wzdNext.Location = new System.Drawing.Point(32, 538);
            this.wzdNext.Mode = MELTAZA.ELNOREN.Editors.ZenvaLiaControls.CIButton.Modes.Rounded;
            this.wzdNext.Name = "wzdNext";
            this.wzdNext.ShadowColor = System.Drawing.Color.FromArgb(((int)(((byte)(65)))), ((int)(((byte)(65)))), ((int)(((byte)(65)))));
            this.wzdNext.Size = new System.Drawing.Size(213, 40);
            this.wzdNext.TabIndex = 21;
            this.wzdNext.TextColor = System.Drawing.Color.White;
            this.wzdNext.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btnNext_MouseClick);
            // 
            // pInfo
            // 
            this.pInfo.Controls.Add(this.batteryState);
            this.pInfo.Controls.Add(this.pbHelp);
            this.pInfo.Controls.Add(this.connectionState);
            this.pInfo.Location = new System.Drawing.Point(32, 35);
            this.pInfo.Name = "pInfo";
            this.pInfo.Size = new System.Drawing.Size(213, 38);
            this.pInfo.TabIndex = 17;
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
            this.lblToeHeel.TabIndex = 16;
            this.lblToeHeel.Text = "lblToeHeel";
            // 
            // lblKnee
            // 
            this.lblKnee.AutoSize = true;
            this.lblKnee.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblKnee.Location = new System.Drawing.Point(28, 73);
            this.lblKnee.Name = "lblKnee";
            this.lblKnee.Size = new System.Drawing.Size(49, 15);
            this.lblKnee.TabIndex = 15;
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
            this.toeHeelShadow1.MaxLoadColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.toeHeelShadow1.MaxLoadColorDis = System.Drawing.Color.LightGray;
            this.toeHeelShadow1.MaxLoadPercentage = 50D;
            this.toeHeelShadow1.Name = "toeHeelShadow1";
            this.toeHeelShadow1.NoLoadColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.toeHeelShadow1.NoLoadColorDis = System.Drawing.Color.WhiteSmoke;
            this.toeHeelShadow1.PictureType = ToeHeelShadow.PicType.CLeg3rdMode;
            this.toeHeelShadow1.Size = new System.Drawing.Size(213, 205);
            this.toeHeelShadow1.TabIndex = 14;
            this.toeHeelShadow1.ZeroSettingOK = true;
            // 
            // kneeArcShadow1
            // 
            this.kneeArcShadow1.AllowZeroSetting = false;
            this.kneeArcShadow1.Angle = 0D;
            this.kneeArcShadow1.AngleSchleppzeiger = 0D;
            this.kneeArcShadow1.ArcNinetyColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.kneeArcShadow1.ArcNinetyColorDis = System.Drawing.Color.LightGray;
            this.kneeArcShadow1.ArcZeroColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.kneeArcShadow1.ArcZeroColorDis = System.Drawing.Color.LightGray;
            this.kneeArcShadow1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.kneeArcShadow1.BorderColorDisabled = System.Drawing.Color.Gray;
            this.kneeArcShadow1.BorderColorEnabled = System.Drawing.Color.White;
            this.kneeArcShadow1.BowColor = System.Drawing.Color.Gray;
            this.kneeArcShadow1.BowColorDis = System.Drawing.Color.DarkGray;
            this.kneeArcShadow1.Enabled = false;
            this.kneeArcShadow1.LegImg = ((System.Drawing.Image)(resources.GetObject("kneeArcShadow1.LegImg")));
            this.kneeArcShadow1.LegImgDis = ((System.Drawing.Image)(resources.GetObject("kneeArcShadow1.LegImgDis")));
            this.kneeArcShadow1.Location = new System.Drawing.Point(32, 92);
            this.kneeArcShadow1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.kneeArcShadow1.Name = "kneeArcShadow1";
            this.kneeArcShadow1.PictureType = KneeArcShadow.PicType.CLeg3rdMode;
            this.kneeArcShadow1.Size = new System.Drawing.Size(213, 210);
            this.kneeArcShadow1.TabIndex = 13;
            this.kneeArcShadow1.ZeroSettingOK = true;
            // 
            // tmr_2NdMode
            // 
            this.tmr_2NdMode.Tick += new System.EventHandler(this.tmr_2NdMode_Tick);
            // 
            // SecondModeEditor
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.pnMiddle);
            this.Controls.Add(this.pnRight);
            this.Controls.Add(this.pnLeft);
            this.Font = new System.Drawing.Font("Arial", 9F);
            this.Name = "SecondModeEditor";
            this.Size = new System.Drawing.Size(1009, 716);
            this.pnMiddle.ResumeLayout(false);
            this.obSubTab1.ResumeLayout(false);
            this.obSubTabPage1.ResumeLayout(false);
            this.obSubTabPage1.PerformLayout();
            this.obSubTabPage2.ResumeLayout(false);
            this.obSubTabPage2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbMin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbMax)).EndInit();
            this.pnLeft.ResumeLayout(false);
            this.pnLeft.PerformLayout();
            this.pnRight.ResumeLayout(false);
            this.pnRight.PerformLayout();
            this.pInfo.ResumeLayout(false);
            this.pInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbHelp)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
