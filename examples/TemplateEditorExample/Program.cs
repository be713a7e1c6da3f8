/*
 * Hosts the template editor control UC_MoBanRichText on a form, over a template "示例模板" with two
 * chapters; the 格式刷 button switches its format painter on for one use.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TELVONIA.Common;
using TELVONIA.FormUI;

namespace TemplateEditorExample
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new ExampleForm());
        }
    }

    public class ExampleForm : Form
    {
        public UC_MoBanRichText editor;

        public ExampleForm()
        {
            // The manager gets its template before the editor below is built from it; the two
            // chapters carry different EditAuthority values, edit and notEditable, so one template
            // shows both cases.
            TemplateManager ptm = new TemplateManager(Application.StartupPath);
            ptm.moBan = new MoBan
            {
                guid = Guid.NewGuid().ToString(),
                templateName = "示例模板",
                version = "1",
                chapterInfoList = new List<ChapterInfo>
                {
                    new ChapterInfo { id = Guid.NewGuid().ToString(), number = 1, chapterName = "总则", operationAuthority = new List<EditAuthority> { EditAuthority.edit } },
                    new ChapterInfo { id = Guid.NewGuid().ToString(), number = 2, chapterName = "付款", operationAuthority = new List<EditAuthority> { EditAuthority.notEditable } }
                },
                customDomainList = new List<CustomDomain>()
            };

            ToolStrip toolStrip = new ToolStrip();
            ToolStripButton brushing = new ToolStripButton("格式刷");
            // The lambda reads the editor field only when the button is clicked, so it works even
            // though the editor is created a few lines later; the button has to exist first
            // because the editor's callback below refers to it.
            brushing.Click += (s, e) => editor.SetOnBrushing(1);
            toolStrip.Items.Add(brushing);

            editor = new UC_MoBanRichText(ptm);
            editor.Dock = DockStyle.Fill;
            // The button's checked state follows the bool that the editor passes to this callback.
            editor.changeButtonColor = on => brushing.Checked = on;

            Text = "模板编辑示例";
            Width = 1000;
            Height = 700;
            // The order matters for docking. The toolbar is added last, so it is docked first and
            // takes the top edge, and the editor fills the rest. Added the other way round, the
            // editor would cover the toolbar.
            Controls.Add(editor);
            Controls.Add(toolStrip);
        }
    }
}
