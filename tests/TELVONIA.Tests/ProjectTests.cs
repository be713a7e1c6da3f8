/*
 * Sets up a shown MainFrame with a contract project and tests what the user can do with it. A
 * project comes either from importing a planning package that the server writes, or from opening a
 * saved .htproj by replaying the steps of the Open handler. Project state lives in static
 * TXBuilder fields (project, textControl, chapterInfo, xmlFields, openType), which tests read and
 * reset directly. That is why a helper clears TXBuilder.project before a new frame is built. The
 * tests cover import, rejected packages, save and reopen, closing with the save question,
 * cancelling it, and the chapter tree's menu and scrolling. The chapter insert and delete tests
 * are checked again after saving and reopening.
 */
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
using TELVONIA.FormUI;
using TXTextControl;
using Xunit;

namespace TELVONIA.Tests
{
    /// <summary>
    /// A shown MainFrame with a contract project in it, as the user gets one.
    /// </summary>
    internal static class Project
    {
        /// <summary>
        /// Item and Template are the GUIDs that an import of Item's package must write into
        /// config.xml as BidGuid and TemplateGuid.
        /// </summary>
        public const string Item = "7c6a59a8-2e56-402e-8d3f-8987676f398c";
        public const string EmptyItem = "76a3a767-968a-495f-b891-e1c39ad8d9dd";
        public const string Template = "1d46811e-ec64-49d3-b6ff-b92a9723949b";

        public static MainFrame Shown()
        {
            // TXBuilder.project is static, so a project left by an earlier test is dropped before
            // the new frame loads.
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
            // The empty assert means the import shows no message box. Forms other than SelectPath
            // get OK. SelectPath gets the package path and the work folder typed in, and 确定 is
            // clicked; None lets it close itself.
            Assert.Empty(Dialogs.Run(() => Private.Call(frame, "barbtn_Upload_ItemClick", null, null), f =>
            {
                if (!(f is SelectPath))
                {
                    return DialogResult.OK;
                }
                Private.Get<TextBox>(f, "txt_File").Text = package;
                // With no work folder given, a fresh temporary one is used.
                Private.Get<TextBox>(f, "txt_WorkPath").Text = work ?? Paths.NewFolder();
                Button(f, "确定").PerformClick();
                return DialogResult.None;
            }));
            // Pumping lets the opened document, the trees and the tabs finish loading before the
            // caller asserts.
            Dialogs.Pump();
            return frame;
        }

        /// <summary>
        /// 打开: what barbtn_Open_ItemClick does with the file its dialog gives.
        /// </summary>
        public static void Open(MainFrame frame, string path)
        {
            // Order matters. The old project is cleared, a ProjectInfo with both paths is set, and
            // openType is emptied (import sets it to "Input"). Then the file is opened, marked
            // saved and the state set to Edit, before ChangeButtonState enables the bar items for
            // that state.
            Private.Call(frame, "ClearProjectObject");
            TXBuilder.project = new ProjectInfo { realPath = path, doubleClickPath = path };
            TXBuilder.openType = string.Empty;
            Private.Call(frame, "Open", path);
            TXBuilder.project.isSaved = true;
            Private.Set(frame, "currentProgramState", ProgramState.Edit);
            Private.Call(frame, "ChangeButtonState");
            Dialogs.Pump();
        }

        public static ApplicationField Field(int id)
        {
            // Looks a field up by its id in the live document; the tests rely on a missing id
            // giving null.
            return TXBuilder.textControl.ApplicationFields.GetItem(id);
        }

        public static string Unzip(string zip, string password)
        {
            string dir = Paths.NewFolder();
            // Each archive goes into its own new folder, and the assert fails the test if the
            // password does not open it.
            Assert.Equal(CompressResultEnum.Success, CompressHelper.UnCompress(zip, dir, password));
            return dir;
        }

        /// <summary>
        /// The document saved in an .htproj.
        /// </summary>
        public static string SavedText(string htproj)
        {
            // Saved projects use packageKey, unlike the planning packages' importPackageKey, and
            // must hold exactly one .tx file.
            return File.ReadAllText(Directory.GetFiles(Unzip(htproj, TXBuilder.packageKey), "*.tx").Single());
        }

        public static Button Button(Form form, string text)
        {
            // Single throws if no button or more than one has this exact text.
            return form.Controls.OfType<Button>().Single(b => b.Text == text);
        }

        public static string[] Nodes(MainFrame frame, string tree)
        {
            // Only top-level nodes are read.
            return Private.Get<TreeView>(frame, tree).Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
        }

        public static bool Enabled(MainFrame frame, params string[] items)
        {
            // True only when every named item is enabled; for an empty list All gives true.
            return items.All(i => Private.Get<BarItem>(frame, i).Enabled);
        }

        /// <summary>
        /// The bar items that a loaded project enables and closing it disables again.
        /// </summary>
        public static readonly string[] ProjectItems = { "barbtn_Save", "bartn_CloseProj", "bartn_QuickEdit", "barbtn_Print", "barbtn_ProjectFolder", "barbtn_HistoryData", "bartn_Find" };
        /// <summary>
        /// The four chapter headings of the imported template, in document order.
        /// </summary>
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
                // The import writes exactly one .htproj into the chosen work folder.
                string htproj = Directory.GetFiles(work, "*.htproj").Single();
                XmlDocument config = new XmlDocument();
                config.Load(Path.Combine(Project.Unzip(htproj, TXBuilder.packageKey), "config.xml"));
                Assert.Equal(Project.Item, config.DocumentElement.GetAttribute("BidGuid"));
                Assert.Equal(Project.Template, config.DocumentElement.GetAttribute("TemplateGuid"));

                // After an import openType is "Input", and the fields 20001, 20009 and 20011 show
                // the package's values, the date in its long format.
                Assert.Equal("Input", TXBuilder.openType);
                Assert.Equal("滨江市城市建设投资有限公司", Project.Field(20001).Text);
                Assert.Equal("2024年02月20日 10:30:00", Project.Field(20009).Text);
                Assert.Equal("优良", Project.Field(20011).Text);
                Assert.Equal(Project.Chapters, Project.Nodes(frame, "treeView1"));
                // The tool tree holds one node per field in the package, 12 here, starting with
                // 发包人.
                Assert.Equal(12, Project.Nodes(frame, "tv_tools").Length);
                Assert.Equal("发包人", Project.Nodes(frame, "tv_tools")[0]);
                Assert.True(Project.Enabled(frame, Project.ProjectItems));

                TabbedView tabs = Private.Get<TabbedView>(frame, "tabbedView1");
                // An extra tab is added, and the project is set to null so the frame counts as
                // empty. Opening another package must still leave exactly one tab, and that tab
                // holds the editor.
                tabs.AddDocument(new Panel());
                TXBuilder.project = null;
                Assert.Empty(Dialogs.Run(() => Private.Call(frame, "Form_OpenObjectEvent", server.PlanningPackage(Project.Item), Paths.NewFolder())));
                Assert.IsType<RichTextCommon>(tabs.Documents.Single().Control);
            }
        }

        [Fact]
        public void ImportOfIncompletePackageOrOpenOfOtherFileEndsInTheCodesMessage()
        {
            // Unpacks a good package to remove one kind of file from it at a time.
            string good = Project.Unzip(server.PlanningPackage(Project.Item), TXBuilder.importPackageKey);
            using (MainFrame frame = Project.Shown())
            {
                foreach (string missing in new[] { ".tx", ".json", ".xml" })
                {
                    string dir = Paths.NewFolder();
                    // The package is rebuilt without the files of one extension and packed again
                    // with the same import key.
                    foreach (string file in Directory.GetFiles(good).Where(f => !f.EndsWith(missing)))
                    {
                        File.Copy(file, Path.Combine(dir, Path.GetFileName(file)));
                    }
                    string zip = Path.Combine(Paths.NewFolder(), "package.zip");
                    CompressHelper.Compress(dir, zip, true, TXBuilder.importPackageKey, "", false);
                    TXBuilder.project = null;
                    List<string> shown = Dialogs.Run(() => Private.Call(frame, "Form_OpenObjectEvent", zip, Paths.NewFolder()));
                    // Each incomplete package ends in exactly one message that contains the
                    // program's text asking for the right file.
                    Assert.Contains("请选择正确的文件，请检查", Assert.Single(shown));
                }
                // After the failed imports no project is loaded: the tree is empty and saving is
                // disabled.
                Assert.Empty(Project.Nodes(frame, "treeView1"));
                Assert.False(Project.Enabled(frame, "barbtn_Save"));

                string other = Path.Combine(Paths.NewFolder(), "contract.txt");
                File.WriteAllText(other, "合同");
                // Private.Call rethrows the inner exception, so the message checked is the
                // program's own, which begins with the "project file does not exist" text.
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
                // A field edit that the save and the reopen below must keep.
                Project.Field(20002).Text = "改过的承包人";
                Assert.Equal(new[] { "保存成功！" }, Dialogs.Run(() => Private.Call(frame, "barbtn_Save_ItemClick", null, null)));
                // Closing right after saving shows no save question.
                Assert.Empty(Dialogs.Run(() => Private.Call(frame, "bartn_CloseProj_ItemClick", null, null)));

                // Two extra tabs are added to show that Open replaces every tab with its one
                // document.
                Private.Get<TabbedView>(frame, "tabbedView1").AddDocument(new Panel());
                Private.Get<TabbedView>(frame, "tabbedView1").AddDocument(new Panel());
                Project.Open(frame, Directory.GetFiles(work, "*.htproj").Single());
                Assert.Single(Private.Get<TabbedView>(frame, "tabbedView1").Documents);
                Assert.Equal("改过的承包人", Project.Field(20002).Text);
                // Fields that were not edited keep the package's values.
                Assert.Equal("BJL-SG-2024-001", Project.Field(20003).Text);
                Assert.Equal(Project.Chapters, Project.Nodes(frame, "treeView1"));
                // The 12 fields from the package and the 12 tool-tree nodes still match after
                // reopening.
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
                string realPath = TXBuilder.project.realPath;
                // The save path points into a folder that does not exist, so answering Yes to the
                // save question leads to a failed save.
                TXBuilder.project.realPath = Path.Combine(Paths.NewFolder(), "none", "a.htproj");
                // Yes goes to the 警告 question and OK to anything else; each message is recorded in
                // order.
                List<string> failed = Dialogs.Run(() => Private.Call(frame, "bartn_CloseProj_ItemClick", null, null),
                    f => f.Text == "警告" ? DialogResult.Yes : DialogResult.OK);
                Assert.Equal("文档未保存是否现在保存？", failed[0]);
                // Exactly one further message follows the question, and it reports the failure.
                Assert.Contains("保存失败", failed.Single(m => m != failed[0]));
                // A failed save keeps the project open and unsaved, and the chapters stay in the
                // tree.
                Assert.False(TXBuilder.project.isSaved);
                Assert.Equal(Project.Chapters, Project.Nodes(frame, "treeView1"));
                TXBuilder.project.realPath = realPath;

                // With the path restored, and an extra tab added to show that closing removes
                // every tab.
                Private.Get<TabbedView>(frame, "tabbedView1").AddDocument(new Panel());
                List<string> shown = Dialogs.Run(() => Private.Call(frame, "bartn_CloseProj_ItemClick", null, null),
                    f => f.Text == "警告" ? DialogResult.Yes : DialogResult.OK);
                Assert.Equal(new[] { "文档未保存是否现在保存？", "保存成功！" }, shown);
                // The value typed before closing is in the saved document.
                Assert.Contains(">500</field>", Project.SavedText(Directory.GetFiles(work, "*.htproj").Single()));

                // The close clears the static project, the field list, both trees and all tabs,
                // and disables every project item.
                Assert.Null(TXBuilder.project);
                Assert.Empty(TXBuilder.xmlFields);
                Assert.Empty(Project.Nodes(frame, "treeView1"));
                Assert.Empty(Project.Nodes(frame, "tv_tools"));
                Assert.Empty(Private.Get<TabbedView>(frame, "tabbedView1").Documents);
                Assert.DoesNotContain(Project.ProjectItems, i => Project.Enabled(frame, i));
            }
        }

        [Fact]
        public void CancelOnTheSaveQuestionKeepsTheProjectOpenAndOpensNothing()
        {
            string work = Paths.NewFolder();
            using (MainFrame frame = Project.Import(server, work))
            {
                Project.Field(20004).Text = "500";
                TXBuilder.project.isSaved = false;
                // Cancel goes to the save question; OK stands for any other dialog, though none
                // appears.
                Func<Form, DialogResult> cancel = f => f.Text == "警告" ? DialogResult.Cancel : DialogResult.OK;
                // Close, open and new each stop after the question when it is cancelled, showing
                // nothing more.
                Assert.Equal(new[] { "文档未保存是否现在保存？" }, Dialogs.Run(() => Private.Call(frame, "bartn_CloseProj_ItemClick", null, null), cancel));
                Assert.Equal(new[] { "文档未保存是否现在保存？" }, Dialogs.Run(() => Private.Call(frame, "barbtn_Open_ItemClick", null, null), cancel));
                Assert.Equal(new[] { "文档未保存是否现在保存？" }, Dialogs.Run(() => Private.Call(frame, "barbtn_New_ItemClick", null, null), cancel));

                Assert.Equal("500", Project.Field(20004).Text);
                Assert.Equal(Project.Chapters, Project.Nodes(frame, "treeView1"));
                Assert.Single(Private.Get<TabbedView>(frame, "tabbedView1").Documents);
                Assert.True(Project.Enabled(frame, Project.ProjectItems));
                // The .htproj on disk is still the one from the import, without the unsaved value.
                Assert.DoesNotContain(">500</field>", Project.SavedText(Directory.GetFiles(work, "*.htproj").Single()));
            }
        }

        [Fact]
        public void ChapterTreeScrollsToHeadingAndOffersMenuItemsPerAuthority()
        {
            using (MainFrame frame = Project.Import(server))
            {
                // The dock panel is made visible so the tree's nodes have bounds to click in.
                Private.Get<DockPanel>(frame, "dp_ml").Visibility = DockVisibility.Visible;
                Dialogs.Pump();
                TreeView tree = Private.Get<TreeView>(frame, "treeView1");
                ContextMenuStrip menu = Private.Get<ContextMenuStrip>(frame, "contextMenuStrip1");
                Dictionary<string, string> offered = new Dictionary<string, string>();
                foreach (TreeNode node in tree.Nodes)
                {
                    Rectangle b = node.Bounds;
                    // A right-click 2 pixels inside each node's bounds makes the handler attach
                    // the shared menu to that node and set which items are available.
                    Private.Call(frame, "treeView1_MouseDown", tree, new MouseEventArgs(MouseButtons.Right, 1, b.X + 2, b.Y + 2, 0));
                    Assert.Same(menu, node.ContextMenuStrip);
                    offered[node.Text] = string.Join(",", menu.Items.Cast<ToolStripItem>().Where(i => i.Available).Select(i => i.Text));
                }
                // Availability follows each chapter's authority. The first two chapters offer no
                // item, 专用合同条款 offers insert above, insert below and delete, and 附件 offers only
                // the two inserts.
                Assert.Equal("", offered["合同协议书"]);
                Assert.Equal("", offered["通用合同条款"]);
                Assert.Equal("在上方插入章节,在下方插入章节,删除章节", offered["专用合同条款"]);
                Assert.Equal("在上方插入章节,在下方插入章节", offered["附件"]);


                ApplicationField heading = Project.Field(2);
                // Double-clicking the second node scrolls so that heading field 2 lies within 1 to
                // 1440 units below the top of the view.
                Private.Call(frame, "treeView1_NodeMouseDoubleClick", tree, new TreeNodeMouseClickEventArgs(tree.Nodes[1], MouseButtons.Left, 2, 0, 0));
                int top = TXBuilder.textControl.ScrollLocation.Y;
                Assert.InRange(heading.Bounds.Y - top, 1, 1440);

                // With heading field 3 removed, double-clicking the third node leaves the scroll
                // where it was.
                TXBuilder.textControl.ApplicationFields.Remove(Project.Field(3));
                Private.Call(frame, "treeView1_NodeMouseDoubleClick", tree, new TreeNodeMouseClickEventArgs(tree.Nodes[2], MouseButtons.Left, 2, 0, 0));
                Assert.Equal(top, TXBuilder.textControl.ScrollLocation.Y);
            }
        }

        /// <summary>
        /// Right-clicks the chapter in 章节目录 and runs a menu item, naming a new chapter in TextAreaForm.
        /// </summary>
        static List<string> ChapterMenu(MainFrame frame, string chapter, string item, string name = null)
        {
            // The panel must be visible for node bounds, and the right-click sets which chapter
            // the menu item acts on.
            Private.Get<DockPanel>(frame, "dp_ml").Visibility = DockVisibility.Visible;
            Dialogs.Pump();
            TreeView tree = Private.Get<TreeView>(frame, "treeView1");
            Rectangle b = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == chapter).Bounds;
            Private.Call(frame, "treeView1_MouseDown", tree, new MouseEventArgs(MouseButtons.Right, 1, b.X + 2, b.Y + 2, 0));
            // With a name, the naming form gets it typed in and its 确定 clicked, and None lets the
            // form close itself. Without a name the form is cancelled and recorded by its caption;
            // any other dialog gets OK.
            return Dialogs.Run(() => Private.Call(frame, item, null, EventArgs.Empty), f =>
            {
                if (f is TextAreaForm && name != null)
                {
                    f.Controls.OfType<TextBox>().Single().Text = name;
                    f.Controls.OfType<Panel>().Single().Controls.OfType<Button>().Single(x => x.Text == "确定").PerformClick();
                    return DialogResult.None;
                }
                return f is TextAreaForm ? DialogResult.Cancel : DialogResult.OK;
            });
        }

        /// <summary>The chapter headings of the document, in order, each with the text up to the next.</summary>
        static string[] Headings()
        {
            TextControl tc = TXBuilder.textControl;
            // Headings are the fields whose Name starts with chapter_, ordered by their position
            // in the text.
            return tc.ApplicationFields.Cast<ApplicationField>().Where(f => f.Name.StartsWith("chapter_")).OrderBy(f => f.Start).Select(f => f.Text).ToArray();
        }

        /// <summary>Saves, closes and opens the .htproj again: the tree shows the document's chapters.</summary>
        static void SaveAndReopen(MainFrame frame, string work, string[] chapters)
        {
            // Save must report only success and close must show nothing, so the reopen below reads
            // exactly what was saved.
            Assert.Equal(new[] { "保存成功！" }, Dialogs.Run(() => Private.Call(frame, "barbtn_Save_ItemClick", null, null)));
            Assert.Empty(Dialogs.Run(() => Private.Call(frame, "bartn_CloseProj_ItemClick", null, null)));
            Project.Open(frame, Directory.GetFiles(work, "*.htproj").Single());
            // The document's headings, the tree and chapterInfo must all agree after the reopen.
            Assert.Equal(chapters, Headings());
            Assert.Equal(chapters, Project.Nodes(frame, "treeView1"));
            Assert.Equal(chapters, TXBuilder.chapterInfo.Select(c => c.chapterName));
        }

        [Fact]
        public void InsertChapterAboveAddsANamedLockedHeadingBeforeTheClickedChapter()
        {
            string work = Paths.NewFolder();
            using (MainFrame frame = Project.Import(server, work))
            {
                // Without a name, the cancelled naming form is the only dialog recorded, and the
                // headings stay as they were.
                Assert.Equal(new[] { "编辑内容" }, ChapterMenu(frame, "专用合同条款", "tsmi_InsertChapterBelow_Click"));
                Assert.Equal(Project.Chapters, Headings());

                // The handler called here puts the new heading directly before the clicked
                // chapter.
                Assert.Empty(ChapterMenu(frame, "专用合同条款", "tsmi_InsertChapterBelow_Click", "补充条款"));
                string[] chapters = { "合同协议书", "通用合同条款", "补充条款", "专用合同条款", "附件" };
                Assert.Equal(chapters, Headings());
                Assert.Equal(chapters, Project.Nodes(frame, "treeView1"));
                // The new chapter is third in chapterInfo, takes number 5 after the four existing
                // ones, and copies the authority of the chapter it was inserted at.
                ChapterInfo added = TXBuilder.chapterInfo[2];
                ApplicationField heading = Project.Field(added.number);
                Assert.Equal(5, added.number);
                Assert.Equal(TXBuilder.chapterInfo[3].operationAuthority, added.operationAuthority);
                // The heading is locked against editing and deletion and uses the 标题1 paragraph
                // style.
                Assert.False(heading.Editable || heading.Deleteable);
                Assert.Equal("标题1", TXBuilder.textControl.Paragraphs.GetItem(heading.Start).FormattingStyle);
                // The new heading sits directly before 专用合同条款, and that chapter's text still
                // follows its own heading.
                Assert.Contains("\n补充条款\n专用合同条款\n1. 预付款", TXBuilder.textControl.Text);

                // Inserting at the last chapter likewise goes before it, and the order survives
                // saving and reopening.
                Assert.Empty(ChapterMenu(frame, "附件", "tsmi_InsertChapterBelow_Click", "附件一"));
                SaveAndReopen(frame, work, new[] { "合同协议书", "通用合同条款", "补充条款", "专用合同条款", "附件一", "附件" });
            }
        }

        [Fact]
        public void InsertChapterBelowAddsTheHeadingAfterTheClickedChaptersText()
        {
            string work = Paths.NewFolder();
            using (MainFrame frame = Project.Import(server, work))
            {
                // This handler puts the new heading after all of the clicked chapter's text,
                // directly before the next heading.
                Assert.Empty(ChapterMenu(frame, "专用合同条款", "tsmi_InsertChapter_Click", "补充条款"));
                Assert.Contains("3. 其他约定：\n补充条款\n附件", TXBuilder.textControl.Text);
                // At the last chapter the new heading goes to the very end of the document.
                Assert.Empty(ChapterMenu(frame, "附件", "tsmi_InsertChapter_Click", "附录"));
                Assert.EndsWith("附件2：发包人供应材料设备一览表\n附录", TXBuilder.textControl.Text);
                // The two new chapters take numbers 5 and 6 after the original four.
                Assert.Equal(6, TXBuilder.chapterInfo.Last().number);
                SaveAndReopen(frame, work, new[] { "合同协议书", "通用合同条款", "专用合同条款", "补充条款", "附件", "附录" });
            }
        }

        [Fact]
        public void DeleteChapterRemovesTheClickedChapterWithItsText()
        {
            string work = Paths.NewFolder();
            using (MainFrame frame = Project.Import(server, work))
            {
                // The project is marked saved so the assert below shows that the delete itself
                // marks it unsaved.
                TXBuilder.project.isSaved = true;
                Assert.Empty(ChapterMenu(frame, "专用合同条款", "tsmi_DeleteChapter_Click"));
                Assert.False(TXBuilder.project.isSaved);
                // The chapter's heading field 3 and field 20006, which lies in its text, are both
                // gone.
                Assert.Null(Project.Field(3));
                Assert.Null(Project.Field(20006));
                // Clause text of the same kind in other chapters stays. The text before the
                // deleted chapter now runs straight into the 附件 heading.
                Assert.Contains("3.1 承包人", TXBuilder.textControl.Text);
                Assert.Contains("承担保修义务。\n附件\n附件1", TXBuilder.textControl.Text);
                Assert.Equal(new[] { "合同协议书", "通用合同条款", "附件" }, Project.Nodes(frame, "treeView1"));
                SaveAndReopen(frame, work, new[] { "合同协议书", "通用合同条款", "附件" });
            }
        }
    }
}
