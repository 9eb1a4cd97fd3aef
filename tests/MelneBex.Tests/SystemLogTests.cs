using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace MelneBex.Tests
{
    /// <summary>
    /// The board's system log read page by page through Form1 (20 records a page).
    /// </summary>
    public class SystemLogTests
    {
        [Fact]
        public void PagesShowTheBoardsRecordsAndAPastTheLastOneEndsQuickly()
        {
            using (var s = new BoardSession())
            {
                var grid = s.Get<DataGridView>("dgv_syslog");
                var page = s.Get<GroupBox>("gb_SystemLog");
                s.Click("btn_ClearSysLog_Click");
                s.Assert(() => BoardSession.Tip() == "正常", "log cleared");
                for (int i = 0; i < 11; i++)
                {
                    s.Click("btn_ChargingMOS_FClose_Click");
                    s.Click("btn_ChargingMOS_NClose_Click");
                }

                s.Click("btnFirst_Click");
                s.Assert(() => grid.Rows.Count == 20, "first page filled");
                Assert.Equal("第1页", page.Text);
                Assert.Equal("1", grid.Rows[0].Cells[0].Value.ToString());
                Assert.Equal("控制充电开关1", grid.Rows[0].Cells[2].Value);
                string voltage = (string)grid.Rows[0].Cells[3].Value;
                Assert.Matches(@"^总压:\d+\.\d{3}$", voltage);
                Assert.InRange(decimal.Parse(voltage.Substring(3), CultureInfo.InvariantCulture), 40m, 60m);

                s.Click("btnNext_Click");
                s.Assert(() => !s.Get<Timer>("syslog_timer").Enabled, "page read ends past the last record", 3000);
                Assert.Equal("第2页", page.Text);
                Assert.Equal(new[] { "21", "22" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value.ToString()));

                s.Click("btnPre_Click");
                s.Click("btnPre_Click");
                Assert.Equal("第1页", page.Text);
                s.Assert(() => grid.Rows.Count == 20, "first page again");

                s.Get<TextBox>("text_sysaddress").Text = "21";
                s.Click("btn_RequestSyslog_Click");
                s.Assert(() => grid.Rows.Count == 1, "one record read");
                Assert.Equal("22", grid.Rows[0].Cells[0].Value.ToString());
                Assert.Equal("充电MOS开", grid.Rows[0].Cells[2].Value);
            }
        }
    }
}
