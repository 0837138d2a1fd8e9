/*
 * Builds request packets for login, user data, recharge-card lookup and messages. Each Query
 * method creates a packet from a command name, sets named attributes and hands it to the base
 * Query. The success lambda converts the reply into a typed wrapper whose getters read reply
 * attributes, and the failure callback is passed through unchanged. One method uses Send instead
 * and attaches no reply handling.
 */
using System;
using System.Text;

namespace BelsaVo
{
    public partial class SdData
    {
        #region q账户登录
        /// <summary>
        /// Nested objects and lists are read under keys with an o or l prefix that the property
        /// names drop, so the key string, not the property name, must match the reply.
        /// </summary>
        public class Pk账户登录 : PkElm
        {
            public PkElm 用户信息 { get { return AttrObj("o用户信息"); } }
            public Pk账户登录() { }
        }

        public void Query账户登录(string 丹朱号或邮箱, String 密码, Action<Pk账户登录> callback, Action<string> callbackIfFail = null)
        {
            var rq = PkElm.FromCommand("q账户登录");
            rq.SetAttr("丹朱号或邮箱", 丹朱号或邮箱);
            rq.SetAttr("密码", 密码);
            // The reply is converted only inside the lambda, when it arrives. callbackIfFail is
            // passed as given, so it may be null when the caller omits it.
            Query(rq, rv => Gbl.Call(callback, rv.Convert<Pk账户登录>()), callbackIfFail);
        }
        #endregion

        #region qOpenID登录
        public class PkOpenID登录 : PkElm
        {
            public PkElm 用户信息 { get { return AttrObj("o用户信息"); } }
            public PkOpenID登录() { }
        }

        public void QueryOpenID登录(int OpenID, Action<PkOpenID登录> callback, Action<string> callbackIfFail = null)
        {
            var rq = PkElm.FromCommand("qOpenID登录");
            // The id is written as an integer attribute with SetInt, unlike the string attributes
            // set by the other login and lookup requests.
            rq.SetInt("OpenID", OpenID);
            Query(rq, rv => Gbl.Call(callback, rv.Convert<PkOpenID登录>()), callbackIfFail);
        }
        #endregion

        #region q获取用户资料
        public class Pk获取用户资料 : PkElm
        {
            public PkElm 用户信息 { get { return AttrObj("o用户信息"); } }
            public Pk获取用户资料() { }
        }

        /// <summary>
        /// 获取指定用户资料
        /// </summary>
        public void Query获取用户资料(string 丹朱号, Action<Pk获取用户资料> callback, Action<string> callbackIfFail = null)
        {
            var rq = PkElm.FromCommand("q获取用户资料");
            rq.SetAttr("丹朱号", 丹朱号);
            Query(rq, rv => Gbl.Call(callback, rv.Convert<Pk获取用户资料>()), callbackIfFail);
        }
        #endregion

        #region q验证丹朱号和密码
        public class Pk验证丹朱号和密码 : PkElm
        {
            public PkElm 用户信息 { get { return AttrObj("o用户信息"); } }
            public Pk验证丹朱号和密码() { }
        }

        public void Query验证丹朱号和密码(string 丹朱号, String 密码, Action<Pk验证丹朱号和密码> callback, Action<string> callbackIfFail = null)
        {
            var rq = PkElm.FromCommand("q验证丹朱号和密码");
            rq.SetAttr("丹朱号", 丹朱号);
            rq.SetAttr("密码", 密码);
            Query(rq, rv => Gbl.Call(callback, rv.Convert<Pk验证丹朱号和密码>()), callbackIfFail);
        }
        #endregion

        #region q获取充值卡绑定丹朱号
        public class Pk获取充值卡绑定丹朱号 : PkElm
        {
            public string 丹朱号 { get { return Attr("丹朱号"); } }

            public string 密码 { get { return Attr("密码"); } }

            public bool Is已使用 { get { return Bool("Is已使用"); } }

            public PkElm 所属棋院 { get { return AttrObj("o所属棋院"); } }

            public Pk获取充值卡绑定丹朱号() { }
        }

        public void Query获取充值卡绑定丹朱号(string 密码, Action<Pk获取充值卡绑定丹朱号> callback, Action<string> callbackIfFail = null)
        {
            var rq = PkElm.FromCommand("q获取充值卡绑定丹朱号");
            rq.SetAttr("密码", 密码);
            Query(rq, rv => Gbl.Call(callback, rv.Convert<Pk获取充值卡绑定丹朱号>()), callbackIfFail);
        }
        #endregion

        #region q发送新信息
        /// <summary>
        /// Members take the implicit values 0 to 4 in declaration order, so inserting or reordering
        /// members changes their underlying values.
        /// </summary>
        public enum 发送用户类型State
        {
            未定义,
            本机,
            指定用户,
            所有在线用户,
            除本机外在线用户,
        }

        /// <summary>
        /// The reply is handed to callback as a raw PkElm without Convert, because no wrapper type
        /// is defined for this command. l接收列表 is attached as a nested packet with SetPacket.
        /// </summary>
        public void Query发布新信息(string 发布人, string ProductKey, string 标题, string 内容,
            bool Is系统信息, 发送用户类型State 发送用户类型, PkList l接收列表, Action<PkElm> callback, Action<string> callbackIfFail = null)
        {
            var rq = PkElm.FromCommand("q发布新信息");
            rq.SetAttr("发布人", 发布人);
            rq.SetAttr("ProductKey", ProductKey);
            rq.SetAttr("标题", 标题);
            rq.SetAttr("内容", 内容);
            rq.SetBool("Is系统信息", Is系统信息);
            rq.SetEnum("发送用户类型", 发送用户类型);
            rq.SetPacket("l接收列表", l接收列表);
            Query(rq, rv => Gbl.Call(callback, rv), callbackIfFail);
        }
        #endregion

        #region q获取信息
        /// <summary>
        /// Members take the implicit values 0 to 3 in declaration order.
        /// </summary>
        public enum 查看方式State
        {
            未阅读,
            已阅读7天,
            已阅读1个月,
            已阅读全部,
        }

        public class Pk获取信息 : PkElm
        {
            /// <summary>
            /// Returns the list under key l信息列表. Its entries are not wrapped in a typed class here.
            /// </summary>
            public PkList 信息列表 { get { return AttrList("l信息列表"); } }
            public Pk获取信息() { }
        }

        public void Query获取信息(查看方式State o查看方式, Action<Pk获取信息> callback, Action<string> callbackIfFail = null)
        {
            var rq = PkElm.FromCommand("q获取信息");
            rq.SetEnum("o查看方式", o查看方式);
            Query(rq, rv => Gbl.Call(callback, rv.Convert<Pk获取信息>()), callbackIfFail);
        }

        /// <summary>
        /// Carries the same two counts as the pushed Pk查看信息成功 in SdData.cs. It arrives as the reply
        /// to Query获取信息数量 rather than through an event.
        /// </summary>
        public class Pk获取信息数量 : PkElm
        {
            public int 未阅读数量 { get { return Int("未阅读数量"); } }
            public int 已阅读数量 { get { return Int("已阅读数量"); } }
            public Pk获取信息数量() { }
        }

        public void Query获取信息数量(Action<Pk获取信息数量> callback, Action<string> callbackIfFail = null)
        {
            // The request holds only its command name, with no attributes set.
            var rq = PkElm.FromCommand("q获取信息数量");
            Query(rq, rv => Gbl.Call(callback, rv.Convert<Pk获取信息数量>()), callbackIfFail);
        }
        #endregion
        #region c已查看信息
        /// <summary>
        /// Unlike the Query methods, this passes no callback, so nothing here waits for or handles
        /// a reply.
        /// </summary>
        public void Send已查看信息(int 信息ID)
        {
            var rq = PkElm.FromCommand("c已查看信息");
            rq.SetInt("信息ID", 信息ID);
            Send(rq);
        }
        #endregion
    }
}
