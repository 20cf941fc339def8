/*
 * Enumerations shared across the program for patients, sides, job kinds, directions, deliverables,
 * measurement units and modes. Members count up from zero unless an explicit value is given.
 */
namespace MELTAZA.ELNOREN
{
	public enum PatientType {Unknown, Man, Woman, Child};

	public enum PatientGender {Unknown, Female, Male, BothSexes};

	public enum Side {unknown, left, right};

    public enum UpperLimbJobType {unknown, myo, nonMyo};

	/// <summary>
	/// unknown is -1, so posterior is 0 and proximal is 5.
	/// </summary>
	public enum Direction {unknown=-1, posterior, anterior, medial, lateral, distal, proximal};

	/// <summary>
	/// Summary description for OBEnumerations.
	/// </summary>
	public enum DeliverablesType {Unspecified=0, Custom, Ots, unknown, DigitalAndPrint, Email}
	/// <summary>
	/// mm is 1, so cm is 2 and inch is 3, and 0 matches no named member.
	/// </summary>
	public enum MeasurementUnit {mm =1, cm, inch}
	/// <summary>
	/// REDU type
	/// </summary>
	public enum ReduType
	{
		unknown,
		percent,
		millimeter
	}

	public enum ESMode
	{
		Normal = 0,
		ComponentSelectionOnly = 1,
		NoComponentSelection = 2
	}
}
