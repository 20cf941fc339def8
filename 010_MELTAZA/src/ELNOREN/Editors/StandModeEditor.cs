/*
 * Editor tab for switching the device's stand mode on or off, with live knee angle, toe/heel load,
 * battery and connection state from the shared BackgroundEditor.Me. BecomeActive subscribes to
 * four BackgroundEditor events, copies the current values into the controls and asks for the
 * stand-mode status. BecomeInactive removes the same handlers, so the two calls must stay paired
 * or handlers pile up on the shared instance. A click on either radio button opens a confirmation
 * dialog, and only a confirmed choice is sent with SetStandMode. The controls are enabled only
 * while ZeroSetting is OKNoError.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using MELTAZA.ELNOREN.Editors.ZenvaLiaControls;
using MELTAZA.ELNOREN.Forms;
using MELTAZA.ELNOREN.Communication;
using MELTAZA.ELNOREN.License;

namespace MELTAZA.ELNOREN.Editors
{
	[LoadableEditor(true)]
	public class StandModeEditor : BaseEditor
	{
		/// <summary>
		/// One dialog instance is created with the editor and reused for every confirmation;
		/// BecomeInactive hides it when the tab is left.
		/// </summary>
		private MELTAZA.ELNOREN.Forms.FrmSafetyCritical box = new MELTAZA.ELNOREN.Forms.FrmSafetyCritical(MELTAZA.ELNOREN.Forms.SafetyCriticalDialogType.STANDMODE);

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel pnLeft;
		private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.ShadowBorder shadowBorder1;
		private System.Windows.Forms.Panel pnMiddle;
		private System.Windows.Forms.GroupBox gbStandmode;
		private System.Windows.Forms.RadioButton rb_standModeNotActive;
		private System.Windows.Forms.RadioButton rb_standModeActive;
		private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.AutoSizeLabel lblText;
		private System.Windows.Forms.Label lblHeader;
		private System.Windows.Forms.Panel pnRight;
		private System.Windows.Forms.Panel panel1;
		private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.CIButton wzdNext;
		private System.Windows.Forms.Panel pInfo;
		private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.BatteryState batteryState;
		private System.Windows.Forms.PictureBox pbHelp;
		private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.ConnectionState connectionState;
		private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.AutoSizeLabel lblToeHeel;
		private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.AutoSizeLabel lblKnee;
		private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.ToeHeelShadow toeHeelShadow1;
		private MELTAZA.ELNOREN.Editors.ZenvaLiaControls.KneeArcShadow kneeArcShadow1;
		private System.Windows.Forms.PictureBox pb_leftImage;

		public StandModeEditor()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}


		#region IEditor Member

		public override string MyDisplayName 
		{
			get 
			{
				return GetTranslation(800);
			}
		}

		public override string MyName 
		{
			get
			{
				return "StandMode Editor";
			}
		}

		/// <summary>
		/// Evaluated on every read, so the file follows the current leg type: CBrace and
		/// CBraceUndefined use the CBrace text file, and every other type uses the ZenvaLia one.
		/// </summary>
		protected override string TextDBFilename
		{
			get
			{
				if (BackgroundEditor.Me.CLegType == cLegTypes.CBrace || BackgroundEditor.Me.CLegType == cLegTypes.CBraceUndefined)
					return "CBraceText.dat";

				return "ZenvaLiaText.dat";
			}
		}

		protected override bool TextDBXML
		{
			get
			{
				return true;
			}
		}

		public override bool JobDataToControlValues()
		{
			cLegTypes legType = BackgroundEditor.Me.CLegType;

			return base.JobDataToControlValues();
		}


		#endregion

		protected override void TranslateUI()
		{
			base.TranslateUI();

			lblHeader.Text = GetTranslation(801);
			lblText.Text = GetTranslation(802);
			rb_standModeActive.Text = GetTranslation(800);
			rb_standModeNotActive.Text = GetTranslation(803);
			lblKnee.Text = GetTranslation(119);
			lblToeHeel.Text = GetTranslation(120);

			// Run after the texts change because translated labels can have new heights, and the
			// layout stacks controls by those heights.
			pnMiddle_SizeChanged(this, null);
		}

		/// <summary>
		/// Stacks header, text and group box from a fixed top of 69 with 20-pixel gaps. For
		/// example, with a header height of 15 the text goes to 104; with a text height of 15 the
		/// group goes to 139. For a 517-pixel panel the text is 497 wide and the group is
		/// Convert.ToInt32(310.2) = 310 wide.
		/// </summary>
		private void pnMiddle_SizeChanged(object sender, EventArgs e)
		{
            int newTop = 69;
			
			lblHeader.Top = newTop;
			newTop = newTop + lblHeader.Height + 20;
			
			lblText.Top = newTop;
			lblText.Width = this.pnMiddle.Width - (2 * 10);
			newTop = newTop + lblText.Height + 20;

			this.gbStandmode.Top = newTop;
			this.gbStandmode.Width = Convert.ToInt32(this.pnMiddle.Width * 0.6);
		}

		public override void BecomeActive()
		{
			// register for OOB events
			BackgroundEditor.Me.ConnectionChanged += new BackgroundEditor.ConnectionChangedDelegate( Me_ConnectionChanged );
			BackgroundEditor.Me.KneeAngleChanged += new BackgroundEditor.KneeAngleChangedDelegate( Me_KneeAngleChanged );
			BackgroundEditor.Me.ToeHeelLoadChanged += new BackgroundEditor.ToeHeelLoadChangedDelegate( Me_ToeHeelLoadChanged );
			BackgroundEditor.Me.SliderChanged += new BackgroundEditor.SliderChangedDelegate( Me_SliderChanged );

			// set user control values
			kneeArcShadow1.Angle = BackgroundEditor.Me.KneeAngle;
			batteryState.Value = BackgroundEditor.Me.BatteryValue;
			connectionState.Value = BackgroundEditor.Me.ConnectionState;
			toeHeelShadow1.MaxLoadPercentage = BackgroundEditor.Me.MaxToeHeelLoad;

			kneeArcShadow1.PictureType = PictureType._30_0_0;

			// get standmode status
			BackgroundEditor.Me.GetStandModeStatus();

			// For any zero-setting state other than OKNoError, the knee, load and stand-mode
			// controls stay disabled, so the user cannot change stand mode.
			if (BackgroundEditor.Me.ZeroSetting == ZeroSetting.OKNoError)
			{
				this.ActivateControls(this);
			}
			else
			{
				this.DeactivateControls(this);
			}

			// adjust next button caption to new job preparation
			switch (BackgroundEditor.Me.CLegType)
			{
				// The Next button caption depends on the leg type.
				case cLegTypes.CLeg2ndMode:			// C-Leg "old" 2nd mode rehabilitation
				case cLegTypes.CLeg2ndStandMode:	// C-Leg "old" 2nd mode standard fitting
					wzdNext.CIText = GetTranslation(500);
					break;
				case cLegTypes.CLegFacelift:		// C-Leg 4 standard fitting
					wzdNext.CIText = GetTranslation(530);
					break;
				default:							// all other jobs
					wzdNext.CIText = GetTranslation(600);
					break;
			}
			
			// The base call comes last, after the handlers are registered and the controls are
			// filled.
			base.BecomeActive();
		}

		/// <summary>
		/// If BackgroundEditor is already disposed, only the base call runs. Removing a new
		/// delegate instance works because delegates compare equal by target and method.
		/// </summary>
		public override void BecomeInactive()
		{
			if (!BackgroundEditor.IsDispoded)
			{
				box.Hide();

				// unregister for OOB events
				BackgroundEditor.Me.ConnectionChanged -= new BackgroundEditor.ConnectionChangedDelegate( Me_ConnectionChanged );
				BackgroundEditor.Me.KneeAngleChanged -= new BackgroundEditor.KneeAngleChangedDelegate( Me_KneeAngleChanged );
				BackgroundEditor.Me.ToeHeelLoadChanged -= new BackgroundEditor.ToeHeelLoadChangedDelegate( Me_ToeHeelLoadChanged );
				BackgroundEditor.Me.SliderChanged -= new BackgroundEditor.SliderChangedDelegate( Me_SliderChanged );
			}
            base.BecomeInactive();  
        }

		/// <summary>
		/// All three values go into the load control; schleppLoad is shown as the LoadSchleppzeiger
		/// marker.
		/// </summary>
		private void Me_ToeHeelLoadChanged(double newLoad, double maxLoad, double schleppLoad)
		{
			this.toeHeelShadow1.LoadPercentage = newLoad;
			this.toeHeelShadow1.MaxLoadPercentage = maxLoad;
			this.toeHeelShadow1.LoadSchleppzeiger = schleppLoad;
		}

		private void Me_KneeAngleChanged(double newAngle, double schleppAngle)
		{
			this.kneeArcShadow1.Angle = newAngle;
			this.kneeArcShadow1.AngleSchleppzeiger = schleppAngle;
		}

		/// <summary>
		/// The argument is not used; the state is read again from BackgroundEditor.Me.
		/// </summary>
		private void Me_ConnectionChanged(ZenvaLiaConnectionState conState)
		{
			this.connectionState.Value = BackgroundEditor.Me.ConnectionState;
		}

		/// <summary>
		/// &amp;&amp; binds tighter than ||, so the tab is hidden when the leg type is neither
		/// CompactNeu nor Undefined, or when the job is invalid. For example, CompactNeu with an
		/// invalid job stays hidden.
		/// </summary>
		public override bool EditorTabVisible
		{
			get 
			{
				// show this tab only for CompactNeu or undefined leg types
				// with a valid job

				if (BackgroundEditor.Me.CLegType != cLegTypes.CompactNeu &&
					BackgroundEditor.Me.CLegType != cLegTypes.Undefined ||
					BackgroundEditor.Me.LJob == LicenseJob.invalid)
					return false;
				else
					return true;
			}
		}

		/// <summary>
		/// Only the slider named "StandMode" is handled. A value of 1 checks Active, and any other
		/// value checks NotActive. Setting Checked from code does not raise Click, so this does not
		/// open the confirmation dialog.
		/// </summary>
		private void Me_SliderChanged(Slider changedSlider)
		{
			if (changedSlider._internalName == "StandMode")
			{
				if (changedSlider._value == 1)
				{
					rb_standModeActive.Checked = true;
					return;
				}
				else
				{
					rb_standModeNotActive.Checked = true;
					return;
				}
			}
		}

		/// <summary>
		/// The parameter is ignored and only these three controls change. The cast makes the call
		/// use Control.Enabled instead of any same-named member on the control types.
		/// </summary>
		protected override void DeactivateControls(Control co)
		{
			(this.kneeArcShadow1 as Control).Enabled = false;
			(this.toeHeelShadow1 as Control).Enabled = false;
			this.gbStandmode.Enabled = false;
		}


		protected override void ActivateControls(Control co)
		{
			(this.kneeArcShadow1 as Control).Enabled = true;
			(this.toeHeelShadow1 as Control).Enabled = true;
			this.gbStandmode.Enabled = true;
		}

		/// <summary>
		/// This handler sends the checked state straight to the device, without the confirmation
		/// that the Click handler asks for.
		/// </summary>
		private void StandModeChanged(object sender, System.EventArgs e)
		{
			if (this.rb_standModeActive.Checked)
			{
				BackgroundEditor.Me.SetStandMode(true);
			}
			else
			{
				BackgroundEditor.Me.SetStandMode(false);
			}
		}

		private void pbHelp_Click(object sender, System.EventArgs e)
		{
			ZenvaLiaShowHelp(1013);  
		}
		
		/// <summary>
		/// Navigates by editor name. CLeg2ndMode, CLeg2ndStandMode and CBrace go to the 2nd Mode
		/// Editor, and every other leg type goes to the Overview Editor.
		/// </summary>
		private void btnNext_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			switch (BackgroundEditor.Me.CLegType)
			{
				case cLegTypes.CLeg2ndMode:			// C-Leg "old" 2nd mode rehabilitation
				case cLegTypes.CLeg2ndStandMode:	// C-Leg "old" 2nd mode standard fitting
				case cLegTypes.CBrace:
					OnTabSwitchRequest(new TabSwitchRequestedEventArgs("2nd Mode Editor"));
					break;
				default:							// all other jobs
					OnTabSwitchRequest(new TabSwitchRequestedEventArgs("Overview Editor"));
					break;
			}
		}

		/// <summary>
		/// Both radio buttons are wired to this handler. When Click fires, RadioButton's auto-check
		/// has already checked the clicked button, so rb_standModeActive.Checked holds the user's
		/// new choice. After confirmation, activation sends true and shows an extra message, while
		/// deactivation only sends false.
		/// </summary>
		private void rb_standModeNotActive_Click(object sender, System.EventArgs e)
		{
			box.CustomHeaderText = GetTranslation(3014);
			box.MessageText = GetTranslation(3013);
			box.CancelButtonText = "";

			if (BackgroundEditor.Me.ZeroSetting == ZeroSetting.OKNoError)
			{

				if (box.ShowDialog(this) == DialogResult.OK)
				{
					if (this.rb_standModeActive.Checked)
					{
						BackgroundEditor.Me.SetStandMode(true);
						ZenvaLiaMsgBox.Show(this, GetTranslation(3014), GetTranslation(3022), MessageType.MESSAGE, 10);
					}
					else
					{
						BackgroundEditor.Me.SetStandMode(false);
					}
				}
				else
				{
					// Not confirmed: read the device's stand mode again so the radio buttons
					// mirror it instead of the unconfirmed choice.
					BackgroundEditor.Me.GetStandModeStatus();
				}
			}

		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The designer container is disposed only on explicit disposal (disposing true), not
			// from a finalizer.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Designer generierter Code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StandModeEditor));
			this.pnLeft = new System.Windows.Forms.Panel();
			this.pb_leftImage = new System.Windows.Forms.PictureBox();
			this.shadowBorder1 = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.ShadowBorder();
			this.pnMiddle = new System.Windows.Forms.Panel();
			this.gbStandmode = new System.Windows.Forms.GroupBox();
			this.rb_standModeNotActive = new System.Windows.Forms.RadioButton();
			this.rb_standModeActive = new System.Windows.Forms.RadioButton();
			this.lblText = new MELTAZA.ELNOREN.Editors.ZenvaLiaControls.AutoSizeLabel();
			this.lblHeader = new System.Windows.Forms.Label();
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
			this.pnLeft.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pb_leftImage)).BeginInit();
			this.pnMiddle.SuspendLayout();
			this.gbStandmode.SuspendLayout();
			this.pnRight.SuspendLayout();
			this.pInfo.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbHelp)).BeginInit();
			this.SuspendLayout();
			// 
			// pnLeft
			// 
			this.pnLeft.Controls.Add(this.pb_leftImage);
			this.pnLeft.Controls.Add(this.shadowBorder1);
			this.pnLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this.pnLeft.Location = new System.Drawing.Point(0, 0);
			this.pnLeft.Name = "pnLeft";
			this.pnLeft.Size = new System.Drawing.Size(304, 618);
			this.pnLeft.TabIndex = 5;
			// 
			// pb_leftImage
			// 
			this.pb_leftImage.Image = ((System.Drawing.Image)(resources.GetObject("pb_leftImage.Image")));
			this.pb_leftImage.Location = new System.Drawing.Point(36, 80);
			this.pb_leftImage.Name = "pb_leftImage";
			this.pb_leftImage.Size = new System.Drawing.Size(241, 489);
			this.pb_leftImage.TabIndex = 2;
			this.pb_leftImage.TabStop = false;
			// 
			// shadowBorder1
			// 
			this.shadowBorder1.BorderColorDisabled = System.Drawing.Color.Gray;
			this.shadowBorder1.BorderColorEnabled = System.Drawing.Color.White;
			this.shadowBorder1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.shadowBorder1.Location = new System.Drawing.Point(35, 79);
			this.shadowBorder1.Name = "shadowBorder1";
			this.shadowBorder1.Size = new System.Drawing.Size(248, 496);
			this.shadowBorder1.TabIndex = 1;
			// 
			// pnMiddle
			// 
			this.pnMiddle.Controls.Add(this.gbStandmode);
			this.pnMiddle.Controls.Add(this.lblText);
			this.pnMiddle.Controls.Add(this.lblHeader);
			this.pnMiddle.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnMiddle.Location = new System.Drawing.Point(304, 0);
			this.pnMiddle.Name = "pnMiddle";
			this.pnMiddle.Size = new System.Drawing.Size(517, 618);
			this.pnMiddle.TabIndex = 9;
			this.pnMiddle.SizeChanged += new System.EventHandler(this.pnMiddle_SizeChanged);
			// 
			// gbStandmode
			// 
			this.gbStandmode.BackColor = System.Drawing.Color.Transparent;
			this.gbStandmode.Controls.Add(this.rb_standModeNotActive);
			this.gbStandmode.Controls.Add(this.rb_standModeActive);
			this.gbStandmode.Location = new System.Drawing.Point(10, 186);
			this.gbStandmode.Name = "gbStandmode";
			this.gbStandmode.Size = new System.Drawing.Size(218, 81);
			this.gbStandmode.TabIndex = 5;
			this.gbStandmode.TabStop = false;
			// 
			// rb_standModeNotActive
			// 
			this.rb_standModeNotActive.AutoSize = true;
			this.rb_standModeNotActive.Checked = true;
			this.rb_standModeNotActive.Cursor = System.Windows.Forms.Cursors.Hand;
			this.rb_standModeNotActive.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
			this.rb_standModeNotActive.Location = new System.Drawing.Point(6, 19);
			this.rb_standModeNotActive.Name = "rb_standModeNotActive";
			this.rb_standModeNotActive.Size = new System.Drawing.Size(161, 19);
			this.rb_standModeNotActive.TabIndex = 1;
			this.rb_standModeNotActive.TabStop = true;
			this.rb_standModeNotActive.Text = "rb_standModeNotActive";
			this.rb_standModeNotActive.UseVisualStyleBackColor = true;
			this.rb_standModeNotActive.Click += new System.EventHandler(this.rb_standModeNotActive_Click);
			// 
			// rb_standModeActive
			// 
			this.rb_standModeActive.AutoSize = true;
			this.rb_standModeActive.Cursor = System.Windows.Forms.Cursors.Hand;
			this.rb_standModeActive.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
			this.rb_standModeActive.Location = new System.Drawing.Point(6, 46);
			this.rb_standModeActive.Name = "rb_standModeActive";
			this.rb_standModeActive.Size = new System.Drawing.Size(142, 19);
			this.rb_standModeActive.TabIndex = 0;
			this.rb_standModeActive.Text = "rb_standModeActive";
			this.rb_standModeActive.UseVisualStyleBackColor = true;
			this.rb_standModeActive.Click += new System.EventHandler(this.rb_standModeNotActive_Click);
			// 
			// lblText
			// 
			this.lblText.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.lblText.Location = new System.Drawing.Point(10, 105);
			this.lblText.Name = "lblText";
			this.lblText.Size = new System.Drawing.Size(476, 15);
			this.lblText.TabIndex = 4;
			this.lblText.Text = "lblText";
			// 
			// lblHeader
			// 
			this.lblHeader.AutoSize = true;
			this.lblHeader.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.lblHeader.Location = new System.Drawing.Point(10, 69);
			this.lblHeader.Name = "lblHeader";
			this.lblHeader.Size = new System.Drawing.Size(61, 15);
			this.lblHeader.TabIndex = 3;
			this.lblHeader.Text = "lblHeader";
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
			this.pnRight.Location = new System.Drawing.Point(821, 0);
			this.pnRight.Name = "pnRight";
			this.pnRight.Size = new System.Drawing.Size(270, 618);
			this.pnRight.TabIndex = 10;
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.White;
			this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(1, 618);
			this.panel1.TabIndex = 21;
			// 
			// wzdNext
			// 
			this.wzdNext.BorderColor = System.Drawing.Color.White;
			this.wzdNext.ButtonColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(74)))), ((int)(((byte)(35)))));
			this.wzdNext.CIText = "Next";
			this.wzdNext.CornerRadius = 5;
			this.wzdNext.Cursor = System.Windows.Forms.Cursors.Hand;
			this.wzdNext.Location = new System.Drawing.Point(32, 529);
			this.wzdNext.Mode = default(MELTAZA.ELNOREN.Editors.ZenvaLiaControls.CIButton.Modes);
			this.wzdNext.Name = "wzdNext";
			this.wzdNext.ShadowColor = System.Drawing.Color.FromArgb(((int)(((byte)(65)))), ((int)(((byte)(65)))), ((int)(((byte)(65)))));
			this.wzdNext.Size = new System.Drawing.Size(213, 40);
			this.wzdNext.TabIndex = 19;
			this.wzdNext.TextColor = System.Drawing.Color.White;
			this.wzdNext.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btnNext_MouseClick);
			// 
			// pInfo
			// 
			this.pInfo.Controls.Add(this.batteryState);
			this.pInfo.Controls.Add(this.pbHelp);
			this.pInfo.Controls.Add(this.connectionState);
			this.pInfo.Location = new System.Drawing.Point(32, 29);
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
			this.connectionState.Name = "connectionState";
			this.connectionState.Size = new System.Drawing.Size(70, 20);
			this.connectionState.TabIndex = 0;
			// 
			// lblToeHeel
			// 
			this.lblToeHeel.AutoSize = true;
			this.lblToeHeel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.lblToeHeel.Location = new System.Drawing.Point(28, 296);
			this.lblToeHeel.Name = "lblToeHeel";
			this.lblToeHeel.Size = new System.Drawing.Size(66, 15);
			this.lblToeHeel.TabIndex = 11;
			this.lblToeHeel.Text = "lblToeHeel";
			// 
			// lblKnee
			// 
			this.lblKnee.AutoSize = true;
			this.lblKnee.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.lblKnee.Location = new System.Drawing.Point(28, 67);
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
			(this.toeHeelShadow1 as Control).Enabled = false;
			this.toeHeelShadow1.LoadBorderColor = System.Drawing.Color.Silver;
			this.toeHeelShadow1.LoadBorderColorDis = System.Drawing.Color.Gray;
			this.toeHeelShadow1.LoadPercentage = 0D;
			this.toeHeelShadow1.LoadSchleppzeiger = 0D;
			this.toeHeelShadow1.Location = new System.Drawing.Point(31, 316);
			this.toeHeelShadow1.Margin = new System.Windows.Forms.Padding(4);
			this.toeHeelShadow1.MaxLoadColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
			this.toeHeelShadow1.MaxLoadColorDis = System.Drawing.Color.LightGray;
			this.toeHeelShadow1.MaxLoadPercentage = 50D;
			this.toeHeelShadow1.Name = "toeHeelShadow1";
			this.toeHeelShadow1.NoLoadColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
			this.toeHeelShadow1.NoLoadColorDis = System.Drawing.Color.WhiteSmoke;
			this.toeHeelShadow1.Size = new System.Drawing.Size(213, 210);
			this.toeHeelShadow1.TabIndex = 3;
			this.toeHeelShadow1.ZeroSettingOK = true;
			// 
			// kneeArcShadow1
			// 
			this.kneeArcShadow1.AllowZeroSetting = false;
			this.kneeArcShadow1.Angle = 0D;
			this.kneeArcShadow1.ArcNinetyColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
			this.kneeArcShadow1.ArcNinetyColorDis = System.Drawing.Color.LightGray;
			this.kneeArcShadow1.ArcZeroColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
			this.kneeArcShadow1.ArcZeroColorDis = System.Drawing.Color.LightGray;
			this.kneeArcShadow1.BorderColorDisabled = System.Drawing.Color.Gray;
			this.kneeArcShadow1.BorderColorEnabled = System.Drawing.Color.White;
			this.kneeArcShadow1.BowColor = System.Drawing.Color.Gray;
			this.kneeArcShadow1.BowColorDis = System.Drawing.Color.DarkGray;
			(this.kneeArcShadow1 as Control).Enabled = false;
			this.kneeArcShadow1.LegImg = ((System.Drawing.Image)(resources.GetObject("kneeArcShadow1.LegImg")));
			this.kneeArcShadow1.LegImgDis = ((System.Drawing.Image)(resources.GetObject("kneeArcShadow1.LegImgDis")));
			this.kneeArcShadow1.Location = new System.Drawing.Point(31, 86);
			this.kneeArcShadow1.Name = "kneeArcShadow1";
			this.kneeArcShadow1.Size = new System.Drawing.Size(213, 210);
			this.kneeArcShadow1.TabIndex = 2;
			this.kneeArcShadow1.ZeroSettingOK = true;
			// 
			// StandModeEditor
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.pnMiddle);
			this.Controls.Add(this.pnRight);
			this.Controls.Add(this.pnLeft);
			this.Name = "StandModeEditor";
			this.Size = new System.Drawing.Size(1091, 618);
			this.pnLeft.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pb_leftImage)).EndInit();
			this.pnMiddle.ResumeLayout(false);
			this.pnMiddle.PerformLayout();
			this.gbStandmode.ResumeLayout(false);
			this.gbStandmode.PerformLayout();
			this.pnRight.ResumeLayout(false);
			this.pnRight.PerformLayout();
			this.pInfo.ResumeLayout(false);
			this.pInfo.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbHelp)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
