/*
 * Binds a Story to a page and to registered ISetStory items, and keeps the Story's GameManager
 * back-reference pointed at this manager. Add items before calling Initialize, because Initialize
 * hands the game to each item and then raises the reset and initialize events.
 */
using System;
using System.Collections.Generic;

namespace BelsaVo
{
	public class StoryManager : StoryManagerBase<StoryNode>
	{
		public List<ISetStory> Items = new List<ISetStory>();
		private Story game;

		public virtual void AddItem(ISetStory item)
		{
			if (item == null)
			{
				throw Gbl.Exception();
			}
			Items.Add(item);
		}

		public override GameSequenceBase<StoryNode> Game
		{
			get
			{
				return game;
			}
			set
			{
				if (game == value)
				{
					return;
				}

				// Detaches the old story so that it no longer points back at this manager.
				if (game != null)
				{
					game.GameManager = null;
				}
				game = (Story)value;
				if (Game != null)
				{
					game.GameManager = this;
				}
			}
		}

		public override int Duration
		{
			get
			{
				return game.Info.Duration;
			}
			set
			{
				game.Info.Duration = value;
			}
		}

		private void InitializeCore(PageServiceBase page, Story game)
		{
			Page = page;
			Game = game;
		}

		public void Initialize(PageServiceBase page, Story game, Action<bool> callback)
		{
			InitializeCore(page, game);

			InitializeSounds();

			foreach (ISetStory i in Items)
			{
				i.SetGame(game);
			}

			Game.RaiseListChanged(ListChangedType.Reset, null, false);
			Game.RaiseCurrentChanged(CurrentChangedType.Initialize, null);

            // Records the current sound data as playing only when it carries an item.
            if (CurrSndData.SndItem != null)
            {
                playingSndNode = CurrSndData;
            }
			Gbl.Call(callback, true);
		}
	}
}
