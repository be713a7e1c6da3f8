using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Method)]
    internal sealed class ModuleInitializerAttribute : Attribute
    {
    }
}

namespace TELVONIA.Tests
{
    internal static class TestDomain
    {
        /// <summary>
        /// Under Mono, xunit gives the test domain a base folder without the trailing separator that
        /// the program's own domain has and that BaseDirectory + "settings.json" (ToolSets.xml,
        /// ContractSoft.Config) relies on: it is added before any test runs.
        /// </summary>
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Prepare()
        {
            PropertyInfo setupInfo = typeof(AppDomain).GetProperty("SetupInformationNoCopy", BindingFlags.NonPublic | BindingFlags.Instance);
            AppDomainSetup setup = setupInfo != null ? (AppDomainSetup)setupInfo.GetValue(AppDomain.CurrentDomain) : null;
            if (setup != null && !setup.ApplicationBase.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                setup.ApplicationBase += Path.DirectorySeparatorChar;
            }
        }
    }

    /// <summary>
    /// Paths of the build: the test output folder is the program's startup folder (run.sh runs the
    /// xunit console from there), beside Template\, Content\ and settings.json.
    /// </summary>
    public static class Paths
    {
        public static string Output => AppDomain.CurrentDomain.BaseDirectory;

        public static string Root
        {
            get
            {
                DirectoryInfo dir = new DirectoryInfo(Output);
                while (!File.Exists(Path.Combine(dir.FullName, "TELVONIA.sln")))
                {
                    dir = dir.Parent;
                }
                return dir.FullName;
            }
        }

        public static string Configuration => Output.Contains(Path.DirectorySeparatorChar + "Release" + Path.DirectorySeparatorChar) ? "Release" : "Debug";

        public static string NewFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "telvonia-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }
    }

    /// <summary>
    /// The stand-in backend on the port App.config names, with a fresh store for the test run.
    /// </summary>
    public class ServerFixture : IDisposable
    {
        private readonly Process server;
        public readonly string Store = Paths.NewFolder();

        public ServerFixture()
        {
            string exe = Path.Combine(Paths.Root, "stubs", "ContractServer", "bin", Paths.Configuration, "net48", "ContractServer.exe");
            server = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" 18080 \"" + Store + "\"") { UseShellExecute = false, RedirectStandardOutput = true });
            server.OutputDataReceived += (s, e) => { };
            server.BeginOutputReadLine();
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", 18080))
                    {
                        return;
                    }
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            throw new Exception("ContractServer did not start");
        }

        /// <summary>
        /// Writes the planning package of a contract item, as the server's package command does.
        /// </summary>
        public string PlanningPackage(string itemGuid)
        {
            string exe = Path.Combine(Paths.Root, "stubs", "ContractServer", "bin", Paths.Configuration, "net48", "ContractServer.exe");
            string zip = Path.Combine(Paths.NewFolder(), "package.zip");
            using (Process p = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" package " + itemGuid + " \"" + zip + "\" \"" + Store + "\"") { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                p.StandardOutput.ReadToEnd();
                p.WaitForExit();
            }
            return zip;
        }

        public void Dispose()
        {
            if (!server.HasExited)
            {
                server.Kill();
            }
            server.Dispose();
        }
    }

    [CollectionDefinition("Server")]
    public class ServerCollection : ICollectionFixture<ServerFixture>
    {
    }

    /// <summary>
    /// Answers the message boxes and dialogs that a handler shows while it runs on this thread:
    /// each is recorded by its text and closed with the answer given (by default message boxes get
    /// OK and the program's own dialogs are left to close themselves; None leaves a form open).
    /// </summary>
    public static class Dialogs
    {
        public static List<string> Run(Action action, Func<Form, DialogResult> answer = null)
        {
            List<string> shown = new List<string>();
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
                    {
                        DialogResult result = answer != null ? answer(form) : form.GetType().Assembly == typeof(Form).Assembly ? DialogResult.OK : DialogResult.None;
                        if (result == DialogResult.None)
                        {
                            continue;
                        }
                        FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                        shown.Add(text != null ? (string)text.GetValue(form) : form.Text);
                        form.DialogResult = result;
                    }
                };
                timer.Start();
                action();
            }
            return shown;
        }

        public static void Pump(int milliseconds = 200)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }
    }

    /// <summary>
    /// Calls a private member of the program's classes, the way their own handlers do.
    /// </summary>
    public static class Private
    {
        public static object Call(object target, string method, params object[] args)
        {
            MethodInfo info = target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static);
            try
            {
                return info.Invoke(target, args);
            }
            catch (TargetInvocationException ex)
            {
                throw ex.InnerException;
            }
        }

        public static T Get<T>(object target, string field)
        {
            return (T)target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static).GetValue(target);
        }

        public static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static).SetValue(target, value);
        }
    }
}
