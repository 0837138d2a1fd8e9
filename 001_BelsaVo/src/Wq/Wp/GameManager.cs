/*
 * On every change of the current game, this runs after the base handling and applies always-on
 * next-move prompts and full move numbering. It then binds every item to the game, signals a list
 * reset, moves an inactive game into Edit state, and raises Initialize last.
 */
using System.ComponentModel;

namespace BelsaVo.Wq.Wp
{
	public class GameManager : GameManagerBase
    {
		public GameManager(string sgfText) : base(sgfText) { }

        // 首次加载也会执行一次。
        protected override void OnCurrentChanged()
        {
            base.OnCurrentChanged();

            this.Game.BoardNextPrompt = BoardNextPromptType.总是提示;
			this.Game.BoardSequence = BoardSequenceType.显示所有棋子顺序WP;

			foreach (var i in this.Items)
                i.SetGame(this.Game);

            this.Game.RaiseListChanged(ListChangedType.Reset, null, false);
            if (this.Game.Status == GameState.Inactive)
                this.Game.Status = GameState.Edit;
            this.Game.RaiseCurrentChanged(CurrentChangedType.Initialize, null);
        }
    }
}
