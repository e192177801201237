/*
 * The start: the account window built as Program and FrmMain build it.
 */
using System.Linq;
using System.Windows.Forms;
using Sunny.UI;
using Xunit;

namespace Obsalin.Tests
{
    /// <summary>
    /// Checks the side menu's three groups and the page index of every item, the window's tool
    /// name, and that the log control sits in the TabLogs tab.
    /// </summary>
    public class StartTests
    {
        [Fact]
        public void AccountWindowHasTheSideMenuWithItsPageIndexes()
        {
            // App.Load must run first, because App.Accounts[0] is read on the next lines.
            App.Load();
            var main = new FrmMain();
            var frm = new FrmWhatsApp(App.Accounts[0], main);

            UINavMenu aside = Find<UINavMenu>(frm);
            Assert.Equal(new[] { "Manage", "Tools", "Tests" }, aside.Nodes.Cast<TreeNode>().Select(x => x.Text));
            Assert.Equal(new[] { 101, 102 }, Indexes(aside, aside.Nodes[0]));
            Assert.Equal(new[] { 143, 142, 141, 144, 145 }, Indexes(aside, aside.Nodes[1]));
            // The Tests group holds pages 121 to 128, the indexes SendTests clicks.
            Assert.Equal(Enumerable.Range(121, 8), Indexes(aside, aside.Nodes[2]));
            Assert.Equal("WhatsApp - Team #1", frm.ToolName);
            Assert.Contains(frm.Log, frm.Controls.Find("TabLogs", true)[0].Controls.Cast<Control>());
        }

        /// <summary>
        /// Returns the page index of each child node, in the order the menu lists them.
        /// </summary>
        private static int[] Indexes(UINavMenu menu, TreeNode parent)
        {
            return parent.Nodes.Cast<TreeNode>().Select(menu.GetPageIndex).ToArray();
        }

        /// <summary>
        /// Depth-first: each child is checked, then its own children are searched before its next
        /// sibling. The first match is returned, or null if there is none.
        /// </summary>
        private static T Find<T>(Control parent) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                if (c is T t) return t;
                T found = Find<T>(c);
                if (found != null) return found;
            }
            return null;
        }
    }
}
