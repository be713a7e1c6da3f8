using System;
using System.Drawing;
using System.Windows.Forms;
using TELVONIA.Common;
using TXTextControl;

namespace TELVONIA.FormUI
{
    /// <summary>
    /// 查找和替换窗口（"查找" 或 "替换" 模式）
    /// </summary>
    public class FindAndReplace : Form
    {
        private TextControl textControl;

        private Label lbl_Find;
        private TextBox txt_Find;
        private Label lbl_Replace;
        private TextBox txt_Replace;
        private Button btn_FindNext;
        private Button btn_Replace;
        private Button btn_ReplaceAll;
        private Button btn_Close;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="textControl">要查找的文档</param>
        /// <param name="type">"查找" 或 "替换"</param>
        public FindAndReplace(TextControl textControl, string type)
        {
            this.textControl = textControl;
            InitializeComponent();
            ChangeType(type);
        }

        /// <summary>
        /// 切换查找/替换模式
        /// </summary>
        /// <param name="type">"查找" 或 "替换"</param>
        public void ChangeType(string type)
        {
            bool replace = type == "替换";
            Text = replace ? "替换" : "查找";
            lbl_Replace.Visible = replace;
            txt_Replace.Visible = replace;
            btn_Replace.Visible = replace;
            btn_ReplaceAll.Visible = replace;
        }

        /// <summary>
        /// 从当前选中内容之后查找下一处（到末尾后从头再找一次），找到则选中
        /// </summary>
        /// <returns>是否找到</returns>
        private bool FindNext()
        {
            string find = txt_Find.Text;
            if (find.Length == 0)
            {
                return false;
            }
            string text = textControl.Text;
            int from = textControl.Selection.Start + textControl.Selection.Length;
            int index = from <= text.Length ? text.IndexOf(find, from, StringComparison.Ordinal) : -1;
            if (index < 0)
            {
                index = text.IndexOf(find, StringComparison.Ordinal);
            }
            if (index < 0)
            {
                MessageBox.Show(string.Format("找不到“{0}”。", find), Text);
                return false;
            }
            textControl.Select(index, find.Length);
            return true;
        }

        /// <summary>
        /// 替换当前选中的匹配内容，再查找下一处
        /// </summary>
        private void ReplaceOne()
        {
            string find = txt_Find.Text;
            if (find.Length == 0)
            {
                return;
            }
            if (textControl.Selection.Length == find.Length && textControl.Selection.Text == find)
            {
                textControl.Selection.Text = txt_Replace.Text;
            }
            FindNext();
        }

        /// <summary>
        /// 全部替换（一次撤销）
        /// </summary>
        /// <returns>替换的处数</returns>
        private int ReplaceAll()
        {
            string find = txt_Find.Text;
            string replace = txt_Replace.Text;
            int count = 0;
            if (find.Length == 0)
            {
                return count;
            }
            int from = 0;
            textControl.BeginUndoAction("replaceAll");
            try
            {
                while (true)
                {
                    string text = textControl.Text;
                    int index = from <= text.Length ? text.IndexOf(find, from, StringComparison.Ordinal) : -1;
                    if (index < 0)
                    {
                        break;
                    }
                    textControl.Select(index, find.Length);
                    textControl.Selection.Text = replace;
                    if (textControl.Text == text)
                    {
                        // 未能替换（如锁定的域）则跳过
                        from = index + find.Length;
                    }
                    else
                    {
                        from = index + replace.Length;
                        count++;
                    }
                }
            }
            finally
            {
                textControl.EndUndoAction();
            }
            return count;
        }

        private void btn_FindNext_Click(object sender, EventArgs e)
        {
            try
            {
                FindNext();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                LogHelper.Log(LogTypeEnum.ERROR, "FindAndReplace-btn_FindNext_Click", "", "1", "", "", ex);
            }
        }

        private void btn_Replace_Click(object sender, EventArgs e)
        {
            try
            {
                ReplaceOne();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                LogHelper.Log(LogTypeEnum.ERROR, "FindAndReplace-btn_Replace_Click", "", "1", "", "", ex);
            }
        }

        private void btn_ReplaceAll_Click(object sender, EventArgs e)
        {
            try
            {
                int count = ReplaceAll();
                MessageBox.Show(string.Format("已替换 {0} 处。", count), Text);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                LogHelper.Log(LogTypeEnum.ERROR, "FindAndReplace-btn_ReplaceAll_Click", "", "1", "", "", ex);
            }
        }

        private void InitializeComponent()
        {
            lbl_Find = new Label();
            txt_Find = new TextBox();
            lbl_Replace = new Label();
            txt_Replace = new TextBox();
            btn_FindNext = new Button();
            btn_Replace = new Button();
            btn_ReplaceAll = new Button();
            btn_Close = new Button();

            lbl_Find.Text = "查找内容:";
            lbl_Find.Location = new Point(12, 15);
            lbl_Find.AutoSize = true;
            txt_Find.Name = "txt_Find";
            txt_Find.Location = new Point(80, 12);
            txt_Find.Width = 200;

            lbl_Replace.Text = "替换为:";
            lbl_Replace.Location = new Point(12, 45);
            lbl_Replace.AutoSize = true;
            txt_Replace.Name = "txt_Replace";
            txt_Replace.Location = new Point(80, 42);
            txt_Replace.Width = 200;

            btn_FindNext.Text = "查找下一个";
            btn_FindNext.Name = "btn_FindNext";
            btn_FindNext.Location = new Point(295, 10);
            btn_FindNext.Size = new Size(85, 25);
            btn_FindNext.Click += btn_FindNext_Click;

            btn_Replace.Text = "替换";
            btn_Replace.Name = "btn_Replace";
            btn_Replace.Location = new Point(295, 40);
            btn_Replace.Size = new Size(85, 25);
            btn_Replace.Click += btn_Replace_Click;

            btn_ReplaceAll.Text = "全部替换";
            btn_ReplaceAll.Name = "btn_ReplaceAll";
            btn_ReplaceAll.Location = new Point(295, 70);
            btn_ReplaceAll.Size = new Size(85, 25);
            btn_ReplaceAll.Click += btn_ReplaceAll_Click;

            btn_Close.Text = "关闭";
            btn_Close.Name = "btn_Close";
            btn_Close.Location = new Point(295, 100);
            btn_Close.Size = new Size(85, 25);
            btn_Close.Click += (s, e) => Close();

            ClientSize = new Size(392, 135);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            AcceptButton = btn_FindNext;
            CancelButton = btn_Close;
            Controls.AddRange(new Control[] { lbl_Find, txt_Find, lbl_Replace, txt_Replace, btn_FindNext, btn_Replace, btn_ReplaceAll, btn_Close });
        }
    }
}
