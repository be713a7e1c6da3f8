using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Docking2010.Views.Tabbed;
using TELVONIA.Common;
using TELVONIA.ContractSoft;
using TXTextControl;
using Xunit;

namespace TELVONIA.Tests
{
    /// <summary>
    /// A shown MainFrame with a contract project in it, as the user gets one.
    /// </summary>
    internal static class Project
    {
        public const string Item = "7c6a59a8-2e56-402e-8d3f-8987676f398c";
        public const string EmptyItem = "76a3a767-968a-495f-b891-e1c39ad8d9dd";
        public const string Template = "1d46811e-ec64-49d3-b6ff-b92a9723949b";

        public static MainFrame Shown()
        {
            TXBuilder.project = null;
            MainFrame frame = new MainFrame();
            frame.Show();
            Dialogs.Pump();
            return frame;
        }

        /// <summary>
        /// 合同策划包导入: the item's planning package and the work folder typed into SelectPath.
        /// </summary>
        public static MainFrame Import(ServerFixture server, string work = null, string item = Item)
        {
            MainFrame frame = Shown();
            string package = server.PlanningPackage(item);
            Assert.Empty(Dialogs.Run(() => Private.Call(frame, "barbtn_Upload_ItemClick", null, null), f =>
            {
                if (!(f is SelectPath))
                {
                    return DialogResult.OK;
                }
                Private.Get<TextBox>(f, "txt_File").Text = package;
                Private.Get<TextBox>(f, "txt_WorkPath").Text = work ?? Paths.NewFolder();
                Button(f, "确定").PerformClick();
                return DialogResult.None;
            }));
            Dialogs.Pump();
            return frame;
        }

        /// <summary>
        /// 打开: what barbtn_Open_ItemClick does with the file its dialog gives.
        /// </summary>
        public static void Open(MainFrame frame, string path)
        {
            Private.Call(frame, "ClearProjectObject");
            TXBuilder.project = new ProjectInfo { realPath = path, doubleClickPath = path };
            TXBuilder.openType = string.Empty;
            Private.Call(frame, "Open", path);
            TXBuilder.project.isSaved = true;
            Private.Set(frame, "currentProgramState", ProgramState.Design);
            Private.Call(frame, "ChangeButtonState");
            Dialogs.Pump();
        }

        public static ApplicationField Field(int id)
        {
            return TXBuilder.textControl.ApplicationFields.GetItem(id);
        }

        public static string Unzip(string zip, string password)
        {
            string dir = Paths.NewFolder();
            Assert.Equal(CompressResultEnum.Success, CompressHelper.UnCompress(zip, dir, password));
            return dir;
        }

        /// <summary>
        /// The document saved in an .htproj.
        /// </summary>
        public static string SavedText(string htproj)
        {
            return File.ReadAllText(Directory.GetFiles(Unzip(htproj, TXBuilder.packagKey), "*.tx").Single());
        }

        public static Button Button(Form form, string text)
        {
            return form.Controls.OfType<Button>().Single(b => b.Text == text);
        }

        public static string[] Nodes(MainFrame frame, string tree)
        {
            return Private.Get<TreeView>(frame, tree).Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
        }

        public static bool Enabled(MainFrame frame, params string[] items)
        {
            return items.All(i => Private.Get<BarItem>(frame, i).Enabled);
        }

        public static readonly string[] ProjectItems = { "barbtn_Save", "bartn_CloseProj", "bartn_QuickEdit", "barbtn_Print", "barbtn_ProjectFolder", "barbtn_HistoryData", "bartn_Find" };
        public static readonly string[] Chapters = { "合同协议书", "通用合同条款", "专用合同条款", "附件" };
    }

    [Collection("Server")]
    public class ProjectTests
    {
        private readonly ServerFixture server;

        public ProjectTests(ServerFixture server)
        {
            this.server = server;
        }

        [Fact]
        public void ImportMakesHtprojInWorkFolderAndOpensItWithPackageValues()
        {
            string work = Paths.NewFolder();
            using (MainFrame frame = Project.Import(server, work))
            {
                string htproj = Directory.GetFiles(work, "*.htproj").Single();
                XmlDocument config = new XmlDocument();
                config.Load(Path.Combine(Project.Unzip(htproj, TXBuilder.packagKey), "config.xml"));
                Assert.Equal(Project.Item, config.DocumentElement.GetAttribute("BidGuid"));
                Assert.Equal(Project.Template, config.DocumentElement.GetAttribute("TemplateGuid"));

                Assert.Equal("Input", TXBuilder.openType);
                Assert.Equal("滨江市城市建设投资有限公司", Project.Field(20001).Text);
                Assert.Equal("2024年02月20日 10:30:00", Project.Field(20009).Text);
                Assert.Equal("优良", Project.Field(20011).Text);
                Assert.Equal(Project.Chapters, Project.Nodes(frame, "treeView1"));
                Assert.Equal(12, Project.Nodes(frame, "tv_tools").Length);
                Assert.Equal("发包人", Project.Nodes(frame, "tv_tools")[0]);
                Assert.True(Project.Enabled(frame, Project.ProjectItems));
            }
        }

        [Fact]
        public void ImportOfIncompletePackageOrOpenOfOtherFileEndsInTheCodesMessage()
        {
            string good = Project.Unzip(server.PlanningPackage(Project.Item), TXBuilder.importPackageKey);
            using (MainFrame frame = Project.Shown())
            {
                foreach (string missing in new[] { ".tx", ".json", ".xml" })
                {
                    string dir = Paths.NewFolder();
                    foreach (string file in Directory.GetFiles(good).Where(f => !f.EndsWith(missing)))
                    {
                        File.Copy(file, Path.Combine(dir, Path.GetFileName(file)));
                    }
                    string zip = Path.Combine(Paths.NewFolder(), "package.zip");
                    CompressHelper.Compress(dir, zip, true, TXBuilder.importPackageKey, "", false);
                    TXBuilder.project = null;
                    List<string> shown = Dialogs.Run(() => Private.Call(frame, "Form_OpenObjectEvent", zip, Paths.NewFolder()));
                    Assert.Contains("请选择正确的文件，请检查", Assert.Single(shown));
                }
                Assert.Empty(Project.Nodes(frame, "treeView1"));
                Assert.False(Project.Enabled(frame, "barbtn_Save"));

                string other = Path.Combine(Paths.NewFolder(), "contract.txt");
                File.WriteAllText(other, "合同");
                Exception ex = Assert.ThrowsAny<Exception>(() => Project.Open(frame, other));
                Assert.StartsWith("打开项目文件出错，项目文件不存在", ex.Message);
            }
        }

        [Fact]
        public void SavedEditShowsWhenTheHtprojIsOpenedAgainWithChaptersAndFields()
        {
            string work = Paths.NewFolder();
            using (MainFrame frame = Project.Import(server, work))
            {
                Project.Field(20002).Text = "改过的承包人";
                Assert.Equal(new[] { "保存成功！" }, Dialogs.Run(() => Private.Call(frame, "barbtn_Save_ItemClick", null, null)));
                Assert.Empty(Dialogs.Run(() => Private.Call(frame, "bartn_CloseProj_ItemClick", null, null)));

                Project.Open(frame, Directory.GetFiles(work, "*.htproj").Single());
                Assert.Equal("改过的承包人", Project.Field(20002).Text);
                Assert.Equal("BJL-SG-2024-001", Project.Field(20003).Text);
                Assert.Equal(Project.Chapters, Project.Nodes(frame, "treeView1"));
                Assert.Equal(12, TXBuilder.xmlFields.Count);
                Assert.Equal(12, Project.Nodes(frame, "tv_tools").Length);
                Assert.Equal("建设工程施工合同_1.0", Private.Get<TabbedView>(frame, "tabbedView1").Documents[0].Caption);
                Assert.True(Project.Enabled(frame, Project.ProjectItems));
            }
        }

        [Fact]
        public void CloseAsksToSaveUnsavedWorkThenClearsAndDisablesProjectItems()
        {
            string work = Paths.NewFolder();
            using (MainFrame frame = Project.Import(server, work))
            {
                Project.Field(20004).Text = "500";
                TXBuilder.project.isSaved = false;
                List<string> shown = Dialogs.Run(() => Private.Call(frame, "bartn_CloseProj_ItemClick", null, null),
                    f => f.Text == "警告" ? DialogResult.Yes : DialogResult.OK);
                Assert.Equal(new[] { "文档未保存是否现在保存？", "保存成功！" }, shown);
                Assert.Contains(">500</field>", Project.SavedText(Directory.GetFiles(work, "*.htproj").Single()));

                Assert.Null(TXBuilder.project);
                Assert.Empty(TXBuilder.xmlFields);
                Assert.Empty(Project.Nodes(frame, "treeView1"));
                Assert.Empty(Project.Nodes(frame, "tv_tools"));
                Assert.Empty(Private.Get<TabbedView>(frame, "tabbedView1").Documents);
                Assert.DoesNotContain(Project.ProjectItems, i => Project.Enabled(frame, i));
            }
        }

        [Fact]
        public void ChapterTreeScrollsToHeadingAndOffersMenuItemsPerAuthority()
        {
            using (MainFrame frame = Project.Import(server))
            {
                Private.Get<DockPanel>(frame, "dp_ml").Visibility = DockVisibility.Visible;
                Dialogs.Pump();
                TreeView tree = Private.Get<TreeView>(frame, "treeView1");
                ContextMenuStrip menu = Private.Get<ContextMenuStrip>(frame, "contextMenuStrip1");
                Dictionary<string, string> offered = new Dictionary<string, string>();
                foreach (TreeNode node in tree.Nodes)
                {
                    Rectangle b = node.Bounds;
                    Private.Call(frame, "treeView1_MouseDown", tree, new MouseEventArgs(MouseButtons.Right, 1, b.X + 2, b.Y + 2, 0));
                    Assert.Same(menu, node.ContextMenuStrip);
                    offered[node.Text] = string.Join(",", menu.Items.Cast<ToolStripItem>().Where(i => i.Available).Select(i => i.Text));
                }
                Assert.Equal("", offered["合同协议书"]);
                Assert.Equal("", offered["通用合同条款"]);
                Assert.Equal("在上方插入章节,在下方插入章节,删除章节", offered["专用合同条款"]);
                Assert.Equal("在上方插入章节,在下方插入章节", offered["附件"]);

                Private.Call(frame, "tsmi_DeleteChapter_Click", null, EventArgs.Empty);
                Assert.StartsWith("通用合同条款", TXBuilder.textControl.Selection.Text);

                ApplicationField heading = Project.Field(2);
                Private.Call(frame, "treeView1_NodeMouseDoubleClick", tree, new TreeNodeMouseClickEventArgs(tree.Nodes[1], MouseButtons.Left, 2, 0, 0));
                int top = TXBuilder.textControl.ScrollLocation.Y;
                Assert.InRange(heading.Bounds.Y - top, 1, 1440);
            }
        }
    }
}
