/*
 * Tests for the main window's shell. The first test checks that the window builds a File and a
 * Help menu and a single header strip, and that File > Exit hides it. The other two merge the same
 * screen menu list into a strip twice with Editor.NegotiateMenus, once with an OBMenuStripItem and
 * once with a TaggedMenuItem, and check that one entry results and its click runs the command
 * once.
 */
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using MELTAZA.ELNOREN.Editors;
using MELTAZA.ELNOREN.Forms;
using MELTAZA.ELNOREN.Forms.Controls;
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
				// Shown first so that the final Visible check proves Exit hid the window.
				form.Show();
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

		[Fact]
		public void AScreenMenuMergedTwiceRunsItsCommandOnce()
		{
			using (MenuStrip strip = new MenuStrip())
			{
				OBMenuStripItem command = new OBMenuStripItem();
				command.GlobalMenuName = "ScreenCommand";
				command.Text = "Command";
				int runs = 0;
				command.Click += delegate { runs++; };
				ArrayList menus = new ArrayList { command };
				Editor.NegotiateMenus(strip, menus, "Screen", true);
				// Merging the same list again must not add a second entry, or Single below fails.
				Editor.NegotiateMenus(strip, menus, "Screen", true);

				// The entry shown in the strip is the command's copy; a click on either runs the other once.
				ToolStripItem shown = strip.Items.Cast<ToolStripItem>().Single();
				int shownRuns = 0;
				shown.Click += delegate { shownRuns++; };
				shown.PerformClick();
				Assert.Equal(1, runs);
				command.PerformClick();
				// Two counts: one from the shown entry's own click, one forwarded from the
				// command's click.
				Assert.Equal(2, shownRuns);
			}
		}

		[Fact]
		public void AnOlderScreenMenuMergedTwiceRunsItsCommandOnce()
		{
			using (MenuStrip strip = new MenuStrip())
			{
				TaggedMenuItem command = new TaggedMenuItem();
				command.GlobalMenuName = "OlderScreenCommand";
				command.Text = "Command";
				int runs = 0;
				command.Click += delegate { runs++; };
				ArrayList menus = new ArrayList { command };
				Editor.NegotiateMenus(strip, menus, "Screen", true);
				Editor.NegotiateMenus(strip, menus, "Screen", true);

				// Single fails on a duplicate entry; the click must reach the older item's handler
				// exactly once.
				strip.Items.Cast<ToolStripItem>().Single().PerformClick();
				Assert.Equal(1, runs);
			}
		}
	}
}
