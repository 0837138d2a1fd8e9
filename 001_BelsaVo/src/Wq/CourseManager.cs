/*
 * Story manager for Course sequences. The Game setter detaches the old course by clearing its
 * GameManager and marking it Inactive, then attaches the new one, and Duration is kept in the
 * course's Info. Initialize sets the page and course, builds the sound timeline, hands the course
 * to every registered item, raises reset and initialize notifications, and primes the first node's
 * sound before reporting true through the callback.
 */
using System;
using System.Collections.Generic;
using BelsaVo;
using BelsaVo.Xna;
using System.ComponentModel;

namespace BelsaVo.Wq
{
  public class CourseManager : StoryManagerBase<GameNode>
  {
    public virtual void AddItem(ISetCourse item)
    {
      if (item == null) throw Gbl.Exception(null);
      Items.Add(item);
    }
    public List<ISetCourse> Items = new List<ISetCourse>();
    private Course game;
    public override GameSequenceBase<GameNode> Game
    {
      get { return game; }
      set
      {
        if (game == value) return;
        if (game != null)
        {
          game.GameManager = null;
          game.Status = GameState.Inactive;
        }
        // The cast means only a Course or null may be assigned.
        game = (Course)value;
        if (game != null)
        {
          game.GameManager = this;
        }
      }
    }
    public override int Duration
    {
      get { return game.Info.Duration; }
      set { game.Info.Duration = value; }
    }

    void InitializeCore(PageServiceBase page, Course game)
    {
      Page = page;
      Game = game;
    }
    public void Initialize(PageServiceBase page, Course game, Action<bool> callback)
    {
      InitializeCore(page, game);
      InitializeSounds();
      foreach (ISetCourse item in Items)
        item.SetGame(game);
      Game.RaiseListChanged(ListChangedType.Reset, null, false);
      Game.RaiseCurrentChanged(CurrentChangedType.Initialize, null);
      if (CurrSndData.SndItem != null)
        playingSndNode = CurrSndData;
      BelsaVo.Gbl.Call<bool>(callback, true);
    }
  }
}
