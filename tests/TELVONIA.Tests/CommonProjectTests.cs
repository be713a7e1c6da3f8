/*
 * Covers project and template handling: reading template XML into MoBan objects, the ToolSets.xml
 * template store, building, saving and reopening .htproj packages through TXBuilder, the property
 * grid adapter, log4net output and the scratch text control's undo list. SampleTemplate copies one
 * template's .tx and .xml into a new folder so each fact can change them freely. TXBuilder keeps
 * its project, fields, chapters and bid id in static members, so facts reset them before use, and
 * later assertions read back what earlier calls set. Facts that touch the Template store in the
 * output folder restore the original file in finally.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using PropertyGrid = System.Windows.Forms.PropertyGrid;
using System.Xml;
using log4net;
using log4net.Config;
using log4net.Core;
using log4net.Repository.Hierarchy;
using Newtonsoft.Json;
using TELVONIA.Common;
using TELVONIA.Common.DTO;
using TELVONIA.Common.Log.Extensions;
using TXTextControl;
using Xunit;

namespace TELVONIA.Tests
{
    /// <summary>
    /// The stand-in server's sample template (its .tx and .xml) copied to a temp folder.
    /// </summary>
    public static class SampleTemplate
    {
        /// <summary>
        /// Names the template's data folder, and is also the guid the template XML is expected to
        /// carry.
        /// </summary>
        public const string Guid = "1d46811e-ec64-49d3-b6ff-b92a9723949b";
        /// <summary>
        /// Base name of the template's .tx and .xml files, made of the template name, an underscore
        /// and the version.
        /// </summary>
        public const string Name = "建设工程施工合同_1.0";

        /// <summary>
        /// Copies each file at the top level of the template folder into a new folder and returns
        /// that folder.
        /// </summary>
        public static string Copy()
        {
            string dir = Paths.NewFolder();
            foreach (string file in Directory.GetFiles(Path.Combine(Paths.Root, "stubs", "ContractServer", "Data", "templates", Guid)))
            {
                File.Copy(file, Path.Combine(dir, Path.GetFileName(file)));
            }
            return dir;
        }
    }

    public class XmlHelperTests
    {
        /// <summary>
        /// Builds a minimal store entry whose guid is name plus version, so two versions of one
        /// name get distinct guids.
        /// </summary>
        private static MoBan Store(string name, string version, string description)
        {
            return new MoBan { templateName = name, version = version, guid = name + version, description = description, templateType = "施工合同" };
        }

        [Fact]
        public void GetMobanByPathReadsChaptersAndFields()
        {
            // The template XML yields header values, four chapters in order and twelve custom
            // fields.
            MoBan moban = XmlHelper.GetMobanByPath(Path.Combine(SampleTemplate.Copy(), SampleTemplate.Name + ".xml"));
            Assert.Equal(new[] { "建设工程施工合同", SampleTemplate.Guid, "施工合同", "1.0" }, new[] { moban.templateName, moban.guid, moban.templateType, moban.version });
            Assert.Equal(new[] { "合同协议书", "通用合同条款", "专用合同条款", "附件" }, moban.chapterInfoList.Select(c => c.chapterName));
            ChapterInfo special = moban.chapterInfoList[2];
            // The third chapter in the list carries index 3, so chapter indexes count from 1.
            Assert.Equal(3, special.index);
            Assert.Equal(new[] { EditAuthority.edit, EditAuthority.delete, EditAuthority.insertAbove, EditAuthority.insertBelow }, special.operationAuthority.ToArray());
            Assert.Equal(12, moban.customDomainList.Count);
            // Entry 2 is field 20003, read-only with a default value; entry 10 is a drop-down
            // whose items come from the XML.
            CustomDomain htbh = moban.customDomainList[2], zlbz = moban.customDomainList[10];
            Assert.Equal(new object[] { "htbh", "合同编号", 20003, true, "HT-0000" }, new object[] { htbh.domainName, htbh.displayName, htbh.number, htbh.isReadonly, htbh.defaultValue });
            Assert.Equal(new[] { "合格", "优良" }, zlbz.comboBoxItem);
            Assert.Equal("下拉框", zlbz.inputType);
        }

        [Fact]
        public void TemplateStoreAddsUpdatesListsAndDeletes()
        {
            string store = Path.Combine(Paths.NewFolder(), "ToolSets.xml");
            File.WriteAllText(store, "<?xml version=\"1.0\" encoding=\"utf-8\"?><Templates />");
            // Saving the same name and version twice replaces the entry, so the later description
            // wins; a new version adds a second entry.
            XmlHelper.SaveMoBan(Store("合同", "1.0", "旧"), store);
            XmlHelper.SaveMoBan(Store("合同", "1.0", "新"), store);
            XmlHelper.SaveMoBan(Store("合同", "2.0", "二"), store);
            List<MoBan> list = XmlHelper.loadingTemplateList(store);
            Assert.Equal(new[] { "合同|1.0|新|合同1.0|施工合同", "合同|2.0|二|合同2.0|施工合同" },
                list.Select(m => string.Join("|", m.templateName, m.version, m.description, m.guid, m.templateType)));
            // Each entry stores its archive name, name_version.zip, in a path attribute, which
            // DeleteTemplate matches.
            Assert.Equal("合同_1.0.zip", XmlHelper.GetAttributeValue("path", LoadXml(store).SelectSingleNode("Templates/Template")));
            // Deleting an unknown path does not throw; deleting by path removes only that version.
            XmlHelper.DeleteTemplate(store, "none.zip");
            XmlHelper.DeleteTemplate(store, "合同_1.0.zip");
            Assert.Equal(new[] { "2.0" }, XmlHelper.loadingTemplateList(store).Select(m => m.version));
        }

        [Fact]
        public void AddXmlAttributeAddsToTheNamedElement()
        {
            string xml = Path.Combine(SampleTemplate.Copy(), SampleTemplate.Name + ".xml");
            // Attributes are added to the named element, here the document element, and existing
            // ones such as guid stay as they were.
            XmlHelper.AddXmlAttribute(xml, "Template", new Dictionary<string, string> { { "bidGuid", "b-1" }, { "note", "合同" } });
            XmlNode root = LoadXml(xml).DocumentElement;
            Assert.Equal("b-1", XmlHelper.GetAttributeValue("bidGuid", root));
            Assert.Equal("合同", XmlHelper.GetAttributeValue("note", root));
            Assert.Equal(SampleTemplate.Guid, XmlHelper.GetAttributeValue("guid", root));
            // GetAttributeValue returns null for an attribute that is not present.
            Assert.Null(XmlHelper.GetAttributeValue("none", root));
        }

        [Fact]
        public void TemplateManagerSavesWhatGetMobanByPathReadsBack()
        {
            MoBan sample = XmlHelper.GetMobanByPath(Path.Combine(SampleTemplate.Copy(), SampleTemplate.Name + ".xml"));
            string app = Paths.NewFolder();
            string store = Path.Combine(app, "Template", "TemplateConfig", "ToolSets.xml");
            Directory.CreateDirectory(Path.GetDirectoryName(store));
            File.WriteAllText(store, "<Templates />");
            // The manager takes the application folder and writes the template files under its
            // Template folder and the store under Template/TemplateConfig.
            TemplateManager manager = new TemplateManager(app);
            // Saving twice checks that a second save rewrites the same files and keeps a single
            // store entry rather than adding a duplicate.
            for (int i = 0; i < 2; i++)
            {
                manager.SaveMoBan(sample);
                MoBan saved = XmlHelper.GetMobanByPath(Path.Combine(app, "Template", SampleTemplate.Name + ".xml"));
                // Comparing JSON serializations checks every public member of the template at
                // once.
                Assert.Equal(JsonConvert.SerializeObject(sample), JsonConvert.SerializeObject(saved));
                Assert.Equal(SampleTemplate.Guid, XmlHelper.loadingTemplateList(store).Single().guid);
            }
        }

        /// <summary>
        /// Loads an XML file so facts can inspect it directly; internal, so other test classes can
        /// call it too.
        /// </summary>
        internal static XmlDocument LoadXml(string path)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            return doc;
        }
    }

    public class TXBuilderTests
    {
        /// <summary>
        /// Bid id set when the project is created; OpenProject must restore it from the package.
        /// </summary>
        private const string Item = "7c6a59a8-2e56-402e-8d3f-8987676f398c";

        /// <summary>
        /// A project made from the sample template as 合同策划包导入 makes it, saved into its .htproj.
        /// </summary>
        private static string NewProject()
        {
            string sample = SampleTemplate.Copy();
            MoBan moban = XmlHelper.GetMobanByPath(Path.Combine(sample, SampleTemplate.Name + ".xml"));
            // TXBuilder state is static, so a new ProjectInfo and bid id are set before the
            // project is created.
            TXBuilder.project = new ProjectInfo();
            TXBuilder.bidGuid = Item;
            ContractDTO contract = new ContractDTO { Name = moban.templateName, ContractTemplateAguid = moban.guid, ContractTemplateName = moban.templateName, Version = moban.version };
            TXBuilder.CreateProject(Paths.NewFolder(), contract, moban, sample);
            // SaveToZip packs the working folder into realPath, the .htproj file that the facts
            // reopen.
            Assert.True(TXBuilder.SaveToZip(TXBuilder.project.path, TXBuilder.project.realPath));
            return TXBuilder.project.realPath;
        }

        [Fact]
        public void SavedProjectOpensWithItsFieldsAndChapters()
        {
            string htproj = NewProject();
            // Saving into a folder that does not exist returns false rather than throwing.
            Assert.False(TXBuilder.SaveToZip(TXBuilder.project.path, Path.Combine(Paths.NewFolder(), "none", "a.htproj")));
            // State is cleared first, so everything asserted next must come from the package.
            TXBuilder.project = new ProjectInfo();
            TXBuilder.bidGuid = null;
            TXBuilder.chapterInfo.Clear();
            TXBuilder.OpenProject(htproj);
            Assert.Equal("建设工程施工合同_1.0", TXBuilder.project.fileAsName);
            Assert.Equal(SampleTemplate.Guid, TXBuilder.project.templateGuid);
            Assert.Equal(Item, TXBuilder.bidGuid);
            Assert.True(File.Exists(TXBuilder.project.path + "\\" + TXBuilder.project.fileAsName + ".tx"));
            // After opening, the field lists read from config.xml and from the .tx document match.
            Assert.Equal(TXBuilder.xmlFields, TXBuilder.txFields);
            FieldInfo zlbz = TXBuilder.xmlFields[10];
            Assert.Equal(new object[] { 12, "质量标准", "下拉框", 20011 }, new object[] { TXBuilder.xmlFields.Count, zlbz.displayName, zlbz.inputType, zlbz.number });
            Assert.Equal(new[] { "合同协议书", "通用合同条款", "专用合同条款", "附件" }, TXBuilder.chapterInfo.Select(c => c.chapterName));
            // The fourth chapter has edit and insert rights but no delete right.
            Assert.Equal(new[] { EditAuthority.edit, EditAuthority.insertAbove, EditAuthority.insertBelow }, TXBuilder.chapterInfo[3].operationAuthority.ToArray());

            // loadingXML replaces the contents of the list it is given, so the placeholder field
            // is gone and the ids match the opened project; it also fills loaded through the ref
            // argument.
            List<FieldInfo> stale = new List<FieldInfo> { new FieldInfo() };
            XmlDocument loaded = null;
            XmlHelper.loadingXML(TXBuilder.project.path + "\\config.xml", ref loaded, stale, new List<FieldInfo>(), new List<ChapterInfo>(), null);
            Assert.Equal(TXBuilder.xmlFields.Select(f => f.id), stale.Select(f => f.id));

            // SaveProjectXml writes the in-memory project document back to config.xml, shown by
            // reloading the file.
            TXBuilder.projectXmlDocument.DocumentElement.SetAttribute("name", "改名");
            Assert.True(TXBuilder.SaveProjectXml());
            loaded.Load(TXBuilder.project.path + "\\config.xml");
            Assert.Equal("改名", loaded.DocumentElement.GetAttribute("name"));
        }

        [Fact]
        public void OpenProjectRefusesOtherPackages()
        {
            string source = Paths.NewFolder();
            File.WriteAllText(Path.Combine(source, "config.xml"), "<Project />");
            string noTx = Path.Combine(Paths.NewFolder(), "a.htproj"), otherKey = Path.Combine(Paths.NewFolder(), "b.htproj");
            // Neither package holds a .tx file; one uses the package key and the other a different
            // password.
            CompressHelper.Compress(source, noTx, true, TXBuilder.packageKey);
            CompressHelper.Compress(source, otherKey, true, "other");
            TXBuilder.project = new ProjectInfo();
            // The wrong password fails at extraction, before the missing .tx file is ever checked.
            Assert.Equal("解压失败", Assert.Throws<Exception>(() => TXBuilder.OpenProject(otherKey)).Message);
            Assert.Equal("未找到解压缩的TX文档文件，请检查", Assert.Throws<Exception>(() => TXBuilder.OpenProject(noTx)).Message);
        }

        [Fact]
        public void OpenTemplateZipReadsThePackageNamedAfterTheProject()
        {
            NewProject();
            string pack = Paths.NewFolder(), dir = Paths.NewFolder();
            // The package holds the project's config.xml and .tx renamed after fileAsName, because
            // OpenTemplateZip looks for fileAsName.zip in the folder it is given.
            File.Copy(TXBuilder.project.path + "config.xml", Path.Combine(pack, "合同.xml"));
            File.Copy(TXBuilder.project.path + TXBuilder.project.fileAsName + ".tx", Path.Combine(pack, "合同.tx"));
            CompressHelper.Compress(pack, Path.Combine(dir, "合同.zip"), true, TXBuilder.packageKey);
            TXBuilder.project = new ProjectInfo { fileAsName = "合同" };
            TXBuilder.xmlFields.Clear();
            // It unpacks into a target subfolder and loads the twelve fields and the template
            // guid.
            TXBuilder.OpenTemplateZip(dir);
            Assert.True(File.Exists(Path.Combine(dir, "target", "合同.tx")));
            Assert.Equal(12, TXBuilder.xmlFields.Count);
            Assert.Equal(SampleTemplate.Guid, TXBuilder.project.templateGuid);
            // With no zip matching the name it fails with the same message as a wrong password.
            TXBuilder.project.fileAsName = "none";
            Assert.Equal("解压失败", Assert.Throws<Exception>(() => TXBuilder.OpenTemplateZip(dir)).Message);
        }

        [Fact]
        public void StoreListsTemplatesAndFindsTheirZip()
        {
            // Works on the real store in the output folder; the store text is restored and the
            // test zip deleted in finally.
            string store = Path.Combine(Paths.Output, "Template", "ToolSets.xml");
            string zip = Path.Combine(Paths.Output, "Template", "测试模板_2.0.zip");
            string before = File.ReadAllText(store);
            string guid = Guid.NewGuid().ToString();
            try
            {
                XmlHelper.SaveMoBan(new MoBan { templateName = "测试模板", version = "2.0", guid = guid, description = "说明", templateType = "施工合同" }, store);
                File.WriteAllText(zip, "zip");
                // GetMoBanStore reloads moBanStoreList from that store.
                TXBuilder.GetMoBanStore();
                MoBan moban = TXBuilder.moBanStoreList.Single(m => m.guid == guid);
                Assert.Equal(new[] { "测试模板", "2.0", "说明", "测试模板_2.0.zip" }, new[] { moban.templateName, moban.version, moban.description, moban.zipPath });
                // The zip path resolves under the application base folder's Template directory
                // only while the file exists; unknown guids and deleted files both give an empty
                // string.
                Assert.Equal(AppDomain.CurrentDomain.BaseDirectory + "Template\\测试模板_2.0.zip", TXBuilder.GetMoBanZipPath(guid));
                Assert.Equal("", TXBuilder.GetMoBanZipPath(Guid.NewGuid().ToString()));
                File.Delete(zip);
                Assert.Equal("", TXBuilder.GetMoBanZipPath(guid));
                File.Delete(store);
                // Without the store file GetMoBanStore throws.
                Assert.Contains("模板文件不存在", Assert.Throws<Exception>(() => TXBuilder.GetMoBanStore()).Message);
            }
            finally
            {
                File.WriteAllText(store, before);
                File.Delete(zip);
            }
        }

        [Fact]
        public void ProjectPathsAndFieldNames()
        {
            // Rooted paths ending in .htproj or .HZPROJ come back unchanged; other extensions and
            // relative paths give an empty string.
            Assert.Equal("/home/u/合同.htproj", TXBuilder.GetOpenLongFilePath("/home/u/合同.htproj"));
            Assert.Equal("C:\\work\\a.HZPROJ", TXBuilder.GetOpenLongFilePath("C:\\work\\a.HZPROJ"));
            Assert.Equal("", TXBuilder.GetOpenLongFilePath("/home/u/a.txt"));
            Assert.Equal("", TXBuilder.GetOpenLongFilePath("a.htproj"));
            // The real name is everything before the last bar: fbr|发包人|Employer gives fbr, a|b|c|d
            // gives a|b, and blank input gives an empty string.
            Assert.Equal("fbr", TXBuilder.GetApplicationRealName("fbr|发包人|Employer"));
            Assert.Equal("a|b", TXBuilder.GetApplicationRealName("a|b|c|d"));
            Assert.Equal("", TXBuilder.GetApplicationRealName(" "));
            // Fields are matched on domainName against the real name of the key; no match, or a
            // null list, gives null.
            List<FieldInfo> fields = new List<FieldInfo> { new FieldInfo { domainName = "fbr" }, new FieldInfo { domainName = "cbr" } };
            Assert.Same(fields[1], TXBuilder.GetTempFieldInfoByName(fields, "cbr|承包人|Contractor"));
            Assert.Null(TXBuilder.GetTempFieldInfoByName(fields, "none"));
            Assert.Null(TXBuilder.GetTempFieldInfoByName(null, "fbr"));
        }
    }

    public class PropertyManagerTests
    {
        [Fact]
        public void PropertyGridShowsAndEditsTheVisibleProperties()
        {
            PropertyManager manager = new PropertyManager();
            Property name = new Property("Name", "合同") { DisplayName = "名称", Category = "基本", Description = "合同名称" };
            manager.Add(name);
            // Adding a second Name leaves the count at 3, so names are unique, and the first Name
            // is kept, as the edit below reaches it.
            manager.Add(new Property("Code", "HT-1", true, true));
            manager.Add(new Property("Hidden", 5, false, false));
            manager.Add(new Property("Name", "again"));
            Assert.Equal(3, manager.Count);
            using (PropertyGrid grid = new PropertyGrid { SelectedObject = manager })
            {
                // Filtering with the grid's BrowsableAttributes reproduces the list the grid
                // displays; Hidden is left out here but is listed when no filter is used.
                PropertyDescriptorCollection shown = TypeDescriptor.GetProperties(grid.SelectedObject, grid.BrowsableAttributes.Cast<Attribute>().ToArray());
                Assert.Equal(new[] { "Name", "Code" }, shown.Cast<PropertyDescriptor>().Select(p => p.Name));
                PropertyDescriptor described = shown["Name"];
                Assert.Equal(new object[] { "名称", "基本", "合同名称", "合同", false, typeof(string) },
                    new object[] { described.DisplayName, described.Category, described.Description, described.GetValue(manager), described.IsReadOnly, described.PropertyType });
                // Without a DisplayName the property name itself is shown.
                Assert.Equal("Code", shown["Code"].DisplayName);
                Assert.True(shown["Code"].IsReadOnly);
                // Setting through the descriptor writes into the Property object added earlier.
                described.SetValue(manager, "新合同");
                Assert.Equal("新合同", name.Value);
            }
            manager.Remove(name);
            // After Remove only Code and Hidden remain, in the order they were added.
            Assert.Equal(new[] { "Code", "Hidden" }, TypeDescriptor.GetProperties(manager, new Attribute[0]).Cast<PropertyDescriptor>().Select(p => p.Name));
        }
    }

    public class LogHelperTests
    {
        public class Message
        {
            public string Name { get; set; }
        }

        private static string ReadLogs(string folder)
        {
            // Joins the text of every file in the output folder's Log subfolder, opened with
            // ReadWrite sharing so files log4net still holds open can be read.
            return string.Concat(Directory.GetFiles(Path.Combine(Paths.Output, "Log", folder)).Select(file =>
            {
                using (StreamReader reader = new StreamReader(new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                {
                    return reader.ReadToEnd();
                }
            }));
        }

        [Fact]
        public void InfoAndErrorEntriesGoToTheirLogFiles()
        {
            // Loads log4net settings from the application configuration.
            XmlConfigurator.Configure();
            string id = Guid.NewGuid().ToString("N");
            // The INFO entry goes to the Info log; the ERROR entry goes to the Error log along
            // with its exception.
            LogHelper.Log(LogTypeEnum.INFO, "打开", "", "", "ContractSoft", "info-" + id);
            LogHelper.Log(LogTypeEnum.ERROR, "打开", "", "1", "", "", new InvalidOperationException("error-" + id));
            Logger infoLogger = (Logger)LogHelper.logInfo.Logger;
            // With the info logger raised to Warn the FATAL entry still reaches the Error log; the
            // level is set back right after so later logging is unaffected.
            infoLogger.Level = Level.Warn;
            LogHelper.Log(LogTypeEnum.FATAL, "打开", "", "1", "", "", new InvalidOperationException("warn-" + id));
            infoLogger.Level = Level.Info;
            string info = ReadLogs("Info"), error = ReadLogs("Error");
            // The info line puts level, action and source before the message.
            Assert.Contains("INFO  打开   ContractSoft - info-" + id, info.Split('\n').Single(l => l.Contains("info-" + id)));
            Assert.Contains("System.InvalidOperationException: error-" + id, error);
            Assert.Contains("System.InvalidOperationException: warn-" + id, error);
            Assert.DoesNotContain("error-" + id, info);
            Assert.DoesNotContain("info-" + id, error);
        }

        [Fact]
        public void PropertyConverterWritesTheMessageObjectsProperty()
        {
            // %property looks up a property of the message object; a missing one renders as empty.
            CustomPatternLayout layout = new CustomPatternLayout { ConversionPattern = "%property{Name}|%property{Missing}|%level" };
            layout.ActivateOptions();
            LoggingEvent logged = new LoggingEvent(typeof(LogHelperTests), LogManager.GetRepository(), "test", Level.Info, new Message { Name = "合同" }, null);
            StringWriter writer = new StringWriter();
            layout.Format(writer, logged);
            Assert.Equal("合同||INFO", writer.ToString());
        }
    }

    public class TempTextControlTests
    {
        [Fact]
        public void RecordsEditsAndUndoesThemLastFirst()
        {
            string sample = Path.Combine(SampleTemplate.Copy(), SampleTemplate.Name + ".tx");
            using (TextControl source = new TextControl())
            using (TextControl temp = new TextControl())
            using (TextControl back = new TextControl())
            {
                source.CreateControl();
                temp.CreateControl();
                back.CreateControl();
                source.Load(sample, StreamType.InternalUnicodeFormat);
                temp.Load(sample, StreamType.InternalUnicodeFormat);
                // Init empties the scratch control and clears the record list.
                TempTextControl.Init(temp);
                Assert.Equal("", temp.Text);
                Assert.Empty(temp.ApplicationFields.Cast<ApplicationField>());
                Assert.Empty(TempTextControl.list);

                ApplicationField field = source.ApplicationFields.GetItem(20001);
                // The selection starts one before the field's Start, and the Delete call uses that
                // same index.
                source.Select(field.Start - 1, field.Length);
                source.Copy();
                // Delete pastes the copied content into the scratch control, keeping the field and
                // its ID 20001.
                TempTextControl.Delete(temp, field.Start - 1, ContentTypeEnum.ApplicationField);
                Assert.Equal(field.Text, temp.Text);
                Assert.Equal(20001, temp.ApplicationFields.Cast<ApplicationField>().Single().ID);
                source.Copy();
                TempTextControl.Delete(temp, field.Start - 1, ContentTypeEnum.ApplicationField);
                Assert.Equal(field.Text + field.Text, temp.Text);
                // Undo removes the last record and its text from the scratch control.
                TempTextControl.Undo(temp);
                Assert.Equal(field.Text, temp.Text);
                // Add only records an addition; undoing it returns that record and leaves the text
                // as it was.
                TempTextControl.Add(40, 6, ContentTypeEnum.Table, "表格");

                EditRecord added = TempTextControl.Undo(temp);
                Assert.Equal(new object[] { EditTypeEnum.Add, ContentTypeEnum.Table, 40, 6, "表格" }, new object[] { added.EditType, added.ContentType, added.StartIndex, added.Length, added.Info });
                Assert.Equal(field.Text, temp.Text);
                // The remaining delete record holds start field.Start - 1 and scratch offset 0;
                // undoing it empties the scratch control and puts the content back on the
                // clipboard, which back then pastes.
                EditRecord deleted = TempTextControl.Undo(temp);
                Assert.Equal(new object[] { EditTypeEnum.Delete, ContentTypeEnum.ApplicationField, field.Start - 1, 0 }, new object[] { deleted.EditType, deleted.ContentType, deleted.StartIndex, deleted.TempStartIndex });
                Assert.Equal("", temp.Text);
                back.Paste(ClipboardFormat.InternalFormat);
                Assert.Equal(field.Text, back.Text);
                // With no records left Undo returns null.
                Assert.Null(TempTextControl.Undo(temp));
            }
        }
    }
}
