/*
 * Declares rule set kinds and two numbered scopes for sharing and publishing data; in each, zero
 * is the default undefined or none value.
 */
namespace BelsaVo.Wq
{
    public enum RuleType
    {
        未定义 = 0,

        中国 = 0x1,
        日本 = 0x2,
        应氏 = 0x3,
        韩国 = 0x4,
        美国 = 0x5,
    }
    
    #region 数据互通

    public enum 公开方式Type
    {
        不公开 = 0,
        棋院内部公开 = 0x1,
        所有分部公开 = 0x2,
        全国公开 = 0x3,
    }
    
    public enum 发布方式Type
    {
        不发布 = 0,
        向指定的学生发布 = 0x1,
        向棋院的所有学生发布 = 0x2,
        向所有分部的学生发布 = 0x3,
        向全国的学生发布 = 0x4,
    }
    #endregion
}
