/*
 * Frames messages for a byte stream: each packet is an 8-byte header (the fixed head value, then
 * the length of an encrypted XML control text), followed by that text and then optional raw binary
 * data. System packets carry only a key and a message, while data packets wrap a PkElm root whose
 * Cmd and binary length are recorded in the XML. FromBuffer parses one packet from the front of an
 * accumulated buffer. When bytes are short or invalid, it returns a status packet instead.
 * Leftover bytes come back through the ref parameter, so the caller can call it again on the rest.
 */
using System;
using BelsaVo;

namespace BelsaVo {
  /// <summary>
  /// 数据包类。各种信息包括数据的存储。
  /// </summary>
  public sealed class TransferPacket {
    /// <summary>
    /// Written as the first int of every buffer from ToBuffer; FromBuffer throws when a buffer of 4
    /// or more bytes starts with any other value.
    /// </summary>
    static public int DefaultHead = 0x47575856;
    static public string currentID;

    #region 属性集

    internal string SysKey;
    internal string SysMessage;
    public PkElm Root; //信息项目

    #endregion

    #region 提取包状态

    /// <summary>
    /// True for every packet built without a root, including the status packets that FromBuffer
    /// returns.
    /// </summary>
    public bool Is系统包 { get { return Root == null; } }
    public bool Is登录请求 { get { return SysKey == "c登录请求"; } }
    public bool Is错误反馈 { get { return SysKey == "c错误反馈"; } }
    public bool Is测试连接 { get { return SysKey == "测试连接"; } }
    public bool Is退出 { get { return SysKey == "退出"; } }
    public bool Is正在下载资源 { get { return SysKey == "正在下载资源"; } }
    public bool Is解释数据错误 { get { return SysKey == "解释数据错误"; } }
    public bool Is数据长度不足 { get { return SysKey == "数据长度不足"; } }

    #endregion

    #region 工厂构造

    static public TransferPacket 错误反馈(string msg) {
      return new TransferPacket("c错误反馈", msg);
    }
    /** 自动重联的登录请求，消息前加“(Reconnect)” */
    static public TransferPacket 登录请求_Reconnect() {
      // 登录请求 builds a new packet on each read, so prefixing its message here changes only this
      // packet.
      var p = 登录请求;
      p.SysMessage = "(Reconnect)" + p.SysMessage;
      return p;
    }
    static public TransferPacket 登录请求附丹朱号(string dzid) {
      if (dzid == null) return 登录请求;
      // User.Info.丹朱号 is set to dzid only while the request is built, then put back from the value
      // User.DzID gave before.
      var tmp = User.DzID;
      User.Info.丹朱号 = dzid;
      var p = 登录请求;
      User.Info.丹朱号 = tmp;
      return p;
    }
    /// <summary>
    /// 构建客户端登录request数据对象
    /// </summary>
    /// <returns>登录request对象</returns>
    static public TransferPacket 登录请求 {get{
      // The message is key|name|version, with |DzID added only when the user is logged in.
      var msg =
        Gbl.ProductKey+"|"+
        Gbl.ProductName+"|"+
        Gbl.ProductVersion;
      if (User.Is已登录) msg += "|" + User.DzID;
      return new TransferPacket("c登录请求", msg);
    }}

    /// <summary>
    /// 测试连接
    /// </summary>
    static public TransferPacket 测试连接 {get{
      return new TransferPacket("测试连接", null);
    }}
    static public TransferPacket 退出 {get{
      return new TransferPacket("退出", null);
    }}

    static public TransferPacket 正在下载资源(int dataLength, int packetLen) {
      string msg = dataLength+"/"+packetLen;
      return new TransferPacket("正在下载资源", msg);
    }
    static public TransferPacket 解释数据错误(string errorMsg) {
      return new TransferPacket("解释数据错误", errorMsg);
    }
    static public TransferPacket 数据长度不足(string sysMsg) {
      return new TransferPacket("数据长度不足", sysMsg);
    }

    /// <summary>
    /// S→C，客户端已连接
    /// </summary>
    static public TransferPacket 客户端已连接(string sysMsg) {
      return new TransferPacket("c客户端已连接", sysMsg);
    }
    /// <summary>
    /// S→C，客户端已关闭
    /// </summary>
    /// <param name="socketID">对方socket的ID</param>
    static public TransferPacket 客户端已关闭(string socketID) {
      return new TransferPacket("c客户端已关闭", socketID);
    }

    #endregion

    #region 构造

    private TransferPacket(string sysKey, string sysMsg) {
      SysKey = sysKey; SysMessage = sysMsg;
    }
    /// <summary>
    /// Root packets use the key "Packet", which ToBuffer writes as the name of the outer XML
    /// element.
    /// </summary>
    public TransferPacket(PkElm root) : this("Packet", null) {
      Root = root;
    }
    #endregion

    #region 数据包转换

    /// <summary>
    /// 取得包的二进制数据
    /// </summary>
    public byte[] ToBuffer() {
      // The key becomes the element name, and FromBuffer reads it back as the key of a packet that
      // has no child element.
      var xml = GsElm.CreateAsEmpty(SysKey);
      if (SysMessage != null) xml.SetAttr("Message", SysMessage);

      if (Root!=null) {
        int dataLen = 0;
        xml.Import(Root);
        xml.SetAttr("Cmd", Root.Doc.Cmd);
        if (Root.Doc.BinaryData != null) {
          dataLen = Root.Doc.BinaryData.Length;
          xml.SetAttr("DataLen", dataLen.ToString());
        }
        var textData = Crypto2.EncryptToBytes(xml.OuterXml);
        // Example: 100 bytes of encrypted text and 50 binary bytes give 158 bytes: head at 0, text
        // length at 4, text at 8 to 107, binary at 108 to 157.
        byte[] data = new byte[8 + textData.Length + dataLen];
        Gbl.Int2Bytes(DefaultHead).CopyTo(data, 0);
        Gbl.Int2Bytes(textData.Length).CopyTo(data, 4);
        textData.CopyTo(data, 8);
        if (Root.Doc.BinaryData != null)
          Root.Doc.BinaryData.CopyTo(data, 8 + textData.Length);
        return data;
      } else {
        byte[] textData = Crypto2.EncryptToBytes(xml.OuterXml);
        byte[] data = new byte[8 + textData.Length];
        Gbl.Int2Bytes(DefaultHead).CopyTo(data, 0);
        Gbl.Int2Bytes(textData.Length).CopyTo(data, 4);
        textData.CopyTo(data, 8);
        return data;
      }
    }

    /// <summary>
    /// 尝试从传入的byte数组中取出一个数据包，如果数据不够一个包的长度，则用“数据长度不足”或“正在下载资源”包来反馈长度
    /// </summary>
    static public TransferPacket FromBuffer(ref byte[] data) {
      // An input that is null or lacks the head is a caller error and throws rather than returning
      // a status packet; one shorter than the 8-byte header reports 数据长度不足.
      if (data == null || (data.Length >= 4 && Gbl.Bytes2Int(data)!=DefaultHead))
        throw Gbl.Exception("调用 TransferPacket.FromBuffer 非法！");
      if (data.Length < 8)
        return 数据长度不足(data.Length+"/8");

      int textLen = Gbl.Bytes2Int(data, 4);
      if (textLen < 0)
        return 解释数据错误("控制文本长度错！textLength=" + textLen);
      // The whole control text must be present before it can be decrypted, since only it gives
      // DataLen.
      if (data.Length - 8 < textLen)
        return 数据长度不足(data.Length+"/"+textLen);

      string text = Crypto2.DecryptFromBytes(data, 8, textLen);
      if (text == null) return 解释数据错误("控制文本解码错！textLength=" + textLen);

      GsElm xml;
      try {
        xml = GsElm.FromXml(text);
      } catch (Exception) {
        return 解释数据错误("控制文本解码错：" + text);
      }

      int dataLen = xml.Int("DataLen");
      // The upper bound keeps 8 + textLen + dataLen from overflowing int.
      if (dataLen < 0 || dataLen > int.MaxValue - 8 - textLen)
        return 解释数据错误("数据长度错！DataLen=" + dataLen);
      int fullLen = 8 + textLen + dataLen;

      // Example: with 1000 bytes buffered and fullLen 4096, this returns a status packet with the
      // message "1000/4096".
      if (fullLen > data.Length)
        return 正在下载资源(data.Length, fullLen);

      TransferPacket pack = null;
      PkElm pk;
      // No child element means a system packet, rebuilt from the element name and its Message
      // attribute.
      if (xml.ChildCount == 0) {
        pack = new TransferPacket(xml.NodeName, xml.Attr("Message"));
      } else {
        pk = PkDoc.FromXml(xml.FirstChild.OuterXml).Root;
        pack = new TransferPacket(pk);
        // A Cmd mismatch is only reported through InvokeError; the packet is still returned.
        if (pk.Doc.Cmd != xml.Attr("Cmd") && xml.HasAttr("Cmd"))
          Gbl.InvokeError("Cmd不匹配: " + pk.Doc.Cmd + " 和 " + xml.Attr("Cmd"));
        if (dataLen > 0) {// 取出二进制数据
          pk.Doc.BinaryData = new byte[dataLen];
          Array.Copy(data, 8 + textLen, pk.Doc.BinaryData, 0, dataLen);
        }
      }
      if (xml.HasAttr("Message")) pack.SysMessage = xml.Attr("Message");

      // The consumed bytes are dropped: data becomes null when exactly one packet was present,
      // otherwise a copy of the tail.
      if (data.Length == fullLen) data = null;
      else {
        // 把剩余的数据返回
        byte[] data2 = new byte[data.Length - fullLen];
        Array.Copy(data, fullLen, data2, 0, data2.Length);
        // A tail shorter than 4 bytes cannot show its head yet, so it is kept for the next call.
        int h = data2.Length < 4 ? DefaultHead : Gbl.Bytes2Int(data2);
        // A tail with a wrong head is discarded completely, along with any packets it may hold.
        if (h != DefaultHead) {
          data = null; Console.WriteLine("包 " + pack + " 后非法标签头(Head=" + h.ToString("X8") + ")");
        } else data = data2;
      }
      return pack;
    }

    #endregion
    
    #region 辅助函数

    public override string ToString() {
      return Root != null ? Root.ToString() : SysKey +(SysMessage==null?null: "(" + SysMessage + ")");
    }

    #endregion
  }
}
