namespace MELTAZA.ELNOREN.Editors
{
	/// <summary>
	/// Page of the selection wizard step: signals and co-contraction, then the component selector.
	/// </summary>
	public enum eSelWzrdState
	{
		eSwsSignalAndCoCo = 0,
		eSwsComponentSelector = 1
	}
}
