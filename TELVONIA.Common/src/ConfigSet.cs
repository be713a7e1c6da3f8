/*
 * Loads the working folder from ContractSoft.Config into the static DefaultWorkPath. Callers must
 * run GetDefaultWorkPath first, because the field starts empty.
 */
using System;
using System.Xml;

namespace TELVONIA.Common
{
    /// <summary>
    /// 文件操作帮助类
    /// </summary>
    public class ConfigSet
    {
        public static string DefaultWorkPath = "";
        public static string ConfigFileName = "ContractSoft.Config";

        public static void GetDefaultWorkPath()
        {
            // Any failure, including a missing file or malformed XML, is rethrown as a plain
            // Exception whose message is the original exception's full text, stack trace included.
            try
            {

                string configFile = AppDomain.CurrentDomain.BaseDirectory + ConfigFileName;

                // A missing config file throws rather than falling back to a default.
                if (!System.IO.File.Exists(configFile)) { throw new Exception("配置文件缺失"); }

                XmlDocument doc = new XmlDocument();
                doc.Load(configFile);
                XmlNode node = doc.SelectSingleNode("root/WorkPath");//读取文字
                // With no root/WorkPath node, or when the configured folder cannot be created, the
                // user's Documents folder plus a trailing backslash is used. A configured path is
                // taken exactly as written, with no backslash added.
                if (node == null) { DefaultWorkPath = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\"; }
                else
                {
                    try
                    {
                        if (System.IO.Directory.Exists(node.InnerText))
                        {
                            DefaultWorkPath = node.InnerText;
                        }
                        else
                        {
                            // Creates the configured folder when it is missing, so a path from the
                            // config is usable even on first run.
                            System.IO.Directory.CreateDirectory(node.InnerText);
                            DefaultWorkPath = node.InnerText;
                        }
                    }
                    catch { DefaultWorkPath = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\"; }
                }

            }
            catch (Exception e) { throw new Exception(e.ToString()); }
        }
    }
}
