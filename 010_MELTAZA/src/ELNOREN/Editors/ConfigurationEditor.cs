/*
 * A tabbed editor that walks through the configuration pages for the leg type reported by
 * BackgroundEditor.Me, and sends slider changes to the device through
 * BackgroundEditor.Me.SetSliderValue. BecomeActive and BecomeInactive must run in pairs.
 * Activation subscribes to BackgroundEditor and CalcMaxLoadPrecise events, picks pictures, diagram
 * modes and visible pages for the leg type, and loads stored patient values. Deactivation removes
 * the same handlers again. The precise max load measurement is a start/stop toggle around
 * BackgroundEditor's dump, whose result arrives through CalcFinished. The Next button moves
 * through the pages and, on the last one, asks for another editor by name.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MELTAZA.ELNOREN.Editors.ZenvaLiaControls;
using MELTAZA.ELNOREN.Communication;

namespace MELTAZA.ELNOREN.Editors
{
	[LoadableEditorAttribute(true)]
	public class ConfigurationEditor : MELTAZA.ELNOREN.Editors.BaseEditor
	{

		#region Überschriebene Eigenschaften Texteditoren und Displayname der Editors
		/// <summary>
		/// display name of editor
		/// </summary>
		public override string MyDisplayName
		{
			get
			{
                // The shown name comes from text entry 300 through the translation lookup rather
                // than from a literal.
                return GetTranslation(300);				
			}
		}

		/// <summary>
		/// internal name of editor (don't change)
		/// </summary>
		public override string MyName
		{
			get
			{
				// This is the fixed identifier, not the shown name. btnNext_MouseClick asks for
				// other editors by strings of the same form.
				return "Configuration Editor";
			}
		}

		/// <summary>
		/// (current) name of textdatabase
		/// </summary>
		protected override string TextDBFilename
		{
			get
			{
                // Both CBrace variants read their own text file. Every other leg type, Undefined
                // included, shares the second file.
                if (BackgroundEditor.Me.CLegType == MELTAZA.ELNOREN.Communication.cLegTypes.CBrace || BackgroundEditor.Me.CLegType == MELTAZA.ELNOREN.Communication.cLegTypes.CBraceUndefined)
                {
					return "CBraceText.dat";
				}
				else
				{
					return "ZenvaLiaText.dat";
				}
			}
		}

		/// <summary>
		/// if TextDBFilename is XML then return true
		/// </summary>
		protected override bool TextDBXML
		{
			get
			{
                // Both possible text files are read as XML.
                return true;
			}
		}

		public override bool EditorTabVisible
		{
			get
			{
				// The tab is offered for any license job except invalid.
				if (BackgroundEditor.Me.LJob != License.LicenseJob.invalid)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}
		#endregion
		
		#region Initialize (Constructor)
        public ConfigurationEditor()
        {
            // All controls must exist before BecomeActive or TranslateUI touch them.
            InitializeComponent();
		}

		#region Überschriebene Aktivierung der ersten Seite
		/// <summary>
		/// this method has to be called when the editor becomes active
		/// </summary>
		public override void BecomeActive()
		{
			// Each activation starts on the first page and labels the Next button with the second
			// page's text, so at least two pages are expected to be present.
			ciSubTab1.SelectedIndex = 0;
			wzdNext.CIText = ciSubTab1.TabPages[1].Text;

			// register to receive events on changing slider values
            BackgroundEditor.Me.SliderChanged += new BackgroundEditor.SliderChangedDelegate(Me_SliderChanged);
			// register to receive events on connection changes
            BackgroundEditor.Me.ConnectionChanged += new BackgroundEditor.ConnectionChangedDelegate(Me_ConnectionChanged);
			// register to receive events on changing knee angle
			BackgroundEditor.Me.KneeAngleChanged += new BackgroundEditor.KneeAngleChangedDelegate(Me_KneeAngleChanged);
			// register to receive events on changing toe heel load
			BackgroundEditor.Me.ToeHeelLoadChanged += new BackgroundEditor.ToeHeelLoadChangedDelegate(Me_ToeHeelLoadChanged);
            // register to receive events on changing mlp valid steps
			CalcMaxLoadPrecise.ValidStepsChanged += new CalcMaxLoadPrecise.ValidStepsChangedDelegate(CalcMaxLoadPrecise_ValidStepsChanged);
            // register to receive event on max load precise value
			CalcMaxLoadPrecise.CalcFinished += new CalcMaxLoadPrecise.CalcFinishedDelegate(CalcMaxLoadPrecise_CalcFinished);
			//set shadow typ
			switch (BackgroundEditor.Me.CLegType)
			{
				// Undefined and CompactNeu share the Compact pictures. They differ only in the
				// dynamic factor mode chosen below.
				case MELTAZA.ELNOREN.Communication.cLegTypes.Undefined:
				case MELTAZA.ELNOREN.Communication.cLegTypes.CompactNeu:
					kneeArcShadow1.PictureType = KneeArcShadow.Image_type.Compact;

                    //CPB Pictures
                    cpb_Extension.PictureType =     MELTAZA.ELNOREN.Editors.ZenvaLiaControls.CLegPictureBox.Image_type.Compact;
                    cpb_Flexion.PictureType =       MELTAZA.ELNOREN.Editors.ZenvaLiaControls.CLegPictureBox.Image_type.Compact;
                    cpb_MaxLoadP.PictureType =      MELTAZA.ELNOREN.Editors.ZenvaLiaControls.CLegPictureBox.Image_type.Compact;
                    cpb_MaxLoadR.PictureType =      MELTAZA.ELNOREN.Editors.ZenvaLiaControls.CLegPictureBox.Image_type.Compact;
                    cpb_StandingP.PictureType =     MELTAZA.ELNOREN.Editors.ZenvaLiaControls.CLegPictureBox.Image_type.Compact;
                    cpb_StandingR.PictureType =     MELTAZA.ELNOREN.Editors.ZenvaLiaControls.CLegPictureBox.Image_type.Compact;
                    cpb_SwingPhase.PictureType =    MELTAZA.ELNOREN.Editors.ZenvaLiaControls.CLegPictureBox.Image_type.Compact;
                    cpb_Yielding.PictureType =      MELTAZA.ELNOREN.Editors.ZenvaLiaControls.CLegPictureBox.Image_type.Compact;

					if (BackgroundEditor.Me.CLegType == MELTAZA.ELNOREN.Communication.cLegTypes.Undefined)
					{
						dynamicFactorShadow1.Simple = DynamicFactor.CLegType.CLegUndefined;
						dynamicFactorShadow2.Simple = DynamicFactor.CLegType.CLegUndefined;
					}
					else
					{
						dynamicFactorShadow1.Simple = DynamicFactor.CLegType.CLegCompact;
						dynamicFactorShadow2.Simple = DynamicFactor.CLegType.CLegCompact;
					}
					break;
                // These three types use the Standard pictures and diagram mode. setTabVisibilty
                // also hides their swing phase page.
                case MELTAZA.ELNOREN.Communication.cLegTypes.CLeg2ndMode:
                case MELTAZA.ELNOREN.Communication.cLegTypes.CLeg2ndStandMode:
				case MELTAZA.ELNOREN.Communication.cLegTypes.CLegBasic:
					kneeArcShadow1.PictureType = KneeArcShadow.Image_type.Standard;

                    //CPB Pictures
                    cpb_Extension.PictureType =     MELTAZA.ELNOREN.Editors.ZenvaLiaControls.CLegPictureBox.Image_type.Standard;
                    cpb_Flexion.PictureType =       MELTAZA.ELNOREN.Editors.ZenvaLiaControls.CLegPictureBox.Image_type.Standard;
                    cpb_MaxLoadP.PictureType =      MELTAZA.ELNOREN.Editors.ZenvaLiaControls.CLegPictureBox.Image_type.Standard;
                    cpb_MaxLoadR.PictureType =      MELTAZA.ELNOREN.Editors.ZenvaLiaControls.CLegPictureBox.Image_type.Standard;
                    cpb_StandingP.PictureType =     MELTAZA.ELNOREN.Editors.ZenvaLiaControls.CLegPictureBox.Image_type.Standard;
                    cpb_StandingR.PictureType =     MELTAZA.ELNOREN.Editors.ZenvaLiaControls.CLegPictureBox.Image_type.Standard;
                    cpb_SwingPhase.PictureType =    MELTAZA.ELNOREN.Editors.ZenvaLiaControls.CLegPictureBox.Image_type.Standard;
                    cpb_Yielding.PictureType =      MELTAZA.ELNOREN.Editors.ZenvaLiaControls.CLegPictureBox.Image_type.Standard;

					dynamicFactorShadow1.Simple = DynamicFactor.CLegType.CLegStandard;
                    dynamicFactorShadow2.Simple = DynamicFactor.CLegType.CLegStandard;
					break;
				// Only this case sets toeHeelShadow1's picture. In the other cases it keeps
				// whatever it had before, which starts as the designer's Facelift.
				case MELTAZA.ELNOREN.Communication.cLegTypes.CBrace:
                case MELTAZA.ELNOREN.Communication.cLegTypes.CBraceUndefined:
					kneeArcShadow1.PictureType = KneeArcShadow.Image_type.CBrace;
					toeHeelShadow1.PictureType = ToeHeelShadow.Image_type.CBrace;

                    //CPB Pictures
                    cpb_Extension.PictureType =     MELTAZA.ELNOREN.Editors.ZenvaLiaControls.CLegPictureBox.Image_type.CBrace;
                    cpb_Flexion.PictureType =       MELTAZA.ELNOREN.Editors.ZenvaLiaControls.CLegPictureBox.Image_type.CBrace;
                    cpb_MaxLoadP.PictureType =      MELTAZA.ELNOREN.Editors.ZenvaLiaControls.CLegPictureBox.Image_type.CBrace;
                    cpb_MaxLoadR.PictureType =      MELTAZA.ELNOREN.Editors.ZenvaLiaControls.CLegPictureBox.Image_type.CBrace;
                    cpb_StandingP.PictureType =     MELTAZA.ELNOREN.Editors.ZenvaLiaControls.CLegPictureBox.Image_type.CBrace;
                    cpb_StandingR.PictureType =     MELTAZA.ELNOREN.Editors.ZenvaLiaControls.CLegPictureBox.Image_type.CBrace;
                    cpb_SwingPhase.PictureType =    MELTAZA.ELNOREN.Editors.ZenvaLiaControls.CLegPictureBox.Image_type.CBrace;
                    cpb_Yielding.PictureType =      MELTAZA.ELNOREN.Editors.ZenvaLiaControls.CLegPictureBox.Image_type.CBrace;
					
					dynamicFactorShadow1.Simple = DynamicFactor.CLegType.CLegCBrace;
                    dynamicFactorShadow2.Simple = DynamicFactor.CLegType.CLegCBrace;
					
					//hide all controls of auto maxload because it's not used in cLegCBrace
					lbRestartMLP.Visible = false;
					btnRestartMLP.Visible = false;
					lbRemainingStepsMLP.Visible = false;
					lbRecommendedMLP.Visible = false;
					lbConfirmMLP.Visible = false;
					lbCounterMLP.Visible = false;
					btnConfirmMLP.Visible = false;
					lbValueMLP.Visible = false;
					ExpandBoxMLP.Visible = false;
					// For CBrace the automatic measurement is replaced by a plain slider on the
					// same page. The other cases do not undo these Visible changes, so they
					// persist for the life of this editor instance.
					lblSliderMLP.Visible = true;
					sldMPL_CBR.Visible = true;
					break;
				// Every other leg type, CLegFacelift included, lands here. Neither
				// dynamicFactorShadow's Simple is set in this case, so they keep their designer
				// default or the value a previous activation left.
				default:
					kneeArcShadow1.PictureType = KneeArcShadow.Image_type.Facelift;

                    //CPB Pictures
                    cpb_Extension.PictureType =     MELTAZA.ELNOREN.Editors.ZenvaLiaControls.CLegPictureBox.Image_type.Facelift;
                    cpb_Flexion.PictureType =       MELTAZA.ELNOREN.Editors.ZenvaLiaControls.CLegPictureBox.Image_type.Facelift;
                    cpb_MaxLoadP.PictureType =      MELTAZA.ELNOREN.Editors.ZenvaLiaControls.CLegPictureBox.Image_type.Facelift;
                    cpb_MaxLoadR.PictureType =      MELTAZA.ELNOREN.Editors.ZenvaLiaControls.CLegPictureBox.Image_type.Facelift;
                    cpb_StandingP.PictureType =     MELTAZA.ELNOREN.Editors.ZenvaLiaControls.CLegPictureBox.Image_type.Facelift;
                    cpb_StandingR.PictureType =     MELTAZA.ELNOREN.Editors.ZenvaLiaControls.CLegPictureBox.Image_type.Facelift;
                    cpb_SwingPhase.PictureType =    MELTAZA.ELNOREN.Editors.ZenvaLiaControls.CLegPictureBox.Image_type.Facelift;
                    cpb_Yielding.PictureType =      MELTAZA.ELNOREN.Editors.ZenvaLiaControls.CLegPictureBox.Image_type.Facelift;

					break;
			}
			// set values at begin of editor
			batteryState.Value = BackgroundEditor.Me.BatteryValue;
			connectionState.Value = BackgroundEditor.Me.ConnectionState;
			// The gauges are seeded from the last values BackgroundEditor holds, so they do not
			// wait for the next change event.
			kneeArcShadow1.Angle = BackgroundEditor.Me.KneeAngle;
			toeHeelShadow1.MaxLoadPercentage = BackgroundEditor.Me.MaxToeHeelLoad;
			// Tabs entsprechend des CLegType aus und einblenden
			setTabVisibilty();
			// Farben der Slider setzen: wir starten beim auflisteten Slider
			SetColoredSliderValues(this);
			// Inputs are enabled only when the zero setting reports OKNoError. Only in that case
			// are the two damping diagrams seeded from the current slider positions.
			if (BackgroundEditor.Me.ZeroSetting == ZeroSetting.OKNoError)
			{
					ActivateControls(this);
					// sldFlx2 supplies the no-damping angle and sldFlx the dynamic factor of the
					// flexion diagram. sldSP supplies the value of the swing phase diagram.
					dynamicFactorShadow1.NoDampingAngle = sldFlx2.Value;
					dynamicFactorShadow1.SliderValue = sldFlx.Value;
					dynamicFactorShadow2.SliderValue = sldSP.Value;
			}
			else
			{
				DeactivateControls(this);
			}
            try
            {
                // Job values are stored as "<number> <unit>", the same form
                // btnAcceptValuesMLR_Click writes. For example, "27 cm" yields 27 from the text
                // before the first space.
                numUDFootSizeMLR.Value = int.Parse(MyDataBlob.GetJobValue("FootSize").ToString().Substring(0, MyDataBlob.GetJobValue("FootSize").ToString().IndexOf(" ")));
                // The unit is set before the weight. If the unit changes, SelectedIndexChanged
                // runs numIndexChanged, which converts the old number. The next line then
                // overwrites the result with the stored number.
                cbWeightUnitMLR.SelectedItem = MyDataBlob.GetJobValue("PatientWeight").ToString().Substring(MyDataBlob.GetJobValue("PatientWeight").ToString().IndexOf(" ") + 1);
                numUDWeightMLR.Value = int.Parse(MyDataBlob.GetJobValue("PatientWeight").ToString().Substring(0, MyDataBlob.GetJobValue("PatientWeight").ToString().IndexOf(" ")));
            }
            catch (Exception)
            {
                // A missing value, a value without a space (IndexOf gives -1 and Substring
                // throws), a non-numeric part, or a number above a control's Maximum all end here.
                // Both fields are then zeroed.
                numUDFootSizeMLR.Value = 0;
                numUDWeightMLR.Value = 0;
            }


            // The base activation runs only after this editor's controls are configured.
            base.BecomeActive();
		}

        /// <summary>
        /// Raised when the step measurement delivers its result, and again on every sample after
        /// it: only the first ends the running dump (samples already received would start it anew).
        /// </summary>
        private void CalcMaxLoadPrecise_CalcFinished(int maxValue)
        {
            // The value is shown on every call. The dump is stopped only while the protocol
            // reports it as enabled.
            lbValueMLP.CenterLblText = maxValue.ToString();
            //Dump beenden
            if (BackgroundEditor.Me.com.CLegDumpProtocolEnabled)
            {
                // Calling the click handler while the button shows its running text takes its stop
                // branch. That branch stops the dump, re-enables sldMLP and the confirm button,
                // and restores the start text.
                btRestartMLP_Click_1(this, new EventArgs());
            }
        }

        private void CalcMaxLoadPrecise_ValidStepsChanged(int validSteps)
        {
            // The step count is shown as delivered. tpMaxLoadP_Leave puts it back to "10".
            lbCounterMLP.Text = validSteps.ToString();
        }

        /// <summary>
        /// Pages are hidden per leg type and never shown again here. A leg type that falls in none
        /// of the three groups keeps all eight pages.
        /// </summary>
        private void setTabVisibilty()
        {
            MELTAZA.ELNOREN.Communication.cLegTypes enCLegType;

            enCLegType = BackgroundEditor.Me.CLegType;
            if ((enCLegType == MELTAZA.ELNOREN.Communication.cLegTypes.CLeg2ndMode)
                || (enCLegType == MELTAZA.ELNOREN.Communication.cLegTypes.CLeg2ndStandMode)
                || (enCLegType == MELTAZA.ELNOREN.Communication.cLegTypes.CLegBasic)
                || (enCLegType == MELTAZA.ELNOREN.Communication.cLegTypes.CLegFacelift))
            {
				ciSubTab1.HideTabPage(tbSwingPhase);
            }

            // Undefined and CompactNeu keep only the max load, standing, swing phase and standing
            // phase pages.
            if ((enCLegType == MELTAZA.ELNOREN.Communication.cLegTypes.Undefined) || (enCLegType == MELTAZA.ELNOREN.Communication.cLegTypes.CompactNeu))
            {
                ciSubTab1.HideTabPage(tbExtension);
                ciSubTab1.HideTabPage(tbFlexion);
                ciSubTab1.HideTabPage(tbYielding);
            }

            // CBrace variants lose the swing phase page and the rough max load page. Their max
            // load is set on the precise page through sldMPL_CBR instead.
            if ((enCLegType == MELTAZA.ELNOREN.Communication.cLegTypes.CBrace)
                || (enCLegType == MELTAZA.ELNOREN.Communication.cLegTypes.CBraceUndefined))
            {
				ciSubTab1.HideTabPage(tbSwingPhase);
                ciSubTab1.HideTabPage(tbMaxLoadR);
            }				
        }

        /// <summary>
        /// BecomeActive adds every handler again on each activation. Without this removal, a second
        /// activation would deliver each event twice, and the singleton would keep reaching this
        /// editor while it is hidden. Removing with a new delegate works because delegates compare
        /// equal by target and method.
        /// </summary>
        public override void BecomeInactive()
        {
            if (!BackgroundEditor.IsDispoded) // this check is needed to avoid an exception when the background editor has already been destroyed
            {
                // unregister to receive events om changing slider values
                BackgroundEditor.Me.SliderChanged -= new BackgroundEditor.SliderChangedDelegate(Me_SliderChanged);
                // unregister to receive events on connection changes
                BackgroundEditor.Me.ConnectionChanged -= new BackgroundEditor.ConnectionChangedDelegate(Me_ConnectionChanged);
                // unregister to receive events on changng knee angle
                BackgroundEditor.Me.KneeAngleChanged -= new BackgroundEditor.KneeAngleChangedDelegate(Me_KneeAngleChanged);
                // unregister to receive events on changing toe heel load
                BackgroundEditor.Me.ToeHeelLoadChanged -= new BackgroundEditor.ToeHeelLoadChangedDelegate(Me_ToeHeelLoadChanged);
                // unregister to receive events on max load precise steps
                CalcMaxLoadPrecise.ValidStepsChanged -= new CalcMaxLoadPrecise.ValidStepsChangedDelegate(CalcMaxLoadPrecise_ValidStepsChanged);
                // unregister to receive event on max load precise value
                CalcMaxLoadPrecise.CalcFinished -= new CalcMaxLoadPrecise.CalcFinishedDelegate(CalcMaxLoadPrecise_CalcFinished);
            }
            
            // The base deactivation runs after the handlers are gone.
            base.BecomeInactive();
		}
		#endregion

		#region Events
		private void Me_ToeHeelLoadChanged(double newLoad, double maxLoad, double schleppLoad)
		{
			// The live load, its maximum and schleppLoad are passed unchanged to the toe/heel
			// gauge.
			toeHeelShadow1.LoadPercentage = newLoad;
			toeHeelShadow1.MaxLoadPercentage	= maxLoad;
			toeHeelShadow1.LoadSchleppzeiger = schleppLoad;
		}

		private void Me_KneeAngleChanged(double newAngle, double schleppAngle)
		{
			// The current angle and schleppAngle go straight to the knee gauge.
			kneeArcShadow1.Angle = newAngle;
			kneeArcShadow1.AngleSchleppzeiger = schleppAngle;
		}

		private void Me_ConnectionChanged(MELTAZA.ELNOREN.Communication.ZenvaLiaConnectionState conState)
		{
			// The displayed state is read from BackgroundEditor.Me, not taken from conState.
			// conState only decides the branch below.
			connectionState.Value = BackgroundEditor.Me.ConnectionState;
            if (conState == MELTAZA.ELNOREN.Communication.ZenvaLiaConnectionState.DeviceLost)
            {
                // Resets the text that btRestartMLP_Click_1 tests, so its next click takes the
                // start branch.
                btnRestartMLP.Text = GetTranslation(334);
            }
		}

		/// <summary>
		/// The match is on the slider's internal name, so sliders on other pages or other editors
		/// can update these diagrams too.
		/// </summary>
		private void Me_SliderChanged(Slider changedSlider)
		{
			// setzt beim Laden der Slider-Werte (!only if delayed = 0) auch die ZeroColor
			SetColoredSliderValues(this, changedSlider); // gesetzten Slider nicht zurücksetzen
			if (changedSlider._internalName == "KneeAngleThres")
			{
				// The threshold is scaled down by 1.7. For example, a value of 15 gives about 8.82
				// as the no-damping angle. The current sldFlx value is applied again with it.
				dynamicFactorShadow1.NoDampingAngle = changedSlider._value / 1.7;
				dynamicFactorShadow1.SliderValue = sldFlx.Value;
			}
			else if (changedSlider._internalName == "DynamicFactor")
			{
				dynamicFactorShadow1.SliderValue = changedSlider._value;
			}
			else if (changedSlider._internalName == "SwingPhaseDamping")
			{
				dynamicFactorShadow2.SliderValue = changedSlider._value;
			}
		}
		#endregion

		#endregion
		protected override void TranslateUI()
		{
			// The base translation runs first. The code below then overwrites the texts of this
			// editor's own controls.
			base.TranslateUI ();

			//combobox for changing weight unit
			cbWeightUnitMLR.Items.Clear();
			// Clear resets the selection. Index 0 is the unit numValueChanged uses as is, and
			// index 1 is the unit it multiplies by 0.454. Setting SelectedIndex raises
			// SelectedIndexChanged, so numIndexChanged also runs here.
			cbWeightUnitMLR.Items.Add(GetTranslation(316));
			cbWeightUnitMLR.Items.Add(GetTranslation(309));
			cbWeightUnitMLR.SelectedIndex = 0;

			//  MaxLoadR
			lblHeaderMLR			.Text	= 	GetTranslation(311);
			lblTextMLR				.Text	=	GetTranslation(312);
			lblFootSizeMLR			.Text	=	GetTranslation(313);
			lblWeightMLR			.Text	=	GetTranslation(315);
			lbButtonTextMLR			.Text	=	GetTranslation(319);
			btnAcceptValuesMLR		.Text	=	GetTranslation(314);
			lblSuggestionMLR		.Text	=	GetTranslation(318);
            lblFootSizeCm           .Text   =   GetTranslation(307);

			//  StandingR
			lblHeaderSPR			.Text	=	GetTranslation(321);
			lblTextSPR				.Text	=	GetTranslation(322);
			lblSliderSPR			.Text	=	GetTranslation(323);

			//  MaxLoadP
			lbHeaderMLP				.Text	=	GetTranslation(331);
			lbTextMLP				.Text	=	GetTranslation(332);
			lbRestartMLP			.Text	=	GetTranslation(333);
			btnRestartMLP			.Text	=	GetTranslation(334);
			lbRemainingStepsMLP		.Text	=	GetTranslation(335);
			lbRecommendedMLP		.Text	=	GetTranslation(336);
			lbConfirmMLP			.Text	=	GetTranslation(338);
			btnConfirmMLP           .Text   =   GetTranslation(339);
			ExpandBoxMLP			.HeaderText	=	GetTranslation(337);
			lblSliderMLP			.Text	=	GetTranslation(603);

			//  Flexion
			lblHeaderFlx			.Text	=	GetTranslation(340);
			lblTextFlx				.Text	=	GetTranslation(341);
			lblMinDFlx				.Text	=	GetTranslation(342);
			lblMaxDFlx				.Text	=	GetTranslation(343);
			lblDFSliderFlx			.Text	=	GetTranslation(344);
			ExpandBoxFLX			.HeaderText	=	GetTranslation(345);

			//  Extension
			lblHeaderExt			.Text	=	GetTranslation(351);
			lblTextExt				.Text	=	GetTranslation(352);
			lblSliderExt			.Text	=	GetTranslation(353);

			//  SwingPhase
			lblHeaderSP				.Text	=	GetTranslation(381);
			lblTextSP				.Text	=	GetTranslation(382);
			lblSliderSP				.Text	=	GetTranslation(383);

			//  StandingPhase
			lblHeaderSPP			.Text	=	GetTranslation(361);
			lblTextSPP				.Text	=	GetTranslation(362);
			lblSliderSPP			.Text	=	GetTranslation(363);

			//  Yielding
			lblHeaderYld			.Text	=	GetTranslation(370);
			lblTextYld				.Text	=	GetTranslation(371);
			lblSliderYld			.Text	=	GetTranslation(372);

			//  other controls
			lblKnee					.Text	=	GetTranslation(119);
			lblToeHeel				.Text	=	GetTranslation(120);


			//Tabs
			tbMaxLoadR				.Text	=	GetTranslation(310);
			tbStandingR				.Text	=	GetTranslation(320);
			tpMaxLoadP				.Text	=	GetTranslation(330);
			tbFlexion				.Text	=	GetTranslation(340);
			tbExtension				.Text	=	GetTranslation(350);
			tbSwingPhase			.Text	=	GetTranslation(380);
			tbStandingP				.Text	=	GetTranslation(360);
			tbYielding				.Text	=	GetTranslation(370);

			//OnEvent Actions
			pnMiddleExtension_SizeChanged(this,null);
			pnMiddleFlexion_SizeChanged(this,null);
			pnMiddleMaxLoadP_SizeChanged(this,null);
			pnMiddleMaxLoadR_SizeChanged(this,null);
			pnMiddleStandingP_SizeChanged(this,null);
			pnMiddleStandingR_SizeChanged(this,null);
			pnMiddleYielding_SizeChanged(this,null);
			// Updates the Next caption, because the page texts it copies have just changed.
			SelectedIndexChanged(this,null);
		}

        #region Sizechanged Events
		private void pnMiddleMaxLoadR_SizeChanged(object sender, System.EventArgs e)
		{
            // Controls are stacked from y = 41, and each Top depends on the height of the control
            // above. For example, a 15 px header puts the text at 76, and a 15 px text puts the
            // foot size row at 131.
            int iCount = 41;
			lblHeaderMLR.Top =  iCount;
			iCount += lblHeaderMLR.Height + 20;
			lblTextMLR.Top = iCount;
			iCount += lblTextMLR.Height + 40;
			lblFootSizeMLR.Top = iCount;
			// The numeric box sits 4 px above its label. The weight label below sits 5 px below
			// its row.
			numUDFootSizeMLR.Top = iCount -4;
			lblFootSizeCm.Top = iCount;
			iCount += lblFootSizeMLR.Height + 20;
			lblWeightMLR.Top = iCount + 5;
			numUDWeightMLR.Top = iCount ;
			cbWeightUnitMLR.Top = iCount ;
			iCount += lblWeightMLR.Height + 20;
			lblSuggestionValueMLR.    Top = iCount;
			lblSuggestionMLR.        Top = iCount + 5;
			iCount += lblSuggestionValueMLR.Height + 40;
			lbButtonTextMLR.Top = iCount;
			iCount += lbButtonTextMLR.Height + 40;
			btnAcceptValuesMLR.Top = iCount;
		}
		private void pnMiddleStandingR_SizeChanged(object sender, System.EventArgs e) 
		{
			// Header, text, label and slider are stacked with gaps of 20, 40 and 10 px.
			int iCount = 41;
			lblHeaderSPR.Top = iCount;
			iCount += lblHeaderSPR.Height + 20;
			lblTextSPR.Top = iCount;
            iCount += lblTextSPR.Height + 40;
            lblSliderSPR.Top = iCount;
            iCount += lblSliderSPR.Height + 10;
            sldSPR.Top = iCount;
		}
		private void pnMiddleMaxLoadP_SizeChanged(object sender, System.EventArgs e) 
		{
            // Header and text are placed the same way for every leg type. The branch then lays out
            // either the CBrace slider or the measurement controls.
            int iCount = 41;
			lbHeaderMLP.Top = iCount;
			iCount += lbHeaderMLP.Height + 20;
			lbTextMLP.Top = iCount;
			iCount += lbTextMLP.Height + 10;
			// CBrace variants get the slider 20 px lower and skip the measurement controls, which
			// BecomeActive hides for them.
			if ((BackgroundEditor.Me.CLegType == MELTAZA.ELNOREN.Communication.cLegTypes.CBrace) ||
				(BackgroundEditor.Me.CLegType == MELTAZA.ELNOREN.Communication.cLegTypes.CBraceUndefined))
				{
				iCount += 20;
				lblSliderMLP.Top = iCount;
				iCount += lblSliderMLP.Height + 10;
				sldMPL_CBR.Top = iCount;
			}
			else
			{
				// The restart label and button, then the step counter and value rows beside their
				// labels, then the confirm row and the expand box follow in that order.
				lbRestartMLP.Top = iCount;
				iCount += lbRestartMLP.Height + 10;
				btnRestartMLP.Top = iCount;
				iCount += lbRestartMLP.Height + 40;
				lbRemainingStepsMLP.Top = iCount;
				lbCounterMLP.Top = iCount;
				iCount += lbRemainingStepsMLP.Height + 10;
				lbRecommendedMLP.Top = iCount + 5;
				lbValueMLP.Top = iCount;
				iCount += lbRecommendedMLP.Height + 25;
				lbConfirmMLP.Top = iCount;
				iCount += lbConfirmMLP.Height + 10;
				btnConfirmMLP.Top = iCount;
				iCount += lbConfirmMLP.Height + 30;
				ExpandBoxMLP.Top = iCount;
			}
			// The expand box is resized with the panel's width. For example, 576 px gives 556 px.
			int width = pnMiddleMaxLoadP.Width;
			ExpandBoxMLP.Width = width - 20;
		}
		private void pnMiddleFlexion_SizeChanged(object sender, System.EventArgs e) 
		{
            // The flexion page places the damping diagram between the text and the slider. Its
            // width is handled like the MaxLoadP page's.
            int iCount = 41;
			lblHeaderFlx.Top = iCount;
			iCount += lblHeaderFlx.Height + 20;
			lblTextFlx.Top = iCount;
			iCount += lblTextFlx.Height + 20;
			dynamicFactorShadow1.Top = iCount;
			iCount += dynamicFactorShadow1.Height + 10;
			// At this point iCount is 10 px below the diagram. The legend rows at -50 and -30
			// therefore fall inside the diagram's lower part. For example, with a top of T and a
			// height of 210, they sit at T+170 and T+190.
			lblMinDFlx.Top = iCount - 50;
			pbGreenFlx.Top = iCount - 50;
			lblMaxDFlx.Top = iCount - 30;
			pbRedFlx.Top = iCount - 30;
			lblDFSliderFlx.Top = iCount;
			iCount += lblDFSliderFlx.Height + 10;
			sldFlx.Top = iCount;
            iCount += sldFlx.Height + 20;
			ExpandBoxFLX.Top = iCount;
			int width = pnMiddleFlexion.Width;
			ExpandBoxFLX.Width = width - 20;
		}
		private void pnMiddleExtension_SizeChanged(object sender, System.EventArgs e) 
		{
            // Extension, standing and yielding pages all use this header, text, label, slider
            // stack. Only the yielding page uses a 20 px gap before its slider.
            int iCount = 41;
			lblHeaderExt.Top = iCount;
			iCount += lblHeaderExt.Height + 20;
			lblTextExt.Top = iCount;
			iCount += lblTextExt.Height + 40;
			lblSliderExt.Top = iCount;
            iCount += lblSliderExt.Height + 10;
            sldExt.Top = iCount;
		}
		private void pnMiddleStandingP_SizeChanged(object sender, System.EventArgs e) 
		{
            int iCount = 41;
			lblHeaderSPP.Top = iCount;
			iCount += lblHeaderSPP.Height + 20;
			lblTextSPP.Top = iCount;
            iCount += lblTextSPP.Height + 40;
			lblSliderSPP.Top = iCount;
            iCount += lblSliderSPP.Height + 10;
            sldSPP.Top = iCount;
		}
		private void pnMiddleYielding_SizeChanged(object sender, System.EventArgs e) 
		{
            int iCount = 41;
			lblHeaderYld.Top = iCount;
			iCount += lblHeaderYld.Height + 20;
			lblTextYld.Top = iCount;
			iCount += lblTextYld.Height + 40;
			lblSliderYld.Top = iCount;
            iCount += lblSliderYld.Height + 20;
            sldYld.Top = iCount;
		}
		/// <summary>
		/// This handler is attached to the tab page, not to the inner panel. It stacks the swing
		/// phase diagram above its slider.
		/// </summary>
		private void tbSwingPhase_SizeChanged(object sender, System.EventArgs e) 
		{
            int iCount = 41;
			lblHeaderSP.Top = iCount;
			iCount += lblHeaderSP.Height + 20;
			lblTextSP.Top = iCount;
			iCount += lblTextSP.Height + 40;
			dynamicFactorShadow2.Top = iCount;
			iCount += dynamicFactorShadow2.Height + 20;
			lblSliderSP.Top = iCount;
            iCount += lblSliderSP.Height + 10;
            sldSP.Top = iCount;
		}
        #endregion
	
		#region Aktivierung deaktivierung der Controls

		/// <summary>
		/// Alle relevanten Bedienelemente des Editors werden nach einem erfolgten auf dem Gerät deaktiviert.
		/// Sie werden erst wieder aktiviert für den User, wenn das Gerät geblockt wird.
		/// </summary>
		/// <param name="co">Recoursiev controls aller Controls</param>
		protected override void DeactivateControls(Control co)
		{
			// Schematics
 			kneeArcShadow1.Enabled = false;
			// The gauges, diagrams and rough max load inputs are disabled explicitly. co is then
			// passed on to the base implementation.
			toeHeelShadow1.Enabled = false;
			dynamicFactorShadow1.Enabled = false;
			dynamicFactorShadow2.Enabled = false;


			numUDFootSizeMLR.Enabled = false;
			numUDWeightMLR.Enabled = false;
			cbWeightUnitMLR.Enabled = false;

			base.DeactivateControls(co);
		}

		/// <summary>
		/// Alle relevanten Bedienelemente des Editors werden nach einem erfolgten BECK auf aktiv geschaltet.
		/// Es ist das Pendant zu den deaktivierten Controls.
		/// </summary>
		/// <param name="co">Recoursiev controls aller Controls</param>
		protected override void ActivateControls(Control co)
		{
			//Schematics
			kneeArcShadow1.Enabled = true;
			// Mirrors DeactivateControls control for control, so the two must be changed together.
			toeHeelShadow1.Enabled = true;
			dynamicFactorShadow1.Enabled = true;
			dynamicFactorShadow2.Enabled = true;

			numUDFootSizeMLR.Enabled = true;
			numUDWeightMLR.Enabled = true;
			cbWeightUnitMLR.Enabled = true;

			base.ActivateControls(co);
		}

		#endregion

		#region Events and Methods
        /// <summary>
        /// Schätzungsberechnung für Maximallast
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void numValueChanged(object sender, System.EventArgs e)
		{
			// The suggestion is 0.0222942 × weight × foot size + 144, then raised by 4%. For
			// example, 80 and 27 give 192.16, then 199.84, shown as 200. Convert.ToInt32 rounds to
			// nearest.
			double iWeight = 0;
			double iFootsize = System.Convert.ToDouble(numUDFootSizeMLR.Value);

			iWeight = System.Convert.ToDouble(numUDWeightMLR.Value);
			
			if (cbWeightUnitMLR.SelectedIndex == 1)
			{
				iWeight = iWeight * 0.454;
                // Index 1 allows up to 300 and index 0 up to 136. numIndexChanged keeps the same
                // pairing.
                numUDWeightMLR.Maximum = 300;
			}
            else
            {
                numUDWeightMLR.Maximum = 136;
            }
            double iSuggestionValueMLR=0;
            if (iWeight == 0 || iFootsize==0)
            {
                iSuggestionValueMLR = 0;
            }
            else
            { 
                iSuggestionValueMLR = 0.0222942*iWeight*iFootsize+144;
            }
            iSuggestionValueMLR = iSuggestionValueMLR * 1.04;
            // Any result outside 128..255 is shown as 0. A zero weight or foot size also ends as 0
            // here, because 0 × 1.04 stays below 128.
            if (iSuggestionValueMLR < 128 || iSuggestionValueMLR > 255) iSuggestionValueMLR = 0;
			lblSuggestionValueMLR.CenterLblText = System.Convert.ToInt32( iSuggestionValueMLR).ToString();
		}

        /// <summary>
        /// deals with index changed events of weightunits
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void numIndexChanged(object sender, System.EventArgs e)
		{
			double iWeight = 0;
			// Converts the number already entered when the unit changes, so the weight keeps its
			// meaning.
			iWeight = System.Convert.ToDouble(numUDWeightMLR.Value);
			if (cbWeightUnitMLR.SelectedIndex==1)
			{
                // Maximum is raised before Value is set, so the converted value fits. For example,
                // 136 / 0.454 ≈ 299.6 rounds to 300, and 300 × 0.454 ≈ 136.2 rounds to 136 under
                // the other branch's maximum.
                numUDWeightMLR.Maximum = 300;
                numUDWeightMLR.Value = System.Convert.ToInt16(iWeight / 0.454);
		    }
			else
			{
                numUDWeightMLR.Maximum = 136;
                numUDWeightMLR.Value = System.Convert.ToInt16(iWeight * 0.454);
			}
			// Setting Value only raises ValueChanged if the number changed, so the suggestion is
			// recomputed here in any case.
			numValueChanged(this, null);
		}

        /// <summary>
        /// sets MaxToeHeelLoad and all other dependend fields after suggestion is accepted
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void btnAcceptValuesMLR_Click(object sender, System.EventArgs e)
		{
			// The label only ever holds an integer written by numValueChanged or the designer's
			// "0", so the parse succeeds. The suggestion is accepted only inside sldMLP's current
			// MinValue..MaxValue.
			int iSuggestion = int.Parse(lblSuggestionValueMLR.CenterLblText);
			if (iSuggestion >= sldMLP.MinValue && iSuggestion <= sldMLP.MaxValue)
			{
				// Both values are stored as "<number> <unit>", the form BecomeActive splits at the
				// first space when reading them back.
				this.SetJobValue("FootSize", string.Format("{0} {1}", this.numUDFootSizeMLR.Value, lblFootSizeCm.Text), MELTAZA.ELNOREN.Data.Category.Patient);
				this.SetJobValue("PatientWeight" , string.Format("{0} {1}", this.numUDWeightMLR.Value, this.cbWeightUnitMLR.SelectedItem.ToString()), MELTAZA.ELNOREN.Data.Category.Patient);
				BackgroundEditor.Me.SetSliderValue("MaxToeHeelLoad", System.Convert.ToInt32(lblSuggestionValueMLR.CenterLblText));
                // sldMLP is disabled once the value has been sent, the same as after a slider move
                // in sld_ValueChanged.
                sldMLP.Enabled = false;
			}
		}

        /// <summary>
        /// deals with click events of restart button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void btRestartMLP_Click_1(object sender, System.EventArgs e)
		{
			// The running state is held only in the button text. Translation 334 means idle, and
			// any other text means a measurement is running.
			if (btnRestartMLP.Text == GetTranslation(334))//restart
			{
                // Starting locks the manual slider and the confirm button, starts the automatic
                // calculation from the current sldMLP value, and begins the dump.
                sldMLP.Enabled = false;
                btnConfirmMLP.Enabled = false;
				CalcMaxLoadPrecise.g_MAX_RuleInterpreter = true;
				CalcMaxLoadPrecise.g_max_StartAutomatik(sldMLP.Value);
				BackgroundEditor.Me.StartDump();
				btnRestartMLP.Text = GetTranslation(308);
			}
			else
			{
				// Stopping ends the dump and unlocks the slider and confirm button. The value
				// already shown in lbValueMLP is kept.
				BackgroundEditor.Me.StopDump();
                sldMLP.Enabled = true;
                btnConfirmMLP.Enabled = true;
				btnRestartMLP.Text = GetTranslation(334);
			}
		}

        /// <summary>
        /// changes the selected tab and writes the next tabs name in the wzdNext
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnNext_MouseClick(object sender, MouseEventArgs e)
		{
			// On the last page a switch to the next editor is requested by name, chosen by leg
			// type. The index is still advanced below.
			if (ciSubTab1.SelectedIndex+1 == ciSubTab1.TabPages.Count)
			{
                //Load the next Editor
                switch (BackgroundEditor.Me.CLegType)
                {
                    // CompactNeu goes to the StandMode editor. CLeg2ndMode, CLeg2ndStandMode,
                    // CLegFacelift and CBrace go to the 2nd Mode editor. Every other type,
                    // CBraceUndefined and CLegBasic included, goes to the overview.
                    case MELTAZA.ELNOREN.Communication.cLegTypes.CompactNeu:
                        OnTabSwitchRequest(new TabSwitchRequestedEventArgs("StandMode Editor"));
                        break;
                    case MELTAZA.ELNOREN.Communication.cLegTypes.CLeg2ndMode:
                    case MELTAZA.ELNOREN.Communication.cLegTypes.CLeg2ndStandMode:
                    case MELTAZA.ELNOREN.Communication.cLegTypes.CLegFacelift:
                    case MELTAZA.ELNOREN.Communication.cLegTypes.CBrace:
                        OnTabSwitchRequest(new TabSwitchRequestedEventArgs("2nd Mode Editor"));
                        break;
                    default:
                        OnTabSwitchRequest(new TabSwitchRequestedEventArgs("Overview Editor"));
                        break;
                }
			}

            ciSubTab1.SelectedIndex += 1;
            // While a page follows, the caption is that page's tab text. On the last page it names
            // the following editor instead.
            if (ciSubTab1.SelectedIndex + 1 < ciSubTab1.TabPages.Count)
            {
                wzdNext.CIText = ciSubTab1.TabPages[ciSubTab1.SelectedIndex + 1].Text;
            }
            else
            {
                //Setzten der TextFelder
                switch (BackgroundEditor.Me.CLegType)
                {
                    // Unlike the switch above, CLegFacelift gets caption 530 here rather than the
                    // 2nd Mode caption.
                    case MELTAZA.ELNOREN.Communication.cLegTypes.CompactNeu:
                        wzdNext.CIText = GetTranslation(800);//staymode rethink plunger
                        break;
                    case MELTAZA.ELNOREN.Communication.cLegTypes.CLeg2ndMode:
                    case MELTAZA.ELNOREN.Communication.cLegTypes.CLeg2ndStandMode:
                    case MELTAZA.ELNOREN.Communication.cLegTypes.CBrace:
                        wzdNext.CIText = GetTranslation(500);//2ndmode editor
                        break;
                    case MELTAZA.ELNOREN.Communication.cLegTypes.CLegFacelift:
                        wzdNext.CIText = GetTranslation(530);//light mode editor
                        break;
                    default:
                        wzdNext.CIText = GetTranslation(600);//overview
                        break;
                }
            }
		}

        /// <summary>
        /// sets the next tabs name in the wzdNext button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectedIndexChanged(object sender, System.EventArgs e)
        {
                // Same caption rule as btnNext_MouseClick. It runs whenever the selection changes
                // and when TranslateUI calls it directly.
                if (ciSubTab1.SelectedIndex + 1 < ciSubTab1.TabPages.Count)
                {
                    wzdNext.CIText = ciSubTab1.TabPages[ciSubTab1.SelectedIndex + 1].Text;
                }
                else
                {
                    //Setzten der TextFelder
                    switch (BackgroundEditor.Me.CLegType)
                    {
                        case MELTAZA.ELNOREN.Communication.cLegTypes.CompactNeu:
                            wzdNext.CIText = GetTranslation(800);//staymode rethink plunger
                            break;
                        case MELTAZA.ELNOREN.Communication.cLegTypes.CLeg2ndMode:
                        case MELTAZA.ELNOREN.Communication.cLegTypes.CLeg2ndStandMode:
                        case MELTAZA.ELNOREN.Communication.cLegTypes.CBrace:
                            wzdNext.CIText = GetTranslation(500);//2ndmode editor
                            break;
                        case MELTAZA.ELNOREN.Communication.cLegTypes.CLegFacelift:
                            wzdNext.CIText = GetTranslation(530);//light mode editor
                            break;
                        default:
                            wzdNext.CIText = GetTranslation(600);//overview
                            break;
                    }
                }
            //Farben anpassen weil ausblenden sptter passiert
            SetColoredSliderValues(this);
        }

        /// <summary>
        /// gets the values first from the value and then from the number from 1-15 of the sliders and sets them in the ConfPara, but only the numbers apply to the device.
        /// </summary>
        /// <param name="sender">sliders from 1-15</param>
        /// <param name="e">value</param>
		private void sld_ValueChanged(object sender, MELTAZA.ELNOREN.Editors.ZenvaLiaControls.ValueChangedEventArgs e)
		{
			// The sender is cast to ColoredSlider, which every ValueChanged wiring in
			// InitializeComponent uses.
			string sliderName = "";
            ELNOREN.Editors.ZenvaLiaControls.ColoredSlider sld = (ELNOREN.Editors.ZenvaLiaControls.ColoredSlider)sender;
			sliderName = sld.InternalSliderName;
            // The internal name is the setting key. sldSPR and sldSPP share "StanceFlexion", and
            // sldMLP and sldMPL_CBR share "MaxToeHeelLoad", so each pair writes the same setting.
            BackgroundEditor.Me.SetSliderValue(sliderName, e.value);
			// Only CBrace, not CBraceUndefined, mirrors StanceFlexion into StanceFlexionPlus and
			// sets StanceFlexionPlusTime to 0.
			if(BackgroundEditor.Me.CLegType == MELTAZA.ELNOREN.Communication.cLegTypes.CBrace && sliderName == "StanceFlexion")
			{
				BackgroundEditor.Me.SetSliderValue("StanceFlexionPlus", e.value);
				BackgroundEditor.Me.SetSliderValue("StanceFlexionPlusTime", 0);
			}
			// The slider locks itself after sending. The only explicit re-enabling in this class
			// is for sldMLP, in the stop branch of btRestartMLP_Click_1 and in tpMaxLoadP_Leave.
			sld.Enabled = false;
		}
		
        /// <summary>
        /// when pbHelp is clicked showes the help for instances of the current selected tab
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void pbHelp_Click(object sender, System.EventArgs e)
		{
			// Help is chosen by the page's designer Name, so renaming a page drops its help. An
			// unlisted name shows nothing.
			switch (ciSubTab1.SelectedTab.Name)
			{
				case "tbMaxLoadR":
					ZenvaLiaShowHelp(1002);
					break;
				case "tbStandingR":
					ZenvaLiaShowHelp(1003);
					break;
				case "tpMaxLoadP":
					ZenvaLiaShowHelp(1004);
					break;
				case "tbFlexion":
					ZenvaLiaShowHelp(1005);
					break;
				case "tbExtension":
					ZenvaLiaShowHelp(1006);
					break;
				case "tbSwingPhase":
					ZenvaLiaShowHelp(1015);
					break;
				case "tbStandingP":
					ZenvaLiaShowHelp(1007);
					break;
				case "tbYielding":
					ZenvaLiaShowHelp(1008);
					break;
			}
		}

        /// <summary>
        /// deals with confirm event of maxload precise 
        /// sets MaxToeHeelLoad and all other dependend fields after suggestion is accepted
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
	    private void btnConfirmMLP_Click(object sender, EventArgs e)
	    {
			// lbValueMLP holds "0" or a number set by CalcMaxLoadPrecise_CalcFinished. The same
			// sldMLP range check as for the rough suggestion applies.
			int iValue = int.Parse(lbValueMLP.CenterLblText);
			if (iValue >= sldMLP.MinValue && iValue <= sldMLP.MaxValue)
			{
				BackgroundEditor.Me.SetSliderValue("MaxToeHeelLoad", iValue);
				sldMLP.Enabled = false;
			}
	    }
        /// <summary>
        /// stops service mode, if editor loses focus
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tpMaxLoadP_Leave(object sender, System.EventArgs e)
        {
            // Leaving the page always stops the dump, whatever state the button shows. It then
            // puts the controls back into their idle state.
            BackgroundEditor.Me.StopDump();

            sldMLP.Enabled = true;
            btnConfirmMLP.Enabled = true;
            btnRestartMLP.Text = GetTranslation(334);//restart

            // These match the designer's starting texts, so a new measurement starts from a clean
            // display.
            lbValueMLP.CenterLblText = "0";
            lbCounterMLP.Text = "10";
        }

        private void ciSubTab1_HScroll(object sender, ScrollEventArgs e)
        {
            // The whole editor is repainted whenever the tab strip scrolls.
            this.Refresh();
        }
        #endregion

		#region Component Designer generated code
		/// <summary>
		/// Owns the components passed to the OBSubTab and OBSubTabPage constructors. It is disposed
		/// in Dispose.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel pnLeftMaxLoadRoughly;
		private System.Windows.Forms.Panel pnRight;
		private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.ShadowBorder shadowBorder1;
		private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.AutoSizeLabel lblToeHeel;
		private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.AutoSizeLabel lblKnee;
		private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.ToeHeelShadow toeHeelShadow1;
		private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.KneeArcShadow kneeArcShadow1;
		private System.Windows.Forms.Panel pnMiddleExtension;
		private System.Windows.Forms.Label lblHeaderExt;
		private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.ColoredSlider sldExt;
		private System.Windows.Forms.Label lblSliderExt;
		private System.Windows.Forms.Panel pnMiddleStandingP;
		private System.Windows.Forms.Label lblHeaderSPP;
		private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.ColoredSlider sldSPP;
		private System.Windows.Forms.Label lblSliderSPP;
		private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.AutoSizeLabel lblTextSPP;
		private System.Windows.Forms.Panel pnMiddleYielding;
		private System.Windows.Forms.Label lblHeaderYld;
		private System.Windows.Forms.Label lblSliderYld;
		private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.ColoredSlider sldYld;
		private System.Windows.Forms.Panel pInfo;
		private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.BatteryState batteryState;
		private System.Windows.Forms.PictureBox pbHelp;
		private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.ConnectionState connectionState;
		/// <summary>
		/// Holds eight pages in designer order. The order defines the Next button sequence and
		/// which page index 0 and index 1 mean in BecomeActive.
		/// </summary>
		private MELTAZA.Vienna.Forms.Controls.OBSubTab ciSubTab1;
		private MELTAZA.Vienna.Forms.Controls.OBSubTabPage tbMaxLoadR;
		private MELTAZA.Vienna.Forms.Controls.OBSubTabPage tbStandingR;
		private MELTAZA.Vienna.Forms.Controls.OBSubTabPage tpMaxLoadP;
		private MELTAZA.Vienna.Forms.Controls.OBSubTabPage tbFlexion;
		private MELTAZA.Vienna.Forms.Controls.OBSubTabPage tbExtension;
		private MELTAZA.Vienna.Forms.Controls.OBSubTabPage tbStandingP;
		private MELTAZA.Vienna.Forms.Controls.OBSubTabPage tbYielding;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private MELTAZA.Vienna.Forms.Controls.OBSubTabPage tbSwingPhase;
		private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.ColoredSlider sldSP;
		private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.AutoSizeLabel lblSliderSP;
		private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.DynamicFactorShadow dynamicFactorShadow2;
		private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.AutoSizeLabel lblTextSP;
		private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.AutoSizeLabel lblHeaderSP;
		private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.CIButton wzdNext;
		private System.Windows.Forms.Panel panel3;
		private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.ShadowBorder shadowBorder2;
		private System.Windows.Forms.Panel panel4;
		private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.ShadowBorder shadowBorder3;
		private System.Windows.Forms.Panel panel5;
		private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.ShadowBorder shadowBorder4;
		private System.Windows.Forms.Panel panel6;
		private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.ShadowBorder shadowBorder5;
		private System.Windows.Forms.Panel panel7;
		private System.Windows.Forms.Panel panel8;
		private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.ShadowBorder shadowBorder6;
		private System.Windows.Forms.Panel panel9;
		private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.ShadowBorder shadowBorder7;
		private System.Windows.Forms.Panel panel10;
		private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.ShadowBorder shadowBorder8;
		private System.Windows.Forms.Panel pnMiddleMaxLoadR;
		private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.LabelCBG lblSuggestionValueMLR;
		private System.Windows.Forms.Button btnAcceptValuesMLR;
		private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.AutoSizeLabel lbButtonTextMLR;
		private System.Windows.Forms.ComboBox cbWeightUnitMLR;
		private System.Windows.Forms.NumericUpDown numUDWeightMLR;
		private System.Windows.Forms.Label lblWeightMLR;
		private System.Windows.Forms.Label lblFootSizeMLR;
		private System.Windows.Forms.NumericUpDown numUDFootSizeMLR;
		private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.AutoSizeLabel lblTextMLR;
		private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.AutoSizeLabel lblHeaderMLR;
		private System.Windows.Forms.Label lblSuggestionMLR;
		private System.Windows.Forms.Panel panel11;
		private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.ColoredSlider sldSPR;
		private System.Windows.Forms.Label lblSliderSPR;
		private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.AutoSizeLabel lblTextSPR;
		private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.AutoSizeLabel lblHeaderSPR;
		private System.Windows.Forms.Panel pnMiddleMaxLoadP;
		private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.ExpandBox ExpandBoxMLP;
		/// <summary>
		/// Lives inside ExpandBoxMLP. It is the manual alternative to the measured value and is
		/// locked while a measurement runs.
		/// </summary>
		private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.ColoredSlider sldMLP;
		private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.LabelCBG lbValueMLP;
		private System.Windows.Forms.Label lbCounterMLP;
		private System.Windows.Forms.Button btnConfirmMLP;
		private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.AutoSizeLabel lbConfirmMLP;
		private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.AutoSizeLabel lbRecommendedMLP;
		private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.AutoSizeLabel lbRemainingStepsMLP;
		private System.Windows.Forms.Button btnRestartMLP;
		private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.AutoSizeLabel lbRestartMLP;
		private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.AutoSizeLabel lbTextMLP;
		private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.AutoSizeLabel lbHeaderMLP;
		private System.Windows.Forms.Panel pnMiddleFlexion;
		private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.DynamicFactorShadow dynamicFactorShadow1;
		private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.ExpandBox ExpandBoxFLX;
		/// <summary>
		/// Lives inside ExpandBoxFLX. Its value feeds the flexion diagram's no-damping angle.
		/// </summary>
		private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.ColoredSlider sldFlx2;
		private System.Windows.Forms.Label lblMaxDFlx;
		private System.Windows.Forms.Label lblMinDFlx;
		private System.Windows.Forms.PictureBox pbGreenFlx;
		private System.Windows.Forms.PictureBox pbRedFlx;
		private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.ColoredSlider sldFlx;
		private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.AutoSizeLabel lblDFSliderFlx;
		private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.AutoSizeLabel lblHeaderFlx;
		private System.Windows.Forms.Label lblFootSizeCm;
		private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.CLegPictureBox cpb_MaxLoadR;
		private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.CLegPictureBox cpb_StandingR;
		private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.CLegPictureBox cpb_MaxLoadP;
		private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.CLegPictureBox cpb_Flexion;
		private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.CLegPictureBox cpb_Extension;
		private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.CLegPictureBox cpb_SwingPhase;
		private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.CLegPictureBox cpb_StandingP;
		private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.CLegPictureBox cpb_Yielding;
		private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.AutoSizeLabel lblTextFlx;
		private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.AutoSizeLabel lblTextExt;
		private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.AutoSizeLabel lblTextYld;
		/// <summary>
		/// Shown only for CBrace variants, in place of the measurement controls. It writes the same
		/// setting as sldMLP.
		/// </summary>
		private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.ColoredSlider sldMPL_CBR;
		private System.Windows.Forms.Label lblSliderMLP;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The container is disposed only on an explicit dispose, not from a finalizer. The
			// base cleanup always runs.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer-generated setup. Each ColoredSlider gets its InternalSliderName, which is the
		/// key sld_ValueChanged sends, and a range of 1..15. The foot size maximum is 31 and the
		/// weight maximum starts at 120 until numValueChanged changes it. Several inputs start
		/// disabled until ActivateControls runs. ciSubTab1 starts at index 1 here, but BecomeActive
		/// resets it to 0.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigurationEditor));
			this.pnLeftMaxLoadRoughly = new System.Windows.Forms.Panel();
			this.cpb_MaxLoadR = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.CLegPictureBox();
			this.shadowBorder1 = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.ShadowBorder();
			this.pnRight = new System.Windows.Forms.Panel();
			this.wzdNext = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.CIButton();
			this.pInfo = new System.Windows.Forms.Panel();
			this.batteryState = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.BatteryState();
			this.pbHelp = new System.Windows.Forms.PictureBox();
			this.connectionState = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.ConnectionState();
			this.lblToeHeel = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.AutoSizeLabel();
			this.lblKnee = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.AutoSizeLabel();
			this.toeHeelShadow1 = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.ToeHeelShadow();
			this.kneeArcShadow1 = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.KneeArcShadow();
			this.pnMiddleExtension = new System.Windows.Forms.Panel();
			this.lblTextExt = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.AutoSizeLabel();
			this.sldExt = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.ColoredSlider();
			this.lblSliderExt = new System.Windows.Forms.Label();
			this.lblHeaderExt = new System.Windows.Forms.Label();
			this.pnMiddleStandingP = new System.Windows.Forms.Panel();
			this.sldSPP = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.ColoredSlider();
			this.lblSliderSPP = new System.Windows.Forms.Label();
			this.lblTextSPP = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.AutoSizeLabel();
			this.lblHeaderSPP = new System.Windows.Forms.Label();
			this.pnMiddleYielding = new System.Windows.Forms.Panel();
			this.lblTextYld = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.AutoSizeLabel();
			this.sldYld = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.ColoredSlider();
			this.lblSliderYld = new System.Windows.Forms.Label();
			this.lblHeaderYld = new System.Windows.Forms.Label();
			this.ciSubTab1 = new MELTAZA.Vienna.Forms.Controls.OBSubTab(this.components);
			this.tbMaxLoadR = new MELTAZA.Vienna.Forms.Controls.OBSubTabPage(this.components);
			this.pnMiddleMaxLoadR = new System.Windows.Forms.Panel();
			this.lblFootSizeCm = new System.Windows.Forms.Label();
			this.lblSuggestionMLR = new System.Windows.Forms.Label();
			this.lblSuggestionValueMLR = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.LabelCBG();
			this.btnAcceptValuesMLR = new System.Windows.Forms.Button();
			this.lbButtonTextMLR = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.AutoSizeLabel();
			this.cbWeightUnitMLR = new System.Windows.Forms.ComboBox();
			this.numUDWeightMLR = new System.Windows.Forms.NumericUpDown();
			this.lblWeightMLR = new System.Windows.Forms.Label();
			this.lblFootSizeMLR = new System.Windows.Forms.Label();
			this.numUDFootSizeMLR = new System.Windows.Forms.NumericUpDown();
			this.lblTextMLR = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.AutoSizeLabel();
			this.lblHeaderMLR = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.AutoSizeLabel();
			this.tbStandingR = new MELTAZA.Vienna.Forms.Controls.OBSubTabPage(this.components);
			this.panel11 = new System.Windows.Forms.Panel();
			this.sldSPR = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.ColoredSlider();
			this.lblSliderSPR = new System.Windows.Forms.Label();
			this.lblTextSPR = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.AutoSizeLabel();
			this.lblHeaderSPR = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.AutoSizeLabel();
			this.panel3 = new System.Windows.Forms.Panel();
			this.cpb_StandingR = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.CLegPictureBox();
			this.shadowBorder2 = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.ShadowBorder();
			this.tpMaxLoadP = new MELTAZA.Vienna.Forms.Controls.OBSubTabPage(this.components);
			this.pnMiddleMaxLoadP = new System.Windows.Forms.Panel();
			this.lblSliderMLP = new System.Windows.Forms.Label();
			this.sldMPL_CBR = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.ColoredSlider();
			this.ExpandBoxMLP = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.ExpandBox();
			this.sldMLP = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.ColoredSlider();
			this.lbValueMLP = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.LabelCBG();
			this.lbCounterMLP = new System.Windows.Forms.Label();
			this.btnConfirmMLP = new System.Windows.Forms.Button();
			this.lbConfirmMLP = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.AutoSizeLabel();
			this.lbRecommendedMLP = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.AutoSizeLabel();
			this.lbRemainingStepsMLP = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.AutoSizeLabel();
			this.btnRestartMLP = new System.Windows.Forms.Button();
			this.lbRestartMLP = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.AutoSizeLabel();
			this.lbTextMLP = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.AutoSizeLabel();
			this.lbHeaderMLP = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.AutoSizeLabel();
			this.panel4 = new System.Windows.Forms.Panel();
			this.cpb_MaxLoadP = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.CLegPictureBox();
			this.shadowBorder3 = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.ShadowBorder();
			this.tbFlexion = new MELTAZA.Vienna.Forms.Controls.OBSubTabPage(this.components);
			this.pnMiddleFlexion = new System.Windows.Forms.Panel();
			this.lblTextFlx = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.AutoSizeLabel();
			this.dynamicFactorShadow1 = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.DynamicFactorShadow();
			this.ExpandBoxFLX = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.ExpandBox();
			this.sldFlx2 = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.ColoredSlider();
			this.lblMaxDFlx = new System.Windows.Forms.Label();
			this.lblMinDFlx = new System.Windows.Forms.Label();
			this.pbGreenFlx = new System.Windows.Forms.PictureBox();
			this.pbRedFlx = new System.Windows.Forms.PictureBox();
			this.sldFlx = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.ColoredSlider();
			this.lblDFSliderFlx = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.AutoSizeLabel();
			this.lblHeaderFlx = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.AutoSizeLabel();
			this.panel5 = new System.Windows.Forms.Panel();
			this.cpb_Flexion = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.CLegPictureBox();
			this.shadowBorder4 = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.ShadowBorder();
			this.tbExtension = new MELTAZA.Vienna.Forms.Controls.OBSubTabPage(this.components);
			this.panel6 = new System.Windows.Forms.Panel();
			this.cpb_Extension = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.CLegPictureBox();
			this.shadowBorder5 = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.ShadowBorder();
			this.tbSwingPhase = new MELTAZA.Vienna.Forms.Controls.OBSubTabPage(this.components);
			this.panel7 = new System.Windows.Forms.Panel();
			this.dynamicFactorShadow2 = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.DynamicFactorShadow();
			this.sldSP = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.ColoredSlider();
			this.lblHeaderSP = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.AutoSizeLabel();
			this.lblSliderSP = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.AutoSizeLabel();
			this.lblTextSP = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.AutoSizeLabel();
			this.panel8 = new System.Windows.Forms.Panel();
			this.cpb_SwingPhase = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.CLegPictureBox();
			this.shadowBorder6 = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.ShadowBorder();
			this.tbStandingP = new MELTAZA.Vienna.Forms.Controls.OBSubTabPage(this.components);
			this.panel9 = new System.Windows.Forms.Panel();
			this.cpb_StandingP = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.CLegPictureBox();
			this.shadowBorder7 = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.ShadowBorder();
			this.tbYielding = new MELTAZA.Vienna.Forms.Controls.OBSubTabPage(this.components);
			this.panel10 = new System.Windows.Forms.Panel();
			this.cpb_Yielding = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.CLegPictureBox();
			this.shadowBorder8 = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.ShadowBorder();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.pnLeftMaxLoadRoughly.SuspendLayout();
			this.pnRight.SuspendLayout();
			this.pInfo.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbHelp)).BeginInit();
			this.pnMiddleExtension.SuspendLayout();
			this.pnMiddleStandingP.SuspendLayout();
			this.pnMiddleYielding.SuspendLayout();
			this.ciSubTab1.SuspendLayout();
			this.tbMaxLoadR.SuspendLayout();
			this.pnMiddleMaxLoadR.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numUDWeightMLR)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numUDFootSizeMLR)).BeginInit();
			this.tbStandingR.SuspendLayout();
			this.panel11.SuspendLayout();
			this.panel3.SuspendLayout();
			this.tpMaxLoadP.SuspendLayout();
			this.pnMiddleMaxLoadP.SuspendLayout();
			this.ExpandBoxMLP.SuspendLayout();
			this.panel4.SuspendLayout();
			this.tbFlexion.SuspendLayout();
			this.pnMiddleFlexion.SuspendLayout();
			this.ExpandBoxFLX.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbGreenFlx)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pbRedFlx)).BeginInit();
			this.panel5.SuspendLayout();
			this.tbExtension.SuspendLayout();
			this.panel6.SuspendLayout();
			this.tbSwingPhase.SuspendLayout();
			this.panel7.SuspendLayout();
			this.panel8.SuspendLayout();
			this.tbStandingP.SuspendLayout();
			this.panel9.SuspendLayout();
			this.tbYielding.SuspendLayout();
			this.panel10.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnLeftMaxLoadRoughly
			// 
			this.pnLeftMaxLoadRoughly.Controls.Add(this.cpb_MaxLoadR);
			this.pnLeftMaxLoadRoughly.Controls.Add(this.shadowBorder1);
			this.pnLeftMaxLoadRoughly.Dock = System.Windows.Forms.DockStyle.Left;
			this.pnLeftMaxLoadRoughly.Location = new System.Drawing.Point(0, 0);
			this.pnLeftMaxLoadRoughly.Name = "pnLeftMaxLoadRoughly";
			this.pnLeftMaxLoadRoughly.Size = new System.Drawing.Size(304, 616);
			this.pnLeftMaxLoadRoughly.TabIndex = 1;
			// 
			// cpb_MaxLoadR
			// 
			this.cpb_MaxLoadR.CBraceImage = null;
			this.cpb_MaxLoadR.CLegImage = ((System.Drawing.Image)(resources.GetObject("cpb_MaxLoadR.CLegImage")));
			this.cpb_MaxLoadR.CompactImage = ((System.Drawing.Image)(resources.GetObject("cpb_MaxLoadR.CompactImage")));
			this.cpb_MaxLoadR.FaceliftImage = ((System.Drawing.Image)(resources.GetObject("cpb_MaxLoadR.FaceliftImage")));
			this.cpb_MaxLoadR.Location = new System.Drawing.Point(33, 51);
			this.cpb_MaxLoadR.Margin = new System.Windows.Forms.Padding(4);
			this.cpb_MaxLoadR.Name = "cpb_MaxLoadR";
			this.cpb_MaxLoadR.PictureType = MELTAZA.ELNOREN.Editors.ZenvaLiaControls.CLegPictureBox.Image_type.Facelift;
			this.cpb_MaxLoadR.Size = new System.Drawing.Size(241, 489);
			this.cpb_MaxLoadR.TabIndex = 2;
			// 
			// shadowBorder1
			// 
			this.shadowBorder1.BorderColorDisabled = System.Drawing.Color.Gray;
			this.shadowBorder1.BorderColorEnabled = System.Drawing.Color.White;
			this.shadowBorder1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.shadowBorder1.Location = new System.Drawing.Point(32, 50);
			this.shadowBorder1.Name = "shadowBorder1";
			this.shadowBorder1.Size = new System.Drawing.Size(248, 496);
			this.shadowBorder1.TabIndex = 1;
			// 
			// pnRight
			// 
			this.pnRight.Controls.Add(this.wzdNext);
			this.pnRight.Controls.Add(this.pInfo);
			this.pnRight.Controls.Add(this.lblToeHeel);
			this.pnRight.Controls.Add(this.lblKnee);
			this.pnRight.Controls.Add(this.toeHeelShadow1);
			this.pnRight.Controls.Add(this.kneeArcShadow1);
			this.pnRight.Dock = System.Windows.Forms.DockStyle.Right;
			this.pnRight.Location = new System.Drawing.Point(2, 36);
			this.pnRight.Name = "pnRight";
			this.pnRight.Size = new System.Drawing.Size(270, 622);
			this.pnRight.TabIndex = 2;
			// 
			// wzdNext
			// 
			this.wzdNext.BorderColor = System.Drawing.Color.White;
			this.wzdNext.ButtonColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(74)))), ((int)(((byte)(35)))));
			this.wzdNext.CIText = "Next";
			this.wzdNext.CornerRadius = 5;
			this.wzdNext.Cursor = System.Windows.Forms.Cursors.Hand;
			this.wzdNext.Location = new System.Drawing.Point(32, 502);
			this.wzdNext.Mode = MELTAZA.ELNOREN.Editors.ZenvaLiaControls.CIButton.Modes.Normal;
			this.wzdNext.Name = "wzdNext";
			this.wzdNext.ShadowColor = System.Drawing.Color.FromArgb(((int)(((byte)(65)))), ((int)(((byte)(65)))), ((int)(((byte)(65)))));
			this.wzdNext.Size = new System.Drawing.Size(213, 40);
			this.wzdNext.TabIndex = 18;
			this.wzdNext.TextColor = System.Drawing.Color.White;
			this.wzdNext.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btnNext_MouseClick);
			// 
			// pInfo
			// 
			this.pInfo.Controls.Add(this.batteryState);
			this.pInfo.Controls.Add(this.pbHelp);
			this.pInfo.Controls.Add(this.connectionState);
			this.pInfo.Location = new System.Drawing.Point(32, 3);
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
			this.connectionState.Margin = new System.Windows.Forms.Padding(6);
			this.connectionState.Name = "connectionState";
			this.connectionState.Size = new System.Drawing.Size(70, 20);
			this.connectionState.TabIndex = 0;
			// 
			// lblToeHeel
			// 
			this.lblToeHeel.AutoSize = true;
			this.lblToeHeel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.lblToeHeel.Location = new System.Drawing.Point(28, 270);
			this.lblToeHeel.Name = "lblToeHeel";
			this.lblToeHeel.Size = new System.Drawing.Size(66, 15);
			this.lblToeHeel.TabIndex = 16;
			this.lblToeHeel.Text = "lblToeHeel";
			// 
			// lblKnee
			// 
			this.lblKnee.AutoSize = true;
			this.lblKnee.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.lblKnee.Location = new System.Drawing.Point(28, 41);
			this.lblKnee.Name = "lblKnee";
			this.lblKnee.Size = new System.Drawing.Size(49, 15);
			this.lblKnee.TabIndex = 15;
			this.lblKnee.Text = "lblKnee";
			// 
			// toeHeelShadow1
			// 
			this.toeHeelShadow1.AllowZeroSetting = false;
			this.toeHeelShadow1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.toeHeelShadow1.BorderColorDisabled = System.Drawing.Color.Gray;
			this.toeHeelShadow1.BorderColorEnabled = System.Drawing.Color.White;
			this.toeHeelShadow1.Enabled = false;
			this.toeHeelShadow1.LoadBorderColor = System.Drawing.Color.Silver;
			this.toeHeelShadow1.LoadBorderColorDis = System.Drawing.Color.Gray;
			this.toeHeelShadow1.LoadPercentage = 0D;
			this.toeHeelShadow1.LoadSchleppzeiger = 0D;
			this.toeHeelShadow1.Location = new System.Drawing.Point(31, 290);
			this.toeHeelShadow1.Margin = new System.Windows.Forms.Padding(6);
			this.toeHeelShadow1.MaxLoadColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
			this.toeHeelShadow1.MaxLoadColorDis = System.Drawing.Color.LightGray;
			this.toeHeelShadow1.MaxLoadPercentage = 50D;
			this.toeHeelShadow1.Name = "toeHeelShadow1";
			this.toeHeelShadow1.NoLoadColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
			this.toeHeelShadow1.NoLoadColorDis = System.Drawing.Color.WhiteSmoke;
			this.toeHeelShadow1.PictureType = ToeHeelShadow.Image_type.Facelift;
			this.toeHeelShadow1.Size = new System.Drawing.Size(213, 210);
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
			this.kneeArcShadow1.Location = new System.Drawing.Point(31, 60);
			this.kneeArcShadow1.Margin = new System.Windows.Forms.Padding(6);
			this.kneeArcShadow1.Name = "kneeArcShadow1";
			this.kneeArcShadow1.PictureType = KneeArcShadow.Image_type.Facelift;
			this.kneeArcShadow1.Size = new System.Drawing.Size(213, 210);
			this.kneeArcShadow1.TabIndex = 13;
			this.kneeArcShadow1.ZeroSettingOK = true;
			// 
			// pnMiddleExtension
			// 
			this.pnMiddleExtension.Controls.Add(this.lblTextExt);
			this.pnMiddleExtension.Controls.Add(this.sldExt);
			this.pnMiddleExtension.Controls.Add(this.lblSliderExt);
			this.pnMiddleExtension.Controls.Add(this.lblHeaderExt);
			this.pnMiddleExtension.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnMiddleExtension.Location = new System.Drawing.Point(304, 0);
			this.pnMiddleExtension.Name = "pnMiddleExtension";
			this.pnMiddleExtension.Size = new System.Drawing.Size(576, 616);
			this.pnMiddleExtension.TabIndex = 9;
			this.pnMiddleExtension.SizeChanged += new System.EventHandler(this.pnMiddleExtension_SizeChanged);
			// 
			// lblTextExt
			// 
			this.lblTextExt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.lblTextExt.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.lblTextExt.Location = new System.Drawing.Point(3, 70);
			this.lblTextExt.Name = "lblTextExt";
			this.lblTextExt.Size = new System.Drawing.Size(550, 15);
			this.lblTextExt.TabIndex = 39;
			this.lblTextExt.Text = "lblTextExt";
			// 
			// sldExt
			// 
			this.sldExt.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.sldExt.GradientImage = ((System.Drawing.Image)(resources.GetObject("sldExt.GradientImage")));
			this.sldExt.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.sldExt.InternalSliderName = "SwingExtension";
			this.sldExt.Location = new System.Drawing.Point(6, 135);
			this.sldExt.MaxValue = 15;
			this.sldExt.MinValue = 1;
			this.sldExt.Name = "sldExt";
			this.sldExt.Size = new System.Drawing.Size(350, 30);
			this.sldExt.TabIndex = 3;
			this.sldExt.Value = 1;
			this.sldExt.ValueChanged += new System.EventHandler<MELTAZA.ELNOREN.Editors.ZenvaLiaControls.ValueChangedEventArgs>(this.sld_ValueChanged);
			// 
			// lblSliderExt
			// 
			this.lblSliderExt.AutoSize = true;
			this.lblSliderExt.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
			this.lblSliderExt.Location = new System.Drawing.Point(6, 102);
			this.lblSliderExt.Name = "lblSliderExt";
			this.lblSliderExt.Size = new System.Drawing.Size(71, 15);
			this.lblSliderExt.TabIndex = 2;
			this.lblSliderExt.Text = "lblSliderExt";
			// 
			// lblHeaderExt
			// 
			this.lblHeaderExt.AutoSize = true;
			this.lblHeaderExt.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.lblHeaderExt.Location = new System.Drawing.Point(6, 41);
			this.lblHeaderExt.Name = "lblHeaderExt";
			this.lblHeaderExt.Size = new System.Drawing.Size(79, 15);
			this.lblHeaderExt.TabIndex = 0;
			this.lblHeaderExt.Text = "lblHeaderExt";
			// 
			// pnMiddleStandingP
			// 
			this.pnMiddleStandingP.Controls.Add(this.sldSPP);
			this.pnMiddleStandingP.Controls.Add(this.lblSliderSPP);
			this.pnMiddleStandingP.Controls.Add(this.lblTextSPP);
			this.pnMiddleStandingP.Controls.Add(this.lblHeaderSPP);
			this.pnMiddleStandingP.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnMiddleStandingP.Location = new System.Drawing.Point(304, 0);
			this.pnMiddleStandingP.Name = "pnMiddleStandingP";
			this.pnMiddleStandingP.Size = new System.Drawing.Size(576, 616);
			this.pnMiddleStandingP.TabIndex = 4;
			this.pnMiddleStandingP.SizeChanged += new System.EventHandler(this.pnMiddleStandingP_SizeChanged);
			// 
			// sldSPP
			// 
			this.sldSPP.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.sldSPP.GradientImage = ((System.Drawing.Image)(resources.GetObject("sldSPP.GradientImage")));
			this.sldSPP.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.sldSPP.InternalSliderName = "StanceFlexion";
			this.sldSPP.Location = new System.Drawing.Point(6, 131);
			this.sldSPP.MaxValue = 15;
			this.sldSPP.MinValue = 1;
			this.sldSPP.Name = "sldSPP";
			this.sldSPP.Size = new System.Drawing.Size(350, 30);
			this.sldSPP.TabIndex = 3;
			this.sldSPP.Value = 1;
			this.sldSPP.ValueChanged += new System.EventHandler<MELTAZA.ELNOREN.Editors.ZenvaLiaControls.ValueChangedEventArgs>(this.sld_ValueChanged);
			// 
			// lblSliderSPP
			// 
			this.lblSliderSPP.AutoSize = true;
			this.lblSliderSPP.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
			this.lblSliderSPP.Location = new System.Drawing.Point(6, 98);
			this.lblSliderSPP.Name = "lblSliderSPP";
			this.lblSliderSPP.Size = new System.Drawing.Size(77, 15);
			this.lblSliderSPP.TabIndex = 2;
			this.lblSliderSPP.Text = "lblSliderSPP";
			// 
			// lblTextSPP
			// 
			this.lblTextSPP.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.lblTextSPP.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.lblTextSPP.Location = new System.Drawing.Point(6, 72);
			this.lblTextSPP.Name = "lblTextSPP";
			this.lblTextSPP.Size = new System.Drawing.Size(550, 15);
			this.lblTextSPP.TabIndex = 1;
			this.lblTextSPP.Text = "lblTextSPP";
			// 
			// lblHeaderSPP
			// 
			this.lblHeaderSPP.AutoSize = true;
			this.lblHeaderSPP.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.lblHeaderSPP.Location = new System.Drawing.Point(6, 41);
			this.lblHeaderSPP.Name = "lblHeaderSPP";
			this.lblHeaderSPP.Size = new System.Drawing.Size(85, 15);
			this.lblHeaderSPP.TabIndex = 0;
			this.lblHeaderSPP.Text = "lblHeaderSPP";
			// 
			// pnMiddleYielding
			// 
			this.pnMiddleYielding.AutoSize = true;
			this.pnMiddleYielding.Controls.Add(this.lblTextYld);
			this.pnMiddleYielding.Controls.Add(this.sldYld);
			this.pnMiddleYielding.Controls.Add(this.lblSliderYld);
			this.pnMiddleYielding.Controls.Add(this.lblHeaderYld);
			this.pnMiddleYielding.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnMiddleYielding.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.pnMiddleYielding.Location = new System.Drawing.Point(304, 0);
			this.pnMiddleYielding.Name = "pnMiddleYielding";
			this.pnMiddleYielding.Size = new System.Drawing.Size(576, 616);
			this.pnMiddleYielding.TabIndex = 4;
			this.pnMiddleYielding.SizeChanged += new System.EventHandler(this.pnMiddleYielding_SizeChanged);
			// 
			// lblTextYld
			// 
			this.lblTextYld.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.lblTextYld.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.lblTextYld.Location = new System.Drawing.Point(6, 60);
			this.lblTextYld.Name = "lblTextYld";
			this.lblTextYld.Size = new System.Drawing.Size(550, 15);
			this.lblTextYld.TabIndex = 27;
			this.lblTextYld.Text = "lblTextYld";
			// 
			// sldYld
			// 
			this.sldYld.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.sldYld.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.sldYld.GradientImage = ((System.Drawing.Image)(resources.GetObject("sldYld.GradientImage")));
			this.sldYld.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.sldYld.InternalSliderName = "StanceExtension";
			this.sldYld.Location = new System.Drawing.Point(6, 120);
			this.sldYld.Margin = new System.Windows.Forms.Padding(4);
			this.sldYld.MaxValue = 15;
			this.sldYld.MinValue = 1;
			this.sldYld.Name = "sldYld";
			this.sldYld.Size = new System.Drawing.Size(350, 30);
			this.sldYld.TabIndex = 3;
			this.sldYld.Value = 1;
			this.sldYld.ValueChanged += new System.EventHandler<MELTAZA.ELNOREN.Editors.ZenvaLiaControls.ValueChangedEventArgs>(this.sld_ValueChanged);
			// 
			// lblSliderYld
			// 
			this.lblSliderYld.AutoSize = true;
			this.lblSliderYld.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
			this.lblSliderYld.Location = new System.Drawing.Point(6, 120);
			this.lblSliderYld.Name = "lblSliderYld";
			this.lblSliderYld.Size = new System.Drawing.Size(70, 15);
			this.lblSliderYld.TabIndex = 2;
			this.lblSliderYld.Text = "lblSliderYld";
			// 
			// lblHeaderYld
			// 
			this.lblHeaderYld.AutoSize = true;
			this.lblHeaderYld.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.lblHeaderYld.Location = new System.Drawing.Point(6, 41);
			this.lblHeaderYld.Name = "lblHeaderYld";
			this.lblHeaderYld.Size = new System.Drawing.Size(78, 15);
			this.lblHeaderYld.TabIndex = 0;
			this.lblHeaderYld.Text = "lblHeaderYld";
			// 
			// ciSubTab1
			// 
			this.ciSubTab1.ArrowIndent = 10;
			this.ciSubTab1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(197)))), ((int)(((byte)(212)))), ((int)(((byte)(232)))));
			this.ciSubTab1.Controls.Add(this.tbMaxLoadR);
			this.ciSubTab1.Controls.Add(this.tbStandingR);
			this.ciSubTab1.Controls.Add(this.tpMaxLoadP);
			this.ciSubTab1.Controls.Add(this.tbFlexion);
			this.ciSubTab1.Controls.Add(this.tbExtension);
			this.ciSubTab1.Controls.Add(this.tbSwingPhase);
			this.ciSubTab1.Controls.Add(this.tbStandingP);
			this.ciSubTab1.Controls.Add(this.tbYielding);
			this.ciSubTab1.CustomBackColor = System.Drawing.Color.White;
			this.ciSubTab1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ciSubTab1.FocusColor = System.Drawing.Color.Black;
			this.ciSubTab1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.ciSubTab1.ItemSize = new System.Drawing.Size(0, 34);
			this.ciSubTab1.Location = new System.Drawing.Point(0, 0);
			this.ciSubTab1.Name = "ciSubTab1";
			this.ciSubTab1.Padding = new System.Drawing.Point(15, 3);
			this.ciSubTab1.Radius = 10;
			this.ciSubTab1.SelectedColor = System.Drawing.Color.FromArgb(((int)(((byte)(197)))), ((int)(((byte)(212)))), ((int)(((byte)(232)))));
			this.ciSubTab1.SelectedIndex = 1;
			this.ciSubTab1.ShowFocus = false;
			this.ciSubTab1.Size = new System.Drawing.Size(888, 658);
			this.ciSubTab1.TabColor = System.Drawing.Color.White;
			this.ciSubTab1.TabFontColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(30)))), ((int)(((byte)(150)))));
			this.ciSubTab1.TabIndex = 11;
			this.ciSubTab1.HScroll += new System.Windows.Forms.ScrollEventHandler(this.ciSubTab1_HScroll);
			this.ciSubTab1.SelectedIndexChanged += new System.EventHandler(this.SelectedIndexChanged);
			// 
			// tbMaxLoadR
			// 
			this.tbMaxLoadR.Appearance = MELTAZA.Vienna.Forms.Controls.OBSubTabPage.CustomTabAppearance.Custom;
			this.tbMaxLoadR.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(197)))), ((int)(((byte)(212)))), ((int)(((byte)(232)))));
			this.tbMaxLoadR.Controls.Add(this.pnMiddleMaxLoadR);
			this.tbMaxLoadR.Controls.Add(this.pnLeftMaxLoadRoughly);
			this.tbMaxLoadR.Location = new System.Drawing.Point(4, 38);
			this.tbMaxLoadR.Name = "tbMaxLoadR";
			this.tbMaxLoadR.Size = new System.Drawing.Size(880, 616);
			this.tbMaxLoadR.TabIndex = 0;
			this.tbMaxLoadR.Text = "tbMaxLoadR";
			// 
			// pnMiddleMaxLoadR
			// 
			this.pnMiddleMaxLoadR.Controls.Add(this.lblFootSizeCm);
			this.pnMiddleMaxLoadR.Controls.Add(this.lblSuggestionMLR);
			this.pnMiddleMaxLoadR.Controls.Add(this.lblSuggestionValueMLR);
			this.pnMiddleMaxLoadR.Controls.Add(this.btnAcceptValuesMLR);
			this.pnMiddleMaxLoadR.Controls.Add(this.lbButtonTextMLR);
			this.pnMiddleMaxLoadR.Controls.Add(this.cbWeightUnitMLR);
			this.pnMiddleMaxLoadR.Controls.Add(this.numUDWeightMLR);
			this.pnMiddleMaxLoadR.Controls.Add(this.lblWeightMLR);
			this.pnMiddleMaxLoadR.Controls.Add(this.lblFootSizeMLR);
			this.pnMiddleMaxLoadR.Controls.Add(this.numUDFootSizeMLR);
			this.pnMiddleMaxLoadR.Controls.Add(this.lblTextMLR);
			this.pnMiddleMaxLoadR.Controls.Add(this.lblHeaderMLR);
			this.pnMiddleMaxLoadR.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnMiddleMaxLoadR.Location = new System.Drawing.Point(304, 0);
			this.pnMiddleMaxLoadR.Name = "pnMiddleMaxLoadR";
			this.pnMiddleMaxLoadR.Size = new System.Drawing.Size(576, 616);
			this.pnMiddleMaxLoadR.TabIndex = 2;
			this.pnMiddleMaxLoadR.SizeChanged += new System.EventHandler(this.pnMiddleMaxLoadR_SizeChanged);
			// 
			// lblFootSizeCm
			// 
			this.lblFootSizeCm.AutoSize = true;
			this.lblFootSizeCm.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.lblFootSizeCm.Location = new System.Drawing.Point(316, 81);
			this.lblFootSizeCm.Name = "lblFootSizeCm";
			this.lblFootSizeCm.Size = new System.Drawing.Size(87, 15);
			this.lblFootSizeCm.TabIndex = 35;
			this.lblFootSizeCm.Text = "lblFootSizeCm";
			// 
			// lblSuggestionMLR
			// 
			this.lblSuggestionMLR.AutoSize = true;
			this.lblSuggestionMLR.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
			this.lblSuggestionMLR.Location = new System.Drawing.Point(6, 228);
			this.lblSuggestionMLR.Name = "lblSuggestionMLR";
			this.lblSuggestionMLR.Size = new System.Drawing.Size(109, 15);
			this.lblSuggestionMLR.TabIndex = 34;
			this.lblSuggestionMLR.Text = "lblSuggestionMLR";
			// 
			// lblSuggestionValueMLR
			// 
			this.lblSuggestionValueMLR.BorderWidth = 0F;
			this.lblSuggestionValueMLR.CenterLblFont = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.lblSuggestionValueMLR.CenterLblText = "0";
			this.lblSuggestionValueMLR.CenterTextColor = System.Drawing.Color.White;
			this.lblSuggestionValueMLR.CornerRadius = 5;
			this.lblSuggestionValueMLR.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.lblSuggestionValueMLR.InternalSliderName = null;
			this.lblSuggestionValueMLR.LeftIndentation = 1;
			this.lblSuggestionValueMLR.LeftLblFont = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.lblSuggestionValueMLR.LeftLblText = "";
			this.lblSuggestionValueMLR.Location = new System.Drawing.Point(240, 214);
			this.lblSuggestionValueMLR.Margin = new System.Windows.Forms.Padding(4);
			this.lblSuggestionValueMLR.Name = "lblSuggestionValueMLR";
			this.lblSuggestionValueMLR.RectangleBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(30)))), ((int)(((byte)(105)))));
			this.lblSuggestionValueMLR.RectangleFillColor = System.Drawing.Color.FromArgb(((int)(((byte)(140)))), ((int)(((byte)(170)))), ((int)(((byte)(210)))));
			this.lblSuggestionValueMLR.RightIndentation = 1;
			this.lblSuggestionValueMLR.RightLblFont = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.lblSuggestionValueMLR.RightLblText = "";
			this.lblSuggestionValueMLR.Size = new System.Drawing.Size(60, 29);
			this.lblSuggestionValueMLR.TabIndex = 33;
			// 
			// btnAcceptValuesMLR
			// 
			this.btnAcceptValuesMLR.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.btnAcceptValuesMLR.AutoSize = true;
			this.btnAcceptValuesMLR.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnAcceptValuesMLR.Enabled = false;
			this.btnAcceptValuesMLR.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
			this.btnAcceptValuesMLR.Location = new System.Drawing.Point(9, 344);
			this.btnAcceptValuesMLR.Name = "btnAcceptValuesMLR";
			this.btnAcceptValuesMLR.Size = new System.Drawing.Size(184, 29);
			this.btnAcceptValuesMLR.TabIndex = 32;
			this.btnAcceptValuesMLR.Text = "btnAcceptValuesMLR";
			this.btnAcceptValuesMLR.UseVisualStyleBackColor = true;
			this.btnAcceptValuesMLR.Click += new System.EventHandler(this.btnAcceptValuesMLR_Click);
			// 
			// lbButtonTextMLR
			// 
			this.lbButtonTextMLR.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.lbButtonTextMLR.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.lbButtonTextMLR.Location = new System.Drawing.Point(6, 313);
			this.lbButtonTextMLR.Name = "lbButtonTextMLR";
			this.lbButtonTextMLR.Padding = new System.Windows.Forms.Padding(0, 0, 20, 0);
			this.lbButtonTextMLR.Size = new System.Drawing.Size(550, 15);
			this.lbButtonTextMLR.TabIndex = 31;
			this.lbButtonTextMLR.Text = "lbButtonTextMLR";
			// 
			// cbWeightUnitMLR
			// 
			this.cbWeightUnitMLR.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbWeightUnitMLR.Enabled = false;
			this.cbWeightUnitMLR.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.cbWeightUnitMLR.FormattingEnabled = true;
			this.cbWeightUnitMLR.Location = new System.Drawing.Point(319, 146);
			this.cbWeightUnitMLR.Name = "cbWeightUnitMLR";
			this.cbWeightUnitMLR.Size = new System.Drawing.Size(60, 23);
			this.cbWeightUnitMLR.TabIndex = 30;
			this.cbWeightUnitMLR.SelectedIndexChanged += new System.EventHandler(this.numIndexChanged);
			// 
			// numUDWeightMLR
			// 
			this.numUDWeightMLR.Enabled = false;
			this.numUDWeightMLR.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.numUDWeightMLR.Location = new System.Drawing.Point(238, 147);
			this.numUDWeightMLR.Maximum = new decimal(new int[] {
            120,
            0,
            0,
            0});
			this.numUDWeightMLR.Name = "numUDWeightMLR";
			this.numUDWeightMLR.Size = new System.Drawing.Size(60, 21);
			this.numUDWeightMLR.TabIndex = 29;
			this.numUDWeightMLR.ValueChanged += new System.EventHandler(this.numValueChanged);
			// 
			// lblWeightMLR
			// 
			this.lblWeightMLR.AutoSize = true;
			this.lblWeightMLR.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
			this.lblWeightMLR.Location = new System.Drawing.Point(6, 149);
			this.lblWeightMLR.Name = "lblWeightMLR";
			this.lblWeightMLR.Size = new System.Drawing.Size(85, 15);
			this.lblWeightMLR.TabIndex = 28;
			this.lblWeightMLR.Text = "lblWeightMLR";
			// 
			// lblFootSizeMLR
			// 
			this.lblFootSizeMLR.AutoSize = true;
			this.lblFootSizeMLR.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
			this.lblFootSizeMLR.Location = new System.Drawing.Point(6, 81);
			this.lblFootSizeMLR.Name = "lblFootSizeMLR";
			this.lblFootSizeMLR.Size = new System.Drawing.Size(93, 15);
			this.lblFootSizeMLR.TabIndex = 26;
			this.lblFootSizeMLR.Text = "lblFootSizeMLR";
			// 
			// numUDFootSizeMLR
			// 
			this.numUDFootSizeMLR.Enabled = false;
			this.numUDFootSizeMLR.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.numUDFootSizeMLR.Location = new System.Drawing.Point(238, 79);
			this.numUDFootSizeMLR.Maximum = new decimal(new int[] {
            31,
            0,
            0,
            0});
			this.numUDFootSizeMLR.Name = "numUDFootSizeMLR";
			this.numUDFootSizeMLR.Size = new System.Drawing.Size(60, 21);
			this.numUDFootSizeMLR.TabIndex = 27;
			this.numUDFootSizeMLR.ValueChanged += new System.EventHandler(this.numValueChanged);
			// 
			// lblTextMLR
			// 
			this.lblTextMLR.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.lblTextMLR.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.lblTextMLR.Location = new System.Drawing.Point(6, 58);
			this.lblTextMLR.Name = "lblTextMLR";
			this.lblTextMLR.Size = new System.Drawing.Size(550, 15);
			this.lblTextMLR.TabIndex = 25;
			this.lblTextMLR.Text = "lblTextMLR";
			// 
			// lblHeaderMLR
			// 
			this.lblHeaderMLR.AutoSize = true;
			this.lblHeaderMLR.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
			this.lblHeaderMLR.Location = new System.Drawing.Point(6, 41);
			this.lblHeaderMLR.Name = "lblHeaderMLR";
			this.lblHeaderMLR.Size = new System.Drawing.Size(86, 15);
			this.lblHeaderMLR.TabIndex = 24;
			this.lblHeaderMLR.Text = "lblHeaderMLR";
			// 
			// tbStandingR
			// 
			this.tbStandingR.Appearance = MELTAZA.Vienna.Forms.Controls.OBSubTabPage.CustomTabAppearance.Custom;
			this.tbStandingR.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(197)))), ((int)(((byte)(212)))), ((int)(((byte)(232)))));
			this.tbStandingR.Controls.Add(this.panel11);
			this.tbStandingR.Controls.Add(this.panel3);
			this.tbStandingR.Location = new System.Drawing.Point(4, 38);
			this.tbStandingR.Name = "tbStandingR";
			this.tbStandingR.Size = new System.Drawing.Size(880, 616);
			this.tbStandingR.TabIndex = 1;
			this.tbStandingR.Text = "tbStandingR";
			// 
			// panel11
			// 
			this.panel11.Controls.Add(this.sldSPR);
			this.panel11.Controls.Add(this.lblSliderSPR);
			this.panel11.Controls.Add(this.lblTextSPR);
			this.panel11.Controls.Add(this.lblHeaderSPR);
			this.panel11.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel11.Location = new System.Drawing.Point(304, 0);
			this.panel11.Name = "panel11";
			this.panel11.Size = new System.Drawing.Size(576, 616);
			this.panel11.TabIndex = 25;
			this.panel11.SizeChanged += new System.EventHandler(this.pnMiddleStandingR_SizeChanged);
			// 
			// sldSPR
			// 
			this.sldSPR.Cursor = System.Windows.Forms.Cursors.Default;
			this.sldSPR.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.sldSPR.GradientImage = ((System.Drawing.Image)(resources.GetObject("sldSPR.GradientImage")));
			this.sldSPR.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.sldSPR.InternalSliderName = "StanceFlexion";
			this.sldSPR.Location = new System.Drawing.Point(6, 105);
			this.sldSPR.Margin = new System.Windows.Forms.Padding(4);
			this.sldSPR.MaxValue = 15;
			this.sldSPR.MinValue = 1;
			this.sldSPR.Name = "sldSPR";
			this.sldSPR.Size = new System.Drawing.Size(350, 30);
			this.sldSPR.TabIndex = 14;
			this.sldSPR.Value = 1;
			this.sldSPR.ValueChanged += new System.EventHandler<MELTAZA.ELNOREN.Editors.ZenvaLiaControls.ValueChangedEventArgs>(this.sld_ValueChanged);
			// 
			// lblSliderSPR
			// 
			this.lblSliderSPR.AutoSize = true;
			this.lblSliderSPR.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
			this.lblSliderSPR.Location = new System.Drawing.Point(6, 82);
			this.lblSliderSPR.Name = "lblSliderSPR";
			this.lblSliderSPR.Size = new System.Drawing.Size(77, 15);
			this.lblSliderSPR.TabIndex = 13;
			this.lblSliderSPR.Text = "lblSliderSPR";
			this.lblSliderSPR.UseWaitCursor = true;
			// 
			// lblTextSPR
			// 
			this.lblTextSPR.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.lblTextSPR.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.lblTextSPR.Location = new System.Drawing.Point(6, 58);
			this.lblTextSPR.Name = "lblTextSPR";
			this.lblTextSPR.Size = new System.Drawing.Size(550, 15);
			this.lblTextSPR.TabIndex = 12;
			this.lblTextSPR.Text = "lblTextSPR";
			// 
			// lblHeaderSPR
			// 
			this.lblHeaderSPR.AutoSize = true;
			this.lblHeaderSPR.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
			this.lblHeaderSPR.Location = new System.Drawing.Point(6, 41);
			this.lblHeaderSPR.Name = "lblHeaderSPR";
			this.lblHeaderSPR.Size = new System.Drawing.Size(85, 15);
			this.lblHeaderSPR.TabIndex = 11;
			this.lblHeaderSPR.Text = "lblHeaderSPR";
			this.lblHeaderSPR.UseWaitCursor = true;
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.cpb_StandingR);
			this.panel3.Controls.Add(this.shadowBorder2);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel3.Location = new System.Drawing.Point(0, 0);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(304, 616);
			this.panel3.TabIndex = 24;
			// 
			// cpb_StandingR
			// 
			this.cpb_StandingR.CBraceImage = ((System.Drawing.Image)(resources.GetObject("cpb_StandingR.CBraceImage")));
			this.cpb_StandingR.CLegImage = ((System.Drawing.Image)(resources.GetObject("cpb_StandingR.CLegImage")));
			this.cpb_StandingR.CompactImage = ((System.Drawing.Image)(resources.GetObject("cpb_StandingR.CompactImage")));
			this.cpb_StandingR.FaceliftImage = ((System.Drawing.Image)(resources.GetObject("cpb_StandingR.FaceliftImage")));
			this.cpb_StandingR.Location = new System.Drawing.Point(33, 51);
			this.cpb_StandingR.Margin = new System.Windows.Forms.Padding(4);
			this.cpb_StandingR.Name = "cpb_StandingR";
			this.cpb_StandingR.PictureType = MELTAZA.ELNOREN.Editors.ZenvaLiaControls.CLegPictureBox.Image_type.Facelift;
			this.cpb_StandingR.Size = new System.Drawing.Size(241, 489);
			this.cpb_StandingR.TabIndex = 2;
			// 
			// shadowBorder2
			// 
			this.shadowBorder2.BorderColorDisabled = System.Drawing.Color.Gray;
			this.shadowBorder2.BorderColorEnabled = System.Drawing.Color.White;
			this.shadowBorder2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.shadowBorder2.Location = new System.Drawing.Point(32, 50);
			this.shadowBorder2.Name = "shadowBorder2";
			this.shadowBorder2.Size = new System.Drawing.Size(248, 496);
			this.shadowBorder2.TabIndex = 1;
			// 
			// tpMaxLoadP
			// 
			this.tpMaxLoadP.Appearance = MELTAZA.Vienna.Forms.Controls.OBSubTabPage.CustomTabAppearance.Custom;
			this.tpMaxLoadP.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(197)))), ((int)(((byte)(212)))), ((int)(((byte)(232)))));
			this.tpMaxLoadP.Controls.Add(this.pnMiddleMaxLoadP);
			this.tpMaxLoadP.Controls.Add(this.panel4);
			this.tpMaxLoadP.Location = new System.Drawing.Point(4, 38);
			this.tpMaxLoadP.Name = "tpMaxLoadP";
			this.tpMaxLoadP.Size = new System.Drawing.Size(880, 616);
			this.tpMaxLoadP.TabIndex = 2;
			this.tpMaxLoadP.Text = "tpMaxLoadP";
			this.tpMaxLoadP.Leave += new System.EventHandler(this.tpMaxLoadP_Leave);
			// 
			// pnMiddleMaxLoadP
			// 
			this.pnMiddleMaxLoadP.Controls.Add(this.lblSliderMLP);
			this.pnMiddleMaxLoadP.Controls.Add(this.sldMPL_CBR);
			this.pnMiddleMaxLoadP.Controls.Add(this.ExpandBoxMLP);
			this.pnMiddleMaxLoadP.Controls.Add(this.lbValueMLP);
			this.pnMiddleMaxLoadP.Controls.Add(this.lbCounterMLP);
			this.pnMiddleMaxLoadP.Controls.Add(this.btnConfirmMLP);
			this.pnMiddleMaxLoadP.Controls.Add(this.lbConfirmMLP);
			this.pnMiddleMaxLoadP.Controls.Add(this.lbRecommendedMLP);
			this.pnMiddleMaxLoadP.Controls.Add(this.lbRemainingStepsMLP);
			this.pnMiddleMaxLoadP.Controls.Add(this.btnRestartMLP);
			this.pnMiddleMaxLoadP.Controls.Add(this.lbRestartMLP);
			this.pnMiddleMaxLoadP.Controls.Add(this.lbTextMLP);
			this.pnMiddleMaxLoadP.Controls.Add(this.lbHeaderMLP);
			this.pnMiddleMaxLoadP.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnMiddleMaxLoadP.Location = new System.Drawing.Point(304, 0);
			this.pnMiddleMaxLoadP.Name = "pnMiddleMaxLoadP";
			this.pnMiddleMaxLoadP.Size = new System.Drawing.Size(576, 616);
			this.pnMiddleMaxLoadP.TabIndex = 26;
			this.pnMiddleMaxLoadP.SizeChanged += new System.EventHandler(this.pnMiddleMaxLoadP_SizeChanged);
			// 
			// lblSliderMLP
			// 
			this.lblSliderMLP.AutoSize = true;
			this.lblSliderMLP.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
			this.lblSliderMLP.Location = new System.Drawing.Point(6, 513);
			this.lblSliderMLP.Name = "lblSliderMLP";
			this.lblSliderMLP.Size = new System.Drawing.Size(78, 15);
			this.lblSliderMLP.TabIndex = 23;
			this.lblSliderMLP.Text = "lblSliderMLP";
			this.lblSliderMLP.UseWaitCursor = true;
			this.lblSliderMLP.Visible = false;
			// 
			// sldMPL_CBR
			// 
			this.sldMPL_CBR.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.sldMPL_CBR.GradientImage = ((System.Drawing.Image)(resources.GetObject("sldMPL_CBR.GradientImage")));
			this.sldMPL_CBR.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.sldMPL_CBR.InternalSliderName = "MaxToeHeelLoad";
			this.sldMPL_CBR.Location = new System.Drawing.Point(9, 542);
			this.sldMPL_CBR.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
			this.sldMPL_CBR.MaxValue = 15;
			this.sldMPL_CBR.MinValue = 1;
			this.sldMPL_CBR.Name = "sldMPL_CBR";
			this.sldMPL_CBR.Size = new System.Drawing.Size(350, 30);
			this.sldMPL_CBR.TabIndex = 22;
			this.sldMPL_CBR.Value = 1;
			this.sldMPL_CBR.Visible = false;
			this.sldMPL_CBR.ValueChanged += new System.EventHandler<MELTAZA.ELNOREN.Editors.ZenvaLiaControls.ValueChangedEventArgs>(this.sld_ValueChanged);
			// 
			// ExpandBoxMLP
			// 
			this.ExpandBoxMLP.AutoSize = true;
			this.ExpandBoxMLP.BorderColor = System.Drawing.Color.White;
			this.ExpandBoxMLP.Controls.Add(this.sldMLP);
			this.ExpandBoxMLP.CornerRadius = 10;
			this.ExpandBoxMLP.Expanded = false;
			this.ExpandBoxMLP.FlowDirection = System.Windows.Forms.FlowDirection.BottomUp;
			this.ExpandBoxMLP.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
			this.ExpandBoxMLP.HeaderText = "ExpandBoxMLP";
			this.ExpandBoxMLP.Location = new System.Drawing.Point(6, 448);
			this.ExpandBoxMLP.Name = "ExpandBoxMLP";
			this.ExpandBoxMLP.Padding = new System.Windows.Forms.Padding(5, 0, 0, 10);
			this.ExpandBoxMLP.Size = new System.Drawing.Size(497, 30);
			this.ExpandBoxMLP.TabIndex = 21;
			this.ExpandBoxMLP.TextColor = System.Drawing.Color.White;
			this.ExpandBoxMLP.WrapContents = false;
			// 
			// sldMLP
			// 
			this.sldMLP.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.sldMLP.GradientImage = ((System.Drawing.Image)(resources.GetObject("sldMLP.GradientImage")));
			this.sldMLP.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.sldMLP.InternalSliderName = "MaxToeHeelLoad";
			this.sldMLP.Location = new System.Drawing.Point(10, 26);
			this.sldMLP.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
			this.sldMLP.MaxValue = 15;
			this.sldMLP.MinValue = 1;
			this.sldMLP.Name = "sldMLP";
			this.sldMLP.Size = new System.Drawing.Size(350, 30);
			this.sldMLP.TabIndex = 0;
			this.sldMLP.Value = 1;
			this.sldMLP.ValueChanged += new System.EventHandler<MELTAZA.ELNOREN.Editors.ZenvaLiaControls.ValueChangedEventArgs>(this.sld_ValueChanged);
			// 
			// lbValueMLP
			// 
			this.lbValueMLP.BorderWidth = 0F;
			this.lbValueMLP.CenterLblFont = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.lbValueMLP.CenterLblText = "0";
			this.lbValueMLP.CenterTextColor = System.Drawing.Color.White;
			this.lbValueMLP.CornerRadius = 5;
			this.lbValueMLP.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.lbValueMLP.InternalSliderName = null;
			this.lbValueMLP.LeftIndentation = 1;
			this.lbValueMLP.LeftLblFont = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.lbValueMLP.LeftLblText = "";
			this.lbValueMLP.Location = new System.Drawing.Point(221, 322);
			this.lbValueMLP.Margin = new System.Windows.Forms.Padding(4);
			this.lbValueMLP.Name = "lbValueMLP";
			this.lbValueMLP.RectangleBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(30)))), ((int)(((byte)(105)))));
			this.lbValueMLP.RectangleFillColor = System.Drawing.Color.FromArgb(((int)(((byte)(140)))), ((int)(((byte)(170)))), ((int)(((byte)(210)))));
			this.lbValueMLP.RightIndentation = 1;
			this.lbValueMLP.RightLblFont = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.lbValueMLP.RightLblText = "";
			this.lbValueMLP.Size = new System.Drawing.Size(84, 29);
			this.lbValueMLP.TabIndex = 20;
			// 
			// lbCounterMLP
			// 
			this.lbCounterMLP.AutoSize = true;
			this.lbCounterMLP.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
			this.lbCounterMLP.Location = new System.Drawing.Point(251, 239);
			this.lbCounterMLP.Name = "lbCounterMLP";
			this.lbCounterMLP.Size = new System.Drawing.Size(21, 15);
			this.lbCounterMLP.TabIndex = 19;
			this.lbCounterMLP.Text = "10";
			// 
			// btnConfirmMLP
			// 
			this.btnConfirmMLP.AutoSize = true;
			this.btnConfirmMLP.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnConfirmMLP.Location = new System.Drawing.Point(6, 399);
			this.btnConfirmMLP.Name = "btnConfirmMLP";
			this.btnConfirmMLP.Size = new System.Drawing.Size(184, 36);
			this.btnConfirmMLP.TabIndex = 18;
			this.btnConfirmMLP.Text = "btConfirmMLP";
			this.btnConfirmMLP.UseVisualStyleBackColor = true;
			this.btnConfirmMLP.Click += new System.EventHandler(this.btnConfirmMLP_Click);
			// 
			// lbConfirmMLP
			// 
			this.lbConfirmMLP.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.lbConfirmMLP.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.lbConfirmMLP.Location = new System.Drawing.Point(6, 355);
			this.lbConfirmMLP.Name = "lbConfirmMLP";
			this.lbConfirmMLP.Size = new System.Drawing.Size(550, 15);
			this.lbConfirmMLP.TabIndex = 17;
			this.lbConfirmMLP.Text = "lbConfirmMLP";
			// 
			// lbRecommendedMLP
			// 
			this.lbRecommendedMLP.AutoSize = true;
			this.lbRecommendedMLP.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
			this.lbRecommendedMLP.Location = new System.Drawing.Point(6, 288);
			this.lbRecommendedMLP.Name = "lbRecommendedMLP";
			this.lbRecommendedMLP.Size = new System.Drawing.Size(128, 15);
			this.lbRecommendedMLP.TabIndex = 16;
			this.lbRecommendedMLP.Text = "lbRecommendedMLP";
			// 
			// lbRemainingStepsMLP
			// 
			this.lbRemainingStepsMLP.AutoSize = true;
			this.lbRemainingStepsMLP.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
			this.lbRemainingStepsMLP.Location = new System.Drawing.Point(6, 239);
			this.lbRemainingStepsMLP.Name = "lbRemainingStepsMLP";
			this.lbRemainingStepsMLP.Size = new System.Drawing.Size(135, 15);
			this.lbRemainingStepsMLP.TabIndex = 15;
			this.lbRemainingStepsMLP.Text = "lbRemainingStepsMLP";
			// 
			// btnRestartMLP
			// 
			this.btnRestartMLP.AutoSize = true;
			this.btnRestartMLP.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnRestartMLP.Location = new System.Drawing.Point(9, 149);
			this.btnRestartMLP.Name = "btnRestartMLP";
			this.btnRestartMLP.Size = new System.Drawing.Size(184, 36);
			this.btnRestartMLP.TabIndex = 14;
			this.btnRestartMLP.Text = "btRestartMLP";
			this.btnRestartMLP.UseVisualStyleBackColor = true;
			this.btnRestartMLP.Click += new System.EventHandler(this.btRestartMLP_Click_1);
			// 
			// lbRestartMLP
			// 
			this.lbRestartMLP.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.lbRestartMLP.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.lbRestartMLP.Location = new System.Drawing.Point(6, 100);
			this.lbRestartMLP.Name = "lbRestartMLP";
			this.lbRestartMLP.Size = new System.Drawing.Size(550, 15);
			this.lbRestartMLP.TabIndex = 13;
			this.lbRestartMLP.Text = "lbRestartMLP";
			// 
			// lbTextMLP
			// 
			this.lbTextMLP.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.lbTextMLP.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.lbTextMLP.Location = new System.Drawing.Point(6, 69);
			this.lbTextMLP.Name = "lbTextMLP";
			this.lbTextMLP.Size = new System.Drawing.Size(550, 15);
			this.lbTextMLP.TabIndex = 12;
			this.lbTextMLP.Text = "lbTextMLP";
			// 
			// lbHeaderMLP
			// 
			this.lbHeaderMLP.AutoSize = true;
			this.lbHeaderMLP.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
			this.lbHeaderMLP.Location = new System.Drawing.Point(6, 41);
			this.lbHeaderMLP.Name = "lbHeaderMLP";
			this.lbHeaderMLP.Size = new System.Drawing.Size(83, 15);
			this.lbHeaderMLP.TabIndex = 11;
			this.lbHeaderMLP.Text = "lbHeaderMLP";
			// 
			// panel4
			// 
			this.panel4.Controls.Add(this.cpb_MaxLoadP);
			this.panel4.Controls.Add(this.shadowBorder3);
			this.panel4.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel4.Location = new System.Drawing.Point(0, 0);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(304, 616);
			this.panel4.TabIndex = 25;
			// 
			// cpb_MaxLoadP
			// 
			this.cpb_MaxLoadP.CBraceImage = ((System.Drawing.Image)(resources.GetObject("cpb_MaxLoadP.CBraceImage")));
			this.cpb_MaxLoadP.CLegImage = ((System.Drawing.Image)(resources.GetObject("cpb_MaxLoadP.CLegImage")));
			this.cpb_MaxLoadP.CompactImage = ((System.Drawing.Image)(resources.GetObject("cpb_MaxLoadP.CompactImage")));
			this.cpb_MaxLoadP.FaceliftImage = ((System.Drawing.Image)(resources.GetObject("cpb_MaxLoadP.FaceliftImage")));
			this.cpb_MaxLoadP.Location = new System.Drawing.Point(33, 51);
			this.cpb_MaxLoadP.Margin = new System.Windows.Forms.Padding(4);
			this.cpb_MaxLoadP.Name = "cpb_MaxLoadP";
			this.cpb_MaxLoadP.PictureType = MELTAZA.ELNOREN.Editors.ZenvaLiaControls.CLegPictureBox.Image_type.Facelift;
			this.cpb_MaxLoadP.Size = new System.Drawing.Size(241, 489);
			this.cpb_MaxLoadP.TabIndex = 2;
			// 
			// shadowBorder3
			// 
			this.shadowBorder3.BorderColorDisabled = System.Drawing.Color.Gray;
			this.shadowBorder3.BorderColorEnabled = System.Drawing.Color.White;
			this.shadowBorder3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.shadowBorder3.Location = new System.Drawing.Point(32, 50);
			this.shadowBorder3.Name = "shadowBorder3";
			this.shadowBorder3.Size = new System.Drawing.Size(248, 496);
			this.shadowBorder3.TabIndex = 1;
			// 
			// tbFlexion
			// 
			this.tbFlexion.Appearance = MELTAZA.Vienna.Forms.Controls.OBSubTabPage.CustomTabAppearance.Custom;
			this.tbFlexion.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(197)))), ((int)(((byte)(212)))), ((int)(((byte)(232)))));
			this.tbFlexion.Controls.Add(this.pnMiddleFlexion);
			this.tbFlexion.Controls.Add(this.panel5);
			this.tbFlexion.Location = new System.Drawing.Point(4, 38);
			this.tbFlexion.Name = "tbFlexion";
			this.tbFlexion.Size = new System.Drawing.Size(880, 616);
			this.tbFlexion.TabIndex = 3;
			this.tbFlexion.Text = "tbFlexion";
			// 
			// pnMiddleFlexion
			// 
			this.pnMiddleFlexion.AutoSize = true;
			this.pnMiddleFlexion.Controls.Add(this.lblTextFlx);
			this.pnMiddleFlexion.Controls.Add(this.dynamicFactorShadow1);
			this.pnMiddleFlexion.Controls.Add(this.ExpandBoxFLX);
			this.pnMiddleFlexion.Controls.Add(this.lblMaxDFlx);
			this.pnMiddleFlexion.Controls.Add(this.lblMinDFlx);
			this.pnMiddleFlexion.Controls.Add(this.pbGreenFlx);
			this.pnMiddleFlexion.Controls.Add(this.pbRedFlx);
			this.pnMiddleFlexion.Controls.Add(this.sldFlx);
			this.pnMiddleFlexion.Controls.Add(this.lblDFSliderFlx);
			this.pnMiddleFlexion.Controls.Add(this.lblHeaderFlx);
			this.pnMiddleFlexion.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnMiddleFlexion.Location = new System.Drawing.Point(304, 0);
			this.pnMiddleFlexion.Name = "pnMiddleFlexion";
			this.pnMiddleFlexion.Size = new System.Drawing.Size(576, 616);
			this.pnMiddleFlexion.TabIndex = 26;
			this.pnMiddleFlexion.SizeChanged += new System.EventHandler(this.pnMiddleFlexion_SizeChanged);
			// 
			// lblTextFlx
			// 
			this.lblTextFlx.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.lblTextFlx.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.lblTextFlx.Location = new System.Drawing.Point(6, 77);
			this.lblTextFlx.Name = "lblTextFlx";
			this.lblTextFlx.Size = new System.Drawing.Size(550, 15);
			this.lblTextFlx.TabIndex = 26;
			this.lblTextFlx.Text = "lblTextFlx";
			// 
			// dynamicFactorShadow1
			// 
			this.dynamicFactorShadow1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.dynamicFactorShadow1.Location = new System.Drawing.Point(9, 110);
			this.dynamicFactorShadow1.Margin = new System.Windows.Forms.Padding(9, 8, 9, 8);
			this.dynamicFactorShadow1.MaxDampingColor = System.Drawing.Color.Red;
			this.dynamicFactorShadow1.MinDampingColor = System.Drawing.Color.Yellow;
			this.dynamicFactorShadow1.Name = "dynamicFactorShadow1";
			this.dynamicFactorShadow1.NoDampingAngle = 0D;
			this.dynamicFactorShadow1.Simple = DynamicFactor.CLegType.CLegFacelift;
			this.dynamicFactorShadow1.Size = new System.Drawing.Size(213, 210);
			this.dynamicFactorShadow1.SliderValue = -1D;
			this.dynamicFactorShadow1.TabIndex = 22;
			// 
			// ExpandBoxFLX
			// 
			this.ExpandBoxFLX.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.ExpandBoxFLX.AutoSize = true;
			this.ExpandBoxFLX.BorderColor = System.Drawing.Color.White;
			this.ExpandBoxFLX.Controls.Add(this.sldFlx2);
			this.ExpandBoxFLX.CornerRadius = 10;
			this.ExpandBoxFLX.Expanded = false;
			this.ExpandBoxFLX.FlowDirection = System.Windows.Forms.FlowDirection.BottomUp;
			this.ExpandBoxFLX.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
			this.ExpandBoxFLX.HeaderText = "ExpandBoxFLX";
			this.ExpandBoxFLX.Location = new System.Drawing.Point(6, 448);
			this.ExpandBoxFLX.Name = "ExpandBoxFLX";
			this.ExpandBoxFLX.Padding = new System.Windows.Forms.Padding(5, 0, 0, 10);
			this.ExpandBoxFLX.Size = new System.Drawing.Size(1201, 30);
			this.ExpandBoxFLX.TabIndex = 21;
			this.ExpandBoxFLX.TextColor = System.Drawing.Color.White;
			this.ExpandBoxFLX.WrapContents = false;
			// 
			// sldFlx2
			// 
			this.sldFlx2.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.sldFlx2.GradientImage = ((System.Drawing.Image)(resources.GetObject("sldFlx2.GradientImage")));
			this.sldFlx2.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.sldFlx2.InternalSliderName = "KneeAngleThres";
			this.sldFlx2.Location = new System.Drawing.Point(13, 24);
			this.sldFlx2.Margin = new System.Windows.Forms.Padding(8, 6, 8, 6);
			this.sldFlx2.MaxValue = 15;
			this.sldFlx2.MinValue = 1;
			this.sldFlx2.Name = "sldFlx2";
			this.sldFlx2.Size = new System.Drawing.Size(350, 30);
			this.sldFlx2.TabIndex = 0;
			this.sldFlx2.Value = 1;
			this.sldFlx2.ValueChanged += new System.EventHandler<MELTAZA.ELNOREN.Editors.ZenvaLiaControls.ValueChangedEventArgs>(this.sld_ValueChanged);
			// 
			// lblMaxDFlx
			// 
			this.lblMaxDFlx.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.lblMaxDFlx.Location = new System.Drawing.Point(254, 286);
			this.lblMaxDFlx.Name = "lblMaxDFlx";
			this.lblMaxDFlx.Size = new System.Drawing.Size(319, 15);
			this.lblMaxDFlx.TabIndex = 20;
			this.lblMaxDFlx.Text = "lblMaxDFlx";
			this.lblMaxDFlx.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblMinDFlx
			// 
			this.lblMinDFlx.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.lblMinDFlx.Location = new System.Drawing.Point(254, 268);
			this.lblMinDFlx.Name = "lblMinDFlx";
			this.lblMinDFlx.Size = new System.Drawing.Size(320, 15);
			this.lblMinDFlx.TabIndex = 19;
			this.lblMinDFlx.Text = "lblMinDFlx";
			this.lblMinDFlx.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pbGreenFlx
			// 
			this.pbGreenFlx.BackColor = System.Drawing.Color.YellowGreen;
			this.pbGreenFlx.Location = new System.Drawing.Point(225, 270);
			this.pbGreenFlx.Name = "pbGreenFlx";
			this.pbGreenFlx.Size = new System.Drawing.Size(23, 12);
			this.pbGreenFlx.TabIndex = 18;
			this.pbGreenFlx.TabStop = false;
			// 
			// pbRedFlx
			// 
			this.pbRedFlx.BackColor = System.Drawing.Color.Red;
			this.pbRedFlx.Location = new System.Drawing.Point(225, 288);
			this.pbRedFlx.Name = "pbRedFlx";
			this.pbRedFlx.Size = new System.Drawing.Size(23, 11);
			this.pbRedFlx.TabIndex = 17;
			this.pbRedFlx.TabStop = false;
			// 
			// sldFlx
			// 
			this.sldFlx.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.sldFlx.GradientImage = ((System.Drawing.Image)(resources.GetObject("sldFlx.GradientImage")));
			this.sldFlx.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.sldFlx.InternalSliderName = "DynamicFactor";
			this.sldFlx.Location = new System.Drawing.Point(6, 380);
			this.sldFlx.Margin = new System.Windows.Forms.Padding(6);
			this.sldFlx.MaxValue = 15;
			this.sldFlx.MinValue = 1;
			this.sldFlx.Name = "sldFlx";
			this.sldFlx.Size = new System.Drawing.Size(350, 30);
			this.sldFlx.TabIndex = 16;
			this.sldFlx.Value = 1;
			this.sldFlx.ValueChanged += new System.EventHandler<MELTAZA.ELNOREN.Editors.ZenvaLiaControls.ValueChangedEventArgs>(this.sld_ValueChanged);
			// 
			// lblDFSliderFlx
			// 
			this.lblDFSliderFlx.AutoSize = true;
			this.lblDFSliderFlx.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
			this.lblDFSliderFlx.Location = new System.Drawing.Point(6, 330);
			this.lblDFSliderFlx.Name = "lblDFSliderFlx";
			this.lblDFSliderFlx.Size = new System.Drawing.Size(83, 15);
			this.lblDFSliderFlx.TabIndex = 15;
			this.lblDFSliderFlx.Text = "lblDFSliderFlx";
			// 
			// lblHeaderFlx
			// 
			this.lblHeaderFlx.AutoSize = true;
			this.lblHeaderFlx.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
			this.lblHeaderFlx.Location = new System.Drawing.Point(6, 41);
			this.lblHeaderFlx.Name = "lblHeaderFlx";
			this.lblHeaderFlx.Size = new System.Drawing.Size(77, 15);
			this.lblHeaderFlx.TabIndex = 13;
			this.lblHeaderFlx.Text = "lblHeaderFlx";
			// 
			// panel5
			// 
			this.panel5.Controls.Add(this.cpb_Flexion);
			this.panel5.Controls.Add(this.shadowBorder4);
			this.panel5.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel5.Location = new System.Drawing.Point(0, 0);
			this.panel5.Name = "panel5";
			this.panel5.Size = new System.Drawing.Size(304, 616);
			this.panel5.TabIndex = 25;
			// 
			// cpb_Flexion
			// 
			this.cpb_Flexion.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.cpb_Flexion.CBraceImage = ((System.Drawing.Image)(resources.GetObject("cpb_Flexion.CBraceImage")));
			this.cpb_Flexion.CLegImage = ((System.Drawing.Image)(resources.GetObject("cpb_Flexion.CLegImage")));
			this.cpb_Flexion.CompactImage = ((System.Drawing.Image)(resources.GetObject("cpb_Flexion.CompactImage")));
			this.cpb_Flexion.FaceliftImage = ((System.Drawing.Image)(resources.GetObject("cpb_Flexion.FaceliftImage")));
			this.cpb_Flexion.Location = new System.Drawing.Point(33, 51);
			this.cpb_Flexion.Margin = new System.Windows.Forms.Padding(4);
			this.cpb_Flexion.Name = "cpb_Flexion";
			this.cpb_Flexion.PictureType = MELTAZA.ELNOREN.Editors.ZenvaLiaControls.CLegPictureBox.Image_type.Facelift;
			this.cpb_Flexion.Size = new System.Drawing.Size(241, 489);
			this.cpb_Flexion.TabIndex = 2;
			// 
			// shadowBorder4
			// 
			this.shadowBorder4.BorderColorDisabled = System.Drawing.Color.Gray;
			this.shadowBorder4.BorderColorEnabled = System.Drawing.Color.White;
			this.shadowBorder4.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.shadowBorder4.Location = new System.Drawing.Point(32, 50);
			this.shadowBorder4.Name = "shadowBorder4";
			this.shadowBorder4.Size = new System.Drawing.Size(248, 496);
			this.shadowBorder4.TabIndex = 1;
			// 
			// tbExtension
			// 
			this.tbExtension.Appearance = MELTAZA.Vienna.Forms.Controls.OBSubTabPage.CustomTabAppearance.Custom;
			this.tbExtension.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(197)))), ((int)(((byte)(212)))), ((int)(((byte)(232)))));
			this.tbExtension.Controls.Add(this.pnMiddleExtension);
			this.tbExtension.Controls.Add(this.panel6);
			this.tbExtension.Location = new System.Drawing.Point(4, 38);
			this.tbExtension.Name = "tbExtension";
			this.tbExtension.Size = new System.Drawing.Size(880, 616);
			this.tbExtension.TabIndex = 4;
			this.tbExtension.Text = "tbExtension";
			// 
			// panel6
			// 
			this.panel6.Controls.Add(this.cpb_Extension);
			this.panel6.Controls.Add(this.shadowBorder5);
			this.panel6.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel6.Location = new System.Drawing.Point(0, 0);
			this.panel6.Name = "panel6";
			this.panel6.Size = new System.Drawing.Size(304, 616);
			this.panel6.TabIndex = 25;
			// 
			// cpb_Extension
			// 
			this.cpb_Extension.CBraceImage = ((System.Drawing.Image)(resources.GetObject("cpb_Extension.CBraceImage")));
			this.cpb_Extension.CLegImage = ((System.Drawing.Image)(resources.GetObject("cpb_Extension.CLegImage")));
			this.cpb_Extension.CompactImage = ((System.Drawing.Image)(resources.GetObject("cpb_Extension.CompactImage")));
			this.cpb_Extension.FaceliftImage = ((System.Drawing.Image)(resources.GetObject("cpb_Extension.FaceliftImage")));
			this.cpb_Extension.Location = new System.Drawing.Point(33, 51);
			this.cpb_Extension.Margin = new System.Windows.Forms.Padding(4);
			this.cpb_Extension.Name = "cpb_Extension";
			this.cpb_Extension.PictureType = MELTAZA.ELNOREN.Editors.ZenvaLiaControls.CLegPictureBox.Image_type.Facelift;
			this.cpb_Extension.Size = new System.Drawing.Size(241, 489);
			this.cpb_Extension.TabIndex = 2;
			// 
			// shadowBorder5
			// 
			this.shadowBorder5.BorderColorDisabled = System.Drawing.Color.Gray;
			this.shadowBorder5.BorderColorEnabled = System.Drawing.Color.White;
			this.shadowBorder5.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.shadowBorder5.Location = new System.Drawing.Point(32, 50);
			this.shadowBorder5.Name = "shadowBorder5";
			this.shadowBorder5.Size = new System.Drawing.Size(248, 496);
			this.shadowBorder5.TabIndex = 1;
			// 
			// tbSwingPhase
			// 
			this.tbSwingPhase.Appearance = MELTAZA.Vienna.Forms.Controls.OBSubTabPage.CustomTabAppearance.Custom;
			this.tbSwingPhase.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(197)))), ((int)(((byte)(212)))), ((int)(((byte)(232)))));
			this.tbSwingPhase.Controls.Add(this.panel7);
			this.tbSwingPhase.Controls.Add(this.panel8);
			this.tbSwingPhase.Location = new System.Drawing.Point(4, 38);
			this.tbSwingPhase.Name = "tbSwingPhase";
			this.tbSwingPhase.Size = new System.Drawing.Size(880, 616);
			this.tbSwingPhase.TabIndex = 7;
			this.tbSwingPhase.Text = "tbSwingPhase";
			this.tbSwingPhase.SizeChanged += new System.EventHandler(this.tbSwingPhase_SizeChanged);
			// 
			// panel7
			// 
			this.panel7.Controls.Add(this.dynamicFactorShadow2);
			this.panel7.Controls.Add(this.sldSP);
			this.panel7.Controls.Add(this.lblHeaderSP);
			this.panel7.Controls.Add(this.lblSliderSP);
			this.panel7.Controls.Add(this.lblTextSP);
			this.panel7.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel7.Location = new System.Drawing.Point(304, 0);
			this.panel7.Name = "panel7";
			this.panel7.Size = new System.Drawing.Size(576, 616);
			this.panel7.TabIndex = 10;
			// 
			// dynamicFactorShadow2
			// 
			this.dynamicFactorShadow2.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.dynamicFactorShadow2.Location = new System.Drawing.Point(9, 203);
			this.dynamicFactorShadow2.Margin = new System.Windows.Forms.Padding(4);
			this.dynamicFactorShadow2.MaxDampingColor = System.Drawing.Color.Red;
			this.dynamicFactorShadow2.MinDampingColor = System.Drawing.Color.Yellow;
			this.dynamicFactorShadow2.Name = "dynamicFactorShadow2";
			this.dynamicFactorShadow2.NoDampingAngle = 0D;
			this.dynamicFactorShadow2.Simple = DynamicFactor.CLegType.CLegFacelift;
			this.dynamicFactorShadow2.Size = new System.Drawing.Size(213, 210);
			this.dynamicFactorShadow2.SliderValue = -1D;
			this.dynamicFactorShadow2.TabIndex = 7;
			// 
			// sldSP
			// 
			this.sldSP.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.sldSP.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.sldSP.GradientImage = ((System.Drawing.Image)(resources.GetObject("sldSP.GradientImage")));
			this.sldSP.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.sldSP.InternalSliderName = "SwingPhaseDamping";
			this.sldSP.Location = new System.Drawing.Point(9, 151);
			this.sldSP.Margin = new System.Windows.Forms.Padding(4);
			this.sldSP.MaxValue = 15;
			this.sldSP.MinValue = 1;
			this.sldSP.Name = "sldSP";
			this.sldSP.Size = new System.Drawing.Size(350, 30);
			this.sldSP.TabIndex = 9;
			this.sldSP.Value = 1;
			this.sldSP.ValueChanged += new System.EventHandler<MELTAZA.ELNOREN.Editors.ZenvaLiaControls.ValueChangedEventArgs>(this.sld_ValueChanged);
			// 
			// lblHeaderSP
			// 
			this.lblHeaderSP.AutoSize = true;
			this.lblHeaderSP.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.lblHeaderSP.Location = new System.Drawing.Point(6, 41);
			this.lblHeaderSP.Name = "lblHeaderSP";
			this.lblHeaderSP.Size = new System.Drawing.Size(77, 15);
			this.lblHeaderSP.TabIndex = 5;
			this.lblHeaderSP.Text = "lblHeaderSP";
			// 
			// lblSliderSP
			// 
			this.lblSliderSP.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.lblSliderSP.AutoSize = true;
			this.lblSliderSP.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.lblSliderSP.Location = new System.Drawing.Point(6, 121);
			this.lblSliderSP.Name = "lblSliderSP";
			this.lblSliderSP.Size = new System.Drawing.Size(69, 15);
			this.lblSliderSP.TabIndex = 8;
			this.lblSliderSP.Text = "lblSliderSP";
			// 
			// lblTextSP
			// 
			this.lblTextSP.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.lblTextSP.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.lblTextSP.Location = new System.Drawing.Point(6, 78);
			this.lblTextSP.Name = "lblTextSP";
			this.lblTextSP.Size = new System.Drawing.Size(550, 15);
			this.lblTextSP.TabIndex = 6;
			this.lblTextSP.Text = "lblTextSP";
			// 
			// panel8
			// 
			this.panel8.Controls.Add(this.cpb_SwingPhase);
			this.panel8.Controls.Add(this.shadowBorder6);
			this.panel8.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel8.Location = new System.Drawing.Point(0, 0);
			this.panel8.Name = "panel8";
			this.panel8.Size = new System.Drawing.Size(304, 616);
			this.panel8.TabIndex = 26;
			// 
			// cpb_SwingPhase
			// 
			this.cpb_SwingPhase.CBraceImage = ((System.Drawing.Image)(resources.GetObject("cpb_SwingPhase.CBraceImage")));
			this.cpb_SwingPhase.CLegImage = ((System.Drawing.Image)(resources.GetObject("cpb_SwingPhase.CLegImage")));
			this.cpb_SwingPhase.CompactImage = ((System.Drawing.Image)(resources.GetObject("cpb_SwingPhase.CompactImage")));
			this.cpb_SwingPhase.FaceliftImage = ((System.Drawing.Image)(resources.GetObject("cpb_SwingPhase.FaceliftImage")));
			this.cpb_SwingPhase.Location = new System.Drawing.Point(33, 51);
			this.cpb_SwingPhase.Margin = new System.Windows.Forms.Padding(4);
			this.cpb_SwingPhase.Name = "cpb_SwingPhase";
			this.cpb_SwingPhase.PictureType = MELTAZA.ELNOREN.Editors.ZenvaLiaControls.CLegPictureBox.Image_type.Facelift;
			this.cpb_SwingPhase.Size = new System.Drawing.Size(241, 489);
			this.cpb_SwingPhase.TabIndex = 2;
			// 
			// shadowBorder6
			// 
			this.shadowBorder6.BorderColorDisabled = System.Drawing.Color.Gray;
			this.shadowBorder6.BorderColorEnabled = System.Drawing.Color.White;
			this.shadowBorder6.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.shadowBorder6.Location = new System.Drawing.Point(32, 50);
			this.shadowBorder6.Name = "shadowBorder6";
			this.shadowBorder6.Size = new System.Drawing.Size(248, 496);
			this.shadowBorder6.TabIndex = 1;
			// 
			// tbStandingP
			// 
			this.tbStandingP.Appearance = MELTAZA.Vienna.Forms.Controls.OBSubTabPage.CustomTabAppearance.Custom;
			this.tbStandingP.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(197)))), ((int)(((byte)(212)))), ((int)(((byte)(232)))));
			this.tbStandingP.Controls.Add(this.pnMiddleStandingP);
			this.tbStandingP.Controls.Add(this.panel9);
			this.tbStandingP.Location = new System.Drawing.Point(4, 38);
			this.tbStandingP.Name = "tbStandingP";
			this.tbStandingP.Size = new System.Drawing.Size(880, 616);
			this.tbStandingP.TabIndex = 5;
			this.tbStandingP.Text = "tbStandingP";
			// 
			// panel9
			// 
			this.panel9.Controls.Add(this.cpb_StandingP);
			this.panel9.Controls.Add(this.shadowBorder7);
			this.panel9.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel9.Location = new System.Drawing.Point(0, 0);
			this.panel9.Name = "panel9";
			this.panel9.Size = new System.Drawing.Size(304, 616);
			this.panel9.TabIndex = 27;
			// 
			// cpb_StandingP
			// 
			this.cpb_StandingP.CBraceImage = ((System.Drawing.Image)(resources.GetObject("cpb_StandingP.CBraceImage")));
			this.cpb_StandingP.CLegImage = ((System.Drawing.Image)(resources.GetObject("cpb_StandingP.CLegImage")));
			this.cpb_StandingP.CompactImage = ((System.Drawing.Image)(resources.GetObject("cpb_StandingP.CompactImage")));
			this.cpb_StandingP.FaceliftImage = ((System.Drawing.Image)(resources.GetObject("cpb_StandingP.FaceliftImage")));
			this.cpb_StandingP.Location = new System.Drawing.Point(33, 51);
			this.cpb_StandingP.Margin = new System.Windows.Forms.Padding(4);
			this.cpb_StandingP.Name = "cpb_StandingP";
			this.cpb_StandingP.PictureType = MELTAZA.ELNOREN.Editors.ZenvaLiaControls.CLegPictureBox.Image_type.Facelift;
			this.cpb_StandingP.Size = new System.Drawing.Size(241, 489);
			this.cpb_StandingP.TabIndex = 2;
			// 
			// shadowBorder7
			// 
			this.shadowBorder7.BorderColorDisabled = System.Drawing.Color.Gray;
			this.shadowBorder7.BorderColorEnabled = System.Drawing.Color.White;
			this.shadowBorder7.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.shadowBorder7.Location = new System.Drawing.Point(32, 50);
			this.shadowBorder7.Name = "shadowBorder7";
			this.shadowBorder7.Size = new System.Drawing.Size(248, 496);
			this.shadowBorder7.TabIndex = 1;
			// 
			// tbYielding
			// 
			this.tbYielding.Appearance = MELTAZA.Vienna.Forms.Controls.OBSubTabPage.CustomTabAppearance.Custom;
			this.tbYielding.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(197)))), ((int)(((byte)(212)))), ((int)(((byte)(232)))));
			this.tbYielding.Controls.Add(this.pnMiddleYielding);
			this.tbYielding.Controls.Add(this.panel10);
			this.tbYielding.Location = new System.Drawing.Point(4, 38);
			this.tbYielding.Name = "tbYielding";
			this.tbYielding.Size = new System.Drawing.Size(880, 616);
			this.tbYielding.TabIndex = 6;
			this.tbYielding.Text = "tbYielding";
			// 
			// panel10
			// 
			this.panel10.Controls.Add(this.cpb_Yielding);
			this.panel10.Controls.Add(this.shadowBorder8);
			this.panel10.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel10.Location = new System.Drawing.Point(0, 0);
			this.panel10.Name = "panel10";
			this.panel10.Size = new System.Drawing.Size(304, 616);
			this.panel10.TabIndex = 28;
			// 
			// cpb_Yielding
			// 
			this.cpb_Yielding.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.cpb_Yielding.CBraceImage = ((System.Drawing.Image)(resources.GetObject("cpb_Yielding.CBraceImage")));
			this.cpb_Yielding.CLegImage = ((System.Drawing.Image)(resources.GetObject("cpb_Yielding.CLegImage")));
			this.cpb_Yielding.CompactImage = ((System.Drawing.Image)(resources.GetObject("cpb_Yielding.CompactImage")));
			this.cpb_Yielding.FaceliftImage = ((System.Drawing.Image)(resources.GetObject("cpb_Yielding.FaceliftImage")));
			this.cpb_Yielding.Location = new System.Drawing.Point(33, 51);
			this.cpb_Yielding.Margin = new System.Windows.Forms.Padding(4);
			this.cpb_Yielding.Name = "cpb_Yielding";
			this.cpb_Yielding.PictureType = MELTAZA.ELNOREN.Editors.ZenvaLiaControls.CLegPictureBox.Image_type.Facelift;
			this.cpb_Yielding.Size = new System.Drawing.Size(241, 489);
			this.cpb_Yielding.TabIndex = 2;
			// 
			// shadowBorder8
			// 
			this.shadowBorder8.BorderColorDisabled = System.Drawing.Color.Gray;
			this.shadowBorder8.BorderColorEnabled = System.Drawing.Color.White;
			this.shadowBorder8.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.shadowBorder8.Location = new System.Drawing.Point(32, 50);
			this.shadowBorder8.Name = "shadowBorder8";
			this.shadowBorder8.Size = new System.Drawing.Size(248, 496);
			this.shadowBorder8.TabIndex = 1;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.pnRight);
			this.panel1.Controls.Add(this.panel2);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
			this.panel1.Location = new System.Drawing.Point(888, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(272, 658);
			this.panel1.TabIndex = 18;
			// 
			// panel2
			// 
			this.panel2.BackColor = System.Drawing.Color.White;
			this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel2.Location = new System.Drawing.Point(0, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(272, 36);
			this.panel2.TabIndex = 12;
			// 
			// ConfigurationEditor
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.ciSubTab1);
			this.Controls.Add(this.panel1);
			this.Font = new System.Drawing.Font("Arial", 9F);
			this.Name = "ConfigurationEditor";
			this.Size = new System.Drawing.Size(1160, 658);
			this.pnLeftMaxLoadRoughly.ResumeLayout(false);
			this.pnRight.ResumeLayout(false);
			this.pnRight.PerformLayout();
			this.pInfo.ResumeLayout(false);
			this.pInfo.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbHelp)).EndInit();
			this.pnMiddleExtension.ResumeLayout(false);
			this.pnMiddleExtension.PerformLayout();
			this.pnMiddleStandingP.ResumeLayout(false);
			this.pnMiddleStandingP.PerformLayout();
			this.pnMiddleYielding.ResumeLayout(false);
			this.pnMiddleYielding.PerformLayout();
			this.ciSubTab1.ResumeLayout(false);
			this.tbMaxLoadR.ResumeLayout(false);
			this.pnMiddleMaxLoadR.ResumeLayout(false);
			this.pnMiddleMaxLoadR.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numUDWeightMLR)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numUDFootSizeMLR)).EndInit();
			this.tbStandingR.ResumeLayout(false);
			this.panel11.ResumeLayout(false);
			this.panel11.PerformLayout();
			this.panel3.ResumeLayout(false);
			this.tpMaxLoadP.ResumeLayout(false);
			this.pnMiddleMaxLoadP.ResumeLayout(false);
			this.pnMiddleMaxLoadP.PerformLayout();
			this.ExpandBoxMLP.ResumeLayout(false);
			this.panel4.ResumeLayout(false);
			this.tbFlexion.ResumeLayout(false);
			this.tbFlexion.PerformLayout();
			this.pnMiddleFlexion.ResumeLayout(false);
			this.pnMiddleFlexion.PerformLayout();
			this.ExpandBoxFLX.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pbGreenFlx)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pbRedFlx)).EndInit();
			this.panel5.ResumeLayout(false);
			this.tbExtension.ResumeLayout(false);
			this.panel6.ResumeLayout(false);
			this.tbSwingPhase.ResumeLayout(false);
			this.panel7.ResumeLayout(false);
			this.panel7.PerformLayout();
			this.panel8.ResumeLayout(false);
			this.tbStandingP.ResumeLayout(false);
			this.panel9.ResumeLayout(false);
			this.tbYielding.ResumeLayout(false);
			this.tbYielding.PerformLayout();
			this.panel10.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
    }
}
