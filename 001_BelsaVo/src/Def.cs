/*
 * Shared date, short date and date-time format strings, kept as public static fields that any code
 * can read or reassign.
 */
namespace BelsaVo
{
    public class Def // Common Definition
    {
        public Def()
        {
        }
        
        public static string DateDataTypeFormat_Short = "yy-MM-dd" ;
        public static string DateDataTypeFormat = "yyyy-MM-dd" ;
        public static string TimeDataTypeFormat = "yyyy-MM-dd HH:mm:ss" ;
    }
}
