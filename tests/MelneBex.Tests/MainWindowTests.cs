using System.Windows.Forms;
using Xunit;

namespace MelneBex.Tests
{
    public class MainWindowTests
    {
        [Fact]
        public void MainWindowHasItsThirteenPages()
        {
            using (var form = new Form1())
            {
                var tabs = (TabControl)form.Controls["tabControl1"];
                Assert.Equal(13, tabs.TabPages.Count);
                Assert.NotNull(form.Controls["statusStrip1"]);
            }
        }
    }
}
