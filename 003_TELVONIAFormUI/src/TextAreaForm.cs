/*
 * Dialog that edits the text of one application field. It opens with the field's current text;
 * OK copies the box into content and closes with DialogResult.OK, Cancel closes with
 * DialogResult.Cancel and leaves content as it was. The caller may rewrite content after OK (the
 * decimal rules pad it) before writing it into the document.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TELVONIA.FormUI
{
    public class TextAreaForm : Form
    {
        /// <summary>
        /// 编辑后的内容
        /// </summary>
        public string content;

        private TextBox txtContent;
        private Button btnOK;
        private Button btnCancel;

        public TextAreaForm(string content)
        {
            this.content = content;
            InitializeComponent();
            txtContent.Text = content;
        }

        private void InitializeComponent()
        {
            txtContent = new TextBox();
            btnOK = new Button();
            btnCancel = new Button();
            Panel panelButtons = new Panel();

            txtContent.Multiline = true;
            txtContent.AcceptsReturn = true;
            txtContent.ScrollBars = ScrollBars.Vertical;
            txtContent.Dock = DockStyle.Fill;
            txtContent.Name = "txtContent";

            btnOK.Text = "确定";
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(75, 25);
            btnOK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnOK.Location = new Point(220, 8);
            btnOK.Click += btnOK_Click;

            btnCancel.Text = "取消";
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(75, 25);
            btnCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnCancel.Location = new Point(305, 8);
            btnCancel.DialogResult = DialogResult.Cancel;

            panelButtons.Dock = DockStyle.Bottom;
            panelButtons.Height = 40;
            panelButtons.Width = 390;
            panelButtons.Controls.Add(btnOK);
            panelButtons.Controls.Add(btnCancel);

            Text = "编辑内容";
            ClientSize = new Size(390, 200);
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            Controls.Add(txtContent);
            Controls.Add(panelButtons);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            content = txtContent.Text;
            DialogResult = DialogResult.OK;
        }
    }
}
