/*
 * Tests the main window's state at startup, the update check against the server's manifest, and
 * the network-node setting, using the backend that ServerFixture starts for the "Server"
 * collection. Each test reaches the program's private members through Private, answers its modal
 * dialogs through Dialogs.Run, and asserts on controls, recorded message texts and files. Two
 * shared files are rewritten here: update.json in the server store and settings.json in the output
 * folder. Both are restored from their saved text in finally, so a failing assert does not leave
 * them changed for later tests.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using _SoltaNo.Base.Help;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking2010.Views.Tabbed;
using DevExpress.XtraBars.Ribbon;
using Newtonsoft.Json.Linq;
using TELVONIA.Common;
using TELVONIA.ContractSoft;
using Xunit;

namespace TELVONIA.Tests
{
    /// <summary>
    /// xunit runs the tests of one collection one after another. That keeps the shared files, the
    /// single server and the program's static state from being used by two tests at once.
    /// </summary>
    [Collection("Server")]
    public class ProgramTests
    {
        private readonly ServerFixture server;

        public ProgramTests(ServerFixture server)
        {
            this.server = server;
        }

        [Fact]
        public void MainWindowOpensWithBothPagesAndProjectItemsDisabled()
        {
            using (MainFrame frame = new MainFrame())
            {
                // Show and then Pump, so the load handlers run and the ribbon is built before its
                // state is read.
                frame.Show();
                Dialogs.Pump();
                RibbonControl ribbon = Private.Get<RibbonControl>(frame, "ribbonControl1");
                Assert.Equal(new[] { "开始", "编辑" }, ribbon.Pages.Cast<RibbonPage>().Select(p => p.Text).ToArray());
                // With no project loaded, only import is usable; saving, closing the project and
                // the image item are disabled, no tab is open and the chapter tree is empty.
                Assert.True(Private.Get<BarButtonItem>(frame, "barbtn_Upload").Enabled);
                Assert.False(Private.Get<BarButtonItem>(frame, "barbtn_Save").Enabled);
                Assert.False(Private.Get<BarButtonItem>(frame, "bartn_CloseProj").Enabled);
                Assert.False(Private.Get<BarButtonItem>(frame, "barbtn_Image").Enabled);
                Assert.Empty(Private.Get<TabbedView>(frame, "tabbedView1").Documents);
                Assert.Empty(Project.Nodes(frame, "treeView1"));
            }
        }

        [Fact]
        public void UpdateCheckAsksOnlyWhenTheServiceListsANewerVersionAndYesStartsTheUpdater()
        {
            // GetMethod without binding flags finds only public members, and Invoke(null, null)
            // calls it as a static method with no arguments; its bool result is cast below.
            MethodInfo check = typeof(MainFrame).Assembly.GetType("TELVONIA.ContractSoft.Program").GetMethod("checkUpdateLoad");
            string manifest = Path.Combine(server.Store, "update.json");
            // The running executable's own version, so one case lists exactly the installed
            // version.
            string running = AssemblyName.GetAssemblyName(Application.ExecutablePath).Version.ToString();
            Func<string, string> listing = v => "{\"Programs\":[{\"Name\":\"MainProgarm\",\"Version\":\"" + v + "\"}]}";
            string original = File.ReadAllText(manifest);
            try
            {
                // Five manifests: a much newer version, the running one, an older one, a
                // non-numeric one and an empty list. Only the first may bring up the question.
                foreach (string listed in new[] { listing("99.0"), listing(running), listing("0.0.0.1"), listing("x"), "{\"Programs\":[]}" })
                {
                    File.WriteAllText(manifest, listed);
                    bool reload = true;
                    // reload starts as true, so the assert below proves that the check itself
                    // returned false when every dialog is answered No.
                    List<string> shown = Dialogs.Run(() => reload = (bool)check.Invoke(null, null), f => DialogResult.No);
                    Assert.False(reload);
                    // The other four cases show no message at all, not even an error for the
                    // unparsable "x" or the empty list.
                    Assert.Equal(listed.Contains("99.0") ? new[] { "检查到新版本，是否更新？" } : new string[0], shown);
                }

                string log = Path.Combine(Paths.Output, "TELVONIA.AutoUpdate.log");
                // Deleting the log first means that finding it later proves the updater was
                // started by this call.
                File.Delete(log);
                File.WriteAllText(manifest, listing("99.0"));
                bool restart = false;
                Dialogs.Run(() => restart = (bool)check.Invoke(null, null), f => DialogResult.Yes);
                Assert.True(restart);
                // The log appears after the check has returned, so the test polls up to 100 times
                // at 100 ms, about 10 s, before reading it.
                for (int i = 0; i < 100 && !File.Exists(log); i++)
                {
                    Thread.Sleep(100);
                }
                Assert.Contains("TELVONIA.AutoUpdate started", File.ReadAllText(log));
            }
            finally
            {
                File.WriteAllText(manifest, original);
            }
        }

        [Fact]
        public void NetworkSettingsSavesTheChosenNodeAndTheNextRequestGoesThere()
        {
            string settings = Path.Combine(Paths.Output, "settings.json");
            string original = File.ReadAllText(settings);
            try
            {
                using (MainFrame frame = new MainFrame())
                {
                    object current = null;
                    string[] nodes = null;
                    // The handler is called with null sender and arguments. The answer picks
                    // Standby in the form's only ComboBox and clicks 确定, then returns None so Run
                    // leaves the form to close through its own button.
                    Dialogs.Run(() => Private.Call(frame, "bartn_bcwj_ItemClick", null, null), f =>
                    {
                        ComboBox combo = f.Controls.OfType<ComboBox>().Single();
                        current = combo.SelectedItem;
                        nodes = combo.Items.Cast<string>().ToArray();
                        combo.SelectedItem = "Standby";
                        Project.Button(f, "确定").PerformClick();
                        return DialogResult.None;
                    });
                    Assert.Equal("Local", current);
                    Assert.Equal(new[] { "Local", "Standby" }, nodes);
                }
                // The choice is written to settings.json under netWorkNode.
                Assert.Equal("Standby", (string)JObject.Parse(File.ReadAllText(settings))["netWorkNode"]);
                // The next request URL is built from the AppSettings entry for the chosen node, so
                // the change applies without a restart; the GET then proves that node answers.
                string url = ApiHelper.GetProjectItemListConnections();
                Assert.Equal(ConfigurationManager.AppSettings["Standby"] + "/api/ContractEditor/GetProjectItemList", url);
                Assert.Contains("\"success\":true", HttpHelp.Get(url, new Dictionary<string, string>()));
            }
            finally
            {
                File.WriteAllText(settings, original);
            }
        }
    }
}
