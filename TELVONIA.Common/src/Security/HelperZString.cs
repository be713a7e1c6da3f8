/*
 * Fits text to a length: for example "abc" with length 5 becomes "abc  ", while longer text is cut
 * and gets tail appended.
 */
namespace TELVONIA.Common.Security
{
    public class HelperZString
    {
        /// <summary>
        /// 截取或补齐到指定长度：过长时截断并接上 tail，不足时在右侧补空格
        /// </summary>
        public static string GetSubString(string str, int length, string tail)
        {
            if (str.Length > length)
            {
                return str.Substring(0, length) + tail;
            }
            return str.PadRight(length, ' ');
        }
    }
}
