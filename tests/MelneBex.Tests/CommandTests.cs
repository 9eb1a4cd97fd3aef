using System.Windows.Forms;
using Xunit;

namespace MelneBex.Tests
{
    /// <summary>
    /// Board commands (function 0x51) and the pack statistics, through Form1 against the board.
    /// </summary>
    public class CommandTests
    {
        [Fact]
        public void ChargeMosOffShowsOnTheHomePageWithTheBoardsResult()
        {
            using (var s = new BoardSession())
            {
                s.Click("btn_ChargingMOS_FClose_Click");
                s.Assert(() => BoardSession.Tip() == "正常", "result 0x00 shown as a success tip");
                s.Assert(() => s.Get<Label>("lbl_cdMOS").Text == "手动关闭", "charge MOS shown off by command");
                s.Click("btn_ChargingMOS_NClose_Click");
                s.Assert(() => s.Get<Label>("lbl_cdMOS").Text != "手动关闭", "charge MOS on again");
            }
        }

        [Fact]
        public void StatisticsPageShowsTheFactoryPackIdAndTheBoardsCountersAndClearingZeroesThem()
        {
            using (var s = new BoardSession())
            {
                s.Click("btn_ReturnFactorySet_Click");
                s.Assert(() => BoardSession.Tip() == "正常", "factory values restored");
                var tabs = s.Get<TabControl>("tabControl1");
                tabs.SelectedIndex = 6;
                s.Click("tabControl1_SelectedIndexChanged");
                s.Assert(() => s.Get<Label>("lb_PACK_ID").Text == "LFP16S100AH-0001", "factory pack ID shown");
                Assert.NotEqual("0", s.Get<TextBox>("txt_Pack_CH_NUM").Text);
                s.Click("btn_ClearDefendTimes_Click");
                s.Assert(() => BoardSession.Tip() == "正常", "counters cleared");
                s.Click("tabControl1_SelectedIndexChanged");
                s.Assert(() => s.Get<TextBox>("txt_Pack_Cyc_NUM").Text == "0", "cycle count cleared");
            }
        }
    }
}
