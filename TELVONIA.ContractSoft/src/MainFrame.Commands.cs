/*
 * Ribbon command handlers and button-state helpers for the main window. ChangeButtonState reads
 * currentProgramState and the active tab from GetCurrent, then enables or disables the ribbon
 * items in one of three groups, using SetEditButtonState for the editing buttons and
 * SetGCLQDButton for the quality-list buttons. Document commands act only when GetCurrent returns
 * a RichTextCommon. Word export goes through a temporary .tx file in a new GUID folder, and PDF
 * export runs Print inside a WaitFormTY that reports the outcome through its DialogResult. Closing
 * a project asks about saving, then clears the shared TXBuilder state, both tree views and the
 * open tabs before calling Init.
 */
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Docking2010.Views;
using DevExpress.XtraBars.Docking2010.Views.Tabbed;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.Ribbon.Gallery;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using TELVONIA.Common;
using TELVONIA.FormUI;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using TXTextControl;

namespace TELVONIA.ContractSoft
{
    public partial class MainFrame : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        /// <summary>
        /// 改变功能按钮的状态（生效或者不生效）
        /// </summary>
        private void ChangeButtonState()
        {
            // The active tab is checked only in the Edit branch, where it decides whether the
            // editing and change-tracking buttons are enabled.
            object obj = GetCurrent();
            // Edit enables the project commands. ReadOnly disables nearly everything but keeps
            // Close project available. Any other state value falls to the last branch, which
            // disables Close project as well.
            if (currentProgramState == ProgramState.Edit)
            {
                bartn_CloseProj.Enabled = true;
                bartn_Build.Enabled = true;
                // 扩展时其他按钮也随之变化

                // 只有打开合同时才启用 保存，继续编辑合同，
                barbtn_SaveAll.Enabled = true;
                barbtn_Upload.Enabled = true;

                bartn_QuickEdit.Enabled = true;
                barbtn_GCLList.Enabled = true;
                barbtn_HistoryData.Enabled = true;
                barbtn_ProjectFolder.Enabled = true;

                barbtn_UploadData.Enabled = true;

                
                barbtn_Save.Enabled = true;
                bartn_ExportDoc.Enabled = true;
                barbtn_ProjectFolder.Enabled = true;
                barbtn_Print.Enabled = true;
                // 当前是富文本编辑合同时 给其他功能按钮 生效
                if (obj is RichTextCommon)
                {
                    barbtn_Save.Enabled = true;
                    bartn_ExportDoc.Enabled = true;
                    barbtn_Print.Enabled = true;
                    barbtn_ProjectFolder.Enabled = true;

                    SetEditButtonState(true);

                    barbtn_startTrack.Enabled = true;
                    barbtn_Accept.Enabled = true;
                    barbtn_reject.Enabled = true;
                    barbtn_track.Enabled = true;
                    barbtn_previous.Enabled = true;
                    barbtn_next.Enabled = true;
                    barbtn_ShowHidden.Enabled = true;

                }
                else
                {
                    SetEditButtonState(false);
                    barbtn_startTrack.Enabled = false;
                    barbtn_Accept.Enabled = false;
                    barbtn_reject.Enabled = false;
                    barbtn_track.Enabled = false;
                    barbtn_previous.Enabled = false;
                    barbtn_next.Enabled = false;
                    barbtn_ShowHidden.Enabled = false;
                }

                // 刷新合同信息
                SetRefreshProjectInfoButton(true);
                SetGCLQDButton(false);

                // These run after SetEditButtonState, so these four stay disabled even when the
                // rich-text branch has just enabled them. Moving these lines above that call would
                // change what a rich-text tab shows.
                bartn_InsertPDF.Enabled = false;
                bartn_InsertCatalog.Enabled = false;
                bartn_DeleteCatalog.Enabled = false;

                bartn_SetCatalog.Enabled = false;

                // buttonEdit1 is enabled only in the Edit state.
                buttonEdit1.Enabled = true;
            }
            else if (currentProgramState == ProgramState.ReadOnly) // 关闭合同时，功能按钮 都失效
            {
                barbtn_startTrack.Enabled = false;
                barbtn_Accept.Enabled = false;
                barbtn_reject.Enabled = false;
                barbtn_track.Enabled = false;
                barbtn_previous.Enabled = false;
                barbtn_next.Enabled = false;
                barbtn_ShowHidden.Enabled = false;

                // In ReadOnly, Close project stays enabled so the user can still leave the open
                // project.
                bartn_CloseProj.Enabled = true;
                bartn_Build.Enabled = false;
                barbtn_Save.Enabled = false;
                barbtn_SaveAll.Enabled = false;
                bartn_ExportDoc.Enabled = false;
                bartn_QuickEdit.Enabled = false;
                barbtn_GCLList.Enabled = false;
                barbtn_HistoryData.Enabled = false;
                barbtn_ProjectFolder.Enabled = true;
                barbtn_UploadData.Enabled = false;

                SetEditButtonState(false);
                barbtn_Print.Enabled = false;
                // This later assignment is the one that takes effect, so the process-PDF button
                // ends up disabled in ReadOnly even though it was set to true a few lines earlier.
                barbtn_ProjectFolder.Enabled = false;

                SetRefreshProjectInfoButton(false);
                SetGCLQDButton(false);
                buttonEdit1.Enabled = false;
            }
            else // 编辑合同时，保存按钮生效，其他关于合同操作的按钮失效
            {
                barbtn_startTrack.Enabled = false;
                barbtn_Accept.Enabled = false;
                barbtn_reject.Enabled = false;
                barbtn_track.Enabled = false;
                barbtn_previous.Enabled = false;
                barbtn_next.Enabled = false;
                barbtn_ShowHidden.Enabled = false;

                // Unlike ReadOnly, this state also disables Close project.
                bartn_CloseProj.Enabled = false;
                bartn_Build.Enabled = false;
                barbtn_Save.Enabled = false;
                barbtn_SaveAll.Enabled = false;
                bartn_ExportDoc.Enabled = false;
                barbtn_Print.Enabled = false;
                barbtn_ProjectFolder.Enabled = false;

                bartn_QuickEdit.Enabled = false;
                barbtn_GCLList.Enabled = false;
                barbtn_HistoryData.Enabled = false;
                barbtn_ProjectFolder.Enabled = false;
                barbtn_UploadData.Enabled = false;

                SetEditButtonState(false);
                SetRefreshProjectInfoButton(false);
                SetGCLQDButton(false);
                buttonEdit1.Enabled = false;
            }



        }

        /// <summary>
        /// Only the picture-insert button follows the flag. The other editing buttons are
        /// untouched.
        /// </summary>
        private void DelegateShowInsertP(bool img)
        {
            barbtn_Image.Enabled = img;
        }

        /// <summary>
        /// 设置 文档编辑按钮的 状态（生效或者失效）
        /// </summary>
        /// <param name="isEnable"></param>
        private void SetEditButtonState(bool isEnable)
        {
            // Every document-editing item, including the style gallery rgbiStyle and the catalog
            // and PDF-insert buttons, gets the same value. A caller that needs some of them to
            // differ must set those after this call, as ChangeButtonState does.
            barbtn_Image.Enabled = isEnable;
            bartn_Find.Enabled = isEnable;
            barbtn_Brushing.Enabled = isEnable;
            bartn_Undo.Enabled = isEnable;
            bartn_Redo.Enabled = isEnable;
            bartn_Replace.Enabled = isEnable;
            bartn_tabset.Enabled = isEnable;
            bartn_DecreaseIndent.Enabled = isEnable;
            bartn_IncreaseIndent.Enabled = isEnable;
            bartn_InsertCatalog.Enabled = isEnable;
            bartn_DeleteCatalog.Enabled = isEnable;
            bartn_SetCatalog.Enabled = isEnable;
            bartn_Head.Enabled = isEnable;
            bartn_Foot.Enabled = isEnable;
            bartn_formatHeaderandFooter.Enabled = isEnable;
            bartn_PageNumber.Enabled = isEnable;
            bartn_DeletePageNumber.Enabled = isEnable;
            bartn_SetPage.Enabled = isEnable;
             rgbiStyle.Enabled = isEnable;
            bartn_InsertPDF.Enabled = isEnable;
        }

        /// <summary>
        /// 设置施工质量清单状态
        /// </summary>
        /// <param name="isEnable"></param>
        private void SetGCLQDButton(bool isEnable)
        {
            // All four quality-list buttons share one flag.
            barbtn_ClearGCLQD.Enabled = isEnable;
            barbtn_CheckGCLQD.Enabled = isEnable;
            barbtn_StopEditGCLQD.Enabled = isEnable;
            bartn_PrintGCLQD.Enabled = isEnable;
        }

        /// <summary>
        /// 刷新合同信息 按钮状态
        /// </summary>
        /// <param name="isEnable"></param>
        private void SetRefreshProjectInfoButton(bool isEnable)
        {
        }

        /// <summary>
        /// Returns whether closing may go on. With no project, or a saved one, it clears the
        /// project state at once and returns true. Yes saves through the Save handler and returns
        /// false if the project is still unsaved; otherwise it clears the state and returns true.
        /// No returns true without clearing here, and Cancel returns false.
        /// </summary>
        private bool AlertSaveBeforeCloseProject()
        {
            if (TXBuilder.project == null || TXBuilder.project.isSaved)
            {
                ClearProjectObject();
                return true;
            }

            DialogResult result = System.Windows.Forms.MessageBox.Show("文档未保存是否现在保存？", "警告", System.Windows.Forms.MessageBoxButtons.YesNoCancel);
            if (result == DialogResult.Yes)
            {
                barbtn_Save_ItemClick(null,null);
                // isSaved is checked again because the save handler may finish without saving.
                // Returning false keeps the project open. project is known to be non-null here
                // from the first check.
                if (!TXBuilder.project.isSaved)
                {
                    return false;
                }
                ClearProjectObject();

            }
            // Yes reaches this point only after a successful save and clear, and returns true like
            // No does.
            return result != DialogResult.Cancel;
        }

        /// <summary>
        /// Asks the same question as AlertSaveBeforeCloseProject but never clears the project
        /// state, which is left to the caller.
        /// </summary>
        private bool AlertSaveBeforeCloseProjectother()
        {
            if (TXBuilder.project == null || TXBuilder.project.isSaved)
            {
                return true;
            }

            DialogResult result = System.Windows.Forms.MessageBox.Show("文档未保存是否现在保存？", "警告", System.Windows.Forms.MessageBoxButtons.YesNoCancel);
            if (result == DialogResult.Yes)
            {
                barbtn_Save_ItemClick(null, null);
                if (!TXBuilder.project.isSaved)
                {
                    return false;
                }

            }
            return result != DialogResult.Cancel;
        }

        private void ClearProjectObject()
        {
            if (TXBuilder.project != null)
            {
                // Setting project to null here means the later isSaved check on project cannot run
                // after this line.
                TXBuilder.project = null;
            }
            if (TXBuilder.projectXmlDocument != null)
            {
                TXBuilder.projectXmlDocument = null;
            }

            //信息类的
            if (TXBuilder.chapterInfo != null)
            {
                // The collections are emptied in place rather than replaced, so any other code
                // holding these same list objects sees them empty too.
                TXBuilder.chapterInfo.Clear();
            }

            // 清除悬浮功能列表信息
            if (TXBuilder.txFields != null)
            {
                TXBuilder.txFields.Clear();
            }
            // 清除xml 解析得到的 分项工程 列表信息
            if (TXBuilder.xmlFields != null)
            {
                TXBuilder.xmlFields.Clear();
            }

            if (TXBuilder.project != null)
            {
                TXBuilder.project.isSaved = true;
            }
            if (treeView1.Nodes.Count > 0)
            {
                treeView1.Nodes.Clear();
            }
            if (tv_tools.Nodes.Count > 0)
            {
                tv_tools.Nodes.Clear();
            }
        }

        /// <summary>
        /// Exports the active editor to a .doc file. The editor is first saved to a temporary .tx
        /// file and reloaded into an off-screen TextControl, so flattening the fields changes only
        /// the copy and not the visible document. A missing rich-text editor or a null project
        /// throws inside the try and is shown as a message box.
        /// </summary>
        private void bartn_ExportDoc_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                RichTextCommon c = GetCurrent() as RichTextCommon;
                saveFileDialog1.AddExtension = true;
                saveFileDialog1.Filter = "Word文档|*.doc";
                saveFileDialog1.FileName = TXBuilder.project.ProjectName;
                string finalPath;
                if (saveFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    finalPath = saveFileDialog1.FileName;
                    string tempPath = CreateTempDirectory();
                    c.Save(tempPath + "txtodoc.tx");
                    using (TXTextControl.TextControl t = new TXTextControl.TextControl())//实例化
                    {
                        // Gives the off-screen control its window handle before Load is called.
                        t.CreateControl();
                        t.Load(tempPath + "txtodoc.tx", StreamType.InternalUnicodeFormat);
                        // The whole text gets a white background, which clears the shading of any
                        // highlighted text in the exported copy.
                        t.SelectAll();
                        t.TextBackColor = Color.White;

                        // Fields from every text part are first collected into a list, because
                        // removing fields while enumerating part.ApplicationFields would change
                        // the collection being walked.
                        List<ApplicationField> fieldList = new List<ApplicationField>();//申明对象表列
                        foreach (IFormattedText part in t.TextParts)
                        {

                            foreach (ApplicationField currentField in part.ApplicationFields)
                            {
                                fieldList.Add(currentField);
                            }

                        }
                        string text = "";
                        int pos = 0;
                        foreach(var af in fieldList)
                        {
                            string fieldTypeName = GetApplicationFieldTypeName(af);
                            // Only these four field types are turned into plain text. All others
                            // stay as fields, including any whose TypeName throws, which
                            // GetApplicationFieldTypeName reports as MERGEFIELD.
                            if (fieldTypeName == "DATE" || fieldTypeName == "FORMCHECKBOX"
                                || fieldTypeName == "FORMDROPDOWN" || fieldTypeName == "FORMTEXT")
                            {
                                text = af.Text;
                                // Start is one-based while Selection.Start is zero-based, so a
                                // field at Start 11 puts the caret at 10, just before the field.
                                pos = af.Start-1;
                                t.Selection.Length = 0;
                                t.Selection.Start = pos;
                                t.TextBackColor = Color.White;
                                // The field's text was read before Remove and is typed back at the
                                // caret as ordinary text.
                                t.ApplicationFields.Remove(af);
                                t.Selection.Text = text;
                            }

                        }
                        // Writes in Word binary format to the path the user chose. The temporary
                        // folder stays recorded in tempDirectories.
                        t.Save(finalPath, StreamType.MSWord);
                    }
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }



        /// <summary>
        /// Reading TypeName can throw for some fields. Any exception maps to "MERGEFIELD", which
        /// the export loop leaves unchanged.
        /// </summary>
        private string GetApplicationFieldTypeName(ApplicationField af)
        {
            try
            {
                return af.TypeName;
            }
            catch
            {
                return "MERGEFIELD";
            }
        }

        /// <summary>
        /// 创建临时文件
        /// </summary>
        /// <returns></returns>
        public static string CreateTempDirectory()
        {
            // A new GUID folder on each call keeps repeated exports from overwriting each other.
            // The result looks like <root>\PRINOFEN\<guid>\, and its trailing backslash lets
            // callers append a file name directly, as with "txtodoc.tx".
            string dir_application = Guid.NewGuid().ToString();
            string tempPath = GetRootDirectory() + @"\PRINOFEN\" + dir_application + @"\";
            Directory.CreateDirectory(tempPath);
            // Each created folder is recorded in the static tempDirectories list.
            tempDirectories.Add(tempPath);
            return tempPath;
        }

        public static String GetRootDirectory()
        {
            // After the first lookup, the value is cached in the static rootDirectory and returned
            // as is.
            if (!String.IsNullOrWhiteSpace(rootDirectory))
            {
                return rootDirectory;
            }

            rootDirectory = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            if (String.IsNullOrWhiteSpace(rootDirectory))
            {
                // When LocalApplicationData comes back empty, the same location is built from the
                // user profile.
                rootDirectory = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) + @"\AppData\Local";
            }

            return rootDirectory;
        }

        /// <summary>
        /// 删除所有的页码
        /// </summary>
        /// <returns></returns>
        public bool RemovePageNumber()
        {
            // Returns false when the active tab is not a rich-text editor or when removal throws.
            // Exceptions are logged and not rethrown.
            bool result = false;
            try
            {
                object cur = GetCurrent();
                if (cur is RichTextCommon)
                {
                    RichTextCommon currentControl = cur as RichTextCommon;
                    result =  currentControl.RemoveAllPageNumber();
                }

            }
            catch (System.Exception ex)
            {
                LogHelper.Log(LogTypeEnum.FunctionLog, "MainFrame-RemovePageNumber", "", "1", "", "",
                ex);
            }
            return result;
        }

        /// <summary>
        /// 打印
        /// </summary>
        private void Print()
        {
            // Runs inside the WaitFormTY that the export handlers open. It uses the path already
            // chosen in saveFileDialog1 and the isProcessPDF flag those handlers set, and it
            // reports the outcome by setting loading.DialogResult, which the handler reads after
            // ShowDialog returns.
            object cur = GetCurrent();
            if (cur is RichTextCommon)
            {
                RichTextCommon current = cur as RichTextCommon;
                if (current.SavePDF(saveFileDialog1.FileName, -1, false, isProcessPDF))
                {
                    loading.DialogResult = DialogResult.OK;
                }
                else
                {
                    loading.DialogResult = DialogResult.No;
                }               
            }
            else
            {
                // With no rich-text editor it waits five seconds, then reports No.
                Thread.Sleep(TimeSpan.FromSeconds(5));
                loading.DialogResult = DialogResult.No;
            }
            if (loading != null)
            {
                try
                {
                    // A failure while closing the wait form is logged rather than passed on.
                    loading.Close();
                }
                catch (Exception ex)
                {
                    LogHelper.Log(LogTypeEnum.FunctionLog, "MainFrame-Print", "", "9", "", "",
                        ex);
                }

            }

        }

        private void barbtn_Print_ItemClick(object sender, ItemClickEventArgs e)
        {
            // False selects the plain PDF export. The process-PDF handler below sets true. The
            // flag must be set before the wait form starts, because Print reads it from the shared
            // field.
            isProcessPDF = false;
            try
            {
                object cur = GetCurrent();
                // Saves the active document before exporting. The process-PDF handler does not do
                // this.
                SaveCurrent(cur);

                if (cur is RichTextCommon)
                {
                    saveFileDialog1.AddExtension = true;
                    saveFileDialog1.Filter = "PDF文档|*.pdf";
                    saveFileDialog1.FileName = TXBuilder.project.ProjectName;
                    if (saveFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        // ShowDialog blocks until the wait form closes, and by then Print has set
                        // DialogResult to OK or No.
                        loading = new WaitFormTY(Print, 0, "请稍后", "正在导出PDF文件...");
                        loading.ShowDialog();

                        if (loading.DialogResult == DialogResult.OK)
                        {                          
                            System.Windows.Forms.MessageBox.Show("导出PDF成功！");
                        }
                        else
                        {
                            System.Windows.Forms.MessageBox.Show("导出PDF失败！");
                        }
                    }

                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("请打开需要打印的文档");
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.ToString());
                LogHelper.Log(LogTypeEnum.ERROR, "MainFrame-barbtn_Print_ItemClick", "", "", "", "", ex);
            }
            finally
            {
            }
        }

        /// <summary>
        /// Same flow as the print handler, but with isProcessPDF set to true and without saving the
        /// document first.
        /// </summary>
        private void barbtn_ProjectFolder_ItemClick(object sender, ItemClickEventArgs e)
        {
            isProcessPDF = true;
            try
            {
                object cur = GetCurrent();

                if (cur is RichTextCommon)
                {
                    saveFileDialog1.AddExtension = true;
                    saveFileDialog1.Filter = "PDF文档|*.pdf";
                    saveFileDialog1.FileName = TXBuilder.project.ProjectName;
                    if (saveFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        loading = new WaitFormTY(Print, 0, "请稍后", "正在导出过程PDF文件...");
                        loading.ShowDialog();

                        if (loading.DialogResult == DialogResult.OK)
                        {                        
                            System.Windows.Forms.MessageBox.Show("导出过程PDF成功！");
                        }
                        else
                        {
                            System.Windows.Forms.MessageBox.Show("导出过程PDF失败！");
                        }
                    }

                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("请打开需要打印的文档");
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.ToString());
                LogHelper.Log(LogTypeEnum.ERROR, "MainFrame-barbtn_ProjectFolder_ItemClick", "", "", "", "", ex);
            }
            finally
            {

            }
        }

        /// <summary>
        /// Callback that the brushing handler gives to the editor. True paints the Brushing button
        /// light blue. False only turns UseBackColor off, which restores the default look and
        /// leaves BackColor unchanged.
        /// </summary>
        private void ChangeColor(bool show)
        {
            if (show)
            {
                barbtn_Brushing.Appearance.Options.UseBackColor = true;
                barbtn_Brushing.Appearance.BackColor = Color.LightBlue;
            }
            else
            {
                barbtn_Brushing.Appearance.Options.UseBackColor = false;
            }
        }

        /// <summary>
        /// Hooks up the color callback before SetOnBrushing, so the editor can already reach
        /// ChangeColor when brushing mode starts.
        /// </summary>
        private void barbtn_Brushing_ItemClick(object sender, ItemClickEventArgs e)
        {
            object cur = GetCurrent();
            if (cur is RichTextCommon)
            {
                (cur as RichTextCommon).changeButtonColor = ChangeColor;
                RichTextCommon current = cur as RichTextCommon;
                // FormatPainter means the picked-up format is applied to the next selection.
                current.richTextControlBrushing.BrushingType = BrushingType.FormatPainter;
                current.SetOnBrushing(1);

            }
            else
            {

            }
        }

        /// <summary>
        /// Like the Replace and Find handlers below, this does nothing when the active tab is not a
        /// rich-text editor.
        /// </summary>
        private void bartn_Undo_ItemClick(object sender, ItemClickEventArgs e)
        {
            object cur = GetCurrent();
            if (cur is RichTextCommon)
            {
                (cur as RichTextCommon).UnDo();
            }
            else
            {

            }
        }

        private void bartn_Replace_ItemClick(object sender, ItemClickEventArgs e)
        {
            object cur = GetCurrent();
            if (cur is RichTextCommon)
            {
                (cur as RichTextCommon).Replace();
            }
            else
            {

            }
        }

        private void bartn_Find_ItemClick(object sender, ItemClickEventArgs e)
        {
            object cur = GetCurrent();
            if (cur is RichTextCommon)
            {
                (cur as RichTextCommon).Find();
            }
            else
            {

            }
        }

        /// <summary>
        /// Errors from inserting a picture are logged and not shown to the user.
        /// </summary>
        private void barbtn_Image_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                object cur = GetCurrent();
                if (cur is RichTextCommon)
                {
                    (cur as RichTextCommon).insertPicture_Click(sender, e);

                }
            }
            catch (System.Exception ex)
            {
                LogHelper.Log(LogTypeEnum.FunctionLog, "MainFrame-barbtn_Image_ItemClick", "", "1", "", "",
                    ex);
            }

        }

        /// <summary>
        /// The node's Tag holds a ChapterInfo serialized as JSON, and its number names the
        /// application field to scroll to. A number with no matching field leaves the view where it
        /// is.
        /// </summary>
        private void treeView1_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            //文档定位到对应位置
            TXTextControl.ApplicationField applicationField = TXBuilder.textControl.ApplicationFields.GetItem(JsonConvert.DeserializeObject<ChapterInfo>(e.Node.Tag.ToString()).number);
            if (applicationField == null)
            {
                return;
            }
            Paragraph p = TXBuilder.textControl.Paragraphs.GetItem(applicationField.Start);
            // Scrolls so the field sits one line height plus the paragraph's line spacing below
            // the top edge. Example: Bounds.Y 5000, Height 300 and LineSpacing 100 give a scroll Y
            // of 4600.
            Point pot = new Point(0, applicationField.Bounds.Y - applicationField.Bounds.Height - p.Format.LineSpacing);

            TXBuilder.textControl.ScrollLocation = pot;

        }

        private void hideContainerLeft_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Closes the project and resets the window. It asks about saving first, then clears the
        /// state, removes every tab, hides panel2 and calls Init.
        /// </summary>
        private void bartn_CloseProj_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                if (AlertSaveBeforeCloseProject())
                {
                    // Needed for the No answer, where AlertSaveBeforeCloseProject returns true
                    // without clearing anything.
                    ClearProjectObject();
                    if (tabbedView1.Documents.Count > 0)
                    {
                        // ToList takes a snapshot, because RemoveDocument changes the Documents
                        // collection that the loop would otherwise be walking.
                        foreach (var item in tabbedView1.Documents.ToList())
                        {
                            tabbedView1.RemoveDocument(item.Control);
                            if (tabbedView1.Documents.Count == 0)
                            {
                                break;
                            }
                        }

                    }
                    panel2.Visible = false;
                    Init();

                }

            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Cancelling the close and hiding the panel instead keeps the panel so it can be shown
        /// again. dp_tools is handled the same way below.
        /// </summary>
        private void dp_ml_ClosingPanel(object sender, DockPanelCancelEventArgs e)
        {
            dp_ml.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Hidden;
            e.Cancel = true;
        }

        /// <summary>
        /// The button toggles the panel between AutoHide and Visible, and its caption switches
        /// between "固定" (pin) and "隐藏" (hide) to name the next action. Buttons with any other
        /// caption are ignored.
        /// </summary>
        private void dp_ml_CustomButtonClick(object sender, DevExpress.XtraBars.Docking2010.ButtonEventArgs e)
        {
            if (e.Button.Properties.Caption=="固定"|| e.Button.Properties.Caption == "隐藏")
            {
                var dpl = sender as DockPanel;
                if (dpl.Visibility == DevExpress.XtraBars.Docking.DockVisibility.AutoHide)
                {
                    dpl.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Visible;
                    e.Button.Properties.Caption = "隐藏";
                }
                else
                {
                    dpl.Visibility = DevExpress.XtraBars.Docking.DockVisibility.AutoHide;
                    e.Button.Properties.Caption = "固定";

                }
            }
        }

        private void dp_tools_ClosingPanel(object sender, DockPanelCancelEventArgs e)
        {
            dp_tools.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Hidden;
            e.Cancel = true;
        }


        private void bartn_SetCatalog_ItemClick(object sender, ItemClickEventArgs e)
        {

         

        }


        /// <summary>
        /// 重新给右侧输出panel进行赋值
        /// </summary>
        private void Reassign()
        {
            // Copies each parsed field's current text into every panel2 control whose Tag converts
            // to that field's ID. Convert.ToInt32 turns a null Tag into 0 and throws on a
            // non-numeric Tag.
            foreach (var item in TXBuilder.xmlFields)
            {
                ApplicationField applicationField = TXBuilder.textControl.ApplicationFields.GetItem(item.number);
                if (applicationField != null)
                {
                    foreach (Control control in panel2.Controls)
                    {
                        if (applicationField.ID == Convert.ToInt32(control.Tag))
                        {
                            control.Text = applicationField.Text;
                        }
                    }
                }
            }
        }
    }
}
