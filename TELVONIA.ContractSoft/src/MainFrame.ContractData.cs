/*
 * Runs the main window's ribbon actions for editing a contract document. These are a quick-edit
 * side panel that mirrors the document's application fields as input controls and writes edits
 * back, a save that reopens the project's .tx file in a fresh tab, the import of an encrypted
 * package into a new project, and sending or exporting the field values as JSON. State is shared
 * through TXBuilder members (xmlFields, textControl, project, bidGuid, projectJsonData, openType)
 * and through the form's tabbedView1, panel2, currentRichTextControl and targetPath. Each
 * quick-edit control keeps its application field ID in Tag, and the change and click handlers
 * parse that ID back to find the field. Upload and export read TXBuilder.bidGuid, which the import
 * step sets from the package JSON.
 */
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking2010;
using DevExpress.XtraBars.Docking2010.Views;
using DevExpress.XtraEditors;
using log4net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using _SoltaNo.Base.Help;
using TELVONIA.Common;
using TELVONIA.Common.DTO;
using TELVONIA.FormUI;
using TXTextControl;

namespace TELVONIA.ContractSoft
{
    public partial class MainFrame : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        /// <summary>
        /// 添加快速编辑数据
        /// </summary>
        private void InitQuickEdit()
        {
            // panel2 is shown and emptied first, so each call rebuilds the panel from the current
            // field values instead of appending to old controls.
            panel2.Show();
            panel2.Controls.Clear();
            // Each accepted field adds exactly two entries, the input control and then its label,
            // so controlList.Count / 2 is the number of rows already placed.
            List<Control> controlList = new List<Control>();
            // Fields are taken in xmlFields order. A field is skipped when the document has no
            // application field with its number, or when its chartType and inputType pair matches
            // none of the three control kinds below.
            foreach (FieldInfo itemField in TXBuilder.xmlFields)
            {
                //控件
                var targetField = TXBuilder.textControl.ApplicationFields.GetItem(itemField.number);
                if (targetField != null && new string[] { "字符串", "整数", "小数" }.Contains(itemField.chartType) && itemField.inputType == "文本域")
                {
                    //标头
                    Label titleLabel = new Label();
                    titleLabel.Text = itemField.displayName;
                    // Row position is 30 pixels per row plus a 10 pixel top margin. For the third
                    // accepted field Count is 4, so Y = 30 * 2 + 10 = 70.
                    titleLabel.Location = new Point(10, 30 * (controlList.Count / 2) + 10);

                    TextBox textBox = new TextBox();
                    textBox.ReadOnly = itemField.isReadonly;
                    // The application field ID is kept in Tag. Item_Click, Item_TextChanged and
                    // Item_SelectedIndexChanged parse it back to find the field in the document.
                    textBox.Tag = targetField.ID;
                    textBox.Text = targetField.Text;
                    // This X is temporary, because the layout pass below moves every input control
                    // to 30% of the panel width.
                    textBox.Location = new Point(titleLabel.Width + 10, 30 * (controlList.Count / 2) + 10);
                    textBox.Margin = new Padding { Top = 8, };
                    controlList.Add(textBox);
                    controlList.Add(titleLabel);
                }
                else if (targetField != null && new string[] { "字符串" }.Contains(itemField.chartType) && itemField.inputType == "下拉框")
                {
                    //标头
                    Label titleLabel = new Label();
                    titleLabel.Text = itemField.displayName;
                    titleLabel.Location = new Point(10, 30 * (controlList.Count / 2) + 10);


                    ComboBox comboBox = new ComboBox();
                    comboBox.Tag = targetField.ID;
                    foreach (string item in itemField.comboBoxItem)
                    {
                        comboBox.Items.Add(item);
                    }
                    // The current document text preselects the matching entry, and text not found
                    // in comboBoxItem leaves the combo with no selection. DropDownList below
                    // limits the choice to the listed items.
                    int index = itemField.comboBoxItem.IndexOf(targetField.Text);
                    if (index >= 0)
                    {
                        comboBox.SelectedIndex = index;
                    }
                    comboBox.Location = new Point(titleLabel.Width + 10, 30 * (controlList.Count / 2) + 10);
                    comboBox.Margin = new Padding { Top = 8, };
                    comboBox.DropDownStyle = ComboBoxStyle.DropDownList;

                    controlList.Add(comboBox);
                    controlList.Add(titleLabel);
                }
                else if (targetField != null && new string[] { "时间" }.Contains(itemField.chartType) && itemField.inputType == "文本域")
                {
                    //标头
                    Label titleLabel = new Label();
                    titleLabel.Text = itemField.displayName;
                    titleLabel.Location = new Point(10, 30 * (controlList.Count / 2) + 10);

                    DateTimePicker picker = new DateTimePicker();
                    picker.Tag = targetField.ID;

                    // The picker value comes from the field text when it parses as a date.
                    // Otherwise the current date, or date and time, is written in a form suited to
                    // the chartFormat, and that text is parsed again below.
                    var showText = string.Empty;
                    var showFormat = string.Empty;
                    var pickerFormat = DateTimePickerFormat.Long;
                    DateTime resultDate = new DateTime();
                    // For this format Format stays Long, so the picker shows the system long date
                    // pattern and the CustomFormat set here has no effect.
                    if (itemField.chartFormat == "2020年01月01日")
                    {
                        showText = string.IsNullOrWhiteSpace(targetField.Text) == false && DateTime.TryParse(targetField.Text, out resultDate) ? targetField.Text : DateTime.Now.ToLongDateString();
                        showFormat = "yyyy-MM-dd";
                    }
                    else if (itemField.chartFormat == "2020年01月01日 00:00:00")
                    {
                        showText = string.IsNullOrWhiteSpace(targetField.Text) == false && DateTime.TryParse(targetField.Text, out resultDate) ? targetField.Text : DateTime.Now.ToLongDateString() + DateTime.Now.ToLongTimeString();
                        showFormat = "yyyy年MM月dd日 HH:mm:ss";
                        pickerFormat = DateTimePickerFormat.Custom;
                    }
                    else if (itemField.chartFormat == "2020-01-01")
                    {
                        showText = string.IsNullOrWhiteSpace(targetField.Text) == false && DateTime.TryParse(targetField.Text, out resultDate) ? targetField.Text : DateTime.Now.ToShortDateString();
                        showFormat = "yyyy-MM-dd";
                        pickerFormat = DateTimePickerFormat.Custom;
                    }
                    else if (itemField.chartFormat == "2020-01-01 00:00:00")
                    {
                        showText = string.IsNullOrWhiteSpace(targetField.Text) == false && DateTime.TryParse(targetField.Text, out resultDate) ? targetField.Text : DateTime.Now.ToString();
                        showFormat = "yyyy-MM-dd HH:mm:ss";
                        pickerFormat = DateTimePickerFormat.Custom;
                    }
                    picker.Value = DateTime.Parse(showText);
                    picker.CustomFormat = showFormat;
                    picker.Format = pickerFormat;


                    picker.Location = new Point(titleLabel.Width + 10, 30 * (controlList.Count / 2) + 10);
                    picker.Margin = new Padding { Top = 8, };
                    controlList.Add(picker);
                    controlList.Add(titleLabel);


                }
                else
                {
                    continue;
                }
            }

            //控件
            int maxWidth = 0;
            foreach (Control item in controlList)
            {
                if (item is Label)
                {
                    if (item.Width > maxWidth)
                    {
                        maxWidth = item.Width;
                    }
                }
            }
            foreach (Control item in controlList)
            {
                if (item is Label)
                {
                    // Labels take 29% of the panel width and are right aligned, so their text ends
                    // just left of the inputs, which start at 30%. For a 400 pixel panel the
                    // labels are 116 wide and the inputs sit at X 120 with width 240.
                    item.Width = Convert.ToInt32(panel2.Width * 0.29);
                    (item as Label).TextAlign = ContentAlignment.MiddleRight;
                }
                else
                {
                    if (item != null)
                    {
                        item.Location = new Point(Convert.ToInt32(panel2.Width * 0.3), item.Location.Y);
                        item.Width = Convert.ToInt32(panel2.Width * 0.6);
                        // Handlers are attached only after every initial Text, SelectedIndex and
                        // Value has been set, so building the panel does not push values back into
                        // the document. MouseDown on any input scrolls the document to its field.
                        item.MouseDown += Item_Click;
                        if (item is ComboBox)
                        {
                            (item as ComboBox).SelectedIndexChanged += Item_SelectedIndexChanged;
                        }
                        else if (item is DateTimePicker)
                        {
                            (item as DateTimePicker).ValueChanged += Item_TextChanged;
                        }
                        else
                        {
                            // TextBoxes write back to the document on every keystroke through
                            // TextChanged.
                            item.TextChanged += Item_TextChanged;
                        }
                    }
                }
            }


            //显示
            foreach (Control item in controlList)
            {
                // Controls join the panel only after they have been sized and wired, and they are
                // added in list order.
                panel2.Controls.Add(item);
            }
        }

        /// <summary>
        /// 有输入变化了，同步到文档里面去
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Item_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Looks up the application field by the ID in Tag and replaces its text with the item
            // the combo currently shows.
            TXBuilder.textControl.ApplicationFields.GetItem(int.Parse((sender as Control).Tag.ToString())).Text = (sender as ComboBox).Text;
        }
        /// <summary>
        /// 有输入变化了，同步到文档里面去
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Item_TextChanged(object sender, EventArgs e)
        {
            // Unlike the GetItem lookup, this scans all application fields and updates every one
            // whose ID equals the Tag value, so nothing is written when none matches. For a
            // DateTimePicker, Text is the value as shown in its current format, so the document
            // receives that formatted string.
            foreach (var item in TXBuilder.textControl.ApplicationFields)
            {
                if (item is TXTextControl.ApplicationField && (item as TXTextControl.ApplicationField).ID == int.Parse((sender as Control).Tag.ToString()))
                {
                    (item as TXTextControl.ApplicationField).Text = (sender as Control).Text;
                }
            }
        }
        /// <summary>
        /// 定位
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Item_Click(object sender, EventArgs e)
        {
            // Finds the field for the clicked input and the paragraph at the field's start
            // position, whose line spacing is used as an extra gap.
            var target = TXBuilder.textControl.ApplicationFields.GetItem(int.Parse((sender as Control).Tag.ToString()));
            var currentPara = TXBuilder.textControl.Paragraphs.GetItem(target.Start);


            // Scrolls to the left edge and to a Y one field height and one line spacing above the
            // field's top. For Bounds.Y 5000, Bounds.Height 300 and LineSpacing 100, the target Y
            // is 4600.
            Point position = new Point(0, (target.Bounds.Y - target.Bounds.Height - currentPara.Format.LineSpacing));
            TXBuilder.textControl.ScrollLocation = position;
        }

        /// <summary>
        /// 快速编辑
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bartn_QuickEdit_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {

            // Toggles the panel. When it is hidden, InitQuickEdit rebuilds it and shows it, so
            // reopening always reflects the current field values. When it is visible, it is only
            // hidden.
            if (panel2.Visible == false)
            {
                this.InitQuickEdit();
            }
            else
            {
                panel2.Visible = false;
            }
        }

        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void barbtn_SaveAll_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {

            try
            {


                // openType is set to Create even when no document is active and nothing else runs.
                TXBuilder.openType = "Create";
                if (tabbedView1.ActiveDocument != null)
                {
                    // The active project data is saved first. If SaveCurrent reports false, the
                    // open tabs are left untouched.
                    var oldData = this.GetCurrent();
                    //先保存工程
                    if (!this.SaveCurrent(oldData))
                    {
                        return;
                    }
                    // Iterates over a snapshot from ToList because RemoveDocument changes the
                    // Documents collection. The loop stops once no documents are left.
                    foreach (BaseDocument item in tabbedView1.Documents.ToList())
                    {
                        tabbedView1.RemoveDocument(item.Control);
                        if (tabbedView1.Documents.Count == 0)
                        {
                            break;
                        }
                    }

                    // The saved project is reopened from the .tx file named after fileAsName in
                    // the project folder, for example path\name.tx for fileAsName "name". It opens
                    // in a new editor tab titled fileAsName, and the new editor's changeFieldValue
                    // is wired to Reassign, as the import path also does.
                    currentRichTextControl = new RichTextCommon(TXBuilder.project.path + "\\" + TXBuilder.project.fileAsName + ".tx");
                    currentRichTextControl.changeFieldValue += Reassign;
                    tabbedView1.AddDocument(currentRichTextControl);
                    tabbedView1.ActivateDocument(tabbedView1.Documents[tabbedView1.Documents.Count - 1].Control);
                    tabbedView1.Documents[tabbedView1.Documents.Count - 1].Control.Text = TXBuilder.project.fileAsName;

                    //保存后改变状态
                    TXBuilder.project.isSaved = false;
                }
            }
            catch (Exception ex)
            {
                // Any failure, including one from GetCurrent or SaveCurrent, is shown in full in a
                // message box.
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// 上传
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void barbtn_Upload_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // The chosen package file and working path arrive through OpenObjectEvent, which
            // Form_OpenObjectEvent handles.
            var form = new SelectPath();
            form.OpenObjectEvent += Form_OpenObjectEvent;
            form.ShowDialog();
        }
        /// <summary>
        /// Imports a package into a new project in these steps: extract it, check the three
        /// required file kinds, read the JSON summary and the XML template, create the project, zip
        /// it to its real path and open it in the editor. Any exception aborts the import with a
        /// message box and a log entry.
        /// </summary>
        private void Form_OpenObjectEvent(string filePath, string workPath)
        {
            try
            {

                // If the save prompt returns false, the import is cancelled before anything
                // changes.
                if (AlertSaveBeforeCloseProject() == false)
                {
                    return;
                }
                // TXBuilder.project is replaced before the package is checked, so a failure after
                // this point leaves the new object in place rather than the previous project.
                TXBuilder.project = new ProjectInfo();

                var id = System.Guid.NewGuid().ToString();
                // A fresh GUID folder under the application's target directory keeps each import's
                // extracted files apart. targetPath is a form field, not a local.
                targetPath = Application.StartupPath + "\\target\\" + id;

                TXBuilder.project.path = targetPath;

                //导入的压缩文件带有加密功能
                var importResult = CompressHelper.UnCompress(filePath, targetPath, TXBuilder.importPackageKey);
                // Any CompressResultEnum other than Success stops the import through the catch
                // below.
                if (importResult != CompressResultEnum.Success)
                {
                    throw new Exception("解压失败");
                }
                // The package must contain at least one .tx, one .json and one .xml file at its
                // top level. Each missing kind is logged and then reported through the catch, and
                // only the first file of each kind is used.
                if (Directory.GetFiles(targetPath, "*.tx").Length == 0)
                {
                    LogHelper.Log(LogTypeEnum.ERROR, "TXBuilder_OpenProject", "", "3", "", "未找到解压缩的TX文档文件，请检查", null);
                    throw new Exception("请选择正确的文件，请检查");
                }
                string[] jsonfileList = Directory.GetFiles(targetPath, "*.json");
                if (jsonfileList.Length == 0)
                {
                    LogHelper.Log(LogTypeEnum.ERROR, "TXBuilder_OpenProject", "", "3", "", "未找到解压缩的JSON文档文件，请检查", null);
                    throw new Exception("请选择正确的文件，请检查");
                }

                string[] xmlfileList = Directory.GetFiles(targetPath, "*.xml");
                if (xmlfileList.Length == 0)
                {
                    LogHelper.Log(LogTypeEnum.ERROR, "TXBuilder_OpenProject", "", "3", "", "未找到解压缩的XML文档文件，请检查", null);
                    throw new Exception("请选择正确的文件，请检查");
                }

                using (StreamReader file = File.OpenText(jsonfileList[0]))
                using (JsonTextReader reader = new JsonTextReader(file))
                {
                    // The whole JSON file is loaded as a JObject and kept on TXBuilder before
                    // being turned into ExportJsonData below.
                    TXBuilder.projectJsonData = (JObject)JToken.ReadFrom(reader);
                }
                // openType is switched to Input before CreateProject runs.
                TXBuilder.openType = "Input";
                //解包主版本
                MoBan targetMoban = XmlHelper.GetMobanByPath(xmlfileList[0]);
                //解包tx数据
                ExportJsonData projectData = JsonConvert.DeserializeObject<ExportJsonData>(TXBuilder.projectJsonData.ToString());
                // The bidGuid read from the package is what upload and export later send as
                // ProjectPackageItemguid.
                TXBuilder.bidGuid = projectData.ProjectPackageItemguid;

                // Both the contract name and the template name come from the XML template, while
                // the template GUID comes from the JSON.
                ContractDTO contract = new ContractDTO()
                {
                    Name = targetMoban.templateName,
                    ItemName = string.Empty,
                    ContractTemplateAguid = projectData.ContractTemplateAguid,
                    ContractTemplateName = targetMoban.templateName,
                    Version = targetMoban.version,
                    TemplateDescription = targetMoban.description
                };

                TXBuilder.CreateProject(workPath, contract, targetMoban, targetPath);

                // The new project folder is zipped to realPath right after creation, and the
                // editor then opens templateCompressPath.
                TXBuilder.SaveToZip(TXBuilder.project.path, TXBuilder.project.realPath);
                currentProgramState = ProgramState.Edit;
                currentRichTextControl = new RichTextCommon(TXBuilder.templateCompressPath);
                currentRichTextControl.changeFieldValue += Reassign;
                currentRichTextControl.showInsertPicture = DelegateShowInsertP;

                // Both tree views are rebuilt, and each node stores its chapter or field as JSON
                // in Tag.
                treeView1.Nodes.Clear();
                tv_tools.Nodes.Clear();
                foreach (var item in TXBuilder.chapterInfo)
                {
                    treeView1.Nodes.Add(new TreeNode() { Text = item.chapterName, Tag = JsonConvert.SerializeObject(item) });
                }
                foreach (var item in TXBuilder.xmlFields)
                {
                    tv_tools.Nodes.Add(new TreeNode() { Text = item.displayName, Tag = JsonConvert.SerializeObject(item) });
                }

                // Existing tabs are removed with the same snapshot loop as in
                // barbtn_SaveAll_ItemClick.
                if (tabbedView1.Documents.Count > 0)
                {
                    foreach (BaseDocument item in tabbedView1.Documents.ToList())
                    {
                        tabbedView1.RemoveDocument(item.Control);
                        if (tabbedView1.Documents.Count == 0)
                        {
                            break;
                        }
                    }
                }
                tabbedView1.AddDocument(currentRichTextControl);
                tabbedView1.ActivateDocument(tabbedView1.Documents[tabbedView1.Documents.Count - 1].Control);
                tabbedView1.Documents[tabbedView1.Documents.Count - 1].Control.Text = TXBuilder.project.fileAsName;
                this.ChangeButtonState();
                // The quick-edit panel is hidden because its controls belong to the previous
                // document. The next toggle rebuilds it.
                panel2.Visible = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                LogHelper.Log(LogTypeEnum.ERROR, "MainFrame-barbtn_Open_ItemClick", "", "", "", "", ex);
            }
        }

        /// <summary>
        /// 回传部分数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void barbtn_UploadData_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                //合同
                Dictionary<string, string> contractKeyValueContent = new Dictionary<string, string>();
                // For each template field, the first application field with the same ID supplies
                // the value, keyed by domainName. A domainName seen before keeps its first value,
                // and fields absent from the document are left out.
                foreach (var xmlField in TXBuilder.xmlFields)
                {
                    foreach (TXTextControl.ApplicationField item in TXBuilder.textControl.ApplicationFields)
                    {
                        if (xmlField.number == item.ID && contractKeyValueContent.Keys.Contains(xmlField.domainName) == false)
                        {
                            if (new string[] { "时间" }.Contains(xmlField.chartType))
                            {
                                // Time values are normalized to yyyy-MM-dd HH:mm:ss. Text that
                                // DateTime.Parse cannot read, including empty text, throws and
                                // ends in the generic error message below.
                                contractKeyValueContent.Add(xmlField.domainName, DateTime.Parse(item.Text).ToString("yyyy-MM-dd HH:mm:ss"));
                            }
                            else
                            {
                                contractKeyValueContent.Add(xmlField.domainName, item.Text);
                            }
                            break;
                        }
                    }
                }

                //导出合同摘要jsonbao
                ExportJsonData exportData = new ExportJsonData()
                {
                    ContractTemplateAguid = TXBuilder.project.templateGuid,
                    ProjectPackageItemguid = TXBuilder.bidGuid,
                    contractKeyContent = contractKeyValueContent,
                    biddingKeyContent = new Dictionary<string, string>(),
                };

                // The server receives two form fields: ContractContent, holding the serialized
                // ExportJsonData, and token from HttpHelp.
                Dictionary<string, string> updateContractKeyValue = new Dictionary<string, string>();
                updateContractKeyValue.Add("ContractContent", JsonConvert.SerializeObject(exportData));
                updateContractKeyValue.Add("token", HttpHelp.token);
                // The reply must be a flat JSON object with string values. A reply that cannot be
                // read that way throws and is reported as the generic error.
                Dictionary<string, string> updateResult = JsonConvert.DeserializeObject<Dictionary<string, string>>(HttpHelp.PostXForm(ApiHelper.UpdateContractContentConnections(), updateContractKeyValue));
                // An Error key means failure. Otherwise, a Status of Error with a Message shows
                // the server's own message, and anything else counts as success.
                if (updateResult.Keys.Contains("Error"))
                {
                    MessageBox.Show("回传数据出错,请检查网络资源或联系系统管理员！");
                }
                else if (updateResult.Keys.Contains("Status") && updateResult.Keys.Contains("Message") && updateResult["Status"] == "Error")
                {
                    MessageBox.Show(updateResult["Message"].ToString());
                }
                else
                {
                    MessageBox.Show("回传成功！");


                }

            }
            catch (Exception ex)
            {
                // Every exception, whether from parsing dates, posting or reading the reply, ends
                // here with a log entry and the same generic message.
                LogHelper.Log(LogTypeEnum.ERROR, "barbtn_UploadData_ItemClick", "", "", "", "", ex);
                MessageBox.Show("回传数据出错,请检查网络资源或联系系统管理员！");
            }
        }

        /// <summary>
        /// 导出文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void barbtn_HistoryData_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                //合同
                Dictionary<string, string> contractKeyValueContent = new Dictionary<string, string>();

                // Collects values the same way as barbtn_UploadData_ItemClick, except that time
                // fields keep their document text without reformatting.
                foreach (var xmlField in TXBuilder.xmlFields)
                {
                    foreach (TXTextControl.ApplicationField item in TXBuilder.textControl.ApplicationFields)
                    {
                        if (xmlField.number == item.ID && contractKeyValueContent.Keys.Contains(xmlField.domainName) == false)
                        {
                            contractKeyValueContent.Add(xmlField.domainName, item.Text);
                            break;
                        }
                    }
                }

                //导出合同jsonbao
                ExportJsonData exportData = new ExportJsonData()
                {
                    ContractTemplateAguid = TXBuilder.project.templateGuid,
                    ProjectPackageItemguid = TXBuilder.bidGuid,
                    contractKeyContent = contractKeyValueContent,
                    biddingKeyContent = new Dictionary<string, string>(),
                };
                folderBrowserDialog1.ShowNewFolderButton = true;
                // Cancelling the folder dialog ends the export without writing anything.
                if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
                {
                    // The JSON is staged in its own GUID folder under the application's target
                    // directory, and that folder is then zipped, so the package holds only this
                    // JSON file.
                    var packageFolder = Application.StartupPath + @"\target\" + Guid.NewGuid().ToString("N");
                    Directory.CreateDirectory(packageFolder);

                    var jsonPath = packageFolder + @"\" + Guid.NewGuid().ToString("N") + DateTime.Now.ToString("yyyy-MM-dd") + ".json";
                    // The name begins with a new GUID, so this check normally passes. An existing
                    // file would be left as it is and zipped unchanged.
                    if (File.Exists(jsonPath) == false)
                    {
                        StreamWriter sw = new StreamWriter(new FileStream(jsonPath, FileMode.Create, FileAccess.ReadWrite));
                        sw.Write(JsonConvert.SerializeObject(exportData));
                        sw.Flush();
                        sw.Close();
                    }


                    // The package name is a 32-digit GUID without dashes, followed by the date as
                    // yyyyMMdd and the time as HHmmss, with the .CTHTYS extension. It is placed in
                    // the chosen folder.
                    var targetPath = folderBrowserDialog1.SelectedPath + @"\" + Guid.NewGuid().ToString("N") + DateTime.Now.ToString("yyyyMMdd") + DateTime.Now.ToString("HHmmss") + ".CTHTYS";

                    TXBuilder.SaveToZip(packageFolder, targetPath);

                    MessageBox.Show("导出成功！路径：" + targetPath);
                }

            }
            catch (Exception ex)
            {
                // Errors during collection, writing or zipping are shown in full and logged.
                MessageBox.Show(ex.ToString());
                LogHelper.Log(LogTypeEnum.ERROR, "barbtn_HistoryData_ItemClick", "", "", "", "", ex);
            }
        }



        /// <summary>
        /// 网络配置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bartn_bcwj_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Opens the network settings dialog modally, and nothing here reads its result.
            NetWorkSettings form = new NetWorkSettings();
            form.ShowDialog();
        }

        protected override void Dispose(bool disposing)
        {
            // Follows the standard designer disposal pattern. The components container is disposed
            // only on explicit disposal, not from a finalizer, and then the base form releases its
            // own resources.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
