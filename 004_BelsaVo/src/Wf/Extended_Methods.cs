/*
 * Extends WinForms controls, list view rows, text boxes and tree nodes with lookup and
 * construction helpers. GetPage climbs the parent chain to the owning form's page, and SubItem
 * reads a row cell by column key or header text. The AddChild overloads create named nodes only
 * through TriStateTreeViewCtrl.AddTreeNode. The Locate methods search tree collections by
 * backslash path, by text or by name, and the expand helpers walk a tri-state tree, opening nodes
 * whose checkbox is indeterminate.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace BelsaVo.Wf
{
    /// <summary>
    /// 扩展方法。
    /// </summary>
    public static class Extended_Methods
    {
        /// <summary>
        /// 扩大控件，主要用于 PageUI 项目中。
        /// </summary>
        /// <param name="ctrl"></param>
        /// <returns></returns>
        static public Rectangle GetEnlargeOldBound(this Control ctrl)
        {
            // This always throws, so any call fails with the exception built by Gbl.Exception.
            throw Gbl.Exception("非PageUI项目不支持！");
        }

        /// <summary>
        /// 执行默认的扩大方法。 
        /// 此扩展方法提供预留，主页面不需要做操作。
        /// </summary>
        /// <param name="ctrl"></param>
        /// <returns></returns>
        static public void DoDefaultEnlarge(this Control ctrl) { }
        /// <summary>
        /// 沿父级向上查找并获取 PageService。
        /// </summary>
        static public PageService GetPage(this Control ctrl)
        {
            // Recurses up through Parent until a Form is found and returns that form's Page, which
            // may itself be null. A control with no Form ancestor yields null.
            var form = ctrl as Form;
            if (form != null) return form.Page;
            var par = ctrl.Parent;
            if (par != null)
                return par.GetPage();
            return null;
        }
        /// <summary>
        /// 获取子项里列名级别最高的指定值内容。
        /// </summary>
        /// <param name="lvi">数据行起始项。</param>
        /// <param name="columnName">列名。</param>
        static public string SubItem(this ListViewItem lvi, string columnName)
        {
            // 不区分大小写查找，提高了效率，但在特殊情况下会出现错乱。
            int idx = lvi.ListView.Columns.IndexOfKey(columnName);
            // When no column has this key, the method falls back to an exact, case-sensitive match
            // on header Text, and the first matching column wins. For example, a column headed
            // Price at index 2 with no key resolves idx to 2.
            if (idx < 0)
            {
                for (int i = 0; i < lvi.ListView.Columns.Count; i++)
                {
                    if (lvi.ListView.Columns[i].Text == columnName)
                    {
                        idx = i;
                        break;
                    }
                }
            }
            // A row may have fewer sub-items than the list has columns, so an index past SubItems
            // yields null rather than throwing. An empty cell also yields null, so callers cannot
            // tell an empty cell from a missing one.
            if (idx < 0 || idx >= lvi.SubItems.Count)
                return null;
            string val = lvi.SubItems[idx].Text;
            if (!string.IsNullOrEmpty(val))
                return val;
            return null;
        }

        static public bool IsEqual(this TextBox tb, string val)
        {
            // A null val compares as the empty string, so an empty box is equal to null.
            if (val == null) return tb.Text == string.Empty;
            return tb.Text == val;
        }
        static public TreeNode AddChild(this TreeNode tn, string text)
        {
            // Text doubles as the node Name, so LocateNameRecursive can later find the node by its
            // display text.
            return AddChild(tn, text, text);
        }
        static public TreeNode AddChild(this TreeNode tn, string text, string name)
        {
            // Node-level AddChild works only inside a TriStateTreeViewCtrl, because new nodes are
            // created through its AddTreeNode; a node in any other tree throws.
            var tri = tn.TreeView as TriStateTreeViewCtrl;
            if (tri == null)
            {
                throw Gbl.Exception("只有 TriStateTreeViewCtrl 控件的节点才应该调用 AddChild 方法。");
            }
            var node = tri.AddTreeNode(tn.Nodes, text, false);
            node.Name = name;
            return node;
        }

        static public TreeNode AddChild(this TriStateTreeViewCtrl tv, string text)
        {
            return AddChild(tv, text, text);
        }

        static public TreeNode AddChild(this TriStateTreeViewCtrl tv, string text, string name)
        {
            var node = tv.AddTreeNode(tv.Nodes, text, false);
            node.Name = name;
            return node;
        }
        static public TreeNode LocateText(this TreeNodeCollection tnc, string text)
        {
            // Text is a backslash path: the first segment is matched at this level and the rest is
            // searched among that node's children. For example, A\B sets str to A, and a node
            // titled A leads to a search for B among its children.
            int baIdx = text.IndexOf('\\');
            var str = baIdx < 0 ? text : text.Substring(0, baIdx);
            foreach (TreeNode t in tnc)
            {
                // A node whose whole Text equals the full path matches before segment matching
                // does. The search commits to the first node that matches the segment and returns
                // that subtree's result without trying later siblings.
                if (t.Text == text) return t;
                if (t.Text == str)
                {
                    if (baIdx < 0)
                        return t;
                    return LocateText(t.Nodes, text.Substring(baIdx + 1));
                }
            }
            return null;
        }

        static public TreeNode LocateTextRecursive(this TreeNodeCollection tnc, string text)
        {
            // The search is depth-first and pre-order: a node is tested before its children, and
            // the first hit in that order is returned, so duplicate texts resolve to the earliest
            // one met.
            foreach (TreeNode tn in tnc)
            {
                if (tn.Text == text) return tn;
                var tn2 = LocateTextRecursive(tn.Nodes, text);
                if (tn2 != null) return tn2;
            }
            return null;
        }

        static public TreeNode LocateNameRecursive(this TreeNodeCollection tnc, string name)
        {
            foreach (TreeNode tn in tnc)
            {
                // Uses the same traversal as LocateTextRecursive but compares Name, such as the
                // Name set by AddChild.
                if (tn.Name == name) return tn;
                var tn2 = LocateNameRecursive(tn.Nodes, name);
                if (tn2 != null) return tn2;
            }
            return null;
        }

        static public void ExpandIndeterminate(this TreeNode tn)
        {
            tn.Expand();
        }

        static public void ExpandIndeterminate(this TriStateTreeViewCtrl tri)
        {
            // Starts the walk from the root collection of the tri-state tree.
            tri.ExpendIdeterminateNodes(tri.Nodes);
        }

        static public void ExpendIdeterminateNodes(this TriStateTreeViewCtrl tri, TreeNodeCollection tnc)
        {
            foreach (TreeNode tn in tnc)
            {
                // Every node is visited, including children of nodes that are not indeterminate,
                // so nested indeterminate nodes are expanded even when their parent is not.
                if (tri.GetTreeNodeCheckBoxState(tn) == CheckBoxState.Indeterminate)
                {
                    tn.ExpandIndeterminate();
                }
                if (tn.Nodes.Count > 0)
                {
                    tri.ExpendIdeterminateNodes(tn.Nodes);
                }
            }
        }

    }

}
