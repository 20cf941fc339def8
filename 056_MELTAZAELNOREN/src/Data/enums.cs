/*
 * Integer codes for group icons and group kinds; the icon values are set explicitly and are not in
 * declaration order.
 */
namespace MELTAZA.ELNOREN.Data
{
	public enum GroupIconsEnum
	{
		Group					= 3,
		SmartGroup				= 1,
		BranchesSmartGroup		= 0,
		PatientsSmartGroup		= 2,
		ImportSmartGroup		= 4,
		OrderSmartGroup			= 5,
		UserSmartGroup			= 6
	}

	public enum GroupTypeEnum
	{
		notDefined    = 0,
		Companies	  = 1,
		SmartGroups	  = 2,
		UserDefGroups = 3
	}

}
