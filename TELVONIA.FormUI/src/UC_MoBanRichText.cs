/*
 * Hosts a TX Text Control editor for one saved template. On load it opens the versioned .tx file
 * in the application's Template folder, or starts from the shared base template, and saves it
 * under the versioned name. It then adds a locked heading field for every chapter not yet in the
 * document and fills the toolbar combos. Toolbar clicks and combo edits go through small Set*
 * methods that each wrap their change between BeginUndo and EndUndo, so nested calls collapse into
 * one undo step. The format painter uses the shared richTextControlBrushing object: SetOnBrushing
 * captures formats into it, and textControl1_MouseUp applies them to the next selection.
 */
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraEditors.Repository;
using TELVONIA.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using TXTextControl;

namespace TELVONIA.FormUI
{
    public partial class UC_MoBanRichText : UserControl
    {
        /// <summary>
        /// Template being edited, giving the name, version and chapter list; UC_MoBanRichText_Load
        /// reads it and hands textControl1 back through ptm.textControl.
        /// </summary>
        TemplateManager ptm;
        /// <summary>
        /// Called with the painter's on/off state so the hosting form can recolour its button.
        /// SetOnBrushing and ClearBrushing invoke it without a null check, so it must be assigned
        /// before the painter is used.
        /// </summary>
        public DelegateChangeStatus changeButtonColor;

        /// <summary>
        /// Nesting depth of BeginUndo calls: the outermost BeginUndo sets it to 1, inner ones add
        /// 1, and every EndUndo subtracts 1. Only the EndUndo that sees 1 closes the TX undo
        /// action, after which the value falls to -1 until the next outermost BeginUndo resets it
        /// to 1.
        /// </summary>
        int undoIndex = 0;
        /// <summary>
        /// True while a TX undo action opened by BeginUndo is still open; it decides whether
        /// BeginUndo starts a new action or only deepens the nesting.
        /// </summary>
        bool isInUndoActionStart = false;
        /// <summary>
        /// When this is true as the outermost EndUndo closes its action, the whole undo history is
        /// cleared and the flag drops back to false.
        /// </summary>
        bool isClearUndo = false;
        /// <summary>
        /// Raised by RefreshFormat while it writes a selection value into a toolbar combo. Every
        /// EditValueChanged handler does nothing while it is true, so echoing the selection into a
        /// combo does not reapply the font and push an undo step.
        /// </summary>
        bool autoChange = false;

        /// <summary>
        /// Size table built by SetFontSizeAndPercents and reordered by BindFontSize. Values are in
        /// points, and the size code multiplies by 20 to get the twips TX Text Control uses. It
        /// stays null until InitToolbars runs, so the size buttons and the size combo depend on
        /// load having finished.
        /// </summary>
        List<FontSize> fontSizes = null;

        /// <summary>
        /// Style entries last bound to the style combo, kept sorted by key by BindFontFamilyList.
        /// </summary>
        List<ExComboBox> styleNamelist = new List<ExComboBox>();

        /// <summary>
        /// True only while a combo handler is injecting its synthetic Escape key-down.
        /// </summary>
        bool isEscAuto = false;

        /// <summary>
        /// Twips per screen pixel, truncated to an integer: 1440 twips per inch divided by the
        /// horizontal DPI of the editor's graphics.
        /// </summary>
        int twipsPerPixel = 0;

        /// <summary>
        /// Designer container, released in Dispose.
        /// </summary>
        private IContainer components = null;
        private RepositoryItemComboBox repositoryItemComboBox4;
        private BarButtonItem barbtn_Justify;
        private BarButtonItem barbtn_Right;
        private BarButtonItem barbtn_Center;
        private BarButtonItem barbtn_Left;
        private BarButtonItem barbtn_Reduce;
        private BarButtonItem barbtn_Enlarge;
        private BarButtonItem barbtn_Superscript;
        private BarButtonItem barbtn_Bulleted;
        private BarButtonItem barbtn_Subscript;
        private BarButtonItem barbtn_Underline;
        private BarButtonItem barbtn_Italic;
        private BarButtonItem barbtn_Bold;
        private BarEditItem barcmb_Fontsize;
        private RepositoryItemComboBox repositoryItemComboBox3;
        private BarEditItem barcmb_Fontname;
        private BarEditItem barcmb_Fontfamily;
        private RepositoryItemComboBox repositoryItemComboBox1;
        private RepositoryItemComboBox repositoryItemComboBox5;
        private BarButtonItem barbtn_Strikeout;
        private BarButtonItem barbtn_Numbered;
        private Bar bar1;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlTop;
        private Bar bar2;
        private BarButtonItem barbtn_Structured;
        private BarButtonItem barbtn_GenXH;
        private BarSubItem barsub_Insert;
        private BarButtonItem barbtn_InsertRowAbove;
        private BarButtonItem barbtn_InsertRowBelow;
        private BarButtonItem barbtn_InsertColLeft;
        private BarButtonItem barbtn_InsertColRight;
        private BarSubItem barsub_DeleteTable;
        private BarButtonItem barbtn_DeleteRow;
        private BarButtonItem barbtn_DeleteCol;
        private BarButtonItem barbtn_DeleteTable;
        private BarEditItem barcmb_Zoomfactor;
        private BarSubItem barSubItem1;
        private RepositoryItemComboBox repositoryItemComboBox2;
        private ToolStripMenuItem tsmi_SelectColumn;
        private ToolStripMenuItem tsmi_SelectTable;
        private ToolStripMenuItem tsmi_Select;
        private ToolStripMenuItem tsmi_SelectRow;
        private ToolStripMenuItem tsmi_SelectCell;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem tsmi_Style;
        private ToolStripMenuItem tsmi_List;
        private ToolStripMenuItem tsmi_Paragraph;
        private ToolStripMenuItem tsmi_Font;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem 带格式黏贴ToolStripMenuItem;
        private ToolStripMenuItem tsmi_Paste;
        private ToolStripMenuItem 无格式文本ToolStripMenuItem;
        private ToolStripMenuItem tsmi_copy;
        private ToolStripMenuItem tsmi_Cut;
        private ContextMenuStrip contextMenuStrip2;
        private ToolStripMenuItem tsmi_Insert;
        private ToolStripMenuItem tsmi_InsertTable;
        private ToolStripMenuItem tsmi_InsertColumnLeft;
        private ToolStripMenuItem tsmi_InsertColumnRight;
        private ToolStripMenuItem tsmi_InsertRowTop;
        private ToolStripMenuItem tsmi_InsertRowBottom;
        private ToolStripMenuItem tsmi_Delete;
        private ToolStripMenuItem tsmi_DeleteTable;
        private ToolStripMenuItem tsmi_DeleteRow;
        private ToolStripMenuItem tsmi_DeleteColumn;
        private ToolStripMenuItem tsmi_TableProperty;
        private ToolStripMenuItem tsmi_ChangePDF;
        private ToolStripMenuItem tsmi_DeleteField;
        private ContextMenuStrip contextMenuStrip1;
        private TextControl tempTextControl;
        private ProgressBar progressBar1;
        private RulerBar rulerBar1;
        public TextControl textControl1;
        private ButtonBar buttonBar1;
        private OpenFileDialog openFileDialog1;
        private BarManager barManager1;
        private RulerBar rulerBar2;
        private ContextMenuStrip contextMenuStrip3;
        private ToolStripMenuItem tsmi_EditField;
        private ToolStripMenuItem toolStripMenuItem1;
        private DockManager dockManager1;
        private DockPanel dockPanel1;
        private ControlContainer dockPanel1_Container;
        
        //替换windows.lib里的Api“keybd_event”
        [DllImport("user32.dll", EntryPoint = "keybd_event")]
        public static extern void keybd_event(byte bVk, byte bScan, int dwFlags, int dwExtraInfo);


        //刷子信息
        public Brushing richTextControlBrushing = new Brushing();

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="ptm">加载页面所需所有信息</param>
        public UC_MoBanRichText(TemplateManager ptm)
        {
            // ptm is stored before InitializeComponent so it is already set once the child
            // controls exist.
            this.ptm = ptm;
            InitializeComponent();
            // Example: at 96 DPI this gives 1440 / 96 = 15; at 144 DPI it gives 10; at 192 DPI the
            // 7.5 is truncated to 7 by the int cast.
            using (System.Drawing.Graphics graphics = textControl1.CreateGraphics())
            {
                twipsPerPixel = (int)(1440 / graphics.DpiX);
            }
        }

        //模块加载时
        private void UC_MoBanRichText_Load(object sender, EventArgs e)
        {
            // Versioned file name built from the template's name and version: a template "Plan" at
            // version "2" maps to Template\Plan_2.tx under the startup folder.
            string path = Application.StartupPath + "\\Template\\" + ptm.moBan.templateName+"_"+ ptm.moBan.version + ".tx";
            if (System.IO.File.Exists(path))
            {
                // A previously saved copy of this template version is opened with its chapters and
                // fields.
                textControl1.Load(path, StreamType.InternalUnicodeFormat);
            }
            else
            {
                // No saved copy yet, so the shared Template.tx is loaded as the starting content.
                textControl1.Load(Application.StartupPath + "\\Template\\Template.tx", StreamType.InternalUnicodeFormat);
            }
            // Saving straight away, in both branches, makes sure the versioned file exists after
            // the first open. It runs before CreateChapter, so headings added below are not in
            // this saved copy.
            textControl1.Save(path, StreamType.InternalUnicodeFormat);
            // Shares the editor with the TemplateManager so other code holding ptm works on this
            // same document.
            ptm.textControl = textControl1;
            // Chapters are added only after the file is loaded, so the duplicate check in
            // CreateChapter sees the heading fields already stored in it.
            CreateChapter();
            // The toolbars are filled last, once the document and its styles are in place.
            InitToolbars();
        }

        private void InitToolbars()
        {
            // Handlers are attached here in code, so no toolbar edit has any effect before load
            // has run.
            SetEventToBar();
            // Must come before BindFontSize, which sorts and reads the fontSizes list created
            // here.
            SetFontSizeAndPercents();
            BindFontName();
            BindFontSize();
            // The style combo is filled from the paragraph styles of the loaded document.
            SetFormatStyle();
        }

        private void SetEventToBar()
        {
            //文本样式输入框
            barcmb_Fontfamily.EditValueChanged += barcmbFontfamily_EditValueChanged;
            //字体输入框
            barcmb_Fontname.EditValueChanged += barcmbFontname_EditValueChanged;
            //字体大小输入框
            barcmb_Fontsize.EditValueChanged += barcmbFontsize_EditValueChanged;
            //加粗按钮
            barbtn_Bold.ItemClick += barbtnBold_ItemClick;
            //文本斜体
            barbtn_Italic.ItemClick += barbtnItalic_ItemClick;
            //下划线
            barbtn_Underline.ItemClick += barbtnUnderline_ItemClick;
            //删除线
            barbtn_Strikeout.ItemClick += barbtnStrikeout_ItemClick;
            //下标
            barbtn_Subscript.ItemClick += barbtnSubscript_ItemClick;
            //上标
            barbtn_Superscript.ItemClick += barbtnSuperscript_ItemClick;
            //放大文字
            barbtn_Enlarge.ItemClick += barbtnEnlarge_ItemClick;
            //缩小文字
            barbtn_Reduce.ItemClick += barbtnReduce_ItemClick;
            //左对齐按钮
            barbtn_Left.ItemClick += barbtnLeft_ItemClick;
            //中对齐按钮
            barbtn_Center.ItemClick += barbtnCenter_ItemClick;
            //右对齐按钮
            barbtn_Right.ItemClick += barbtnRight_ItemClick;
            //两端对齐按钮
            barbtn_Justify.ItemClick += barbtnJustify_ItemClick;
            //项目符号按钮
            barbtn_Bulleted.ItemClick += barbtnBulleted_ItemClick;
            //编号按钮
            barbtn_Numbered.ItemClick += barbtnNumbered_ItemClick;
            //多级列表按钮
            barbtn_Structured.ItemClick += barbtnStructured_ItemClick;
            //页面显示比例输入框
            barcmb_Zoomfactor.EditValueChanged += barcmbZoomfactor_EditValueChanged;
        }

        /// <summary>
        /// 文本样式输入框
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void barcmbFontfamily_EditValueChanged(object sender, EventArgs e)
        {
            try
            {
                // Skipped while RefreshFormat is echoing the selection into the combos.
                if (autoChange == false)
                {
                    if (((BarEditItem)sender).EditValue != null)
                    {
                        // The style combo holds ExComboBox items; the full style name in Key is
                        // applied, not the shortened display text.
                        ExComboBox cb = (ExComboBox)((BarEditItem)sender).EditValue;
                        SetFormattingStyle(cb.Key);
                    }
                    // The flag is raised only around the injected keystroke.
                    isEscAuto = true;
                    // Sends Windows virtual-key 27 (Escape) as a key-down and a key-up through
                    // keybd_event. It is sent even when EditValue was null.
                    keybd_event(27, 0, 0, 0);
                    keybd_event(27, 0, 2, 0);
                    isEscAuto = false;
                }
            }
            catch (Exception ex)
            {
                // Errors are shown to the user with the full exception text and also logged; the
                // same pattern wraps every toolbar handler below.
                MessageBox.Show(ex.ToString());
                LogHelper.Log(LogTypeEnum.ERROR, "barcmbFontfamily_EditValueChanged", "", "1", "", "", ex);
            }
        }

        /// <summary>
        /// 设置文本样式
        /// </summary>
        /// <param name="style"></param>
        /// <param name="defaultStyle"></param>
        public void SetFormattingStyle(string style, string defaultStyle = "")
        {
            // Example: SetFormattingStyle("Body", "Normal") on a document without a "Body" style
            // applies "Normal". With defaultStyle left empty nothing changes, but the undo bracket
            // is still closed on both paths.
            BeginUndo("setFormattingStyleFont");
            try
            {
                ParagraphStyle pStyle = textControl1.ParagraphStyles.GetItem(style);
                if (pStyle == null)
                {
                    if (defaultStyle != "")
                    {
                        textControl1.Selection.FormattingStyle = defaultStyle;
                    }
                    return;
                }
                textControl1.Selection.FormattingStyle = style;
            }
            finally
            {
                EndUndo();
            }
        }

        /// <summary>
        /// 字体输入框
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void barcmbFontname_EditValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (autoChange == false)
                {
                    if (((BarEditItem)sender).EditValue != null)
                    {
                        // Font names are plain strings in the combo, added by BindFontName.
                        SetFont(((BarEditItem)sender).EditValue.ToString());
                    }
                    isEscAuto = true;
                    keybd_event(27, 0, 0, 0);
                    keybd_event(27, 0, 2, 0);
                    isEscAuto = false;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                LogHelper.Log(LogTypeEnum.ERROR, "barcmbFontname_EditValueChanged", "", "1", "", "", ex);
            }
        }

        /// <summary>
        /// 设置字体
        /// </summary>
        /// <param name="name">字体名称</param>
        public void SetFont(string name)
        {
            // Each font setter works on the current selection inside its own undo bracket. When
            // called from a larger operation that already opened one, it joins that operation's
            // undo step.
            BeginUndo("setFontNameFont");
            try
            {
                textControl1.Selection.FontName = name;
            }
            finally
            {
                EndUndo();
            }
        }

        /// <summary>
        /// 设置字体大小
        /// </summary>
        /// <param name="size">字体大小</param>
        public void SetFontSize(int size)
        {
            BeginUndo("setFontSizeFont");
            try
            {
                // size is in twips, so 12 points arrives here as 240.
                textControl1.Selection.FontSize = size;
            }
            finally
            {
                EndUndo();
            }
        }

        /// <summary>
        /// 设置文本加粗
        /// </summary>
        private void SetBold()
        {
            BeginUndo("setBoldFont");
            try
            {
                // Toggle: a bold selection becomes plain and anything else becomes bold; the same
                // pattern is used for italic and strikeout.
                if (textControl1.Selection.Bold)
                    textControl1.Selection.Bold = false;
                else
                    textControl1.Selection.Bold = true;
            }
            finally
            {
                EndUndo();
            }
        }
        private void barbtnBold_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                SetBold();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                LogHelper.Log(LogTypeEnum.ERROR, "barbtnBold_ItemClick", "", "1", "", "", ex);
            }
        }

        /// <summary>
        /// 设置文本斜体
        /// </summary>
        private void SetItalic()
        {
            BeginUndo("setItalicFont");
            try
            {
                if (textControl1.Selection.Italic)
                    textControl1.Selection.Italic = false;
                else
                    textControl1.Selection.Italic = true;
            }
            finally
            {
                EndUndo();
            }
        }
        private void barbtnItalic_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                SetItalic();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                LogHelper.Log(LogTypeEnum.ERROR, "barbtnItalic_ItemClick", "", "1", "", "", ex);
            }
        }

        /// <summary>
        /// 字体大小输入框
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void barcmbFontsize_EditValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (autoChange == false)
                {
                    // Empty input is ignored entirely, and unlike the other combos no Escape is
                    // sent for it.
                    if (((BarEditItem)sender).EditValue != null && ((BarEditItem)sender).EditValue.ToString() != "")
                    {
                        float fsetsize = 0;
                        //判断源字体字号
                        // The text is first matched as a size name, so both the Chinese names and
                        // numeric labels such as "10.5" are found here. Example: 五号 gives 10.5
                        // points, and 10.5 × 20 = 210 twips.
                        FontSize fso = fontSizes.Where(p => p.Name == ((BarEditItem)sender).EditValue.ToString()).FirstOrDefault();
                        if (fso != null)
                        {
                            fsetsize = fso.Value;
                            int fontsize = Convert.ToInt32(fsetsize * 20);
                            SetFontSize(fontsize);
                        }
                        else if (float.TryParse(((BarEditItem)sender).EditValue.ToString(), out fsetsize))
                        {
                            // Text that is no name but parses as a number, such as "10.50", is
                            // matched against the stored values; 10.5 finds an entry and 210 twips
                            // is set.
                            fso = fontSizes.Where(p => p.Value == fsetsize).FirstOrDefault();
                            if (fso != null)
                            {
                                int fontsize = Convert.ToInt32(fsetsize * 20);
                                SetFontSize(fontsize);
                            }
                            else
                            {
                                // Values not in the table are accepted only within its range: with
                                // sizes from 5 to 72, maxvalue is 1440 and minvalue is 100.
                                // Example: "13" gives 260 and is applied; "100" gives 2000 and is
                                // ignored, though Escape is still sent.
                                float fontsizeMax = fontSizes.Max(p => p.Value);
                                float fontsizeMin = fontSizes.Min(p => p.Value);
                                int maxvalue = Convert.ToInt32(fontsizeMax * 20);
                                int minvalue = Convert.ToInt32(fontsizeMin * 20);
                                int fontsize = Convert.ToInt32(fsetsize * 20);
                                if (fontsize >= minvalue && fontsize <= maxvalue)
                                {
                                    SetFontSize(fontsize);
                                }
                            }
                        }
                        // Escape is sent after every non-empty entry, whether or not a size was
                        // applied.
                        isEscAuto = true;
                        keybd_event(27, 0, 0, 0);
                        keybd_event(27, 0, 2, 0);
                        isEscAuto = false;
                    }

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                LogHelper.Log(LogTypeEnum.ERROR, "barcmbFontsize_EditValueChanged", "", "1", "", "", ex);
            }
        }

        /// <summary>
        /// 设置文本下划线
        /// </summary>
        private void SetUnderLine()
        {
            BeginUndo("setUnderLineFont");
            try
            {
                // Compares the current underline, cast to int, with two specific style values. When it
                // is either one, a third value is written, otherwise the first value is written, so
                // repeated clicks alternate between two underline settings.
                if ((int)textControl1.Selection.Underline == 16912 || (int)textControl1.Selection.Underline == 4672)
                {
                    textControl1.Selection.Underline = (FontUnderlineStyle)20992;
                }
                else
                {
                    textControl1.Selection.Underline = (FontUnderlineStyle)16912;
                }
            }
            finally
            {
                EndUndo();
            }

        }
        private void barbtnUnderline_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                SetUnderLine();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                LogHelper.Log(LogTypeEnum.ERROR, "barbtnUnderline_ItemClick", "", "1", "", "", ex);
            }
        }

        /// <summary>
        /// 设置删除线
        /// </summary>
        private void SetStrikeout()
        {
            BeginUndo("setStrickoutFont");
            try
            {
                if (textControl1.Selection.Strikeout)
                    textControl1.Selection.Strikeout = false;
                else
                    textControl1.Selection.Strikeout = true;
            }
            finally
            {
                EndUndo();
            }
        }
        private void barbtnStrikeout_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                SetStrikeout();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                LogHelper.Log(LogTypeEnum.ERROR, "barbtnStrikeout_ItemClick", "", "1", "", "", ex);
            }
        }

        /// <summary>
        /// 设置下标
        /// </summary>
        private void SetSubscript()
        {
            BeginUndo("setSubscriptFont");
            try
            {
                // Works on the input format rather than the selection; when TX reports no definite
                // value (null), subscript is switched on.
                if (textControl1.InputFormat.Subscript != null)
                    textControl1.InputFormat.Subscript = !textControl1.InputFormat.Subscript;
                else
                    textControl1.InputFormat.Subscript = true;
            }
            finally
            {
                EndUndo();
            }
        }
        private void barbtnSubscript_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                SetSubscript();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                LogHelper.Log(LogTypeEnum.ERROR, "barbtnSubscript_ItemClick", "", "1", "", "", ex);
            }
        }

        /// <summary>
        /// 设置上标
        /// </summary>
        private void SetSuperscript()
        {
            BeginUndo("setSuperscriptFont");
            try
            {
                // Same toggle as SetSubscript, on the superscript flag of the input format.
                if (textControl1.InputFormat.Superscript != null)
                    textControl1.InputFormat.Superscript = !textControl1.InputFormat.Superscript;
                else
                    textControl1.InputFormat.Superscript = true;
            }
            finally
            {
                EndUndo();
            }
        }
        private void barbtnSuperscript_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                SetSuperscript();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                LogHelper.Log(LogTypeEnum.ERROR, "barbtnSuperscript_ItemClick", "", "1", "", "", ex);
            }
        }

        /// <summary>
        /// 设置放大文字大小
        /// </summary>
        private void EnlargeFont()
        {
            // Works in twips throughout: the current size is read from the selection, and the
            // ceiling is the largest table value, 72 points = 1440 twips.
            int size = textControl1.Selection.FontSize;
            int lastSize = Convert.ToInt32(fontSizes.Max(p => p.Value) * 20);
            // Steps by whole points: the size is truncated to whole points and 2 are added.
            // Example: 210 twips (10.5 pt) gives 10 + 2 = 12 pt, so 240 twips.
            int tmp_size = (size / 20 + 2) * 20;
            // At 71 pt (1420 twips) the step would give 1460, above 1440, so the size is left as
            // it is; nothing is wrapped in undo when no change is made.
            if (size < lastSize && tmp_size <= lastSize)
            {
                SetFontSize(tmp_size);
            }
        }
        private void barbtnEnlarge_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                EnlargeFont();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                LogHelper.Log(LogTypeEnum.ERROR, "barbtnEnlarge_ItemClick", "", "1", "", "", ex);
            }
        }

        /// <summary>
        /// 设置缩小文字大小
        /// </summary>
        private void ReduceFont()
        {
            int size = textControl1.Selection.FontSize;
            int firstSize = Convert.ToInt32(fontSizes.Min(p => p.Value) * 20);
            // Example: 210 twips gives (10 − 2) × 20 = 160 (8 pt). The floor is 5 pt = 100 twips;
            // from 110 (5.5 pt) the step gives 60, below the floor, so the size stays.
            int tmp_size = (size / 20 - 2) * 20;
            if (size > firstSize && tmp_size >= firstSize)
            {
                SetFontSize(tmp_size);
            }

        }
        private void barbtnReduce_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                ReduceFont();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                LogHelper.Log(LogTypeEnum.ERROR, "barbtnReduce_ItemClick", "", "1", "", "", ex);
            }
        }

        /// <summary>
        /// 设置文本对齐方式
        /// </summary>
        /// <param name="align"></param>
        private void SetAlign(string align)
        {
            BeginUndo("setAlignFont");
            try
            {
                // Center and right act as toggles that fall back to left when already applied; left
                // and justify always set their value. An unrecognised string changes nothing but still
                // opens and closes an undo step.
                switch (align)
                {
                    case "center":
                        if (textControl1.Selection.ParagraphFormat.Alignment != TXTextControl.HorizontalAlignment.Center)
                        {
                            textControl1.Selection.ParagraphFormat.Alignment = TXTextControl.HorizontalAlignment.Center;
                        }
                        else
                        {
                            textControl1.Selection.ParagraphFormat.Alignment = TXTextControl.HorizontalAlignment.Left;
                        }
                        break;
                    case "left":
                        textControl1.Selection.ParagraphFormat.Alignment = TXTextControl.HorizontalAlignment.Left;
                        break;
                    case "right":
                        if (textControl1.Selection.ParagraphFormat.Alignment != TXTextControl.HorizontalAlignment.Right)
                        {
                            textControl1.Selection.ParagraphFormat.Alignment = TXTextControl.HorizontalAlignment.Right;
                        }
                        else
                        {
                            textControl1.Selection.ParagraphFormat.Alignment = TXTextControl.HorizontalAlignment.Left;
                        }
                        break;
                    case "justify":
                        textControl1.Selection.ParagraphFormat.Alignment = TXTextControl.HorizontalAlignment.Justify;
                        break;
                }
            }
            finally
            {
                EndUndo();
            }
        }
        private void barbtnLeft_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                SetAlign("left");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                LogHelper.Log(LogTypeEnum.ERROR, "barbtnLeft_ItemClick", "", "1", "", "", ex);
            }
        }
        private void barbtnCenter_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                SetAlign("center");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                LogHelper.Log(LogTypeEnum.ERROR, "barbtnCenter_ItemClick", "", "1", "", "", ex);
            }
        }
        private void barbtnRight_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                SetAlign("right");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                LogHelper.Log(LogTypeEnum.ERROR, "barbtnRight_ItemClick", "", "1", "", "", ex);
            }
        }
        private void barbtnJustify_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                SetAlign("justify");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                LogHelper.Log(LogTypeEnum.ERROR, "barbtnJustify_ItemClick", "", "1", "", "", ex);
            }
        }

        /// <summary>
        /// 设置文本列表样式
        /// </summary>
        /// <param name="type"></param>
        private void SetListFormat(ListType type)
        {
            BeginUndo("setListFormatFont");
            try
            {
                // A different list type replaces the current list and restarts numbering at 1 with a
                // 360 hanging indent. Choosing the type already in effect removes the list, so each
                // list button works as an on/off toggle.
                if (textControl1.Selection.ListFormat.Type != type)
                {
                    textControl1.Selection.ListFormat.Type = type;
                    textControl1.Selection.ListFormat.FirstNumber = 1;
                    textControl1.Selection.ListFormat.FormatCharacter = (ListFormatCharacter)9;//删除编号格式符号".)"
                    textControl1.Selection.ListFormat.HangingIndent = 360;  //悬挂缩进
                }
                else
                {
                    textControl1.Selection.ListFormat.Type = ListType.None;
                }
            }
            finally
            {
                EndUndo();
            }
        }
        private void barbtnBulleted_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // Bulleted, numbered and structured buttons differ only in the type passed, so
                // pressing the active one removes its list.
                SetListFormat(ListType.Bulleted);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                LogHelper.Log(LogTypeEnum.ERROR, "barbtnBulleted_ItemClick", "", "1", "", "", ex);
            }
        }
        private void barbtnNumbered_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                SetListFormat(TXTextControl.ListType.Numbered);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                LogHelper.Log(LogTypeEnum.ERROR, "barbtnNumbered_ItemClick", "", "1", "", "", ex);
            }
        }
        private void barbtnStructured_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                SetListFormat(TXTextControl.ListType.Structured);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                LogHelper.Log(LogTypeEnum.ERROR, "barbtnStructured_ItemClick", "", "1", "", "", ex);
            }
        }

        /// <summary>
        /// 页面显示比例输入框
        /// </summary>
        /// <param name="size">页面显示比例数字</param>
        private void SetZoomFactor(int size)
        {
            // The number parsed from the combo text is written directly as the zoom factor.
            this.textControl1.ZoomFactor = size;
        }
        private void barcmbZoomfactor_EditValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (autoChange == false)
                {
                    if (((BarEditItem)sender).EditValue != null)
                    {
                        string input = ((BarEditItem)sender).EditValue.ToString();
                        // Takes the first run of digits from the text: "150%" gives 150 and "1.5"
                        // gives 1. Text with no digits leaves the zoom unchanged. A digit run too
                        // large for int makes int.Parse throw, which ends in the message box
                        // below.
                        Match match = Regex.Match(input, @"\d+");
                        if (!string.IsNullOrEmpty(match.Value))
                        {
                            int size = int.Parse(match.Value);
                            SetZoomFactor(size);
                        }
                    }
                    isEscAuto = true;
                    keybd_event(27, 0, 0, 0);
                    keybd_event(27, 0, 2, 0);
                    isEscAuto = false;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                LogHelper.Log(LogTypeEnum.ERROR, "barcmbZoomfactor_EditValueChanged", "", "1", "", "", ex);
            }
        }

        //创建章节
        private void CreateChapter()
        {


            textControl1.Selection.Start = textControl1.Text.Length;
            // One heading per entry of ptm.moBan.chapterInfoList, in list order.
            foreach (ChapterInfo chapter in ptm.moBan.chapterInfoList)
            {
                // Fields are looked up by ID, and the ID is the chapter number, so a chapter whose
                // heading was saved in the loaded file is skipped and reopening a template does
                // not duplicate headings.
                if (textControl1.ApplicationFields.GetItem(chapter.number) == null)
                {
                    // Each new heading starts a section that begins on a new page. If the section
                    // cannot be added, the chapter gets no heading now and is tried again on the
                    // next load.
                    if (textControl1.Sections.Add(SectionBreakKind.BeginAtNewPage))
                    {
                        // The heading paragraph takes the paragraph style named 标题1 from the
                        // loaded document.
                        textControl1.Selection.FormattingStyle = "标题1";
                        TXTextControl.DocumentServer.Fields.MergeField field1 = new TXTextControl.DocumentServer.Fields.MergeField();
                        // The field is locked so it cannot be edited or deleted, and
                        // DoubledInputPosition gives the caret a position at each edge of the
                        // field.
                        field1.ApplicationField.DoubledInputPosition = true;
                        field1.ApplicationField.Editable = false;
                        field1.ApplicationField.Deleteable = false;
                        // The field name is "chapter_" plus the chapter name, the visible text is
                        // the bare chapter name, and the ID is the chapter number used by the
                        // duplicate check above.
                        field1.Name = "chapter_" + chapter.chapterName;
                        field1.Text = chapter.chapterName;
                        field1.ID = chapter.number;
                        // The field is inserted at the current input position, inside the section
                        // just added.
                        if (textControl1.ApplicationFields.Add(field1.ApplicationField))
                        {
                            if (!field1.Name.StartsWith("chapter"))
                            {
                                textControl1.Selection.Start = field1.Start - 1;
                                textControl1.Selection.Length = field1.Length;
                            }
                        }
                    }
                }
            }
        }
        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {

        }

        //inBrushing         是否进入刷子模式
        //BrushingUseTimes   刷子使用次数

        private void textControl1_MouseUp(object sender, MouseEventArgs e)
        {
            // Only painter type 0 is applied on mouse up; SetOnBrushing leaves inBrushing false
            // for type 1.
            if (richTextControlBrushing.inBrushing && richTextControlBrushing.BrushingType == BrushingType.FormatPainter)
            {
                // All captured formats go in as one undo step, however many paragraphs
                // SetSelectFormat touches.
                BeginUndo("custombrushSet");
                SetSelectFormat();
                EndUndo();
                // A single-use painter turns itself off after one application; continuous mode
                // stays on until SetOnBrushing switches it off.
                if (richTextControlBrushing.BrushingUseTimes == BrushingUseTimes.Onece)
                {
                    ClearBrushing();
                }
            }
            // Runs on every mouse up, painter or not, so the font name combo follows the new
            // selection.
            RefreshFormat();
        }

        private void textControl1_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        private void textControl1_KeyDown(object sender, KeyEventArgs e)
        {
        }

        private void textControl1_TextFieldClicked(object sender, TextFieldEventArgs e)
        {
        }

        private void textControl1_TextContextMenuOpening(object sender, TextContextMenuEventArgs e)
        {
            // Only for menus opened on a text field. The field at the current input position is
            // checked, and only IDs of 20000 or more get a delete entry; fields with lower IDs get
            // none.
            if ((e.ContextMenuLocation & TextContextMenuLocation.TextField) != 0)
            {
                if (textControl1.ApplicationFields.GetItem().ID >= 20000)
                {
                    e.TextContextMenu.Items.Add("删除", null, MenuByDelete);
                }
            }
        }

        private void MenuByDelete(object sender, EventArgs e)
        {
            // Removes whichever application field is at the current input position when the item
            // is clicked.
            textControl1.TextFields.Remove(textControl1.ApplicationFields.GetItem());
        }
        private void textControl1_InputPositionChanged(object sender, EventArgs e)
        {

        }

        private void textControl1_Changed(object sender, EventArgs e)
        {

        }

        #region 右键及工具栏里的功能按钮

        /// <summary>
        /// 对光标所在的表格执行操作（作为一步撤销），不在表格中时不做任何事
        /// </summary>
        private void SetTable(string name, Action<Table> action)
        {
            BeginUndo(name);
            try
            {
                Table table = textControl1.Tables.GetItem();
                if (table != null)
                {
                    action(table);
                }
            }
            finally
            {
                EndUndo();
            }
        }

        #region 删除列
        private void barbtn_DeleteCol_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                SetTable("deleteTableColumn", t => t.Columns.Remove());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                LogHelper.Log(LogTypeEnum.ERROR, "barbtn_DeleteCol_ItemClick", "", "1", "", "", ex);
            }
        }
        #endregion

        #region 插入列
        private void barbtn_InsertColRight_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                SetTable("insertTableColumn", t => t.Columns.Add(TableAddPosition.After, 1));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                LogHelper.Log(LogTypeEnum.ERROR, "barbtn_InsertColRight_ItemClick", "", "1", "", "", ex);
            }
        }

        private void barbtn_InsertColLeft_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                SetTable("insertTableColumn", t => t.Columns.Add(TableAddPosition.Before, 1));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                LogHelper.Log(LogTypeEnum.ERROR, "barbtn_InsertColLeft_ItemClick", "", "1", "", "", ex);
            }
        }
        #endregion

        #region 删除表格
        private void barbtn_DeleteTable_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                SetTable("deleteTable", t => textControl1.Tables.Remove());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                LogHelper.Log(LogTypeEnum.ERROR, "barbtn_DeleteTable_ItemClick", "", "1", "", "", ex);
            }
        }
        #endregion

        #region 删除行
        private void barbtn_DeleteRow_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                SetTable("deleteTableRow", t => t.Rows.Remove());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                LogHelper.Log(LogTypeEnum.ERROR, "barbtn_DeleteRow_ItemClick", "", "1", "", "", ex);
            }
        }
        #endregion

        #region 表格下拉菜单
        private void barsub_DeleteTable_Popup(object sender, EventArgs e)
        {
            // 光标在表格中时才可用
            bool inTable = textControl1.Tables.GetItem() != null;
            barbtn_DeleteRow.Enabled = inTable;
            barbtn_DeleteCol.Enabled = inTable;
            barbtn_DeleteTable.Enabled = inTable;
        }
        #endregion

        #region 插入下面行
        private void barbtn_InsertRowBelow_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                SetTable("insertTableRow", t => t.Rows.Add(TableAddPosition.After, 1));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                LogHelper.Log(LogTypeEnum.ERROR, "barbtn_InsertRowBelow_ItemClick", "", "1", "", "", ex);
            }
        }
        #endregion

        #region 插入上面行
        private void barbtn_InsertRowAbove_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                SetTable("insertTableRow", t => t.Rows.Add(TableAddPosition.Before, 1));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                LogHelper.Log(LogTypeEnum.ERROR, "barbtn_InsertRowAbove_ItemClick", "", "1", "", "", ex);
            }
        }
        #endregion

        #region 插入表格菜单下拉
        private void barsub_Insert_Popup(object sender, EventArgs e)
        {
            // 光标在表格中时才可用
            bool inTable = textControl1.Tables.GetItem() != null;
            barbtn_InsertRowAbove.Enabled = inTable;
            barbtn_InsertRowBelow.Enabled = inTable;
            barbtn_InsertColLeft.Enabled = inTable;
            barbtn_InsertColRight.Enabled = inTable;
        }
        #endregion

        #region 编号序号表格中文
        private void barbtn_GenXH_ItemClick(object sender, ItemClickEventArgs e)
        {
        }


        #endregion
        #endregion

        private void textControl1_Click(object sender, EventArgs e)
        {
        }


        #region textControl开始结束索引
        /// <summary>
        /// 结束TXTextControl的撤销操作
        /// 这个和BeginUndo()相反
        /// </summary>
        private void EndUndo() //如果写成BeginUndo加上，成果之后EndUndo减，有一定机率发生第二套加第一套减的情况。
        {
            // Only the outermost call closes the action. Trace: BeginUndo (1), BeginUndo (2), then
            // EndUndo sees 2 and only decrements to 1; the next EndUndo sees 1, ends the TX
            // action, then decrements to -1. An EndUndo with no open action only decrements.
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
        #endregion

        #region 设置格式刷
        /// <summary> 
        /// 设置格式刷
        /// </summary>
        /// <param name="times">1 for singel mode, 2 for continue mode , 0 for cancle</param> 
        public void SetOnBrushing(int times)
        {
            //Brushing with copy format
            if (times == 0)
            {//刷子已经关闭时，鼠标动作无效
                // With times 0, only the cursor is restored to the I-beam, and only when the
                // painter is already off; with the painter on, 0 changes nothing.
                if (richTextControlBrushing.inBrushing == false)//当刷子没有开启时点击退出按钮，恢复鼠标图标
                {
                    if (textControl1.Cursor != Cursors.IBeam) textControl1.Cursor = Cursors.IBeam;
                }
            }
            else if (richTextControlBrushing.inBrushing && richTextControlBrushing.BrushingType == BrushingType.FormatPainter)
            {
                // A second activation while a type-0 painter is running switches it off, so the
                // painter button toggles.
                ClearBrushing();
            }
            else//多次连续或者一次
            {
                // For BrushingType 1 the painter stays off and the host is not notified, but the
                // formats are still captured below.
                if (richTextControlBrushing.BrushingType == BrushingType.CopyFormat)
                {
                    richTextControlBrushing.inBrushing = false;
                }
                else
                {
                    richTextControlBrushing.inBrushing = true;
                    changeButtonColor(richTextControlBrushing.inBrushing);
                }
                // times 1 or 2 is cast straight to BrushingUseTimes, and MouseUp compares the
                // result with BrushingUseTimes.Onece to decide whether to stop.
                richTextControlBrushing.BrushingUseTimes = (BrushingUseTimes)times;//一次还是多次
                // The source formats are taken from the selection as it is at the moment the
                // painter is switched on.
                GetSelectFormat();//得到当前选中段落的所有格式
            }
        }

        /// <summary>
        /// 清除格式刷
        /// </summary>
        private void ClearBrushing()
        {
            // Resets both painter fields, notifies the host that the painter is off and restores
            // the I-beam cursor.
            richTextControlBrushing.inBrushing = false;
            richTextControlBrushing.BrushingUseTimes = BrushingUseTimes.None;
            changeButtonColor(false);
            textControl1.Cursor = Cursors.IBeam;
        }

        /// <summary>
        /// 获取选中之后的文本框格式
        /// </summary>
        private void GetSelectFormat()
        {
            try
            {
                //初始化
                richTextControlBrushing.BulletsFormat = null;
                // All three slots are cleared first so a format from an earlier capture is never
                // applied; the appliers skip any slot left null.
                richTextControlBrushing.ParaFormat = null;
                richTextControlBrushing.TextFormat = null;

                Selection getSelection = textControl1.Selection;
                string selText = getSelection.Text;
                Paragraph parag = textControl1.Paragraphs.GetItem(getSelection.Start);//选中第一个段落
                // Paragraph formats are captured when the selection is empty, spans a line break,
                // or covers at least the whole first paragraph. Example: in a 20-character
                // paragraph, selecting 5 characters captures text format only; selecting all 20
                // also captures paragraph and list format.
                if (getSelection.Length == 0 || selText.Contains(Environment.NewLine) || textControl1.Paragraphs.GetItem(getSelection.Start).Length <= selText.Length)
                {
                    #region 文本框选中的占多个Paragraph（取第一段的式样刷即可）
                    // Only the first paragraph's formats are kept, even when several paragraphs
                    // are selected.
                    if (parag != null)
                    {
                        SetBrushParaFormat(parag);
                        SetBrushBulletsFormat(parag);
                    }
                    SetBrushTextFormat(getSelection);
                    #endregion
                }
                else
                {
                    #region 文本框选中的占一个Paragraph
                    // Partial selection inside one paragraph: only character formatting is
                    // captured, so the target keeps its own paragraph layout.
                    if (getSelection.Length > 0)
                    {
                        SetBrushTextFormat(getSelection);
                    }
                    #endregion
                }
            }
            catch (Exception ex)
            {
                // Failures are logged but not shown; slots not yet filled stay null and nothing is
                // applied for them.
                LogHelper.Log(LogTypeEnum.ERROR, "richTextControl-GetSelectFormat", "", "1", "", "", ex);
            }
        }

        /// <summary>
        /// 设置段落格式
        /// </summary>
        /// <param name="parag">要设置的对象</param>
        private void SetBrushParaFormat(Paragraph parag)
        {
            // Copies the paragraph format into a separate ParaFormat, storing the enum values as
            // ints; SetParaFormat casts them back.
            ParaFormat paraFormat = new ParaFormat();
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
            // The paragraph's style name is kept too; SetParaFormat and SetTextFormat reapply it
            // before the explicit properties.
            paraFormat.FormattingStyle = parag.FormattingStyle;
            richTextControlBrushing.ParaFormat = paraFormat;
        }

        /// <summary>
        /// 设置项目符号格式
        /// </summary>
        /// <param name="parag">要设置的对象</param>
        private void SetBrushBulletsFormat(Paragraph parag)
        {

            // Captures the first paragraph's list settings field by field, with the enum values
            // stored as ints for SetBulletsFormat to cast back.
            BulletsFormat listFormat = new BulletsFormat();
            listFormat.TextBeforeNumber = parag.ListFormat.TextBeforeNumber;//编号的开始文本
            listFormat.TextAfterNumber = parag.ListFormat.TextAfterNumber;//项目符号文本
            listFormat.BulletCharacter = parag.ListFormat.BulletCharacter;
            listFormat.BulletSize = parag.ListFormat.BulletSize;//符号大小
            listFormat.CharAfterNumber = parag.ListFormat.CharAfterNumber;
            listFormat.CharBeforeNumber = parag.ListFormat.CharBeforeNumber;
            listFormat.FirstNumber = parag.ListFormat.FirstNumber;
            listFormat.FontName = parag.ListFormat.FontName;
            listFormat.HangingIndent = parag.ListFormat.HangingIndent;//悬挂缩进
            listFormat.LeftIndent = parag.ListFormat.LeftIndent;//左侧缩进
            listFormat.Level = parag.ListFormat.Level;
            listFormat.NumberFormat = (int)parag.ListFormat.NumberFormat;//表示编号格式的NumberFormat枚举值
            listFormat.RestartNumbering = parag.ListFormat.RestartNumbering;
            listFormat.ListType = (int)parag.ListFormat.Type;//表示列表格式的ListType枚举值
            listFormat.FormatCharacter = (int)parag.ListFormat.FormatCharacter;//描述数列形式。此属性设置或返回一个表示列表格式符号的 ListFormatCharacter 枚举值
            richTextControlBrushing.BulletsFormat = listFormat;
        }

        /// <summary>
        /// 设置文本格式
        /// </summary>
        /// <param name="getSelection">要获取的Selection</param>
        private void SetBrushTextFormat(Selection getSelection)
        {
            // Character formats come from the selection, but super- and subscript come from the
            // input format, the same place SetSubscript and SetSuperscript toggle them.
            TextFormat textFormat = new TextFormat();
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
        #endregion

        //在一次编辑命令中，TXTextControll分配索引号，内部使用，EndUndo()相反
        private void BeginUndo(string name)
        {
            // Only the outermost call opens a TX undo action, under its own name; nested calls
            // only raise undoIndex, so an inner call's name is not used.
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

        #region 设置文本框格式
        /// <summary>
        /// 设置文本框格式
        /// </summary>
        private void SetSelectFormat()
        {
            try
            {
                Selection setSel = textControl1.Selection;//当前位置selection
                string selText = setSel.Text;

                // The three cases follow GetSelectFormat: an empty selection gets paragraph and
                // list format for the caret's paragraph only, with no text format.
                if (setSel.Length == 0)
                {
                    //设置单一属性
                    Paragraph parag = textControl1.Paragraphs.GetItem(setSel.Start);
                    if (parag != null)
                    {
                        SetParaFormat(parag);
                        SetBulletsFormat(parag);
                    }
                }
                else if (selText.Contains(System.Environment.NewLine) || textControl1.Paragraphs.GetItem(setSel.Start).Length <= selText.Length)
                {
                    //表格内选中超过一段的选中
                    Paragraph tableSelParag = textControl1.Paragraphs.GetItem(setSel.Start);
                    // Selection spanning paragraphs or covering the whole first one: character
                    // format is applied to the whole selection first, then each paragraph is
                    // formatted in turn.
                    SetTextFormat();
                    while (tableSelParag != null)
                    {
                        #region 设置Format
                        // Walks forward until a paragraph starts past the selection end. Example:
                        // start 50, length 30 (end 80), paragraphs starting at 40, 60 and 85: the
                        // first two are formatted and 85 ends the loop. A paragraph starting
                        // exactly at 80 is still formatted.
                        if ((tableSelParag.Start > setSel.Start + setSel.Length))
                        {
                            break;
                        }
                        SetParaFormat(tableSelParag);
                        SetBulletsFormat(tableSelParag);
                        #endregion
                        // Advances by paragraph number; the loop also ends when the lookup gives
                        // null, and anything thrown goes to the catch below.
                        tableSelParag = textControl1.Paragraphs[tableSelParag.Number + 1];//到下一段
                    }

                }
                else
                {
                    // Partial selection inside one paragraph receives character formatting only.
                    if (setSel.Length > 0)
                    {
                        SetTextFormat();
                    }

                }
                // The start and length read from setSel at the start are written back so the
                // user's selection is restored after the paragraph updates.
                textControl1.Selection.Start = setSel.Start;//为不是第一段的做处理
                textControl1.Selection.Length = setSel.Length;
            }
            catch (Exception ex)
            {
                LogHelper.Log(LogTypeEnum.ERROR, "richTextControlCommon-SetSelectFormat", "", "1", "", "", ex);
            }
        }

        /// <summary>
        /// 设置项目符号
        /// </summary>
        /// <param name="setSel">要设置的selection</param>
        private void SetBulletsFormat(Paragraph setSel)
        {
            // Nothing is applied when no list format was captured, as after a partial-selection
            // capture.
            if (richTextControlBrushing.BulletsFormat != null)
            {
                // The list type is applied first; when the captured type value is 1, the remaining
                // list properties are left as they are on the target.
                if ((int)setSel.ListFormat.Type != richTextControlBrushing.BulletsFormat.ListType)//符号类型(1：不符号，2：项目符和4：数字列表)
                {
                    setSel.ListFormat.Type = (ListType)richTextControlBrushing.BulletsFormat.ListType;
                }
                if (richTextControlBrushing.BulletsFormat.ListType != 1)//不为不符号的时候
                {
                    // Each property is written only when it differs, so properties that already
                    // match are not written again.
                    if (setSel.ListFormat.BulletCharacter != richTextControlBrushing.BulletsFormat.BulletCharacter)//项目符号的Unicode值//只能少数设置
                    {
                        setSel.ListFormat.BulletCharacter = richTextControlBrushing.BulletsFormat.BulletCharacter;
                    }
                    if (setSel.ListFormat.BulletSize != richTextControlBrushing.BulletsFormat.BulletSize)//项目符号大小
                    {
                        setSel.ListFormat.BulletSize = richTextControlBrushing.BulletsFormat.BulletSize;
                    }
                    if (setSel.ListFormat.CharAfterNumber != richTextControlBrushing.BulletsFormat.CharAfterNumber)//包含在TextAfterNumber 中的特定增强型字符的Unicode 值
                    {
                        setSel.ListFormat.CharAfterNumber = richTextControlBrushing.BulletsFormat.CharAfterNumber;
                    }
                    if (setSel.ListFormat.CharBeforeNumber != richTextControlBrushing.BulletsFormat.CharBeforeNumber)//在 TextBeforeNumber 中包括的特定增强字符的 Unicode 值
                    {
                        setSel.ListFormat.CharBeforeNumber = richTextControlBrushing.BulletsFormat.CharBeforeNumber;
                    }
                    if (setSel.ListFormat.FirstNumber != richTextControlBrushing.BulletsFormat.FirstNumber)//组成编号的开始数字
                    {
                        setSel.ListFormat.FirstNumber = richTextControlBrushing.BulletsFormat.FirstNumber;
                    }
                    if (setSel.ListFormat.FontName != richTextControlBrushing.BulletsFormat.FontName)//附加在项目符文本或编号文本后面的项目符字符的字体名称
                    {
                        setSel.ListFormat.FontName = richTextControlBrushing.BulletsFormat.FontName;
                    }
                    // The indent writes are wrapped one by one, so a rejected value is logged with
                    // its number and the remaining list properties are still copied.
                    try
                    {
                        if (setSel.ListFormat.HangingIndent != richTextControlBrushing.BulletsFormat.HangingIndent)//悬挂缩进
                        {
                            setSel.ListFormat.HangingIndent = richTextControlBrushing.BulletsFormat.HangingIndent;
                        }
                    }
                    catch (Exception ex)
                    {
                        string msg = string.Format("设置项目符号的HangingIndent值为：{0}时出错", richTextControlBrushing.BulletsFormat.HangingIndent);
                        LogHelper.Log(LogTypeEnum.ERROR, "richTextControlCommon-SetBulletsFormat", "", "2", "", msg, ex);
                    }
                    try
                    {
                        if (setSel.ListFormat.LeftIndent != richTextControlBrushing.BulletsFormat.LeftIndent)//左侧缩进
                        {
                            setSel.ListFormat.LeftIndent = richTextControlBrushing.BulletsFormat.LeftIndent;
                        }
                    }
                    catch (Exception ex)
                    {
                        string msg = string.Format("设置项目符号的LeftIndent值为：{0}时出错", richTextControlBrushing.BulletsFormat.LeftIndent);
                        LogHelper.Log(LogTypeEnum.ERROR, "richTextControlCommon-SetBulletsFormat", "", "2", "", msg, ex);
                    }
                    if (setSel.ListFormat.Level != (richTextControlBrushing.BulletsFormat.Level))//编号的级别
                    {
                        setSel.ListFormat.Level = (richTextControlBrushing.BulletsFormat.Level);
                    }
                    if ((int)setSel.ListFormat.NumberFormat != (richTextControlBrushing.BulletsFormat.NumberFormat))//表示编号格式的 NumberFormat 值
                    {
                        setSel.ListFormat.NumberFormat = (NumberFormat)(richTextControlBrushing.BulletsFormat.NumberFormat);
                    }
                    if (setSel.ListFormat.RestartNumbering != richTextControlBrushing.BulletsFormat.RestartNumbering)//重新编号
                    {
                        setSel.ListFormat.RestartNumbering = richTextControlBrushing.BulletsFormat.RestartNumbering;
                    }
                    if ((int)setSel.ListFormat.FormatCharacter != richTextControlBrushing.BulletsFormat.FormatCharacter)//描述数列形式
                    {
                        setSel.ListFormat.FormatCharacter = (ListFormatCharacter)(richTextControlBrushing.BulletsFormat.FormatCharacter);
                    }
                    if (setSel.ListFormat.TextAfterNumber != richTextControlBrushing.BulletsFormat.TextAfterNumber)//附加在编号文本后面的文本
                    {
                        setSel.ListFormat.TextAfterNumber = richTextControlBrushing.BulletsFormat.TextAfterNumber;
                    }
                    if (setSel.ListFormat.TextBeforeNumber != richTextControlBrushing.BulletsFormat.TextBeforeNumber)//编号的开始文本
                    {
                        setSel.ListFormat.TextBeforeNumber = richTextControlBrushing.BulletsFormat.TextBeforeNumber;
                    }
                }
            }
        }

        /// <summary>
        /// 设置段落
        /// </summary>
        /// <param name="setSel">要设置的段落</param>
        private void SetParaFormat(Paragraph setSel)
        {
            if (richTextControlBrushing.ParaFormat != null)
            {
                // The style goes first, so the explicit properties written afterwards override
                // what the style sets.
                if (!string.IsNullOrEmpty(richTextControlBrushing.ParaFormat.FormattingStyle))
                {
                    if (setSel.FormattingStyle != richTextControlBrushing.ParaFormat.FormattingStyle)
                    {
                        setSel.FormattingStyle = richTextControlBrushing.ParaFormat.FormattingStyle;
                    }
                }
                try
                {
                    // A captured zero skips AbsoluteLineSpacing, LeftIndent and LineSpacing, so a
                    // source paragraph with no left indent leaves the target's indent alone;
                    // RightIndent and the other properties are copied even when zero.
                    if (richTextControlBrushing.ParaFormat.AbsoluteLineSpacing != 0 && setSel.Format.AbsoluteLineSpacing != richTextControlBrushing.ParaFormat.AbsoluteLineSpacing)//段落最小行距(单倍行距百分比)
                    {
                        setSel.Format.AbsoluteLineSpacing = richTextControlBrushing.ParaFormat.AbsoluteLineSpacing;
                    }
                }
                catch (Exception ex)
                {
                    string msg = string.Format("设置段落的AbsoluteLineSpacing值为：{0}时出错", richTextControlBrushing.ParaFormat.AbsoluteLineSpacing);
                    LogHelper.Log(LogTypeEnum.ERROR, "richTextControlCommon-SetParaFormat", "", "2", "", msg, ex);
                }
                // Alignment and the remaining properties are compared as ints or values and
                // written only when they differ.
                if ((int)setSel.Format.Alignment != richTextControlBrushing.ParaFormat.Alignment)
                {
                    setSel.Format.Alignment = (TXTextControl.HorizontalAlignment)richTextControlBrushing.ParaFormat.Alignment;
                }
                if (setSel.Format.BottomDistance != richTextControlBrushing.ParaFormat.BottomDistance)//段与段的距离
                {
                    setSel.Format.BottomDistance = richTextControlBrushing.ParaFormat.BottomDistance;
                }
                if (setSel.Format.KeepLinesTogether != richTextControlBrushing.ParaFormat.KeepLinesTogether)//将单独一行强制为与关联的段落放在同一个页面上
                {
                    setSel.Format.KeepLinesTogether = richTextControlBrushing.ParaFormat.KeepLinesTogether;
                }
                if (setSel.Format.KeepWithNext != richTextControlBrushing.ParaFormat.KeepWithNext)//保留下一段落
                {
                    setSel.Format.KeepWithNext = richTextControlBrushing.ParaFormat.KeepWithNext;
                }
                try
                {
                    if (setSel.Format.LeftIndent != richTextControlBrushing.ParaFormat.LeftIndent && richTextControlBrushing.ParaFormat.LeftIndent != 0)//段落左侧的缩进量
                    {
                        setSel.Format.LeftIndent = richTextControlBrushing.ParaFormat.LeftIndent;
                    }
                }
                catch (Exception ex)
                {
                    string msg = string.Format("设置段落的LeftIndent值为：{0}时出错", richTextControlBrushing.ParaFormat.LeftIndent);
                    LogHelper.Log(LogTypeEnum.ERROR, "richTextControlCommon-SetParaFormat", "", "2", "", msg, ex);
                }
                try
                {
                    if ((setSel.Format.LineSpacing != richTextControlBrushing.ParaFormat.LineSpacing) && (richTextControlBrushing.ParaFormat.LineSpacing != 0))//单个段落中行与行的距离
                    {
                        setSel.Format.LineSpacing = richTextControlBrushing.ParaFormat.LineSpacing;
                    }
                }
                catch (Exception ex)
                {
                    string msg = string.Format("设置段落的LineSpacing值为：{0}时出错", richTextControlBrushing.ParaFormat.LineSpacing);
                    LogHelper.Log(LogTypeEnum.ERROR, "richTextControlCommon-SetParaFormat", "", "2", "", msg, ex);
                }
                if (setSel.Format.PageBreakBefore != richTextControlBrushing.ParaFormat.PageBreakBefore)//每一个段落是否为新的一页
                {
                    setSel.Format.PageBreakBefore = richTextControlBrushing.ParaFormat.PageBreakBefore;
                }
                try
                {
                    if (setSel.Format.RightIndent != richTextControlBrushing.ParaFormat.RightIndent)//段落右侧的缩进量
                    {
                        setSel.Format.RightIndent = richTextControlBrushing.ParaFormat.RightIndent;
                    }
                }
                catch (Exception ex)
                {
                    string msg = string.Format("设置段落的RightIndent值为：{0}时出错", richTextControlBrushing.ParaFormat.RightIndent);
                    LogHelper.Log(LogTypeEnum.ERROR, "richTextControlCommon-SetParaFormat", "", "2", "", msg, ex);
                }
                if (setSel.Format.FrameDistance != richTextControlBrushing.ParaFormat.FrameDistance)//框架到四周文本的距离
                {
                    setSel.Format.FrameDistance = richTextControlBrushing.ParaFormat.FrameDistance;
                }
                if (setSel.Format.HangingIndent != richTextControlBrushing.ParaFormat.HangingIndent)//悬挂缩进
                {
                    setSel.Format.HangingIndent = richTextControlBrushing.ParaFormat.HangingIndent;
                }
                if (setSel.Format.Justification != richTextControlBrushing.ParaFormat.Justification)//对齐方式
                {
                    setSel.Format.Justification = richTextControlBrushing.ParaFormat.Justification;
                }
                if (setSel.Format.TabPositions != richTextControlBrushing.ParaFormat.TabPositions)//标签的位置
                {
                    setSel.Format.TabPositions = richTextControlBrushing.ParaFormat.TabPositions;
                }
                if (setSel.Format.TabTypes != richTextControlBrushing.ParaFormat.TabTypes)//制表位样式
                {
                    setSel.Format.TabTypes = richTextControlBrushing.ParaFormat.TabTypes;
                }
                if (setSel.Format.TopDistance != richTextControlBrushing.ParaFormat.TopDistance)//段落段前距离
                {
                    setSel.Format.TopDistance = richTextControlBrushing.ParaFormat.TopDistance;
                }
                if (setSel.Format.FrameLineWidth != richTextControlBrushing.ParaFormat.FrameLineWidth)//框架边框宽度
                {
                    setSel.Format.FrameLineWidth = richTextControlBrushing.ParaFormat.FrameLineWidth;
                }
                if (setSel.Format.FrameLineColor != richTextControlBrushing.ParaFormat.FrameLineColor)//框架的边框颜色
                {
                    setSel.Format.FrameLineColor = richTextControlBrushing.ParaFormat.FrameLineColor;
                }
                if (setSel.Format.Frame != richTextControlBrushing.ParaFormat.Frame)//选中文本的框架设置
                {
                    setSel.Format.Frame = richTextControlBrushing.ParaFormat.Frame;
                }
                if (setSel.Format.WidowOrphanLines != richTextControlBrushing.ParaFormat.WidowOrphanLines)//控制新页面段落中的最小行数
                {
                    setSel.Format.WidowOrphanLines = richTextControlBrushing.ParaFormat.WidowOrphanLines;
                }
                if (setSel.Format.Direction != richTextControlBrushing.ParaFormat.Direction)//当前段落的阅读顺序(从左到右、从右到左、依赖于上下文(基于类的第一个字符)等)
                {
                    setSel.Format.Direction = richTextControlBrushing.ParaFormat.Direction;
                }
                if (setSel.Format.BackColor != richTextControlBrushing.ParaFormat.BackColor)//背景的段落颜色
                {
                    setSel.Format.BackColor = richTextControlBrushing.ParaFormat.BackColor;
                }
                if ((int)setSel.Format.FrameStyle != richTextControlBrushing.ParaFormat.FrameStyle)//框架的内部线型
                {
                    setSel.Format.FrameStyle = (TXTextControl.FrameStyle)(richTextControlBrushing.ParaFormat.FrameStyle);
                }
            }
        }

        /// <summary>
        /// 设置字体格式
        /// </summary>
        private void SetTextFormat()
        {
            // Without captured character format nothing is written here, not even the paragraph
            // style.
            if (richTextControlBrushing.TextFormat != null)
            {
                //设置当前格式
                if ((richTextControlBrushing.ParaFormat != null) && (!string.IsNullOrEmpty(richTextControlBrushing.ParaFormat.FormattingStyle)))
                {
                    // The captured paragraph style is applied to the selection before the
                    // character properties below, which then override it.
                    if (textControl1.Selection.FormattingStyle != richTextControlBrushing.ParaFormat.FormattingStyle)
                    {
                        textControl1.Selection.FormattingStyle = richTextControlBrushing.ParaFormat.FormattingStyle;
                    }
                }
                // The character properties are written every time, without the difference checks
                // used for paragraphs.
                textControl1.Selection.Baseline = richTextControlBrushing.TextFormat.Baseline;//上标/下标
                textControl1.Selection.Bold = richTextControlBrushing.TextFormat.Bold;
                textControl1.Selection.FontName = richTextControlBrushing.TextFormat.FontName;
                textControl1.Selection.FontSize = richTextControlBrushing.TextFormat.FontSize;
                textControl1.Selection.ForeColor = richTextControlBrushing.TextFormat.ForeColor;
                textControl1.Selection.Italic = richTextControlBrushing.TextFormat.Italic;
                textControl1.Selection.TextBackColor = richTextControlBrushing.TextFormat.TextBackColor;
                textControl1.Selection.Underline = (FontUnderlineStyle)richTextControlBrushing.TextFormat.Underline;
                textControl1.Selection.Strikeout = richTextControlBrushing.TextFormat.Strikeout;
                //上标、下标
                if (richTextControlBrushing.TextFormat.Superscript != null && richTextControlBrushing.TextFormat.Superscript == true)
                {
                    //上标
                    textControl1.InputFormat.Superscript = richTextControlBrushing.TextFormat.Superscript;
                }
                else if (richTextControlBrushing.TextFormat.Subscript != null && richTextControlBrushing.TextFormat.Subscript == true)
                {
                    //下标
                    textControl1.InputFormat.Subscript = richTextControlBrushing.TextFormat.Subscript;
                }
                else
                {//都不是
                    // Superscript takes priority when both flags are true; when neither is true,
                    // both are switched off on the input format.
                    textControl1.InputFormat.Subscript = false;
                    textControl1.InputFormat.Superscript = false;
                }
            }
        }
        #endregion
        private void RefreshFormat()
        {

            //当选中之后刷新菜单
            autoChange = true;
            // Only the font name combo is synchronised; the size and style combos keep their last
            // value.
            string fontName = textControl1.Selection.FontName;
            barcmb_Fontname.EditValue = fontName;
            // Cleared right after the write so the next user edit of a combo is handled again.
            autoChange = false;

        }

        #region 初始化函数


        /// <summary>
        /// 绑定字体大小和页面比例
        /// </summary>
        private void SetFontSizeAndPercents()
        {
            // Two families share the list: Tag N holds the named Chinese sizes with Orders 1 to
            // 16, and Tag S holds the numeric sizes, all with Order 17. Values run from 5 to 72
            // points, the bounds used by enlarge, reduce and typed sizes. Some values occur in
            // both families, such as 10.5; value lookups take the first match, which gives the
            // same size either way.
            fontSizes = new List<FontSize>();
            fontSizes.Add(new FontSize() { Name = "初号", Value = 42, Order = 1, Tag = "N" });
            fontSizes.Add(new FontSize() { Name = "小初", Value = 36, Order = 2, Tag = "N" });
            fontSizes.Add(new FontSize() { Name = "一号", Value = 28, Order = 3, Tag = "N" });
            fontSizes.Add(new FontSize() { Name = "小一", Value = 24, Order = 4, Tag = "N" });
            fontSizes.Add(new FontSize() { Name = "二号", Value = 21, Order = 5, Tag = "N" });
            fontSizes.Add(new FontSize() { Name = "小二", Value = 18, Order = 6, Tag = "N" });
            fontSizes.Add(new FontSize() { Name = "三号", Value = 16, Order = 7, Tag = "N" });
            fontSizes.Add(new FontSize() { Name = "小三", Value = 15, Order = 8, Tag = "N" });
            fontSizes.Add(new FontSize() { Name = "四号", Value = 14, Order = 9, Tag = "N" });
            fontSizes.Add(new FontSize() { Name = "小四", Value = 12, Order = 10, Tag = "N" });
            fontSizes.Add(new FontSize() { Name = "五号", Value = 10.5f, Order = 11, Tag = "N" });
            fontSizes.Add(new FontSize() { Name = "小五", Value = 9, Order = 12, Tag = "N" });
            fontSizes.Add(new FontSize() { Name = "六号", Value = 7.5f, Order = 13, Tag = "N" });
            fontSizes.Add(new FontSize() { Name = "小六", Value = 6.5f, Order = 14, Tag = "N" });
            fontSizes.Add(new FontSize() { Name = "七号", Value = 5.5f, Order = 15, Tag = "N" });
            fontSizes.Add(new FontSize() { Name = "八号", Value = 5, Order = 16, Tag = "N" });
            fontSizes.Add(new FontSize() { Name = "5", Value = 5, Order = 17, Tag = "S" });
            fontSizes.Add(new FontSize() { Name = "5.5", Value = 5.5f, Order = 17, Tag = "S" });
            fontSizes.Add(new FontSize() { Name = "6.5", Value = 6.5f, Order = 17, Tag = "S" });
            fontSizes.Add(new FontSize() { Name = "7.5", Value = 7.5f, Order = 17, Tag = "S" });
            fontSizes.Add(new FontSize() { Name = "8", Value = 8, Order = 17, Tag = "S" });
            fontSizes.Add(new FontSize() { Name = "9", Value = 9, Order = 17, Tag = "S" });
            fontSizes.Add(new FontSize() { Name = "10", Value = 10, Order = 17, Tag = "S" });
            fontSizes.Add(new FontSize() { Name = "10.5", Value = 10.5f, Order = 17, Tag = "S" });
            fontSizes.Add(new FontSize() { Name = "11", Value = 11, Order = 17, Tag = "S" });
            fontSizes.Add(new FontSize() { Name = "12", Value = 12, Order = 17, Tag = "S" });
            fontSizes.Add(new FontSize() { Name = "14", Value = 14, Order = 17, Tag = "S" });
            fontSizes.Add(new FontSize() { Name = "16", Value = 16, Order = 17, Tag = "S" });
            fontSizes.Add(new FontSize() { Name = "18", Value = 18, Order = 17, Tag = "S" });
            fontSizes.Add(new FontSize() { Name = "20", Value = 20, Order = 17, Tag = "S" });
            fontSizes.Add(new FontSize() { Name = "22", Value = 22, Order = 17, Tag = "S" });
            fontSizes.Add(new FontSize() { Name = "24", Value = 24, Order = 17, Tag = "S" });
            fontSizes.Add(new FontSize() { Name = "26", Value = 26, Order = 17, Tag = "S" });
            fontSizes.Add(new FontSize() { Name = "28", Value = 28, Order = 17, Tag = "S" });
            fontSizes.Add(new FontSize() { Name = "36", Value = 36, Order = 17, Tag = "S" });
            fontSizes.Add(new FontSize() { Name = "48", Value = 48, Order = 17, Tag = "S" });
            fontSizes.Add(new FontSize() { Name = "72", Value = 72, Order = 17, Tag = "S" });
        }

        /// <summary>
        /// 绑定字体名
        /// </summary>
        private void BindFontName()
        {
            try
            {
                // Fonts come from the editor's supported font list, sorted in descending order and
                // added as plain strings.
                List<string> fonts = textControl1.GetSupportedFonts().OrderByDescending(p => p).ToList();
                if (fonts.Count > 0)
                {
                    foreach (string p in fonts)
                    {
                        ((RepositoryItemComboBox)barcmb_Fontname.Edit).Items.Add(p);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure goes up to UC_MoBanRichText_Load.
                throw ex;
            }
        }

        /// <summary>
        /// 绑定字体大小
        /// </summary>
        private void BindFontSize()
        {
            try
            {
                if (fontSizes.Count > 0)
                {
                    // OrderBy is stable, so the named sizes come first in Order 1 to 16, and the
                    // numeric ones, all Order 17, keep their ascending insertion order. The sorted
                    // list replaces fontSizes, so later FirstOrDefault lookups search in this
                    // order.
                    fontSizes = fontSizes.OrderBy(p => p.Order).ToList();
                    foreach (FontSize p in fontSizes)
                    {
                        ((RepositoryItemComboBox)barcmb_Fontsize.Edit).Items.Add(p.Name);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion

        #region 文本样式处理部分
        /// <summary>
        /// 获取所有样式
        /// </summary>
        /// <returns></returns>
        public FormattingStyleCollection.FormattingStyleEnumerator GetStyleItems()
        {
            try
            {
                // Enumerates the paragraph styles of the current document.
                return textControl1.ParagraphStyles.GetEnumerator();
            }
            catch (Exception ex)
            {
                // Logged and rethrown; SetFormatStyle catches it and leaves the style combo
                // unfilled.
                LogHelper.Log(LogTypeEnum.ERROR, "GetStyleItems", "", "1", "", "", ex);
                throw;
            }
        }

        /// <summary>
        /// 设置当前文本样式
        /// </summary>
        private void SetFormatStyle()
        {
            FormattingStyleCollection.FormattingStyleEnumerator lStyleEnum = null;
            try
            {
                lStyleEnum = GetStyleItems();
            }
            catch (Exception ex)
            {
                LogHelper.Log(LogTypeEnum.ERROR, "SetFormatStyle", "", "1", "", "", ex);
            }
            List<ExComboBox> styleNames = new List<ExComboBox>();
            if (lStyleEnum != null)
            {
                // An entry that fails, for example one that does not cast to ParagraphStyle and so
                // gives null, is skipped without logging.
                while (lStyleEnum.MoveNext())
                {
                    try
                    {
                        ParagraphStyle pStyle = lStyleEnum.Current as ParagraphStyle;
                        // Key keeps the full style name for SetFormattingStyle; the display text
                        // is the name passed through StringHelper.SubStringText with 30.
                        ExComboBox temp = new ExComboBox(pStyle.Name,StringHelper.SubStringText(pStyle.Name,30));
                        styleNames.Add(temp);
                    }
                    catch (Exception)
                    {
                    }
                }
                // The combo is bound only when the enumerator was obtained.
                BindFontFamilyList(styleNames);
            }
        }

        /// <summary>
        /// 绑定文本样式
        /// </summary>
        /// <param name="styleNamelistPara">文本样式集</param>
        public void BindFontFamilyList(List<ExComboBox> styleNamelistPara)
        {
            // The given list replaces styleNamelist and the combo is emptied first, so calling
            // again rebinds rather than appends; null or empty input leaves the combo empty.
            styleNamelist = styleNamelistPara;
            ((RepositoryItemComboBox)this.barcmb_Fontfamily.Edit).Items.Clear();
            if (styleNamelist != null && styleNamelist.Count > 0)
            {
                // Entries are sorted by their full style name before being added.
                styleNamelist = styleNamelist.OrderBy(x => x.Key).ToList();
                foreach (var c in styleNamelist)
                {
                    ((RepositoryItemComboBox)barcmb_Fontfamily.Edit).Items.Add(c);
                }
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            // Releases the designer container before the base control disposes itself.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
