/*
 * Holds resources for upload, as bytes or as text, and moves them into and out of PkElm packets
 * through IPacketSource. Each constructor given content sets Id from Res8.MakeRID over the
 * resource type and content, and Type is later read back from Id. RKey, Path and Comment are
 * written only for resources with an RKey, which is what Is系统资源 tests.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;

namespace BelsaVo
{
    public abstract class ResUploadBase
    {
        public string Id { get; protected set; }
        public string RKey;
        public string Path;
        public string Comment;

        public string 名称部分
        {
            get
            {
                if (RKey == null) return null;
                // What follows the first dot: "Misc.阴影.遮罩" gives "阴影.遮罩".
                return RKey.Substring(RKey.IndexOf('.') + 1);
            }
        }
        public bool Is系统资源 { get { return RKey != null; } }
        public Res8.Type Type { get { return Res8.GetType(Id); } }
        public bool Is文本 { get { return this is ResUploadText; } }
    }
    /// <summary>
    /// Byte resources; 字节压缩内容 is recomputed on each read, zipping content only for the kinds Res8
    /// marks for compression and returning other content unchanged.
    /// </summary>
    public class ResUploadByte : ResUploadBase, IPacketSource
    {
        //only for generate upload pack.
        public byte[] 字节压缩内容 { get { if (!Res8.Is需要压缩(Id)) return 字节内容; return Gbl.Zip(字节内容); } }

        public byte[] 字节内容 { get; set; }

        public ResUploadByte() { }
        public ResUploadByte(Res8.Type type, byte[] content) { Set内容(type, content); }
        /// <summary>
        /// Reads the whole file into memory; the type comes from the file extension.
        /// </summary>
        public ResUploadByte(string file)
        {
            var tp = Res8.GetTypeFromFileExt(file);
            var bs = System.IO.File.ReadAllBytes(file);
            Set内容(tp, bs);
        }
        void Set内容(Res8.Type type, byte[] content)
        {
            this.字节内容 = content;
            this.Id = Res8.MakeRID(type, content);
        }
        /// <summary>
        /// Rebuilds the Id from the content and compares; a null Id counts as valid only with null
        /// content. Type itself comes from Id, so this checks the content against the type Id
        /// claims.
        /// </summary>
        public bool 校验ID
        {
            get
            {
                if (Id == null) return 字节内容 == null;
                if (字节内容 == null) return false;
                var rid = Res8.MakeRID(Type, 字节内容);
                return rid == Id;
            }
        }
        #region IPacketSource Members
        public void SetToPacket(PkElm pk)
        {
            pk.SetAttr("Id", Id);
            pk.SetBinary("a内容", 字节压缩内容);
            if (Is系统资源)
            {
                pk.SetAttr("RKey", RKey);
                pk.SetAttr("Path", Path);
                pk.SetAttr("Comment", Comment);
            }
        }
        public virtual void GetFromPacket(PkElm rv)
        {
            Id = rv.Attr("Id");
            // The packet carries 字节压缩内容: the kinds Res8 zips come back unzipped.
            字节内容 = Res8.Is需要压缩(Id) ? Gbl.UnZip(rv.GetBinary("a内容")) : rv.GetBinary("a内容");
            RKey = rv.Attr("RKey");
            Path = rv.Attr("Path");
            Comment = rv.Attr("Comment");
        }
        #endregion
    }
    public class ResUploadText : ResUploadBase, IPacketSource
    {
        public string 文本内容 { get; set; }

        void Set文本内容(Res8.Type type, string content)
        {
            // The stored text is trimmed, but Id is computed from the content as given.
            this.文本内容 = content.Trim();
            this.Id = Res8.MakeRID(type, content);
        }

        public ResUploadText() { }
        public ResUploadText(Res8.Type type, string content) { Set文本内容(type, content); }
        public ResUploadText(string file)
        {
            var tp = Res8.GetTypeFromFileExt(file);
            var bs = System.IO.File.ReadAllText(file);
            // For .sgf files the text is read once with the default encoding; if it contains
            // CA[gb2312], the SGF charset property, the file is read again as GB2312.
            if (file.EndsWith(".sgf", StringComparison.CurrentCultureIgnoreCase))
            {
                int i = bs.IndexOf("CA[gb2312]", StringComparison.CurrentCultureIgnoreCase);
                if (i >= 0) bs = System.IO.File.ReadAllText(file, Encoding.GetEncoding("GB2312"));
            }
            Set文本内容(tp, bs);
        }

        #region IPacketSource Members
        public void GetFromPacket(PkElm rv)
        {
            Id = rv.Attr("Id");
            文本内容 = rv.Attr("文本内容");
            RKey = rv.Attr("RKey");
            Path = rv.Attr("Path");
            Comment = rv.Attr("Comment");
        }
        public void SetToPacket(PkElm pk)
        {
            pk.SetAttr("Id", Id);
            pk.SetAttr("文本内容", 文本内容);
            if (Is系统资源)
            {
                pk.SetAttr("RKey", RKey);
                pk.SetAttr("Path", Path);
                pk.SetAttr("Comment", Comment);
            }
        }
        #endregion
    }
}
