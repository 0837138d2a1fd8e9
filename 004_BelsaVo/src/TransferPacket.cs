/*
 * Frames packets for the connection and reads them back from a receive buffer. A frame is the head
 * marker, then the length of the encrypted XML control text, then that text, then optional binary
 * data whose length travels in the DataLen attribute. A packet with no Root is a system packet,
 * made by the static factories and named by SysKey with an optional SysMessage. Otherwise it wraps
 * a PkElm whose document supplies Cmd and BinaryData. ToBuffer writes one frame; FromBuffer reads
 * one frame from the front of the buffer, trims it through the ref parameter, and returns status
 * packets when the bytes are incomplete or malformed.
 */
using System;
using System.Collections.Generic;

namespace BelsaVo
{
public sealed class TransferPacket
{
    public static string currentID;

    public PkElm Root;
    internal string SysKey;
    internal string SysMessage;

    public bool Is系统包 { get { return Root == null; } }
    /// <summary>
    /// These are exact string compares. On receipt, SysKey is the XML root node name set in
    /// FromBuffer, so each key must match the one its factory writes.
    /// </summary>
    public bool Is登录请求 { get { return SysKey == "c登录请求"; } }
    public bool Is错误反馈 { get { return SysKey == "c错误反馈"; } }
    public bool Is测试连接 { get { return SysKey == "测试连接"; } }
    public bool Is退出 { get { return SysKey == "退出"; } }
    public bool Is正在下载资源 { get { return SysKey == "正在下载资源"; } }
    public bool Is解释数据错误 { get { return SysKey == "解释数据错误"; } }
    public bool Is数据长度不足 { get { return SysKey == "数据长度不足"; } }

    public static TransferPacket 错误反馈(string msg) { return new TransferPacket("c错误反馈", msg); }
    /// <summary>
    /// The message is prefixed, giving "(Reconnect)" + ProductKey|ProductName|ProductVersion.
    /// </summary>
    public static TransferPacket 登录请求_Reconnect() { var r = 登录请求; r.SysMessage = "(Reconnect)" + r.SysMessage; return r; }
    /// <summary>
    /// A new packet is built on each get, so changes made to one result, as 登录请求_Reconnect does,
    /// never touch later ones.
    /// </summary>
    public static TransferPacket 登录请求 { get { string msg = Gbl.ProductKey + "|" + Gbl.ProductName + "|" + Gbl.ProductVersion; return new TransferPacket("c登录请求", msg); } }
    public static TransferPacket 测试连接 { get { return new TransferPacket("测试连接", null); } }
    public static TransferPacket 退出 { get { return new TransferPacket("退出", null); } }
    /// <summary>
    /// Message is "received/needed", for example "120/158".
    /// </summary>
    public static TransferPacket 正在下载资源(int dataLength, int packetLen) { return new TransferPacket("正在下载资源", dataLength + "/" + packetLen); }
    public static TransferPacket 解释数据错误(string errorMsg) { return new TransferPacket("解释数据错误", errorMsg); }
    public static TransferPacket 数据长度不足(string sysMsg) { return new TransferPacket("数据长度不足", sysMsg); }
    public static TransferPacket 客户端已连接(string sysMsg) { return new TransferPacket("c客户端已连接", sysMsg); }
    public static TransferPacket 客户端已关闭(string socketID) { return new TransferPacket("c客户端已关闭", socketID); }

    private TransferPacket(string sysKey, string sysMsg) { SysKey = sysKey; SysMessage = sysMsg; }

    /// <summary>
    /// Data packets carry SysKey "Packet", which ToBuffer uses as the outer element name.
    /// </summary>
    public TransferPacket(PkElm root)
        : this("Packet", null)
    {
        Root = root;
    }

    public static int DefaultHead = 1196906582;

    public byte[] ToBuffer()
    {
        GsElm e = GsElm.CreateAsEmpty(SysKey);
        if (SysMessage != null)
        {
            e.SetAttr("Message", SysMessage);
        }
        if (Root != null)
        {
            int dataLen = 0;
            // The imported child is what FromBuffer uses to tell a data packet from a system
            // packet, and it reads only the first child.
            e.Import(Root);
            // Cmd is repeated on the outer element so the receiver can check it against the inner
            // document.
            e.SetAttr("Cmd", Root.Doc.Cmd);
            if (Root.Doc.BinaryData != null)
            {
                dataLen = Root.Doc.BinaryData.Length;
                e.SetAttr("DataLen", dataLen.ToString());
            }

            byte[] xmlData = Crypto2.EncryptToBytes(e.OuterXml);
            // Example: 100 bytes of encrypted text and 50 of binary make 158 bytes, with the head
            // at 0, the length 100 at 4, text at 8 to 107 and binary at 108 to 157.
            byte[] data = new byte[8 + xmlData.Length + dataLen];
            Gbl.Int2Bytes(DefaultHead).CopyTo(data, 0);
            Gbl.Int2Bytes(xmlData.Length).CopyTo(data, 4);
            xmlData.CopyTo(data, 8);
            if (Root.Doc.BinaryData != null)
            {
                Root.Doc.BinaryData.CopyTo(data, 8 + xmlData.Length);
            }
            return data;
        }
        // A system packet uses the same header with no binary part.
        byte[] edata = Crypto2.EncryptToBytes(e.OuterXml);
        byte[] dest = new byte[8 + edata.Length];
        Gbl.Int2Bytes(DefaultHead).CopyTo(dest, 0);
        Gbl.Int2Bytes(edata.Length).CopyTo(dest, 4);
        edata.CopyTo(dest, 8);
        return dest;
    }

    // FromBuffer

    public static TransferPacket FromBuffer(ref byte[] data)
    {
        // A wrong head marker throws instead of returning an error packet, unlike the checks
        // below. Fewer than 8 bytes, such as a head left over after the last packet, return a
        // marker packet so the caller can append more bytes.
        if (data == null || (data.Length >= 4 && Gbl.Bytes2Int(data) != DefaultHead))
        {
            throw Gbl.Exception("调用 TransferPacket.FromBuffer 非法！");
        }
        if (data.Length < 8)
        {
            return 数据长度不足(data.Length + "/8");
        }

        // This length counts only the encrypted control text, not the binary part.
        int textLength = Gbl.Bytes2Int(data, 4);
        if (textLength < 0)
        {
            return 解释数据错误("控制文本长度错！textLength=" + textLength);
        }
        // Every early return here and below leaves data as it is, so the caller can append bytes
        // and call again.
        if (data.Length - 8 < textLength)
        {
            return 数据长度不足((data.Length).ToString() + "/" + (textLength).ToString());
        }
        string xmlText = Crypto2.DecryptFromBytes(data, 8, textLength);
        if (xmlText == null)
        {
            return 解释数据错误("控制文本解码错！textLength=" + textLength);
        }
        GsElm docElm;
        try
        {
            docElm = GsElm.FromXml(xmlText);
        }
        catch (Exception)
        {
            return 解释数据错误("控制文本解码错：" + xmlText);
        }
        int dataLength = docElm.Int("DataLen");
        // This bound keeps 8 + textLength + dataLength from overflowing int.
        if (dataLength < 0 || dataLength > int.MaxValue - 8 - textLength)
        {
            return 解释数据错误("数据长度错！DataLen=" + dataLength);
        }
        // Example: textLength 100 and DataLen 50 need 158 bytes, so a 120-byte buffer returns
        // 正在下载资源 with "120/158".
        int packetLenNeed = 8 + textLength + dataLength;
        if (packetLenNeed > data.Length)
        {
            return 正在下载资源(data.Length, packetLenNeed);
        }

        TransferPacket tp = null;

            if (docElm.ChildCount == 0)
            {
                // A root with no children is rebuilt as a system packet from its node name and
                // Message.
                tp = new TransferPacket(docElm.NodeName, docElm.Attr("Message"));
            }
            else
            {
                PkElm pk = PkDoc.FromXml(docElm.FirstChild.OuterXml).Root;
                tp = new TransferPacket(pk);

                // A mismatch is only reported; the packet is still returned.
                if (pk.Doc.Cmd != docElm.Attr("Cmd") && docElm.HasAttr("Cmd"))
                {
                    Gbl.InvokeError("Cmd不匹配: " + pk.Doc.Cmd + " 和 " + docElm.Attr("Cmd"));
                }
                if (dataLength > 0)
                {
                    pk.Doc.BinaryData = new byte[dataLength];
                    // The binary part starts right after the control text.
                    Array.Copy(data, 8 + textLength, pk.Doc.BinaryData, 0, dataLength);
                }
            }

            if (docElm.HasAttr("Message"))
            {
                tp.SysMessage = docElm.Attr("Message");
            }

        // 取得下一个包的头的数据

        byte[] newData;
        int head;

        // When the buffer held exactly one frame, it is set to null to show that nothing is left.
        if (data.Length == packetLenNeed)
        {
            data = null;
        }
        else
        {
            newData = new byte[data.Length - packetLenNeed];
            Array.Copy(data, packetLenNeed, newData, 0, newData.Length);
            // Leftover bytes not starting with the head marker are discarded. A leftover shorter
            // than 4 bytes is kept as is so the caller can complete it.
            head = newData.Length < 4 ? DefaultHead : Gbl.Bytes2Int(newData);
            if (head != DefaultHead)
            {
                data = null;
                Console.WriteLine("包 " + tp + " 后非法标签头(Head=" + head.ToString("X8") + ")");
            }
            else
            {
                data = newData;
            }
        }

        return tp;
    }

    // ToString

    public override string ToString()
    {
        // Data packets show their Root; system packets show SysKey, plus "(message)" when there is
        // one.
        if (Root != null)
        {
            return Root.ToString();
        }
        return SysKey + (SysMessage == null ? null : "(" + SysMessage + ")");
    }
}

}
