/*
 * Declares interfaces a view implements to receive a Game, react to changes in a GameManagerBase
 * list, and run a problem session through speech, dialogs and answer display; it also holds
 * problem and speak-verb enums.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;

namespace BelsaVo.Wq.Wp
{
    /// <summary>
    /// Extends the BelsaVo.Wq.Wp ISetGame, so implementers must also provide SetGame(Game).
    /// </summary>
    public interface IGameListChanged : ISetGame
    {
        /// <summary>
        /// CollectionChangeAction says whether an item was added, removed or the whole list
        /// refreshed.
        /// </summary>
        void OnGameListChanged(GameManagerBase pm, CollectionChangeAction action);
    }

    public interface ISetGame
    {
        void SetGame(Game game);
    }

    public interface ISolution
    {
        void Speak(SpeakVerb v, string text, Action callback);
        void On做题完毕(bool success);
        void On超人应招();

        void ShowDialog(string question);
        void ShowQuestion(string question);
    }

    public interface ISolutionWithAnswer : ISolution
    {
        void ShowAnswerStone(XY xy);
        void ShowAnswerMarks(IEnumerable<XY> list, string mark);
    }

    public enum JtType
    {
        默认,
        黑先净杀,
        黑先劫杀,
        黑先净活,
        黑先劫活
    }

    public enum SpeakVerb
    {
        /// <summary>
        /// 未定义 is 0, the default SpeakVerb.
        /// </summary>
        未定义,
        Text,
        Rk,
        Text允许劫,
        Rk允许劫,
        Sleep,
        StoneSound,
        题目错误,
        走子非法,
        走子离题,
        答题成功,
        答题失败,
    }
}
