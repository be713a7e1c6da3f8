/*
 * Stores a MoBan's metadata in two XML files under applicationPath. The index ToolSets.xml gets a
 * Template entry, found by or given the path "name_version.zip". A per-template "name_version.xml"
 * is rebuilt from scratch with one File element per chapter and one Field element per custom
 * domain. For name "Audit" and version "1.0", the files are Audit_1.0.zip in the index,
 * Audit_1.0.xml on disk, and Audit_1.0.tx on every File element. Any exception is shown in a
 * message box and not passed on.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace TELVONIA.Common
{
    public class TemplateManager
    {
        /// <summary>
        /// Built from the executable's startup folder; SaveMoBan uses its own local path under
        /// applicationPath instead.
        /// </summary>
        public static string toolSetsXmlPath = Application.StartupPath + @"\Template\TemplateConfig\ToolSets.xml";
        /// <summary>
        /// Base folder with no trailing backslash, since the saved paths are formed by appending
        /// "\Template\...".
        /// </summary>
        private string applicationPath;
        public MoBan moBan;
        public TXTextControl.TextControl textControl;
        public List<ChapterInfo> listChapterInfo;
        public TemplateManager(string applicationPath)
        {
            this.applicationPath = applicationPath;
        }

        /// <summary>
        /// 把模板信息（自定义域、章节）更新到模板XML中
        /// </summary>
        /// <param name="template"></param>
        public void SaveMoBan(MoBan template)
        {

            // This local hides the static field of the same name within SaveMoBan.
            string toolSetsXmlPath = applicationPath + @"\Template\TemplateConfig\ToolSets.xml";
            try
            {
                XmlDocument doc = new XmlDocument();
                // A missing or malformed index file throws here and ends in the message box below,
                // with nothing written.
                doc.Load(toolSetsXmlPath);
                string templateZipPath = template.templateName + "_" + template.version + ".zip";
                XmlNode node1 = null;
                // The path is evaluated from the document node, so entries are found only when the
                // root element is named Templates; the first entry with a matching path wins.
                foreach (XmlNode templateNode in doc.SelectNodes(string.Format("{0}/{1}", "Templates", "Template")))
                {
                    if (templateNode.Attributes["path"] != null && templateNode.Attributes["path"].Value == templateZipPath)
                    {
                        node1 = templateNode;
                        break;
                    }
                }
                //存在该模板更新
                if (node1 != null)
                {
                    // Each of these attributes must already exist on the entry, otherwise the
                    // indexer returns null and the assignment throws into the catch block.
                    node1.Attributes["name"].Value = template.templateName;
                    node1.Attributes["version"].Value = template.version;
                    node1.Attributes["guid"].Value = template.guid;
                    node1.Attributes["description"].Value = template.description;
                    node1.Attributes["templateType"].Value = template.templateType;
                    node1.Attributes["path"].Value = template.templateName + "_" + template.version + ".zip";
                }
                else//插入新模板名信息
                {
                    XmlNode node = doc.CreateElement("Template");
                    // A new entry is appended under the root element whatever its name; the path
                    // attribute is added last.
                    doc.DocumentElement.AppendChild(node);
                    XmlAttribute attr = doc.CreateAttribute("name");
                    attr.Value = template.templateName;
                    node.Attributes.Append(attr);
                    XmlAttribute attrGuid = doc.CreateAttribute("guid");
                    attrGuid.Value = template.guid;
                    node.Attributes.Append(attrGuid);
                    XmlAttribute attrType = doc.CreateAttribute("templateType");
                    attrType.Value = template.templateType;
                    node.Attributes.Append(attrType);
                    XmlAttribute attrV = doc.CreateAttribute("version");
                    attrV.Value = template.version;
                    node.Attributes.Append(attrV);
                    XmlAttribute attrD = doc.CreateAttribute("description");
                    attrD.Value = template.description;
                    node.Attributes.Append(attrD);
                    XmlAttribute attrP = doc.CreateAttribute("path");
                    attrP.Value = template.templateName + "_" + template.version + ".zip";
                    node.Attributes.Append(attrP);
                }
                // The index is saved before the per-template file is written, so a later failure
                // leaves the index updated and the template XML unchanged.
                doc.Save(toolSetsXmlPath);

                string path = applicationPath + @"\Template\" + template.templateName + "_" + template.version + ".xml";
                XmlDocument docW = new XmlDocument();
                if (System.IO.File.Exists(path))
                {
                    docW.Load(path);
                    // RemoveAll drops every child, declaration included. The Files lookup below
                    // therefore finds nothing in either branch, and the content is always rebuilt.
                    docW.RemoveAll();
                }
                else
                {
                    XmlDeclaration xmldecl = docW.CreateXmlDeclaration("1.0", "utf-8", "yes");
                    docW.AppendChild(xmldecl);
                }

                //不存在该模板则新建
                if (docW.SelectSingleNode(string.Format("{0}/{1}", "Template", "Files")) == null)
                {
                    XmlNode node = docW.CreateElement("Template");
                    // Root Template element with the same attributes as the index entry except
                    // path.
                    docW.AppendChild(node);
                    XmlAttribute attr = docW.CreateAttribute("name");
                    attr.Value = template.templateName;
                    node.Attributes.Append(attr);
                    XmlAttribute attrGuid = docW.CreateAttribute("guid");
                    attrGuid.Value = template.guid;
                    node.Attributes.Append(attrGuid);
                    XmlAttribute attrType = docW.CreateAttribute("templateType");
                    attrType.Value = template.templateType;
                    node.Attributes.Append(attrType);
                    XmlAttribute attrV = docW.CreateAttribute("version");
                    attrV.Value = template.version;
                    node.Attributes.Append(attrV);
                    XmlAttribute attrD = docW.CreateAttribute("description");
                    attrD.Value = template.description;
                    node.Attributes.Append(attrD);
                    

                    #region 更新章节
                    node1 = docW.CreateElement("Files");
                    node.AppendChild(node1);
                    // A null chapterInfoList throws into the catch block after the index has
                    // already been saved.
                    foreach (ChapterInfo c in template.chapterInfoList)
                    {
                        XmlNode fileNode = docW.CreateElement("File");
                        XmlAttribute attr1 = docW.CreateAttribute("name");
                        attr1.Value = c.chapterName;
                        fileNode.Attributes.Append(attr1);
                        XmlAttribute attr2 = docW.CreateAttribute("NodeNumber");
                        attr2.Value = c.number.ToString();
                        fileNode.Attributes.Append(attr2);
                        XmlAttribute attr3 = docW.CreateAttribute("path");
                        // Every chapter points to the same .tx file and takes the template's own
                        // type as its ChapterType.
                        attr3.Value = template.templateName + "_" + template.version + ".tx";
                        fileNode.Attributes.Append(attr3);
                        XmlAttribute attr4 = docW.CreateAttribute("ChapterType");
                        attr4.Value = template.templateType;
                        fileNode.Attributes.Append(attr4);

                        XmlAttribute attr5 = docW.CreateAttribute("NodeGuid");
                        attr5.Value = c.id;
                        fileNode.Attributes.Append(attr5);
                        XmlAttribute attr6 = docW.CreateAttribute("Authority");
                        // The authority object is stored as JSON text; Json.NET writes a null
                        // value as the text "null".
                        attr6.Value = JsonConvert.SerializeObject(c.operationAuthority);
                        fileNode.Attributes.Append(attr6);

                        node1.AppendChild(fileNode);
                    }
                    #endregion

                    #region 更新域
                    XmlNode node2 = docW.CreateElement("Fields");
                    docW.CreateAttribute("type");
                    node.AppendChild(node2);

                    // One Field element per custom domain, in list order; a null list throws.
                    foreach (CustomDomain c in template.customDomainList)
                    {
                        XmlNode fNode = docW.CreateElement("Field");

                        XmlAttribute attr1 = docW.CreateAttribute("id");
                        attr1.Value = c.id;
                        fNode.Attributes.Append(attr1);

                        XmlAttribute attr2 = docW.CreateAttribute("required");
                        attr2.Value =c.isRequired;
                        fNode.Attributes.Append(attr2);

                        XmlAttribute attr3 = docW.CreateAttribute("name");
                        attr3.Value = c.domainName;
                        fNode.Attributes.Append(attr3);

                        XmlAttribute attr4 = docW.CreateAttribute("domainType");
                        attr4.Value = c.domainType.ToString();
                        fNode.Attributes.Append(attr4);

                        XmlAttribute attr5 = docW.CreateAttribute("chartType");
                        attr5.Value = c.chartType;
                        fNode.Attributes.Append(attr5);

                        XmlAttribute attr6 = docW.CreateAttribute("readonly");
                        // bool.ToString writes "True" or "False".
                        attr6.Value = c.isReadonly.ToString();
                        fNode.Attributes.Append(attr6);

                        XmlAttribute attr7 = docW.CreateAttribute("number");
                        attr7.Value = c.number.ToString();
                        fNode.Attributes.Append(attr7);

                        XmlAttribute attr8 = docW.CreateAttribute("displayName");
                        // Calling ToString on a null displayName, defaultValue or chartFormat
                        // throws, so all three must be set for the save to finish.
                        attr8.Value = c.displayName.ToString();
                        fNode.Attributes.Append(attr8);

                        // Written under the attribute name deafultValue; code reading this file
                        // must use that exact name.
                        XmlAttribute attr9 = docW.CreateAttribute("deafultValue");
                        attr9.Value = c.defaultValue.ToString();
                        fNode.Attributes.Append(attr9);
                        
                        XmlAttribute attr10 = docW.CreateAttribute("chartFormat");
                        attr10.Value = c.chartFormat.ToString();
                        fNode.Attributes.Append(attr10);

                        XmlAttribute attr11 = docW.CreateAttribute("comboBoxItem");
                        // Options are stored as a JSON array string, for example ["A","B"].
                        attr11.Value = JsonConvert.SerializeObject(c.comboBoxItem);
                        fNode.Attributes.Append(attr11);

                        XmlAttribute attr12 = docW.CreateAttribute("inputType");
                        attr12.Value = c.inputType;
                        fNode.Attributes.Append(attr12);

                        node2.AppendChild(fNode);
                    }
                    #endregion
                }

                docW.Save(path);
            }
            catch(Exception e)
            {
                // The caller gets no signal that the save failed; only the message text is shown.
                MessageBox.Show(e.Message);
                return;
            }
        }
    }
}
