/*
 * Walks the nodes of a tree view, children after their parent.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Obsalin
{
    public static class TreeviewHelper
    {
        public static List<TreeNode> GetAllNodes(TreeView treeView)
        {
            return Descendants(treeView.Nodes).ToList();
        }

        public static IEnumerable<TreeNode> Descendants(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                yield return node;
                foreach (TreeNode child in Descendants(node.Nodes)) yield return child;
            }
        }
    }
}
