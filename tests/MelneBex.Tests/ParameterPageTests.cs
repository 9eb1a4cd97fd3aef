using System.Linq;
using System.Windows.Forms;
using MelneBex.Forms;
using MelneBex.model;
using Xunit;

namespace MelneBex.Tests
{
    /// <summary>
    /// Parameter pages against the board stand-in: opening a page, a single write, a read back and
    /// the board's answer shown as a tip.
    /// </summary>
    public class ParameterPageTests
    {
        [Fact]
        public void ScaledCurrentIsShownInTenthsAndAnOutOfRangeWriteShowsTheBoardsLimit()
        {
            using (var s = new BoardSession())
            {
                var box = s.Get<TextBox>("txt_CH_OC_Protect");
                Open(s, 3);
                s.Assert(() => box.Text != "" && s.Get<TextBox>("txtBatchSocEJGJ").Text != "", "current page filled on opening");

                box.Text = "123.4";
                Write(s, "btn_CH_OC_Protect_write_Click", "正常");
                s.Click("btn_CH_OC_Protect_read_Click");
                s.Assert(() => box.Text == "123.4" && s.Get<TextBox>("txtBatchCDGLBH").Text == "123.4", "tenths read back");

                box.Text = "600";
                Write(s, "btn_CH_OC_Protect_write_Click", "充电过流保护 大于最大值,当前允许最大值为【500.000】");
            }
        }

        [Fact]
        public void TemperatureIsShownSigned()
        {
            using (var s = new BoardSession())
            {
                var box = s.Get<TextBox>("txt_Pack_CH_UT_Warning");
                Open(s, 2);
                s.Assert(() => box.Text != "" && s.Get<TextBox>("txtBatchGWCDBH").Text != "", "temperature page filled on opening");

                box.Text = "-5";
                Write(s, "btn_Pack_CH_UT_Warning_write_Click", "正常");
                s.Click("btn_Pack_CH_UT_Warning_read_Click");
                s.Assert(() => box.Text == "-5" && s.Get<TextBox>("txtBatchCDDWGJ").Text == "-5", "negative temperature read back");
            }
        }

        [Fact]
        public void TextFieldsAndTheActivationCodeAreReadBackAsWritten()
        {
            using (var s = new BoardSession())
            {
                Open(s, 8);
                s.Assert(() => s.Get<TextBox>("txt_HD_Version1").Text == "BMS-HW-V2.1" && s.Get<TextBox>("txt_ActiveCode").Text.Count(c => c == '.') == 15, "calibration page filled on opening");

                var id = s.Get<TextBox>("txt_PACK_ID");
                id.Text = "PACK-0042";
                Write(s, "btn_PACK_ID_write_Click", "设置成功,点击【");
                s.Click("btn_PACK_ID_read_Click");
                s.Assert(() => id.Text == "PACK-0042" && s.Get<TextBox>("txtBatchDCID").Text == "PACK-0042", "pack ID read back");

                var code = s.Get<TextBox>("txt_ActiveCode");
                code.Text = "1.2.3.4.5.6.7.8.9.10.11.12.13.14.15.255";
                Write(s, "btn_txt_ActiveCode_write_Click", "正常");
                s.Click("btn_ActiveCode_read_Click");
                s.Assert(() => code.Text == "1.2.3.4.5.6.7.8.9.10.11.12.13.14.15.255", "activation code read back");
            }
        }

        [Fact]
        public void SystemPagePasswordsAreWrittenAsTextAloneAndWithTheWholePage()
        {
            using (var s = new BoardSession())
            {
                try
                {
                    s.Get<TextBox>("txt_alltime_auth4").Text = "45678901";
                    s.Click("btn_Lv4AuthVerify_Click");
                    s.Assert(() => s.Get<Label>("lb_CurrAuthLv").Text == "4", "level 4");
                    var lv1 = s.Get<TextBox>("txt_Lv1AuthPwd1");
                    var lv5 = s.Get<TextBox>("txt_Lv5AuthPwd1");
                    var standby = s.Get<TextBox>("txt_Auto_Stand_Time");
                    Open(s, 6);
                    s.Assert(() => standby.Text != "" && lv5.Text == "56789012", "system page and passwords filled on opening");

                    lv1.Text = "24681357";
                    Write(s, "btn_Lv1AuthPwd1_write_Click", "正常");
                    s.Click("btn_xtcs_All_read_Click");
                    s.Assert(() => lv1.Text == "24681357", "level-1 password read back");

                    standby.Text = "600";
                    lv5.Text = "97531864";
                    Write(s, "btn_xtcs_All_write_Click", "正常");
                    s.Click("btn_xtcs_All_read_Click");
                    s.Assert(() => standby.Text == "600" && lv5.Text == "97531864" && lv1.Text == "24681357", "whole page read back");
                }
                finally
                {
                    s.Click("btn_RetSetBMS_Click");
                    s.Pump(500);
                }
            }
        }

        [Fact]
        public void CellularPageIsFilledAndKeptInTheModel()
        {
            using (var s = new BoardSession())
            {
                Open(s, 9);
                var server = s.Get<TextBox>("txt_gprsinfo_hserver");
                s.Assert(() => s.Get<TextBox>("txt_runtimes").Text != "" && server.Text != "" && s.Get<Control>("txt_gprs_IMEINumber").Text == "867530012345678", "cellular page and module information filled on opening");
                Assert.Equal(server.Text, s.Get<GprsDataModel>("gprsData").Home_Server);

                var port = s.Get<TextBox>("txt_gps_port");
                port.Text = "8123";
                Write(s, "btn_gps_port_write_Click", "正常");
                s.Click("btn_gps_port_read_Click");
                s.Assert(() => port.Text == "8123" && s.Get<GprsDataModel>("gprsData").Gprs_Port == 8123, "port read back");
            }
        }

        [Fact]
        public void AWrongEntryShowsTheInputErrorAndSendsNothing()
        {
            using (var s = new BoardSession())
            {
                s.Get<TextBox>("txt_CH_OC_Protect").Text = "abc";
                Write(s, "btn_CH_OC_Protect_write_Click", "设置值输入不符合要求");
                s.Get<TextBox>("txt_PACK_ID").Text = "";
                Write(s, "btn_PACK_ID_write_Click", "设置值输入不符合要求");
                s.Pump(1000);
                Assert.Equal("设置值输入不符合要求", Tip());
            }
        }

        /// <summary>
        /// Clicks a write button and waits for the tip that follows, starting with tip (older tips are closed).
        /// </summary>
        private static void Write(BoardSession s, string handler, string tip)
        {
            foreach (var open in Application.OpenForms.OfType<FrmTips>().ToList())
                open.Close();
            s.Click(handler);
            s.Assert(() => Tip().StartsWith(tip), "tip " + tip);
            s.Pump(200);
        }

        /// <summary>
        /// Selects a page as a click on its tab does (the tab control needs its handle for that).
        /// </summary>
        private static void Open(BoardSession s, int page)
        {
            var tabs = s.Get<TabControl>("tabControl1");
            tabs.CreateControl();
            var handle = tabs.Handle;
            tabs.SelectedIndex = page;
        }

        private static string Tip()
        {
            return Application.OpenForms.OfType<FrmTips>().Select(t => t.Controls["lblMsg"].Text).LastOrDefault() ?? "";
        }
    }
}
