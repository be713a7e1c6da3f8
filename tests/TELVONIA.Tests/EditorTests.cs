/*
 * Drives the contract editor end to end. Each test opens a planning package from the shared server
 * through the main window's open handler. It then works the editor as a user would: clicking
 * fields, typing into dialogs, using the quick-edit panel, find and replace, picture insertion and
 * the format painter. The checks cover field texts, saved output, undo, the saved flag and the
 * change event. Private members are reached through Private.Get and Private.Call. Dialogs.Run runs
 * an action, answers any modal window through the given handler and returns the texts those
 * windows showed. TXBuilder is static and shared, so the constructor resets it and checks it
 * against this test's editor.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.XtraBars;
using TELVONIA.Common;
using TELVONIA.ContractSoft;
using TELVONIA.FormUI;
using TXTextControl;
using Xunit;

namespace TELVONIA.Tests
{
    /// <summary>
    /// Turns a field's document rectangle into a client-area mouse position and replays a click
    /// with the given button through the control's protected mouse handlers.
    /// </summary>
    public static class Mouse
    {
        /// <summary>A click on the field through the TX stand-in's own mouse handling.</summary>
        public static void Click(TextControl tc, ApplicationField field, MouseButtons button)
        {
            Rectangle b = field.Bounds;
            // Scrolls so the field sits 600 units below the top of the view, which keeps the click
            // point inside the visible area. ScrollLocation is read back below instead of reusing
            // b.Y - 600, so the position follows wherever the control actually scrolled.
            tc.ScrollLocation = new Point(0, b.Y - 600);
            // Converts document units to pixels: the zoom percentage over 100, divided by the
            // private tpp value. Example: at zoom 100 with tpp 15 the scale is 1/15, so a field at
            // X 3000 and width 600, with no horizontal scroll, is clicked at pixel (3000 + 300) /
            // 15 = 220.
            float scale = tc.ZoomFactor / 100f / Private.Get<float>(tc, "tpp");
            MouseEventArgs e = new MouseEventArgs(button, 1, (int)((b.X + b.Width / 2 - tc.ScrollLocation.X) * scale), (int)((b.Y + b.Height / 2 - tc.ScrollLocation.Y) * scale), 0);
            // Raises down and then up, in the order a real click produces them, with the same
            // event arguments.
            Private.Call(tc, "OnMouseDown", e);
            Private.Call(tc, "OnMouseUp", e);
        }
    }

    /// <summary>
    /// Editing jobs in a contract imported from the sample planning package (合同策划包导入), in the
    /// RichTextCommon that MainFrame.Form_OpenObjectEvent creates and shows.
    /// </summary>
    [Collection("Server")]
    public class EditorTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance of the class for every test, so each test gets a fresh main
        /// window, and Dispose closes it.
        /// </summary>
        readonly MainFrame frame = new MainFrame();
        readonly RichTextCommon rtc;
        readonly TextControl tc;

        public EditorTests(ServerFixture server)
        {
            // Cleared so that a project left in the shared static by an earlier test cannot be
            // mistaken for the one this open creates.
            TXBuilder.project = null;
            frame.Show();
            string package = server.PlanningPackage("7c6a59a8-2e56-402e-8d3f-8987676f398c");
            // The open must finish without any window appearing; Dialogs.Run returns the text of
            // every window shown, so an empty list means none did.
            Assert.Empty(Dialogs.Run(() => Private.Call(frame, "Form_OpenObjectEvent", package, Paths.NewFolder())));
            // Processes pending window messages so work queued by the open handler finishes before
            // the editor is read.
            Dialogs.Pump();
            rtc = Private.Get<RichTextCommon>(frame, "currentRichTextControl");
            tc = Private.Get<TextControl>(rtc, "textControl1");
            // The tests drive tc directly and read TXBuilder.project, so tc must be the same
            // control the shared TXBuilder points at.
            Assert.Same(tc, TXBuilder.textControl);
        }

        public void Dispose()
        {
            frame.Dispose();
        }

        BarButtonItem Item(string name)
        {
            return Private.Get<BarButtonItem>(frame, name);
        }

        /// <summary>
        /// Several fields can share one ID (20001 occurs three times), so this returns one text per
        /// occurrence.
        /// </summary>
        string[] Texts(int id)
        {
            return tc.ApplicationFields.Cast<ApplicationField>().Where(f => f.ID == id).Select(f => f.Text).ToArray();
        }

        void Click(int id)
        {
            // GetItem returns a single field for the ID, so only one occurrence is clicked.
            Mouse.Click(tc, tc.ApplicationFields.GetItem(id), MouseButtons.Left);
        }

        /// <summary>Clicks the field and types the text into the TextAreaForm; returns the texts shown.</summary>
        List<string> Type(int id, string text)
        {
            // Any window other than the edit form, such as a validation message, is answered with
            // OK. A rejected value therefore yields the edit form's title followed by the message.
            return Dialogs.Run(() => Click(id), form =>
            {
                if (form is TextAreaForm)
                {
                    form.Controls.Find("txt_Content", true)[0].Text = text;
                    ((Button)form.Controls.Find("btn_OK", true)[0]).PerformClick();
                }
                return DialogResult.OK;
            });
        }

        static IEnumerable<Control> All(Control c)
        {
            // Flattens depth-first: each child is followed by all of its descendants, so controls
            // nested inside a file dialog's inner panels are found.
            return c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));
        }

        [Fact]
        public void TextFieldClickAppliesIntegerAndDecimalRulesToEveryOccurrence()
        {
            // Counts changeFieldValue events, so the test can show that rejected input raises none
            // and that accepted input raises one per edit.
            int fired = 0;
            rtc.changeFieldValue += () => fired++;
            // Marked saved first, so any edit that reaches the document shows up as the flag being
            // cleared.
            TXBuilder.project.isSaved = true;

            // Clicking 20003 opens no edit form and shows nothing; the quick-edit panel also shows
            // this field read-only.
            Assert.Empty(Type(20003, "x"));
            // Rejected values leave the field untouched: 20004 keeps 365 and 20005 keeps its
            // two-decimal value.
            Assert.Equal(new[] { "编辑内容", "请填写整数！" }, Type(20004, "1.5"));
            Assert.Equal(new[] { "365" }, Texts(20004));
            Assert.Equal(new[] { "编辑内容", "只能保留二位小数！" }, Type(20005, "3.14159"));
            Assert.Equal(new[] { "12580000.00" }, Texts(20005));
            Assert.Equal(new[] { "编辑内容", "请填写正确的数值！" }, Type(20006, "abc"));
            // None of the rejected inputs raised the event or cleared the saved flag.
            Assert.Equal(0, fired);
            Assert.True(TXBuilder.project.isSaved);

            // Four accepted edits raise four events even though 20001 occurs three times, so there
            // is one event per edit, not per occurrence.
            Type(20004, "400");
            Type(20005, "2.5");
            Type(20006, "7");
            Type(20001, "甲方公司");
            Assert.Equal(new[] { "400" }, Texts(20004));
            // 20005 is padded to two decimals (2.5 becomes 2.50), while 20006 shows one decimal (7
            // becomes 7.0).
            Assert.Equal(new[] { "2.50" }, Texts(20005));
            Assert.Equal(new[] { "7.0" }, Texts(20006));
            Assert.Equal(new[] { "甲方公司", "甲方公司", "甲方公司" }, Texts(20001));
            Assert.Equal(4, fired);
            Assert.False(TXBuilder.project.isSaved);
        }

        [Fact]
        public void DateAndComboFieldsOpenTheirPickerAndCommitOnLeaving()
        {
            int fired = 0;
            rtc.changeFieldValue += () => fired++;
            DateTime chosen = new DateTime(2024, 5, 6, 7, 8, 9);
            // Each case gives a field ID, the value the picker must open with, and the text
            // expected after the same instant is chosen. The four expected texts show that each
            // date field keeps its own display format.
            var cases = new[]
            {
                Tuple.Create(20007, new DateTime(2024, 3, 1), chosen.ToLongDateString()),
                Tuple.Create(20008, new DateTime(2025, 2, 28), "2024-05-06"),
                Tuple.Create(20009, new DateTime(2024, 2, 20, 10, 30, 0), "2024年05月06日 07:08:09"),
                Tuple.Create(20010, new DateTime(2024, 3, 15, 9, 0, 0), "2024-05-06 07:08:09"),
            };
            // Track changes is switched on so the loop can check that opening a picker leaves it
            // on.
            tc.IsTrackChangesEnabled = true;
            foreach (var c in cases)
            {
                Assert.Empty(Dialogs.Run(() => Click(c.Item1)));
                Assert.True(tc.IsTrackChangesEnabled);
                // Clicking a date field adds exactly one DateTimePicker to the text control;
                // Single fails if there is none or if an earlier one was left behind.
                DateTimePicker picker = tc.Controls.OfType<DateTimePicker>().Single();
                Assert.Equal(c.Item2, picker.Value);
                picker.Value = chosen;
                // Moving focus back to the text control commits the picker. After pumping, the
                // picker is removed and the field holds the formatted value.
                tc.Focus();
                Dialogs.Pump(50);
                Assert.Empty(tc.Controls.OfType<DateTimePicker>());
                Assert.Equal(new[] { c.Item3 }, Texts(c.Item1));
            }

            Click(20012);
            ComboBox combo = tc.Controls.OfType<ComboBox>().Single();
            // The combo offers the field's choices in this order, so index 2 is the last one.
            Assert.Equal(new[] { "按月进度付款", "按节点付款", "竣工后一次付清" }, combo.Items.Cast<string>());
            combo.SelectedIndex = 2;
            tc.Focus();
            Dialogs.Pump(50);
            Assert.Empty(tc.Controls.OfType<ComboBox>());
            Assert.Equal(new[] { "竣工后一次付清" }, Texts(20012));
            // Four date commits plus one combo commit give five events, and the project is no
            // longer saved.
            Assert.Equal(5, fired);
            Assert.False(TXBuilder.project.isSaved);

            // 20011 opens on its current text; leaving it without a change keeps that text in the
            // field.
            Click(20011);
            Assert.Equal("优良", tc.Controls.OfType<ComboBox>().Single().Text);
            tc.Focus();
            Dialogs.Pump(50);
            Assert.Equal(new[] { "优良" }, Texts(20011));
        }

        [Fact]
        public void QuickEditPanelEditsScrollsAndFollowsTheDocument()
        {
            Panel panel = Private.Get<Panel>(frame, "panel2");
            Item("bartn_QuickEdit").PerformClick();
            Assert.True(panel.Visible);
            // Panel inputs carry their field ID in Tag. Untagged controls are not inputs and are
            // skipped.
            Control Input(int id) => panel.Controls.Cast<Control>().Single(c => c.Tag != null && (int)c.Tag == id);
            Assert.Equal(12, panel.Controls.Cast<Control>().Count(c => c.Tag != null));
            Assert.True(((TextBox)Input(20003)).ReadOnly);
            Assert.IsType<DateTimePicker>(Input(20009));
            Assert.Equal("优良", Input(20011).Text);

            // Writing into a panel input updates every occurrence of that field at once.
            Input(20002).Text = "乙方公司";
            Assert.Equal(new[] { "乙方公司", "乙方公司", "乙方公司" }, Texts(20002));
            ((ComboBox)Input(20011)).SelectedIndex = 0;
            Assert.Equal(new[] { "合格" }, Texts(20011));
            ((DateTimePicker)Input(20009)).Value = new DateTime(2025, 5, 6, 7, 8, 9);
            // The picker's new value is written back in the field's own display format.
            Assert.Equal(new[] { "2025年05月06日 07:08:09" }, Texts(20009));

            // Scrolls far from the field, so the following mouse-down has to bring the field back
            // into view.
            tc.ScrollLocation = new Point(0, 30000);
            Private.Call(Input(20002), "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
            Rectangle field = tc.ApplicationFields.GetItem(20002).Bounds;
            // After the mouse-down the top of the view lies no more than 1000 units above the
            // field and not below it, so the field is in view.
            Assert.InRange(tc.ScrollLocation.Y, field.Y - 1000, field.Y);

            // An edit made through the document's edit form updates the panel input too, so the
            // panel follows the document in both directions.
            Type(20001, "甲方公司");
            Assert.Equal("甲方公司", Input(20001).Text);
            // The same bar item toggles the panel off again.
            Item("bartn_QuickEdit").PerformClick();
            Assert.False(panel.Visible);
        }

        [Fact]
        public void InsertPictureOnlyInEditableChaptersScaledAtTheCaretAndUndone()
        {
            BarButtonItem image = Item("barbtn_Image");
            // With the caret 5 positions into field 2 the picture button is disabled; 20 positions
            // into field 3 it is enabled.
            tc.Select(tc.ApplicationFields.GetItem(2).Start + 5, 0);
            Assert.False(image.Enabled);
            int caret = tc.ApplicationFields.GetItem(3).Start + 20;
            tc.Select(caret, 0);
            Assert.True(image.Enabled);

            string dir = Paths.NewFolder();
            string bad = System.IO.Path.Combine(dir, "bad.png");
            // A text file with a .png name must be rejected without inserting anything.
            System.IO.File.WriteAllText(bad, "不是图片");
            Dialogs.Run(() => image.PerformClick(), form =>
            {
                // The file dialog's name box starts out showing the component name. The quoted
                // path is typed into it and Open is clicked. None is returned so the dialog closes
                // through Open and not through the handler's result.
                All(form).OfType<ComboBox>().Single(c => c.Text == "openFileDialog1").Text = "\"" + bad + "\"";
                All(form).OfType<Button>().Single(c => c.Text == "Open").PerformClick();
                return DialogResult.None;
            });
            Assert.Empty(Saved().Descendants("img"));
            // The failed insert must not leave an undo action open.
            Assert.False(Private.Get<bool>(rtc, "isInUndoActionStart"));
            string[] files = { System.IO.Path.Combine(dir, "a.png"), System.IO.Path.Combine(dir, "b.png") };
            // A large bitmap, so the test can see that the inserted copy comes out at a width
            // between 100 and 1500.
            using (Bitmap bmp = new Bitmap(3000, 2000))
            {
                bmp.SetResolution(300, 300);
                foreach (string f in files)
                {
                    bmp.Save(f, System.Drawing.Imaging.ImageFormat.Png);
                }
            }
            Dialogs.Run(() => image.PerformClick(), form =>
            {
                // The name box now shows the earlier bad.png; two quoted names separated by a
                // space select both files in one pass.
                All(form).OfType<ComboBox>().Single(c => c.Text.Contains("bad.png")).Text = string.Join(" ", files.Select(f => "\"" + f + "\""));
                All(form).OfType<Button>().Single(c => c.Text == "Open").PerformClick();
                return DialogResult.None;
            });
            XElement[] images = Saved().Descendants("img").ToArray();
            Assert.Equal(2, images.Length);
            foreach (XElement img in images)
            {
                // The saved XML holds each picture as base64 in its data attribute, which is
                // decoded here to read the pixel width.
                using (Bitmap inserted = new Bitmap(new System.IO.MemoryStream(Convert.FromBase64String((string)img.Attribute("data")))))
                {
                    Assert.InRange(inserted.Width, 100, 1500);
                }
                // Both pictures sit at the caret position chosen above.
                Assert.Equal(caret, tc.Images.GetItem((string)img.Attribute("name")).TextPosition);
            }

            // One undo removes both inserted pictures.
            Item("bartn_Undo").PerformClick();
            Assert.Empty(Saved().Descendants("img"));
        }

        XDocument Saved()
        {
            // Each call saves into a new folder, so calls never overwrite one another; the saved
            // .tx file is then parsed as XML.
            string file = System.IO.Path.Combine(Paths.NewFolder(), "doc.tx");
            rtc.Save(file);
            return XDocument.Load(file);
        }

        [Fact]
        public void FindSelectsNextMatchAndReplaceChangesOneOrAllAsOneUndo()
        {
            Item("bartn_Find").PerformClick();
            FindAndReplace window = Private.Get<FindAndReplace>(rtc, "findAndReplace");
            Control Find(string name) => window.Controls.Find(name, true)[0];
            Assert.True(window.Visible);
            // When opened from Find, the window hides its replace button.
            Assert.False(Find("btn_Replace").Visible);

            string text = tc.Text;
            // With the caret at the start, the first FindNext selects the first occurrence and the
            // second FindNext selects the next one.
            tc.Select(0, 0);
            Find("txt_Find").Text = "约定";
            ((Button)Find("btn_FindNext")).PerformClick();
            Assert.Equal(text.IndexOf("约定"), tc.Selection.Start);
            Assert.Equal("约定", tc.Selection.Text);
            ((Button)Find("btn_FindNext")).PerformClick();
            Assert.Equal(text.IndexOf("约定", text.IndexOf("约定") + 1), tc.Selection.Start);
            Find("txt_Find").Text = "不存在的词";
            // A term with no match shows exactly one not-found message.
            Assert.Equal(new[] { "找不到“不存在的词”。" }, Dialogs.Run(() => ((Button)Find("btn_FindNext")).PerformClick()));

            Item("bartn_Replace").PerformClick();
            // The Replace item reuses the same window, switching its title and showing the replace
            // button.
            Assert.Same(window, Private.Get<FindAndReplace>(rtc, "findAndReplace"));
            Assert.Equal("替换", window.Text);
            Assert.True(Find("btn_Replace").Visible);
            Find("txt_Find").Text = "约定";
            Find("txt_Replace").Text = "商定";
            // Two Replace clicks from the start change exactly one occurrence, as the count below
            // shows.
            tc.Select(0, 0);
            ((Button)Find("btn_Replace")).PerformClick();
            ((Button)Find("btn_Replace")).PerformClick();
            // The search word and its replacement are both two characters long, so the length lost
            // by removing every match, divided by 2, counts the matches: with 5 matches the text
            // shrinks by 10, giving 5.
            int count = (text.Length - text.Replace("约定", "").Length) / 2;
            Assert.Equal(count - 1, (tc.Text.Length - tc.Text.Replace("约定", "").Length) / 2);
            // Replace All reports how many it changed, which is every match still left.
            Assert.Equal(new[] { "已替换 " + (count - 1) + " 处。" }, Dialogs.Run(() => ((Button)Find("btn_ReplaceAll")).PerformClick()));
            Assert.Equal(text.Replace("约定", "商定"), tc.Text);
            // One undo reverts the whole Replace All, returning to the state after the single
            // replacement.
            Item("bartn_Undo").PerformClick();
            Assert.Equal(count - 1, (tc.Text.Length - tc.Text.Replace("约定", "").Length) / 2);
            window.Close();
        }

        [Fact]
        public void TextReplacedAtAFieldsStartStaysInTheField()
        {
            Item("bartn_Replace").PerformClick();
            FindAndReplace window = Private.Get<FindAndReplace>(rtc, "findAndReplace");
            Control Find(string name) => window.Controls.Find(name, true)[0];
            // The search term sits at the very start of field 20003's text.
            Find("txt_Find").Text = "BJL";
            Find("txt_Replace").Text = "XYZ";
            tc.Select(0, 0);
            ((Button)Find("btn_Replace")).PerformClick();
            // The second click finds no further match and reports it. The replacement stays inside
            // the field instead of ending up in the text before it.
            Assert.Equal(new[] { "找不到“BJL”。" }, Dialogs.Run(() => ((Button)Find("btn_Replace")).PerformClick()));
            Assert.Equal(new[] { "XYZ-SG-2024-001" }, Texts(20003));

            Find("txt_Find").Text = "2024";
            Find("txt_Replace").Text = "2030";
            // Replace All also changes the text of date fields, replacing the digits in their
            // displayed values.
            Dialogs.Run(() => ((Button)Find("btn_ReplaceAll")).PerformClick());
            Assert.Equal(new[] { "XYZ-SG-2030-001" }, Texts(20003));
            Assert.Equal(new[] { "2030年03月01日" }, Texts(20007));
            Assert.Equal(new[] { "2030年02月20日 10:30:00" }, Texts(20009));
            window.Close();
        }

        [Fact]
        public void FormatPainterCopiesOnNextMouseUpAndShowsItsColour()
        {
            BarButtonItem brush = Item("barbtn_Brushing");
            int source = tc.Text.IndexOf("1. 一般约定"), target = tc.Text.IndexOf("3. 其他约定");
            // Seven characters of the bold heading serve as the format source.
            tc.Select(source, 7);
            Assert.True(tc.Selection.Bold);
            brush.PerformClick();
            // While the painter is armed, the button shows a light blue back colour; a second
            // click disarms it and clears the colour.
            Assert.True(brush.Appearance.Options.UseBackColor);
            Assert.Equal(Color.LightBlue, brush.Appearance.BackColor);
            brush.PerformClick();
            Assert.False(brush.Appearance.Options.UseBackColor);

            tc.Select(source, 7);
            brush.PerformClick();
            tc.Select(target, 4);
            Assert.False(tc.Selection.Bold);
            // The painter applies its format on the next mouse-up in the text control.
            Private.Call(tc, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            tc.Select(target, 4);
            Assert.True(tc.Selection.Bold);
            // Applying the format once ends painting and clears the button colour.
            Assert.False(rtc.richTextControlBrushing.inBrushing);
            Assert.False(brush.Appearance.Options.UseBackColor);

            // The painted formatting is undone in one step.
            Item("bartn_Undo").PerformClick();
            tc.Select(target, 4);
            Assert.False(tc.Selection.Bold);
        }
    }
}
