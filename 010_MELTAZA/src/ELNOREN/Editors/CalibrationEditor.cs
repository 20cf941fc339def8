using System;
using System.Windows.Forms;

using MELTAZA.ELNOREN.Editors.ZenvaLiaControls;
using MELTAZA.ELNOREN.Communication;
using MELTAZA.ELNOREN.License;

namespace MELTAZA.ELNOREN.Editors
{
	/// <summary>
	/// The zero setting of the knee device: the tab that ConnectionEditor opens after a connect and
	/// that BaseEditor opens when the device loses its zero setting (the job's owner
	/// "CalibrationEditor"). With the leg straight and unloaded, the fitter starts the zero setting
	/// (BackgroundEditor.DoZeroSetting); the other editors allow changes once it is OKNoError. The
	/// gauges show knee angle and load before it is done (AllowZeroSetting).
	/// </summary>
	[LoadableEditor(true)]
	public class CalibrationEditor : BaseEditor
	{
		private Button btnZeroSetting;
		private Label lblZeroSetting;
		private KneeArcShadow kneeArcShadow1;
		private ToeHeelShadow toeHeelShadow1;

		public CalibrationEditor()
		{
			btnZeroSetting = new Button();
			btnZeroSetting.SetBounds(20, 20, 160, 30);
			btnZeroSetting.Text = "Zero setting";
			btnZeroSetting.Click += new EventHandler(btnZeroSetting_Click);
			lblZeroSetting = new Label();
			lblZeroSetting.SetBounds(200, 27, 300, 20);
			kneeArcShadow1 = new KneeArcShadow();
			kneeArcShadow1.SetBounds(20, 70, 200, 200);
			kneeArcShadow1.AllowZeroSetting = true;
			toeHeelShadow1 = new ToeHeelShadow();
			toeHeelShadow1.SetBounds(240, 70, 200, 200);
			toeHeelShadow1.AllowZeroSetting = true;
			Controls.AddRange(new Control[] { btnZeroSetting, lblZeroSetting, kneeArcShadow1, toeHeelShadow1 });
		}

		public override string MyName
		{
			get { return "CalibrationEditor"; }
		}

		public override bool EditorTabVisible
		{
			get { return BackgroundEditor.Me.LJob != LicenseJob.invalid; }
		}

		public override void BecomeActive()
		{
			BackgroundEditor.Me.ZeroSettingChanged += new BackgroundEditor.ZeroSettingChangedDelegate(Me_ZeroSettingChanged);
			BackgroundEditor.Me.ConnectionChanged += new BackgroundEditor.ConnectionChangedDelegate(Me_ConnectionChanged);
			BackgroundEditor.Me.KneeAngleChanged += new BackgroundEditor.KneeAngleChangedDelegate(Me_KneeAngleChanged);
			BackgroundEditor.Me.ToeHeelLoadChanged += new BackgroundEditor.ToeHeelLoadChangedDelegate(Me_ToeHeelLoadChanged);
			Me_ZeroSettingChanged(BackgroundEditor.Me.ZeroSetting);
			Me_ConnectionChanged(BackgroundEditor.Me.ConnectionState);
			base.BecomeActive();
		}

		public override void BecomeInactive()
		{
			if (!BackgroundEditor.IsDispoded)
			{
				BackgroundEditor.Me.ZeroSettingChanged -= new BackgroundEditor.ZeroSettingChangedDelegate(Me_ZeroSettingChanged);
				BackgroundEditor.Me.ConnectionChanged -= new BackgroundEditor.ConnectionChangedDelegate(Me_ConnectionChanged);
				BackgroundEditor.Me.KneeAngleChanged -= new BackgroundEditor.KneeAngleChangedDelegate(Me_KneeAngleChanged);
				BackgroundEditor.Me.ToeHeelLoadChanged -= new BackgroundEditor.ToeHeelLoadChangedDelegate(Me_ToeHeelLoadChanged);
			}
			base.BecomeInactive();
		}

		private void Me_ZeroSettingChanged(ZeroSetting zeroState)
		{
			lblZeroSetting.Text = zeroState.ToString();
		}

		/// <summary>
		/// The zero setting is sent only to a connected device.
		/// </summary>
		private void Me_ConnectionChanged(ZenvaLiaConnectionState connectionState)
		{
			btnZeroSetting.Enabled = connectionState == ZenvaLiaConnectionState.Connected;
		}

		private void Me_KneeAngleChanged(double newAngle, double schleppAngle)
		{
			kneeArcShadow1.Angle = newAngle;
			kneeArcShadow1.AngleSchleppzeiger = schleppAngle;
		}

		private void Me_ToeHeelLoadChanged(double newLoad, double maxLoad, double schleppLoad)
		{
			toeHeelShadow1.LoadPercentage = newLoad;
			toeHeelShadow1.MaxLoadPercentage = maxLoad;
			toeHeelShadow1.LoadSchleppzeiger = schleppLoad;
		}

		private void btnZeroSetting_Click(object sender, EventArgs e)
		{
			BackgroundEditor.Me.DoZeroSetting();
		}
	}
}
