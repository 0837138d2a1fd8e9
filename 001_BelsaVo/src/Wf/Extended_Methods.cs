/*
 * Extension helpers for WinForms controls: finding the PageService of a control by climbing to its
 * Form, reading list-view subitems by column key or header text, comparing text boxes with null
 * treated as empty, and building and searching nodes of the tri-state tree control. Tree lookups
 * either follow a backslash-separated text path one level at a time or search depth-first through
 * all descendants.
 */
using System;
using System.Windows.Forms;
using BelsaVo.Wf;
using System.Windows.Forms.VisualStyles;

namespace BelsaVo.Wf
{
    /// <summary>
    /// 围棋软件对 .NET Framework 的扩展方法
    /// </summary>
    public static class Extended_Methods
    {
        #region Control
        /// <summary>
        /// Climbs Parent links until a Form is reached and returns that form's Page; a control with
        /// no Form ancestor gives null.
        /// </summary>
        public static PageService GetPage(this Control ctrl)
        {
            if (ctrl is Form)
                return ((Form)ctrl).Page;
            Control p = ctrl.Parent;
            if (p != null) return p.GetPage();
            return null;
        }

        public static System.Drawing.Rectangle GetEnlargeOldBound(this Control ctrl)
        {
            // Not supported here; every call throws.
            throw Gbl.Exception("非PageUI项目不支持！");
        }

        public static void DoDefaultEnlarge(this Control ctrl)
        {
        }
        #endregion Control

        #region ListViewItem

        public static string SubItem(this ListViewItem lvi, string columnName)
        {
            // Looks the column up by its key first, then falls back to the first column whose
            // header Text equals columnName.
            int si = lvi.ListView.Columns.IndexOfKey(columnName);
            if (si < 0)
            {
                for (int i = 0; i < lvi.ListView.Columns.Count; i++)
                {
                    if (lvi.ListView.Columns[i].Text == columnName)
                    {
                        si = i;
                        break;
                    }
                }
            }
            // Null comes back when no column matched, when the item has fewer subitems than that
            // index, or when the cell is empty, so callers never get an empty string.
            if (si < 0 || si >= lvi.SubItems.Count) return null;
            string val = lvi.SubItems[si].Text;
            return string.IsNullOrEmpty(val) ? null : val;
        }

        #endregion

        #region TextBox
        /// <summary>
        /// 如果 val 是 null，则比较 .Text 是否是 string.Empty，否则比较 .Text 和 val。
        /// </summary>
        public static bool IsEqual(this TextBox tb,  string val)
		{
			if (val == null)
				return tb.Text == string.Empty;
			else
				return tb.Text == val;
        }

        #endregion

        #region TreeNode

        /// <summary>
        /// 给节点添加一个子节点
        /// </summary>
        /// <param name="tn">父节点</param>
        /// <param name="text">要添加的节点的名称</param>
        /// <returns>新增的节点</returns>
        public static TreeNode AddChild(this TreeNode tn, string text)
        {
            return AddChild(tn, text, text);
        }

        /// <summary>
        /// 给节点添加一个子节点
        /// </summary>
        /// <param name="tn">父节点</param>
        /// <param name="text">要添加的节点的名称</param>
        /// <returns>新增的节点</returns>
        public static TreeNode AddChild(this TreeNode tn, string text, string name)
        {
            // Only nodes of a TriStateTreeViewCtrl are accepted, since the child is created
            // through that control's AddTreeNode; other tree views throw.
            var tv = tn.TreeView as TriStateTreeViewCtrl;
            if (tv == null)
                throw Gbl.Exception("只有 TriStateTreeViewCtrl 控件的节点才应该调用 AddChild 方法。");
            var node = tv.AddTreeNode(tn.Nodes, text, false);
            node.Name = name;
            return node;
        }

        public static TreeNode AddChild(this TriStateTreeViewCtrl tv, string text)
        {
            return AddChild(tv, text, text);
        }
        public static TreeNode AddChild(this TriStateTreeViewCtrl tv, string text, string name)
        {
            TreeNode tn = tv.AddTreeNode(tv.Nodes, text, false);
            tn.Name = name;
            return tn;
        }
        /// <summary>
        /// 按 textPath 定位节点
        /// </summary>
        public static TreeNode LocateText(this TreeNodeCollection tnc, string text)
        {
            // Example: "A\B\C" gives first "A"; a node whose whole Text is "A\B\C" wins at once,
            // otherwise the first node named "A" is entered and "B\C" is searched in its children.
            // A miss below that node returns null without trying its siblings.
            int i = text.IndexOf('\\');
            string first = i < 0 ? text : text.Substring(0, i);
            foreach (TreeNode n in tnc)
            {
                if (n.Text == text) return n;
                if (n.Text != first) continue;
                if (i < 0) return n;
                return LocateText(n.Nodes, text.Substring(i + 1));
            }
            return null;
        }

        /// <summary>
        /// 递归定位节点
        /// </summary>
        public static TreeNode LocateTextRecursive(this TreeNodeCollection tnc, string text)
        {
            // Pre-order search: a node is tested before its children, and the first match in that
            // order wins.
            foreach (TreeNode n in tnc)
            {
                if (n.Text == text)
                    return n;
                TreeNode c = LocateTextRecursive(n.Nodes, text);
                if (c != null) return c;
            }
            return null;
        }

        /// <summary>
        /// 递归定位节点
        /// </summary>
        public static TreeNode LocateNameRecursive(this TreeNodeCollection tnc, string name)
        {
            foreach (TreeNode n in tnc)
            {
                if (n.Name == name)
                    return n;
                TreeNode c = LocateNameRecursive(n.Nodes, name);
                if (c != null) return c;
            }
            return null;
        }
        /// <summary>
        /// 展开所有的非确定节点。
        /// </summary>
        public static void ExpandIndeterminate(this TreeNode tn)
        {
            // Expands this node only; its children keep their state.
            tn.Expand();
        }
        /// <summary>
        /// 展开所有的非确定节点。
        /// </summary>
        public static void ExpandIndeterminate(this TriStateTreeViewCtrl tri)
        {
            tri.ExpendIdeterminateNodes(tri.Nodes);
        }
        /// <summary>
        /// 展开指定节点的所有子节点
        /// </summary>
        public static void ExpendIdeterminateNodes(this TriStateTreeViewCtrl tri, TreeNodeCollection tnc)
        {
            // Visits the whole subtree, expanding each node whose check box is Indeterminate and
            // recursing into every node with children whatever its state.
            foreach (TreeNode node in tnc)
            {
                if (tri.GetTreeNodeCheckBoxState(node) == CheckBoxState.Indeterminate)
                {
                    node.ExpandIndeterminate();
                }
                if (node.Nodes.Count > 0)
                    tri.ExpendIdeterminateNodes(node.Nodes);
            }
        }
        #endregion
    }
}
