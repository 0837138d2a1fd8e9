/*
 * Declares shared enums for directions, fade display, player pairings and text alignment.
 */
using System;

namespace BelsaVo
{
    #region 标记

    /// <summary>
    /// Flags makes directions combinable: 左 | 上 is 0x3, and 无 (0) means no direction, so test
    /// single bits with a mask rather than with equality.
    /// </summary>
    [Flags]
    public enum Dir
    {
        无 = 0,
        左 = 0x1,
        上 = 0x2,
        右 = 0x4,
        下 = 0x8,
    }
    #endregion

    public enum Display渐显Type
    {
        透明渐显 = 0,
        透明渐隐 = 1,
    }

    #region 对局者
    public enum PlayerSettingType
    {
        默认 = 0,
        玩家对玩家 = 1,
        玩家对电脑 = 2,
        电脑对玩家 = 3,
        玩家对网络 = 4,
        网络对玩家 = 5,
        电脑对电脑 = 6,
        电脑对网络 = 7,
        网络对电脑 = 8,
        网络对网络 = 9,
    }

    public enum PlayerType
    {
        玩家 = 0,
        电脑 = 1,
        网络 = 2,
    }
    #endregion

    #region 文本
    public enum TextAlignType
    {
        左上 = 0,
        左上自动换行 = 1,
        左上自动缩小 = 2,
        左边 = 3,
        左边自动换行 = 4,
        左边自动缩小 = 5,
        中间 = 6,
        中间自动缩小 = 7,
        右边 = 8,
    }
    #endregion
}
