/*
 * Holds one binary resource: its raw bytes and an Id derived from type and content by
 * Res8.MakeRID. SetToPacket writes the compressed form and GetFromPacket restores the raw bytes,
 * with Res8.Is需要压缩(Id) deciding in both directions whether Gbl.Zip or Gbl.UnZip applies.
 */
using System.IO;

namespace BelsaVo
{
    public class ResUploadByte : ResUploadBase
        , IPacketData
    {
        [Invisible]
        public byte[] 字节压缩内容
        {
            get
            {
                // The choice reads Id, so Id must be set before this getter is used.
                if (!Res8.Is需要压缩(Id))
                    return 字节内容;

                return Gbl.Zip(字节内容);
            }
        }

        /// <summary>
        /// 无压缩的原始字节数据
        /// </summary>
        [Invisible]
        public byte[] 字节内容 { get; set; }

        /// <summary>
        /// Content and Id are set together so that 校验ID holds for the new value.
        /// </summary>
        void Set内容(Res8.Type type, byte[] content)
        {
            字节内容 = content;
            Id = Res8.MakeRID(type, content);
        }

        /// <summary>
        /// 判断 Id 与原始内容的签名是否一致。
        /// 检验资源是否正确
        /// </summary>
        public bool 校验ID
        {
            get
            {
                // A missing Id counts as valid only when there is no content either.
                if (Id == null)
                    return 字节内容 == null;

                if (字节内容 == null)
                    return false;

                var s = Res8.MakeRID(Type, 字节内容);
                return s == Id;
            }
        }

        public ResUploadByte()
        { }

        public ResUploadByte(Res8.Type type, byte[] content)
        {
            Set内容(type, content);
        }

        public ResUploadByte(string file)
        {
            var type = Res8.GetTypeFromFileExt(file);
            var content = File.ReadAllBytes(file);
            Set内容(type, content);
        }

        #region IPacketData

        public void SetToPacket(PkElm pk)
        {
            pk.SetAttr("Id", Id);
            // The packet carries the compressed form; GetFromPacket unzips it into 字节内容.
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
            // Id is read first because it decides whether the stored bytes are unzipped.
            字节内容 = Res8.Is需要压缩(Id) ? Gbl.UnZip(rv.GetBinary("a内容")) : rv.GetBinary("a内容");

            RKey = rv.Attr("RKey");
            Path = rv.Attr("Path");
            Comment = rv.Attr("Comment");
        }

        #endregion
    }
}
