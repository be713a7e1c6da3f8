/*
 * Starts the desktop application. It first asks SoftUpdate whether a newer version exists. If one
 * does and the user agrees, it launches the external updater and quits. Otherwise it reads a user
 * account from the command-line arguments, configures log4net and opens MainFrame.
 */
using System;
using System.Windows.Forms;
using TELVONIA.ContractSoft.Service;
using TELVONIA.Common.Security;
using TELVONIA.Common;
using log4net.Config;

using DevExpress.LookAndFeel;

using System.Diagnostics;
using System.Linq;
using DevExpress.XtraEditors;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using TELVONIA;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using System.Net.Http;


namespace TELVONIA.ContractSoft
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {

            // A true result means the updater process was started, so the app exits before any
            // window is created.
            if (checkUpdateLoad())
            {
                Application.Exit();
                return;
            }

            if (args != null && args.Length > 0)
            {
                foreach (var i in args)
                {
                    // For an argument such as "x:abc:d", only the segment after the first colon
                    // ("abc") is decrypted. If several arguments contain a colon, the last one
                    // sets UserAccount.
                    if (i.Contains(":"))
                    {
                        ApiHelper.UserAccount = HelperZEncypt.AESDecrypt(i.Split(':')[1], "USERACCOUNT");
                    }
                }
            }
            XmlConfigurator.Configure();
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainFrame());
        }

        #region 检测升级程序
        /// <summary>
        /// 检测升级程序
        /// </summary>
        /// <returns></returns>
        public static bool checkUpdateLoad()
        {
            var isReload = false;
            SoftUpdate module = new SoftUpdate(Application.ExecutablePath, "MainProgarm");
            try
            {
                if (module.IsUpdate)
                {
                    if (MessageBox.Show("检查到新版本，是否更新？", "版本检查", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        // The replacement is case-sensitive and removes every "program" in the
                        // path, e.g. C:\App\program\ becomes C:\App\.
                        var dir = Application.StartupPath.Replace("program", "");

                        Process p = new Process();
                        p.StartInfo.FileName = "TELVONIA.AutoUpdate.exe";
                        p.StartInfo.WorkingDirectory = dir;
                        p.StartInfo.CreateNoWindow = true;
                        p.Start();
                        isReload = true;
                    }
                    else
                    {
                        isReload = false;
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception thrown inside the try is shown and counted as "no reload", so the
                // application still starts. The SoftUpdate constructor runs before the try, so its
                // exceptions are not caught here.
                MessageBox.Show(ex.Message);
                isReload = false;
            }

            return isReload;
        }
        #endregion
    }
}
