namespace MELTAZA.Vienna.Registration
{
	/// <summary>
	/// The licence DLL's editions (product IDs) of the program: the numbers that the Registration
	/// form reads from CurrentEdition and from product codes.
	/// </summary>
	public enum EditionState
	{
		dsBasic = 20,
		dsProfessional = 21,
		dsProduction = 22
	}
}
