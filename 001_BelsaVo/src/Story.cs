/*
 * Specializes the game sequence for StoryNode trees. Board-side state lives in a private
 * _BoardMisc holding marks, presents, comment, freehands and pictures. It is adjusted from each
 * node played and from the Backward of each node undone. The constructor creates the root node,
 * makes it current and attaches a StoryInfo.
 */
using System;
using System.Collections.Generic;
using BelsaVo;
using System.ComponentModel;

namespace BelsaVo
{
	public class Story : GameSequenceBase<StoryNode>
	{
        public IBoardMisc BoardMisc { get { return boardMisc; } }
        public StoryManager GameManager { get; set; }
        /// <summary>
        /// False when no GameManager is attached.
        /// </summary>
        public override bool ReadOnly { get { return this.GameManager != null && GameManager.ReadOnly; } }

        class _BoardMisc : IBoardMisc
        {
            public Mark Marks { get; set; }
            public Mark Presents { get; set; }
            public string Comment { get; set; }
            public List<string> Freehands { get; set; }
            public List<PicBoardData> Pictures { get; set; }

            bool IBoardMisc.InBoard(XY xy)
            {
                // Every point except a pass counts as on the board.
                return !xy.IsPass;
            }

            public _BoardMisc()
            {
                Marks = new Mark();
                Presents = new Mark();
                this.Freehands = new List<string>();
                this.Pictures = new List<PicBoardData>();
            }
        }
        _BoardMisc boardMisc = new _BoardMisc();

        protected override void OnBoardPlayNode(StoryNode next)
        {
            this.boardMisc.AdjustMisc(next);
        }

        protected override void OnBoardUndoNode(StoryNode curr)
        {
            // Undoing applies the node's Backward rather than the node itself.
            this.boardMisc.AdjustMisc(curr.Backward);
        }


        /// <summary>
        /// A story has no SGF form, and reading this throws.
        /// </summary>
        public override string SgfText { get { throw new NotSupportedException(); } }

        StoryNode RootNode;
        public override StoryNode Root { get { return RootNode; } }

        /// <summary>
        /// Hides the base Info with a cast to the StoryInfo set in the constructor.
        /// </summary>
        public StoryInfo Info { get { return (StoryInfo)base.Info; } }

        public Story()
        {
            this.Current = this.RootNode = new StoryNode(this);
            base.Info = new StoryInfo(this);
        }

        public override string ToString()
        {
            return "故事状态:(" + this.Info + ")(" + base.ToString() + ")";
        }
	}
}
