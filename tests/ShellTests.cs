using System.Linq;
using System.Windows.Forms;
using MELTAZA.ELNOREN.Forms;
using Xunit;

namespace DataStation.Tests
{
	public class ShellTests
	{
		[Fact]
		public void MainWindowBuildsItsMenusAndFileExitClosesIt()
		{
			using (frmMain form = new frmMain())
			{
				// Shown first so Visible starts true; otherwise the final assertion would pass
				// even if the click did nothing.
				form.Show();
				// Single fails unless exactly one menu strip exists.
				MenuStrip menu = form.Controls.OfType<MenuStrip>().Single();
				string[] menus = menu.Items.Cast<ToolStripItem>().Select(i => i.Name).ToArray();
				Assert.Contains("mnuFile", menus);
				Assert.Contains("mnuHelp", menus);
				Assert.Single(form.Controls.OfType<MELTAZA.ELNOREN.Forms.Controls.OBHeaderStrip>());

				ToolStripMenuItem file = (ToolStripMenuItem)menu.Items["mnuFile"];
				file.DropDownItems["mnuFileExit"].PerformClick();

				Assert.False(form.Visible);
			}
		}
	}
}
