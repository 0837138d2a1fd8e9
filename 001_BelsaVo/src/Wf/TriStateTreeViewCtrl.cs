using System.Drawing;
using System.Windows.Forms;
using VS = System.Windows.Forms.VisualStyles;

namespace BelsaVo.Wf
{
	/// <summary>
	/// Tree view whose nodes carry a three-state check box, kept in StateImageIndex (state - 1).
	/// Clicking a box checks or clears the node with all its children; a parent shows Checked or
	/// Unchecked when all its children agree, otherwise Indeterminate.
	/// </summary>
	public class TriStateTreeViewCtrl : TreeView
	{
		public TriStateTreeViewCtrl()
		{
			StateImageList = new ImageList();
			// Image order follows CheckBoxState: Unchecked, Checked, Indeterminate.
			foreach (var s in new[] { VS.CheckBoxState.UncheckedNormal, VS.CheckBoxState.CheckedNormal, VS.CheckBoxState.MixedNormal })
			{
				var bmp = new Bitmap(16, 16);
				using (var g = Graphics.FromImage(bmp))
				{
					CheckBoxRenderer.DrawCheckBox(g, new Point(1, 1), s);
				}
				StateImageList.Images.Add(bmp);
			}
		}

		public TreeNode AddTreeNode(TreeNodeCollection nodes, string text, bool check)
		{
			var tn = nodes.Add(text);
			SetState(tn, check ? CheckBoxState.Checked : CheckBoxState.Unchecked);
			UpdateParent(tn.Parent);
			return tn;
		}

		/// <summary>
		/// A node not added through AddTreeNode has no box and gives None.
		/// </summary>
		public CheckBoxState GetTreeNodeCheckBoxState(TreeNode tn)
		{
			return (CheckBoxState)(tn.StateImageIndex + 1);
		}

		static void SetState(TreeNode tn, CheckBoxState state)
		{
			tn.StateImageIndex = (int)state - 1;
		}

		static void SetStateDown(TreeNode tn, CheckBoxState state)
		{
			SetState(tn, state);
			foreach (TreeNode child in tn.Nodes)
			{
				SetStateDown(child, state);
			}
		}

		void UpdateParent(TreeNode parent)
		{
			for (; parent != null; parent = parent.Parent)
			{
				var state = CheckBoxState.None;
				foreach (TreeNode child in parent.Nodes)
				{
					var s = GetTreeNodeCheckBoxState(child);
					state = state == CheckBoxState.None || state == s ? s : CheckBoxState.Indeterminate;
				}
				SetState(parent, state);
			}
		}

		protected override void OnNodeMouseClick(TreeNodeMouseClickEventArgs e)
		{
			base.OnNodeMouseClick(e);
			if (e.Button != MouseButtons.Left || HitTest(e.Location).Location != TreeViewHitTestLocations.StateImage)
			{
				return;
			}
			// An indeterminate or clear box becomes checked; a checked box is cleared.
			var state = GetTreeNodeCheckBoxState(e.Node) == CheckBoxState.Checked ? CheckBoxState.Unchecked : CheckBoxState.Checked;
			SetStateDown(e.Node, state);
			UpdateParent(e.Node.Parent);
		}
	}
}
