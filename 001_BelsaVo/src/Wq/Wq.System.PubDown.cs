/*
 * Two scope enums, each starting with 不公开 or 不发布 as 0.
 */
namespace BelsaVo.Wq
{
    public enum 公开方式Type
    {
        不公开,
        棋院内部公开,
        所有分部公开,
        全国公开
    }

    public enum 发布方式Type
    {
        不发布,
        向指定的学生发布,
        向棋院的所有学生发布,
        向所有分部的学生发布,
        向全国的学生发布
    }
}
