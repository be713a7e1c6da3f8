/*
 * Hosts a TX Text Control editor for one contract document. It loads the document from the path
 * given at construction and, in the "Create" and "Input" open modes, fills each application field
 * from service or imported data using the definitions in TXBuilder.xmlFields. Clicking an editable
 * field opens a dialog, or overlays a date picker or combo box on the field. The chosen text is
 * written to every field with that ID, and changeFieldValue is raised. A format brush captures
 * formats into richTextControlBrushing and applies them on mouse-up inside a counted
 * BeginUndo/EndUndo group. SavePDF writes the current document back to its path, reloads it into a
 * second control, and stamps a QR code and a watermark on each page before exporting.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Linq;
using System.Collections.Generic;
using TXTextControl;
using System.Drawing;
using ThoughtWorks.QRCode.Codec;
using System.Text.RegularExpressions;
using TELVONIA.Common;
using TELVONIA.Common.DTO;
using Newtonsoft.Json;
using _SoltaNo.Base.Help;
using System.Drawing.Imaging;
using DevExpress.XtraBars;
using TELVONIA.Common.Security;
using System.Net;
using System.Text;

namespace TELVONIA.FormUI
{
    /// <summary>
    /// Reads much of its input from static TXBuilder state, which must be set before the Load event
    /// fires: openType, bidGuid, projectJsonData, xmlFields and chapterInfo.
    /// </summary>
    public class RichTextCommon : UserControl
    {
        //指定TEMP目录避免C盘会出现一些系统的Temp目录
        static string rootDirectory = string.Empty;

        /// <summary>
        /// Static, so it is shared by every instance; each folder made by CreateTempDirectory is
        /// appended here.
        /// </summary>
        private static List<string> tempDirectories = new List<string>();

        /// <summary>
        /// Twips per screen pixel, computed once in the constructor. The overlay pickers divide
        /// field bounds, which are in twips, by it to get pixel positions.
        /// </summary>
        private int twipsPerPixel = 0;

        /// <summary>
        /// 合同文档路径
        /// </summary>
        private string documentpath;

        /// <summary>
        /// Nesting depth for BeginUndo/EndUndo, so that nested callers share one TX undo action.
        /// The outermost BeginUndo sets it to 1, and inner calls increment it.
        /// </summary>
        int undoIndex = 0;

        /// <summary>
        /// True while a TX undo action opened by BeginUndo has not yet been closed by the matching
        /// outermost EndUndo.
        /// </summary>
        bool isInUndoActionStart = false;
        /// <summary>
        /// Checked by the outermost EndUndo: when true, the whole undo history is cleared right
        /// after the action closes, and the flag is reset.
        /// </summary>
        bool isClearUndo = false;
        /// <summary>
        /// Invoked by textControl1_InputPositionChanged with true or false, depending on whether
        /// the chapter at the caret allows additions; it is skipped when null.
        /// </summary>
        public DelegateShowInsertPicture showInsertPicture;

        /// <summary>
        /// The field whose date picker or combo box is currently open. The LostFocus handlers use
        /// its ID to find every field to update, so only one picker can be pending at a time.
        /// </summary>
        ApplicationField applicationFieldByTime;

        /// <summary>
        /// True only while InsertImage is adding the image to the document; the finally block
        /// resets it.
        /// </summary>
        bool isInsertPic = false;
        /// <summary>
        /// Chooses the undo path. When false, UnDo uses the control's built-in undo, and the record
        /// helpers return at once. When true, edits are recorded through TempTextControl and UnDo
        /// replays those records.
        /// </summary>
        bool isNewUndo = false;

        /// <summary>
        /// The last undo-availability state passed to ShowUndo; UnDo and the record helpers update
        /// it.
        /// </summary>
        public bool showUndoStatus = false;
        /// <summary>
        /// When true, UnDo refuses to run: it shows a message and reports undo as unavailable.
        /// </summary>
        bool banUndo = false;

        /// <summary>
        /// 字号集合
        /// </summary> 
        List<FontSize> fontSizes = new List<FontSize>();

        /// <summary>
        /// Created in InitializeComponent; RefreshFormat writes the caret's font name into its
        /// EditValue.
        /// </summary>
        BarEditItem barcmb_Fontname;
        /// <summary>
        /// Set to true only while RefreshFormat writes to barcmb_Fontname, which marks that change
        /// as made by code rather than by the user.
        /// </summary>
        bool autoChange = false;

        /// <summary>
        /// 查找替换窗口
        /// </summary>
        private FindAndReplace findAndReplace;

        /// <summary>
        /// 刷就状态
        /// </summary>
        public DelegateChangeStatus changeButtonColor;

        /// <summary>
        /// 显示撤销按钮是否可执行状态
        /// </summary>
        public DelegateChangeStatus ShowUndo;

        /// <summary>
        /// Reset to 0 each time AddContentByRecord records an edit.
        /// </summary>
        private int beforeInputIndex = 0;

        /// <summary>
        /// Set by textControl1_InputPositionChanged from the chapter's authority. ProcessCmdKey
        /// returns it, so keystrokes are swallowed while it is true.
        /// </summary>
        bool isReadonly = false;

        /// <summary>
        /// 初始化富文本编辑器
        /// </summary>
        /// <param name="txPath"></param>
        public RichTextCommon(string txPath)
        {
            // The same path is the load source in RichTextCommon_Load and the file that SavePDF
            // overwrites with the current content before exporting.
            this.documentpath = txPath;
            InitializeComponent();
            // 1440 twips per inch divided by the screen DPI, truncated to an int. 96 DPI gives 15,
            // 120 DPI gives 12, and 144 DPI gives 10.
            using (Graphics graphics = textControl1.CreateGraphics())
            {
                twipsPerPixel = (int)(1440f / graphics.DpiX);
            }
        }
        /// <summary>
        /// Holds the brush state: whether brushing is on, the brush type, how many uses remain, and
        /// the paragraph, list and character formats captured by GetSelectFormat.
        /// </summary>
        public Brushing richTextControlBrushing = new Brushing();

        #region 富文本编辑器加载方法

        /// <summary>
        /// Runs once when the control loads. It gets the field data for the current open mode,
        /// loads the document, writes a value into every application field that has a definition,
        /// then creates the find window and publishes the control to TXBuilder.
        /// </summary>
        private void RichTextCommon_Load(object sender, EventArgs e)
        {
            // Query string for the content request: packageItemAguid carries the current
            // TXBuilder.bidGuid.
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("packageItemAguid", TXBuilder.bidGuid);
            // Default result with an empty map. A failed request, or an open mode that is neither
            // "Create" nor "Input", leaves every field on its default value or display name.
            FieldDataDTO fieldData = new FieldDataDTO { Status = string.Empty, Data = new Dictionary<string, string>() };
            if (TXBuilder.openType.Equals("Create"))
            {
                try
                {
                    // A failed request or invalid JSON is logged and reported, and fieldData keeps
                    // its empty default, so loading continues with placeholder values.
                    fieldData = JsonConvert.DeserializeObject<FieldDataDTO>(HttpHelp.Get(ApiHelper.GetContractContentConnections(), dic, null));
                }
                catch (Exception ex)
                {
                    LogHelper.Log(LogTypeEnum.FATAL, "RichTextCommon_Load", "", "2", "", ex.Message, ex);
                    MessageBox.Show("获取数据出错，请联系管理员！");
                }
                // A reply without data is turned into an empty map, so the lookups below fall
                // through to defaults instead of reading a null map.
                if (fieldData.Data == null || fieldData.Data.Count == 0)
                {
                    fieldData.Data = new Dictionary<string, string>();
                }

            }
            else if (TXBuilder.openType.Equals("Input"))
            {
                // Imported data comes from TXBuilder.projectJsonData; its contractKeyContent map
                // plays the same role as the service data. Status is left unset.
                fieldData = new FieldDataDTO
                {
                    Data = JsonConvert.DeserializeObject<ExportJsonData>(TXBuilder.projectJsonData.ToString()).contractKeyContent
                };

            }

            // Clears any earlier content before loading, so a reload does not mix two documents.
            if (textControl1 != null)
            {
                textControl1.Clear();
            }

            textControl1.Load(this.documentpath, StreamType.InternalUnicodeFormat);

            // Only these two modes write values into fields; any other open type shows the
            // document exactly as saved.
            if (new string[] { "Create", "Input" }.Contains(TXBuilder.openType))
            {
                foreach (ApplicationField item in textControl1.ApplicationFields)
                {
                    // Definitions are matched by number equal to the field ID. A field without a
                    // definition keeps whatever text the document stored.
                    FieldInfo row = TXBuilder.xmlFields.Where(x => x.number == item.ID).FirstOrDefault();
                    if (row == null) continue;
                    // The value is looked up by the definition's domainName. It is empty when
                    // there is no data or the key is missing; for example, domainName "partyA"
                    // with no such key gives "".
                    string domainValue = fieldData.Data != null && fieldData.Data.Count > 0 ? (fieldData.Data.Keys.Contains(row.domainName) ? fieldData.Data[row.domainName] : string.Empty) : string.Empty;
                    // Time fields always take the formatting branch, even with no value, so an
                    // empty date field is filled with the current time rather than a placeholder.
                    if (!string.IsNullOrWhiteSpace(domainValue) || new string[] { "时间" }.Contains(row.chartType))
                    {
                        string value = string.Empty;
                        string format = string.Empty;
                        DateTime date = new DateTime();
                        if (new string[] { "时间" }.Contains(row.chartType))
                        {
                            if (row.chartFormat == "2020年01月01日")
                            {
                                value = string.IsNullOrWhiteSpace(domainValue) || !DateTime.TryParse(domainValue, out date) ? DateTime.Now.ToLongDateString() : domainValue;
                                format = "yyyy年MM月dd日";
                            }
                            else if (row.chartFormat == "2020年01月01日 00:00:00")
                            {
                                value = string.IsNullOrWhiteSpace(domainValue) || !DateTime.TryParse(domainValue, out date) ? DateTime.Now.ToLongDateString() + " " + DateTime.Now.ToLongTimeString() : domainValue;
                                format = "yyyy年MM月dd日 HH:mm:ss";
                            }
                            else if (row.chartFormat == "2020-01-01")
                            {
                                value = string.IsNullOrWhiteSpace(domainValue) || !DateTime.TryParse(domainValue, out date) ? DateTime.Now.ToShortDateString() : domainValue;
                                format = "yyyy-MM-dd";
                            }
                            else if (row.chartFormat == "2020-01-01 00:00:00")
                            {
                                value = string.IsNullOrWhiteSpace(domainValue) || !DateTime.TryParse(domainValue, out date) ? DateTime.Now.ToString() : domainValue;
                                format = "yyyy-MM-dd HH:mm:ss";
                            }
                            item.Text = DateTime.Parse(value).ToString(format);
                        }
                        else
                        {
                            // Fields that are not time fields take the looked-up text as is.
                            item.Text = domainValue;
                        }
                    }
                    else if (!string.IsNullOrWhiteSpace(row.defaultValue))
                    {
                        item.Text = row.defaultValue;
                    }
                    else
                    {
                        item.Text = row.displayName;
                    }
                }
            }

            // A single find/replace window is created here in find mode; Find and Replace later
            // reuse it or recreate it once it is disposed.
            findAndReplace = new FindAndReplace(textControl1, "查找");
            textControl1.Selection.Start = 200;

            // Published as a static so that other code reaches this editor through
            // TXBuilder.textControl.
            TXBuilder.textControl = textControl1;
        }

        private void CreateChapter()
        {
        }



        #endregion

        #region 动态列表

        /// <summary>
        /// Chooses the editor for a clicked field from its definition. Text areas of string,
        /// integer or decimal type open a text dialog, text-area time fields open a date picker,
        /// and string drop-downs open a combo box. Read-only definitions and non-editable fields
        /// are ignored.
        /// </summary>
        private void textControl1_TextFieldClicked(object sender, TextFieldEventArgs e)
        {
            try
            {
                if (e.TextField is ApplicationField && e.TextField.Editable)
                {
                    ApplicationField applicationField = (ApplicationField)e.TextField;
                    // Matches definitions by number equal to the field ID that are not read-only,
                    // have chartType string ("字符串"), integer ("整数") or decimal ("小数"), and have
                    // inputType text area ("文本域").
                    List<FieldInfo> dynamicFieldInfo = TXBuilder.xmlFields.Where(x => !x.isReadonly && x.number == applicationField.ID && 
                    new string[] { "字符串", "整数", "小数" }.Contains(x.chartType) && x.inputType == "文本域").ToList();
                    if (dynamicFieldInfo.Count > 0)
                    {
                        // The dialog opens with the field's current text, and nothing changes
                        // unless the user confirms with OK.
                        TextAreaForm textAreaForm = new TextAreaForm(applicationField.Text);
                        if (textAreaForm.ShowDialog() == DialogResult.OK)
                        {
                            int value = 0;
                            double number = 0;
                            // A non-integer entry throws. The catch at the end of this method
                            // shows the message, and the field keeps its old text.
                            if (dynamicFieldInfo[0].chartType == "整数" && !int.TryParse(textAreaForm.content, out value))
                            {
                                throw new Exception("请填写整数！");
                            }
                            // Decimal entries are checked against the allowed number of places,
                            // then padded with the "F" format. For example, "2.5" with two places
                            // ("保留二位小数") becomes "2.50", while "3.14159" has 5 digits after the
                            // point and throws. The digit count comes from number.ToString(), so
                            // trailing zeros typed by the user do not count. A chartFormat not
                            // listed below leaves the text as typed.
                            if (dynamicFieldInfo[0].chartType == "小数" && double.TryParse(textAreaForm.content, out number))
                            {
                                switch (dynamicFieldInfo[0].chartFormat)
                                {
                                    case "保留一位小数":
                                        int decimalsLength1 = number.ToString().IndexOf('.') > 0 ? number.ToString().Split('.')[1].Length : 0;
                                        if (decimalsLength1 > 1)
                                        {
                                            throw new Exception("只能保留一位小数！");
                                        }
                                        textAreaForm.content = number.ToString("F1");
                                        break;
                                    case "保留二位小数":
                                        int decimalsLength2 = number.ToString().IndexOf('.') > 0 ? number.ToString().Split('.')[1].Length : 0;
                                        if (decimalsLength2 > 2)
                                        {
                                            throw new Exception("只能保留二位小数！");
                                        }
                                        textAreaForm.content = number.ToString("F2");
                                        break;
                                    case "保留三位小数":
                                        int decimalsLength3 = number.ToString().IndexOf('.') > 0 ? number.ToString().Split('.')[1].Length : 0;
                                        if (decimalsLength3 > 3)
                                        {
                                            throw new Exception("只能保留三位小数！");
                                        }
                                        textAreaForm.content = number.ToString("F3");
                                        break;
                                    case "保留四位小数":
                                        int decimalsLength4 = number.ToString().IndexOf('.') > 0 ? number.ToString().Split('.')[1].Length : 0;
                                        if (decimalsLength4 > 4)
                                        {
                                            throw new Exception("只能保留四位小数！");
                                        }
                                        textAreaForm.content = number.ToString("F4");
                                        break;
                                    case "保留五位小数":
                                        int decimalsLength5 = number.ToString().IndexOf('.') > 0 ? number.ToString().Split('.')[1].Length : 0;
                                        if (decimalsLength5 > 5)
                                        {
                                            throw new Exception("只能保留五位小数！");
                                        }
                                        textAreaForm.content = number.ToString("F5");
                                        break;
                                    case "保留六位小数":
                                        int decimalsLength6 = number.ToString().IndexOf('.') > 0 ? number.ToString().Split('.')[1].Length : 0;
                                        if (decimalsLength6 > 6)
                                        {
                                            throw new Exception("只能保留六位小数！");
                                        }
                                        textAreaForm.content = number.ToString("F6");
                                        break;
                                }
                            }
                            else if (dynamicFieldInfo[0].chartType == "小数" && !double.TryParse(textAreaForm.content, out number))
                            {
                                throw new Exception("请填写正确的数值！");
                            }
                            // The project is marked unsaved only when the text really changes and
                            // a project is loaded.
                            if (applicationField.Text != textAreaForm.content && TXBuilder.project != null)
                            {
                                TXBuilder.project.isSaved = false;
                            }
                            // A data field can appear several times in the document under the same
                            // ID, so every occurrence gets the new text and they stay identical.
                            foreach (ApplicationField item in textControl1.ApplicationFields)
                            {
                                if (item.ID == applicationField.ID)
                                {
                                    item.Text = textAreaForm.content;
                                }
                            }
                            // Raised only after all occurrences are updated, so subscribers see a
                            // consistent document.
                            changeFieldValue();
                        }
                    }
                    else if (TXBuilder.xmlFields.Where(x => !x.isReadonly && x.number == applicationField.ID && new string[] { "时间" }.Contains(x.chartType) && x.inputType == "文本域").ToList().Count > 0)
                    {
                        SelectDateTime(applicationField);
                    }
                    else if (TXBuilder.xmlFields.Where(x => !x.isReadonly && x.number == applicationField.ID && new string[] { "字符串" }.Contains(x.chartType) && x.inputType == "下拉框").ToList().Count > 0)
                    {
                        // The first matching drop-down definition supplies the item list shown in
                        // the combo box.
                        List<string> items = TXBuilder.xmlFields.Where(x => x.number == applicationField.ID && new string[] { "字符串" }.Contains(x.chartType) && x.inputType == "下拉框").FirstOrDefault().comboBoxItem;
                        SelectComboBox(applicationField, items);
                    }
                }
            }
            catch (Exception ex)
            {
                // Every validation failure above is thrown as an Exception and ends here as a
                // message box, with no field changed.
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Places a DateTimePicker over the clicked field at its on-screen position. The picker's
        /// value and display pattern follow the field definition's chartFormat; the new value is
        /// committed when the picker loses focus.
        /// </summary>
        private void SelectDateTime(ApplicationField applicationField)
        {
            // Remembered so that DateTimePicker_LostFocus knows which field ID to write back to.
            applicationFieldByTime = applicationField;
            textControl1.ImeMode = ImeMode.NoControl;
            // The DateField is created new here rather than taken from the clicked field, and it
            // is stored in the picker's Tag.
            TXTextControl.DocumentServer.Fields.DateField dateField = new TXTextControl.DocumentServer.Fields.DateField();
            DateTime date;
            if (!DateTime.TryParse(dateField.Text, out date))
            {
                if (textControl1.IsTrackChangesEnabled) //关闭所选修订监控
                {
                    textControl1.IsTrackChangesEnabled = false;
                    dateField.Text = dateField.Text.Replace("年", "-");
                    dateField.Text = dateField.Text.Replace("月", "-");
                    dateField.Text = dateField.Text.Replace("日", "");
                    // Matches, in order of preference: a date with hours, minutes and seconds, a
                    // date with hours and minutes, or a date alone. Years run from 1000 to 3999,
                    // months use their own day ranges (31, 30, or up to 28 for February), and the
                    // hyphens are mostly optional.
                    Regex regex = new Regex(@"(([1-3][0-9]{3})[-]{0,1}(((0[13578]|1[02])[-]{0,1}(0[1-9]|[12][0-9]|3[01]))|((0[469]|11)[-]{0,1}(0[1-9]|[12][0-9]|30))|(02-(0[1-9]|[1][0-9]|2[0-8])))\s\d{1,2}:\d{1,2}:\d{1,2})|(([1-3][0-9]{3})[-]{0,1}(((0[13578]|1[02])[-]{0,1}(0[1-9]|[12][0-9]|3[01]))|((0[469]|11)-(0[1-9]|[12][0-9]|30))|(02-(0[1-9]|[1][0-9]|2[0-8])))\s\d{1,2}:\d{1,2})|(([1-3][0-9]{3})[-]{0,1}(((0[13578]|1[02])[-]{0,1}(0[1-9]|[12][0-9]|3[01]))|((0[469]|11)[-]{0,1}(0[1-9]|[12][0-9]|30))|(02-(0[1-9]|[1][0-9]|2[0-8]))))");
                    List<string> datetimes = new List<string>();
                    MatchCollection matches = regex.Matches(dateField.Text);
                    foreach (System.Text.RegularExpressions.Match m in matches)
                    {
                        datetimes.Add(m.Value);
                    }
                    if (datetimes.Count > 0 && dateField.Format == "yyyy年MM月dd日 HH:mm:ss")
                    {
                        dateField.Text = string.Format("{0:yyyy年MM月dd日 HH:mm:ss}", DateTime.Parse(datetimes[0]));
                    }
                    else if (datetimes.Count > 0 && dateField.Format == "yyyy年MM月dd日 HH:mm")
                    {
                        dateField.Text = string.Format("{0:yyyy年MM月dd日 HH:mm}", DateTime.Parse(datetimes[0]));
                    }
                    else if (datetimes.Count > 0)
                    {
                        dateField.Text = string.Format("{0:yyyy年MM月dd日}", DateTime.Parse(datetimes[0]));
                    }
                    textControl1.IsTrackChangesEnabled = true;//重新打开所选修订监控
                }
            }
            DateTimePicker dtp = new DateTimePicker { Tag = dateField };
            // Field bounds and scroll position are in twips. Subtracting the scroll and dividing
            // by twipsPerPixel gives pixels inside textControl1; for example, X = 3000 twips with no
            // scroll and twipsPerPixel = 15 places the picker at 200 px.
            var point = new Point((applicationField.Bounds.Location.X - textControl1.ScrollLocation.X) / twipsPerPixel, (applicationField.Bounds.Location.Y - textControl1.ScrollLocation.Y) / twipsPerPixel);
            FieldInfo fieldInfo = TXBuilder.xmlFields.Where(x => x.number == applicationField.ID).FirstOrDefault();
            string value = string.Empty;
            string format = string.Empty;
            // Long is kept only for the first pattern. With Long, WinForms ignores CustomFormat
            // and shows the system long date; the other patterns switch to Custom so that
            // CustomFormat applies.
            DateTimePickerFormat dateTimeFormat = DateTimePickerFormat.Long;
            if (fieldInfo.chartFormat == "2020年01月01日")
            {
                value = string.IsNullOrWhiteSpace(applicationField.Text) ? DateTime.Now.ToLongDateString() : applicationField.Text;
                format = "yyyy-MM-dd";
                dtp.Width = 140;
            }
            else if (fieldInfo.chartFormat == "2020年01月01日 00:00:00")
            {
                value = string.IsNullOrWhiteSpace(applicationField.Text) ? DateTime.Now.ToLongDateString() + DateTime.Now.ToLongTimeString() : applicationField.Text;
                format = "yyyy年MM月dd日 HH:mm:ss";
                dateTimeFormat = DateTimePickerFormat.Custom;
                dtp.Width = 220;
            }
            else if (fieldInfo.chartFormat == "2020-01-01")
            {
                value = string.IsNullOrWhiteSpace(applicationField.Text) ? DateTime.Now.ToShortDateString() : applicationField.Text;
                format = "yyyy-MM-dd";
                dateTimeFormat = DateTimePickerFormat.Custom;
                dtp.Width = 120;
            }
            else if (fieldInfo.chartFormat == "2020-01-01 00:00:00")
            {
                value = string.IsNullOrWhiteSpace(applicationField.Text) ? DateTime.Now.ToString() : applicationField.Text;
                format = "yyyy-MM-dd HH:mm:ss";
                dateTimeFormat = DateTimePickerFormat.Custom;
                dtp.Width = 200;
            }
            // An empty field starts at the current date in the matching style; otherwise the
            // field's current text is parsed.
            dtp.Value = DateTime.Parse(value);
            dtp.CustomFormat = format;
            dtp.Format = dateTimeFormat;
            dtp.Location = point;
            // LostFocus commits the value, while ValueChanged only marks the project unsaved.
            dtp.LostFocus += new EventHandler(DateTimePicker_LostFocus);
            dtp.ValueChanged += new EventHandler(DateTimePicker_ValueChanged);
            // Added as a child of textControl1, so its Location is relative to the editor. The
            // LostFocus handler removes it by clearing all child controls.
            textControl1.Controls.Add(dtp);
            dtp.Focus();
        }

        /// <summary>
        /// Any change in the picker marks the project unsaved, even if the user later returns to
        /// the original value.
        /// </summary>
        private void DateTimePicker_ValueChanged(object sender, EventArgs e)
        {
            TXBuilder.project.isSaved = false;
        }

        /// <summary>
        /// Overlays a drop-down-only ComboBox on the clicked field, filled from the definition's
        /// item list, with the field's own text chosen (the first item when its text is not
        /// listed). Like the date picker, it writes the chosen text back when it loses focus.
        /// </summary>
        private void SelectComboBox(ApplicationField applicationField, List<string> items)
        {
            applicationFieldByTime = applicationField;
            textControl1.ImeMode = ImeMode.NoControl;
            TXTextControl.DocumentServer.Fields.DateField dateField = new TXTextControl.DocumentServer.Fields.DateField();
            ComboBox cbo = new ComboBox { Tag = dateField };
            foreach (string item in items)
            {
                cbo.Items.Add(item);
            }
            cbo.SelectedIndex = Math.Max(0, cbo.Items.IndexOf(applicationField.Text));
            // Same twips-to-pixel conversion as in SelectDateTime, using the field bounds minus
            // the scroll position, divided by twipsPerPixel.
            var point = new Point((applicationField.Bounds.Location.X - textControl1.ScrollLocation.X) / twipsPerPixel, (applicationField.Bounds.Location.Y - textControl1.ScrollLocation.Y) / twipsPerPixel);
            cbo.Location = point;
            // DropDownList stops free typing, so only listed items can be written into the field.
            cbo.DropDownStyle = ComboBoxStyle.DropDownList;
            cbo.LostFocus += new EventHandler(ComboBox_LostFocus);
            textControl1.Controls.Add(cbo);
            cbo.SelectedIndexChanged += new EventHandler(ComboBox_SelectedIndexChanged);
            cbo.Focus();
        }

        /// <summary>
        /// Marks the project unsaved on every selection change made by the user.
        /// </summary>
        private void ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            TXBuilder.project.isSaved = false;
        }

        /// <summary>
        /// Commits the combo box text to every field with the remembered ID, clears all overlay
        /// controls from textControl1 and disposes this one, then raises changeFieldValue. It runs
        /// on any focus loss, so closing without a change writes back the preselected item.
        /// </summary>
        private void ComboBox_LostFocus(object sender, EventArgs e)
        {
            foreach (ApplicationField item in textControl1.ApplicationFields)
            {
                if (item.ID == applicationFieldByTime.ID)
                {
                    item.Text = (sender as ComboBox).Text;
                }
            }
            textControl1.Controls.Clear();
            textControl1.BeginInvoke(new Action((sender as Control).Dispose));
            changeFieldValue();
        }

        /// <summary>
        /// Same commit as the combo box handler: it writes the picker's displayed text, formatted
        /// by its current Format/CustomFormat, to every field with the remembered ID, then clears
        /// the overlays, disposes the picker and notifies subscribers.
        /// </summary>
        private void DateTimePicker_LostFocus(object sender, EventArgs e)
        {
            foreach (ApplicationField item in textControl1.ApplicationFields)
            {
                if (item.ID == applicationFieldByTime.ID)
                {
                    item.Text = (sender as DateTimePicker).Text;
                }
            }
            textControl1.Controls.Clear();
            textControl1.BeginInvoke(new Action((sender as Control).Dispose));
            changeFieldValue();
        }

        /// <summary>
        /// Raised after a field edit is committed by the dialog, combo box or date picker.
        /// </summary>
        public delegate void ChangeFieldValue();
        public event ChangeFieldValue changeFieldValue;
        #endregion

        #region 保存文档
        /// <summary>
        /// 保存文档
        /// </summary>
        /// <returns></returns>
        public bool Save(string path)
        {
            // The catch rethrows, so callers get either true or an exception; false is never
            // returned.
            try
            {
                textControl1.Save(path, StreamType.InternalUnicodeFormat);
            }
            catch (Exception e)
            {
                throw e;
            }
            return true;
        }
        #endregion

        #region 其它方法
        /// <summary>
        /// 文档激活事件，用于清除鼠标点击前残留的数据
        /// </summary>
        /// <param name="appField"></param>
        private void ApplicationFieldActivate(ApplicationField appField)
        {
            // Removes any leftover date picker or combo box overlay from the editor.
            this.textControl1.Controls.Clear();
        }

        /// <summary>
        /// Returns the field's TypeName. If reading it throws, a type name is derived from the
        /// matching entry in TXBuilder.txFields. A missing entry, "gd", or an unknown FieldType
        /// gives "MERGEFIELD"; "text", "dropdown", "checkgroup" and "date" map to "FORMTEXT",
        /// "FORMDROPDOWN", "FORMCHECKBOX" and "DATE".
        /// </summary>
        private string GetApplicationFieldTypeName(ApplicationField af)
        {
            try
            {
                return af.TypeName;
            }
            catch
            {
                FieldInfo fi = TXBuilder.GetTempFieldInfoByName(TXBuilder.txFields, af.Name);
                if (fi == null)
                {
                    return "MERGEFIELD";
                }
                if (fi.FieldType == "gd")
                {
                    return "MERGEFIELD";
                }
                else if (fi.FieldType == "text")
                {
                    return "FORMTEXT";
                }
                else if (fi.FieldType == "dropdown")
                {
                    return "FORMDROPDOWN";
                }
                else if (fi.FieldType == "checkgroup")
                {
                    return "FORMCHECKBOX";
                }
                else if (fi.FieldType == "date")
                {
                    return "DATE";
                }
                else
                {
                    return "MERGEFIELD";
                }
            }
        }

        /// <summary>
        /// 获取域信息
        /// </summary>
        /// <param name="txPath"></param>
        /// <returns></returns>
        public List<FieldInfo> GetTxField(string txPath)
        {
            // Loading into textControl1 replaces whatever document the editor is showing with the
            // file at txPath.
            try
            {
                textControl1.Load(txPath, StreamType.InternalUnicodeFormat);
                List<FieldInfo> fields = new List<FieldInfo>();
                // Walks every text part, not only the main text, so fields in headers and footers
                // are collected too.
                foreach (IFormattedText part in textControl1.TextParts)
                {
                    foreach (ApplicationField af in part.ApplicationFields)
                    {
                        try
                        {
                            // Fields are matched to definitions by name. The returned FieldInfo
                            // gets the field's ID written into id before it is added, so the same
                            // object is modified in place.
                            FieldInfo fieldInfo = TXBuilder.GetTempFieldInfoByName(TXBuilder.xmlFields, af.Name);
                            if (fieldInfo != null)
                            {
                                fieldInfo.id = af.ID.ToString(); //此ID不是在文档中的Start
                                fields.Add(fieldInfo);
                            }
                        }
                        catch (Exception ex)
                        {
                            throw ex;
                        }
                    }
                }
                return fields;
            }
            catch (Exception e)
            {
                // Logged, then rethrown to the caller.
                LogHelper.Log(LogTypeEnum.FATAL, "richTextControl-JxField", "", "1", "", "", e);
                throw e;
            }
        }

        /// <summary>
        /// Removes page-number fields from every header and footer inside one undo group, so a
        /// single undo restores them all. The finally block closes the group even on failure, and
        /// any exception is logged and reported as false.
        /// </summary>
        public bool RemoveAllPageNumber()
        {
            try
            {
                BeginUndo("RemoveAllPageNumber");
                foreach (object part in this.textControl1.TextParts)
                {
                    if (part is HeaderFooter)
                    {
                        HeaderFooter headerFooter = (HeaderFooter)part;
                        headerFooter.PageNumberFields.Clear(false);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.Log(LogTypeEnum.FATAL, "richTextControl-RemoveAllPageNumber", "", "1", "", "", ex);
                return false;
            }
            finally
            {
                EndUndo();
            }
        }

        /// <summary>
        /// Opens a TX undo action only at the outermost call; nested calls just raise the depth.
        /// For example, insertPicture_Click opens the action at depth 1, and InsertImage inside it
        /// raises the depth to 2 without opening another one.
        /// </summary>
        private void BeginUndo(string name)
        {
            if (!isInUndoActionStart)
            {
                undoIndex = 1;
                textControl1.BeginUndoAction(name);
                isInUndoActionStart = true;
            }
            else
            {
                undoIndex++;
            }
        }

        /// <summary>
        /// Closes the TX undo action only when the depth is 1, then decrements in every case.
        /// Continuing the example: the inner EndUndo drops the depth from 2 to 1, and the outer one
        /// closes the action, sets 0, then decrements to -1. The next outermost BeginUndo resets
        /// the depth to 1 because no action is open.
        /// </summary>
        private void EndUndo()
        {
            if (isInUndoActionStart && undoIndex == 1)
            {
                undoIndex = 0;
                textControl1.EndUndoAction();
                isInUndoActionStart = false;
                if (isClearUndo)
                {
                    textControl1.ClearUndo();
                    isClearUndo = false;
                }
            }
            undoIndex--;
        }

        /// <summary>
        /// 创建 二维码 图片
        /// </summary>
        /// <param name="enCodeString">编码的文本</param>
        /// <returns></returns>
        public Bitmap QRCode(string enCodeString)
        {
            // Byte mode with 5 pixels per module and error-correction level H, the highest of the
            // four levels. The text is encoded as UTF-8.
            QRCodeEncoder qrCodeEncoder = new QRCodeEncoder
            {
                QRCodeEncodeMode = QRCodeEncoder.ENCODE_MODE.BYTE,
                QRCodeScale = 5,
                QRCodeVersion = 0,
                QRCodeErrorCorrect = QRCodeEncoder.ERROR_CORRECTION.H,
                QRCodeBackgroundColor = Color.White,
                QRCodeForegroundColor = Color.Black
            };
            return qrCodeEncoder.Encode(enCodeString, Encoding.UTF8);
        }

        /// <summary>
        /// Draws a QR code inside a square canvas of size plus twice the margin. The canvas is
        /// filled white and given a one-pixel black frame, and the code is scaled into a
        /// size-by-size square offset by the margin. It uses error-correction level M and returns
        /// null, with the error logged, if anything throws.
        /// </summary>
        public static Bitmap CreateQRCode(string Content, int size, int margin = 5)
        {
            ThoughtWorks.QRCode.Codec.QRCodeEncoder qrCodeEncoder = new ThoughtWorks.QRCode.Codec.QRCodeEncoder();
            qrCodeEncoder.QRCodeEncodeMode = ThoughtWorks.QRCode.Codec.QRCodeEncoder.ENCODE_MODE.BYTE;
            qrCodeEncoder.QRCodeScale = 5;
            qrCodeEncoder.QRCodeVersion = 0;
            qrCodeEncoder.QRCodeErrorCorrect = ThoughtWorks.QRCode.Codec.QRCodeEncoder.ERROR_CORRECTION.M;
            qrCodeEncoder.QRCodeBackgroundColor = System.Drawing.Color.White;
            qrCodeEncoder.QRCodeForegroundColor = System.Drawing.Color.Black;
            try
            {
                System.Drawing.Image srcImage = qrCodeEncoder.Encode(Content);
                // For example, size 70 and margin 5 give an 80×80 canvas with the code drawn at
                // (5,5). With margin 0, as SavePDF uses, the code covers the whole 70×70 canvas,
                // frame pixels included.
                int bitmapWidth = size + 2*margin;
                int bitmapHeight = size + 2 * margin;
                Bitmap bitmap = new Bitmap(bitmapWidth, bitmapHeight, System.Drawing.Imaging.PixelFormat.Format32bppRgb);
                Graphics graphics = Graphics.FromImage(bitmap);
                graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.Default;
                graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

                // Paints every pixel of the canvas white before the frame and the code are drawn.
                for (int x = 0; x < bitmapWidth; x++)
                {
                    for (int y = 0; y < bitmapHeight; y++)
                    {
                        bitmap.SetPixel(y, x, Color.White);

                    }
                }

                // Draws the one-pixel black frame on the top, bottom, left and right edges.
                for (int x = 0; x < bitmapWidth; x++)
                {
                    bitmap.SetPixel(x, 0, Color.Black);
                    bitmap.SetPixel(x, bitmapWidth - 1, Color.Black);
                }
                for (int y = 0; y < bitmapHeight; y++)
                {
                    bitmap.SetPixel(0, y, Color.Black);
                    bitmap.SetPixel(bitmapHeight - 1, y, Color.Black);
                }
                // The encoder's output is stretched or shrunk to size×size pixels, whatever its
                // natural size.
                graphics.DrawImage(srcImage, margin, margin, size, size);
                graphics.Dispose();
                srcImage.Dispose();
                return bitmap;
            }
            catch (Exception ex)
            {
                LogHelper.Log(LogTypeEnum.ERROR, "RichTextCommon-CreateQRCode", "", "", "", "", ex);
                return null;
            }
        }

        /// <summary>
        /// 设置图片透明度
        /// </summary>
        /// <param name="srcImage">原始图片</param>
        /// <param name="opacity">0~100%</param>
        /// <returns></returns>
        private Bitmap SetImageOpacity(System.Drawing.Image srcImage, int opacity)
        {
            // Works on a copy, so the source image is not modified.
            Bitmap grayBitMap = new Bitmap(srcImage);
            for (int x = 0; x < grayBitMap.Width; x++)
            {
                for (int y = 0; y < grayBitMap.Height; y++)
                {
                    Color ct = grayBitMap.GetPixel(x, y);
                    Color newct;
                    // Only pixels that exactly equal ARGB (0,0,0,0) keep their value; every other
                    // pixel gets alpha = opacity. The value is an alpha from 0 to 255, not a
                    // percent, so SavePDF's 50 gives about 20% opacity. A pixel with alpha 0 but
                    // nonzero RGB becomes visible at that alpha.
                    if (!ct.Equals(Color.FromArgb(0, 0, 0, 0)))
                    {
                        newct = Color.FromArgb(opacity, ct);
                        grayBitMap.SetPixel(x, y, newct);
                        continue;
                    }
                    newct = ct;
                    grayBitMap.SetPixel(x, y, newct);
                }
            }

            return grayBitMap;
        }

        public bool SavePDF(string path, int sections, bool isCompress = false, bool isProcessPDF = false)
        {
            try
            {
                //使用复制的控件来匹配页眉页脚
                TXTextControl.TextControl copyTextControl = new TXTextControl.TextControl();
                // Forces creation of the window handle for a control that is never placed on a
                // form, so that it can load and save documents.
                copyTextControl.CreateControl();

                //使用原始控件，将页面保存一份临时文件，再打开文件，从而可以匹配页眉页脚的显示
                textControl1.Save(documentpath, StreamType.InternalUnicodeFormat);
                // Loads the file that was just overwritten with the current content. As a result,
                // exporting also saves the editor's current content back to documentpath.
                copyTextControl.Load(documentpath, StreamType.InternalUnicodeFormat);

                #region 二维码
                // The QR code and watermark are stamped only when isProcessPDF is false.
                if (!isProcessPDF)
                {
                    MemoryStream sm1 = new MemoryStream();
                    var currentTime = DateTime.Now;

                    // The verification URL carries two AES values, both URL-encoded. "time" is the
                    // timestamp encrypted with TXBuilder.QRKey. "key" is bidGuid encrypted with
                    // the timestamp string prepended to QRKey, so decrypting "key" first needs the
                    // timestamp.
                    var checkTime = currentTime.ToString("yyyy/MM/dd HH:mm:ss");
                    string time = HelperZEncypt.AESEncrypt(checkTime, TXBuilder.QRKey);

                    Bitmap bitmapCode = CreateQRCode(ApiHelper.QRConnections() + "?key=" + WebUtility.UrlEncode(HelperZEncypt.AESEncrypt(TXBuilder.bidGuid, checkTime + TXBuilder.QRKey)) + "&time=" + WebUtility.UrlEncode(time), 70, 0);
                    bitmapCode.Save(sm1, ImageFormat.Jpeg);
                    // One image object, built from the 70×70 code, is placed on every page.
                    TXTextControl.Image imageCode = new TXTextControl.Image(bitmapCode);

                    // Page numbers come from the original control and are applied to the copy,
                    // which was loaded from the same content.
                    foreach (TXTextControl.Page page in textControl1.GetPages())
                    {
                        // The code is fixed to a page position given in twips and placed behind
                        // the text.
                        copyTextControl.Images.Add(imageCode, page.Number, new System.Drawing.Point(10700, 15600), ImageInsertionMode.BelowTheText | ImageInsertionMode.FixedOnPage);
                        //水印层
                        Bitmap bitmapOriginal = new Bitmap(Path.Combine(Application.StartupPath, "Content", "Icons", "Watermark.png"));
                        // The watermark file is read from Content\Icons under the startup folder
                        // and faded to alpha 50 again for every page.
                        MemoryStream sms = new MemoryStream();
                        using (Bitmap faded = SetImageOpacity(bitmapOriginal, 50))
                        {
                            faded.Save(sms, ImageFormat.Png);
                        }
                        // Centering: page bounds are in twips, and the bitmap width in pixels ×
                        // 7.5 equals half its width in twips at 15 twips per pixel. For example, a
                        // 12000-twip-wide page and a 400-px image give X = 6000 − 3000 = 3000. The
                        // image is drawn above the text.
                        TXTextControl.Image imageOriginal = new TXTextControl.Image(sms);
                        //水印居中
                        copyTextControl.Images.Add(imageOriginal, page.Number, new Point(page.Bounds.Width / 2 - Convert.ToInt32(bitmapOriginal.Width * 7.5), page.Bounds.Height / 2 - Convert.ToInt32(bitmapOriginal.Height * 7.5)), ImageInsertionMode.AboveTheText | ImageInsertionMode.FixedOnPage);
                        bitmapOriginal.Dispose();

                    }
                }
                #endregion
                #region 控制域下划线
                // Every field below then selects its own range, replacing this selection.
                copyTextControl.SelectAll();
                // For process PDFs, editable defined fields get a wave underline. Otherwise, every
                // defined field gets a transparent text background, including read-only ones.
                if (isProcessPDF)
                {
                    foreach (ApplicationField item in copyTextControl.ApplicationFields)
                    {
                        if (TXBuilder.xmlFields.FirstOrDefault(x => x.number == item.ID) != null && !TXBuilder.xmlFields.FirstOrDefault(x => x.number == item.ID).isReadonly)
                        {
                            // A field's Start is one-based while Selection.Start is zero-based,
                            // hence the −1; the same shift is used in
                            // DeleteApplicationFieldByRecord.
                            copyTextControl.Selection.Start = item.Start - 1;
                            copyTextControl.Selection.Length = item.Length;
                            copyTextControl.Selection.Underline = FontUnderlineStyle.Wave;
                        }
                    }
                }
                else
                {
                    foreach (ApplicationField item in copyTextControl.ApplicationFields)
                    {
                        if (TXBuilder.xmlFields.FirstOrDefault(x => x.number == item.ID) != null)
                        {
                            copyTextControl.Selection.Start = item.Start - 1;
                            copyTextControl.Selection.Length = item.Length;
                            copyTextControl.Selection.TextBackColor = Color.Transparent;
                        }
                    }
                }
                #endregion
                // The modified copy is exported, so the underlines, backgrounds and stamps never
                // reach the editor's own document.
                copyTextControl.Save(path, StreamType.AdobePDF);
                copyTextControl.Dispose();
                return true;
            }
            catch (Exception ex)
            {
                // Logged, then rethrown to the caller.
                LogHelper.Log(LogTypeEnum.FATAL, "richTextControl-SavePDF", "", "1", "", "", ex);
                throw ex;
            }
        }

        /// <summary>
        /// 清除现刷（还原功能）
        /// </summary>
        private void ClearBrushing()
        {
            // Ends brush mode, clears the remaining uses, tells the toolbar through
            // changeButtonColor to show the brush as off, and restores the text cursor.
            richTextControlBrushing.inBrushing = false;
            richTextControlBrushing.BrushingUseTimes = BrushingUseTimes.None;
            changeButtonColor(richTextControlBrushing.inBrushing);
            textControl1.Cursor = Cursors.IBeam;
        }

        /// <summary>
        /// 段式刷所涉及到的格式（段式刷）
        /// </summary>
        /// <param name="parag"></param>
        private void SetBrushParaFormat(Paragraph parag)
        {
            // Copies every paragraph property into a ParaFormat snapshot. Enum values such as
            // Alignment and FrameStyle are stored as ints, and SetParaFormat casts them back.
            var paraFormat = new ParaFormat();
            paraFormat.AbsoluteLineSpacing = parag.Format.AbsoluteLineSpacing;
            paraFormat.Alignment = (int)parag.Format.Alignment;
            paraFormat.BottomDistance = parag.Format.BottomDistance;
            paraFormat.KeepLinesTogether = parag.Format.KeepLinesTogether;
            paraFormat.KeepWithNext = parag.Format.KeepWithNext;
            paraFormat.LeftIndent = parag.Format.LeftIndent;
            paraFormat.LineSpacing = parag.Format.LineSpacing;
            paraFormat.PageBreakBefore = parag.Format.PageBreakBefore;
            paraFormat.RightIndent = parag.Format.RightIndent;
            paraFormat.FrameDistance = parag.Format.FrameDistance;
            paraFormat.HangingIndent = parag.Format.HangingIndent;
            paraFormat.Justification = parag.Format.Justification;
            paraFormat.TabPositions = parag.Format.TabPositions;
            paraFormat.TabTypes = parag.Format.TabTypes;
            paraFormat.TopDistance = parag.Format.TopDistance;
            paraFormat.FrameLineWidth = parag.Format.FrameLineWidth;
            paraFormat.FrameLineColor = parag.Format.FrameLineColor;
            paraFormat.Frame = parag.Format.Frame;
            paraFormat.WidowOrphanLines = parag.Format.WidowOrphanLines;
            paraFormat.Direction = parag.Format.Direction;
            paraFormat.BackColor = parag.Format.BackColor;
            paraFormat.FrameStyle = (int)parag.Format.FrameStyle;
            paraFormat.FormattingStyle = parag.FormattingStyle;
            richTextControlBrushing.ParaFormat = paraFormat;
        }

        /// <summary>
        /// 项目符合和列表（段式刷）
        /// </summary>
        /// <param name="parag"></param>
        private void SetBrushBulletsFormat(Paragraph parag)
        {
            // Copies the paragraph's list settings into a BulletsFormat snapshot. ListType,
            // NumberFormat and FormatCharacter are stored as ints and cast back by
            // SetBulletsFormat.
            var bulletsFormat = new BulletsFormat();
            bulletsFormat.TextBeforeNumber = parag.ListFormat.TextBeforeNumber;
            bulletsFormat.TextAfterNumber = parag.ListFormat.TextAfterNumber;
            bulletsFormat.BulletCharacter = parag.ListFormat.BulletCharacter;
            bulletsFormat.BulletSize = parag.ListFormat.BulletSize;
            bulletsFormat.CharAfterNumber = parag.ListFormat.CharAfterNumber;
            bulletsFormat.CharBeforeNumber = parag.ListFormat.CharBeforeNumber;
            bulletsFormat.FirstNumber = parag.ListFormat.FirstNumber;
            bulletsFormat.FontName = parag.ListFormat.FontName;
            bulletsFormat.HangingIndent = parag.ListFormat.HangingIndent;
            bulletsFormat.LeftIndent = parag.ListFormat.LeftIndent;
            bulletsFormat.Level = parag.ListFormat.Level;
            bulletsFormat.NumberFormat = (int)parag.ListFormat.NumberFormat;
            bulletsFormat.RestartNumbering = parag.ListFormat.RestartNumbering;
            bulletsFormat.ListType = (int)parag.ListFormat.Type;
            bulletsFormat.FormatCharacter = (int)parag.ListFormat.FormatCharacter;
            richTextControlBrushing.BulletsFormat = bulletsFormat;
        }

        /// <summary>
        /// 字符式刷（字符式刷）
        /// </summary>
        /// <param name="getSelection"></param>
        private void SetBrushTextFormat(Selection getSelection)
        {
            // Character attributes come from the selection, but superscript and subscript are read
            // from the input format at the caret.
            var textFormat = new TextFormat();
            textFormat.Baseline = getSelection.Baseline;
            textFormat.Bold = getSelection.Bold;
            textFormat.FontName = getSelection.FontName;
            textFormat.FontSize = getSelection.FontSize;
            textFormat.ForeColor = getSelection.ForeColor;
            textFormat.Italic = getSelection.Italic;
            textFormat.TextBackColor = getSelection.TextBackColor;
            textFormat.Underline = (int)getSelection.Underline;
            textFormat.Strikeout = getSelection.Strikeout;
            textFormat.Superscript = textControl1.InputFormat.Superscript;
            textFormat.Subscript = textControl1.InputFormat.Subscript;
            richTextControlBrushing.TextFormat = textFormat;
        }

        /// <summary>
        /// 段式刷导入时调用格式（段式刷）
        /// </summary>
        private void GetSelectFormat()
        {
            // Captures the format to brush from the current selection. All three snapshots are
            // cleared first, so nothing from an earlier capture can leak into the next
            // application.
            try
            {
                this.richTextControlBrushing.BulletsFormat = null;
                this.richTextControlBrushing.ParaFormat = null;
                this.richTextControlBrushing.TextFormat = null;
                Selection sel = textControl1.Selection;
                string selText = sel.Text;
                // The paragraph containing the selection start supplies the paragraph and list
                // snapshots.
                Paragraph parag = textControl1.Paragraphs.GetItem(sel.Start);
                // Paragraph mode applies when nothing is selected, when the selection crosses a
                // line break, or when it is at least as long as its paragraph. For a 20-character
                // paragraph, selecting all 20 captures paragraph, list and text formats, while
                // selecting 5 captures only the text format.
                if (sel.Length == 0 || selText.Contains(Environment.NewLine)
                    || textControl1.Paragraphs.GetItem(sel.Start).Length <= selText.Length)
                {
                    if (parag != null)
                    {
                        SetBrushParaFormat(parag);
                        SetBrushBulletsFormat(parag);
                    }
                    SetBrushTextFormat(sel);
                }
                else if (sel.Length > 0)
                {
                    SetBrushTextFormat(sel);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log(LogTypeEnum.FATAL, "richTextControl-GetSelectFormat", "", "1", "", "", ex);
            }
        }

        /// <summary>
        /// 切换现刷状态（现刷）
        /// </summary>
        /// <param name="times"></param>
        public void SetOnBrushing(int times)
        {
            // times 0 never changes brush state; it only resets a non-text cursor when brushing is
            // off.
            if (times == 0)
            {
                if (!richTextControlBrushing.inBrushing)
                    if (textControl1.Cursor != Cursors.IBeam) { textControl1.Cursor = Cursors.IBeam; }
            }
            else
            {
                //既是刷子模式又选择了刷子关闭刷子模式
                if (richTextControlBrushing.inBrushing && richTextControlBrushing.BrushingType == BrushingType.FormatPainter)
                {
                    // Selecting the brush again while it is active turns it off, and nothing is
                    // captured.
                    ClearBrushing();
                    return;
                }
                //切换模式进入
                if (richTextControlBrushing.BrushingType == BrushingType.CopyFormat)
                {
                    // Type 1 still captures the formats but leaves brushing off, so
                    // textControl1_MouseUp, which needs inBrushing with type 0, never applies
                    // them.
                    richTextControlBrushing.inBrushing = false;
                }
                else
                {
                    richTextControlBrushing.inBrushing = true;
                    changeButtonColor(this.richTextControlBrushing.inBrushing);
                }
                // times is cast straight to BrushingUseTimes. With Onece, textControl1_MouseUp calls
                // ClearBrushing after the first application. The formats are then captured from
                // the current selection.
                richTextControlBrushing.BrushingUseTimes = (BrushingUseTimes)times;
                //吸取
                GetSelectFormat();
            }
        }

        /// <summary>
        /// 段式刷设置（段式刷）
        /// </summary>
        /// <param name="setSel"></param>

        private void SetParaFormat(Paragraph setSel)
        {
            // A null snapshot means the last capture was text-only, so paragraphs are left
            // untouched.
            if (richTextControlBrushing.ParaFormat != null)
            {
                // The style is applied before the individual properties, so the copied properties
                // below sit on top of the style's values.
                if (!string.IsNullOrEmpty(richTextControlBrushing.ParaFormat.FormattingStyle)
                    && setSel.FormattingStyle != richTextControlBrushing.ParaFormat.FormattingStyle)
                {
                    setSel.FormattingStyle = richTextControlBrushing.ParaFormat.FormattingStyle;
                }
                try
                {
                    // A stored value of 0 is skipped. Failures are logged and swallowed, so one
                    // rejected value does not stop the remaining properties from being copied.
                    if (richTextControlBrushing.ParaFormat.AbsoluteLineSpacing != 0
                    && setSel.Format.AbsoluteLineSpacing != richTextControlBrushing.ParaFormat.AbsoluteLineSpacing)
                    {
                        setSel.Format.AbsoluteLineSpacing = richTextControlBrushing.ParaFormat.AbsoluteLineSpacing;
                    }
                }
                catch (Exception ex)
                {
                    string Error = string.Format("设置段落的AbsoluteLineSpacing值为：{0}时出错", richTextControlBrushing.ParaFormat.AbsoluteLineSpacing);
                    LogHelper.Log(LogTypeEnum.FATAL, "richTextControlCommon-SetParaFormat", "", "2", "", Error, ex);
                }

                if ((int)setSel.Format.Alignment != richTextControlBrushing.ParaFormat.Alignment)
                {
                    setSel.Format.Alignment = (TXTextControl.HorizontalAlignment)richTextControlBrushing.ParaFormat.Alignment;
                }
                if (setSel.Format.BottomDistance != richTextControlBrushing.ParaFormat.BottomDistance)
                {
                    setSel.Format.BottomDistance = richTextControlBrushing.ParaFormat.BottomDistance;
                }
                if (setSel.Format.KeepLinesTogether != richTextControlBrushing.ParaFormat.KeepLinesTogether)
                {
                    setSel.Format.KeepLinesTogether = richTextControlBrushing.ParaFormat.KeepLinesTogether;
                }
                if (setSel.Format.KeepWithNext != richTextControlBrushing.ParaFormat.KeepWithNext)
                {
                    setSel.Format.KeepWithNext = richTextControlBrushing.ParaFormat.KeepWithNext;
                }

                try
                {
                    // A source LeftIndent of 0 is skipped, so brushing from an unindented
                    // paragraph keeps the target's indent.
                    if (setSel.Format.LeftIndent != richTextControlBrushing.ParaFormat.LeftIndent && richTextControlBrushing.ParaFormat.LeftIndent != 0)
                    {
                        setSel.Format.LeftIndent = richTextControlBrushing.ParaFormat.LeftIndent;
                    }
                }
                catch (Exception ex)
                {
                    string Error = string.Format("设置段落的LeftIndent值为：{0}时出错", richTextControlBrushing.ParaFormat.LeftIndent);
                    LogHelper.Log(LogTypeEnum.FATAL, "richTextControlCommon-SetParaFormat", "", "2", "", Error, ex);
                }

                try
                {
                    // A source LineSpacing of 0 is skipped, like AbsoluteLineSpacing.
                    if (setSel.Format.LineSpacing != richTextControlBrushing.ParaFormat.LineSpacing && richTextControlBrushing.ParaFormat.LineSpacing != 0)
                    {
                        setSel.Format.LineSpacing = richTextControlBrushing.ParaFormat.LineSpacing;
                    }
                }
                catch (Exception ex)
                {
                    string Error = string.Format("设置段落的LineSpacing值为：{0}时出错", richTextControlBrushing.ParaFormat.LineSpacing);
                    LogHelper.Log(LogTypeEnum.FATAL, "richTextControlCommon-SetParaFormat", "", "2", "", Error, ex);
                }

                if (setSel.Format.PageBreakBefore != richTextControlBrushing.ParaFormat.PageBreakBefore)
                {
                    setSel.Format.PageBreakBefore = richTextControlBrushing.ParaFormat.PageBreakBefore;
                }
                try
                {
                    // Unlike LeftIndent, RightIndent is copied even when the source value is 0.
                    if (setSel.Format.RightIndent != richTextControlBrushing.ParaFormat.RightIndent)
                    {
                        setSel.Format.RightIndent = richTextControlBrushing.ParaFormat.RightIndent;
                    }
                }
                catch (Exception ex)
                {
                    string Error = string.Format("设置段落的RightIndent值为：{0}时出错", richTextControlBrushing.ParaFormat.RightIndent);
                    LogHelper.Log(LogTypeEnum.FATAL, "richTextControlCommon-SetParaFormat", "", "2", "", Error, ex);
                }
                if (setSel.Format.FrameDistance != richTextControlBrushing.ParaFormat.FrameDistance)
                {
                    setSel.Format.FrameDistance = richTextControlBrushing.ParaFormat.FrameDistance;
                }
                if (setSel.Format.HangingIndent != richTextControlBrushing.ParaFormat.HangingIndent)
                {
                    setSel.Format.HangingIndent = richTextControlBrushing.ParaFormat.HangingIndent;
                }
                if (setSel.Format.Justification != richTextControlBrushing.ParaFormat.Justification)
                {
                    setSel.Format.Justification = richTextControlBrushing.ParaFormat.Justification;
                }
                // The tab arrays are compared by reference, so they are reassigned unless both
                // sides are the same array object.
                if (setSel.Format.TabPositions != richTextControlBrushing.ParaFormat.TabPositions)
                {
                    setSel.Format.TabPositions = richTextControlBrushing.ParaFormat.TabPositions;
                }
                if (setSel.Format.TabTypes != richTextControlBrushing.ParaFormat.TabTypes)
                {
                    setSel.Format.TabTypes = richTextControlBrushing.ParaFormat.TabTypes;
                }
                if (setSel.Format.TopDistance != richTextControlBrushing.ParaFormat.TopDistance)
                {
                    setSel.Format.TopDistance = richTextControlBrushing.ParaFormat.TopDistance;
                }
                if (setSel.Format.FrameLineWidth != richTextControlBrushing.ParaFormat.FrameLineWidth)
                {
                    setSel.Format.FrameLineWidth = richTextControlBrushing.ParaFormat.FrameLineWidth;
                }
                if (setSel.Format.FrameLineColor != richTextControlBrushing.ParaFormat.FrameLineColor)
                {
                    setSel.Format.FrameLineColor = richTextControlBrushing.ParaFormat.FrameLineColor;
                }
                if (setSel.Format.Frame != richTextControlBrushing.ParaFormat.Frame)
                {
                    setSel.Format.Frame = richTextControlBrushing.ParaFormat.Frame;
                }
                if (setSel.Format.WidowOrphanLines != richTextControlBrushing.ParaFormat.WidowOrphanLines)
                {
                    setSel.Format.WidowOrphanLines = richTextControlBrushing.ParaFormat.WidowOrphanLines;
                }
                if (setSel.Format.Direction != richTextControlBrushing.ParaFormat.Direction)
                {
                    setSel.Format.Direction = richTextControlBrushing.ParaFormat.Direction;
                }
                if (setSel.Format.BackColor != richTextControlBrushing.ParaFormat.BackColor)
                {
                    setSel.Format.BackColor = richTextControlBrushing.ParaFormat.BackColor;
                }
                if ((int)setSel.Format.FrameStyle != richTextControlBrushing.ParaFormat.FrameStyle)
                {
                    setSel.Format.FrameStyle = (TXTextControl.FrameStyle)richTextControlBrushing.ParaFormat.FrameStyle;
                }
            }
        }

        /// <summary>
        /// 如果有项目符合或列表，刷上（段式刷）
        /// </summary>
        /// <param name="setSel"></param>
        private void SetBulletsFormat(Paragraph setSel)
        {
            // Applies the captured list settings to one paragraph. The list type is set first;
            // when the stored ListType is 1, the type is the only setting copied.
            if (richTextControlBrushing.BulletsFormat != null)
            {
                if ((int)setSel.ListFormat.Type != richTextControlBrushing.BulletsFormat.ListType)
                {
                    setSel.ListFormat.Type = (ListType)richTextControlBrushing.BulletsFormat.ListType;
                }
                if (richTextControlBrushing.BulletsFormat.ListType != 1)
                {
                    if (setSel.ListFormat.BulletCharacter != richTextControlBrushing.BulletsFormat.BulletCharacter)
                    {
                        setSel.ListFormat.BulletCharacter = richTextControlBrushing.BulletsFormat.BulletCharacter;
                    }
                    if (setSel.ListFormat.BulletSize != richTextControlBrushing.BulletsFormat.BulletSize)
                    {
                        setSel.ListFormat.BulletSize = richTextControlBrushing.BulletsFormat.BulletSize;
                    }
                    if (setSel.ListFormat.CharAfterNumber != richTextControlBrushing.BulletsFormat.CharAfterNumber)
                    {
                        setSel.ListFormat.CharAfterNumber = richTextControlBrushing.BulletsFormat.CharAfterNumber;
                    }
                    if (setSel.ListFormat.CharBeforeNumber != richTextControlBrushing.BulletsFormat.CharBeforeNumber)
                    {
                        setSel.ListFormat.CharBeforeNumber =
                        richTextControlBrushing.BulletsFormat.CharBeforeNumber;
                    }
                    if (setSel.ListFormat.FirstNumber != richTextControlBrushing.BulletsFormat.FirstNumber)
                    {
                        setSel.ListFormat.FirstNumber = richTextControlBrushing.BulletsFormat.FirstNumber;
                    }
                    if (setSel.ListFormat.FontName != richTextControlBrushing.BulletsFormat.FontName)
                    {
                        setSel.ListFormat.FontName = richTextControlBrushing.BulletsFormat.FontName;
                    }
                    // The indent assignments are guarded like the paragraph indents: a rejected
                    // value is logged and the remaining settings are still copied.
                    try
                    {
                        if (setSel.ListFormat.HangingIndent != richTextControlBrushing.BulletsFormat.HangingIndent)
                        {
                            setSel.ListFormat.HangingIndent = richTextControlBrushing.BulletsFormat.HangingIndent;
                        }
                    }
                    catch (Exception ex)
                    {
                        string Error = string.Format("设置项目符号的HangingIndent值为：{0}时出错", richTextControlBrushing.BulletsFormat.HangingIndent);
                        LogHelper.Log(LogTypeEnum.FATAL, "richTextControlCommon-SetBulletsFormat", "", "2", "", Error, ex);
                    }

                    try
                    {
                        if (setSel.ListFormat.LeftIndent != richTextControlBrushing.BulletsFormat.LeftIndent)
                        {
                            setSel.ListFormat.LeftIndent = richTextControlBrushing.BulletsFormat.LeftIndent;
                        }
                    }
                    catch (Exception ex)
                    {
                        string Error = string.Format("设置项目符号的LeftIndent值为：{0}时出错", richTextControlBrushing.BulletsFormat.LeftIndent);
                        LogHelper.Log(LogTypeEnum.FATAL, "richTextControlCommon-SetBulletsFormat", "", "2", "", Error, ex);
                    }

                    if (setSel.ListFormat.Level != richTextControlBrushing.BulletsFormat.Level)
                    {
                        setSel.ListFormat.Level = richTextControlBrushing.BulletsFormat.Level;
                    }
                    if ((int)setSel.ListFormat.NumberFormat != richTextControlBrushing.BulletsFormat.NumberFormat)
                    {
                        setSel.ListFormat.NumberFormat = (NumberFormat)richTextControlBrushing.BulletsFormat.NumberFormat;
                    }
                    if (setSel.ListFormat.RestartNumbering != richTextControlBrushing.BulletsFormat.RestartNumbering)
                    {
                        setSel.ListFormat.RestartNumbering = richTextControlBrushing.BulletsFormat.RestartNumbering;
                    }
                    if ((int)setSel.ListFormat.FormatCharacter != richTextControlBrushing.BulletsFormat.FormatCharacter)
                    {
                        setSel.ListFormat.FormatCharacter = (ListFormatCharacter)richTextControlBrushing.BulletsFormat.FormatCharacter;
                    }
                    if (setSel.ListFormat.TextAfterNumber != richTextControlBrushing.BulletsFormat.TextAfterNumber)
                    {
                        setSel.ListFormat.TextAfterNumber = richTextControlBrushing.BulletsFormat.TextAfterNumber;
                    }
                    if (setSel.ListFormat.TextBeforeNumber != richTextControlBrushing.BulletsFormat.TextBeforeNumber)
                    {
                        setSel.ListFormat.TextBeforeNumber = richTextControlBrushing.BulletsFormat.TextBeforeNumber;
                    }
                }
            }
        }

        /// <summary>
        /// 字符式刷设置（字符式刷）
        /// </summary>
        private void SetTextFormat()
        {
            // Applies the captured character format to the whole current selection. The captured
            // paragraph style goes first, when there is one, so the explicit attributes override
            // it.
            if (richTextControlBrushing.TextFormat != null)
            {
                if (richTextControlBrushing.ParaFormat != null
                   && !string.IsNullOrEmpty(richTextControlBrushing.ParaFormat.FormattingStyle)
                   && textControl1.Selection.FormattingStyle != richTextControlBrushing.ParaFormat.FormattingStyle)
                {
                    textControl1.Selection.FormattingStyle = richTextControlBrushing.ParaFormat.FormattingStyle;
                }

                // These attributes are assigned without comparing, so the selection always ends
                // with exactly the captured values.
                textControl1.Selection.Baseline = richTextControlBrushing.TextFormat.Baseline;
                textControl1.Selection.Bold = richTextControlBrushing.TextFormat.Bold;
                textControl1.Selection.FontName = richTextControlBrushing.TextFormat.FontName;
                textControl1.Selection.FontSize = richTextControlBrushing.TextFormat.FontSize;
                textControl1.Selection.ForeColor = richTextControlBrushing.TextFormat.ForeColor;
                textControl1.Selection.Italic = richTextControlBrushing.TextFormat.Italic;
                textControl1.Selection.TextBackColor = richTextControlBrushing.TextFormat.TextBackColor;
                textControl1.Selection.Underline = (FontUnderlineStyle)richTextControlBrushing.TextFormat.Underline;
                textControl1.Selection.Strikeout = richTextControlBrushing.TextFormat.Strikeout;

                // Superscript takes precedence and returns, leaving subscript untouched; subscript
                // is set only when superscript is off. When neither was captured, both are
                // switched off on the input format.
                if (richTextControlBrushing.TextFormat.Superscript != null
                    && richTextControlBrushing.TextFormat.Superscript.Value)
                {
                    textControl1.InputFormat.Superscript = richTextControlBrushing.TextFormat.Superscript;
                    return;
                }
                if (richTextControlBrushing.TextFormat.Subscript != null
                   && richTextControlBrushing.TextFormat.Subscript.Value)
                {
                    textControl1.InputFormat.Subscript = richTextControlBrushing.TextFormat.Subscript;
                    return;
                }

                textControl1.InputFormat.Subscript = false;
                textControl1.InputFormat.Superscript = false;
            }
        }

        /// <summary>
        /// 刷子类型设置格式（段式刷和字符式刷）
        /// </summary>
        private void SetSelectFormat()
        {
            // Applies the captured formats using the same classification as GetSelectFormat. With
            // no selection, only the paragraph and list formats of the caret's paragraph change,
            // and no character format is applied.
            try
            {
                Selection sel = textControl1.Selection;
                string selText = sel.Text;
                //没选择
                if (sel.Length == 0)
                {
                    Paragraph parag = textControl1.Paragraphs.GetItem(sel.Start);
                    if (parag != null)
                    {
                        SetParaFormat(parag);
                        SetBulletsFormat(parag);
                    }
                }
                else if (selText.Contains(Environment.NewLine)
                    || textControl1.Paragraphs.GetItem(sel.Start).Length <= selText.Length)
                {
                    // Character formats are applied to the whole selection first. Then each
                    // paragraph, from the one at the selection start, gets paragraph and list
                    // formats until a paragraph starts past the selection end.
                    Paragraph parag = textControl1.Paragraphs.GetItem(sel.Start);
                    SetTextFormat();
                    while (parag != null)
                    {
                        if (parag.Start > sel.Start + sel.Length)
                        {
                            break;
                        }
                        SetParaFormat(parag);
                        SetBulletsFormat(parag);
                        parag = textControl1.Paragraphs[parag.Number + 1];
                    }
                }
                else if (sel.Length > 0)
                {
                    SetTextFormat();
                }
                // Restores the original selection after the edits above.
                textControl1.Selection.Start = sel.Start;
                textControl1.Selection.Length = sel.Length;
            }
            catch (Exception ex)
            {
                LogHelper.Log(LogTypeEnum.FATAL, "richTextControlCommon-SetSelectFormat", "", "1", "", "", ex);
            }
        }

        /// <summary>
        /// 修改富文当前鼠标点击的位置
        /// </summary>
        private void SetFontSizeColor()
        {
            Selection sel = textControl1.Selection;
            float size = sel.FontSize;
            // A size of 0 leaves nothing to look up, so the method returns.
            if (size == 0)
            {
                return;
            }
            // FontSize is in twips, and 20 twips make a point; for example, 240 matches the entry
            // with Value 12.
            FontSize fSize = fontSizes.FirstOrDefault(p => p.Value == size / 20);
        }

        /// <summary>
        /// 刷新字体格式
        /// </summary>
        private void RefreshFormat()
        {
            // Brackets the font-name update, so autoChange is true only while code sets the font
            // box.
            autoChange = true;
            //修改字体
            string fname = textControl1.Selection.FontName;
            barcmb_Fontname.EditValue = fname;
            autoChange = false;
        }
        /// <summary>
        /// A mouse-up ends a click or drag selection. When a type-0 brush is active, the captured
        /// formats are applied to that selection, and a one-time brush is then switched off. The
        /// font-name box is refreshed on every mouse-up.
        /// </summary>
        private void textControl1_MouseUp(object sender, MouseEventArgs e)
        {
            //刷子开启
            if (this.richTextControlBrushing.inBrushing && this.richTextControlBrushing.BrushingType == BrushingType.FormatPainter)
            {
                // The application is wrapped in one undo group, so a single undo reverts the whole
                // brush stroke.
                BeginUndo("custombrushSet");
                //刷上去
                SetSelectFormat();
                EndUndo();
                if (this.richTextControlBrushing.BrushingUseTimes == BrushingUseTimes.Onece)
                {
                    ClearBrushing();
                }

            }
            //字体字号设置
            RefreshFormat();
        }

        /// <summary>
        /// Recording mode only. It selects the field's range (one-based Start minus 1), copies it
        /// to the clipboard, hands the deletion to TempTextControl.Delete as a Field record using
        /// tempTextControl, and reports undo as available.
        /// </summary>
        private void DeleteApplicationFieldByRecord(ApplicationField currentApplicationField)
        {
            if (!isNewUndo)
            {
                return;
            }
            textControl1.Selection.Start = currentApplicationField.Start - 1;
            textControl1.Selection.Length = currentApplicationField.Length;
            textControl1.Copy();
            TempTextControl.Delete(tempTextControl, currentApplicationField.Start - 1, ContentTypeEnum.ApplicationField, true);
            showUndoStatus = true;
            ShowUndo(showUndoStatus);
        }

        private void AfterDeleteTable(int tableID , bool isRelation = false)
        {
            string message = string.Empty;
        }
        /// <summary>
        /// Undoes one step on one of three paths. If undo is banned, it only shows a message.
        /// Without record mode, it calls the control's own Undo. In record mode, it pops the last
        /// TempTextControl record and reverses it according to its EditType and ContentType.
        /// </summary>
        public void UnDo()
        {
            if (banUndo)
            {
                MessageBox.Show("文档格式不兼容，撤销功能暂时关闭；重新打开文档可恢复。");
                showUndoStatus = false;
                ShowUndo(showUndoStatus);
                return;
            }

            // The built-in path sets showUndoStatus without calling ShowUndo, so the button state
            // is left as it was.
            if (!isNewUndo)
            {
                showUndoStatus = true;
                textControl1.Undo();
                return;
            }

            // When popping leaves the record list empty, the undo button is disabled, but the
            // popped record is still replayed below.
            EditRecord record = TempTextControl.Undo(tempTextControl);
            if (TempTextControl.list == null || TempTextControl.list.Count == 0)
            {
                showUndoStatus = false;
                ShowUndo(showUndoStatus);
            }
            if (record == null)
            {
                return;
            }

            this.textControl1.Focus();
            try
            {
                // Add records are undone by pasting the clipboard at StartIndex: as RTF when the
                // clipboard holds an image, otherwise in the control's internal format. The
                // clipboard is cleared afterwards, so each copied item is pasted back at most
                // once.
                if (record.EditType == EditTypeEnum.Add)
                {
                    bool isImage = Clipboard.ContainsImage();
                    textControl1.Select(record.StartIndex, 0);
                    if (isImage)
                    {
                        textControl1.Paste(ClipboardFormat.RichTextFormat);
                    }
                    else
                    {
                        textControl1.Paste(ClipboardFormat.InternalFormat);
                    }

                    Clipboard.Clear();
                }
                else if (record.EditType == EditTypeEnum.Delete)
                {
                    if (record.ContentType == ContentTypeEnum.Table)
                    {
                        textControl1.Select(record.StartIndex, record.Length);

                        textControl1.Selection.Text = "";//此处解决选择的表格中含有插入域；删除后再撤销；状态判断有问题  modify by 20210429.

                        if (textControl1.Selection.Length != 0 && record.Length >= 1)//添加本判断，在特殊情况下可以避免删除表格后撤销的时候无法删除表格，导致文档错位问题；modify by 20210409
                        {
                            if (textControl1.Tables.GetItem() != null)
                            {
                                textControl1.Tables.Remove();
                            }
                            else
                            {
                                ApplicationField textField = textControl1.ApplicationFields.GetItem();
                                if (textField != null)
                                {
                                    textControl1.ApplicationFields.Remove(textField);
                                }
                            }
                        }

                    }
                    else if (record.ContentType == ContentTypeEnum.ApplicationField)
                    {
                        // StartIndex + 1 moves the caret inside the field, so that GetItem returns
                        // the field at that position.
                        textControl1.Select(record.StartIndex + 1, 0);
                        ApplicationField textField = textControl1.ApplicationFields.GetItem();
                        if (textField != null)
                        {
                            textControl1.ApplicationFields.Remove(textField);
                        }
                    }
                    else if (record.ContentType == ContentTypeEnum.ChartTable)
                    {
                        // Removes the table at the recorded position and passes its ID (0 when
                        // none is found) to AfterDeleteTable, which is called only if the removal
                        // succeeds.
                        textControl1.Select(record.StartIndex + 1, 0);
                        TXTextControl.Table table = textControl1.Tables.GetItem();
                        int tableId = table != null ? table.ID : 0;
                        if (table != null && textControl1.Tables.Remove())
                        {
                            //获取数据表信息
                            AfterDeleteTable(tableId,false);
                         }
                    }
                    else if (record.ContentType == ContentTypeEnum.Image)
                    {
                        // Info holds the comma-joined image names written by insertPicture_Click.
                        // Each named image is removed only when its TextPosition minus StartIndex
                        // is below 15; otherwise a message is shown for that image.
                        string[] imageTxts = record.Info.Split(',');
                        foreach (string imageTxt in imageTxts)
                        {
                            TXTextControl.Image image = textControl1.Images.GetItem(imageTxt);
                            if (image != null && image.TextPosition - record.StartIndex < 15)
                            {
                                textControl1.Images.Remove(image);
                            }
                            else
                            {
                                MessageBox.Show("撤销失败：未找到图片");
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {

                // Any failure while replaying is reported together with the record's edit type,
                // content type and info; the record has already been popped.
                MessageBox.Show("撤销失败：" + record.EditType.ToString() + "," + record.ContentType.ToString() + "," + record.Info + "\r\n" + ex.Message);
            }
        }

        /// <summary>
        /// Reuses the find window in replace mode. A window that was closed is disposed, so a new
        /// one is built in that case. Show with Activate brings it to the front as a modeless,
        /// topmost window.
        /// </summary>
        public void Replace()
        {
            if (this.findAndReplace.IsDisposed)
            {
                this.findAndReplace = new FindAndReplace(textControl1, "替换");
            }
            else
            {
                this.findAndReplace.ChangeType("替换");
            }
            this.findAndReplace.TopMost = true;
            this.findAndReplace.Show();
            this.findAndReplace.Activate();
        }

        /// <summary>
        /// Same as Replace, but switches the shared window to find mode.
        /// </summary>
        public void Find()
        {
            if (this.findAndReplace.IsDisposed)
            {
                this.findAndReplace = new FindAndReplace(textControl1, "查找");
            }
            else
            {
                this.findAndReplace.ChangeType("查找");
            }
            this.findAndReplace.TopMost = true;
            this.findAndReplace.Show();
            this.findAndReplace.Activate();
        }

        /// <summary>
        /// 图片插入方法
        /// </summary>
        public void insertPicture_Click(object sender, EventArgs e)
        {
            try
            {
                // Several files can be picked at once; the filter offers all supported image types
                // together or one type at a time.
                openFileDialog1.Multiselect = true;
                openFileDialog1.Filter = "所有图片文件|*.jpg;*.jpeg;*.png;*.gif;*.bmp;*.ico" + "|JPG文件|*.jpg;*.jpeg" + "|BMP文件|*.bmp" + "|GIF文件|*.gif" + "|PNG文件|*.png";

                if (openFileDialog1.ShowDialog() == DialogResult.OK)
                {

                    // All selected images are inserted inside one undo group, and each InsertImage
                    // call nests within it.
                    BeginUndo("insertPicture_Click");

                    // The caret position before any insertion; the undo record uses it to find the
                    // images later.
                    int index = textControl1.Selection.Start;
                    List<string> names = new List<string>();
                    // Files are inserted from the last selected to the first. Each image gets a
                    // unique "image_" plus GUID name, so UnDo can find it by name.
                    for (int i = openFileDialog1.FileNames.Length - 1; i >= 0; i--)
                    {
                        string name = "image_" + Guid.NewGuid().ToString();
                        InsertImage(openFileDialog1.FileNames[i], name);
                        names.Add(name);
                    }
                    if (names.Count > 0)
                    {
                        // One record covers all inserted images, so one undo removes them
                        // together.
                        AddContentByRecord(index, 0, ContentTypeEnum.Image, string.Join(",", names.ToArray()));
                    }

                }
            }
            catch (Exception ex)
            {
                LogHelper.Log(LogTypeEnum.FATAL, "insertPicture_Click", "", "1", "", "", ex);
            }
            finally
            {
                EndUndo();
            }


        }

        /// <summary>
        /// Recording mode only: adds an edit record through TempTextControl.Add, resets
        /// beforeInputIndex, and enables the undo button.
        /// </summary>
        private void AddContentByRecord(int startIndex, int length, ContentTypeEnum contentType, string info = "")
        {
            if (!isNewUndo)
            {
                return;
            }
            TempTextControl.Add(startIndex, length, contentType, info);
            beforeInputIndex = 0;
            showUndoStatus = true;
            ShowUndo(showUndoStatus);
        }


        /// <summary>

        /// 获取系统临时目录的根目录，一般情况下是："C:\Users\Administrator\AppData\Local";
        /// 如果没有获得则指定用户为具有“管理员权限”的用户目录

        /// </summary>

        /// <returns></returns>

        public static string GetRootDirectory()
        {

            // Resolved once, then cached in the static field for all later calls.
            if (string.IsNullOrWhiteSpace(rootDirectory))
            {

                // The local application data folder is used first. If it comes back empty, the
                // path is built as the user profile folder plus "AppData\Local".
                rootDirectory = System.Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

                if (string.IsNullOrWhiteSpace(rootDirectory))
                {

                    //如果没有取得相应的目录，那么认为指定权限管理员

                    rootDirectory = System.Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) + "\\AppData\\Local";

                }

            }

            return rootDirectory;

        }

        /// <summary>

        /// 创建一个在temp目录下的随机目录

        /// </summary>

        /// <returns></returns>

        public static string CreateTempDirectory()
        {

            // Each call makes a unique GUID-named folder under the "ETU" folder of the root
            // directory. CreateDirectory also creates missing parent folders.
            string guid = Guid.NewGuid().ToString();

            string directory = Path.Combine(GetRootDirectory(), "ETU", guid) + Path.DirectorySeparatorChar;

            System.IO.Directory.CreateDirectory(directory);

            tempDirectories.Add(directory);

            return directory;

        }

        /// <summary>
        /// 插入图片方法
        /// </summary>
        /// <param name="path"></param>
        public void InsertImage(string path, string name = "")
        {
            //设置图片分辨率
            int dpi = 150;
            //获得纸张方向，判断是横向还是纵向
            bool isLandscape = this.textControl1.Sections.GetItem().Format.Landscape;
            //获取纸张的宽度和高度
            double pageWidth = 0;
            // The first pass computes the usable area at 150 dpi from the section's orientation,
            // A4 paper in millimetres (width split across columns), and the margins. Each margin
            // is divided by 3.96 and converted through inches to pixels.
            double pageHeight = 0;
            // An int, so the division by it truncates; for example, a 297 mm landscape width over
            // 2 columns gives 148 mm per column.
            var columns = this.textControl1.Sections.GetItem().Format.Columns;
            if (isLandscape)
            {
                pageWidth = CommonFunc.InchToPixel(CommonFunc.MMtoInch(297 / columns), dpi) - CommonFunc.InchToPixel(CommonFunc.MMtoInch(this.textControl1.Sections.GetItem().Format.PageMargins.Left / 3.96), dpi) - CommonFunc.InchToPixel(CommonFunc.MMtoInch(this.textControl1.Sections.GetItem().Format.PageMargins.Right / 3.96), dpi);
                pageHeight = CommonFunc.InchToPixel(CommonFunc.MMtoInch(210), dpi) - CommonFunc.InchToPixel(CommonFunc.MMtoInch(this.textControl1.Sections.GetItem().Format.PageMargins.Top / 3.96), dpi) - CommonFunc.InchToPixel(CommonFunc.MMtoInch(this.textControl1.Sections.GetItem().Format.PageMargins.Bottom / 3.96), dpi);
            }
            else
            {
                pageWidth = CommonFunc.InchToPixel(CommonFunc.MMtoInch(210 / columns), dpi) - CommonFunc.InchToPixel(CommonFunc.MMtoInch(this.textControl1.Sections.GetItem().Format.PageMargins.Left / 3.96), dpi) - CommonFunc.InchToPixel(CommonFunc.MMtoInch(this.textControl1.Sections.GetItem().Format.PageMargins.Right / 3.96), dpi);
                pageHeight = CommonFunc.InchToPixel(CommonFunc.MMtoInch(297), dpi) - CommonFunc.InchToPixel(CommonFunc.MMtoInch(this.textControl1.Sections.GetItem().Format.PageMargins.Top / 3.96), dpi) - CommonFunc.InchToPixel(CommonFunc.MMtoInch(this.textControl1.Sections.GetItem().Format.PageMargins.Bottom / 3.96), dpi);
            }
            //文件不存在直接退出
            if (!File.Exists(path))
            {
                // A missing file returns before the undo group opens, so no empty undo action is
                // created.
                return;
            }
            using (var image = System.Drawing.Image.FromFile(path))
            {
                // dpiX is the image's own horizontal resolution. Images at 150 dpi or more, or
                // larger than the usable area, use 150; smaller low-resolution images keep their
                // own value. For example, an 800×600 image at 96 dpi that fits uses 96. A picture
                // that stores no resolution reads 0 under libgdiplus and is taken as 96, as
                // Windows reads it.
                float dpiX = image.HorizontalResolution > 0 ? image.HorizontalResolution : 96;
                if (dpiX >= 150)
                {
                    dpi = 150;
                }
                else if (image.Height > pageHeight || image.Width > pageWidth)
                {
                    //图片大于A4纸的大小，不转换分辨率，不然图片会被放得好大
                    dpi = 150;
                }
                else
                {
                    //默认72已经超级小了，如果是不超过72的dpi，保持原分辨率
                    dpi = (int)dpiX;
                }

                // The usable area is recomputed at the chosen dpi, so the thumbnail limits match
                // that resolution.
                if (isLandscape)
                {
                    pageWidth = CommonFunc.InchToPixel(CommonFunc.MMtoInch(297 / columns), dpi) - CommonFunc.InchToPixel(CommonFunc.MMtoInch(this.textControl1.Sections.GetItem().Format.PageMargins.Left / 3.96), dpi) - CommonFunc.InchToPixel(CommonFunc.MMtoInch(this.textControl1.Sections.GetItem().Format.PageMargins.Right / 3.96), dpi);
                    pageHeight = CommonFunc.InchToPixel(CommonFunc.MMtoInch(210), dpi) - CommonFunc.InchToPixel(CommonFunc.MMtoInch(this.textControl1.Sections.GetItem().Format.PageMargins.Top / 3.96), dpi) - CommonFunc.InchToPixel(CommonFunc.MMtoInch(this.textControl1.Sections.GetItem().Format.PageMargins.Bottom / 3.96), dpi);
                }
                else
                {
                    pageWidth = CommonFunc.InchToPixel(CommonFunc.MMtoInch(210 / columns), dpi) - CommonFunc.InchToPixel(CommonFunc.MMtoInch(this.textControl1.Sections.GetItem().Format.PageMargins.Left / 3.96), dpi) - CommonFunc.InchToPixel(CommonFunc.MMtoInch(this.textControl1.Sections.GetItem().Format.PageMargins.Right / 3.96), dpi);
                    pageHeight = CommonFunc.InchToPixel(CommonFunc.MMtoInch(297), dpi) - CommonFunc.InchToPixel(CommonFunc.MMtoInch(this.textControl1.Sections.GetItem().Format.PageMargins.Top / 3.96), dpi) - CommonFunc.InchToPixel(CommonFunc.MMtoInch(this.textControl1.Sections.GetItem().Format.PageMargins.Bottom / 3.96), dpi);
                }

            }

            //获取文件信息如文档名称，文件路径，文件扩展名
            string[] imgPathArr = TELVONIA.Common.CommonFunc.GetFileInfo(path);

            // The scaled copy goes into a fresh temp folder, named from the current timestamp plus
            // the source file's extension.
            string tempDirectory = CreateTempDirectory();
            string tempPath = tempDirectory + DateTime.Now.ToString("yyyyMMddHHmmss") + "." + imgPathArr[2];
            try
            {
                // Nests inside the caller's undo group when called from insertPicture_Click, and
                // opens its own group when called alone; the finally block closes it.
                BeginUndo("InsertImage");
                // Writes a thumbnail of the source image, bounded by the usable width and height
                // at the chosen dpi, to the temp path.
                TELVONIA.Common.CommonFunc.GetImageThumbnail(path, tempPath, Convert.ToInt32(pageWidth), Convert.ToInt32(pageHeight), 90, dpi);
                // The using block disposes the image, which releases the lock that Image.FromFile
                // holds on the file, so the finally block can delete the temp folder.
                using (System.Drawing.Image image = System.Drawing.Image.FromFile(tempPath))
                {
                    var tx_image = new TXTextControl.Image(image);
                    // A name is given only when the caller provides one; UnDo looks images up by
                    // this name.
                    if (!string.IsNullOrWhiteSpace(name))
                    {
                        tx_image.Name = name;
                    }
                    // The caret's paragraph gets line spacing 100 before the image is added there.
                    textControl1.Paragraphs.GetItem(textControl1.Selection.Start).Format.LineSpacing = 100;
                    isInsertPic = true;
                    // Inserted at the input position with right alignment, and the image pushes
                    // whole text lines aside.
                    if (textControl1.Images.Add(tx_image, TXTextControl.HorizontalAlignment.Right, textControl1.InputPosition.TextPosition, ImageInsertionMode.DisplaceCompleteLines))
                    {
                        tx_image.ExportFilterIndex = 4;
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log(LogTypeEnum.FATAL, "richTextControl-InsertImage", "", "1", "", "", ex);
                throw ex;
            }
            finally
            {
                // Always runs: it clears the insert flag, closes this level of the undo group, and
                // deletes the temp folder with the thumbnail.
                isInsertPic = false;
                EndUndo();
                //删除临时目录的图片文件
                if (Directory.Exists(tempDirectory))
                {
                    Directory.Delete(tempDirectory, true);
                }
            }
        }

        #endregion

        private void textControl1_KeyDown(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// 过滤回车扫码枪
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Returning true marks every command key as handled, so nothing reaches the editor
            // while read-only. Otherwise the base implementation lets the parent form handle its
            // shortcuts, and other keys continue through normal dispatch.
            return isReadonly || base.ProcessCmdKey(ref msg, keyData);
        }

        #region 组建的一些事件
        /// <summary>
        /// TextControl输入位置发生改变时发生
        /// ( 注意输入位置与选择位置是两个位置，选择后，回车富文本仍然认为你选择的地方是输入的地方，不改变输入位置。）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textControl1_InputPositionChanged(object sender, EventArgs e)
        {
            // Recomputes each chapter's range from the fields named "chapter_…", matched to
            // TXBuilder.chapterInfo by number equal to the field ID. Chapters with the edit
            // authority start right after the field's end; others start two characters before the
            // field. end is set to the field length.
            foreach (var item in this.textControl1.ApplicationFields)
            {
                if (item is ApplicationField
                    && (item as ApplicationField).Name.StartsWith("chapter_"))
                {
                    ApplicationField af = item as ApplicationField;
                    ChapterInfo catalog = TXBuilder.chapterInfo.Where(x => x.number == af.ID).FirstOrDefault();
                    if (catalog != null && !string.IsNullOrWhiteSpace(catalog.id))
                    {
                        if (catalog.operationAuthority.Contains(EditAuthority.edit))
                        {
                            catalog.start = af.Start + af.Length;
                        }
                        else
                        {
                            catalog.start = af.Start - 2;
                        }
                        catalog.end = af.Length;
                    }
                }
            }

            // The chapter governing the caret is the one with the greatest start below the caret
            // position. For example, with starts 10 and 500, caret 300 belongs to the chapter at
            // 10.
            int currentPos = textControl1.Selection.Start;
            var current = TXBuilder.chapterInfo.Where(x => x.start < currentPos).OrderByDescending(x => x.start).FirstOrDefault();
            // A chapter with the edit authority, or none at all, decides the mode. With
            // edit, keys pass through (isReadonly false), the editor is set to
            // ReadAndSelect, and picture insertion is offered. Without a matching chapter, or
            // without that authority, the editor is ReadOnly and the picture button is disabled.
            if (current != null && current.operationAuthority.Contains(EditAuthority.edit))
            {
                isReadonly = false;
                this.textControl1.EditMode = TXTextControl.EditMode.ReadAndSelect;
                if (showInsertPicture != null)
                {
                    showInsertPicture(true);
                }

            }
            else
            {
                isReadonly = true;
                this.textControl1.EditMode = TXTextControl.EditMode.ReadOnly;
                if (showInsertPicture != null)
                {
                    showInsertPicture(false);
                }
            }
        }

        private void textControl1_Changed(object sender, EventArgs e)
        {
        }
        #endregion

        private void textControl1_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        /// <summary>
        /// Disposes the designer components; the child controls are disposed by the base
        /// UserControl.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer 生成的代码

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Hidden editor that is passed to TempTextControl.Delete and TempTextControl.Undo when
        /// edits are recorded and undone in recording mode.
        /// </summary>
        private TXTextControl.TextControl tempTextControl;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        /// <summary>
        /// The visible editor that every method in this control reads and edits.
        /// </summary>
        private TXTextControl.TextControl textControl1;
        private TXTextControl.ButtonBar buttonBar1;
        private TXTextControl.RulerBar rulerBar1;

        /// <summary> 
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {

            this.textControl1 = new TXTextControl.TextControl();
            this.rulerBar1 = new TXTextControl.RulerBar();
            this.buttonBar1 = new TXTextControl.ButtonBar();
            this.tempTextControl = new TXTextControl.TextControl();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.SuspendLayout();
            // 
            // textControl1
            // 
            this.textControl1.AllowDrag = true;
            this.textControl1.AllowDrop = true;
            this.textControl1.ButtonBar = this.buttonBar1;
            this.textControl1.DisplayColors.FormFieldColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(255)))));
            this.textControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textControl1.Font = new System.Drawing.Font("Arial", 10F);
            this.textControl1.Location = new System.Drawing.Point(0, 29);
            this.textControl1.Name = "textControl1";
            this.textControl1.RulerBar = this.rulerBar1;
            this.textControl1.Size = new System.Drawing.Size(1029, 436);
            this.textControl1.TabIndex = 1;
            this.textControl1.Text = "textControl1";
            this.textControl1.UserNames = null;
            this.textControl1.Changed += new System.EventHandler(this.textControl1_Changed);
            this.textControl1.InputPositionChanged += new System.EventHandler(this.textControl1_InputPositionChanged);
            this.textControl1.TextFieldClicked += new TXTextControl.TextFieldEventHandler(this.textControl1_TextFieldClicked);
            this.textControl1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textControl1_KeyDown);
            this.textControl1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textControl1_KeyPress);
            this.barcmb_Fontname = new DevExpress.XtraBars.BarEditItem();

            this.textControl1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.textControl1_MouseUp);
            // 
            // rulerBar1
            // 
            this.rulerBar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.rulerBar1.Location = new System.Drawing.Point(0, 29);
            this.rulerBar1.Name = "rulerBar1";
            this.rulerBar1.Size = new System.Drawing.Size(1029, 25);
            this.rulerBar1.TabIndex = 3;
            this.rulerBar1.Text = "rulerBar1";
            // 
            // buttonBar1
            // 
            this.buttonBar1.BackColor = System.Drawing.SystemColors.Control;
            this.buttonBar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.buttonBar1.Location = new System.Drawing.Point(0, 0);
            this.buttonBar1.Name = "buttonBar1";
            this.buttonBar1.Size = new System.Drawing.Size(1029, 29);
            this.buttonBar1.TabIndex = 2;
            this.buttonBar1.Text = "buttonBar1";
            // 
            // tempTextControl
            // 
            this.tempTextControl.Font = new System.Drawing.Font("Arial", 10F);
            this.tempTextControl.Location = new System.Drawing.Point(76, 212);
            this.tempTextControl.Margin = new System.Windows.Forms.Padding(4, 2, 4, 2);
            this.tempTextControl.Name = "tempTextControl";
            this.tempTextControl.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.tempTextControl.Size = new System.Drawing.Size(40, 44);
            this.tempTextControl.TabIndex = 15;
            this.tempTextControl.UserNames = null;
            this.tempTextControl.Visible = false;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // RichTextCommon
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.rulerBar1);
            this.Controls.Add(this.textControl1);
            this.Controls.Add(this.buttonBar1);
            this.Name = "RichTextCommon";
            this.Size = new System.Drawing.Size(1029, 465);
            this.Load += new System.EventHandler(this.RichTextCommon_Load);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
