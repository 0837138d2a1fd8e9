/*
 * Holds one text resource and its Id from Res8.MakeRID, loaded from a string or a file, and stores
 * the text as a plain packet attribute with no compression; RKey, Path and Comment are written
 * only for system resources.
 */
using System.IO;

namespace BelsaVo
{
    public class ResUploadText : ResUploadBase, IPacketData
    {
        [Invisible]
        public string 文本内容 { get; set; }

        void Set文本内容(Res8.Type type, string content)
        {
            文本内容 = content.Trim();
            Id = Res8.MakeRID(type, content);
        }

        public ResUploadText()
        { }

        public ResUploadText(Res8.Type type, string content)
        {
            Set文本内容(type, content);
        }

        public ResUploadText(string file)
        {
            var type = Res8.GetTypeFromFileExt(file);
            var content = File.ReadAllText(file);

            // 在围棋中，sgf文件有些用gb2312，windows默认打开是utf8
            if (file.EndsWith(".sgf", System.StringComparison.CurrentCultureIgnoreCase))
            {
                // The SGF CA property names the file's character set; when the first read finds
                // CA[gb2312] in any letter case, the file is read again as GB2312 and that text
                // replaces the first.
                int iSgfNeedGb2312 = content.IndexOf("CA[gb2312]", System.StringComparison.CurrentCultureIgnoreCase);
                if (iSgfNeedGb2312 >= 0)
                {
                    content = System.IO.File.ReadAllText(file, System.Text.Encoding.GetEncoding("GB2312"));
                }
            }

            Set文本内容(type, content);
        }

        #region IPacketData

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
