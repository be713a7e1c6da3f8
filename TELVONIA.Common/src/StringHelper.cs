/*
 * Static helpers that shorten display text with an ellipsis and test whether a path ends with a
 * backslash; a null argument throws in each.
 */
using System;

namespace TELVONIA.Common
{
    public class StringHelper
    {
        /// <summary>
        /// 获取截取文本
        /// </summary>
        public static string SubStringText(string text)
        {
            // Text over 10 characters keeps its first 9 plus "...", so an 11-character string
            // becomes 12 characters; exactly 10 is returned unchanged.
            if (text.Length > 10)
            {
                return text.Substring(0, 9) + "...";
            }
            else
            {
                return text;
            }
        }

        /// <summary>
        /// 获取截取文本
        /// </summary>
        public static string SubStringText(string text, int length)
        {
            // Keeps exactly length characters before the ellipsis; text no longer than length is
            // returned unchanged.
            if (text.Length > length)
            {
                return text.Substring(0, length) + "...";
            }
            else
            {
                return text;
            }
        }

        /// <summary>
        /// 判断是否是文件夹路径
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
       public static bool isDirectoryPath(string path)
        {
            // True only when the last character is a backslash: "C:\a\" is true, while "C:\a" and
            // "" are false.
            return path.Length > 0 && path.LastIndexOf("\\") + 1 == path.Length;
        }
    }
}
