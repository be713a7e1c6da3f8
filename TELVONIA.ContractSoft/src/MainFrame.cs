/*
 * Hosts the ribbon window that edits one contract project at a time, with the project data kept in
 * static TXBuilder state. Creating or opening a project loads that state, puts a single
 * RichTextCommon editor tab in the tabbed view, and fills treeView1 with chapters and tv_tools
 * with fields; each node's Tag holds its item serialized as JSON. A right-click on a chapter must
 * come first: it stores currentNode and rebuilds ptm, which the insert and delete handlers then
 * use to change the document, the chapter list, the tree and the project's config.xml together.
 * Saving writes the .tx file and packs the project folder into the project file.
 */
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking2010.Views;
using TELVONIA.Common;
using TELVONIA.FormUI;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using TXTextControl;
namespace TELVONIA.ContractSoft {
    /// <summary>
    ///项目主容器
    /// </summary>
    public partial class MainFrame : DevExpress.XtraBars.Ribbon.RibbonForm {

        XmlDocument moBanConfig;
        /// <summary>
        /// 打开时项目的路径
        /// </summary>
        string zipPath;
        /// <summary>
        /// 打开时拷贝到临时项目的路径
        /// </summary>
        string targetPath;
        /// <summary>
        /// 模板管理器
        /// </summary>
        TemplateManager ptm;
        /// <summary>
        /// 章节
        /// </summary>
        RichTextCommon currentRichTextControl;
        /// <summary>
        /// 选中的章节
        /// </summary>
        TreeNode currentNode;
        /// <summary>
        /// 默认程序启动状态
        /// </summary>
        ProgramState currentProgramState;
        private WaitFormTY loading;
        /// <summary>
        /// 是否处理PDF
        /// </summary>
        private bool isProcessPDF = false;

        public event RichTextCommon.ChangeFieldValue changeFieldValue;            //定义这个事件 
        /// <summary>
        /// 构造函数
        /// </summary>
        public MainFrame() {
            LogHelper.Log(LogTypeEnum.INFO, "Main", "", "", "", "12");
            System.Diagnostics.Stopwatch timer = new System.Diagnostics.Stopwatch();
            timer.Start();
            // Any exception from building the controls or from Init is shown in a message box, and
            // the form is still constructed.
            try {
                InitializeComponent();
                // Five ribbon groups are hidden before Init sets the button states.
                ribbonPageGroup9.Visible = false;
                ribbonPageGroup4.Visible = false;
                ribbonPageGroup3.Visible = false;
                ribbonPageGroup8.Visible = false;
                ribbonPageGroup6.Visible = false;
                Init();
            } catch (Exception ex) {

                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
            timer.Stop();
        }

        /// <summary>
        /// 主窗体大小变化事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainFrame_Resize(object sender, EventArgs e) {
        }

        /// <summary>
        /// 主窗体关闭事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainFrame_FormClosing(object sender, FormClosingEventArgs e) {
        }
        /// <summary>
        /// 页面加载事件
        /// </summary>
        private void loadding() {
            // Both paths sit under the application's startup folder. ptm and its moBan must
            // already be set, because the project name and both tree lists are read from them.
            zipPath = Application.StartupPath + "\\Template";
            targetPath = Application.StartupPath + "\\Target";
            // A new ProjectInfo named after the template replaces the current project before the
            // Template folder is opened.
            TELVONIA.Common.TXBuilder.project = new TELVONIA.Common.ProjectInfo() { fileAsName = ptm.moBan.templateName };
            TXBuilder.OpenProject(zipPath);
            treeView1.Nodes.Clear();
            tv_tools.Nodes.Clear();

            foreach (var item in ptm.moBan.chapterInfoList) {
                // Tag holds the chapter as a JSON string. The context-menu handlers deserialize it
                // and look the chapter up by id, so it is a snapshot that later list edits do not
                // change.
                treeView1.Nodes.Add(new TreeNode() { Text = item.chapterName, Tag = JsonConvert.SerializeObject(item) });
            }

            foreach (var item in ptm.moBan.customDomainList) {
                tv_tools.Nodes.Add(new TreeNode() { Text = item.displayName, Tag = JsonConvert.SerializeObject(item) });
            }
        }


        /// <summary>
        /// 树双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeView1_MouseDoubleClick(object sender, MouseEventArgs e) {
        }
        /// <summary>
        /// 工具栏双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tv_tools_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e) {
        }

        /// <summary>
        /// 保存主容器和子容器数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void barbtn_Save_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
            try {
                // Nothing happens when no tab is active, and the success message appears only when
                // SaveCurrent returns true.
                if (this.tabbedView1.ActiveDocument != null) {

                    object currentTC = GetCurrent();
                    if (SaveCurrent(currentTC)) {
                        System.Windows.Forms.MessageBox.Show("保存成功！");
                    }
                }

            } catch (Exception ex) {
                System.Windows.Forms.MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// 章节右键事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeView1_MouseDown(object sender, MouseEventArgs e) {
            if (e.Button == MouseButtons.Right) {
                // Only right clicks are handled. currentNode comes from the clicked point, not the
                // tree's selection, and is null when the click misses every node; in that case the
                // menu is left as it was.
                Point ClickPoint = new Point(e.X, e.Y);
                TreeView ClickTreeView = sender as TreeView;
                currentNode = ClickTreeView.GetNodeAt(ClickPoint);

                if (currentNode != null) {
                    // ptm is rebuilt on each right-click from TXBuilder's current chapters and
                    // text control. The insert and delete handlers, which run after this,
                    // therefore work on the latest state.
                    ptm = new TemplateManager(Application.StartupPath) { moBan = new MoBan { chapterInfoList = TXBuilder.chapterInfo }, textControl = TXBuilder.textControl };
                    // Every item is made visible first, so items hidden for a previously clicked
                    // chapter do not stay hidden.
                    for (int i = 0; i < contextMenuStrip1.Items.Count; i++) {
                        contextMenuStrip1.Items[i].Visible = true;
                    }
                    currentNode.ContextMenuStrip = contextMenuStrip1;

                    ChapterInfo currentZj = JsonConvert.DeserializeObject<ChapterInfo>(currentNode.Tag.ToString());
                    // Select(...).Contains(true) is true when any chapter with the clicked id
                    // lists the authority. Without delete authority, the delete item is hidden.
                    if (!ptm.moBan.chapterInfoList.Select(x => x.id == currentZj.id && x.operationAuthority.Contains(EditAuthority.delete)).Contains(true)) {
                        contextMenuStrip1.Items["tsmi_DeleteChapter"].Visible = false;
                    }
                    if (!ptm.moBan.chapterInfoList.Select(x => x.id == currentZj.id && x.operationAuthority.Contains(EditAuthority.insertBelow)).Contains(true)) {
                        contextMenuStrip1.Items["tsmi_InsertChapter"].Visible = false;
                    }
                    if (!ptm.moBan.chapterInfoList.Select(x => x.id == currentZj.id && x.operationAuthority.Contains(EditAuthority.insertAbove)).Contains(true)) {
                        // The insertAbove authority controls tsmi_InsertChapterBelow, whose
                        // handler calls InsertChapter(true), which inserts above. In the same way,
                        // insertBelow controls tsmi_InsertChapter, which inserts below.
                        contextMenuStrip1.Items["tsmi_InsertChapterBelow"].Visible = false;
                    }
                }
            }
        }
        /// <summary>
        /// 在下面插入同级章节
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmi_InsertChapterBelow_Click(object sender, EventArgs e) {
            InsertChapter(true);
        }

        /// <summary>
        /// 插入章节
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmi_InsertChapter_Click(object sender, EventArgs e) {
            InsertChapter(false);
        }

        /// <summary>
        /// 在选中章节的上方或下方插入新章节（标题格式同选中章节，权限同选中章节）
        /// </summary>
        /// <param name="above">true:上方 false:下方</param>
        private void InsertChapter(bool above) {
            // Depends on currentNode and ptm from the last right-click. The document, chapter
            // list, tree and config.xml are changed in that order. If an exception occurs part
            // way, it is shown and logged, and the steps already done stay done.
            try {
                TextAreaForm textAreaForm = new TextAreaForm(string.Empty);
                // Cancelling the dialog or entering only whitespace leaves everything unchanged.
                if (textAreaForm.ShowDialog() != DialogResult.OK || string.IsNullOrWhiteSpace(textAreaForm.content)) {
                    return;
                }
                ChapterInfo currentZj = JsonConvert.DeserializeObject<ChapterInfo>(currentNode.Tag.ToString());
                //章节编号不能与其他章节、域重复
                int number = ptm.moBan.chapterInfoList.Max(x => x.number) + 1;
                // The new number starts one above the highest chapter number and is raised until
                // no application field in the document and no XML field uses it, because it
                // becomes the heading field's ID. Example: chapters 1, 2 and 5 give 6; if a field
                // already has 6, the chapter gets 7.
                while (ptm.textControl.ApplicationFields.GetItem(number) != null || TXBuilder.xmlFields.Any(x => x.number == number)) {
                    number++;
                }
                // The new chapter copies the selected chapter's operation authority.
                ChapterInfo chapter = new ChapterInfo() { id = Guid.NewGuid().ToString(), number = number, chapterName = textAreaForm.content, operationAuthority = currentZj.operationAuthority };

                //文档：新章节标题另起一节
                int start, end;
                // Insert above uses the selected chapter's start. Insert below uses the point just
                // before the next chapter's heading paragraph, or the text end.
                GetChapterRange(currentZj, out start, out end);
                int position = above ? start : end;
                // Checked before the section break is added, because adding the break changes the
                // text length.
                bool atEnd = position == ptm.textControl.Text.Length;
                // The style of the selected chapter's heading paragraph is reused for the new
                // heading.
                string style = ptm.textControl.Paragraphs.GetItem(start).FormattingStyle;
                ptm.textControl.Select(position, 0);
                ptm.textControl.Sections.Add(SectionBreakKind.BeginAtNewPage);
                // Except at the text end, the caret is moved back to position after Sections.Add,
                // so the heading is written in front of the new break. At the end, the caret stays
                // where Sections.Add left it.
                if (!atEnd) {
                    ptm.textControl.Select(position, 0);
                }
                ptm.textControl.Selection.FormattingStyle = style;
                TXTextControl.DocumentServer.Fields.MergeField field = new TXTextControl.DocumentServer.Fields.MergeField();
                // The heading is a merge field the user cannot edit or delete. Its ID is the
                // chapter number, which is how GetChapterRange later finds the heading through
                // ApplicationFields.GetItem.
                field.ApplicationField.DoubledInputPosition = true;
                field.ApplicationField.Editable = false;
                field.ApplicationField.Deleteable = false;
                field.Name = "chapter_" + chapter.chapterName;
                field.Text = chapter.chapterName;
                field.ID = chapter.number;
                ptm.textControl.ApplicationFields.Add(field.ApplicationField);

                //章节列表、章节树
                int index = ptm.moBan.chapterInfoList.FindIndex(x => x.id == currentZj.id) + (above ? 0 : 1);
                // FindIndex locates the selected chapter by id, and the +1 for below keeps the
                // list in document order. The tree insert uses the same offset on
                // currentNode.Index, which relies on the tree and list being in the same order.
                ptm.moBan.chapterInfoList.Insert(index, chapter);
                treeView1.Nodes.Insert(currentNode.Index + (above ? 0 : 1), new TreeNode() { Text = chapter.chapterName, Tag = JsonConvert.SerializeObject(chapter) });

                //项目配置文件
                XmlDocument config = new XmlDocument();
                // config.xml in the project folder is reloaded here and saved at once. The Chapter
                // element is found by NodeGuid, and a shallow clone copies its attributes but no
                // children before name, number and guid are replaced. A missing element causes a
                // NullReferenceException after the document, list and tree were already changed.
                config.Load(TXBuilder.project.path + "\\config.xml");
                XmlElement chapterNode = (XmlElement)config.SelectSingleNode(string.Format("//Chapters/Chapter[@NodeGuid='{0}']", currentZj.id));
                XmlElement newNode = (XmlElement)chapterNode.CloneNode(false);
                newNode.SetAttribute("name", chapter.chapterName);
                newNode.SetAttribute("NodeNumber", chapter.number.ToString());
                newNode.SetAttribute("NodeGuid", chapter.id);
                if (above) {
                    chapterNode.ParentNode.InsertBefore(newNode, chapterNode);
                } else {
                    chapterNode.ParentNode.InsertAfter(newNode, chapterNode);
                }
                config.Save(TXBuilder.project.path + "\\config.xml");
                // config.xml is already written but the document is written only on save, so the
                // project is marked unsaved.
                TXBuilder.project.isSaved = false;
            } catch (Exception ex) {
                System.Windows.Forms.MessageBox.Show(ex.ToString());
                LogHelper.Log(LogTypeEnum.ERROR, "MainFrame-InsertChapter", "", "", "", "", ex);
            }
        }

        /// <summary>
        /// 章节在文档中的范围：章节标题所在段落开始，到下一章节标题所在段落之前（最后一章到文档末尾）
        /// </summary>
        private void GetChapterRange(ChapterInfo chapter, out int start, out int end) {
            // start is the heading paragraph's Start minus one. end starts at the text length and
            // shrinks to the Start minus one of the nearest heading paragraph whose field lies
            // after this heading. List order does not matter, because the minimum is kept.
            // Example: in a 500-character text with heading paragraphs starting at 50, 120 and
            // 300, the one at 120 gives start 119 and end 299, and the heading at 50 is ignored. A
            // chapter with no heading field throws.
            ApplicationField heading = ptm.textControl.ApplicationFields.GetItem(chapter.number);
            start = ptm.textControl.Paragraphs.GetItem(heading.Start).Start - 1;
            end = ptm.textControl.Text.Length;
            foreach (ChapterInfo item in ptm.moBan.chapterInfoList) {
                ApplicationField next = ptm.textControl.ApplicationFields.GetItem(item.number);
                if (next != null && next.Start > heading.Start) {
                    end = Math.Min(end, ptm.textControl.Paragraphs.GetItem(next.Start).Start - 1);
                }
            }
        }
        /// <summary>
        /// 删除章节
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmi_DeleteChapter_Click(object sender, EventArgs e) {
            try {
                // Requires currentNode and ptm from the last right-click.
                ChapterInfo currentZj = JsonConvert.DeserializeObject<ChapterInfo>(currentNode.Tag.ToString());
                int start, end;
                GetChapterRange(currentZj, out start, out end);
                //最后一章连同前面的段落结束符一起删除
                if (end == ptm.textControl.Text.Length && start > 0) {
                    // Example: start 299 and end 500 in a 500-character text become a selection
                    // from 298 with length 202, so no empty paragraph is left behind.
                    start--;
                }
                ptm.textControl.Select(start, end - start);
                // Replacing the selection with an empty string removes the chapter's whole text,
                // including the heading field.
                ptm.textControl.Selection.Text = string.Empty;

                // RemoveAll drops every entry with this id. The tree node and the config.xml
                // element are removed next; a missing element throws after the text and list were
                // already changed.
                ptm.moBan.chapterInfoList.RemoveAll(x => x.id == currentZj.id);
                treeView1.Nodes.Remove(currentNode);

                XmlDocument config = new XmlDocument();
                config.Load(TXBuilder.project.path + "\\config.xml");
                XmlNode chapterNode = config.SelectSingleNode(string.Format("//Chapters/Chapter[@NodeGuid='{0}']", currentZj.id));
                chapterNode.ParentNode.RemoveChild(chapterNode);
                config.Save(TXBuilder.project.path + "\\config.xml");
                TXBuilder.project.isSaved = false;
            } catch (Exception ex) {
                System.Windows.Forms.MessageBox.Show(ex.ToString());
                LogHelper.Log(LogTypeEnum.ERROR, "MainFrame-tsmi_DeleteChapter_Click", "", "", "", "", ex);
            }
        }
        /// <summary>
        /// 新建项目
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void barbtn_New_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
            try {
                //弹出提示 询问是否保存当前项目(如果已经保存过不弹窗)
                if (!AlertSaveBeforeCloseProjectother()) {
                    return;
                }

                //弹出向导页面 
                if (new ProjectWizardForm().ShowDialog(this) == DialogResult.OK) {
                    // Only a confirmed wizard changes anything. The code below then reads
                    // TXBuilder's template path, chapters and fields.
                    currentProgramState = ProgramState.Edit;//设计文稿状态 
                    //加载左侧树
                    currentRichTextControl = new RichTextCommon(TXBuilder.templateCompressPath);
                    currentRichTextControl.changeFieldValue += Reassign;
                    treeView1.Nodes.Clear();
                    tv_tools.Nodes.Clear();

                    foreach (var item in TXBuilder.chapterInfo) {
                        treeView1.Nodes.Add(new TreeNode() { Text = item.chapterName, Tag = JsonConvert.SerializeObject(item) });
                    }

                    foreach (var item in TELVONIA.Common.TXBuilder.xmlFields) {
                        tv_tools.Nodes.Add(new TreeNode() { Text = item.displayName, Tag = JsonConvert.SerializeObject(item) });
                    }
                    //专注设计文稿 初始化界面 
                    if (tabbedView1.Documents.Count > 0) {
                        // Looping over a ToList copy lets each tab be removed without changing the
                        // collection being enumerated, and the loop stops once the view is empty.
                        foreach (var tabdocument in tabbedView1.Documents.ToList()) {
                            this.tabbedView1.RemoveDocument(tabdocument.Control);
                            if (tabbedView1.Documents.Count == 0) {
                                break;
                            }

                        }
                    }
                    //添加RichTextCommon控件的tab页
                    this.tabbedView1.AddDocument(currentRichTextControl);
                    //激活新新建的tab，选中它（如果不加以下句代码激活，则在添加的同时激活的是第一个）
                    this.tabbedView1.ActivateDocument(tabbedView1.Documents[tabbedView1.Documents.Count - 1].Control);
                    //设置标签中显示的文本
                    tabbedView1.Documents[tabbedView1.Documents.Count - 1].Control.Text = TXBuilder.project.fileAsName;

                    // The button states are refreshed after currentProgramState becomes Edit.
                    ChangeButtonState();
                    currentRichTextControl.showInsertPicture = DelegateShowInsertP;
                    panel2.Visible = false;
                }

            } catch (Exception ex) {
                System.Windows.Forms.MessageBox.Show(ex.ToString());
                LogHelper.Log(LogTypeEnum.ERROR, "MainFrame-barbtn_New_ItemClick", "", "", "", "", ex);
            }
        }


      
        /// <summary>
        /// 打开项目
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void barbtn_Open_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
            try {
                // Declining the save prompt stops here, before any project state is touched.
                if (!AlertSaveBeforeCloseProjectother()) {
                    return;
                }

                openFileDialog1.DefaultExt = "htproj";
                openFileDialog1.FileName = "";
                openFileDialog1.Multiselect = false;
                openFileDialog1.Filter = "合同文件|*.htproj";
                if (openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                    // The old project objects are cleared, and the new ProjectInfo points realPath
                    // and doubleClickPath at the chosen file. realPath is also where SaveCurrent
                    // later writes the zip.
                    ClearProjectObject();
                    TXBuilder.project = new ProjectInfo();
                    TXBuilder.project.realPath = openFileDialog1.FileName;
                    TXBuilder.project.doubleClickPath = openFileDialog1.FileName;
                    TXBuilder.openType = string.Empty;
                    Open(TXBuilder.project.doubleClickPath);
                    // Set after Open, because loading alone makes no unsaved change. Any failure
                    // in Open skips this line and is reported by the catch below.
                    TXBuilder.project.isSaved = true;//状态默认已经保存(打开时执行)
                    currentProgramState = ProgramState.Edit;
                    ChangeButtonState();
                    panel2.Visible = false;
                }
            } catch (Exception ex) {
                System.Windows.Forms.MessageBox.Show(ex.ToString());
                LogHelper.Log(LogTypeEnum.ERROR, "MainFrame-barbtn_Open_ItemClick", "", "", "", "", ex);
            }
        }
        /// <summary>
        /// 初始化事件
        /// </summary>
        void Init() {
            //初始化控件的状态管理器
            currentProgramState = ProgramState.Init;
            // ChapterInfo is not involved here; ChangeButtonState is called right after
            // currentProgramState is set, as in the New and Open handlers.
            ChangeButtonState();
        }

        /// <summary>
        /// 打开单个文稿
        /// </summary>
        /// <param name="pFilePath"></param>
        void Open(string pFilePath) {
            try {
                // A missing file is logged and thrown. The catch at the end logs again and throws
                // a new Exception with a prefixed message, so callers get only the message text.
                if (!File.Exists(pFilePath)) {
                    LogHelper.Log(LogTypeEnum.ERROR, "MainFrame-Open", "", "1", "", string.Format("项目文件不存在,pFilePath：{0}", pFilePath));
                    throw new Exception(string.Format("项目文件不存在,pFilePath:{0}", pFilePath));
                }
                // The path returned by GetOpenLongFilePath replaces the argument, and a blank
                // result is treated as a missing file.
                string longPath = TXBuilder.GetOpenLongFilePath(pFilePath);
                if (string.IsNullOrWhiteSpace(longPath)) {
                    throw new Exception(string.Format("项目文件不存在,pFilePath:{0}", pFilePath));
                }
                pFilePath = longPath;

                // Must run first, because the editor's .tx path and both tree lists are read from
                // TXBuilder after this call.
                TXBuilder.OpenProject(pFilePath);

                RichTextCommon rtc = new RichTextCommon(TXBuilder.project.path + "\\" + TXBuilder.project.fileAsName + ".tx");
                rtc.changeFieldValue += Reassign;
                if (tabbedView1.Documents.Count > 0) {
                    foreach (var tabdocument in tabbedView1.Documents.ToList()) {
                        this.tabbedView1.RemoveDocument(tabdocument.Control);
                        if (tabbedView1.Documents.Count == 0) {
                            break;
                        }
                    }
                }
                //添加RichTextCommon控件的tab页
                this.tabbedView1.AddDocument(rtc);
                //激活新新建的tab，选中它（如果不加以下句代码激活，则在添加的同时激活的是第一个）
                this.tabbedView1.ActivateDocument(tabbedView1.Documents[0].Control);
                //设置标签中显示的文本
                tabbedView1.Documents[0].Caption = TXBuilder.project.fileAsName;

                rtc.showInsertPicture = DelegateShowInsertP;
                treeView1.Nodes.Clear();
                tv_tools.Nodes.Clear();

                foreach (var item in TXBuilder.chapterInfo) {
                    treeView1.Nodes.Add(new TreeNode() { Text = item.chapterName, Tag = JsonConvert.SerializeObject(item) });
                }

                foreach (var item in TELVONIA.Common.TXBuilder.xmlFields) {
                    tv_tools.Nodes.Add(new TreeNode() { Text = item.displayName, Tag = JsonConvert.SerializeObject(item) });
                }
            } catch (Exception ex) {
                LogHelper.Log(LogTypeEnum.ERROR, "MainFrame-Open", "", "3", "", "", ex);

                throw new Exception("打开项目文件出错，" + ex.Message);
            }
        }


        /// <summary>
        /// 保存单个文稿
        /// </summary>
        /// <param name="txControl"></param>
        bool SaveCurrent(object txControl) {
            // Returns false only when saving throws. A control that is not a RichTextCommon is not
            // written, and true is returned.
            bool blAns = true;
            try {
                // The .tx file is written into the project folder first, then the whole folder is
                // packed to realPath. A packing failure throws with CompressHelper's last error,
                // and isSaved becomes true only after both steps succeed.
                if (txControl is RichTextCommon) {
                     (txControl as RichTextCommon).Save(TXBuilder.project.path + "\\" + TXBuilder.project.fileAsName + ".tx");
                    //生成ZIP
                    if (!TXBuilder.SaveToZip(TXBuilder.project.path, TXBuilder.project.realPath)) {
                        throw new Exception("保存失败：" + CompressHelper.GetLastError());
                    }
                    TXBuilder.project.isSaved = true;
                    blAns = true;

                }
            } catch (Exception ex) {
                blAns = false;
                System.Windows.Forms.MessageBox.Show(ex.ToString());
            }
            return blAns;
        }

        /// <summary>
        /// 获得当前文稿
        /// </summary>
        /// <returns></returns>
        private object GetCurrent() {
            // Returns the control of the first active document, or null when no tab is active.
            foreach (BaseDocument document in tabbedView1.Documents) {
                if (document.IsActive) {
                    return document.Control;
                }
            }
            return null;
        }
    }
}
