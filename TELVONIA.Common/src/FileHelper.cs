/*
 * Static file and system helpers. One splits a full path into folder, name and extension after
 * checking it against a regex. Another expands a Windows short path through kernel32's
 * GetLongPathName and logs failures via LogHelper. Others remove filename-illegal characters,
 * create a folder when missing (after ensuring a trailing backslash), and find the machine's first
 * IPv4 address.
 */
using Ionic.Zip;
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Net;
using System.Net.Sockets;


namespace TELVONIA.Common
{
    #region 文件操作
    /// <summary>
    /// 此类包括：转换长路径为短路径与删除文件中的非法字符方法
    /// </summary>
    public class FileHelper
    {
        /// <summary>
        /// Win32 import that writes the long form of a path into the supplied buffer, up to
        /// buffersize characters.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("kernel32.dll", EntryPoint = "GetLongPathName")]
        private static extern uint GetLongPathName(string shortname, System.Text.StringBuilder longnamebuff, uint buffersize);

        /// <summary>
        /// 获取文件所在目录，文件名
        /// </summary>
        /// <param name="projectFilePath"></param>
        /// <returns></returns>
        public static string[] GetFileInfo(string projectFilePath)
        {
            // Slots are filled as [0] folder with trailing separator, [1] name without extension,
            // [2] extension. For example, "C:\a\b.txt" gives "C:\a\", "b", "txt".
            string[] projectInfo = new string[3] { null, null, null };
            //正则表达式判断路径是否合法（盘符、网络路径或以 / 开头的路径）
            Regex r = new Regex(@"^(?<fpath>([a-zA-Z]:\\|\\\\|/)([\s\S\.\-\w]+[\\/])*)(?<fname>[\w\s\S]+\.[\w]+)$");
            try
            {
                if (!r.Match(projectFilePath).Success)
                {
                    throw new Exception("文件路径不合法:" + projectFilePath);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            // The regex makes the final dot belong to the extension, so inner dots stay in the
            // name: "C:\x\a.b.txt" gives name "a.b" and extension "txt".
            int lastPoint = projectFilePath.LastIndexOf(".");
            int lastSeparator = projectFilePath.LastIndexOfAny(new char[] { '\\', '/' });
            //获取文件类型
            string fileExtension = projectFilePath.Substring(lastPoint + 1, projectFilePath.Length - lastPoint - 1);
            projectInfo[2] = fileExtension;
            //获取项目名称
            string fileName = projectFilePath.Substring(lastSeparator + 1, lastPoint - lastSeparator - 1);

            projectInfo[1] = fileName;
            projectInfo[0] = projectFilePath.Substring(0, lastSeparator + 1);
            return projectInfo;
        }

        /// <summary>
        /// 转换短路径到长路径
        /// </summary>
        /// <param name="shortName">短文件名</param>
        /// <returns></returns>
        public static string ToLongPathName(string shortName)
        {
            try
            {
                // 260 is the classic Windows MAX_PATH. The API's returned length is not used; the
                // result is whatever text the buffer holds.
                System.Text.StringBuilder Res = new System.Text.StringBuilder(260);
                uint l = (uint)Res.Capacity;
                GetLongPathName(shortName, Res, l);
                return Res.ToString();
            }
            catch (Exception ex)
            {
                // Any exception, such as the DLL being unavailable, is logged as an ERROR entry
                // with the input path as the message, and an empty string is returned.
                LogHelper.Log(LogTypeEnum.ERROR, "CommonFunc-ToLongPathName", "", "1", "", shortName, ex);
                return "";
            }
           
        }

        /// <summary>
        /// 删除文件中的非法字符
        /// </summary>
        /// <param name="text">待处理的文件</param>
        /// <returns></returns>
        public static string RemoveIllegalCHAR(string text)
        {
            string retResult = text;
            // Each of \ / : > < * ? " | is removed wherever it occurs, so "a:b?.txt" becomes
            // "ab.txt"; a null text throws.
            string illegalChars = "\\/:><*?\"|";
            for (int i = 0; i < illegalChars.Length; i++)
            {
                char illegalChar = illegalChars[i];
                if (text.IndexOf(illegalChar) >= 0)
                {
                    retResult = retResult.Replace(illegalChar.ToString(), "");
                }
            }
            return retResult;
        }

        //创建项目文件夹
        public static void InitProjectPath(string projectPath)
        {
            //添加文件夹尾部\
            string projectpath = AddFolderEnd(projectPath);
            if (!System.IO.Directory.Exists(projectpath))
            {
                // CreateDirectory also creates any missing parent folders.
                System.IO.Directory.CreateDirectory(projectpath);
            }
        }

        /// <summary>
        /// 添加文件夹尾部\
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        private static string AddFolderEnd(string filePath)
        {
            // Only a backslash counts as a folder end, so "C:\a/" becomes "C:\a/\"; an empty
            // string throws ArgumentOutOfRangeException.
            if (filePath.Substring(filePath.Length - 1) != "\\")
            {
                filePath = filePath + "\\";
            }
            return filePath;
        }



        //获取IP地址
        public static string GetLocalIp()
        {
            // Returned as is when DNS lookup throws or yields no IPv4 address.
            string result = "1.1.1.1";
            try
            {
                IPHostEntry ipEntry = Dns.GetHostEntry(Dns.GetHostName());
                for (int i = 0; i < ipEntry.AddressList.Length; i++)
                {
                    //从IP地址列表中筛选出IPv4类型的IP地址
                    //AddressFamily.InterNetwork表示此IP为IPv4,
                    //AddressFamily.InterNetworkV6表示此地址为IPv6类型
                    if (ipEntry.AddressList[i].AddressFamily == AddressFamily.InterNetwork)
                    {
                        // The first IPv4 entry in the order DNS returns them wins; later adapters
                        // are ignored.
                        result = ipEntry.AddressList[i].ToString();
                        return result;
                    }
                }
                return result;
            }
            catch (Exception)
            {
                return result;
            }
        }
    }
    #endregion
}
