namespace MELTAZA.ELNOREN.Editors
{
	/// <summary>
	/// Logging of the holder of a DynamicArmSettings (DynamicArmSettings.LogContent).
	/// </summary>
	public interface IDynamicArmSettings
	{
		bool LogEnabled { get; }
		void Log(string strMsg);
	}
}
