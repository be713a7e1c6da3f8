using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace TELVONIA.ContractSoft
{
    /// <summary>
    /// 选择了合同策划包和工作目录
    /// </summary>
    public delegate void OpenObject(string filePath, string workPath);

    /// <summary>
    /// 合同策划包导入：选择策划包文件与工作目录
    /// </summary>
    public class SelectPath : Form
    {
        public event OpenObject OpenObjectEvent;

        private TextBox txt_File = new TextBox();
        private TextBox txt_WorkPath = new TextBox();

        public SelectPath()
        {
            Text = "合同策划包导入";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(520, 130);

            txt_WorkPath.Text = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

            AddRow("策划包：", txt_File, 15, btn_File_Click);
            AddRow("工作目录：", txt_WorkPath, 50, btn_WorkPath_Click);

            Button btn_OK = new Button { Text = "确定", Location = new Point(330, 90), Size = new Size(80, 28) };
            btn_OK.Click += btn_OK_Click;
            Button btn_Cancel = new Button { Text = "取消", Location = new Point(420, 90), Size = new Size(80, 28), DialogResult = DialogResult.Cancel };
            Controls.Add(btn_OK);
            Controls.Add(btn_Cancel);
            AcceptButton = btn_OK;
            CancelButton = btn_Cancel;
        }

        private void AddRow(string title, TextBox textBox, int top, EventHandler browse)
        {
            Controls.Add(new Label { Text = title, Location = new Point(10, top + 4), Size = new Size(80, 20) });
            textBox.Location = new Point(90, top);
            textBox.Width = 330;
            Controls.Add(textBox);
            Button button = new Button { Text = "浏览...", Location = new Point(430, top - 2), Size = new Size(70, 26) };
            button.Click += browse;
            Controls.Add(button);
        }

        private void btn_File_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "合同策划包|*.*";
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    txt_File.Text = dialog.FileName;
                }
            }
        }

        private void btn_WorkPath_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.SelectedPath = txt_WorkPath.Text;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    txt_WorkPath.Text = dialog.SelectedPath;
                }
            }
        }

        private void btn_OK_Click(object sender, EventArgs e)
        {
            if (!File.Exists(txt_File.Text))
            {
                MessageBox.Show("请选择合同策划包文件");
                return;
            }
            if (!Directory.Exists(txt_WorkPath.Text))
            {
                MessageBox.Show("请选择工作目录");
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
            OpenObjectEvent?.Invoke(txt_File.Text, txt_WorkPath.Text);
        }
    }
}
