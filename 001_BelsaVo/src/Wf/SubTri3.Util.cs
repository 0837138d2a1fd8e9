/*
 * Supplies an event-args type that carries a check-box state and its node, plus a TreeView
 * subclass with shared helpers. `AllNodes` walks every node depth-first, with each parent before
 * its children. The constructor keeps the selection highlighted when focus leaves and builds a
 * context menu. That menu expands or collapses the selected node or the whole tree, and when the
 * control is a `TriStateTreeViewCtrl` it also offers expanding indeterminate nodes. A right click
 * selects the node under the pointer first, so the menu always acts on the node that was clicked.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace BelsaVo.Wf
{
	public class CheckBoxStateChangedEventArgs : EventArgs
	{
		private CheckBoxState _State;
		private TreeNode _Node;
		
		public CheckBoxState State {
			get {
				return _State;
			}
		}
		
		public TreeNode Node {
			get {
				return _Node;
			}
		}
		
		public CheckBoxStateChangedEventArgs(CheckBoxState state, TreeNode node)
		{
			_State = state;
			_Node = node;
		}
	}
	
	public class TreeView : System.Windows.Forms.TreeView
	{		
		public IEnumerable<TreeNode> AllNodes 
		{
			get {
				foreach (TreeNode tn in ChildNodes(this.Nodes))
					yield return tn;
			}
		}
		
		/// <summary>
		/// Recursive and lazy: yields a node, then all of its descendants, before moving to the
		/// next sibling. The recursion goes as deep as the tree.
		/// </summary>
		private static IEnumerable<TreeNode> ChildNodes(TreeNodeCollection nodes)
		{
			foreach (TreeNode tn in nodes)
			{
				
				yield return tn;
				foreach (TreeNode node in ChildNodes(tn.Nodes))
					yield return node;
			}
		}

		public TreeView() {
			this.HideSelection = false;	// 解决文本框失去焦点隐藏选中项背景色
			
			// 右键菜单
			CreateContextMenuStrip();
		}
		
		System.Windows.Forms.ToolStripItem tsi展开;
		System.Windows.Forms.ToolStripItem tsi折叠;
		void CreateContextMenuStrip()
		{
			this.ContextMenuStrip = new ContextMenuStrip();
			// The type test runs inside the base constructor, but `this` already has its runtime
			// type, so a derived `TriStateTreeViewCtrl` is detected here.
			var tri = this as TriStateTreeViewCtrl;
			tsi展开 = this.ContextMenuStrip.Items.Add(SV.展开节点);
			tsi展开.Click += (a, b) => {
				// Does not check for null; the Opening handler disables this item when no node is
				// selected.
				SelectedNode.ExpandAll();
			};
			tsi折叠 = this.ContextMenuStrip.Items.Add(SV.折叠节点);
			tsi折叠.Click += delegate {
				SelectedNode.Collapse(false);
			};
			// A "-" item becomes a separator in a context menu.
			this.ContextMenuStrip.Items.Add("-");
			if (tri != null) {
				this.ContextMenuStrip.Items.Add("展开所有模糊节点").Click += delegate {
					((TriStateTreeViewCtrl)this).ExpandIndeterminate();
				};
			}
			this.ContextMenuStrip.Items.Add(SV.展开所有节点).Click += delegate {
				this.ExpandAll();
			};
			this.ContextMenuStrip.Items.Add(SV.折叠所有节点).Click += delegate {
				this.CollapseAll();
			};
			this.ContextMenuStrip.Opening += delegate {
				// Recomputed each time the menu opens, so the per-node items only work when a node
				// is selected and the action would change it.
				tsi展开.Enabled = SelectedNode != null && !SelectedNode.IsExpanded && SelectedNode.Nodes.Count > 0;
				tsi折叠.Enabled = SelectedNode != null && SelectedNode.IsExpanded;
			};
		}

		protected override void OnNodeMouseClick (TreeNodeMouseClickEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
				SelectedNode = GetNodeAt(e.X, e.Y);
			base.OnNodeMouseClick (e);
		}
	}
}
