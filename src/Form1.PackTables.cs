/*
 * Reads and writes the values of two device parameter tables, each through one read button and one
 * write button tied to a text box and a fixed register address. A read clears the box and sends
 * the request that Helper.ReadData builds for that address; none of these handlers puts the reply
 * into the box. A write checks the box against its own PatternString, parses and scales the text
 * to a 16-bit unsigned integer, turns it into two bytes with BitConverter and sends the frame from
 * Helper.WriteData through SendByte. Table 1 holds eleven SOC-point voltages at addresses 174 to
 * 194, scaled by 1000, plus an unscaled mode value at 196. Table 2 holds fourteen connection
 * resistances at 198 to 224, scaled by 10, and addresses step by 2 from one value to the next.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Data.SqlClient;
using System.Web;
using System.Text.RegularExpressions;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using MelneBex.Forms;


namespace MelneBex
{
    public partial class Form1 : Form
    {

        #region 参数设置

        #region 表1 充电电压和SOC

        /// <summary>
        /// 表1 100%SOC对应电压 读取
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_V_SOC_Tab_100_read_Click(object sender, EventArgs e)
        {
            // Empties the box before the request goes out, so it stays blank until other code
            // writes a reply into it.
            txt_V_SOC_Tab_100.Text = "";
            // Address 174 is the 100% point; the write handler below uses the same 174, so both
            // buttons reach one register.
            SendByte(Helper.ReadData(174, 2, 2));
        }

        /// <summary>
        /// 表1 100%SOC对应电压 设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_V_SOC_Tab_100_write_Click(object sender, EventArgs e)
        {
            // Text that does not match this box's PatternString is rejected before any parsing or
            // sending, so nothing reaches the device.
            if (!Regex.IsMatch(txt_V_SOC_Tab_100.Text, txt_V_SOC_Tab_100.PatternString))
            {
                // GetTextMsg is called twice, once to test for an empty localized text and once to
                // show it; an empty result falls back to the built-in Chinese message.
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }

            try
            {
                decimal num = 0;
                // The TryParse result is ignored: text that passes the pattern but fails to parse
                // leaves num at 0, and 0 is sent. Parsing follows the current culture, so the
                // accepted decimal separator depends on the machine's settings.
                decimal.TryParse(txt_V_SOC_Tab_100.Text, out num);
                // Volts become thousandths: 3.65 gives 3650. The explicit decimal-to-UInt16
                // conversion drops any fraction (3.6555 gives 3655) and throws OverflowException
                // when the truncated result falls outside 0 to 65535, as 65.536 does; the catch
                // below reports it.
                UInt16 value = (UInt16)(num * 1000);
                // GetBytes puts the two bytes in the machine's byte order; on a little-endian PC,
                // 3650 (0x0E42) becomes 0x42 then 0x0E.
                byte[] valuebyte = BitConverter.GetBytes(value);
                // Every write in this file passes the same 2 and 0x22 arguments, so the handlers
                // differ only in the address and the value bytes.
                byte[] bytes = Helper.WriteData(174, 2, 0x22, valuebyte);
                SendByte(bytes);
            }
            catch (Exception ex)
            {
                // Any exception from the conversion, the frame building or the send appears as its
                // message in an error tip, and the box keeps its text.
                FrmTips.ShowTipsError(this, ex.Message.ToString());
            }
        }

        /// <summary>
        /// 表1 90%SOC对应电压 读取
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
         private void btn_V_SOC_Tab_90_read_Click(object sender, EventArgs e)
        {
            // Clears the 90% box so a value from an earlier read does not stay visible while the
            // request is pending.
            txt_V_SOC_Tab_90.Text = "";
            // Address 176 is 2 above the 100% point at 174.
            SendByte(Helper.ReadData(176, 2, 2));
        }

        /// <summary>
        /// 表1 90%SOC对应电压(V)) 设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_V_SOC_Tab_90_write_Click(object sender, EventArgs e)
        {
            // Validation runs outside the try block, so only the conversion and the send are
            // covered by the catch.
            if (!Regex.IsMatch(txt_V_SOC_Tab_90.Text, txt_V_SOC_Tab_90.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }

            try
            {
                decimal num = 0;
                decimal.TryParse(txt_V_SOC_Tab_90.Text, out num);
                // Example: 3.40 gives 3400 (0x0D48), which goes out as bytes 0x48, 0x0D on a
                // little-endian PC.
                UInt16 value = (UInt16)(num * 1000);
                byte[] valuebyte = BitConverter.GetBytes(value);
                // This address must stay equal to the one in the 90% read handler, or reading and
                // writing would reach different registers.
                byte[] bytes = Helper.WriteData(176, 2, 0x22, valuebyte);
                SendByte(bytes);
            }
            catch (Exception ex)
            {
                // Shows the exception message, for example the OverflowException raised for an
                // input such as 70.
                FrmTips.ShowTipsError(this, ex.Message.ToString());
            }
        }

        /// <summary>
        /// 表1 80%SOC对应电压 读取
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
         private void btn_V_SOC_Tab_80_read_Click(object sender, EventArgs e)
        {
            // Empties the 80% box before the read request is sent.
            txt_V_SOC_Tab_80.Text = "";
            // Address 178 is the 80% point, two above 176.
            SendByte(Helper.ReadData(178, 2, 2));
        }

        /// <summary>
        /// 表1 80%SOC对应电压 设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_V_SOC_Tab_80_write_Click(object sender, EventArgs e)
        {
            // A mismatch shows the error tip and returns without touching the device.
            if (!Regex.IsMatch(txt_V_SOC_Tab_80.Text, txt_V_SOC_Tab_80.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }

            try
            {
                decimal num = 0;
                decimal.TryParse(txt_V_SOC_Tab_80.Text, out num);
                // Example: 3.3255 gives 3325.5, truncated to 3325 (0x0CFD), so digits beyond the
                // third decimal place are lost without any warning.
                UInt16 value = (UInt16)(num * 1000);
                byte[] valuebyte = BitConverter.GetBytes(value);
                // Writes to 178, the same register that the 80% read handler requests.
                byte[] bytes = Helper.WriteData(178, 2, 0x22, valuebyte);
                SendByte(bytes);
            }
            catch (Exception ex)
            {
                // Failures are reported only through the tip; nothing is retried.
                FrmTips.ShowTipsError(this, ex.Message.ToString());
            }
        }

        /// <summary>
        /// 表1 70%SOC对应电压 读取
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
         private void btn_V_SOC_Tab_70_read_Click(object sender, EventArgs e)
        {
            // Clears the 70% box ahead of the read.
            txt_V_SOC_Tab_70.Text = "";
            // Address 180 holds the 70% point.
            SendByte(Helper.ReadData(180, 2, 2));
        }

        /// <summary>
        /// 表1 70%SOC对应电压 设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_V_SOC_Tab_70_write_Click(object sender, EventArgs e)
        {
            // The box's own PatternString decides what text is accepted, so the allowed range is
            // set by that pattern and not by this handler.
            if (!Regex.IsMatch(txt_V_SOC_Tab_70.Text, txt_V_SOC_Tab_70.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }

            try
            {
                decimal num = 0;
                decimal.TryParse(txt_V_SOC_Tab_70.Text, out num);
                // A slightly negative input such as -0.0004 becomes -0.4 and truncates to 0
                // without error, so 0 is sent; an input of -0.001 gives -1 and throws.
                UInt16 value = (UInt16)(num * 1000);
                byte[] valuebyte = BitConverter.GetBytes(value);
                // Address 180, which matches the 70% read handler.
                byte[] bytes = Helper.WriteData(180, 2, 0x22, valuebyte);
                SendByte(bytes);
            }
            catch (Exception ex)
            {
                // Reports the message of any exception raised inside the try block.
                FrmTips.ShowTipsError(this, ex.Message.ToString());
            }
        }

        /// <summary>
        /// 表1 60%SOC对应电压 读取
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
         private void btn_V_SOC_Tab_60_read_Click(object sender, EventArgs e)
        {
            // Clears the 60% box ahead of the read.
            txt_V_SOC_Tab_60.Text = "";
            // Address 182 holds the 60% point.
            SendByte(Helper.ReadData(182, 2, 2));
        }

        /// <summary>
        /// 表1 60%SOC对应电压 设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_V_SOC_Tab_60_write_Click(object sender, EventArgs e)
        {
            // Same pattern check as the other writes; on a mismatch the handler returns before
            // parsing.
            if (!Regex.IsMatch(txt_V_SOC_Tab_60.Text, txt_V_SOC_Tab_60.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }

            // None of the steps that follow is inside a try block, so an exception raised by the
            // cast or by SendByte is not caught in this handler.
            UInt16 value = 0;
            decimal num = 0;
            decimal.TryParse(txt_V_SOC_Tab_60.Text, out num);
            // Example: 3.29 gives 3290; an input of 70 gives 70000, whose OverflowException is not
            // caught here.
            value = (UInt16)(num * 1000);
            byte[] valuebyte = BitConverter.GetBytes(value);
            // Address 182, which matches the 60% read handler.
            byte[] bytes = Helper.WriteData(182, 2, 0x22, valuebyte);
            SendByte(bytes);
        }

        /// <summary>
        /// 表1 50%SOC对应电压 读取
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
         private void btn_V_SOC_Tab_50_read_Click(object sender, EventArgs e)
        {
            // Clears the 50% box ahead of the read.
            txt_V_SOC_Tab_50.Text = "";
            // Address 184 holds the 50% point.
            SendByte(Helper.ReadData(184, 2, 2));
        }

        /// <summary>
        /// 表1 50%SOC对应电压 设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_V_SOC_Tab_50_write_Click(object sender, EventArgs e)
        {
            // A rejected input leaves the box's text unchanged, so the user can correct it and
            // press write again.
            if (!Regex.IsMatch(txt_V_SOC_Tab_50.Text, txt_V_SOC_Tab_50.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }

            try
            {
                decimal num = 0;
                decimal.TryParse(txt_V_SOC_Tab_50.Text, out num);
                // Example: 3.3 gives 3300 (0x0CE4), sent as bytes 0xE4, 0x0C.
                UInt16 value = (UInt16)(num * 1000);
                byte[] valuebyte = BitConverter.GetBytes(value);
                // Address 184, which matches the 50% read handler.
                byte[] bytes = Helper.WriteData(184, 2, 0x22, valuebyte);
                SendByte(bytes);
            }
            catch (Exception ex)
            {
                // Shows the exception message in an error tip.
                FrmTips.ShowTipsError(this, ex.Message.ToString());
            }
        }

        /// <summary>
        /// 表1 40%SOC对应电压 读取
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
         private void btn_V_SOC_Tab_40_read_Click(object sender, EventArgs e)
        {
            // Clears the 40% box ahead of the read.
            txt_V_SOC_Tab_40.Text = "";
            // Address 186 holds the 40% point.
            SendByte(Helper.ReadData(186, 2, 2));
        }

        /// <summary>
        /// 表1 40%SOC对应电压 设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_V_SOC_Tab_40_write_Click(object sender, EventArgs e)
        {
            // The check runs on the raw text, before any culture-dependent parsing.
            if (!Regex.IsMatch(txt_V_SOC_Tab_40.Text, txt_V_SOC_Tab_40.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }

            try
            {
                decimal num = 0;
                decimal.TryParse(txt_V_SOC_Tab_40.Text, out num);
                // Example: 3.28 gives 3280 (0x0CD0); the largest value that can be sent is 65.535
                // V, which gives 65535.
                UInt16 value = (UInt16)(num * 1000);
                byte[] valuebyte = BitConverter.GetBytes(value);
                // Address 186, which matches the 40% read handler.
                byte[] bytes = Helper.WriteData(186, 2, 0x22, valuebyte);
                SendByte(bytes);
            }
            catch (Exception ex)
            {
                // Shows the exception message in an error tip.
                FrmTips.ShowTipsError(this, ex.Message.ToString());
            }
        }

        /// <summary>
        /// 表1 30%SOC对应电压 读取
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
         private void btn_V_SOC_Tab_30_read_Click(object sender, EventArgs e)
        {
            // Clears the 30% box ahead of the read.
            txt_V_SOC_Tab_30.Text = "";
            // Address 188 holds the 30% point.
            SendByte(Helper.ReadData(188, 2, 2));
        }

        /// <summary>
        /// 表1 30%SOC对应电压 设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
         private void btn_V_SOC_Tab_30_write_Click(object sender, EventArgs e)
        {
            // Rejected input produces the same localized error tip as in every other write
            // handler.
            if (!Regex.IsMatch(txt_V_SOC_Tab_30.Text, txt_V_SOC_Tab_30.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }

            try
            {
                decimal num = 0;
                decimal.TryParse(txt_V_SOC_Tab_30.Text, out num);
                // Example: 3.25 gives 3250 (0x0CB2), sent as bytes 0xB2, 0x0C.
                UInt16 value = (UInt16)(num * 1000);
                byte[] valuebyte = BitConverter.GetBytes(value);
                // Address 188, which matches the 30% read handler.
                byte[] bytes = Helper.WriteData(188, 2, 0x22, valuebyte);
                SendByte(bytes);
            }
            catch (Exception ex)
            {
                // Shows the exception message in an error tip.
                FrmTips.ShowTipsError(this, ex.Message.ToString());
            }
        }

        /// <summary>
        /// 表1 20%SOC对应电压 读取
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
         private void btn_V_SOC_Tab_20_read_Click(object sender, EventArgs e)
        {
            // Clears the 20% box ahead of the read.
            txt_V_SOC_Tab_20.Text = "";
            // Address 190 holds the 20% point.
            SendByte(Helper.ReadData(190, 2, 2));
        }

        /// <summary>
        /// 表1 20%SOC对应电压 设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_V_SOC_Tab_20_write_Click(object sender, EventArgs e)
        {
            // Pattern check against this box's own PatternString.
            if (!Regex.IsMatch(txt_V_SOC_Tab_20.Text, txt_V_SOC_Tab_20.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }

            try
            {
                decimal num = 0;
                decimal.TryParse(txt_V_SOC_Tab_20.Text, out num);
                // Example: 3.2 gives 3200 (0x0C80), sent as bytes 0x80, 0x0C.
                UInt16 value = (UInt16)(num * 1000);
                byte[] valuebyte = BitConverter.GetBytes(value);
                // Address 190, which matches the 20% read handler.
                byte[] bytes = Helper.WriteData(190, 2, 0x22, valuebyte);
                SendByte(bytes);
            }
            catch (Exception ex)
            {
                // Shows the exception message in an error tip.
                FrmTips.ShowTipsError(this, ex.Message.ToString());
            }
        }

        /// <summary>
        /// 表1 10%SOC对应电压 读取
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_V_SOC_Tab_10_read_Click(object sender, EventArgs e)
        {
            // Clears the 10% box ahead of the read.
            txt_V_SOC_Tab_10.Text = "";
            // Address 192 holds the 10% point.
            SendByte(Helper.ReadData(192, 2, 2));
        }

        /// <summary>
        /// 表1 10%SOC对应电压 设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_V_SOC_Tab_10_write_Click(object sender, EventArgs e)
        {
            // Pattern check; a mismatch ends the handler with an error tip.
            if (!Regex.IsMatch(txt_V_SOC_Tab_10.Text, txt_V_SOC_Tab_10.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }

            try
            {
                decimal num = 0;
                decimal.TryParse(txt_V_SOC_Tab_10.Text, out num);
                // Example: 3.0 gives 3000 (0x0BB8), sent as bytes 0xB8, 0x0B.
                UInt16 value = (UInt16)(num * 1000);
                byte[] valuebyte = BitConverter.GetBytes(value);
                // Address 192, which matches the 10% read handler.
                byte[] bytes = Helper.WriteData(192, 2, 0x22, valuebyte);
                SendByte(bytes);
            }
            catch (Exception ex)
            {
                // Shows the exception message in an error tip.
                FrmTips.ShowTipsError(this, ex.Message.ToString());
            }
        }

        /// <summary>
        /// 表1 0%SOC对应电压 读取
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_V_SOC_Tab_0_read_Click(object sender, EventArgs e)
        {
            // Clears the 0% box ahead of the read.
            txt_V_SOC_Tab_0.Text = "";
            // Address 194 is the last SOC point; the mode value follows at 196.
            SendByte(Helper.ReadData(194, 2, 2));
        }

        /// <summary>
        /// 表1 0%SOC对应电压 设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_V_SOC_Tab_0_write_Click(object sender, EventArgs e)
        {
            // The 0% point reads and writes the same box, txt_V_SOC_Tab_0, so a value just
            // read can be written back unchanged.
            if (!Regex.IsMatch(txt_V_SOC_Tab_0.Text, txt_V_SOC_Tab_0.PatternString))
            {
                // Same localized-or-fallback error text as the other write handlers.
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }

            try
            {
                decimal num = 0;
                decimal.TryParse(txt_V_SOC_Tab_0.Text, out num);
                // Example: 2.5 gives 2500 (0x09C4), sent as bytes 0xC4, 0x09.
                UInt16 value = (UInt16)(num * 1000);
                byte[] valuebyte = BitConverter.GetBytes(value);
                // Address 194, which matches the 0% read handler.
                byte[] bytes = Helper.WriteData(194, 2, 0x22, valuebyte);
                SendByte(bytes);
            }
            catch (Exception ex)
            {
                // Shows the exception message in an error tip.
                FrmTips.ShowTipsError(this, ex.Message.ToString());
            }
        }

        /// <summary>
        /// 表1 SOC修正模式设置 读取
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_SOC_Adjusting_Mode_read_Click(object sender, EventArgs e)
        {
            // Clears the mode box ahead of the read.
            txt_SOC_Adjusting_Mode.Text = "";
            // Address 196 holds the mode value, right after the eleven voltage points.
            SendByte(Helper.ReadData(196, 2, 2));
        }

        /// <summary>
        /// 表1 SOC修正模式设置 设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_SOC_Adjusting_Mode_write_Click(object sender, EventArgs e)
        {
            // The pattern is the only range check for the mode value, because the code below does
            // no bounds test of its own.
            if (!Regex.IsMatch(txt_SOC_Adjusting_Mode.Text, txt_SOC_Adjusting_Mode.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }

            try
            {
                UInt16 value = 0;
                UInt16 num = 0;
                // Unlike the voltage handlers, this one parses a whole number: text such as 1.5 or
                // 70000 fails to parse and leaves num at 0, so 0 is written and no error is shown.
                UInt16.TryParse(txt_SOC_Adjusting_Mode.Text, out num);
                // No scaling is applied: the typed number goes out as it is, so 2 becomes bytes
                // 0x02, 0x00 on a little-endian PC.
                value = num;
                byte[] valuebyte = BitConverter.GetBytes(value);
                // Address 196, which matches the mode read handler.
                byte[] bytes = Helper.WriteData(196, 2, 0x22, valuebyte);
                SendByte(bytes);
            }
            catch (Exception ex)
            {
                // The mode path can hardly throw, because parse failures become 0, so this catch
                // mainly covers frame building and sending.
                FrmTips.ShowTipsError(this, ex.Message.ToString());
            }
        }
        #endregion

        #region 表2 电芯连接电阻
        /// <summary>
        /// 表2 电芯连接电阻1 读取
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_CELL_Connect_R_1_read_Click(object sender, EventArgs e)
        {
            // Clears the resistance 1 box ahead of the read.
            txt_CELL_Connect_R_1.Text = "";
            // Address 198 is the first entry of table 2; each later resistance sits 2 higher, up
            // to 224.
            SendByte(Helper.ReadData(198, 2, 2));
        }

        /// <summary>
        /// 表2 电芯连接电阻1 设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_CELL_Connect_R_1_write_Click(object sender, EventArgs e)
        {
            // Pattern check against this box's own PatternString.
            if (!Regex.IsMatch(txt_CELL_Connect_R_1.Text, txt_CELL_Connect_R_1.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }

            try
            {
                UInt16 value = 0;
                decimal num = 0;
                decimal.TryParse(txt_CELL_Connect_R_1.Text, out num);
                // Resistance values are stored in tenths: 0.35 gives 3.5, which truncates to 3, so
                // only one decimal place survives.
                value = (UInt16)(num * 10);
                byte[] valuebyte = BitConverter.GetBytes(value);
                // Address 198, which matches the resistance 1 read handler.
                byte[] bytes = Helper.WriteData(198, 2, 0x22, valuebyte);
                SendByte(bytes);
            }
            catch (Exception ex)
            {
                // Shows the exception message in an error tip.
                FrmTips.ShowTipsError(this, ex.Message.ToString());
            }
        }

        /// <summary>
        /// 表2 电芯连接电阻2 读取
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_CELL_Connect_R_2_read_Click(object sender, EventArgs e)
        {
            // Clears the resistance 2 box ahead of the read.
            txt_CELL_Connect_R_2.Text = "";
            // Address 200 holds resistance 2.
            SendByte(Helper.ReadData(200, 2, 2));
        }

        /// <summary>
        /// 表2 电芯连接电阻2 设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_CELL_Connect_R_2_write_Click(object sender, EventArgs e)
        {
            // Mismatching text is rejected before parsing.
            if (!Regex.IsMatch(txt_CELL_Connect_R_2.Text, txt_CELL_Connect_R_2.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }

            try
            {
                UInt16 value = 0;
                decimal num = 0;
                decimal.TryParse(txt_CELL_Connect_R_2.Text, out num);
                // Example: 12.3 gives 123 (0x007B), sent as bytes 0x7B, 0x00.
                value = (UInt16)(num * 10);
                byte[] valuebyte = BitConverter.GetBytes(value);
                // Address 200, which matches the resistance 2 read handler.
                byte[] bytes = Helper.WriteData(200, 2, 0x22, valuebyte);
                SendByte(bytes);
            }
            catch (Exception ex)
            {
                // Shows the exception message in an error tip.
                FrmTips.ShowTipsError(this, ex.Message.ToString());
            }
        }

        /// <summary>
        /// 表2 电芯连接电阻3 读取
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_CELL_Connect_R_3_read_Click(object sender, EventArgs e)
        {
            // Clears the resistance 3 box ahead of the read.
            txt_CELL_Connect_R_3.Text = "";
            // Address 202 holds resistance 3.
            SendByte(Helper.ReadData(202, 2, 2));
        }

        /// <summary>
        /// 表2 电芯连接电阻3 设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_CELL_Connect_R_3_write_Click(object sender, EventArgs e)
        {
            // Pattern check; a mismatch returns with an error tip.
            if (!Regex.IsMatch(txt_CELL_Connect_R_3.Text, txt_CELL_Connect_R_3.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }

            try
            {
                UInt16 value = 0;
                decimal num = 0;
                decimal.TryParse(txt_CELL_Connect_R_3.Text, out num);
                // Upper edge: 6553.5 gives 65535, sent as bytes 0xFF, 0xFF, the largest value that
                // fits.
                value = (UInt16)(num * 10);
                byte[] valuebyte = BitConverter.GetBytes(value);
                // Address 202, which matches the resistance 3 read handler.
                byte[] bytes = Helper.WriteData(202, 2, 0x22, valuebyte);
                SendByte(bytes);
            }
            catch (Exception ex)
            {
                // Shows the exception message in an error tip.
                FrmTips.ShowTipsError(this, ex.Message.ToString());
            }
        }

        /// <summary>
        /// 表2 电芯连接电阻4 读取
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_CELL_Connect_R_4_read_Click(object sender, EventArgs e)
        {
            // Clears the resistance 4 box ahead of the read.
            txt_CELL_Connect_R_4.Text = "";
            // Address 204 holds resistance 4.
            SendByte(Helper.ReadData(204, 2, 2));
        }

        /// <summary>
        /// 表2 电芯连接电阻4 设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_CELL_Connect_R_4_write_Click(object sender, EventArgs e)
        {
            // Pattern check against this box's own PatternString.
            if (!Regex.IsMatch(txt_CELL_Connect_R_4.Text, txt_CELL_Connect_R_4.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }

            try
            {
                UInt16 value = 0;
                decimal num = 0;
                decimal.TryParse(txt_CELL_Connect_R_4.Text, out num);
                // Just past the edge: 6553.6 gives 65536, so the conversion throws
                // OverflowException and nothing is sent.
                value = (UInt16)(num * 10);
                byte[] valuebyte = BitConverter.GetBytes(value);
                // Address 204, which matches the resistance 4 read handler.
                byte[] bytes = Helper.WriteData(204, 2, 0x22, valuebyte);
                SendByte(bytes);
            }
            catch (Exception ex)
            {
                // Catches the OverflowException above and shows its message.
                FrmTips.ShowTipsError(this, ex.Message.ToString());
            }
        }

        /// <summary>
        /// 表2 电芯连接电阻5 读取
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_CELL_Connect_R_5_read_Click(object sender, EventArgs e)
        {
            // Clears the resistance 5 box ahead of the read.
            txt_CELL_Connect_R_5.Text = "";
            // Address 206 holds resistance 5.
            SendByte(Helper.ReadData(206, 2, 2));
        }

        /// <summary>
        /// 表2 电芯连接电阻5 设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_CELL_Connect_R_5_write_Click(object sender, EventArgs e)
        {
            // Pattern check; a mismatch returns with an error tip.
            if (!Regex.IsMatch(txt_CELL_Connect_R_5.Text, txt_CELL_Connect_R_5.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }

            try
            {
                UInt16 value = 0;
                decimal num = 0;
                decimal.TryParse(txt_CELL_Connect_R_5.Text, out num);
                // Small inputs vanish: 0.05 gives 0.5, which truncates to 0, so 0 is written.
                value = (UInt16)(num * 10);
                byte[] valuebyte = BitConverter.GetBytes(value);
                // Address 206, which matches the resistance 5 read handler.
                byte[] bytes = Helper.WriteData(206, 2, 0x22, valuebyte);
                SendByte(bytes);
            }
            catch (Exception ex)
            {
                // Shows the exception message in an error tip.
                FrmTips.ShowTipsError(this, ex.Message.ToString());
            }
        }

        /// <summary>
        /// 表2 电芯连接电阻6 读取
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_CELL_Connect_R_6_read_Click(object sender, EventArgs e)
        {
            // Clears the resistance 6 box ahead of the read.
            txt_CELL_Connect_R_6.Text = "";
            // Address 208 holds resistance 6.
            SendByte(Helper.ReadData(208, 2, 2));
        }

        /// <summary>
        /// 表2 电芯连接电阻6 设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_CELL_Connect_R_6_write_Click(object sender, EventArgs e)
        {
            // Pattern check against this box's own PatternString.
            if (!Regex.IsMatch(txt_CELL_Connect_R_6.Text, txt_CELL_Connect_R_6.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }

            try
            {
                UInt16 value = 0;
                decimal num = 0;
                decimal.TryParse(txt_CELL_Connect_R_6.Text, out num);
                // Example: 25.67 gives 256.7, truncated to 256 (0x0100), sent as bytes 0x00, 0x01.
                value = (UInt16)(num * 10);
                byte[] valuebyte = BitConverter.GetBytes(value);
                // Address 208, which matches the resistance 6 read handler.
                byte[] bytes = Helper.WriteData(208, 2, 0x22, valuebyte);
                SendByte(bytes);
            }
            catch (Exception ex)
            {
                // Shows the exception message in an error tip.
                FrmTips.ShowTipsError(this, ex.Message.ToString());
            }
        }

        /// <summary>
        /// 表2 电芯连接电阻7 读取
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_CELL_Connect_R_7_read_Click(object sender, EventArgs e)
        {
            // Clears the resistance 7 box ahead of the read.
            txt_CELL_Connect_R_7.Text = "";
            // Address 210 holds resistance 7.
            SendByte(Helper.ReadData(210, 2, 2));
        }

        /// <summary>
        /// 表2 电芯连接电阻7 设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_CELL_Connect_R_7_write_Click(object sender, EventArgs e)
        {
            // Pattern check; a mismatch returns with an error tip.
            if (!Regex.IsMatch(txt_CELL_Connect_R_7.Text, txt_CELL_Connect_R_7.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }

            try
            {
                UInt16 value = 0;
                decimal num = 0;
                decimal.TryParse(txt_CELL_Connect_R_7.Text, out num);
                // Example: 1 gives 10, sent as bytes 0x0A, 0x00.
                value = (UInt16)(num * 10);
                byte[] valuebyte = BitConverter.GetBytes(value);
                // Address 210, which matches the resistance 7 read handler.
                byte[] bytes = Helper.WriteData(210, 2, 0x22, valuebyte);
                SendByte(bytes);
            }
            catch (Exception ex)
            {
                // Shows the exception message in an error tip.
                FrmTips.ShowTipsError(this, ex.Message.ToString());
            }
        }

        /// <summary>
        /// 表2 电芯连接电阻8 读取
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_CELL_Connect_R_8_read_Click(object sender, EventArgs e)
        {
            // Clears the resistance 8 box ahead of the read.
            txt_CELL_Connect_R_8.Text = "";
            // Address 212 holds resistance 8.
            SendByte(Helper.ReadData(212, 2, 2));
        }

        /// <summary>
        /// 表2 电芯连接电阻8 设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_CELL_Connect_R_8_write_Click(object sender, EventArgs e)
        {
            // Pattern check against this box's own PatternString.
            if (!Regex.IsMatch(txt_CELL_Connect_R_8.Text, txt_CELL_Connect_R_8.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }

            try
            {
                UInt16 value = 0;
                decimal num = 0;
                decimal.TryParse(txt_CELL_Connect_R_8.Text, out num);
                // Example: 0.8 gives 8; text that fails to parse leaves num at 0 and sends 0.
                value = (UInt16)(num * 10);
                byte[] valuebyte = BitConverter.GetBytes(value);
                // Address 212, which matches the resistance 8 read handler.
                byte[] bytes = Helper.WriteData(212, 2, 0x22, valuebyte);
                SendByte(bytes);
            }
            catch (Exception ex)
            {
                // Shows the exception message in an error tip.
                FrmTips.ShowTipsError(this, ex.Message.ToString());
            }
        }

        /// <summary>
        /// 表2 电芯连接电阻9 读取
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_CELL_Connect_R_9_read_Click(object sender, EventArgs e)
        {
            // Clears the resistance 9 box ahead of the read.
            txt_CELL_Connect_R_9.Text = "";
            // Address 214 holds resistance 9.
            SendByte(Helper.ReadData(214, 2, 2));
        }

        /// <summary>
        /// 表2 电芯连接电阻9 设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_CELL_Connect_R_9_write_Click(object sender, EventArgs e)
        {
            // Pattern check; a mismatch returns with an error tip.
            if (!Regex.IsMatch(txt_CELL_Connect_R_9.Text, txt_CELL_Connect_R_9.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }

            try
            {
                UInt16 value = 0;
                decimal num = 0;
                decimal.TryParse(txt_CELL_Connect_R_9.Text, out num);
                // Example: 30 gives 300 (0x012C), sent as bytes 0x2C, 0x01.
                value = (UInt16)(num * 10);
                byte[] valuebyte = BitConverter.GetBytes(value);
                // Address 214, which matches the resistance 9 read handler.
                byte[] bytes = Helper.WriteData(214, 2, 0x22, valuebyte);
                SendByte(bytes);
            }
            catch (Exception ex)
            {
                // Shows the exception message in an error tip.
                FrmTips.ShowTipsError(this, ex.Message.ToString());
            }
        }

        /// <summary>
        /// 表2 电芯连接电阻10 读取
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_CELL_Connect_R_10_read_Click(object sender, EventArgs e)
        {
            // Clears the resistance 10 box ahead of the read.
            txt_CELL_Connect_R_10.Text = "";
            // Address 216 holds resistance 10.
            SendByte(Helper.ReadData(216, 2, 2));
        }

        /// <summary>
        /// 表2 电芯连接电阻10 设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_CELL_Connect_R_10_write_Click(object sender, EventArgs e)
        {
            // Pattern check against this box's own PatternString.
            if (!Regex.IsMatch(txt_CELL_Connect_R_10.Text, txt_CELL_Connect_R_10.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }

            try
            {
                UInt16 value = 0;
                decimal num = 0;
                decimal.TryParse(txt_CELL_Connect_R_10.Text, out num);
                // A negative input such as -1 gives -10, which is out of range for UInt16 and
                // throws; the catch reports it.
                value = (UInt16)(num * 10);
                byte[] valuebyte = BitConverter.GetBytes(value);
                // Address 216, which matches the resistance 10 read handler.
                byte[] bytes = Helper.WriteData(216, 2, 0x22, valuebyte);
                SendByte(bytes);
            }
            catch (Exception ex)
            {
                // Shows the exception message in an error tip.
                FrmTips.ShowTipsError(this, ex.Message.ToString());
            }
        }

        /// <summary>
        /// 表2 电芯连接电阻11 读取
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_CELL_Connect_R_11_read_Click(object sender, EventArgs e)
        {
            // Clears the resistance 11 box ahead of the read.
            txt_CELL_Connect_R_11.Text = "";
            // Address 218 holds resistance 11.
            SendByte(Helper.ReadData(218, 2, 2));
        }

        /// <summary>
        /// 表2 电芯连接电阻11 设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_CELL_Connect_R_11_write_Click(object sender, EventArgs e)
        {
            // Pattern check; a mismatch returns with an error tip.
            if (!Regex.IsMatch(txt_CELL_Connect_R_11.Text, txt_CELL_Connect_R_11.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }

            try
            {
                UInt16 value = 0;
                decimal num = 0;
                decimal.TryParse(txt_CELL_Connect_R_11.Text, out num);
                // Example: 2.55 gives 25.5, truncated to 25.
                value = (UInt16)(num * 10);
                byte[] valuebyte = BitConverter.GetBytes(value);
                // Address 218, which matches the resistance 11 read handler.
                byte[] bytes = Helper.WriteData(218, 2, 0x22, valuebyte);
                SendByte(bytes);
            }
            catch (Exception ex)
            {
                // Shows the exception message in an error tip.
                FrmTips.ShowTipsError(this, ex.Message.ToString());
            }
        }

        /// <summary>
        /// 表2 电芯连接电阻12 读取
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_CELL_Connect_R_12_read_Click(object sender, EventArgs e)
        {
            // Clears the resistance 12 box ahead of the read.
            txt_CELL_Connect_R_12.Text = "";
            // Address 220 holds resistance 12.
            SendByte(Helper.ReadData(220, 2, 2));
        }

        /// <summary>
        /// 表2 电芯连接电阻12 设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_CELL_Connect_R_12_write_Click(object sender, EventArgs e)
        {
            // Pattern check against this box's own PatternString.
            if (!Regex.IsMatch(txt_CELL_Connect_R_12.Text, txt_CELL_Connect_R_12.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }

            try
            {
                UInt16 value = 0;
                decimal num = 0;
                decimal.TryParse(txt_CELL_Connect_R_12.Text, out num);
                // Example: 100 gives 1000 (0x03E8), sent as bytes 0xE8, 0x03.
                value = (UInt16)(num * 10);
                byte[] valuebyte = BitConverter.GetBytes(value);
                // Address 220, which matches the resistance 12 read handler.
                byte[] bytes = Helper.WriteData(220, 2, 0x22, valuebyte);
                SendByte(bytes);
            }
            catch (Exception ex)
            {
                // Shows the exception message in an error tip.
                FrmTips.ShowTipsError(this, ex.Message.ToString());
            }
        }

        /// <summary>
        /// 表2 电芯连接电阻13 读取
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_CELL_Connect_R_13_read_Click(object sender, EventArgs e)
        {
            // Clears the resistance 13 box ahead of the read.
            txt_CELL_Connect_R_13.Text = "";
            // Address 222 holds resistance 13.
            SendByte(Helper.ReadData(222, 2, 2));
        }

        /// <summary>
        /// 表2 电芯连接电阻13 设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_CELL_Connect_R_13_write_Click(object sender, EventArgs e)
        {
            // Pattern check; a mismatch returns with an error tip.
            if (!Regex.IsMatch(txt_CELL_Connect_R_13.Text, txt_CELL_Connect_R_13.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }

            try
            {
                UInt16 value = 0;
                decimal num = 0;
                decimal.TryParse(txt_CELL_Connect_R_13.Text, out num);
                // Example: 4.4 gives 44, sent as bytes 0x2C, 0x00.
                value = (UInt16)(num * 10);
                byte[] valuebyte = BitConverter.GetBytes(value);
                // Address 222, which matches the resistance 13 read handler.
                byte[] bytes = Helper.WriteData(222, 2, 0x22, valuebyte);
                SendByte(bytes);
            }
            catch (Exception ex)
            {
                // Shows the exception message in an error tip.
                FrmTips.ShowTipsError(this, ex.Message.ToString());
            }
        }

        /// <summary>
        /// 表2 电芯连接电阻14 读取
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_CELL_Connect_R_14_read_Click(object sender, EventArgs e)
        {
            // Clears the resistance 14 box ahead of the read.
            txt_CELL_Connect_R_14.Text = "";
            // Address 224 is the last register in these two tables.
            SendByte(Helper.ReadData(224, 2, 2));
        }

        /// <summary>
        /// 表2 电芯连接电阻14 设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_CELL_Connect_R_14_write_Click(object sender, EventArgs e)
        {
            // Pattern check against this box's own PatternString.
            if (!Regex.IsMatch(txt_CELL_Connect_R_14.Text, txt_CELL_Connect_R_14.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }

            try
            {
                UInt16 value = 0;
                decimal num = 0;
                decimal.TryParse(txt_CELL_Connect_R_14.Text, out num);
                // Example: 9.99 gives 99.9, truncated to 99.
                value = (UInt16)(num * 10);
                byte[] valuebyte = BitConverter.GetBytes(value);
                // Address 224, which matches the resistance 14 read handler; a new entry after it
                // would continue at 226 under the same step of 2.
                byte[] bytes = Helper.WriteData(224, 2, 0x22, valuebyte);
                SendByte(bytes);
            }
            catch (Exception ex)
            {
                // Shows the exception message in an error tip, like every other write handler
                // except the 60% one.
                FrmTips.ShowTipsError(this, ex.Message.ToString());
            }
        }

        #endregion
        #endregion

    }
}
