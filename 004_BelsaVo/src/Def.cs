/*
 * Holds the shared short date, long date and date-time format strings as public static fields,
 * which callers can read or reassign.
 */
namespace BelsaVo
{
    public class Def
    {
        #region 时间格式化

        ///日期格式化：短
        public static string DateDataTypeFormat_Short = "yy-MM-dd";
        ///日期格式化：长(默认）
        public static string DateDataTypeFormat = "yyyy-MM-dd";
        ///日期：时间格式化：长（默认）
        public static string TimeDataTypeFormat = "yyyy-MM-dd HH:mm:ss";
        #endregion
    }
}
