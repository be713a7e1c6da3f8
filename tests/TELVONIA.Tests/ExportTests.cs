/*
 * Exercises the main window's export, upload, refresh, new-project and editor helper paths on a
 * contract imported from the shared server. The private click handlers are invoked through
 * Private.Call with a null sender and null arguments. Each path is checked by what it produces:
 * PDFs inspected with the pdftotext, pdfinfo and pdfimages command-line tools, an unzipped
 * package's JSON, values stored on the server, saved project files, RTF text and editor state.
 * Each test imports its own MainFrame inside a using block. The upload test kills the shared
 * server and moves a freshly started one into the fixture, so later tests in the collection still
 * have a server.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using _SoltaNo.Base.Help;
using DevExpress.XtraBars.Docking2010.Views.Tabbed;
using Newtonsoft.Json;
using TELVONIA.Common;
using TELVONIA.Common.DTO;
using TELVONIA.ContractSoft;
using TELVONIA.FormUI;
using Xunit;

namespace TELVONIA.Tests
{
    [Collection("Server")]
    public class ExportTests
    {
        /// <summary>
        /// The collection fixture shared by every test in the Server collection.
        /// </summary>
        private readonly ServerFixture server;

        public ExportTests(ServerFixture server)
        {
            this.server = server;
        }

        private static string Tool(string exe, string args)
        {
            // Runs a command-line tool without a shell and captures its standard output.
            using (Process p = Process.Start(new ProcessStartInfo(exe, args) { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                // Output is read to the end before WaitForExit, because waiting first could block
                // if the tool fills the output pipe.
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return output;
            }
        }

        /// <summary>
        /// 导出PDF / 过程PDF past their save dialog: Print inside a WaitFormTY, as the handlers run it.
        /// </summary>
        private static string ExportPdf(MainFrame frame, bool process)
        {
            string path = Path.Combine(Paths.NewFolder(), "contract.pdf");
            // The dialog's file name is preset to a path in a new folder, and this helper returns
            // that path.
            Private.Get<SaveFileDialog>(frame, "saveFileDialog1").FileName = path;
            // This flag chooses between the final PDF and the process PDF.
            Private.Set(frame, "isProcessPDF", process);
            WaitFormTY loading = new WaitFormTY(() => Private.Call(frame, "Print"), 0, "请稍后", "正在导出PDF文件...");
            // The wait form is placed in the frame's loading field before it is shown, as the
            // handlers do.
            Private.Set(frame, "loading", loading);
            Dialogs.Run(() => loading.ShowDialog());
            // The wait form must close with OK.
            Assert.Equal(DialogResult.OK, loading.DialogResult);
            return path;
        }

        private static List<string> Upload(MainFrame frame)
        {
            // Returns the texts of the windows the upload shows.
            return Dialogs.Run(() => Private.Call(frame, "barbtn_UploadData_ItemClick", null, null));
        }

        [Fact]
        public void PdfHoldsFieldValuesWithQrCodeAndWatermarkOnEveryPageButProcessPdfHasNone()
        {
            using (MainFrame frame = Project.Import(server))
            {
                // Both kinds of PDF are exported from the same frame, the final one first.
                string final = ExportPdf(frame, false), process = ExportPdf(frame, true);
                foreach (string pdf in new[] { final, process })
                {
                    // The field values must appear as text in both PDFs.
                    string text = Tool("pdftotext", "\"" + pdf + "\" -");
                    Assert.Contains("滨江市城市建设投资有限公司", text);
                    Assert.Contains("12580000.00", text);
                    Assert.Contains("2024年02月20日 10:30:00", text);
                }
                int pages = int.Parse(Regex.Match(Tool("pdfinfo", "\"" + final + "\""), @"Pages:\s+(\d+)").Groups[1].Value);
                // pdfimages -list prints two header lines and then one row per image: page,
                // number, type, width, height and more. Rows are split on spaces and kept only
                // when the type is image, so r[3] is the width and r[4] the height.
                string[][] images = Tool("pdfimages", "-list \"" + final + "\"").Split('\n').Skip(2)
                    .Select(l => l.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)).Where(r => r.Length > 4 && r[2] == "image").ToArray();
                Size watermark = Image.FromFile(Path.Combine(Paths.Output, "Content", "Icons", "Watermark.png")).Size;
                Assert.True(pages > 1);
                // Each page has one 70 by 70 image and one image the size of the watermark file.
                Assert.Equal(pages, images.Count(r => r[3] == "70" && r[4] == "70"));
                Assert.Equal(pages, images.Count(r => r[3] == watermark.Width.ToString() && r[4] == watermark.Height.ToString()));
                // The process PDF's list has only its two header lines, so it contains no images.
                Assert.Equal(2, Tool("pdfimages", "-list \"" + process + "\"").Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).Length);
            }
        }

        [Fact]
        public void ElementsExportIsCthtysPackageOfTheFieldValues()
        {
            using (MainFrame frame = Project.Import(server))
            {
                Project.Field(20004).Text = "400";
                TELVONIA.Common.FieldInfo gq = TXBuilder.xmlFields.Single(f => f.number == 20004);
                // Adds a second entry with 20004's domain name but number 20005. The export still
                // yields 12 keys and keeps 400 for that name, so the duplicate neither adds a key
                // nor overwrites the value.
                TXBuilder.xmlFields.Add(new TELVONIA.Common.FieldInfo { domainName = gq.domainName, number = 20005 });
                string folder = Paths.NewFolder();
                // The folder dialog is preset, so the export lands in a fresh folder that holds
                // only this package.
                Private.Get<FolderBrowserDialog>(frame, "folderBrowserDialog1").SelectedPath = folder;
                List<string> shown = Dialogs.Run(() => Private.Call(frame, "barbtn_HistoryData_ItemClick", null, null));
                string package = Directory.GetFiles(folder, "*.CTHTYS").Single();
                // The last window shown reports success and the path.
                Assert.StartsWith("导出成功！路径：", shown.Last());

                // The package is a zip opened with TXBuilder.packageKey, and it holds exactly one
                // JSON file.
                string json = File.ReadAllText(Directory.GetFiles(Project.Unzip(package, TXBuilder.packageKey), "*.json").Single());
                ExportJsonData data = JsonConvert.DeserializeObject<ExportJsonData>(json);
                Assert.Equal(Project.Item, data.ProjectPackageItemguid);
                Assert.Equal(Project.Template, data.ContractTemplateAguid);
                Assert.Equal(12, data.contractKeyContent.Count);
                Assert.Equal("400", data.contractKeyContent["gq"]);
                Assert.Equal("按月进度付款", data.contractKeyContent["fkfs"]);
            }
        }

        [Fact]
        public void UploadPostsFieldValuesAndShowsServerErrorOrNetworkMessage()
        {
            using (MainFrame frame = Project.Import(server))
            {
                Project.Field(20001).Text = "回传的发包人";
                Assert.Equal(new[] { "回传成功！" }, Upload(frame));
                // Reads back what the server stored for this package item through ApiHelper's
                // contract-content address.
                FieldDataDTO stored = JsonConvert.DeserializeObject<FieldDataDTO>(HttpHelp.Get(ApiHelper.GetContractContentConnections(),
                    new Dictionary<string, string> { { "packageItemAguid", Project.Item } }));
                Assert.Equal("回传的发包人", stored.Data["fbr"]);
                // The server stores date-time values in year-month-day hour:minute:second form,
                // not in the field's display form.
                Assert.Equal("2024-02-20 10:30:00", stored.Data["qdsj"]);
                Assert.Equal(12, stored.Data.Count);

                // An empty GUID as the bid ID makes the server reject the upload, and its error
                // text is shown.
                TXBuilder.bidGuid = Guid.Empty.ToString();
                Assert.Equal(new[] { "合同项不存在：" + Guid.Empty }, Upload(frame));

                // The fixture's private server process is killed to force a network failure.
                Process running = Private.Get<Process>(server, "server");
                running.Kill();
                running.WaitForExit();
                try
                {
                    Assert.Equal(new[] { "回传数据出错,请检查网络资源或联系系统管理员！" }, Upload(frame));
                }
                finally
                {
                    // Started again on a fresh store, which also drops the upload above.
                    ServerFixture restarted = new ServerFixture();
                    // The new process and store are moved into the shared fixture, so the other
                    // tests in the collection keep a live server.
                    Private.Set(server, "server", Private.Get<Process>(restarted, "server"));
                    Private.Set(server, "Store", restarted.Store);
                }
            }
        }

        [Fact]
        public void RefreshSavesThenReloadsWithServerValues()
        {
            string work = Paths.NewFolder();
            using (MainFrame frame = Project.Import(server, work))
            {
                Project.Field(20001).Text = "本地改动";
                // An extra tab is added so the test can see Save All close it, leaving one
                // document.
                Private.Get<TabbedView>(frame, "tabbedView1").AddDocument(new Panel());
                Assert.Empty(Dialogs.Run(() => Private.Call(frame, "barbtn_SaveAll_ItemClick", null, null)));
                Assert.Single(Private.Get<TabbedView>(frame, "tabbedView1").Documents);
                Dialogs.Pump();
                // The local change reached the saved project file before the reload.
                Assert.Contains(">本地改动</field>", Project.SavedText(Directory.GetFiles(work, "*.htproj").Single()));
                Assert.Equal("Create", TXBuilder.openType);
                // After the reload the field holds the server's value again, and the project
                // counts as unsaved.
                Assert.Equal("滨江市城市建设投资有限公司", Project.Field(20001).Text);
                Assert.False(TXBuilder.project.isSaved);
            }
        }

        [Fact]
        public void WordExportIsRtfWithFieldsAsPlainText()
        {
            using (MainFrame frame = Project.Import(server))
            {
                string doc = Path.Combine(Paths.NewFolder(), "contract");
                TXBuilder.project.ProjectName = doc;
                SaveFileDialog dialog = Private.Get<SaveFileDialog>(frame, "saveFileDialog1");
                // FileDialog keeps its Save button in the non-public openSaveButton field.
                // Clicking it from the window handler accepts the name built from ProjectName.
                Button save = (Button)typeof(FileDialog).GetField("openSaveButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
                Assert.Empty(Dialogs.Run(() => Private.Call(frame, "bartn_ExportDoc_ItemClick", null, null), f =>
                {
                    save.PerformClick();
                    return DialogResult.None;
                }));
                // The file is written at the project name plus .doc.
                string rtf = File.ReadAllText(doc + ".doc");
                Assert.StartsWith(@"{\rtf1", rtf);
                // The field value appears exactly once in the RTF.
                Assert.Single(Regex.Matches(rtf, "BJL-SG-2024-001").Cast<Match>());
                Assert.Contains("12580000.00", rtf);
                // Exporting leaves the field in the editor unchanged.
                Assert.Equal("BJL-SG-2024-001", Project.Field(20003).Text);
            }
        }

        [Fact]
        public void NewProjectDownloadsTemplateAndOpensWithServerValues()
        {
            string toolSets = Path.Combine(Paths.Output, "Template", "ToolSets.xml");
            string zip = Path.Combine(Paths.Output, "Template", "建设工程施工合同_1.0.zip");
            // The template list is kept so that finally can restore it; the downloaded zip is not
            // restored.
            string original = File.ReadAllText(toolSets);
            // An empty template list and a missing zip force New to download the template.
            File.WriteAllText(toolSets, "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<Templates />");
            File.Delete(zip);
            try
            {
                using (MainFrame frame = Project.Import(server))
                {
                    // A window titled 警告 is answered No and any other window is cancelled, so no
                    // project is created, the open type stays Input and nothing is downloaded.
                    Dialogs.Run(() => Private.Call(frame, "barbtn_New_ItemClick", null, null), f => f.Text == "警告" ? DialogResult.No : DialogResult.Cancel);
                    Assert.Equal("Input", TXBuilder.openType);
                    Assert.False(File.Exists(zip));

                    string work = Paths.NewFolder();
                    Private.Get<TabbedView>(frame, "tabbedView1").AddDocument(new Panel());
                    int listed = 0;
                    // On the second run the handler drives only the wizard: it picks the first
                    // listed contract and a new work folder. Every other window is answered No.
                    Dialogs.Run(() => Private.Call(frame, "barbtn_New_ItemClick", null, null), f =>
                    {
                        if (!(f is ProjectWizardForm))
                        {
                            return DialogResult.No;
                        }
                        ListView list = Private.Get<ListView>(f, "lv_Contracts");
                        listed = list.Items.Count;
                        list.Items[0].Selected = true;
                        Private.Get<TextBox>(f, "txt_WorkPath").Text = work;
                        Project.Button(f, "确定").PerformClick();
                        return DialogResult.None;
                    });
                    Dialogs.Pump();
                    // Two contracts were listed. Afterwards the zip exists and ToolSets.xml names
                    // the template's GUID.
                    Assert.Equal(2, listed);
                    Assert.True(File.Exists(zip));
                    Assert.Contains("guid=\"" + Project.Template + "\"", File.ReadAllText(toolSets));
                    Assert.Equal("滨江路道路改造工程_施工合同一标段", TXBuilder.project.fileAsName);
                    Assert.Equal("Create", TXBuilder.openType);
                    // The extra tab is gone once the project opens.
                    Assert.Single(Private.Get<TabbedView>(frame, "tabbedView1").Documents);
                    Assert.Equal("滨江市城市建设投资有限公司", Project.Field(20001).Text);
                    Assert.Equal(Project.Chapters, Project.Nodes(frame, "treeView1"));
                    Assert.True(Project.Enabled(frame, Project.ProjectItems));

                    // Saving reports success once and writes the server value into the project
                    // file.
                    Assert.Equal(new[] { "保存成功！" }, Dialogs.Run(() => Private.Call(frame, "barbtn_Save_ItemClick", null, null)));
                    Assert.Contains(">滨江市城市建设投资有限公司</field>", Project.SavedText(Directory.GetFiles(work, "*.htproj").Single()));
                }
            }
            finally
            {
                File.WriteAllText(toolSets, original);
            }
        }

        [Fact]
        public void RichTextCommonReadsFieldsRemovesPageNumbersInOneUndoAndDrawsQrCodes()
        {
            using (MainFrame frame = Project.Import(server))
            {
                RichTextCommon editor = (RichTextCommon)Private.Call(frame, "GetCurrent");
                string saved = Path.Combine(Paths.NewFolder(), "saved.tx");
                // Counts page-number elements in a fresh save of the editor's document.
                Func<int> pageNumbers = () =>
                {
                    editor.Save(saved);
                    return Regex.Matches(File.ReadAllText(saved), "<pagenumber").Count;
                };
                int before = pageNumbers();
                Assert.True(before > 0);
                // Every page number is removed at once, and a single UnDo brings all of them back,
                // so the removal is one undo step.
                Assert.True(frame.RemovePageNumber());
                Assert.Equal(0, pageNumbers());
                editor.UnDo();
                Assert.Equal(before, pageNumbers());

                List<TELVONIA.Common.FieldInfo> fields = editor.GetTxField(TXBuilder.templateCompressPath);
                // Fields repeat, so their distinct domain names are compared with the template's
                // field list. Each field's id is its number as text.
                Assert.Equal(TXBuilder.xmlFields.Select(f => f.domainName).OrderBy(n => n), fields.Select(f => f.domainName).Distinct().OrderBy(n => n));
                Assert.All(fields, f => Assert.Equal(f.number.ToString(), f.id));

                // A 70-pixel code with a 5-pixel frame measures 70 + 2 × 5 = 80 pixels a side. The
                // test expects the far-right column at x 79 to be black and x 3 to be white.
                Bitmap framed = RichTextCommon.CreateQRCode("http://127.0.0.1/qr?key=1", 70, 5);
                Assert.Equal(new Size(80, 80), framed.Size);
                Assert.Equal(Color.Black.ToArgb(), framed.GetPixel(79, 40).ToArgb());
                Assert.Equal(Color.White.ToArgb(), framed.GetPixel(3, 40).ToArgb());
            }
        }
    }
}
