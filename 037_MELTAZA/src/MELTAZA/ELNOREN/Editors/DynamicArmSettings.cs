/*
 * Holds one set of dynamic arm values as a serializable object: a ValvoVik.sSettings value in
 * _sOffDat plus a version string. The constructor calls Initialize, which gives every field of
 * _sOffDat that it sets a starting value: numbers and bytes 0, flags false, texts empty, and the
 * program numbers -1. LogContent takes an IDynamicArmSettings callback and checks it before
 * logging.
 */
namespace MELTAZA.ELNOREN.Editors
{
	using System;
	using System.Runtime.Serialization.Formatters.Soap;

	using ValvoVik;

	/// <summary>
	/// This class holds data of a specific dynamic arm application.
	/// Declared as serializable!
	/// https://msdn.microsoft.com/en-us/library/70k0tc4e(v=vs.100).aspx
	/// </summary>
	[Serializable]
	public class DynamicArmSettings
	{
		/// <summary>
		/// Holds the settings values; it is public, so callers read and write its fields directly,
		/// and Initialize overwrites them.
		/// </summary>
		public ValvoVik.sSettings _sOffDat;

		/// <summary>
		/// Stored as a field, so the version is serialized together with the settings.
		/// </summary>
		public string	_strVersion = "1.0";

		public DynamicArmSettings()
		{			
			// Runs the reset so that a new instance never starts with values other than those set
			// in Initialize.
			this.Initialize();
		}

		/// <summary>
		/// Each line assigns a fixed value, so calling this on an existing instance discards
		/// whatever was stored before and restores the same starting state.
		/// </summary>
		public void Initialize()
		{
			// These three program numbers and _nStdProgramNo at the end start at -1, while every
			// other numeric field starts at 0.
			_sOffDat._nHandProgramNo = -1;
			_sOffDat._nControlProgramElbow = -1;
			_sOffDat._nControlProgramRotator = -1;
			_sOffDat._byWarning = 0;
			_sOffDat._bySynchron = 0;
			_sOffDat._byRuleMatrixRowContent1 = 0;
			_sOffDat._byRuleMatrixRowContent2 = 0;
			_sOffDat._byRuleMatrixRowContent3 = 0;
			_sOffDat._byRuleMatrixRowContent4 = 0;
			_sOffDat._byRuleMatrixRowContent5 = 0;
			_sOffDat._byRuleMatrixRowContent6 = 0;
			_sOffDat._byRuleMatrixRowContent7 = 0;
			_sOffDat._byRuleMatrixRowContent8 = 0;
			_sOffDat._lRMTimerAuto = 0;
			_sOffDat._lRMTimerCoco = 0;
			_sOffDat._lRMTimerLT = 0;
			_sOffDat.byElbowSpeed = 0;
			_sOffDat.nRotatorSpeed = 0;
			_sOffDat.nHandSpeedMHVPS = 0;
			_sOffDat.bHandIsMounted = false;
			_sOffDat.bIsSpeedHand = false;
			_sOffDat.bIsMHVPS = false;
			_sOffDat.byHandProgNo = 0;
			_sOffDat.nHandSpeed = 0;
			_sOffDat.nBoostElbowCH1 = 0;
			_sOffDat.nBoostElbowCH2 = 0;
			_sOffDat.nBoostHandCH1 = 0;
			_sOffDat.nBoostHandCH2 = 0;

			_sOffDat.bEleOptHandClose = false;
			_sOffDat.bEleOptRotatorPronation = false;
			_sOffDat.bEleOptElbowFlexion = false;
			_sOffDat.bEleOptRightSide = false;

			_sOffDat.byFeedbElbow = 0;
			_sOffDat.byFeedbRotator = 0;
			_sOffDat.byFeedbHand = 0;
			_sOffDat.byThreshOFF = 0;
			_sOffDat.byThreshON = 0;
			_sOffDat.byThreshHIGH = 0;
			_sOffDat.byThreshCoCoCh1 = 0;
			_sOffDat.byThreshCoCoCh2 = 0;
			_sOffDat.byThresh4ChCh1 = 0;
			_sOffDat.byThresh4ChCh2 = 0;
			// Text fields are set to an empty string, not left null.
			_sOffDat._strInternalProgramName = "";
			_sOffDat._bStandardProgram = false;
			_sOffDat._strBluetoothID = "";
			_sOffDat.nHandCPnumber = 0;
			_sOffDat.byHandMainVersion = 0;
			_sOffDat.byHandSubVersion = 0;
			_sOffDat.nElbowCPnumber = 0;
			_sOffDat.byElbowMainVersion = 0;
			_sOffDat.byElbowSubVersion = 0;
			_sOffDat._nStdProgramNo = -1;
		}

		public void LogContent(IDynamicArmSettings iCb)
		{
			// A null callback, or one whose LogEnabled is false, leaves the method without any
			// effect.
			if (iCb != null)
			{
				if (iCb.LogEnabled == true)
				{
				}
			}
		}
	}

}
