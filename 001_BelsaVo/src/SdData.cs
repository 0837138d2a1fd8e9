/*
 * Handles incoming packets for one client socket. It runs the base handler on each packet first,
 * then matches the command name and raises one typed event. Each event carries the packet wrapped
 * in a small class whose properties read its attributes. Request methods for the same class live
 * in its other partial file.
 */
using System;
using System.Text;

namespace BelsaVo
{
    public partial class SdData : ClientSocket
    {
        /// <summary>
        /// The page and the number 4431 go straight to the ClientSocket constructor, and nothing
        /// else is set up here.
        /// </summary>
        public SdData(PageServiceBase page) : base(page, 4431) { }

        public override void OnPacketReceived(PkElm rv)
        {
            base.OnPacketReceived(rv);
            // Only these three command names are accepted. Any other packet reaching this switch
            // throws whatever Gbl.Exception returns, after base.OnPacketReceived has already run
            // on it.
            switch (rv.Doc.Cmd)
            {
                case "s用户资料更新": Gbl.Call(On用户资料更新, rv.Convert<Pk用户资料更新>()); break;
                case "s新信息": Gbl.Call(On新信息, rv.Convert<Pk新信息>()); break;
                case "s查看信息成功": Gbl.Call(On查看信息成功, rv.Convert<Pk查看信息成功>()); break;
                default: throw BelsaVo.Gbl.Exception();
            }
        }

        #region s用户资料更新
        public class Pk用户资料更新 : PkElm
        {
            /// <summary>
            /// The attribute key carries an o prefix that the property name drops, so the key
            /// string, not the property name, must match the packet.
            /// </summary>
            public PkElm 用户信息 { get { return AttrObj("o用户信息"); } }
            public Pk用户资料更新() { }
        }
        public event Action<Pk用户资料更新> On用户资料更新;
        #endregion

        #region s新信息
        public class Pk新信息 : PkElm
        {
            public string 发布人 { get { return Attr("发布人"); } }
            public string 标题 { get { return Attr("标题"); } }
            public string 内容 { get { return Attr("内容"); } }
            public bool Is系统信息 { get { return Bool("Is系统信息"); } }
            public Pk新信息() { }
        }
        public event Action<Pk新信息> On新信息;
        #endregion

        #region s查看信息成功
        public class Pk查看信息成功 : PkElm
        {
            public int 未阅读数量 { get { return Int("未阅读数量"); } }
            public int 已阅读数量 { get { return Int("已阅读数量"); } }
            public Pk查看信息成功() { }
        }
        public event Action<Pk查看信息成功> On查看信息成功;
        #endregion
    }
}
