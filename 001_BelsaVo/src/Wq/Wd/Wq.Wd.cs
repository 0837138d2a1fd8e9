/*
 * Declares contracts for a game side: a container that is given one move callback per colour, a
 * SetGame entry point, and enums for match state, match type, game state and result.
 * PlayerDelegate hands over a Player together with a Move.
 */
using System;

namespace BelsaVo.Wq.Wd
{
    public interface IHumanPlayerContainer
    {
        /// <summary>
        /// Both callbacks are set-only, so the container can assign them but never read them back.
        /// </summary>
        Action<Move> MoveGenerated_Black { set; }
        Action<Move> MoveGenerated_White { set; }
    }

    /// <summary>
    /// This is separate from BelsaVo.Wq.Wp.ISetGame. Implementing one does not satisfy the other.
    /// </summary>
    public interface ISetGame
    {
        void SetGame(Game game);
    }

    public enum MatchState
    {
        已登录,
        已销毁,
        正在报名,
        /// <summary>
        /// This explicit 3 matches its implicit position, and so do 18 and 19 below, so the values
        /// run 0 to 19 without gaps; inserting a member earlier would shift only the implicit
        /// values and could create duplicates.
        /// </summary>
        正在邀请 = 3,
        已报名_多于15分钟,
        已报名_少于15分钟,
        正在签到,
        已签到_对手已弃权,
        已签到_对手未签到,
        已签到_双方未准备,
        已签到_我方未准备,
        已准备_对手未准备,
        已准备_双方未就绪,
        已准备_我方未就绪,
        已就绪_对手未就绪,
        已就绪_正在开始对弈,
        对弈中_不允许报名,
        对弈中_允许报名,
        正在取消对弈请求 = 18,
        正在申请查看他人对局 = 19
    }

    public enum MatchType : int
    {
        积分赛,
        对抗赛
    }
    public enum OgState
    {
        对局协商中,
        对弈中,
        对弈中_电脑接管,
        对弈中_对手已断线,
        数棋_非强制局面_对手已请求,
        数棋_非强制局面_我方正在确认请求,
        数棋_非强制局面_我方已请求,
        数棋_强制局面_对手已请求,
        数棋_强制局面_对手已请求_我方已拒绝,
        数棋_强制局面_我方已请求,
        数棋_强制局面_我方已请求_对手已拒绝,
        数棋_双方PASS_进入强制状态,
        数棋_双方PASS_进入确认状态,
        数棋_双方PASS_我方已同意,
        数棋_双方PASS_对手已同意,
        数棋_双方PASS_对手已拒绝,
        正在认输,
        对弈结束,
        对弈结束_对手已离开,
        对弈结束_对手请求再来一盘,
        对弈结束_我方请求再来一盘
    }

    public delegate void PlayerDelegate(Player engine, Move result);

    public enum ResultType
    {
        /// <summary>
        /// 未设置 is 0, so an unassigned ResultType reads as this value.
        /// </summary>
        未设置,
        黑胜,
        黑中盘胜,
        白超时黑胜,
        白胜,
        白中盘胜,
        黑超时白胜,
        和棋,
        双方弃权,
        双方断线,
        黑断线白放弃,
        白断线黑放弃,
        白断线黑胜,
        黑断线白胜,
        黑弃权白胜,
        白弃权黑胜
        
    }

}
