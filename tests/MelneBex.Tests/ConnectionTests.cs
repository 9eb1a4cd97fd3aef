using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace MelneBex.Tests
{
    public class ConnectionTests
    {
        [Fact]
        public void OpeningThePortConnectsAtLevelOneAndShowsLiveData()
        {
            using (var s = new BoardSession())
            {
                Assert.Equal("1", s.Get<Label>("lb_CurrAuthLv").Text);
                Assert.Equal("关闭串口", s.Get<Button>("Open_port").Text);
                Assert.False(s.Get<ComboBox>("cmb_port").Enabled);
                Assert.NotEqual("", s.Get<TextBox>("txt_SocId").Text);
                s.Assert(() => s.Get<Label>("lbl_zy").Text.EndsWith("V"), "pack voltage shown");
                s.Assert(() => s.Get<DataGridView>("dgv_CellList").Rows.Count == 4, "16 cells in 4 rows");
                Assert.StartsWith("01:", (string)s.Get<DataGridView>("dgv_CellList").Rows[0].Cells[0].Value);

                s.Click("Open_port_Click");
                Assert.False(s.Get<System.IO.Ports.SerialPort>("serialPort1").IsOpen);
                Assert.Equal("打开串口", s.Get<Button>("Open_port").Text);
                Assert.True(s.Get<ComboBox>("cmb_port").Enabled);
            }
        }

        [Fact]
        public void AutoBaudSearchFindsTheBoardsLineAndConnects()
        {
            using (var s = new BoardSession(connect: false))
            {
                s.Click("btn_AutoBrate_Click");
                s.Assert(() => s.Get<Button>("Open_port").Text == "关闭串口" && s.Get<TextBox>("txt_SocId").Text != "", "connected by the search", 60000);
                Assert.Equal(BoardSession.Port, s.Get<System.IO.Ports.SerialPort>("serialPort1").PortName);
                Assert.True(s.Get<System.IO.Ports.SerialPort>("serialPort1").IsOpen);

                // After one try at the last rate of the list, on the last port, the next step
                // tries that rate again.
                var rates = s.Get<ComboBox>("cmb_botelv");
                rates.SelectedIndex = rates.Items.Count - 1;
                s.Get<ComboBox>("cmb_port").Items.Clear();
                s.Get<ComboBox>("cmb_port").SelectedIndex = s.Get<ComboBox>("cmb_port").Items.Add(BoardSession.Port);
                s.Set("bAutoBrate_flag", true);
                s.Set("iAutoBrateFindTimes", 1);
                s.Call("autoBrate_timer_Tick", null, System.EventArgs.Empty);
                var port = s.Get<System.IO.Ports.SerialPort>("serialPort1");
                s.Assert(() => !s.Get<bool>("bAutoBrate_flag") && port.IsOpen && port.BaudRate == int.Parse(rates.Text), "board found at the last rate");
            }
        }

        [Fact]
        public void ReceivePathDropsAFrameWithABadCrcAndKeepsTheNextOne()
        {
            using (var s = new BoardSession(connect: false))
            {
                byte[] bad = Helper.WriteData(4096, 2, 0x14, new byte[] { 1, 2 });
                bad[bad.Length - 3] ^= 0xFF;
                byte[] good = Helper.WriteData(4096, 2, 0x14, new byte[] { 7, 9 });
                var buffer = s.Get<List<byte>>("receiveBuffer");
                buffer.AddRange(bad);
                buffer.AddRange(good.Take(5));
                Assert.Null(s.Call("NextFrame"));
                buffer.AddRange(good.Skip(5));
                var frame = (byte[])s.Call("NextFrame");
                Assert.Equal(new byte[] { 7, 9 }, new[] { frame[6], frame[7] });
                s.Call("DispatchFrame", frame);
                Assert.Equal("7.9", s.Get<TextBox>("txt_sysid2").Text);
            }
        }
    }
}
