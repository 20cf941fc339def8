using System;
using System.Runtime.InteropServices;

namespace ValvoVik
{
	/// <summary>
	/// The settings of a dynamic arm as the native elbow library reads and writes them
	/// (OfflineDataGet, OfflineDataSet, IniProgramSaveEx). The layout is sequential with natural
	/// alignment, bools are 4-byte values and the two names are fixed 256-byte ANSI fields, so the
	/// native side sees one flat C structure. It is serialised with DynamicArmSettings.
	/// </summary>
	[Serializable]
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
	public struct sSettings
	{
		public const int NAMELEN = 256;

		public int _nHandProgramNo;
		public int _nControlProgramElbow;
		public int _nControlProgramRotator;
		public byte _byWarning;
		public byte _bySynchron;
		public byte _byRuleMatrixRowContent1;
		public byte _byRuleMatrixRowContent2;
		public byte _byRuleMatrixRowContent3;
		public byte _byRuleMatrixRowContent4;
		public byte _byRuleMatrixRowContent5;
		public byte _byRuleMatrixRowContent6;
		public byte _byRuleMatrixRowContent7;
		public byte _byRuleMatrixRowContent8;
		public int _lRMTimerAuto;
		public int _lRMTimerCoco;
		public int _lRMTimerLT;
		public byte byElbowSpeed;
		public int nRotatorSpeed;
		public int nHandSpeedMHVPS;
		public bool bHandIsMounted;
		public bool bIsSpeedHand;
		public bool bIsMHVPS;
		public byte byHandProgNo;
		public int nHandSpeed;
		public int nBoostElbowCH1;
		public int nBoostElbowCH2;
		public int nBoostHandCH1;
		public int nBoostHandCH2;
		public bool bEleOptHandClose;
		public bool bEleOptRotatorPronation;
		public bool bEleOptElbowFlexion;
		public bool bEleOptRightSide;
		public byte byFeedbElbow;
		public byte byFeedbRotator;
		public byte byFeedbHand;
		public byte byThreshOFF;
		public byte byThreshON;
		public byte byThreshHIGH;
		public byte byThreshCoCoCh1;
		public byte byThreshCoCoCh2;
		public byte byThresh4ChCh1;
		public byte byThresh4ChCh2;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = NAMELEN)]
		public string _strInternalProgramName;
		public bool _bStandardProgram;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = NAMELEN)]
		public string _strBluetoothID;
		public int nHandCPnumber;
		public byte byHandMainVersion;
		public byte byHandSubVersion;
		public int nElbowCPnumber;
		public byte byElbowMainVersion;
		public byte byElbowSubVersion;
		public int _nStdProgramNo;
	}
}
