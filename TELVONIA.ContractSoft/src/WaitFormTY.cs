using System;
using System.Drawing;
using System.Windows.Forms;

namespace TELVONIA.ContractSoft
{
    /// <summary>
    /// 等待窗口：显示标题和说明，显示后执行传入的工作；工作负责设置 DialogResult 并关闭窗口
    /// </summary>
    public class WaitFormTY : Form
    {
        private readonly Action work;
        private readonly int delay;

        /// <param name="work">显示后执行的工作</param>
        /// <param name="delay">开始工作前等待的毫秒数</param>
        /// <param name="title">标题</param>
        /// <param name="caption">说明</param>
        public WaitFormTY(Action work, int delay, string title, string caption)
        {
            this.work = work;
            this.delay = delay;
            Text = title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ControlBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(320, 90);
            Controls.Add(new Label { Text = title, Font = new Font(Font, FontStyle.Bold), Location = new Point(20, 15), AutoSize = true });
            Controls.Add(new Label { Text = caption, Location = new Point(20, 45), AutoSize = true });
            Shown += WaitFormTY_Shown;
        }

        private void WaitFormTY_Shown(object sender, EventArgs e)
        {
            Refresh();
            if (delay > 0)
            {
                System.Threading.Thread.Sleep(delay);
            }
            BeginInvoke(work);
        }
    }
}
