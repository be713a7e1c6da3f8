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
            LogHelper.Log(LogTypeEnum.Info, "Main", "", "", "", "12");
            System.Diagnostics.Stopwatch timer = new System.Diagnostics.Stopwatch();
            timer.Start();
            try {
                InitializeComponent();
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
            zipPath = Application.StartupPath + "\\Template";
            targetPath = Application.StartupPath + "\\Target";
            TELVONIA.Common.TXBuilder.project = new TELVONIA.Common.ProjectInfo() { fileAsName = ptm.moBan.templateName };
            TXBuilder.OpenProject(zipPath);
            treeView1.Nodes.Clear();
            tv_tools.Nodes.Clear();

            foreach (var item in ptm.moBan.chapterInfoList) {
                treeView1.Nodes.Add(new TreeNode() { Text = item.chapterName, Tag = JsonConvert.SerializeObject(item) });
            }

            foreach (var item in ptm.moBan.customDomainList) {
                tv_tools.Nodes.Add(new TreeNode() { Text = item.displayName, Tag = JsonConvert.SerializeObject(item) });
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
                if (this.tabbedView1.ActiveDocument != null) {

                    object currentTC = GetCurrent();
                    SaveCurrent(currentTC);
                    System.Windows.Forms.MessageBox.Show("保存成功！");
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
                Point ClickPoint = new Point(e.X, e.Y);
                TreeView ClickTreeView = sender as TreeView;
                currentNode = ClickTreeView.GetNodeAt(ClickPoint);

                if (currentNode != null) {
                    ptm = new TemplateManager(Application.StartupPath) { moBan = new MoBan { chapterInfoList = TXBuilder.charterInfo }, textControl = TXBuilder.textControl };
                    for (int i = 0; i < contextMenuStrip1.Items.Count; i++) {
                        contextMenuStrip1.Items[i].Visible = true;
                    }
                    currentNode.ContextMenuStrip = contextMenuStrip1;

                    ChapterInfo currentZj = JsonConvert.DeserializeObject<ChapterInfo>(currentNode.Tag.ToString());
                    if (!ptm.moBan.chapterInfoList.Select(x => x.id == currentZj.id && x.operationAuthority.Contains(EditAuthority.删除)).Contains(true)) {
                        contextMenuStrip1.Items["tsmi_DeleteChapter"].Visible = false;
                    }
                    if (!ptm.moBan.chapterInfoList.Select(x => x.id == currentZj.id && x.operationAuthority.Contains(EditAuthority.添加下级章节)).Contains(true)) {
                        contextMenuStrip1.Items["tsmi_InsertChapter"].Visible = false;
                    }
                    if (!ptm.moBan.chapterInfoList.Select(x => x.id == currentZj.id && x.operationAuthority.Contains(EditAuthority.添加同级新章节)).Contains(true)) {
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


        }

        /// <summary>
        /// 插入章节
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmi_InsertChapter_Click(object sender, EventArgs e) {
        }
        /// <summary>
        /// 删除章节
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmi_DeleteChapter_Click(object sender, EventArgs e) {
            ptm.textControl.Sections[2].Select();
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
                    currentProgramState = ProgramState.Design;//设计文稿状态 
                    //加载左侧树
                    currentRichTextControl = new RichTextCommon(TXBuilder.templateCompressPath);
                    currentRichTextControl.changeFieldValue += Reassign;
                    treeView1.Nodes.Clear();
                    tv_tools.Nodes.Clear();

                    foreach (var item in TXBuilder.charterInfo) {
                        treeView1.Nodes.Add(new TreeNode() { Text = item.chapterName, Tag = JsonConvert.SerializeObject(item) });
                    }

                    foreach (var item in TELVONIA.Common.TXBuilder.xmlFields) {
                        tv_tools.Nodes.Add(new TreeNode() { Text = item.displayName, Tag = JsonConvert.SerializeObject(item) });
                    }
                    //专注设计文稿 初始化界面 
                    if (tabbedView1.Documents.Count > 0) {
                        foreach (var tabdocument in tabbedView1.Documents) {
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

                    ChangeButtonState();
                    currentRichTextControl.showInsertPicture = DelegateShowInsertP;
                    panel2.Visible = false;
                }

            } catch (Exception ex) {
                System.Windows.Forms.MessageBox.Show(ex.ToString());
                LogHelper.Log(LogTypeEnum.Error, "MainFrame-barbtn_New_ItemClick", "", "", "", "", ex);
            }
        }


      
        /// <summary>
        /// 打开项目
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void barbtn_Open_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
            try {
                if (!AlertSaveBeforeCloseProjectother()) {
                    return;
                }

                openFileDialog1.DefaultExt = "htproj";
                openFileDialog1.FileName = "";
                openFileDialog1.Multiselect = false;
                openFileDialog1.Filter = "合同文件|*.htproj";
                if (openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                    ClearProjectObject();
                    TXBuilder.project = new ProjectInfo();
                    TXBuilder.project.realPath = openFileDialog1.FileName;
                    TXBuilder.project.doubleClickPath = openFileDialog1.FileName;
                    TXBuilder.openType = string.Empty;
                    Open(TXBuilder.project.doubleClickPath);
                    TXBuilder.project.isSaved = true;//状态默认已经保存(打开时执行)
                    currentProgramState = ProgramState.Design;
                    ChangeButtonState();
                    panel2.Visible = false;
                }
            } catch (Exception ex) {
                System.Windows.Forms.MessageBox.Show(ex.ToString());
                LogHelper.Log(LogTypeEnum.Error, "MainFrame-barbtn_Open_ItemClick", "", "", "", "", ex);
            }
        }
        /// <summary>
        /// 初始化事件
        /// </summary>
        void Init() {
            //初始化控件的状态管理器
            currentProgramState = ProgramState.Ready;
            ChangeButtonState();
        }

        /// <summary>
        /// 打开单个文稿
        /// </summary>
        /// <param name="pFilePath"></param>
        void Open(string pFilePath) {
            try {
                if (!File.Exists(pFilePath)) {
                    LogHelper.Log(LogTypeEnum.Error, "MainFrame-Open", "", "1", "", string.Format("项目文件不存在,pFilePath：{0}", pFilePath));
                    throw new Exception(string.Format("项目文件不存在,pFilePath:{0}", pFilePath));
                }
                string longPath = TXBuilder.GetOpenLongFilePath(pFilePath);
                if (string.IsNullOrWhiteSpace(longPath)) {
                    throw new Exception(string.Format("项目文件不存在,pFilePath:{0}", pFilePath));
                }
                pFilePath = longPath;

                TXBuilder.OpenProject(pFilePath);

                RichTextCommon rtc = new RichTextCommon(TXBuilder.project.path + "\\" + TXBuilder.project.fileAsName + ".tx");
                rtc.changeFieldValue += Reassign;
                if (tabbedView1.Documents.Count > 0) {
                    foreach (var tabdocument in tabbedView1.Documents) {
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

                foreach (var item in TXBuilder.charterInfo) {
                    treeView1.Nodes.Add(new TreeNode() { Text = item.chapterName, Tag = JsonConvert.SerializeObject(item) });
                }

                foreach (var item in TELVONIA.Common.TXBuilder.xmlFields) {
                    tv_tools.Nodes.Add(new TreeNode() { Text = item.displayName, Tag = JsonConvert.SerializeObject(item) });
                }
            } catch (Exception ex) {
                LogHelper.Log(LogTypeEnum.Error, "MainFrame-Open", "", "3", "", "", ex);

                throw new Exception("打开项目文件出错，" + ex.Message);
            }
        }


        /// <summary>
        /// 保存单个文稿
        /// </summary>
        /// <param name="txControl"></param>
        bool SaveCurrent(object txControl) {
            bool blAns = true;
            try {
                if (txControl is RichTextCommon) {
                     (txControl as RichTextCommon).Save(TXBuilder.project.path + "\\" + TXBuilder.project.fileAsName + ".tx");
                    //生成ZIP
                    TXBuilder.SaveToZip(TXBuilder.project.path, TXBuilder.project.realPath);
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
            foreach (BaseDocument document in tabbedView1.Documents) {
                if (document.IsActive) {
                    return document.Control;
                }
            }
            return null;
        }
    }
}
