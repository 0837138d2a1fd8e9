/*
 * Sets up an analysis session: it adds a TorraNia engine, turns on next-move prompts and last-move
 * numbering, hands the game to every item, and then switches to edit mode and raises reset and
 * initialize notifications.
 */
using System.Windows.Forms;
using BelsaVo;
using BelsaVo.Wq.Wd;

namespace BelsaVo.Wq.Wp
{
	public class AnalyseManager : Wd.GameManager
	{
		public AnalyseManager(PageServiceBase page)
			: base(page)
		{
		}
		public override void Initialize(Wd.Game game)
		{
			ComputerAI = new TorraNia(Page);
			AddItem(ComputerAI);
			Game = game;
			Game.BoardNextPrompt = BoardNextPromptType.总是提示;
			Game.BoardSequence = BoardSequenceType.使用数字指示最后一手;
			foreach (Wd.ISetGame i in Items)
				i.SetGame(Game);
            Game.Status = GameState.Edit;
            Game.RaiseListChanged(ListChangedType.Reset, null, false);
            Game.RaiseCurrentChanged(CurrentChangedType.Initialize, null);
            // Carries an already-modified game's state into the manager, and the handler keeps
            // setting it on later changes.
            if (Game.Modified)
                Modified = true;
            Game.ModifyChanged += (a, b) =>
            {
                if (Game.Modified)
                    Modified = true;
            };

        }
	}
}
