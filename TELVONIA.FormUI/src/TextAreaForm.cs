using System;
using System.Drawing;
using System.Windows.Forms;

namespace TELVONIA.FormUI
{
    /// <summary>
    /// 编辑域内容：确定时把输入写入 content
    /// </summary>
    public class TextAreaForm : Form
    {
        /// <summary>
        /// 编辑后的内容
        /// </summary>
        public string content;

        private TextBox txt_Content;
        private Button btn_OK;
        private Button btn_Cancel;

        public TextAreaForm(string content)
        {
            this.content = content;
            InitializeComponent();
            txt_Content.Text = content;
        }

        private void InitializeComponent()
        {
            txt_Content = new TextBox();
            btn_OK = new Button();
            btn_Cancel = new Button();
            Panel panelButtons = new Panel();

            txt_Content.Multiline = true;
            txt_Content.AcceptsReturn = true;
            txt_Content.ScrollBars = ScrollBars.Vertical;
            txt_Content.Dock = DockStyle.Fill;
            txt_Content.Name = "txt_Content";

            btn_OK.Text = "确定";
            btn_OK.Name = "btn_OK";
            btn_OK.Size = new Size(75, 25);
            btn_OK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btn_OK.Location = new Point(220, 8);
            btn_OK.Click += btn_OK_Click;

            btn_Cancel.Text = "取消";
            btn_Cancel.Name = "btn_Cancel";
            btn_Cancel.Size = new Size(75, 25);
            btn_Cancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btn_Cancel.Location = new Point(305, 8);
            btn_Cancel.DialogResult = DialogResult.Cancel;

            panelButtons.Dock = DockStyle.Bottom;
            panelButtons.Height = 40;
            panelButtons.Width = 390;
            panelButtons.Controls.Add(btn_OK);
            panelButtons.Controls.Add(btn_Cancel);

            Text = "编辑内容";
            ClientSize = new Size(390, 200);
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            AcceptButton = btn_OK;
            CancelButton = btn_Cancel;
            Controls.Add(txt_Content);
            Controls.Add(panelButtons);
        }

        private void btn_OK_Click(object sender, EventArgs e)
        {
            content = txt_Content.Text;
            DialogResult = DialogResult.OK;
        }
    }
}
