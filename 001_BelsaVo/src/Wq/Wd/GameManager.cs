/*
 * Base for managers that own one Game and a list of ISetGame items. The Game setter keeps the link
 * two-way: a replaced game is detached and set to Inactive, and the new game gets this manager.
 * Read-only status comes only from being a BrowseManager, and Modified is passed through to the
 * game.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace BelsaVo.Wq.Wd
{
    public abstract class GameManager
    {
        private Game game;
        public List<ISetGame> Items = new List<ISetGame>();
        public abstract void Initialize(Game game);
        public PageServiceBase Page { get; private set; }
        public bool ReadOnly { get { return this is BrowseManager; } }
        public virtual void AddItem(ISetGame item)
        {
            // Null items are rejected with the project's own exception.
            if (item == null)
                throw Gbl.Exception();
            Items.Add(item);
        }

        #region Member
        public TorraNia ComputerAI { get; protected set; }

        public Game Game
        {
            get { return game; }
            protected set
            {
                if (this.Game == value) return;
                if (this.Game != null)
                {
                    this.Game.GameManager = null;
                    this.Game.Status = GameState.Inactive;
                }
                game = value;
                if (this.Game != null)
                    this.Game.GameManager = this;
            }
        }
        public virtual bool Modified
        {
            get { return this.Game.Modified; }
            set { this.Game.Modified = value; }
        }
        #endregion

        public GameManager(PageServiceBase page)
        {
            Page = page;
        }
    }
}
