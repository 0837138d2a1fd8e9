/*
 * Declares state enums for socket and SQL data connections, the request kind used for data sync,
 * and the type tags for resource items.
 */
namespace BelsaVo
{
	#region 数据连接
	public enum SocketState
	{
		/// <summary>
		/// Zero, 已关闭, is the value an unset field of this type holds.
		/// </summary>
		已关闭 = 0,
		已销毁 = 1,
		正在连接 = 2,
		已连接 = 3,
		正在登录 = 4,
		已登录 = 5,
		正在请求数据 = 6,
	}

	public enum SqlState
	{
		已关闭 = 0,
		已销毁 = 1,
		正在连接 = 2,
		就绪 = 3,
		正在初始化数据 = 4,
		正在装载数据 = 5,
		正在提交数据 = 6,
	}

	public enum SyncDataType
	{
		获取 = 0,
		更新 = 1,
		停止 = 2,
	}
	#endregion

    #region 资料
    public enum ResType
    {
        未定义 = 0,

        #region 文本及字符串
        Txt字符串 = 0x1,    //字符串
        Xml文本 = 0x2,    //文本库
        Sgf围棋文本 = 0x3,    // 围棋棋谱
        Sgf象棋文本 = 0x4,    // 象棋棋谱
        Sgf国象文本 = 0x5,    // 国象棋谱
        Sgf国跳文本 = 0x6,    // 跳棋棋谱
        Sgf故事文本 = 0x7,    // 故事库
        Csx代码文本 = 0x8,
        #endregion

        #region 图像
        Png图标 = 0x9,   //PNG图标，原来皮肤用png
        Png图像 = 0xA,   //PNG图像（含有透明通道）
        Bmp图像 = 0xB,   //Bmp图像
        Jpg图像 = 0xC,   //JPG图像
        Tif图像 = 0xD,   //TIF压缩图像，带后，原来皮肤用到了，扩为放cjt, wwf等文件
        Gif图像 = 0xE, 
        Pnx混合图像 = 0xF, 
        #endregion

        #region 二进制资源
        Xnb资源 = 0x15,   //Xna资源文件，目前原来皮肤用到了
        Dll资源 = 0x16,   //Dll资源
        Exe资源 = 0x17,   // exe资源
        Res其他资源 = 0x18,   // res其他可执行资源文件，比如PDF电子书
        #endregion

        #region 影音
        /// <summary>
        /// These members are not in numeric order: 0x10 to 0x14 fall between the image range ending
        /// at 0xF and the binary range starting at 0x15, so numbers cast to ResType must use these
        /// exact values.
        /// </summary>
        Wav声音 = 0x10,   //声音
        Wma声音 = 0x11,   //声音
        Mp3声音 = 0x12,   //声音
        Wmv视频 = 0x13,   //视音频
        Swf动画 = 0x14,
        #endregion
    }
    #endregion
}
