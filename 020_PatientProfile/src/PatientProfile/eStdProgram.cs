/*
 * Numbers nine standard programs from 1 to 9, with 0 meaning undefined.
 */
namespace PatientProfile {
	/// <summary>
	/// enumerates the standard programs
	/// </summary>
	#region enum eStdProgram
	public enum eStdProgram {
		eStdProgramUndef = 0,
		eStdProgram1,
		eStdProgram2,
		eStdProgram3,
		eStdProgram4,
		eStdProgram5,
		eStdProgram6,
		eStdProgram7,
		eStdProgram8,
		eStdProgram9
		}
		#endregion
}
