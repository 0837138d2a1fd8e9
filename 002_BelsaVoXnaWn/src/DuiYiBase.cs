/*
 * Base page for a Go playing screen. It loads board art for 9, 13 and 19 line boards plus the
 * DuiYi sound set, binds the 棋盘 child as the board, and reads the game and the human's colour
 * through that board. Subclasses supply SetGame, while the shared handlers toggle territory
 * display, pass a move, and slide a situation bar head toward whichever side leads.
 */
using BelsaVo;
using BelsaVo.Wq;
using BelsaVo.Wq.Wd;
using static BelsaVo.Wq.Wd.TorraNia;
using System;
using System.Drawing;

namespace BelsaVo.Xna.Wn
{
  public abstract class DuiYiBase : WnPageBase, BelsaVo.Wq.Wd.ISetGame
  {
    protected DuiYiBoard Bd;
    public PlayManager Gpm;
    protected string BoardPnxName;

    public abstract void SetGame(BelsaVo.Wq.Wd.Game game);

    protected BelsaVo.Wq.ST 玩家颜色
    {
      get
      {
        return (BelsaVo.Wq.ST) ((GameInfoDuiYiBase) this.Game.Info).HumanPlay;
      }
    }

    public BelsaVo.Wq.Wd.Game Game
    {
      get
      {
        return (BelsaVo.Wq.Wd.Game) ((BoardBase) this.Bd).Game;
      }
    }

    private Sprite 形势状态条头
    {
      get
      {
        return this["形势状态条.头"];
      }
    }

    public override void LoadContent()
    {
      base.LoadContent();
      this.BoardPnxName = "DuiYiBoard";
      this.Page.Res.LoadPnx(RK.Wd.Board9);
      this.Page.Res.LoadPnx(RK.Wd.Board13);
      this.Page.Res.LoadPnx(RK.Wd.Board19);
      this.Page.Res.LoadPnx(RK.WqMisc.Mark);
      this.Page.Snd.LoadMultiple((ResKey) "DuiYi.*");
    }

    public override void Initialize()
    {
      base.Initialize();
      this.Bd = (DuiYiBoard) this["棋盘"];
      this["胜利失败标志"].Visible = false;
    }

    protected void 地域_Click(Sprite comp)
    {
      TerritoryService territory = this.Gpm.Territory;
      territory.Is显示地域方式 = !territory.Is显示地域方式;
    }

    public virtual void 调整形势状态(float blackLead, bool can数棋)
    {
      // The shift is piecewise linear in the lead. Up to total/8 it rises to 225, and up to
      // total/4 it gains a further 37.5·(band2−band1)/band2. Up to total/2 it climbs to the full
      // 300, and beyond that it stays there. For 19x19, total is 368.5, so a lead of 23 gives
      // about 112 and a lead of 92.1 gives 243.75.
      PointF v2 = this.Elm.Child("形势状态条.头").V2;
      float maxShift = 300f;
      float total = (float) (this.Game.BoardSize * this.Game.BoardSize) + 7.5f;
      float lead = Math.Abs(blackLead);
      float shift;
      float band1 = total / 8f;
      float shift1 = maxShift * 3f / 4f;
      float band2 = total / 4f;
      float step = maxShift / 8f;
      float band3 = total / 2f;
      if (lead <= band1)
        shift = lead * shift1 / band1;
      else if (lead <= band2)
        shift = shift1 + (lead - band1) * step / band2;
      else if (lead <= band3)
        shift = shift1 + (band2 - band1) * step / band2 + (lead - band2) * (maxShift - shift1 - (band2 - band1) * step / band2) / (band3 - band2);
      else
        shift = maxShift;
      // A positive shift means the human leads; when the opponent leads the head moves the other
      // way.
      if (blackLead > 0f != (this.玩家颜色 == BelsaVo.Wq.ST.黑))
        shift = -shift;
      PointF pos = new PointF(v2.X + shift, v2.Y);
      if (can数棋)
        this.形势状态条头.Status = "可以数棋";
      else
        this.形势状态条头.Status = "正常";
      // The animator runs only for the 2-unit move and is paused again when the move ends.
      this.形势状态条头.Animator.IsPause = false;
      this.形势状态条头.MoveTo(pos, 2f, (Action) (() => this.形势状态条头.Animator.IsPause = true));
    }

    protected void 停一招_Click(Sprite comp)
    {
      // Passing is ignored once the game has finished; otherwise it goes through the board as a
      // click on XY.Pass.
      if (this.Game.IsFinished)
        return;
      this.Bd.DuiYiBoard_ClickOnPoint(BelsaVo.XY.Pass);
    }

    public override string ToString()
    {
      return base.ToString() + (this.Gpm == null ? (string) null : ",Status=" + (object) this.Game.Status);
    }
  }
}
