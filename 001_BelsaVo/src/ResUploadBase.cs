namespace BelsaVo
{
    public abstract class ResUploadBase
    {
        /// <summary>
        /// 资源 Id 
        /// </summary>
        public string Id { get; protected set; }

        /// <summary>
        /// 系统资源名，由 点区分的前缀部分 及 名称部分 组成。格式：“Pnx.PageMenu.moving”
        /// </summary>
        public string RKey;

        /// <summary>
        /// 系统资源的具体物理文件路径
        /// </summary>
        public string Path;

        /// <summary>
        /// 资源的在资源管理器中的注释
        /// </summary>
        public string Comment;

        /// <summary>
        /// 当 系统资源名 存在时，由 前缀的部分 + 点 + 名称的部分 构成
        /// null when res key is null
        /// </summary>
        public string 名称部分 { get { return RKey?.Substring(RKey.IndexOf('.') + 1); } }
        
        /// <summary>
        /// 是否系统允许下载和缓存的资源
        /// </summary>
        public bool Is系统资源 { get { return RKey != null; } }

        /// <summary>
        /// 资源内容的类型
        /// </summary>
        public Res8.Type Type { get { return Res8.GetType(Id); } }

        /// <summary>
        /// 资源是否文本类型
        /// </summary>
        public bool Is文本 { get { return this is ResUploadText; } }
    }
}
