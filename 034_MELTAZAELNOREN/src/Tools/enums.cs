/*
 * Declares enums for value kinds, sort directions and comparisons; getComparisonString turns each
 * comparison member into a SQL operator.
 */
namespace MELTAZA.ELNOREN.Tools
{
	public enum dataType
	{
		dtNone,
		dtInteger,
		dtDouble,
		dtBoolean,
		dtString
	}

	public enum osComparisonType
	{
		ctEqualTo,
		ctGreaterThan,
		ctLessThan,
		ctNotEqualTo,
		ctLike,
		ctGreaterThanEqualTo,
		ctLessThanEqualTo
	}


	public enum sortOrder
	{
		soNone,
		soAscending,
		soDescending
	}
}
