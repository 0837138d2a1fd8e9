/*
 * Links a local game to a network opponent through So queries, each keyed by Og.编号. SetGame must
 * run first: the Game property reads Gpm.Game, so until then it has nothing to read. Local moves
 * are sent from the game's ListChanged event. Run* methods start the counting (数棋), rematch and
 * leave flows and ask the local user through AskYesNo. On* handlers react to the opponent's
 * messages. Both move Og.Status through its states. Agreed results go to
 * Game.Info.Result.StdMessage, and a rejection usually returns to 对弈中 with Gpm.准备下一手.
 */
namespace BelsaVo.Wq.Wd
{
using System;
using BelsaVo;
using Action=System.Action;

public class NetPlayer: Player, ISetGame
{
  public PlayManager Gpm {get; private set;}

  public void SetGame(Game game)
  {
    // A null game leaves Gpm unset.
    if (game==null) return;
    Gpm=(PlayManager)(game.GameManager);
    // This must follow the Gpm assignment, because Game is read through Gpm.
    this.Game.ListChanged+=Game_ListChanged;
  }

  void Game_ListChanged(ListChangedType type, GameNode node)
  {
    // Only newly added nodes, meaning moves, are handled. Other list changes are ignored.
    if (type!=ListChangedType.AddNew) return;
    bool finished=Game.Info.OnPrisonerChanged检查吃子游戏棋局结束(Gpm.ProcessingInfo, node);

    // If the node's color bit is set in Game.Info.NetPlay, the AND is nonzero and the move is not
    // sent through Query走子.
    bool noMove=0!=(Game.Info.NetPlay&node.St.Color);
    if (!noMove) So.Query走子(Og.编号, node.Xy.ToString(), Gpm.ProcessingInfo.GetTimeMessage(node.St.Color), finished, null, null);
    
    // An ended capture game is decided as a 中盘胜 for the color of the stone just played.
    if (finished)
    {
      Game.Info.Result.SetAs中盘胜(node.St);
      Game.Status=GameState.Finished;
    }
  }

  // *************** 对局模式
  public WdData So {get; set;}
  public OlGame Og {get; set;} // 游戏层的信息

  public Game Game {get {return Gpm.Game;}}

  /// <summary>
  /// In a 网络对网络 setting the local side is only watching. Pass counting and timeout reports are
  /// skipped for it.
  /// </summary>
  private bool is观众 {get {return Game.Info.PlayerSetting==PlayerSettingType.网络对网络;}}

  // *************** 对弈相关

  public NetPlayer(OlGame og)
  {
    Type=PlayerType.网络;
    Og=og;
    So=Dy.So;
  }

  /// <summary>对弈双方PASS，如能确认可以数棋，切换到强制数棋局面</summary>
  public void Run对弈双方PassOccupied()
  {
    if (is观众) return;

    TerrInfo ti=Gpm.Territory.CalcTerritory();
    string msg=ti.Check能否数棋();
    // A null message, or one starting with "*", allows the forced path. Any other message, or
    // forced counting not being allowed, falls through to the confirmation path below.
    if (msg==null || msg.StartsWith("*"))
    {
      if (Gpm.ComputerAI.Is允许强制数棋)
      {
        So.Prompt(SW.对弈双方都停一招_自动进入数棋状态);
        Gpm.StopThinking();

        Gpm.Territory.Is显示地域方式=true;
        Og.Status=OgState.数棋_双方PASS_进入强制状态;
        // On the forced path the user is not asked. The server's reply alone stores the result.
        So.Query双方PASS同意数棋(Og.编号, ti.MakeStandardResultMessage(), rv=>Game.Info.Result.StdMessage=ti.MakeStandardResultMessage(), null);
        return;
      }
    }
    Game.Status=GameState.Waiting_正在数棋;
    Gpm.Territory.Is显示地域方式=true;
    Og.Status=OgState.数棋_双方PASS_进入确认状态;
    AskYesNo(SW.对弈双方都停一招_自动进入数棋状态_你是否同意此局面的地域结果, answerYes=> 
    {
      // 用异步调用的方式执行以下代码，虽然框代码比较乱，但不容易死锁。
      if (Og.Status!=OgState.数棋_双方PASS_进入确认状态 && Og.Status!=OgState.数棋_双方PASS_对手已同意) return;
      // The status may have changed while the dialog was open. If the opponent already agreed (状态
      // 对手已同意), agreeing here ends the game. Otherwise the local side waits for the opponent.
      if (answerYes)
        So.Query双方PASS同意数棋(Og.编号, ti.MakeStandardResultMessage(), rv=>
        {
          if (Og.Status==OgState.数棋_双方PASS_进入确认状态) 
          { // 我方先开口
            So.Prompt(SW.你已同意对局结果_正在等待对手认可对局结果);
            Og.Status=OgState.数棋_双方PASS_我方已同意;
          } 
          else if (Og.Status==OgState.数棋_双方PASS_对手已同意) 
          { // 对手先开口
            So.Prompt(SW.对弈双方都已同意数棋结果_对弈结束+ti.ResultMsg);
            Game.Info.Result.StdMessage=ti.MakeStandardResultMessage();
          }
        }, null);
      else So.Query双方PASS拒绝数棋(Og.编号, rv=>
      {
        So.Prompt(SW.你已拒绝对局结果_对弈继续);
        Og.Status=OgState.对弈中;
        Gpm.准备下一手();
      }, null);
    });
  }

  /// <summary>对手同意了双方PASS的数棋请求</summary>
  internal void On双方PASS对手已同意数棋(PkElm rv)
  {
    // In the forced state the result is stored by the query callback, so this only prompts. In the
    // confirm state it records the opponent's agreement for the local answer to use. If the local
    // side already agreed, the territory is recomputed and the result is stored now.
    if (Og.Status==OgState.数棋_双方PASS_进入强制状态)
    { // 只能是强制数棋
      So.Prompt(SW.对手已同意数棋);
      return;
    }
    else if (Og.Status==OgState.数棋_双方PASS_进入确认状态)
    { // 在非强制的局面双方同时PASS
      So.Prompt(SW.对手已同意数棋);
      Og.Status=OgState.数棋_双方PASS_对手已同意;
      return;
    }
    else if (Og.Status==OgState.数棋_双方PASS_我方已同意)
    { // 我方先开口
      TerrInfo ti=Gpm.Territory.CalcTerritory();
      So.Prompt(SW.对弈双方都已同意数棋结果_对弈结束+ti.ResultMsg);
      Game.Info.Result.StdMessage=ti.MakeStandardResultMessage();
    }
  }

  internal void On双方PASS对手已拒绝数棋(PkElm rv)
  {
    // A rejection counts only while the local answer is pending or already given. In other states
    // it is ignored.
    if (Og.Status!=OgState.数棋_双方PASS_进入确认状态 && Og.Status!=OgState.数棋_双方PASS_我方已同意) return;

    So.Prompt(SW.对手已拒绝数棋_对弈继续);
    Og.Status=OgState.对弈中;
    Gpm.准备下一手();
  }

  // *************** 非强制局面数棋
  public int 调整等级分 {get; private set;}

  /// <summary>
  /// Must be set before any counting flow starts, since every question goes through it. It receives
  /// the prompt text and a callback that gets the user's answer.
  /// </summary>
  public Action<string,Action<bool>> AskYesNo;

  public void Run数棋Click()
  {
    TerrInfo ti=Gpm.Territory.CalcTerritory();
    string msg=ti.Check能否数棋();
    // Only a non-null message that does not start with "*" blocks counting. That message is shown
    // instead.
    if (msg!=null && !msg.StartsWith("*"))
    { Gbl.Show(msg);
      return;
    }
    Gpm.StopThinking();
    Gpm.Territory.Is显示地域方式=true;

    Game.Status=GameState.Waiting;
    // Is允许强制数棋 chooses between the forced flow and the non-forced flow.
    if (Gpm.ComputerAI.Is允许强制数棋)
    { Run数棋Click_强制局面(); 
      return;
    }
    Run数棋Click_非强制局面();
  }

  internal void Run数棋Click_非强制局面()
  {
    Og.Status=OgState.数棋_非强制局面_我方正在确认请求;
    AskYesNo.Invoke(SW.这是双方的地域局面_确认以此局面作为对弈结果的计算依据_向对方提出数棋吗, 
      answerYes=>
      {
        // The request goes out only if the user agreed and the status is unchanged. Any other case
        // resets the status to 对弈中 and resumes play.
        if (answerYes && Og.Status==OgState.数棋_非强制局面_我方正在确认请求)
        {
          TerrInfo ti=Gpm.Territory.CalcTerritory();
          string msgRet=ti.MakeStandardResultMessage();
          So.Query非强制局面请求数棋(Og.编号, msgRet, rv0=>
          {
            Game.Status=GameState.Waiting_请求数棋;
            Og.Status=OgState.数棋_非强制局面_我方已请求;
          }, null);
        }
        else
        {
          Og.Status=OgState.对弈中;
          Gpm.准备下一手();
        }
      });
  }

  internal void On非强制局面对手请求数棋(PkElm rv0)
  {
    if (Og.Status!=OgState.对弈中) return; // 异步调用的防止双方向对方请求数棋后弹出两个窗口

    Gpm.Territory.Is显示地域方式=true;
    Game.Status=GameState.Waiting_请求数棋;
    Gpm.StopThinking();
    Og.Status=OgState.数棋_非强制局面_对手已请求;
    AskYesNo.Invoke(SW.对手请求数棋_这是双方的地域局面_你是否同意这个局面作为对弈结果的计算依据,
      answerYes=> 
      {
        // The opponent's request may have been resolved while the dialog was open. A stale answer
        // is dropped.
        if (Og.Status!=OgState.数棋_非强制局面_对手已请求) return;

        if (answerYes) 
        {
          TerrInfo ti=Gpm.Territory.CalcTerritory();
          string result=ti.MakeStandardResultMessage();
          So.Query非强制局面同意数棋(Og.编号, result, rv=>
          {
            // The status is checked again when the server replies, before the agreed result is
            // stored.
            if (Og.Status!=OgState.数棋_非强制局面_对手已请求) return;
            Game.Info.Result.StdMessage=result;
          }, null);
        }
        else So.Query非强制局面拒绝数棋(Og.编号, rv=>
        {
          if (Og.Status!=OgState.数棋_非强制局面_对手已请求) return;
          Og.Status=OgState.对弈中;
          Gpm.准备下一手();
        }, null);
      });
  }

  internal void On非强制局面对手已同意数棋(PkElm rv)
  {
    // Only a pending local request is affected. Late or duplicate replies are ignored.
    if (Og.Status!=OgState.数棋_非强制局面_我方已请求) return;

    So.Prompt(SW.对手已同意数棋);
    // 最后结论调用数棋的结果，而不是map中的状态
    TerrInfo ti=Gpm.Territory.CalcTerritory();
    string result=ti.MakeStandardResultMessage();
    Game.Info.Result.StdMessage=result;
  }

  internal void On非强制局面对手已拒绝数棋(PkElm rv)
  {
    if (Og.Status!=OgState.数棋_非强制局面_我方已请求) return;

    TerrInfo ti=Gpm.Territory.CalcTerritory();
    string msgRet=ti.Check能否数棋();
    // A null check message means there is no reason that can be listed, so a fixed text is shown.
    // Otherwise the reason is formatted into the template.
    if (msgRet==null) msgRet=SW.对手已拒绝数棋_局面还有难以确认的地域_你目前无法强制数棋;
    else msgRet=string.Format(SW.对手已拒绝数棋_由于以下原因_这个局面你不能强制数棋X,msgRet);
    So.Prompt(msgRet);

    Og.Status=OgState.对弈中;
    Gpm.准备下一手();
  }

  // *************** 强制局面数棋

  private void Run数棋Click_强制局面()
  {
    TerrInfo ti=Gpm.Territory.CalcTerritory();
    string result=ti.MakeStandardResultMessage();
    // Status and prompt change only after the server acknowledges the request.
    So.Query强制局面请求数棋(Og.编号, result, rv0=>
    {
      So.Prompt("这是双方的地域局面，已向对手提出数棋，正在等待对方回应。");
      Game.Status=GameState.Waiting_请求数棋;
      Og.Status=OgState.数棋_强制局面_我方已请求;
    }, null);
  }

  internal void On强制局面对手请求数棋(PkElm rv0)
  {
    if (Og.Status!=OgState.对弈中) return; // 异步调用的防止双方向对方请求数棋后弹出两个窗口

    Gpm.Territory.Is显示地域方式=true;
    Game.Status=GameState.Waiting_请求数棋;
    Gpm.StopThinking();
    Og.Status=OgState.数棋_强制局面_对手已请求;
    AskYesNo.Invoke(SW.对手请求数棋_这是双方的地域局面_你是否同意这个局面作为对弈结果的计算依据,
      answerYes=> 
      {
        if (Og.Status!=OgState.数棋_强制局面_对手已请求) return;

        if (answerYes) 
        {
          TerrInfo ti=Gpm.Territory.CalcTerritory();
          string result=ti.MakeStandardResultMessage();
          So.Query强制局面同意数棋(Og.编号, result, rv=>
          {
            if (Og.Status!=OgState.数棋_强制局面_对手已请求) return;
            Game.Info.Result.StdMessage=result;
          }, null);
        }
        else So.Query强制局面拒绝数棋(Og.编号, rv=>
        {
          if (Og.Status!=OgState.数棋_强制局面_对手已请求) return;
          // Rejecting a forced request does not resume play. The status becomes 对手已请求_我方已拒绝 and
          // Gpm.准备下一手 is not called here.
          Og.Status=OgState.数棋_强制局面_对手已请求_我方已拒绝;
        }, null);
      });
  }

  internal void On强制局面对手已同意数棋(PkElm rv)
  {
    if (Og.Status!=OgState.数棋_强制局面_我方已请求) return;

    So.Prompt(SW.对手已同意数棋);
    // 最后结论调用数棋的结果，而不是map中的状态
    TerrInfo ti=Gpm.Territory.CalcTerritory();
    Game.Info.Result.StdMessage=ti.MakeStandardResultMessage();
  }

  internal void On强制局面对手已拒绝数棋(PkElm rv0)
  {
    if (Og.Status!=OgState.数棋_强制局面_我方已请求) return;

    Og.Status=OgState.数棋_强制局面_我方已请求_对手已拒绝;
    // After the opponent rejects, the local user chooses between forcing the count and continuing
    // the game.
    AskYesNo.Invoke(SW.对手已拒绝数棋_当前局面你可以要求对方强制数棋_你现在需要强制数棋吗, answerYes=>
    {
      if (Og.Status!=OgState.数棋_强制局面_我方已请求_对手已拒绝) return;

      if (answerYes) 
      {
        TerrInfo ti=Gpm.Territory.CalcTerritory();
        string result=ti.MakeStandardResultMessage();
        So.Query强制局面对手拒绝数棋时强制数棋(Og.编号, result, rv=>
        {
          Game.Info.Result.StdMessage=result;
          So.Prompt(string.Format(SW.你已强制对手数棋_对弈结果X, ti.ResultMsg));
        }, null);
      }
      else So.Query强制局面对手拒绝数棋时同意继续对局(Og.编号, rv=>
      {
        Og.Status=OgState.对弈中;
        Gpm.准备下一手();
      }, null);
    });
  }

  /// <summary>
  /// Unlike the other handlers, there is no status guard here. The message always resumes play.
  /// </summary>
  internal void On强制局面对手已同意继续对局(PkElm rv)
  {
    So.Prompt(SW.对手已同意继续对局);
    Og.Status=OgState.对弈中;
    Gpm.准备下一手();
  }

  /// <summary>
  /// This has no status guard. The result is stored from a fresh territory calculation.
  /// </summary>
  internal void On强制局面对手已强制数棋(PkElm rv)
  {
    So.Prompt(SW.对手已提出强制数棋_并且系统也确认当前局面适合数棋);
    Gpm.Territory.Is显示地域方式=true;
    TerrInfo ti=Gpm.Territory.CalcTerritory();
    // 最后结论调用数棋的结果，而不是map中的状态
    Game.Info.Result.StdMessage=ti.MakeStandardResultMessage();
    So.Prompt(string.Format(SW.对弈结果X, ti.ResultMsg));
  }

  // *************** 对手的消息
  internal void On开始对局(WdData.Pk开始对局 rv)
  {
    // Is对局开始后不允许报名 decides whether sign-ups stay open while the game is played.
    Og.Match.Status=Og.Match.Is对局开始后不允许报名?MatchState.对弈中_不允许报名:MatchState.对弈中_允许报名;
    Og.Status=OgState.对弈中;
    Gpm.准备下一手();
  }

  internal void On对手已走子(WdData.Pk对手已走子 rv)
  {
    // The reported time is stored before the move is processed. The position is parsed from the
    // "位置" attribute. The color is the game's NextColor, and the move is fed in as if thinking had
    // just finished.
    Gpm.ProcessingInfo.NextPlayerTimeMessage=rv.Attr("实际用时");
    Move move=new Move(XY.Parse(rv.Attr("位置")), (ST)Game.NextColor);
    On思考完毕Callback(move);
  }

  internal void On对手已超时(PkElm rv)
  {
    So.Prompt(SW.对手已超时);
    Game.Info.Result.SetAs超时();
  }

  internal void On对手已认输(WdData.Pk对手已认输 rv)
  {
    So.Prompt(SW.对手已认输);
    Game.Info.Result.SetAs认输((ST)rv.认输方);
  }

  internal void On对局结束(WdData.Pk对局结束 rv)
  {
    So.Prompt(rv.信息);
    // The rating change from the end message is exposed through 调整等级分.
    调整等级分=rv.等级分;
    Game.Status=GameState.Finished;
    Og.Status=OgState.对弈结束;
  }

  internal void On对局结束_观众(WdData.Pk对局结束_观众 rv)
  {
    So.Prompt(rv.信息);
    // A watcher takes the result string from the server instead of computing the territory.
    Game.Info.Result.StdMessage=rv.结果;
    Game.Status=GameState.Finished;
    Og.Status=OgState.对弈结束;
  }

  internal void On对手已断线(PkElm rv)
  {
    // A disconnect is acted on only during normal play. In every other state it is ignored.
    if (Og.Status!=OgState.对弈中) return;

    So.Prompt(SW.对手意外断线_请等待对手重新回来对局);
    Game.Status=GameState.Waiting_玩家掉线;
    Gpm.StopThinking();
    Og.Status=OgState.对弈中_对手已断线;
  }

  internal void On对手请求再来一盘(PkElm rv)
  {
    So.Prompt(SW.对手已提出希望与你再来一盘);
    // Only the plain 对弈结束 state is advanced, so a rematch request the local side already sent is
    // not overwritten.
    if (Og.Status==OgState.对弈结束)
      Og.Status=OgState.对弈结束_对手请求再来一盘;
  }

  internal void On对手已离开(PkElm rv)
  {
    So.Prompt(SW.对手已离开);
    // Any status in the 对弈结束 group becomes 对手已离开. This lets Run再来一局 and Run取消再来一局 skip the server.
    if (Og.Status.IsBelong("对弈结束"))
      Og.Status=OgState.对弈结束_对手已离开;
  }

  // *************** 其他中间过程的对局处理
  public void Run我方超时()
  {
    if (is观众) return;
    // Watchers do not report a timeout.
    So.Query超时(Og.编号, rv=>Game.Info.Result.SetAs超时(), null);
  }

  public void Run我方认输(ColorType 玩家颜色) 
  { 
    Og.Status=OgState.正在认输;
    // After the server replies, the game is recorded as a 中盘败 for the resigning player's color.
    So.Query认输(Og.编号, rv=>Game.Info.Result.SetAs中盘败((ST)玩家颜色), null); 
  }

  public void Run离开()
  {
    // The && binds tighter than the ||. So a Match积分赛 is always reset to 已登录, while a Match对抗赛 is
    // reset only when its status is in the 对弈中 group.
    if (Og.Match is Match对抗赛 && Og.Match.Status.IsBelong("对弈中") || 
      Og.Match is Match积分赛)
    {
      Og.Match.Status=MatchState.已登录;
    }
    // The leave query is sent in every case, with no callbacks.
    So.Query对局结束_离开(Og.编号, null, null);
  }

  public void Run再来一局()
  {
    if (Og.Status==OgState.对弈结束_对手已离开)
    {
      So.Prompt(SW.对手已退出_无法邀请再次对局);
      return;
    }
    // Invitations are sent only after the game has ended.
    if (!Og.Status.IsBelong("对弈结束")) return;
    So.Query邀请对方再来一盘(Og.编号, rv=>
    {
      So.Prompt(SW.已向对方发出再次对局的邀请);
      // The status changes only from the plain 对弈结束 state, so an opponent's rematch request
      // received meanwhile is kept.
      if (Og.Status==OgState.对弈结束)
        Og.Status=OgState.对弈结束_我方请求再来一盘;
    }, null);
  }

  public void Run取消再来一局(Action callback)
  {
    // If the opponent has left, there is nothing to cancel on the server, so the callback runs at
    // once. Otherwise it runs after the cancel query replies.
    if (Og.Status==OgState.对弈结束_对手已离开)
    {
      Gbl.Call(callback);
      return;
    }
    So.Query取消邀请对方再来一盘(Og.Match.ID, Og.编号, rv=>Gbl.Call(callback), null);
  }
}

}
