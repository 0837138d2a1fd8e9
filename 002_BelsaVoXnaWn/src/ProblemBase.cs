/*
 * Runs Go problem exercises on a screen: Initialize registers three solution types by name and
 * creates the ProgressManager, and SetGame subscribes to the game so a fresh Solution is built
 * whenever the game raises RebuildAll. Board clicks, yes/no dialogs and option dialogs all end in
 * Solution.On做题完毕 with a success flag, which they get by comparing the player's input with
 * GoGame.Info.ProblemResult. ProgressManager works out scores, pass state and progress text from
 * the answer flags in Pm, and plays the result animations. The nested solution classes flash a
 * stone for a right-or-wrong question or draw liberty pictures on clicked points.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using BelsaVo.Wq.Wp;
using System.Media;
using BelsaVo.Wq;
using System.Windows.Forms;

namespace BelsaVo.Xna.Wn {
  public abstract class ProblemBase : WnPageBase, ISolutionWithAnswer, ISolution, ISetGame {
    public ExeciseSolutionBase Solution;
    public ProgressManager Bar;
    /// <summary>
    /// Holds at most one open dialog; assigning through CurrentDialog disposes the previous one
    /// first.
    /// </summary>
    GsDialog currentDialog;
    /// <summary>
    /// Recomputes every count from Pm on each read; only 题目总数 is stored, and SetProblemManager sets
    /// it.
    /// </summary>
    public class ProgressManager {
      #region 属性
      ProblemBase Scrn { get; set; }
      AnswerManager Am { get { return Scrn.Pm; } }
      public string 结果 { get { return Scrn.Pm.StrJoinDirect(new Func<Game, string>(g => g.AnswerFlags[0].ToString())); } }

      /// <summary>
      /// Pass mark is 60% of the total, rounded, with a minimum of 1: 20 problems need 12, 3
      /// problems need 2 (1.8 rounded), and 0 problems still need 1.
      /// </summary>
      int 过关数 { get { return (int)Math.Max(1, Math.Round(题目总数 * 0.6m)); } }
      public int 当前成绩 {
        get {
          // This check runs before the division, so with 0 problems and 0 correct the grade is 4
          // and no division by zero happens.
          if (答对数 == 题目总数) {
            return 4;
          }
          // Example: 17 right out of 20 gives 0.85, so the grade is 3; 11 out of 20 gives 0.55, so
          // the grade is 1.
          var rate = 答对数 / (double)题目总数;
          if (rate >= 0.8) {
            return 3;
          } else if (rate >= 0.6) {
            return 2;
          } else {
            return 1;
          }
        }
      }
      public int 题目总数 { get; set; }
      /// <summary>
      /// A null AnswerFlags means the problem is not yet answered, "A" means answered correctly,
      /// and any other value counts as wrong.
      /// </summary>
      public int 做题数 { get { return Am.Count(g => g.AnswerFlags != null); } }
      public int 答对数 { get { return Am.Count(g => g.AnswerFlags == "A"); } }
      public int 答错数 { get { return Am.Count(g => g.AnswerFlags != null && g.AnswerFlags != "A"); } }

      public bool Has过关 { get { return 答对数 >= 过关数; } }
      /// <summary>
      /// True when even a correct answer to every remaining problem cannot reach the pass mark.
      /// Example: 20 total, pass mark 12, 10 done with 3 right gives 3 + 10 = 13, so passing is
      /// still possible.
      /// </summary>
      public bool 不可能过关了 { get { return 答对数 + (题目总数 - 做题数) < 过关数; } }
      /// <summary>
      /// 1段以上的题目
      /// </summary>
      public bool Is1段以上题目 { get { return Am[0].Info.ProblemLevel.Val >= 1; } }

      string 题目总数文字 { get { return "本课共有 " + 题目总数 + " 题。"; } }
      /// <summary>
      /// Example: 20 problems with 2 answered correctly reports 12 - 2 = 10 still needed.
      /// </summary>
      string 还需答对文字 { get { return 题目总数文字 + "还需答对 " + (答对数 + 答错数 == 0 ? 过关数 : 过关数 - 答对数) + " 题才能过关。"; } }
      string 不可能过关文字 { get { return "对不起，本次过关失败。"; } }
      string 完美通关文字 {
        get {
          if (题目总数 != 答对数) {
            return 题目总数文字 + "还需答对 " + (题目总数 - 做题数) + " 题就能完美通关。";
          }
          return "太棒了！完美通关！";
        }
      }
      public string 过关文字 {
        get {
          var rtn = string.Empty;
          rtn = "已完成" + 做题数 + "题；还有" + (题目总数 - 做题数) + "题。";
          if (做题数 == 题目总数) {
            rtn = "已完成所有题目，请提交答卷吧。";
          }
          return rtn;
        }
      }
      string 普通通关文字 {
        get {
          // 答对数 + 答错数 equals 做题数, so this branch picks the message for unanswered problems that
          // are left over.
          if (题目总数 != 答对数 + 答错数) {
            return "恭喜！本次通关成功。请继续完成余下的题目。";
          } else {
            return "恭喜！本次通关成功。";
          }
        }
      }
      string 过关提示文字 { get { return "通关提示："; } }


      #endregion
      public ProgressManager(ProblemBase scrn) {
        Scrn = scrn;
      }
      public void SetProblemManager(AnswerManager pm) {
        // Register and RankTest modes fix the total at 20 and skip both subscriptions, so later
        // collection changes leave the total alone.
        if (Scrn.启动参数1 == "Register" || Scrn.启动参数1 == "RankTest") {
          题目总数 = 20;
          return;
        } else {
          题目总数 = pm.Count;
          // Keeps the total equal to the collection size as problems are added or removed.
          pm.CollectionChanged += (a, b) => {
            题目总数 = pm.Count;
          };
          pm.CurrentChanged += a => {
            SetGame(pm.Game);
          };
        }
      }
      #region 隐藏实现
      /// <summary>
      /// 适用于棋局更新时，每次刷新配置信息（如处理指导者，共享者，私人家教以及未来的互动配置等等）
      /// </summary>
      /// <param name="game"></param>
      void SetGame(Game game) {
      }
      #endregion
      /// <summary>
      /// The callback is tied only to the result dialog's disposal; the circle fades in, stays for
      /// 1800 ms, fades out and disposes itself on its own timeline.
      /// </summary>
      public void Run单题动画方案(bool result, Action callback) {
        if (Global.正在使用跳过演示画面的秘技) {
          callback();
          return;
        }
        var pd = new ProblemResultDialog(Scrn, result);
        var cntr = Create圆圈(result);
        new Display渐显Manager(cntr, Display渐显Type.透明渐显, 1, () => { cntr.Sleep(1800, () => {
          new Display渐显Manager(cntr, Display渐显Type.透明渐隐, 0.9f, () => {
            cntr.Dispose();
          });
        }); });
        pd.Disposed += (a, b) => {
          callback();
        };
      }
      public void Run动画答题结果(bool result, Action callback) {
        // Problems at level 1 or above, and the skip-demo global, bypass both the dialog and the
        // circle and invoke the callback at once.
        if (Global.正在使用跳过演示画面的秘技 || Is1段以上题目) {
          callback.Call();
          return;
        }
        var pd = new ProblemResultDialog(Scrn, result);
        // The helper is created with a count of 2, and TryCall is called from two places, dialog
        // disposal and the end of the circle animation, so the callback waits for both.
        var acm = new ActionCallBackHelper(2, callback);
        pd.Disposed += (a, b) => {
          acm.TryCall();
        };
        // The circle starts one second after the dialog appears.
        Scrn.Sleep(1000, () => {
          初始化圆圈(result, acm.TryCall);
        });
      }
      void 初始化圆圈(bool result, Action callback) {
        var cntr = Create圆圈(result);
        new Display渐显Manager(cntr, Display渐显Type.透明渐显, 1, () => {
          cntr.Sleep(800, () => {
            var i = 1f;
            new Display渐显Manager(cntr, Display渐显Type.透明渐隐, i, () => {
              cntr.Dispose();
              callback.Call();
            });
          });
        });
      }
      /// <summary>
      /// Builds the right or wrong result graphic at (600, 300), scale 0.7 and draw order 120, and
      /// keeps only the background plus one randomly chosen face child.
      /// </summary>
      Canvas Create圆圈(bool result) {
        var rk = result ? RK.Dialog.ProblemResultRight : RK.Dialog.ProblemResultWrong;
        var cntr = Invoker.Create<Canvas>(Scrn, Scrn.GetElm(rk));
        cntr.Scale = 0.7f;
        cntr.V2 = new PointF(600f, 300f);
        cntr.DrawOrder = 120;
        var i = Gbl.Rand(1, cntr.Elm.ChildCount);
        // Each child other than 背景 and the chosen 表情 entry is disposed, so just one face can show.
        foreach (var it in cntr.Elm) {
          if (it.Key != ("表情" + i) && it.Key != "背景") {
            cntr[it.Key].Dispose();
          }
        }
        cntr["表情" + i].Visible = true;
        return cntr;
      }
    }
    /// <summary>
    /// Safe to call repeatedly; the field is cleared after disposal.
    /// </summary>
    public void HideDialog() {
      if (currentDialog != null) {
        currentDialog.Dispose();
        currentDialog = null;
      }
    }
    GsDialog CurrentDialog {
      get {
        return currentDialog;
      }
      set {
        HideDialog();
        currentDialog = value;
      }
    }
    public abstract ProblemBoard Board { get; }
    public AnswerManager Pm { get { return ProblemData.Am; } }
    public RankTestPolicyBase Policy { get { return ProblemData.Policy; } }
    public BelsaVo.Wq.Wp.Game GoGame { get { return (BelsaVo.Wq.Wp.Game)Board.Game; } }
    public override void LoadContent() {
      base.LoadContent();
      Page.Snd.LoadBackground(RK.BackgroundMusic.Question);
      Page.Snd.LoadMultiple((ResKey)"ProblemResult.*");
      Page.Res.LoadPnx(RK.Dialog.BeginDialog);
    }
    public override void Initialize() {
      // Registers a type only when the name is still empty, so a second Initialize or an earlier
      // registration is not overwritten.
      if (ExeciseSolutionBase.RegistedSolution["指出下棋位置对错"] == null) {
        ExeciseSolutionBase.RegistedSolution["指出下棋位置对错"] = typeof(指出下棋位置对错);
      }
      if (ExeciseSolutionBase.RegistedSolution["标记气位"] == null) {
        ExeciseSolutionBase.RegistedSolution["标记气位"] = typeof(标记气位);
      }
      if (ExeciseSolutionBase.RegistedSolution["死活"] == null) {
        ExeciseSolutionBase.RegistedSolution["死活"] = typeof(死活);
      }
      base.Initialize();
      // Bar and SpeakVerb are created after base.Initialize.
      Bar = new ProgressManager(this);
      SpeakVerb = new SpeakVerbManager(Page);
    }
    /// <summary>
    /// Disposes the old Solution; the replacement is created only when the game later raises
    /// RebuildAll. Each call adds another CurrentChanged handler to the given game.
    /// </summary>
    public virtual void SetGame(Game game) {
      HideDialog();
      if (Solution != null) {
        Solution.Dispose();
      }
      game.CurrentChanged += Game_CurrentChanged;
    }
    void Game_CurrentChanged(CurrentChangedType type, GameNode old, GameNode curr) {
      if (type == CurrentChangedType.RebuildAll) {
        this.Solution = ExeciseSolutionBase.Create(this, GoGame);
      }
    }
    /// <summary>
    /// Clicks are dropped once the game is finished; otherwise the current Solution decides what
    /// the click means.
    /// </summary>
    protected void Board_ClickOnPoint(XY xy) {
      if (GoGame.IsFinished) {
        return;
      }
      Solution.Click(xy);
    }
    public bool Is非法着手错误 { get; set; }
    #region ISolution
    public abstract void On做题完毕(bool success);
    public void SpeakWithWaitCursor(string text, Action callback) {
      // Turns UI input off until speech ends, then turns it back on before the optional callback
      // runs.
      this.SupportUI = false;
      Page.Snd.Speak(text, () => {
        this.SupportUI = true;
        if (callback != null) {
          callback();
        }
      });
    }
    SpeakVerbManager SpeakVerb;
    public virtual void Speak(SpeakVerb v, string text, Action callback) {
      switch (v) {
        case BelsaVo.Wq.Wp.SpeakVerb.StoneSound:
          Page.Snd.Effect.下子();
          break;
        default:
          SpeakVerb.Speak(v, text, callback);
          break;
      }
    }
    /// <summary>
    /// After a one-second wait, plays a random reply from the current node's variations. If the
    /// reply ends the line, it marks the point GLAD and reports failure. If the next standard move
    /// is a pass, it steps past it and reports success. Any comment on the new node is spoken,
    /// prefixed with its sound key when one exists.
    /// </summary>
    public void On超人应招() {
      Sprite.Wait(1000, () => {
        var n = Gbl.Rand(GoGame.Current.Nexts.Count);
        var xy = Pm.Game.Current.Nexts[n].Xy;
        GoGame.MoveNextVariation(n);
        Page.Snd.Effect.下子();
        if (GoGame.Current.Next == null) {
          GoGame.Current.AddMark("GLAD", xy);
          Solution.On做题完毕(false);
          return;
        }
        if (GoGame.Current.Next.IsStandard) {
          if (GoGame.Current.Next.Xy.IsPass) {
            GoGame.MoveNext();
            Solution.On做题完毕(true);
          }
        }
        if (GoGame.Current.HasComment) {
          if (GoGame.Current.HasSnd) {
            Speak(BelsaVo.Wq.Wp.SpeakVerb.Rk, GoGame.Current.Snd + "," + GoGame.Current.Comment, null);
          } else {
            Speak(BelsaVo.Wq.Wp.SpeakVerb.Text, GoGame.Current.Comment, null);
          }
        }
      });
    }
    public void ShowDialog(string question) {
      HideDialog();
      if(question == null) {
        return;
      }
      CurrentDialog = DialogService.ShowProblemYesNoDialog(question, answerYes => {
        // The expected answer is yes when ProblemResult is "Y" in any case or "是"; success means
        // the player's choice matches. Example: a result of "y" with the player choosing no gives
        // false.
        var right = GoGame.Info.ProblemResult.ToUpper() == "Y" || GoGame.Info.ProblemResult == "是";
        Solution.On做题完毕(answerYes == right);
      });
      CurrentDialog.IsDialog = false;
    }

    public void ShowQuestion(string question) {
      CurrentDialog = new ProblemOptionDialog(this, question, answer => {
        // Success needs an exact, case-sensitive match between the chosen option and
        // ProblemResult.
        Solution.On做题完毕(answer == GoGame.Info.ProblemResult);
      });
      CurrentDialog.IsDialog = false;
    }
    /// <summary>
    /// 播放落子声音
    /// </summary>
    public void PlayStoneSound() {
      Page.Snd.Effect.下子();
    }
    /// <summary>
    /// Alternates between placing a black stone with a GLAD mark and clearing the point and mark
    /// again.
    /// </summary>
    void ISolutionWithAnswer.ShowAnswerStone(XY xy) {
      new TwinkleManager("-", () => {
        Board[xy] = ST.黑;
        GoGame.Current.AddMark("GLAD", xy);
      }, () => {
        Board[xy] = ST.空;
        GoGame.Current.RemoveMark(xy);
      }, 6);
    }
    /// <summary>
    /// Toggles the given mark on every listed point, then removes the marks on those points again.
    /// </summary>
    void ISolutionWithAnswer.ShowAnswerMarks(IEnumerable<XY> list, string mark) {
      new TwinkleManagerWithWaiting(()=>{
        foreach(var xy in list) {
          GoGame.Current.AddMark(mark, xy);
        }
      }, () => {
        foreach(var xy in list) {
          GoGame.Current.RemoveMark(xy);
        }
      }, 7);
    }
    #endregion
    #region 基于标记的一些解法
    /// <summary>
    /// Asks whether the next move's stone is placed correctly: it shows a flashing stone at that
    /// point and opens a yes/no dialog.
    /// </summary>
    public class 指出下棋位置对错 : ExeciseSolutionBase {
      #region 属性
      ProblemBase scrn { get { return GameForm.Screen as ProblemBase; } }
      #endregion

      #region 函数
      Sprite Course1Stone;
      /// <summary>
      /// Shows the stone for 700 ms and hides it for 400 ms, rescheduling itself; it stops once
      /// Dispose sets the field to null.
      /// </summary>
      void 闪动棋子() {
        if(Course1Stone == null) {
          return;
        }
        Course1Stone.Visible = !Course1Stone.Visible;
        Course1Stone.Sleep(Course1Stone.Visible ? 700 : 400, () => {
          闪动棋子();
        });
      }
      public override void Init() {
        var next = Node.Next;
        // The question needs a standard next move to say which point is being judged.
        if (next == null || !next.IsStandard) {
          On题目错误(SJ.题目需要指定后续着手指示需要判断的棋子);
          return;
        }
        var xy = next.Xy;
        // Removes any 黑子 element left on the screen before creating a new one.
        if (scrn["黑子"] != null) {
          scrn["黑子"].Dispose();
        }
        Course1Stone = Invoker.Create<Sprite>(scrn, scrn.GetElm(RK.WqMisc.Board9, "黑子"));
        var sd = GameFormBase.GetSd(scrn.Board);
        // Converts the board coordinates to screen space through the board viewport origin and
        // scale.
        Course1Stone.V2 = sd.Viewport.Location.Add(scrn.Board.StoneX(xy.x) * sd.ScaleX, scrn.Board.StoneY(xy.y) * sd.ScaleY);
        // A TR or MA mark shifts the stone right, and an SQ or MA mark shifts it down, each by 20
        // plus a random amount, so the stone sits off the point.
        if (next.Marks.Contains("TR", xy) || next.Marks.Contains("MA", xy)) {
          Course1Stone.X += 20 + Gbl.Rand(10);
        }
        if (next.Marks.Contains("SQ", xy) || next.Marks.Contains("MA", xy)) {
          Course1Stone.Y += 20 + Gbl.Rand(10);
        }
        闪动棋子();
        SpeakComment();
        Solution.ShowDialog(Node.Comment ?? SJ.请问_黑棋下在这个位置上是否正确);
      }
      public override void Click(XY xy) {
      }
      /// <summary>
      /// Speaks the correct-answer text, and only then marks the game finished.
      /// </summary>
      public override void DisplayAnswer() {
        Speak(正解文字,()=>{
          Game.Status = GameState.Finished;
        });
      }
      public override void Dispose() {
        if (Course1Stone != null) {
          Course1Stone.Dispose();
          Course1Stone = null;
        }
      }
      #endregion
    }
    public class 标记气位 : BelsaVo.Wq.Wp.ExeciseSolutionBase.标记气位 {
      #region 函数
      ProblemBase scrn { get { return GameForm.Screen as ProblemBase; } }
      int airIndex;
      /// <summary>
      /// Clicking a stone, or a point where Get气位 returns 无, fails with a FORBID mark. A click that
      /// ProcessingPoints.Or rejects is ignored. Otherwise one picture is added for each direction
      /// flag that is set, and the exercise succeeds once the processed count equals the correct
      /// liberty count.
      /// </summary>
      public override void Click(XY xy) {
        var n = Node.Marks.GetItem(xy);
        Dir dir;
        if (Board[xy].IsStone || (dir = Get气位(xy)) == Dir.无) {
          On做题失败显示FORBID(xy);
          return;
        }
        if (!ProcessingPoints.Or(xy)) {
          return;
        }
        if ((dir & Dir.上) == Dir.上) {
          添加气位(xy, Dir.上);
        }
        if ((dir & Dir.下) == Dir.下) {
          添加气位(xy, Dir.下);
        }
        if ((dir & Dir.左) == Dir.左) {
          添加气位(xy, Dir.左);
        }
        if ((dir & Dir.右) == Dir.右) {
          添加气位(xy, Dir.右);
        }
        if (ProcessingPoints.Count == CorrectLibertyPoints.Count) {
          On做题完毕(true);
        }
      }
      /// <summary>
      /// Each picture gets a unique alias AIR00, AIR01 and so on from airIndex, is centred on the
      /// point using the sub-image size, and is saved in the node's board pictures.
      /// </summary>
      void 添加气位(XY xy, Dir dir) {
        var dpath = "AIR";
        var key = dpath + (airIndex++).ToString("00");
        var item = new PicNodeItem(key);
        var rk = ResKey.From("WqMisc.Qi").RID;
        var res = scrn.Page.Res.Load<ResPnxItem>((ResKey)"WqMisc.Qi");
        var pnxElm = res.Root.Child(dir.ToString());
        var p = "Rk:" + rk + ",PnxSubItem:" + dir + ",Alias:" + key;
        p += ",X:" + (int)(scrn.Board.CX(xy.x) - pnxElm.SizeF("Size").Width / 2);
        p += ",Y:" + (int)(scrn.Board.CY(xy.y) - pnxElm.SizeF("Size").Height / 2);
        // Boards other than 9x9 are scaled down: 13x13 uses scale*36/50 and other sizes use
        // scale*26/50, so a 19x19 board at screen scale 1 gives 0.52.
        if (Board.Size != 9) {
          float scale = scrn.Scale * (Board.Size == 13 ? 36 : 26) / 50.0f;
          p += ",Scale:" + scale;
        }
        item.InitializeItems(p);
        Node.BoardMisc.Pictures.Create(item);
      }
      #endregion
    }
    #region 石之执行
    /// <summary>
    /// Adds nothing; its behaviour comes entirely from the base that takes the answer from the
    /// stone-placement indication.
    /// </summary>
    public class 死活 : ExeciseSolutionBase.Base使用落子指示答案 {
    }
    #endregion
    #endregion
  }

}
