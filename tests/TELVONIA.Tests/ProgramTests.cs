using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using TELVONIA.Common;
using TELVONIA.ContractSoft;
using Xunit;

namespace TELVONIA.Tests
{
    [Collection("Server")]
    public class ProgramTests
    {
        [Fact]
        public void MainWindowOpensWithBothPagesAndProjectItemsDisabled()
        {
            using (MainFrame frame = new MainFrame())
            {
                frame.Show();
                Dialogs.Pump();
                RibbonControl ribbon = Private.Get<RibbonControl>(frame, "ribbonControl1");
                Assert.Equal(new[] { "开始", "编辑" }, ribbon.Pages.Cast<RibbonPage>().Select(p => p.Text).ToArray());
                Assert.True(Private.Get<BarButtonItem>(frame, "barbtn_Upload").Enabled);
                Assert.False(Private.Get<BarButtonItem>(frame, "barbtn_Save").Enabled);
                Assert.False(Private.Get<BarButtonItem>(frame, "bartn_CloseProj").Enabled);
                Assert.False(Private.Get<BarButtonItem>(frame, "barbtn_Image").Enabled);
            }
        }
    }
}
