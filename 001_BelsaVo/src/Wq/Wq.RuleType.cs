/*
 * Rule sets; 未定义, value 0, is the unset default.
 */
namespace BelsaVo.Wq
{
    public enum RuleType
    {
        未定义,
        中国,
        日本,
        应氏,
        韩国,
        美国
    }
}
