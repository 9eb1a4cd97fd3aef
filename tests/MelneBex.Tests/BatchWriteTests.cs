using System.Windows.Forms;
using Xunit;

namespace MelneBex.Tests
{
    public class BatchWriteTests
    {
        /// <summary>
        /// The buffer holds one ushort per word, so byte address 144 lands in slot 72; 0xFFFF marks
        /// the slot as not yet answered.
        /// </summary>
        private static ushort ReadWord(BoardSession s, int address)
        {
            var param = s.Get<ushort[]>("UART3_BUF_PARAM");
            param[address / 2] = 0xFFFF;
            s.Call("SendByte", Helper.ReadData(address, 2, 2));
            s.Assert(() => param[address / 2] != 0xFFFF, "read of " + address);
            return param[address / 2];
        }

        [Fact]
        public void BatchWritesTheTickedGroupsAfterLevelFiveAuthAndTheBoardKeepsThem()
        {
            using (var s = new BoardSession())
            {
                s.Click("btnBatchWrite_Click");
                Assert.Equal("请选择要设置的参数类别！", BoardSession.Tip());

                var param = s.Get<ushort[]>("UART3_BUF_PARAM");
                // Slots 0 and 350 (byte 700) are replaced only once InitBatchSet has read both the
                // first and the last group block.
                param[0] = param[700 / 2] = 0xFFFF;
                s.Call("InitBatchSet");
                s.Assert(() => param[0] != 0xFFFF && param[700 / 2] != 0xFFFF, "first and last group blocks read");

                s.Get<Control>("txtBatchAuth5").Text = "56789012";
                s.Get<Control>("txtBatchJHDL").Text = "120";
                s.Get<Control>("txtBatchLTCD").Text = "2100";
                s.Get<Control>("txtBatchLJNZ17").Text = "1.7";
                s.Get<CheckBox>("cbbAutoAuthlv5").Checked = true;
                s.Get<CheckBox>("cbbDCBCS").Checked = true;
                s.Get<CheckBox>("cbbJHCS").Checked = true;
                s.Get<CheckBox>("cbbQTCS").Checked = true;
                s.Click("btnBatchWrite_Click");
                Assert.False(s.Get<Button>("btnBatchWrite").Enabled);
                s.Assert(() => s.Get<Button>("btnBatchWrite").Enabled, "batch ends");
                Assert.Equal("批量设置成功", BoardSession.Tip());
                Assert.False(s.Get<bool>("bBatchWrite"));
                Assert.Equal("5", s.Form.CurrentAuthLevel);
                Assert.Equal(120, ReadWord(s, 144));
                Assert.Equal(2100, ReadWord(s, 378));
                // The box holds 1.7 and the board keeps 17, so this value is sent in tenths.
                Assert.Equal(17, ReadWord(s, 230));
                s.Click("btn_RetSetBMS_Click");
            }
        }

        [Fact]
        public void BatchStopsAtTheGroupTheBoardRejects()
        {
            using (var s = new BoardSession())
            {
                // Empty voltage boxes send 0, below the board's minimum cell over-voltage.
                s.Get<Control>("txtBatchLTCD").Text = "2200";
                s.Get<CheckBox>("cbbDYCS").Checked = true;
                s.Get<CheckBox>("cbbQTCS").Checked = true;
                s.Click("btnBatchWrite_Click");
                s.Assert(() => s.Get<Button>("btnBatchWrite").Enabled, "batch ends");
                Assert.Equal("批量设置失败：电压参数", BoardSession.Tip());
                Assert.False(s.Get<bool>("bBatchWrite"));
                // The voltage group fails on the board's 1500 mV minimum for cell over-voltage, so
                // the word at 378 must not hold the new value.
                Assert.NotEqual(2200, ReadWord(s, 378));
            }
        }

        [Fact]
        public void AWriteCountsOnlyWhenTheEchoMatchesTheFrameWritten()
        {
            using (var s = new BoardSession(connect: false))
            {
                s.Set("bBatchWrite", true);
                s.Set("iBatchFun", 5);
                // The pending frame writes 1, 2, 3, 4 to address 136. The first echo differs in
                // its third byte (9), giving status -1 and leaving the step at 5. The second echo
                // matches, giving status 1 and moving the step from 5 to 6.
                s.Set("BatchWriteDataBuf", Helper.WriteData(136, 4, 0x22, new byte[] { 1, 2, 3, 4 }));
                foreach (byte third in new byte[] { 9, 3 })
                {
                    s.Set("BatchStatus", 0);
                    byte[] echo = new byte[512];
                    Helper.WriteData(136, 4, 0x42, new byte[] { 1, 2, third, 4 }).CopyTo(echo, 0);
                    s.Call("DispatchFrame", echo);
                    byte[] result = new byte[512];
                    Helper.WriteData(0, 4, 0x61, new byte[] { 136, 0, 0, 0 }).CopyTo(result, 0);
                    s.Call("DispatchFrame", result);
                    Assert.Equal(third == 3 ? 1 : -1, s.Get<int>("BatchStatus"));
                    Assert.Equal(third == 3 ? 6 : 5, s.Get<int>("iBatchFun"));
                }
            }
        }
    }
}
