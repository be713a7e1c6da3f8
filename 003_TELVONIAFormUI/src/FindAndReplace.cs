/*
 * Find and replace window for one TextControl, opened by RichTextCommon.Find and Replace in the
 * mode "查找" or "替换" (ChangeType switches it; the replace row and buttons show only in "替换").
 * Searching is an ordinal match in the document text, starting after the current selection and
 * wrapping once to the top; a match is selected. Replace writes the replacement over the selection
 * when it is the match and then finds the next one; replace all runs from the top as one undo step.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TELVONIA.Common;
using TXTextControl;

namespace TELVONIA.FormUI
{
    public class FindAndReplace : Form
    {
        private TextControl textControl;

        private Label lblFind;
        private TextBox txtFind;
        private Label lblReplace;
        private TextBox txtReplace;
        private Button btnFindNext;
        private Button btnReplace;
        private Button btnReplaceAll;
        private Button btnClose;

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
            lblReplace.Visible = replace;
            txtReplace.Visible = replace;
            btnReplace.Visible = replace;
            btnReplaceAll.Visible = replace;
        }

        /// <summary>
        /// 从当前选中内容之后查找下一处（到末尾后从头再找一次），找到则选中
        /// </summary>
        /// <returns>是否找到</returns>
        public bool FindNext()
        {
            string find = txtFind.Text;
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
        public void ReplaceOne()
        {
            string find = txtFind.Text;
            if (find.Length == 0)
            {
                return;
            }
            if (textControl.Selection.Length == find.Length && textControl.Selection.Text == find)
            {
                textControl.Selection.Text = txtReplace.Text;
            }
            FindNext();
        }

        /// <summary>
        /// 全部替换（一次撤销）
        /// </summary>
        /// <returns>替换的处数</returns>
        public int ReplaceAll()
        {
            string find = txtFind.Text;
            string replace = txtReplace.Text;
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
                        // Not replaced (a locked field, for example): skip this occurrence.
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

        private void btnFindNext_Click(object sender, EventArgs e)
        {
            try
            {
                FindNext();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                LogHelper.Log(LogTypeEnum.ERROR, "FindAndReplace-FindNext", "", "1", "", "", ex);
            }
        }

        private void btnReplace_Click(object sender, EventArgs e)
        {
            try
            {
                ReplaceOne();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                LogHelper.Log(LogTypeEnum.ERROR, "FindAndReplace-Replace", "", "1", "", "", ex);
            }
        }

        private void btnReplaceAll_Click(object sender, EventArgs e)
        {
            try
            {
                int count = ReplaceAll();
                MessageBox.Show(string.Format("已替换 {0} 处。", count), Text);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                LogHelper.Log(LogTypeEnum.ERROR, "FindAndReplace-ReplaceAll", "", "1", "", "", ex);
            }
        }

        private void InitializeComponent()
        {
            lblFind = new Label();
            txtFind = new TextBox();
            lblReplace = new Label();
            txtReplace = new TextBox();
            btnFindNext = new Button();
            btnReplace = new Button();
            btnReplaceAll = new Button();
            btnClose = new Button();

            lblFind.Text = "查找内容:";
            lblFind.Location = new Point(12, 15);
            lblFind.AutoSize = true;
            txtFind.Name = "txtFind";
            txtFind.Location = new Point(80, 12);
            txtFind.Width = 200;

            lblReplace.Text = "替换为:";
            lblReplace.Location = new Point(12, 45);
            lblReplace.AutoSize = true;
            txtReplace.Name = "txtReplace";
            txtReplace.Location = new Point(80, 42);
            txtReplace.Width = 200;

            btnFindNext.Text = "查找下一个";
            btnFindNext.Name = "btnFindNext";
            btnFindNext.Location = new Point(295, 10);
            btnFindNext.Size = new Size(85, 25);
            btnFindNext.Click += btnFindNext_Click;

            btnReplace.Text = "替换";
            btnReplace.Name = "btnReplace";
            btnReplace.Location = new Point(295, 40);
            btnReplace.Size = new Size(85, 25);
            btnReplace.Click += btnReplace_Click;

            btnReplaceAll.Text = "全部替换";
            btnReplaceAll.Name = "btnReplaceAll";
            btnReplaceAll.Location = new Point(295, 70);
            btnReplaceAll.Size = new Size(85, 25);
            btnReplaceAll.Click += btnReplaceAll_Click;

            btnClose.Text = "关闭";
            btnClose.Name = "btnClose";
            btnClose.Location = new Point(295, 100);
            btnClose.Size = new Size(85, 25);
            btnClose.Click += (s, e) => Close();

            ClientSize = new Size(392, 135);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            AcceptButton = btnFindNext;
            CancelButton = btnClose;
            Controls.AddRange(new Control[] { lblFind, txtFind, lblReplace, txtReplace, btnFindNext, btnReplace, btnReplaceAll, btnClose });
        }
    }
}
