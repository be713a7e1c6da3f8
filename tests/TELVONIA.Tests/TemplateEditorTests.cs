/*
 * Drives the template editor control through its toolbar, combo boxes, format painter and context
 * menu, and checks the document that results. Host builds the editor on a shown form over a
 * TemplateManager and sets the fields the other helpers read, so every test calls it first. Sample
 * supplies a copy of the server's sample template for Host to load. Each test acts on the latest
 * hosted editor. Each action runs through Dialogs.Run, and the list that call returns is asserted
 * empty. Dispose closes the forms and deletes the template copies recorded along the way.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Repository;
using TELVONIA.Common;
using TELVONIA.FormUI;
using TXTextControl;
using Xunit;
using HorizontalAlignment = TXTextControl.HorizontalAlignment;

namespace TELVONIA.Tests
{
    /// <summary>
    /// UC_MoBanRichText hosted as examples/TemplateEditorExample does it: a form with the control
    /// filling it and changeButtonColor wired, over a TemplateManager of the startup folder.
    /// </summary>
    public class TemplateEditorTests : IDisposable
    {
        /// <summary>
        /// Folder of the server's sample template, holding the .xml and .tx files that Sample
        /// copies.
        /// </summary>
        static readonly string SampleDir = Path.Combine(Paths.Root, "stubs", "ContractServer", "Data", "templates", "1d46811e-ec64-49d3-b6ff-b92a9723949b");
        /// <summary>
        /// Every form Host opens stays open until Dispose, so a test that hosts twice keeps the
        /// first form alive.
        /// </summary>
        readonly List<Form> forms = new List<Form>();
        /// <summary>
        /// Versioned .tx paths that Host records, deleted in Dispose.
        /// </summary>
        readonly List<string> files = new List<string>();
        UC_MoBanRichText editor;
        TextControl tc;
        /// <summary>
        /// Set by the editor's changeButtonColor callback, so it shows whether the format painter
        /// is on.
        /// </summary>
        bool painter;

        /// <summary>
        /// Forms are disposed before their files are deleted.
        /// </summary>
        public void Dispose()
        {
            forms.ForEach(f => f.Dispose());
            files.ForEach(File.Delete);
        }

        /// <summary>
        /// A fresh template name for each call, so template copies from different tests never share
        /// a path.
        /// </summary>
        static string Unique()
        {
            return "测试" + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        /// <summary>
        /// A chapter with a new id and edit authority; the number given becomes its heading field's
        /// ID.
        /// </summary>
        static ChapterInfo Chapter(int number, string name)
        {
            return new ChapterInfo { id = Guid.NewGuid().ToString(), number = number, chapterName = name, operationAuthority = new List<EditAuthority> { EditAuthority.edit } };
        }

        /// <summary>The server's sample template under a name of its own, its .tx as the versioned copy.</summary>
        MoBan Sample()
        {
            // The XML goes to a new folder, so loading and renaming never touch the sample itself.
            string xml = Path.Combine(Paths.NewFolder(), "t.xml");
            File.Copy(Path.Combine(SampleDir, "建设工程施工合同_1.0.xml"), xml);
            MoBan moBan = XmlHelper.GetMobanByPath(xml);
            moBan.templateName = Unique();
            // Host records templateName_version.tx, so this copy is the one Dispose deletes when
            // the loaded version is 1.0.
            File.Copy(Path.Combine(SampleDir, "建设工程施工合同_1.0.tx"), Path.Combine(Application.StartupPath, "Template", moBan.templateName + "_1.0.tx"));
            return moBan;
        }

        /// <summary>
        /// Replaces editor and tc on each call. The expected versioned copy is recorded before
        /// loading, so Dispose deletes it even if a later assertion fails.
        /// </summary>
        TemplateManager Host(MoBan moBan)
        {
            TemplateManager ptm = new TemplateManager(Application.StartupPath) { moBan = moBan };
            files.Add(Path.Combine(Application.StartupPath, "Template", moBan.templateName + "_" + moBan.version + ".tx"));
            Form form = new Form { Width = 1000, Height = 700 };
            forms.Add(form);
            editor = new UC_MoBanRichText(ptm) { Dock = DockStyle.Fill };
            // Only records the painter state; the test reads it back through painter.
            editor.changeButtonColor = on => painter = on;
            form.Controls.Add(editor);
            Assert.Empty(Dialogs.Run(() =>
            {
                form.Show();
                Dialogs.Pump();
            }));
            // Taken after the form is shown, as the tests compare against it.
            tc = editor.textControl1;
            return ptm;
        }

        /// <summary>
        /// IDs of all application fields in document order, duplicates included.
        /// </summary>
        int[] Ids()
        {
            return tc.ApplicationFields.Cast<ApplicationField>().Select(f => f.ID).ToArray();
        }

        /// <summary>
        /// Selects the first occurrence of the text in the document.
        /// </summary>
        void SelectParagraph(string text)
        {
            tc.Select(tc.Text.IndexOf(text), text.Length);
        }

        /// <summary>The rows of the sample's table (two cells each) as text.</summary>
        string[] Rows()
        {
            // Only table rows contain tabs, so an empty two-cell row shows as a lone "\t".
            return tc.Text.Split('\n').Where(l => l.Contains("\t")).ToArray();
        }

        /// <summary>Opens the toolbar drop-down as a click does and clicks its item of that caption;
        /// the captions of its enabled items.</summary>
        string[] Pick(string sub, string caption)
        {
            // The BarSubItem is found by its field name. Its toolbar view is the drop-down item
            // tagged with it, and Single requires exactly one such item across all docked
            // toolbars.
            BarSubItem item = Private.Get<BarSubItem>(editor, sub);
            ToolStripDropDownItem view = editor.Controls.OfType<BarDockControl>().SelectMany(d => d.Controls.OfType<ToolStrip>())
                .SelectMany(t => t.Items.OfType<ToolStripDropDownItem>()).Single(v => v.Tag == item);
            string[] enabled = null;
            // The enabled captions are read after the drop-down opens and before the click, so
            // they reflect the input position. An empty result means every item was disabled.
            Assert.Empty(Dialogs.Run(() =>
            {
                view.ShowDropDown();
                List<ToolStripItem> items = view.DropDownItems.Cast<ToolStripItem>().ToList();
                enabled = items.Where(i => i.Enabled).Select(i => i.Text).ToArray();
                items.Single(i => i.Text == caption).PerformClick();
                view.HideDropDown();
            }));
            return enabled;
        }

        [Fact]
        public void LoadSavesTheVersionedCopyAndAddsEachMissingHeadingOnce()
        {
            // A template with no .tx of its own, so loading has to create the document and its
            // headings.
            MoBan fresh = new MoBan { templateName = Unique(), version = "1", chapterInfoList = new List<ChapterInfo> { Chapter(1, "总则"), Chapter(2, "付款") } };
            TemplateManager ptm = Host(fresh);
            Assert.Same(tc, ptm.textControl);
            // files[0] is the name_1.tx path, so loading saved the versioned copy.
            Assert.True(File.Exists(files[0]));
            // One heading per chapter, with the chapter number as its ID.
            Assert.Equal(new[] { 1, 2 }, Ids());
            foreach (ApplicationField heading in tc.ApplicationFields)
            {
                Assert.False(heading.Editable);
                Assert.False(heading.Deleteable);
                Assert.Equal("标题1", tc.Paragraphs.GetItem(heading.Start).FormattingStyle);
            }
            Assert.Equal(new[] { "chapter_总则", "chapter_付款" }, tc.ApplicationFields.Cast<ApplicationField>().Select(f => f.Name));
            // Two chapters in the fresh template give three pages.
            Assert.Equal(3, tc.GetPages().Cast<object>().Count());

            MoBan sample = Sample();
            // Only chapter 5 is new, so chapters 1 to 4 are expected already in the sample's
            // document.
            sample.chapterInfoList.Add(Chapter(5, "补充条款"));
            Host(sample);
            // Each ID below 20000 appears once, so existing headings are not added again.
            Assert.Equal(new[] { 1, 2, 3, 4, 5 }, Ids().Where(id => id < 20000).OrderBy(id => id));
            Assert.Equal("补充条款", tc.ApplicationFields.GetItem(5).Text);
            Assert.True(tc.ApplicationFields.GetItem(5).Start > tc.ApplicationFields.GetItem(4).Start);
            // Loading keeps all three fields of ID 20001.
            Assert.Equal(3, Ids().Count(id => id == 20001));
        }

        [Fact]
        public void ToolbarItemsChangeTheSelectionAsOneUndoStep()
        {
            Host(Sample());
            const string text = "附件1：承包人承揽工程项目一览表";
            // Each case holds the button's field name, a getter for the property it changes, the
            // value expected after the click, and the expected undo action name.
            var cases = new List<Tuple<string, Func<object>, object, string>>
            {
                Tuple.Create("barbtn_Bold", (Func<object>)(() => tc.Selection.Bold), (object)true, "setBoldFont"),
                Tuple.Create("barbtn_Italic", (Func<object>)(() => tc.Selection.Italic), (object)true, "setItalicFont"),
                Tuple.Create("barbtn_Underline", (Func<object>)(() => tc.Selection.Underline), (object)FontUnderlineStyle.Single, "setUnderLineFont"),
                Tuple.Create("barbtn_Strikeout", (Func<object>)(() => tc.Selection.Strikeout), (object)true, "setStrickoutFont"),
                Tuple.Create("barbtn_Subscript", (Func<object>)(() => tc.InputFormat.Subscript), (object)true, "setSubscriptFont"),
                Tuple.Create("barbtn_Superscript", (Func<object>)(() => tc.InputFormat.Superscript), (object)true, "setSuperscriptFont"),
                Tuple.Create("barbtn_Enlarge", (Func<object>)(() => tc.Selection.FontSize), (object)280, "setFontSizeFont"),
                Tuple.Create("barbtn_Reduce", (Func<object>)(() => tc.Selection.FontSize), (object)200, "setFontSizeFont"),
                Tuple.Create("barbtn_Center", (Func<object>)(() => tc.Selection.ParagraphFormat.Alignment), (object)HorizontalAlignment.Center, "setAlignFont"),
                Tuple.Create("barbtn_Right", (Func<object>)(() => tc.Selection.ParagraphFormat.Alignment), (object)HorizontalAlignment.Right, "setAlignFont"),
                Tuple.Create("barbtn_Justify", (Func<object>)(() => tc.Selection.ParagraphFormat.Alignment), (object)HorizontalAlignment.Justify, "setAlignFont"),
                Tuple.Create("barbtn_Bulleted", (Func<object>)(() => tc.Selection.ListFormat.Type), (object)ListType.Bulleted, "setListFormatFont"),
                Tuple.Create("barbtn_Numbered", (Func<object>)(() => tc.Selection.ListFormat.Type), (object)ListType.Numbered, "setListFormatFont"),
                Tuple.Create("barbtn_Structured", (Func<object>)(() => tc.Selection.ListFormat.Type), (object)ListType.Structured, "setListFormatFont"),
            };
            foreach (var c in cases)
            {
                SelectParagraph(text);
                object before = c.Item2();
                // Subscript and Superscript are read from InputFormat, while the other cases read
                // Selection.
                Assert.Empty(Dialogs.Run(() => Private.Get<BarButtonItem>(editor, c.Item1).PerformClick()));
                Assert.Equal(c.Item3, c.Item2());
                Assert.Equal(c.Item4, tc.UndoActionName);
                // After Undo the paragraph is selected again, and the getter must return its value
                // from before the click. This shows the click made a single undo step.
                tc.Undo();
                SelectParagraph(text);
                Assert.Equal(before, c.Item2());
            }

            // Left is checked from a Right alignment, since a Left click would show no change on a
            // left-aligned paragraph.
            SelectParagraph(text);
            tc.Selection.ParagraphFormat.Alignment = HorizontalAlignment.Right;
            Private.Get<BarButtonItem>(editor, "barbtn_Left").PerformClick();
            Assert.Equal(HorizontalAlignment.Left, tc.Selection.ParagraphFormat.Alignment);
            Private.Get<BarButtonItem>(editor, "barbtn_Bulleted").PerformClick();
            // A second Bulleted click removes the list, so the button toggles.
            Private.Get<BarButtonItem>(editor, "barbtn_Bulleted").PerformClick();
            Assert.Equal(ListType.None, tc.Selection.ListFormat.Type);
        }

        [Fact]
        public void StyleFontSizeAndZoomCombosApplyTheirValue()
        {
            Host(Sample());
            const string text = "附件2：发包人供应材料设备一览表";
            BarEditItem Combo(string name) => Private.Get<BarEditItem>(editor, name);
            // The whole block runs in one Dialogs.Run, so no combo change may raise anything it
            // reports.
            List<string> shown = Dialogs.Run(() =>
            {
                SelectParagraph(text);
                Combo("barcmb_Fontfamily").EditValue = ((RepositoryItemComboBox)Combo("barcmb_Fontfamily").Edit).Items.Cast<ExComboBox>().Single(i => i.Key == "标题1");
                // Start + 1 reads the paragraph inside the selection rather than at its edge.
                Assert.Equal("标题1", tc.Paragraphs.GetItem(tc.Selection.Start + 1).FormattingStyle);
                Assert.Equal("setFormattingStyleFont", tc.UndoActionName);

                // The first listed font that differs from the current one, so the change is
                // observable.
                string font = ((RepositoryItemComboBox)Combo("barcmb_Fontname").Edit).Items.Cast<string>().First(f => f != tc.Selection.FontName);
                Combo("barcmb_Fontname").EditValue = font;
                Assert.Equal(font, tc.Selection.FontName);

                // FontSize is in twips: the named size 五号 (10.5 pt) gives 210, and 13 gives 260.
                Combo("barcmb_Fontsize").EditValue = "五号";
                Assert.Equal(210, tc.Selection.FontSize);
                Combo("barcmb_Fontsize").EditValue = "13";
                Assert.Equal(260, tc.Selection.FontSize);
                // An out-of-range size leaves the previous 260 in place.
                Combo("barcmb_Fontsize").EditValue = "100";
                Assert.Equal(260, tc.Selection.FontSize);

                Combo("barcmb_Zoomfactor").EditValue = "150%";
                Assert.Equal(150, tc.ZoomFactor);
                // Text that is not a percentage leaves the zoom at 150.
                Combo("barcmb_Zoomfactor").EditValue = "大一些";
                Assert.Equal(150, tc.ZoomFactor);
            });
            Assert.Empty(shown);
        }

        [Fact]
        public void FormatPainterAndDeleteMenuOfDataFields()
        {
            Host(Sample());
            SelectParagraph("1. 一般约定");
            // Turning the painter on calls changeButtonColor with true.
            editor.SetOnBrushing(1);
            Assert.True(painter);
            SelectParagraph("3. 其他约定");
            // OnMouseUp is raised by reflection on the target selection to apply the copied format
            // once. The target is then bold, and painter shows the painter has turned itself off.
            Private.Call(tc, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            SelectParagraph("3. 其他约定");
            Assert.True(tc.Selection.Bold);
            Assert.False(painter);

            ContextMenuStrip menu = null;
            // The menu is captured as it opens, so its items can be read after Close.
            tc.TextContextMenuOpening += (s, e) => menu = e.TextContextMenu;
            Mouse.Click(tc, tc.ApplicationFields.GetItem(1), MouseButtons.Right);
            menu.Close();
            // The heading field 1 gets no 删除 item.
            Assert.DoesNotContain("删除", menu.Items.Cast<ToolStripItem>().Select(i => i.Text));
            Mouse.Click(tc, tc.ApplicationFields.GetItem(20001), MouseButtons.Right);
            menu.Close();
            menu.Items.Cast<ToolStripItem>().Single(i => i.Text == "删除").PerformClick();
            // Clicking 删除 on a field of ID 20001 removes only that field, so two of the three
            // remain.
            Assert.Equal(2, Ids().Count(id => id == 20001));
        }

        [Fact]
        public void TableRowsAreAddedAndRemovedAtTheInputPositionInATableOnly()
        {
            Host(Sample());
            string[] rows = Rows();
            // 合同编号 lies outside the table, so no insert item is enabled and the rows stay
            // unchanged.
            tc.Select(tc.Text.IndexOf("合同编号"), 0);
            Assert.Empty(Pick("barsub_Insert", "在上方插入行"));
            Assert.Equal(rows, Rows());

            tc.Select(tc.Text.IndexOf(rows[1]), 0);
            Assert.Equal(new[] { "在上方插入行", "在下方插入行", "在左侧插入列", "在右侧插入列" }, Pick("barsub_Insert", "在上方插入行"));
            Assert.Equal("insertTableRow", tc.UndoActionName);
            Pick("barsub_Insert", "在下方插入行");
            // The input stays in rows[1], so one empty row is added above it and one below. This
            // also shows the table has two rows.
            Assert.Equal(new[] { rows[0], "\t", rows[1], "\t" }, Rows());
            Pick("barsub_DeleteTable", "删除行");
            // 删除行 removes rows[1] at the input position and keeps both empty rows.
            Assert.Equal(new[] { rows[0], "\t", "\t" }, Rows());
            Assert.Equal("deleteTableRow", tc.UndoActionName);
            tc.Undo();
            Assert.Equal(new[] { rows[0], "\t", rows[1], "\t" }, Rows());
        }

        [Fact]
        public void TableColumnsAreAddedAndRemovedAtTheInputPosition()
        {
            Host(Sample());
            string[] rows = Rows();
            // 承包人（盖章） is in the second cell, so for a row "a\tb", left and right inserts give
            // "a\t\tb\t".
            tc.Select(tc.Text.IndexOf("承包人（盖章）"), 0);
            Pick("barsub_Insert", "在左侧插入列");
            Assert.Equal("insertTableColumn", tc.UndoActionName);
            Pick("barsub_Insert", "在右侧插入列");
            Assert.Equal(rows.Select(r => r.Replace("\t", "\t\t") + "\t"), Rows());
            // Three delete items are enabled inside a table.
            Assert.Equal(3, Pick("barsub_DeleteTable", "删除列").Length);
            // Only the input column is deleted, leaving the first cell and the two new empty ones.
            Assert.Equal(rows.Select(r => r.Split('\t')[0] + "\t\t"), Rows());
            Assert.Equal("deleteTableColumn", tc.UndoActionName);
            tc.Undo();
            Assert.Equal(rows.Select(r => r.Replace("\t", "\t\t") + "\t"), Rows());
        }

        [Fact]
        public void DeleteTableRemovesTheTableAtTheInputPositionOnly()
        {
            Host(Sample());
            string text = tc.Text;
            // Outside a table, every delete item is disabled and the text is unchanged.
            tc.Select(tc.Text.IndexOf("合同编号"), 0);
            Assert.Empty(Pick("barsub_DeleteTable", "删除表格"));
            Assert.Equal(text, tc.Text);

            tc.Select(tc.Text.IndexOf(Rows()[1]), 0);
            Pick("barsub_DeleteTable", "删除表格");
            Assert.Empty(Rows());
            Assert.Null(tc.Tables.GetItem());
            // Removing the table leaves the heading style of field 2 intact.
            Assert.Equal("标题1", tc.Paragraphs.GetItem(tc.ApplicationFields.GetItem(2).Start).FormattingStyle);
            Assert.Equal("deleteTable", tc.UndoActionName);
            tc.Undo();
            // One Undo restores the whole table.
            Assert.Equal(text, tc.Text);
        }
    }
}
