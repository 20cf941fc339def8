/*
 * Registers a loadable launcher with the ID "AELB" that always returns a new EdElbMyoTest and
 * ignores the data passed in.
 */
using MELTAZA.ELNOREN.Data;

namespace MELTAZA.ELNOREN.Editors
{
	[LoadableEditor(true)]
	public class EdElbMyoTestProtectedLauncher : ProtectedEditorLauncher
	{
		protected override IEditor LaunchAppropriateEditor(IDataAccessible datablob)
		{
			EdElbMyoTest oEdTest = new EdElbMyoTest();
			return oEdTest;
		}

		protected override string ProtectedEditorID{
			get { return "AELB"; }
		}
	}
}
