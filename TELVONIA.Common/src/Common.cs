/*
 * Turns template packages into draft projects on disk and loads each draft's configuration into
 * shared static state. TXBuilder keeps everything in static fields: the current project, the
 * template store read from Template\ToolSets.xml, the unpacked template config and the field and
 * chapter lists that XmlHelper.loadingXML fills. Creating a draft reads the store, downloads and
 * registers the template if needed, unpacks it, stamps bidGuid into its config, copies the .tx
 * file, builds a new Project XML, saves it as config.xml and reloads it. Opening a draft unpacks
 * it with packageKey and parses its config.xml the same way, and SaveToZip packs with that key.
 * Because the state is shared, only one draft can be handled at a time.
 */
namespace TELVONIA.Common
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using TELVONIA.Common.DTO;
    using log4net;
    using _SoltaNo.Base.Help;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using System.Xml;
    using TXTextControl;

    public class Settings
    {
        public string netWorkNode { get; set; }
    }

    /// <summary>
    /// Static holder for the draft being built or opened; its methods communicate only through the
    /// static fields below, so calls depend on what earlier calls stored there.
    /// </summary>
    public class TXBuilder
    {
        #region 字段对象
        /// <summary>
        /// Shared draft description. OpenProject sets path and fileAsName, both CreateProject
        /// overloads also set realPath and ProjectName, and loadingXML writes templateGuid from the
        /// loaded config.
        /// </summary>
        public static ProjectInfo project;

        public static TXTextControl.TextControl textControl;
        public static MoBan moBan;

        /// <summary>
        /// 解压后模板源文件TX
        /// </summary>
        public static string templateCompressPath;
        /// <summary>
        /// 解压后模板配置文件xml
        /// </summary>
        public static string configCompressPath;
        /// <summary>
        /// loadingXML clears and refills this list and txFields with the same FieldInfo instances,
        /// so a change made to an item through one list shows in the other.
        /// </summary>
        public static List<TELVONIA.Common.FieldInfo > xmlFields = new List<TELVONIA.Common.FieldInfo>();
        public static List<TELVONIA.Common.FieldInfo> txFields = new List<TELVONIA.Common.FieldInfo>();
        /// <summary>
        /// One entry per child of the Chapters node in the loaded config, in document order;
        /// cleared on every loadingXML call.
        /// </summary>
        public static List<ChapterInfo> chapterInfo = new List<ChapterInfo>();

        /// <summary>
        /// 招标项目GUID
        /// </summary>
        public static string bidGuid;
        /// <summary>
        /// 草拟模板所属的服务器模板GUID
        /// </summary>
        public static string webTemplateGuid;
        #endregion
        public static string openType = string.Empty;
        /// <summary>
        /// 打包模板zip的解密key
        /// </summary>
        public static string packageKey = "<PACKAGE_KEY>";
        public static string importPackageKey = "<IMPORT_PACKAGE_KEY>";

        public static string QRKey = "<QR_KEY>";

        #region 文件处理
        /// <summary>
        /// 模板信息存储XMLDOM
        /// </summary>
        public static XmlDocument projectXmlDocument;
        /// <summary>
        /// 模板 MOBAN_STORE 集合
        /// </summary>
        public static List<MoBan> moBanStoreList;
        /// <summary>
        /// 模板 MOBAN_STORE 配置文件Dom
        /// </summary>
        public static XmlDocument moBanStoreConfig;
        /// <summary>
        /// 模板压缩包中的config.xml
        /// </summary>
        public static XmlDocument moBanConfig;

        public static JObject projectJsonData;

        /// <summary>
        /// Folder a package is unpacked into. OpenProject and the first CreateProject point it at a
        /// new GUID folder, and UnZipMoBan extracts into whatever it holds at call time, so it must
        /// be set first.
        /// </summary>
        public static string targetPath;
        #endregion

        #region 操作
        /// <summary>
        /// 打开草拟模板
        /// </summary>
        /// <param name="objectPath">草拟文档路径</param>
        public static void OpenProject(string objectPath)
        {
            // A new GUID per call keeps the unpacked files of separate opens in separate folders.
            string id = Guid.NewGuid().ToString();
            targetPath = Application.StartupPath + "\\target\\" + id;

            // The unpacked folder doubles as the working folder, so SaveProjectXml later writes
            // config.xml back into it.
            project.path = targetPath;

            if (CompressHelper.UnCompress(objectPath, targetPath, packageKey) != CompressResultEnum.Success)
            {
                throw new Exception("解压失败");
            }
            //获取模板源文件框架
            string[] template = Directory.GetFiles(targetPath, "*.tx");
            // Only the first .tx file found is used; its name becomes fileAsName, so Contract.tx
            // gives fileAsName Contract and requires Contract.tx and config.xml side by side.
            if (template.Length == 0)
            {
                LogHelper.Log(LogTypeEnum.ERROR, "TXBuilder_OpenProject", "", "3", "", "未找到解压缩的TX文档文件，请检查");
                throw new Exception("未找到解压缩的TX文档文件，请检查");
            }
            project.fileAsName = Path.GetFileNameWithoutExtension(template[0]);
            //config文件路径-固定为该文件名
            string xmlPath = string.Format("{0}{1}", targetPath, @"\config.xml");
            //模板文件TX路径
            string txPath = string.Format("{0}{1}", targetPath, @"\" + project.fileAsName + ".tx");
            // Both files must be present before parsing, since loadingXML reads config.xml
            // unguarded.
            if (!File.Exists(xmlPath) || !File.Exists(txPath))
            {
                throw new Exception("缺少配置文件或源文件");
            }
            //解析Config域
            XmlHelper.loadingXML(xmlPath, ref projectXmlDocument, TXBuilder.txFields, TXBuilder.xmlFields, TXBuilder.chapterInfo, TXBuilder.moBan);

        }

        /// <summary>
        /// Unpacks path\fileAsName.zip into path\target and loads fileAsName.xml from there;
        /// project.fileAsName must already be set, otherwise the zip name is just ".zip".
        /// </summary>
        public static void OpenTemplateZip(string path)
        {
            //解压文件后缀
            string zipPath = path + @"\" + project.fileAsName + ".zip";
            // This local shadows the static targetPath, which stays unchanged here.
            string targetPath = path + @"\target";

            if (CompressHelper.UnCompress(zipPath, targetPath, packageKey) != CompressResultEnum.Success)
            {
                throw new Exception("解压失败");
            }

            //config文件路径-固定为该文件名
            string xmlPath = string.Format("{0}{1}", targetPath, @"\" + project.fileAsName + ".xml");
            //模板文件TX路径
            string txPath = string.Format("{0}{1}", targetPath, @"\" + project.fileAsName + ".tx");
            if (!File.Exists(xmlPath) || !File.Exists(txPath))
            {
                throw new Exception("缺少配置文件或源文件");
            }
            //解析Config域
            XmlHelper.loadingXML(xmlPath, ref projectXmlDocument, TXBuilder.txFields, TXBuilder.xmlFields, TXBuilder.chapterInfo, TXBuilder.moBan);
        }

        /// <summary>
        /// 保存模板配置文件
        /// </summary>
        public static bool SaveProjectXml()
        {
            string configFileName = "config";
            // Trimming then adding one backslash gives the same file for C:\a\ and C:\a, both
            // becoming C:\a\config.xml. Exceptions from Save propagate; true is returned only
            // after a successful save.
            projectXmlDocument.Save(project.path.TrimEnd('\\') + @"\" + configFileName + ".xml");
            return true;
        }

        /// <summary>
        /// 保存草拟
        /// </summary>
        public static bool SaveProject()
        {
            return true;
        }

        /// <summary>
        /// 新增模板
        /// </summary>
        public static void CreateProject(string path, ContractDTO selectedContract)
        {
            try
            {
                string templateName = selectedContract.Name + "_" + selectedContract.ItemName;
                string templateGuid = selectedContract.ContractTemplateAguid;
                // Rereads the store so GetMoBan sees templates registered since the last read.
                GetMoBanStore();
                //查询本地模板是否存在，如果不存在则需要下载模板
                if (GetMoBan(templateGuid) == null)//本地不存在该模板
                {
                    // The download is stored as ContractTemplateName_Version.zip, exactly the name
                    // SaveMoBan writes into the path attribute, so the store entry created next
                    // points at this file.
                    if (HttpHelp.HttpDownloadFile(ApiHelper.GetContractTemplateStreamConnections() + "?tempalteAguid=" + selectedContract.ContractTemplateAguid + "&token="+ HttpHelp.token, string.Empty, Application.StartupPath + "\\Template\\" + selectedContract.ContractTemplateName + "_" + selectedContract.Version + ".zip"))
                    {
                        MoBan nmoban = new MoBan();
                        nmoban.templateName = selectedContract.ContractTemplateName;
                        nmoban.guid = selectedContract.ContractTemplateAguid;
                        nmoban.description = selectedContract.TemplateDescription;
                        nmoban.version = selectedContract.Version;
                        string templatePath = Application.StartupPath + "\\Template\\ToolSets.xml";
                        XmlHelper.SaveMoBan(nmoban, templatePath);
                        // Reloads the store so UnZipMoBan finds the entry just added.
                        GetMoBanStore();
                    }
                    else
                    {
                        throw new Exception("模板不存在！");
                    }
                }
                // Two separate GUID folders: targetPath receives the unpacked template,
                // project.path receives the draft's own .tx and config.xml.
                string targetId = Guid.NewGuid().ToString();
                targetPath = Application.StartupPath + "\\Target\\" + targetId + "\\";
                Directory.CreateDirectory(targetPath);
                string projectId = Guid.NewGuid().ToString();
                project.path = Application.StartupPath + "\\Target\\" + projectId + "\\";
                Directory.CreateDirectory(project.path);
                // Picks the first free .htproj name in path: if Name_Item.htproj exists it tries
                // Name_Item_1, then Name_Item_2, and so on; the chosen name also becomes
                // fileAsName.
                int itemIndex = 1;
                string newTemplateName = templateName;
                project.realPath = path + "\\" + FileHelper.RemoveIllegalCHAR(templateName) + ".htproj";
                while (File.Exists(project.realPath))
                {
                    newTemplateName = string.Format("{0}{1}", templateName, "_" + itemIndex.ToString());
                    project.realPath = path + "\\" + FileHelper.RemoveIllegalCHAR(newTemplateName) + ".htproj";
                    itemIndex++;
                }
                project.ProjectName = newTemplateName;
                project.fileAsName = newTemplateName;
                // Extracts the template into targetPath and loads moBanConfig from it; returns
                // "success" without extracting when the store has no entry for the guid, and the
                // search below then throws.
                string unZipResult = UnZipMoBan(templateGuid, "");
                //获取模板源文件框架
                string[] template = Directory.GetFiles(targetPath, "*.tx");
                if (template.Length == 0)
                {
                    LogHelper.Log(LogTypeEnum.ERROR, "TXBuilder_OpenProject", "", "3", "", "未找到解压缩的TX文档文件，请检查");
                    throw new Exception("未找到解压缩的TX文档文件，请检查");
                }
                //获取模板源文件框架
                string[] config = Directory.GetFiles(targetPath, "*.xml");
                if (config.Length == 0)
                {
                    LogHelper.Log(LogTypeEnum.ERROR, "TXBuilder_OpenProject", "", "3", "", "未找到解压缩的TX文档文件，请检查");
                    throw new Exception("未找到解压缩的TX文档文件，请检查");
                }
                // Only the first match of each pattern is kept, so the unpacked template should
                // hold exactly one .tx and one .xml for the choice to be predictable.
                templateCompressPath = template[0] ?? "";
                configCompressPath = config[0] ?? "";


                // Any non-success text from UnZipMoBan becomes the exception message.
                if (unZipResult != "success")
                {
                    throw new Exception(unZipResult);
                }
                //插入项目GUID
                Dictionary<string, string> attrs = new Dictionary<string, string>();
                // Writes bidGuid into the first Template element of the unpacked config file on
                // disk; moBanConfig, already loaded in memory, does not receive it, and the new
                // Project root takes BidGuid from the static field instead.
                attrs.Add("bidGuid", bidGuid);
                XmlHelper.AddXmlAttribute(configCompressPath, "Template", attrs);
                FileHelper.InitProjectPath(path);
                #region 解析模板信息
                // Order matters: CopyTXToProject needs templateCompressPath plus project.path and
                // fileAsName, CreateProjectConfig needs moBanConfig, SaveProjectXml writes
                // project.path\config.xml, and loadingXML reads that file back to fill fields and
                // chapters.
                CopyTXToProject();
                CreateProjectConfig("", templateGuid, project);
                SaveProjectXml();
                //解析Config域
                XmlHelper.loadingXML(project.path + "config.xml", ref projectXmlDocument, TXBuilder.txFields, TXBuilder.xmlFields, TXBuilder.chapterInfo, TXBuilder.moBan);
                #endregion
            }
            catch (Exception ex)
            {
                // Logs with the exception attached before passing it on to the caller.
                LogHelper.Log(LogTypeEnum.ERROR, "TXBuilder-CreateProject", "", "1", "", "", ex);
                throw ex;
            }
        }

        /// <summary>
        /// 新增模板
        /// </summary>
        public static void CreateProject(string path, ContractDTO selectedContract, MoBan moban, string targetPath)
        {
            try
            {
                string templateName = selectedContract.Name + "_" + selectedContract.Version;
                string templateGuid = selectedContract.ContractTemplateAguid;

                int itemIndex = 1;
                string newTemplateName = templateName;
                project.realPath = path + "\\" + FileHelper.RemoveIllegalCHAR(templateName) + ".htproj";
                // The working folder gets a fresh GUID and is created only after the name loop has
                // settled on a free .htproj name.
                project.path = Application.StartupPath + "\\Target\\" + Guid.NewGuid().ToString() + "\\";
                while (File.Exists(project.realPath))
                {
                    newTemplateName = string.Format("{0}{1}", templateName, "_" + itemIndex.ToString());
                    project.realPath = path + "\\" + FileHelper.RemoveIllegalCHAR(newTemplateName) + ".htproj";
                    itemIndex++;
                }
                project.ProjectName = newTemplateName;
                project.fileAsName = newTemplateName;
                Directory.CreateDirectory(project.path);
                //获取模板源文件框架
                string[] template = Directory.GetFiles(targetPath, "*.tx");
                if (template.Length == 0)
                {
                    LogHelper.Log(LogTypeEnum.ERROR, "TXBuilder_OpenProject", "", "3", "", "未找到解压缩的TX文档文件，请检查");
                    throw new Exception("未找到解压缩的TX文档文件，请检查");
                }
                //获取模板源文件框架
                string[] config = Directory.GetFiles(targetPath, "*.xml");
                if (config.Length == 0)
                {
                    LogHelper.Log(LogTypeEnum.ERROR, "TXBuilder_OpenProject", "", "3", "", "未找到解压缩的TX文档文件，请检查");
                    throw new Exception("未找到解压缩的TX文档文件，请检查");
                }
                templateCompressPath = template[0] ?? "";
                configCompressPath = config[0] ?? "";
                // Loaded before AddXmlAttribute rewrites the file, so the in-memory copy that
                // CreateProjectConfig reads lacks the bidGuid attribute; BidGuid in the new root
                // comes from the static field.
                moBanConfig = new XmlDocument();
                moBanConfig.Load(configCompressPath);
                //插入项目GUID
                Dictionary<string, string> attrs = new Dictionary<string, string>();
                attrs.Add("bidGuid", bidGuid);
                XmlHelper.AddXmlAttribute(configCompressPath, "Template", attrs);
                #region 解析模板信息
                CopyTXToProject();
                CreateProjectConfig("", templateGuid, project);
                SaveProjectXml();
                //解析Config域
                XmlHelper.loadingXML(project.path + "config.xml", ref projectXmlDocument, TXBuilder.txFields, TXBuilder.xmlFields, TXBuilder.chapterInfo, TXBuilder.moBan);
                #endregion
            }
            catch (Exception ex)
            {
                LogHelper.Log(LogTypeEnum.ERROR, "TXBuilder-CreateProject", "", "1", "", "", ex);
                throw ex;
            }
        }
        /// <summary>
        /// 从模板压缩包中复制TX文件
        /// </summary>
        private static void CopyTXToProject()
        {
            try
            {

                //从Windows临时文件中拷贝模板TX文件
                if (string.IsNullOrEmpty(templateCompressPath))
                {
                    throw new Exception("解压失败");
                }
                File.Copy(templateCompressPath ?? "", project.path + project.fileAsName + ".tx", true);
            }
            catch (Exception ex)
            {
                LogHelper.Log(LogTypeEnum.ERROR, "TXBuilder-CopyMoBanTXToProject", "", "1", "", "", ex);
                throw ex;
            }
        }
        /// <summary>
        /// 将所有涉及的文件压缩
        /// </summary>
        public static bool SaveToZip(string projectTempPath, string projectRealPath)
        {
            if (CompressHelper.Compress(projectTempPath, projectRealPath, true, packageKey, "", false) != CompressResultEnum.Success)
            {
                return false;
            }
            return true;
        }


        #endregion
        #region 通用处理
        /// <summary>
        /// Strips the last two |-separated parts from name, then returns the first field whose
        /// domainName equals the rest exactly; returns null for a blank result, a null or empty
        /// list, or no match.
        /// </summary>
        public static FieldInfo GetTempFieldInfoByName(List<FieldInfo> fieldInfos, string name)
        {
            string tempName = GetApplicationRealName(name);
            if (string.IsNullOrWhiteSpace(tempName))
            {
                return null;
            }
            if (fieldInfos != null && fieldInfos.Count > 0)
            {
                foreach (var item in fieldInfos)
                {
                    if (item.domainName == tempName)
                    {
                        return item;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// 获取htx\htproj文件全路径 不带文件名
        /// </summary>
        public static string GetOpenLongFilePath(string path)
        {
            string result = string.Empty;
            // Both sides are upper-cased, so the extension check ignores case: .HtProj is accepted
            // like .htproj.
            string[] acceptExs = new string[] { "hzproj".ToUpper(), "htproj".ToUpper() };
            try
            {
                string[] arr = TELVONIA.Common.FileHelper.GetFileInfo(path);

                // Fewer than three parts from GetFileInfo means no extension could be read, and
                // the method returns empty text without trying the long form.
                if (arr.Length < 3)
                {
                    return result;
                }
                if (acceptExs.Contains(arr[2].ToUpper()))
                {
                    return path;
                }
                // Retries once on the form returned by ToLongPathName; when neither form has an
                // accepted extension, or anything throws, the result is empty text.
                path = TELVONIA.Common.FileHelper.ToLongPathName(path);
                arr = TELVONIA.Common.FileHelper.GetFileInfo(path);

                if (arr.Length >= 3 && acceptExs.Contains(arr[2].ToUpper()))
                {
                    result = path;
                }

            }
            catch (Exception ex)
            {
                LogHelper.Log(LogTypeEnum.ERROR, "TXBuilder-GetnOpenLongFilePath", "", "", "", "", ex);
            }
            return result;
        }
        /// <summary>
        /// 获取新增的中英文对照标签的真实名称名称
        /// </summary>
        public static string GetApplicationRealName(string name)
        {
            string realName = string.Empty;
            if (string.IsNullOrWhiteSpace(name))
            {
                return realName;
            }
            char[] separator = new char[] { '|' };
            var arr = name.Split(separator);
            if (arr != null && arr.Length > 2)
            {
                return name.Replace("|" + arr[arr.Length - 2] + "|" + arr[arr.Length - 1], "");
            }
            return name;
        }
        #endregion
        #region Xml配置文件处理
        /// <summary>
        /// 创建通用配置节点
        /// </summary>
        public static void CreateProjectConfig(string templateName, string templateGuid, ProjectInfo projectInfo)
        {
            projectXmlDocument = new XmlDocument();
            XmlNode root = CreateProjectRootNode(projectInfo, templateGuid);
            CreateProjectDataNode(root);
            //创建BaseData节点存放项目信息
            CreateBaseDataNode(projectInfo, root);
            CreateFieldsNode(root);
        }

        /// <summary>
        /// 保存Xml文件
        /// </summary>
        public static void SaveXml(XmlDocument xml, string pathAndName)
        {
            xml.Save(pathAndName);
        }
        /// <summary>
        /// 创建节点PROJECT
        /// </summary>
        static XmlNode CreateProjectRootNode(ProjectInfo projectInfo, string templateGuid)
        {
            // TemplateVersion and ProjectType are written empty; BidGuid and WebTemplateGuid come
            // from the static fields, which loadingXML later reads back as root attributes.
            XmlNode projectNode = projectXmlDocument.AppendChild(projectXmlDocument.CreateElement("Project"));
            XmlAttribute nameAttribute = projectNode.Attributes.Append(projectXmlDocument.CreateAttribute("name"));
            XmlAttribute templateGuidAttribute = projectNode.Attributes.Append(projectXmlDocument.CreateAttribute("TemplateGuid"));
            XmlAttribute templateVersionAttribute = projectNode.Attributes.Append(projectXmlDocument.CreateAttribute("TemplateVersion"));
            XmlAttribute projectTypeAttribute = projectNode.Attributes.Append(projectXmlDocument.CreateAttribute("ProjectType"));
            XmlAttribute bidGuidAttribute = projectNode.Attributes.Append(projectXmlDocument.CreateAttribute("BidGuid"));
            XmlAttribute webTemplateGuidAttribute = projectNode.Attributes.Append(projectXmlDocument.CreateAttribute("WebTemplateGuid"));
            #region 赋值

            nameAttribute.Value = projectInfo.ProjectName;
            templateGuidAttribute.Value = templateGuid;
            templateVersionAttribute.Value = "";
            projectTypeAttribute.Value = "";
            bidGuidAttribute.Value = bidGuid;
            webTemplateGuidAttribute.Value = webTemplateGuid;
            #endregion
            return projectNode;
        }
        /// <summary>
        /// 创建BaseData节点
        /// </summary>
        static void CreateBaseDataNode(ProjectInfo projectInfo, XmlNode rootName)
        {
            XmlNode dataNode = rootName.AppendChild(projectXmlDocument.CreateElement("BaseData"));
            XmlAttribute projectName = dataNode.Attributes.Append(projectXmlDocument.CreateAttribute("ProjectName"));
            XmlAttribute type = dataNode.Attributes.Append(projectXmlDocument.CreateAttribute("Type"));
            projectName.Value = projectInfo.ProjectName;
            type.Value = "";
        }
        /// <summary>
        /// 创建章节节点
        /// </summary>
        static void CreateProjectDataNode(XmlNode rootName)
        {
            XmlNode tableNode = rootName.AppendChild(projectXmlDocument.CreateElement("ProjectData"));
            CreateChapterNode(tableNode);

        }
        /// <summary>
        /// 构建章节节点
        /// </summary>
        static void CreateChapterNode(XmlNode projectDataNode)
        {
            XmlNode chapterNode = projectDataNode.AppendChild(projectXmlDocument.CreateElement("Chapters"));
            #region 章节信息提取
            foreach (XmlNode item in moBanConfig.SelectSingleNode("//Files").ChildNodes)
            {
                XmlNode chapterTableNode = chapterNode.AppendChild(projectXmlDocument.CreateElement("Chapter"));
                foreach (XmlAttribute tattr in item.Attributes)
                {
                    chapterTableNode.Attributes.Append(projectXmlDocument.CreateAttribute(tattr.Name)).Value = tattr.Value;
                }
            }
            #endregion

        }
        /// <summary>
        /// 构建文本域节点
        /// </summary>
        static void CreateFieldsNode(XmlNode rootName)
        {

            try
            {
                XmlNode fieldNode = moBanConfig.SelectSingleNode("//Fields");
                if (fieldNode != null)
                {
                    XmlNode tableNode = rootName.AppendChild(projectXmlDocument.CreateElement("Fields"));
                    #region 文本域信息提取
                    foreach (XmlNode item in fieldNode.ChildNodes)
                    {
                        XmlNode tableMenu = tableNode.AppendChild(projectXmlDocument.CreateElement("Field"));
                        foreach (XmlAttribute tattr in item.Attributes)
                        {
                            tableMenu.Attributes.Append(projectXmlDocument.CreateAttribute(tattr.Name)).Value = tattr.Value;
                        }
                    }
                    #endregion
                }



            }
            catch (Exception ex)
            {
                LogHelper.Log(LogTypeEnum.ERROR, "Project-CreateFieldGroup", "", "1", "", "", ex);
                // Rethrown as a plain Exception carrying only the message; the full exception is
                // in the log entry.
                throw new Exception(ex.Message);
            }


        }
        #endregion
        #region 模板包处理
        /// <summary>
        /// 解压模板压缩包
        /// </summary>
        /// <param name="templateGuid">模板guid</param>
        /// <returns>解压结果描述</returns>
        static string UnZipMoBan(string templateGuid, string version)
        {
            try
            {
                MoBan moBan = GetMoBan(templateGuid);
                if (moBan != null)
                {

                    if (CompressHelper.UnCompress(AppDomain.CurrentDomain.BaseDirectory + "Template\\" + moBan.zipPath, targetPath, packageKey) != CompressResultEnum.Success)
                    {
                        LogHelper.Log(LogTypeEnum.ERROR, "解压选择的模板", "", "1", "",
                            "GUID为" + templateGuid + "的模板在解压过程中发生错误");
                        return "模板在解压过程中发生错误";
                    }
                    string[] cof = Directory.GetFiles(targetPath, "*.xml");
                    if (cof.Length == 0)
                    {
                        LogHelper.Log(LogTypeEnum.ERROR, "TXBuilder_OpenProject", "", "3", "", "未找到解压缩的TX文档文件，请检查");
                        throw new Exception("未找到解压缩的TX文档文件，请检查");
                    }
                    moBanConfig = new XmlDocument();
                    moBanConfig.Load(cof[0]);

                }
            }
            catch (Exception ex)
            {
                // Any failure, the missing-xml case included, is rewrapped with its full ToString
                // text as the message.
                throw new Exception(ex.ToString());
            }
            return "success";
        }
        #endregion
        #region 模板管理器
        /// <summary>
        /// Returns the first store entry whose guid matches exactly, or null for a blank guid or an
        /// unloaded or empty store, so GetMoBanStore has to run first.
        /// </summary>
        static MoBan GetMoBan(string templateGuid)
        {
            if (string.IsNullOrWhiteSpace(templateGuid) || moBanStoreList == null || moBanStoreList.Count == 0)
            {
                return null;
            }
            return moBanStoreList.Where(c => c.guid == templateGuid).FirstOrDefault();
        }
        /// <summary>
        /// 获取模板包内附压缩包路径{0为路径}
        /// </summary>
        public static string GetMoBanZipPath(string templateGuid)
        {
            string result = string.Empty;
            if (!string.IsNullOrWhiteSpace(templateGuid))
            {
                // A missing ToolSets.xml is only logged; the lookup still runs against the
                // document already in memory.
                if (!File.Exists(AppDomain.CurrentDomain.BaseDirectory + "Template" + "\\ToolSets.xml"))
                {
                    LogHelper.Log(LogTypeEnum.ERROR, "QJBL-GetMoBanZipPath", "", "1", "", "ToolSet.TemplatePath变量指向的" + templateGuid + "文件不存在");
                }
                XmlNode xmlNode = moBanStoreConfig.SelectSingleNode(string.Format("Templates/Template[@guid='{0}']", templateGuid));
                if (xmlNode == null)
                {
                    return result;
                }
                result = AppDomain.CurrentDomain.BaseDirectory + "Template\\" + XmlHelper.GetAttributeValue("path", xmlNode);
                if (!File.Exists(result))
                {
                    return "";
                }
            }
            return result;
        }

        /// <summary>
        /// 解析模板管理文件
        /// </summary>
        public static void GetMoBanStore()
        {
            // The list is replaced before the file check, so a missing file leaves an empty store
            // behind as well as throwing.
            moBanStoreList = new List<MoBan>();
            string templateXmlPath = AppDomain.CurrentDomain.BaseDirectory + "Template" + "\\ToolSets.xml";
            if (!File.Exists(templateXmlPath))
            {
                LogHelper.Log(LogTypeEnum.ERROR, "JXMoBanStore", "", "1", "", "ToolSet.TemplatePath变量指向的" + templateXmlPath + "文件不存在");
                throw new Exception("模板文件不存在,TemplatePath:" + templateXmlPath);
            }
            try
            {
                moBanStoreConfig = new XmlDocument();
                moBanStoreConfig.Load(templateXmlPath);
                XmlNodeList xmlNodes = moBanStoreConfig.SelectNodes("Templates/Template");
                // An empty store is logged but not an error; the result is an empty list.
                if (xmlNodes.Count == 0)
                {
                    LogHelper.Log(LogTypeEnum.ERROR, "JXMoBanStore", "", "2", "", "模板配置文件中不包含任何模板");

                }
                foreach (XmlNode item in xmlNodes)
                {
                    MoBan moBan = new MoBan()
                    {

                        guid = XmlHelper.GetAttributeValue("guid", item),
                        templateName = XmlHelper.GetAttributeValue("name", item),
                        description = XmlHelper.GetAttributeValue("description", item),
                        templateType = XmlHelper.GetAttributeValue("templateType", item),
                        version = XmlHelper.GetAttributeValue("version", item),
                        zipPath = XmlHelper.GetAttributeValue("path", item)
                    };
                    moBanStoreList.Add(moBan);
                }


            }
            catch (Exception ex)
            {

                LogHelper.Log(LogTypeEnum.ERROR, "QJBL-JieXiMoBanStore", "", "1", "", "", ex);
                throw new Exception(ex.Message);
            }

        }
        #endregion
    }
    /// <summary>
    /// 解析模板配置文件
    /// </summary>
    public class XmlHelper
    {
        /// <summary>
        /// 获取XmlNode指定属性的值
        /// </summary>
        public static string GetAttributeValue(string attrName, XmlNode xmlNode)
        {
            if (xmlNode != null && !string.IsNullOrWhiteSpace(attrName) && xmlNode.Attributes[attrName] != null)
            {
                return xmlNode.Attributes[attrName].Value;
            }
            return null;
        }

        public static void SaveXml(XmlDocument xml, string pathAndName)
        {
            xml.Save(pathAndName);
        }
        /// <summary>
        /// 解析配置文件中的文本域与表域信息
        /// </summary>
        /// <param name="xmlPath">配置Xml文件路径</param>
        public static void loadingXML(string xmlPath, ref XmlDocument projectXmlDocument, List<TELVONIA.Common.FieldInfo> txFields, List<TELVONIA.Common.FieldInfo> xmlFields, List<ChapterInfo> chapterInfo, MoBan moBan)
        {

            projectXmlDocument = new XmlDocument();
            projectXmlDocument.Load(xmlPath);
            // The caller's lists are cleared in place, so the static TXBuilder lists lose their
            // earlier contents even if parsing fails later.
            xmlFields.Clear();
            txFields.Clear();
            chapterInfo.Clear();
            TXBuilder.project.templateGuid = projectXmlDocument.DocumentElement.Attributes["TemplateGuid"].Value;
            TXBuilder.bidGuid = projectXmlDocument.DocumentElement.Attributes["BidGuid"].Value;
            #region 文本域信息提取
            // Fields is searched as a direct child of the root, while Chapters below is found at
            // any depth with //.
            foreach (XmlNode item in projectXmlDocument.DocumentElement.SelectSingleNode("Fields").ChildNodes)
            {
                // domainType must be a ControlType member name, number an integer and readonly a
                // boolean text such as "true"; otherwise the parse throws. A missing comboBoxItem
                // becomes an empty list and a missing inputType becomes "文本域".
                FieldInfo textField = new FieldInfo()
                {
                    id = item.Attributes["id"].Value,
                    isRequired = item.Attributes["required"].Value,
                    domainName = item.Attributes["name"].Value,
                    domainType = (ControlType)Enum.Parse(typeof(ControlType), item.Attributes["domainType"].Value),
                    chartType = item.Attributes["chartType"].Value,
                    number = Convert.ToInt32(item.Attributes["number"].Value),
                    isReadonly = Convert.ToBoolean(item.Attributes["readonly"].Value),
                    defaultValue = item.Attributes["deafultValue"].Value,
                    chartFormat = item.Attributes["chartFormat"] != null ? item.Attributes["chartFormat"].Value : string.Empty,
                    //字段显示名称
                    displayName = item.Attributes["displayName"].Value,
                    //下拉框项集合目前为泛型字符串集合
                    comboBoxItem = item.Attributes["comboBoxItem"] == null ? JsonConvert.DeserializeObject<List<string>>("[]") : JsonConvert.DeserializeObject<List<string>>(item.Attributes["comboBoxItem"].Value),
                    inputType = item.Attributes["inputType"] == null ? "文本域" : item.Attributes["inputType"].Value
                };
                // The same instance goes into both lists.
                xmlFields.Add(textField);
                txFields.Add(textField);
            }
            #endregion
            #region 章节信息提取
            // Authority must hold a JSON array that deserializes to a list of EditAuthority.
            foreach (XmlNode item in projectXmlDocument.DocumentElement.SelectSingleNode("//Chapters").ChildNodes)
            {
                chapterInfo.Add(new ChapterInfo()
                {
                    id = item.Attributes["NodeGuid"].Value,
                    number = Convert.ToInt32(item.Attributes["NodeNumber"].Value),
                    chapterName = item.Attributes["name"].Value,
                    operationAuthority = JsonConvert.DeserializeObject<List<EditAuthority>>(item.Attributes["Authority"].Value)
                });
            }
            #endregion
        }

        /// <summary>
        /// Reads every child of the root into a MoBan with guid, name, templateType, version and
        /// description, so each child must carry all five attributes; zipPath stays unset.
        /// </summary>
        public static List<MoBan> loadingTemplateList(string xmlPath)
        {
            List<MoBan> template = new List<MoBan>();
            XmlDocument xml = new XmlDocument();
            #region 模板信息【章节】
            xml.Load(xmlPath);
            #region 章节信息提取
            foreach (XmlNode item in xml.DocumentElement.ChildNodes)
            {
                MoBan ntemp = new MoBan()
                {
                    guid = item.Attributes["guid"].Value,
                    templateName = item.Attributes["name"].Value,
                    templateType = item.Attributes["templateType"].Value,
                    version = item.Attributes["version"].Value,
                    description = item.Attributes["description"].Value
                };
                template.Add(ntemp);
            }
            #endregion
            #endregion
            return template;
        }
        /// <summary>
        /// Removes the first Template entry whose path attribute equals key, for example
        /// Contract_2.zip, and saves; with no match the file is left untouched.
        /// </summary>
        public static void DeleteTemplate(string xmlPath, string key)
        {

            XmlDocument xml = new XmlDocument();
            #region 模板信息【章节】
            xml.Load(xmlPath);
            XmlNode xmlNode = xml.SelectSingleNode(string.Format("{0}/{1}[@{2}='{3}']", "Templates", "Template", "path", key));
            if (xmlNode != null)
            {
                xml.DocumentElement.RemoveChild(xmlNode);
                xml.Save(xmlPath);
            }
            #endregion
        }

        /// <summary>
        /// Reads a template config into a new MoBan with its chapter and field lists. Unlike
        /// loadingXML, comboBoxItem and inputType are required on each field here.
        /// </summary>
        public static MoBan GetMobanByPath(string path)
        {
            XmlDocument xml = new XmlDocument();
            #region 模板信息【章节】
            xml.Load(path);
            MoBan newMoBan = new MoBan();
            XmlElement root = xml.DocumentElement;
            newMoBan.templateName = root.Attributes["name"].Value;
            newMoBan.guid = root.Attributes["guid"].Value;
            newMoBan.templateType = root.Attributes["templateType"].Value;
            newMoBan.version = root.Attributes["version"].Value;
            newMoBan.description = root.Attributes["description"].Value;
            #region 章节信息提取
            newMoBan.chapterInfoList = new List<ChapterInfo>();
            newMoBan.customDomainList = new List<CustomDomain>();
            foreach (XmlNode item in xml.DocumentElement.SelectSingleNode("Files").ChildNodes)
            {
                ChapterInfo docfile = new ChapterInfo();
                docfile.chapterName = item.Attributes["name"].Value;
                docfile.number = int.Parse(item.Attributes["NodeNumber"].Value);
                docfile.operationAuthority = JsonConvert.DeserializeObject<List<EditAuthority>>(item.Attributes["Authority"].Value);
                docfile.id = item.Attributes["NodeGuid"].Value;
                // index counts chapters from 1 in document order, so the third Files child gets
                // index 3.
                docfile.index = newMoBan.chapterInfoList.Count + 1;
                newMoBan.chapterInfoList.Add(docfile);
            }
            #endregion
            #region 域信息提取
            foreach (XmlNode item in xml.DocumentElement.SelectSingleNode("Fields").ChildNodes)
            {
                CustomDomain field = new CustomDomain();
                field.id = item.Attributes["id"].Value;
                field.isRequired = item.Attributes["required"].Value;
                field.domainName = item.Attributes["name"].Value;
                field.domainType = (ControlType)Enum.Parse(typeof(ControlType), item.Attributes["domainType"].Value);
                field.chartType = item.Attributes["chartType"].Value;
                field.number = Convert.ToInt32(item.Attributes["number"].Value);
                field.isReadonly = Convert.ToBoolean(item.Attributes["readonly"].Value);
                field.defaultValue = item.Attributes["deafultValue"].Value;
                field.chartFormat = item.Attributes["chartFormat"] != null ? item.Attributes["chartFormat"].Value : string.Empty;
                //字段显示名称
                field.displayName = item.Attributes["displayName"].Value;
                //下拉框项集合目前为泛型字符串集合
                field.comboBoxItem = JsonConvert.DeserializeObject<List<string>>(item.Attributes["comboBoxItem"].Value);
                field.inputType = item.Attributes["inputType"].Value;
                newMoBan.customDomainList.Add(field);
            }
            #endregion
            #endregion
            return newMoBan;
        }
        /// <summary>
        /// Inserts or updates a store entry keyed by the path attribute templateName_version.zip;
        /// name Contract and version 2 give Contract_2.zip.
        /// </summary>
        public static void SaveMoBan(MoBan template, string filename)
        {
            try
            {
                XmlDocument xml = new XmlDocument();
                #region 模板信息【章节】
                xml.Load(filename);

                XmlNode xmlNode = xml.SelectSingleNode(string.Format("{0}/{1}[@{2}='{3}']", "Templates", "Template", "path", template.templateName + "_" + template.version + ".zip"));
                if (xmlNode != null)
                {
                    // An existing entry must already carry all six attributes, since each is
                    // assigned through the indexer without a null check.
                    xmlNode.Attributes["name"].Value = template.templateName;
                    xmlNode.Attributes["version"].Value = template.version;
                    xmlNode.Attributes["guid"].Value = template.guid;
                    xmlNode.Attributes["description"].Value = template.description;
                    xmlNode.Attributes["templateType"].Value = template.templateType;
                    xmlNode.Attributes["path"].Value = template.templateName + "_" + template.version + ".zip";
                }
                else
                {
                    // A new entry is appended as the last child of the root element, which
                    // GetMoBanStore then reads as Templates/Template.
                    XmlNode tableNode = xml.CreateElement("Template");
                    xml.DocumentElement.AppendChild(tableNode);

                    XmlAttribute Name = xml.CreateAttribute("name");
                    Name.Value = template.templateName;
                    tableNode.Attributes.Append(Name);

                    XmlAttribute TemplateGuid = xml.CreateAttribute("guid");
                    TemplateGuid.Value = template.guid;
                    tableNode.Attributes.Append(TemplateGuid);

                    XmlAttribute TemplateType = xml.CreateAttribute("templateType");
                    TemplateType.Value = template.templateType;
                    tableNode.Attributes.Append(TemplateType);

                    XmlAttribute version = xml.CreateAttribute("version");
                    version.Value = template.version;
                    tableNode.Attributes.Append(version);

                    XmlAttribute Description = xml.CreateAttribute("description");
                    Description.Value = template.description;
                    tableNode.Attributes.Append(Description);

                    XmlAttribute path = xml.CreateAttribute("path");
                    path.Value = template.templateName + "_" + template.version + ".zip";
                    tableNode.Attributes.Append(path);
                }
                xml.Save(filename);
                #endregion
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 为指定xml文件的指定元素添加属性
        /// </summary>
        /// <param name="path">指定文件路径</param>
        /// <param name="nodeName">指定元素名称</param>
        /// <param name="dy">属性集合</param>
        public static void AddXmlAttribute(string path, string nodeName, Dictionary<string, string> dy)
        {
            try
            {
                XmlDocument xml = new XmlDocument();
                xml.Load(path);
                XmlNode node = xml.SelectSingleNode("//" + nodeName);
                foreach (KeyValuePair<string, string> item in dy)
                {
                    XmlAttribute xa = xml.CreateAttribute(item.Key);
                    xa.Value = item.Value;
                    node.Attributes.Append(xa);
                }
                xml.Save(path);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
    #region 模板包
    public class ZipFileOrDirectoryInfo
    {
        public string path;
        public Boolean isDirectory;
        public string directoryPathInArchive;

    }
    #endregion
}
