/*
 * Lets the user read and write single device parameters from the form, one button pair per
 * parameter, plus a bulk read that fills them all. A read handler empties its text box and sends a
 * request built by Helper.ReadData from a fixed number, a length and 2. A write handler first
 * checks the box text against that box's own PatternString. It then converts the text to bytes,
 * numbers as a two-byte ushort and text as a fixed-width padded buffer, wraps them with
 * Helper.WriteData using the same number and length as the matching read, and passes the frame to
 * SendByte. Conversion errors are caught and shown as an error tip, so a bad value never reaches
 * SendByte.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace MelneBex
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Has no read handler here; the same pattern is used with 598 and length 2. The text is
        /// parsed straight as a ushort, so a decimal point or a value above 65535 makes TryParse
        /// fail and leaves result at 0.
        /// </summary>
        private void btn_txt_SPBaudRate4_write_Click(object sender, EventArgs e)
        {
            // Input is gated by the text box's own PatternString, so what each box accepts is set
            // where the box is configured.
            if (!System.Text.RegularExpressions.Regex.IsMatch(txt_SPBaudRate4.Text, txt_SPBaudRate4.PatternString))
            {
                // Uses the localized "set_input_err" message, or the built-in Chinese default when
                // the lookup gives an empty string.
                Forms.FrmTips.ShowTipsError(this, (MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString()));
                return;
            }
            try
            {

                // The TryParse return value is ignored, so what gets written is whatever TryParse
                // leaves in result.
                ushort.TryParse(txt_SPBaudRate4.Text, out var result);
                // BitConverter writes the two bytes in the machine's byte order, low byte first on
                // little-endian hosts: 9600 (0x2580) becomes 0x80, 0x25.
                byte[] buffer = BitConverter.GetBytes(result);
                // The length 2 matches the two-byte buffer; the fixed code 0x22 is passed
                // unchanged by every write in this class.
                byte[] data = Helper.WriteData(598, 2, 0x22, buffer);
                SendByte(data);
            }
            catch (Exception ex)
            {
                // Exceptions from conversion or sending are turned into an error tip instead of
                // leaving the handler.
                Forms.FrmTips.ShowTipsError(this, ex.Message.ToString());
            }
        }
        /// <summary>
        /// Reads the value at 600; the box is emptied first so the old value no longer shows.
        /// </summary>
        private void btn_CANBaudRate_read_Click(object sender, EventArgs e)
        {
            txt_CANBaudRate.Text = "";
            byte[] data = Helper.ReadData(600, 2, 2);
            SendByte(data);
        }

        /// <summary>
        /// Writes at 600, the same number used by btn_CANBaudRate_read_Click, so the two must be
        /// changed together.
        /// </summary>
        private void btn_CANBaudRate_write_Click(object sender, EventArgs e)
        {
            if (!System.Text.RegularExpressions.Regex.IsMatch(txt_CANBaudRate.Text, txt_CANBaudRate.PatternString))
            {
                Forms.FrmTips.ShowTipsError(this, (MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString()));
                return;
            }
            try
            {

                ushort s = 0;
                // Parsing as decimal lets the pattern accept a fraction, which the cast then
                // drops.
                decimal.TryParse(txt_CANBaudRate.Text, out var result);
                // The explicit decimal-to-ushort cast truncates toward zero (99.9 becomes 99) and
                // throws OverflowException outside 0–65535, which the catch below reports.
                s = (ushort)(result);
                byte[] buffer = BitConverter.GetBytes(s);
                byte[] data = Helper.WriteData(600, 2, 0x22, buffer);
                SendByte(data);
            }
            catch (Exception ex)
            {
                Forms.FrmTips.ShowTipsError(this, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Unlike the other reads, this one does not empty its text box before sending.
        /// </summary>
        private void btn_Can485_CommSel_read_Click(object sender, EventArgs e)
        {
            byte[] data = Helper.ReadData(590, 2, 2);
            SendByte(data);
        }

        /// <summary>
        /// Parses with ushort.TryParse, like the 598 write, so the text must be a plain whole
        /// number in range.
        /// </summary>
        private void btn_Can485_CommSel_write_Click(object sender, EventArgs e)
        {
            if (!System.Text.RegularExpressions.Regex.IsMatch(txt_Can485_CommSel.Text, txt_Can485_CommSel.PatternString))
            {

                Forms.FrmTips.ShowTipsError(this, (MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString()));
                return;
            }
            try
            {

                ushort.TryParse(txt_Can485_CommSel.Text, out var result);
                byte[] buffer = BitConverter.GetBytes(result);
                byte[] data = Helper.WriteData(590, 2, 0x22, buffer);
                SendByte(data);
            }
            catch (Exception ex)
            {
                Forms.FrmTips.ShowTipsError(this, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Reads the value at 606 into txt_BMS_EcInfo after clearing it.
        /// </summary>
        private void btn_BMS_EcInfo_read_Click(object sender, EventArgs e)
        {
            txt_BMS_EcInfo.Text = "";
            byte[] data = Helper.ReadData(606, 2, 2);
            SendByte(data);
        }

        /// <summary>
        /// Same decimal-then-truncate conversion as the CAN value, written at 606.
        /// </summary>
        private void btn_BMS_EcInfo_write_Click(object sender, EventArgs e)
        {
            if (!System.Text.RegularExpressions.Regex.IsMatch(txt_BMS_EcInfo.Text, txt_BMS_EcInfo.PatternString))
            {
                Forms.FrmTips.ShowTipsError(this, (MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString()));
                return;
            }
            try
            {

                ushort s = 0;
                decimal.TryParse(txt_BMS_EcInfo.Text, out var result);
                // Fraction dropped here too; 12.8 is written as 12.
                s = (ushort)result;
                byte[] buffer = BitConverter.GetBytes(s);
                byte[] data = Helper.WriteData(606, 2, 0x22, buffer);
                SendByte(data);
            }
            catch (Exception ex)
            {
                Forms.FrmTips.ShowTipsError(this, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Reads the value at 608 after emptying txt_Max_Batteries.
        /// </summary>
        private void btn_Max_Batteries_read_Click(object sender, EventArgs e)
        {
            txt_Max_Batteries.Text = "";
            byte[] data = Helper.ReadData(608, 2, 2);
            SendByte(data);
        }

        /// <summary>
        /// Writes a whole-number count at 608 using the decimal-then-cast conversion.
        /// </summary>
        private void btn_Max_Batteries_write_Click(object sender, EventArgs e)
        {
            if (!System.Text.RegularExpressions.Regex.IsMatch(txt_Max_Batteries.Text, txt_Max_Batteries.PatternString))
            {
                Forms.FrmTips.ShowTipsError(this, (MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString()));
                return;
            }
            try
            {

                ushort s = 0;
                decimal.TryParse(txt_Max_Batteries.Text, out var result);
                s = (ushort)result;
                byte[] buffer = BitConverter.GetBytes(s);
                byte[] data = Helper.WriteData(608, 2, 0x22, buffer);
                SendByte(data);
            }
            catch (Exception ex)
            {
                Forms.FrmTips.ShowTipsError(this, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Reads the value at 610 after emptying its box.
        /// </summary>
        private void btn_TemperatureTest_Cnt_read_Click(object sender, EventArgs e)
        {
            txt_TemperatureTest_Cnt.Text = "";
            byte[] data = Helper.ReadData(610, 2, 2);
            SendByte(data);
        }

        /// <summary>
        /// Writes at 610; decimals are accepted and truncated.
        /// </summary>
        private void btn_TemperatureTest_Cnt_write_Click(object sender, EventArgs e)
        {
            if (!System.Text.RegularExpressions.Regex.IsMatch(txt_TemperatureTest_Cnt.Text, txt_TemperatureTest_Cnt.PatternString))
            {
                Forms.FrmTips.ShowTipsError(this, (MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString()));
                return;
            }
            try
            {

                ushort s = 0;
                decimal.TryParse(txt_TemperatureTest_Cnt.Text, out var result);
                s = (ushort)result;
                byte[] buffer = BitConverter.GetBytes(s);
                byte[] data = Helper.WriteData(610, 2, 0x22, buffer);
                SendByte(data);
            }
            catch (Exception ex)
            {
                Forms.FrmTips.ShowTipsError(this, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Reads the value at 612; the box shows the value as it comes back, before any scaling.
        /// </summary>
        private void btn_Chk_BaseVoltage_read_Click(object sender, EventArgs e)
        {
            txt_Chk_BaseVoltage.Text = "";
            byte[] data = Helper.ReadData(612, 2, 2);
            SendByte(data);
        }

        /// <summary>
        /// The entered value is scaled by 1000 before it is sent, so the device stores thousandths
        /// of the shown unit.
        /// </summary>
        private void btn_Chk_BaseVoltage_write_Click(object sender, EventArgs e)
        {
            if (!System.Text.RegularExpressions.Regex.IsMatch(txt_Chk_BaseVoltage.Text, txt_Chk_BaseVoltage.PatternString))
            {
                Forms.FrmTips.ShowTipsError(this, (MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString()));
                return;
            }
            try
            {

                ushort s = 0;
                decimal.TryParse(txt_Chk_BaseVoltage.Text, out var result);
                // Scaling comes before truncation, so three decimals survive: 3.2504 × 1000 =
                // 3250.4, written as 3250. Entries of 65.536 or more overflow the ushort and raise
                // the caught exception.
                result *= 1000m;
                s = (ushort)result;
                byte[] buffer = BitConverter.GetBytes(s);
                byte[] data = Helper.WriteData(612, 2, 0x22, buffer);
                SendByte(data);
            }
            catch (Exception ex)
            {
                Forms.FrmTips.ShowTipsError(this, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Reads the value at 614 after clearing its box.
        /// </summary>
        private void btn_Chk_TVoltage_read_Click(object sender, EventArgs e)
        {
            txt_Chk_TVoltage.Text = "";
            byte[] data = Helper.ReadData(614, 2, 2);
            SendByte(data);
        }

        /// <summary>
        /// Writes at 614 with no scaling, unlike the neighbouring 612 and 616 fields.
        /// </summary>
        private void btn_Chk_TVoltage_write_Click(object sender, EventArgs e)
        {
            if (!System.Text.RegularExpressions.Regex.IsMatch(txt_Chk_TVoltage.Text, txt_Chk_TVoltage.PatternString))
            {
                Forms.FrmTips.ShowTipsError(this, (MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString()));
                return;
            }
            try
            {

                ushort s = 0;
                decimal.TryParse(txt_Chk_TVoltage.Text, out var result);
                s = (ushort)result;
                byte[] buffer = BitConverter.GetBytes(s);
                byte[] data = Helper.WriteData(614, 2, 0x22, buffer);
                SendByte(data);
            }
            catch (Exception ex)
            {
                Forms.FrmTips.ShowTipsError(this, ex.Message.ToString());
            }
        }

        private void btn_Chk_ECTrans_Dis_read_Click(object sender, EventArgs e)
        {
            txt_Chk_ECTrans_Dis.Text = "";
            byte[] data = Helper.ReadData(616, 2, 2);
            SendByte(data);
        }

        /// <summary>
        /// The entered value is scaled by 10 before sending, keeping one decimal place.
        /// </summary>
        private void btn_Chk_ECTrans_Dis_write_Click(object sender, EventArgs e)
        {
            if (!System.Text.RegularExpressions.Regex.IsMatch(txt_Chk_ECTrans_Dis.Text, txt_Chk_ECTrans_Dis.PatternString))
            {
                Forms.FrmTips.ShowTipsError(this, (MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString()));
                return;
            }
            try
            {

                ushort s = 0;
                decimal.TryParse(txt_Chk_ECTrans_Dis.Text, out var result);
                // For example 12.34 × 10 = 123.4, which the cast writes as 123; the largest value
                // that fits is 6553.5.
                result *= 10m;
                s = (ushort)result;
                byte[] buffer = BitConverter.GetBytes(s);
                byte[] data = Helper.WriteData(616, 2, 0x22, buffer);
                SendByte(data);
            }
            catch (Exception ex)
            {
                Forms.FrmTips.ShowTipsError(this, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Requests 16 bytes at 620, the width of the text field written below.
        /// </summary>
        private void btn_HD_Version1_read_Click(object sender, EventArgs e)
        {
            txt_HD_Version1.Text = "";
            byte[] data = Helper.ReadData(620, 16, 2);
            SendByte(data);
        }

        private void btn_HD_Version1_write_Click(object sender, EventArgs e)
        {
            if (!System.Text.RegularExpressions.Regex.IsMatch(txt_HD_Version1.Text, txt_HD_Version1.PatternString))
            {
                Forms.FrmTips.ShowTipsError(this, (MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString()));
                return;
            }
            try
            {

                // Text fields skip number parsing: the raw text is turned into bytes instead.
                string s = "";
                s = txt_HD_Version1.Text;
                // Helper.StringPadRight builds the payload with width 16 and pad value 0, matching
                // the length 16 given to WriteData. The text is not trimmed, so leading or
                // trailing spaces are kept.
                byte[] bytes = Helper.StringPadRight(s, 16, 0);
                byte[] data = Helper.WriteData(620, 16, 0x22, bytes);
                SendByte(data);
            }
            catch (Exception ex)
            {
                Forms.FrmTips.ShowTipsError(this, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Sends a read at 999 and clears no text box, unlike the other version read.
        /// </summary>
        private void btn_HD_Version2_read_Click(object sender, EventArgs e)
        {
            byte[] data = Helper.ReadData(999, 2, 2);
            SendByte(data);
        }

        /// <summary>
        /// Requests 16 bytes at 636, directly after the 16-byte field at 620.
        /// </summary>
        private void btn_SoftVersion1_read_Click(object sender, EventArgs e)
        {
            txt_SoftVersion1.Text = "";
            byte[] data = Helper.ReadData(636, 16, 2);
            SendByte(data);
        }

        /// <summary>
        /// Same fixed-width text write as the hardware version, at 636.
        /// </summary>
        private void btn_SoftVersion1_write_Click(object sender, EventArgs e)
        {
            if (!System.Text.RegularExpressions.Regex.IsMatch(txt_SoftVersion1.Text, txt_SoftVersion1.PatternString))
            {
                Forms.FrmTips.ShowTipsError(this, (MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString()));
                return;
            }
            try
            {

                string s = "";
                s = txt_SoftVersion1.Text;
                byte[] bytes = Helper.StringPadRight(s, 16, 0);
                byte[] data = Helper.WriteData(636, 16, 0x22, bytes);
                SendByte(data);
            }
            catch (Exception ex)
            {
                Forms.FrmTips.ShowTipsError(this, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Requests 16 bytes at 652, following the 636 field.
        /// </summary>
        private void btn_UniqueCode1_read_Click(object sender, EventArgs e)
        {
            txt_UniqueCode1.Text = "";
            byte[] data = Helper.ReadData(652, 16, 2);
            SendByte(data);
        }

        /// <summary>
        /// Writes the code as a 16-byte padded text field at 652.
        /// </summary>
        private void btn_UniqueCode1_write_Click(object sender, EventArgs e)
        {
            if (!System.Text.RegularExpressions.Regex.IsMatch(txt_UniqueCode1.Text, txt_UniqueCode1.PatternString))
            {
                Forms.FrmTips.ShowTipsError(this, (MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString()));
                return;
            }
            try
            {

                string s = "";
                s = txt_UniqueCode1.Text;
                byte[] bytes = Helper.StringPadRight(s, 16, 0);
                byte[] data = Helper.WriteData(652, 16, 0x22, bytes);
                SendByte(data);
            }
            catch (Exception ex)
            {
                Forms.FrmTips.ShowTipsError(this, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Requests 8 bytes at 668, half the width of the version and code fields.
        /// </summary>
        private void btn_MakeDate1_read_Click(object sender, EventArgs e)
        {
            txt_MakeDate1.Text = "";
            byte[] data = Helper.ReadData(668, 8, 2);
            SendByte(data);
        }

        /// <summary>
        /// Writes an 8-byte field, so both the pad width and the WriteData length are 8.
        /// </summary>
        private void btn_MakeDate1_write_Click(object sender, EventArgs e)
        {
            if (!System.Text.RegularExpressions.Regex.IsMatch(txt_MakeDate1.Text, txt_MakeDate1.PatternString))
            {
                Forms.FrmTips.ShowTipsError(this, (MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString()));
                return;
            }
            try
            {

                string s = "";
                s = txt_MakeDate1.Text;
                // Text longer or shorter than 8 is shaped by StringPadRight to the 8 bytes
                // WriteData is told to send.
                byte[] bytes = Helper.StringPadRight(s, 8, 0);
                byte[] data = Helper.WriteData(668, 8, 0x22, bytes);
                SendByte(data);
            }
            catch (Exception ex)
            {
                Forms.FrmTips.ShowTipsError(this, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Requests 8 bytes at 676, directly after the 8-byte field at 668.
        /// </summary>
        private void btn_SaleDate1_read_Click(object sender, EventArgs e)
        {
            txt_SaleDate1.Text = "";
            byte[] data = Helper.ReadData(676, 8, 2);
            SendByte(data);
        }

        /// <summary>
        /// Same 8-byte text write as the make date, at 676.
        /// </summary>
        private void btn_SaleDate1_write_Click(object sender, EventArgs e)
        {
            if (!System.Text.RegularExpressions.Regex.IsMatch(txt_SaleDate1.Text, txt_SaleDate1.PatternString))
            {
                Forms.FrmTips.ShowTipsError(this, (MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString()));
                return;
            }
            try
            {

                string s = "";
                s = txt_SaleDate1.Text;
                byte[] bytes = Helper.StringPadRight(s, 8, 0);
                byte[] data = Helper.WriteData(676, 8, 0x22, bytes);
                SendByte(data);
            }
            catch (Exception ex)
            {
                Forms.FrmTips.ShowTipsError(this, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Requests 16 bytes at 684, after the 676 field.
        /// </summary>
        private void btn_BluetoothName1_read_Click(object sender, EventArgs e)
        {
            txt_BluetoothName1.Text = "";
            byte[] data = Helper.ReadData(684, 16, 2);
            SendByte(data);
        }

        /// <summary>
        /// Writes the name as a 16-byte padded field at 684.
        /// </summary>
        private void btn_BluetoothName1_write_Click(object sender, EventArgs e)
        {
            if (!System.Text.RegularExpressions.Regex.IsMatch(txt_BluetoothName1.Text, txt_BluetoothName1.PatternString))
            {
                Forms.FrmTips.ShowTipsError(this, (MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString()));
                return;
            }
            try
            {

                string s = "";
                // Only this text write trims the input, so surrounding spaces never take up room
                // in the 16 bytes.
                s = txt_BluetoothName1.Text.Trim();
                byte[] bytes = Helper.StringPadRight(s, 16, 0);
                byte[] data = Helper.WriteData(684, 16, 0x22, bytes);
                SendByte(data);
            }
            catch (Exception ex)
            {
                Forms.FrmTips.ShowTipsError(this, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Empties every parameter text box and every batch box, including ones whose handlers are
        /// not in this class. The bulk read calls it first so that no old value is left showing.
        /// </summary>
        private void ClearCscs()
        {
            txt_SPBaudRate1.Text = "";
            txt_SPBaudRate2.Text = "";
            txt_SPBaudRate3.Text = "";
            txt_SPBaudRate4.Text = "";

            txt_CANBaudRate.Text = "";

            txt_funset1.Text = "";
            txt_BMS_EcInfo.Text = "";
            txt_Max_Batteries.Text = "";
            txt_TemperatureTest_Cnt.Text = "";
            txt_Chk_BaseVoltage.Text = "";
            txt_Chk_TVoltage.Text = "";
            txt_Chk_ECTrans_Dis.Text = "";

            txtUtu_Usart.Text = "";
            txt_ActiveCode.Text = "";
            txt_sysid2.Text = "";

            txt_HD_Version1.Text = "";
            txt_SoftVersion1.Text = "";
            txt_BootVersion.Text = "";
            txtBootVersion.Text = "";
            txt_UniqueCode1.Text = "";
            txt_MakeDate1.Text = "";
            txt_SaleDate1.Text = "";
            txt_BluetoothName1.Text = "";
            txtShort_Circuit_Current.Text = "";
            txtShort_Circuit_Delay.Text = "";

            txtBatchRate1.Text = "";
            txtBatchRate2.Text = "";
            txtBatchRate3.Text = "";
            txtBatchRate4.Text = "";
            txtBatchRateCan.Text = "";
            txtBatchGNPZ1.Text = "";
            txtBatchGNPZ2.Text = "";
            txtBatchBmsDLXX.Text = "";
            txtBatchXTDCCS.Text = "";
            txtBatchXTJCGS.Text = "";
            txtBatchJZJZDY.Text = "";
            txtBatchJZZYCS.Text = "";
            txtBatchJZDLLC.Text = "";
            txtBatchDtuPort.Text = "";
            txtBatchHDVersion.Text = "";
            txtBatchSoftVersion.Text = "";
            txtBatchKeyCode.Text = "";
            txtBatchMDate.Text = "";
            txtBatchSDate.Text = "";
            txtBatchBleName.Text = "";
            txtBatchUserCode.Text = "";
            txtBShort_Circuit_Delay.Text = "";
            txtBShort_Circuit_Current.Text = "";
            txt_CheckCode.Text = "";
            txt_UserCode.Text = "";
        }

        /// <summary>
        /// Bulk read: it clears the form, then sends two requests with a fixed pause between them.
        /// </summary>
        private void btn_cjcs_All_read_Click(object sender, EventArgs e)//一键获取清空数据
        {
            ClearCscs();
            // One request covers 180 from 528, that is 528 through 707. This span includes the
            // single fields above, such as 590, 600–616 and the text fields ending at 700.
            byte[] data = Helper.ReadData(528, 180, 2);
            SendByte(data);
            // Thread.Sleep runs on the UI thread, so the form stops responding for 300 ms between
            // the two requests.
            Thread.Sleep(300);
            // The second request uses 4096, length 12 and a third argument of 4 where every other
            // read here passes 2.
            byte[] sysIdRequest = Helper.ReadData(4096, 12, 4);
            SendByte(sysIdRequest);

        }
    }
}
