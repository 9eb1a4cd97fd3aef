/*
 * Handles the device parameter page of the main form. Each write button checks its textbox against
 * the control's own pattern, encodes the value either as a 2- or 4-byte integer through
 * BitConverter or as a fixed-width padded string, and passes offset, length, the code 38 and the
 * payload to Helper.WriteData before sending the frame with SendByte. Each read button clears its
 * box and sends Helper.ReadData with the same offset and length and the code 7. The offsets form
 * one flat address map: the fields tile 32–250 and 282–328 with no gaps or overlaps, and the bulk
 * read fetches 0–328 in two requests. A combined write packs the five adjacent fields starting at
 * 198 into one 52-byte frame, and a separate button sends a single request with code 81.
 */
using AntUserControl;
using MelneBex.Forms;
using NPOI.XSSF.UserModel;
using System;
using System.Data;
using System.IO.Ports;
using System.Net.NetworkInformation;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
namespace MelneBex
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Writes a 2-byte value at offset 32. It sits directly before the 32-byte block at 34, so
        /// widening it would overlap that block.
        /// </summary>
        private void btn_gprsinfo_brate_write_Click(object sender, EventArgs e)
        {
            // PatternString belongs to the custom textbox, so the accepted format is set where the
            // control is configured, not here. On a mismatch nothing is sent.
            if (!Regex.IsMatch(this.txt_gprsinfo_brate.Text, this.txt_gprsinfo_brate.PatternString))
            {
                // If the localized lookup returns an empty string, the built-in default message is
                // shown instead. On this failing path the lookup runs twice.
                FrmTips.ShowTipsError(this, (MultiLanguage.GetTextMsg("set_input_err").ToString() == "") ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }
            try
            {
                ushort value = 0;
                ushort result = 0;
                // The return value of TryParse is ignored. Text that does not fit a ushort, such
                // as "70000" or "-1", leaves result at 0, and 0 is written.
                ushort.TryParse(this.txt_gprsinfo_brate.Text, out result);
                value = result;
                // BitConverter emits the two bytes in host byte order. For 502 on a little-endian
                // machine that gives 0xF6, 0x01.
                byte[] array = BitConverter.GetBytes(value);
                // The arguments are offset, byte length, the write code 38 and the payload. The
                // length must match the payload size, which is 2 here.
                byte[] buff = Helper.WriteData(32, 2, 38, array);
                this.SendByte(buff);
            }
            catch (Exception ex)
            {
                // Any exception from building or sending the frame is only shown as a tip and is
                // not retried.
                FrmTips.ShowTipsError(this, ex.Message.ToString());
            }
        }
        /// <summary>
        /// Writes a 2-byte value at offset 282, directly before the 32-byte string at 284. It
        /// follows the same validate, parse and send path as the other numeric writes.
        /// </summary>
        private void btn_hserver_port_write_Click(object sender, EventArgs e)
        {
            if (!Regex.IsMatch(this.txt_hserver_port.Text, this.txt_hserver_port.PatternString))
            {
                FrmTips.ShowTipsError(this, (MultiLanguage.GetTextMsg("set_input_err").ToString() == "") ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }
            try
            {
                ushort value = 0;
                ushort result = 0;
                ushort.TryParse(this.txt_hserver_port.Text, out result);
                value = result;
                byte[] array = BitConverter.GetBytes(value);
                byte[] buff = Helper.WriteData(282, 2, 38, array);
                this.SendByte(buff);
            }
            catch (Exception ex)
            {
                FrmTips.ShowTipsError(this, ex.Message.ToString());
            }
        }
        /// <summary>
        /// Writes the text as a 32-byte block at 284, ending at 316 where the next port field
        /// starts. The text is sent as typed, so leading or trailing spaces count toward the 32
        /// bytes.
        /// </summary>
        private void btn_cserver_write_Click(object sender, EventArgs e)
        {
            if (!Regex.IsMatch(this.txt_cserver_ip.Text, this.txt_cserver_ip.PatternString))
            {
                FrmTips.ShowTipsError(this, (MultiLanguage.GetTextMsg("set_input_err").ToString() == "") ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }
            try
            {
                string buffer2 = "";
                buffer2 = this.txt_cserver_ip.Text;
                // StringPadRight is asked for 32 bytes to match the length given to WriteData on
                // the next line, so the two numbers must change together.
                byte[] array2 = Helper.StringPadRight(buffer2, 32, 0);
                byte[] buffer = Helper.WriteData(284, 32, 38, array2);
                this.SendByte(buffer);
            }
            catch (Exception ex2)
    {
    	    FrmTips.ShowTipsError(this, ex2.Message.ToString());
            }
        }
        /// <summary>
        /// Requests the 32 bytes at 284 with the read code 7. The box is cleared first, and this
        /// handler never puts a reply into it.
        /// </summary>
        private void btn_cserver_read_Click(object sender, EventArgs e)
        {
            this.txt_cserver_ip.Text = "";
            this.SendByte(Helper.ReadData(284, 32, 7));
        }
        /// <summary>
        /// Writes a 2-byte port at 316, between the string that ends at 316 and the field at 318.
        /// Its read handler below uses the same offset and length.
        /// </summary>
        private void btn_cserver_port_write_Click(object sender, EventArgs e)
        {
            if (!Regex.IsMatch(this.txt_cserver_port.Text, this.txt_cserver_port.PatternString))
            {
                FrmTips.ShowTipsError(this, (MultiLanguage.GetTextMsg("set_input_err").ToString() == "") ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }
            try
            {
                ushort value = 0;
                ushort result = 0;
                ushort.TryParse(this.txt_cserver_port.Text, out result);
                value = result;
                byte[] array = BitConverter.GetBytes(value);
                byte[] buff = Helper.WriteData(316, 2, 38, array);
                this.SendByte(buff);
            }
            catch (Exception ex)
            {
                FrmTips.ShowTipsError(this, ex.Message.ToString());
            }
        }
        /// <summary>
        /// Reads back the same 2 bytes at 316 that the write handler above stores.
        /// </summary>
        private void btn_cserver_port_read_Click(object sender, EventArgs e)
        {
            this.txt_cserver_port.Text = "";
            this.SendByte(Helper.ReadData(316, 2, 7));
        }
        /// <summary>
        /// Writes a 2-byte value at offset 318, which ends where the 2-byte field at 320 begins.
        /// </summary>
        private void btn_gprs_upd_write_Click(object sender, EventArgs e)
        {
            if (!Regex.IsMatch(this.txt_gprs_upd.Text, this.txt_gprs_upd.PatternString))
            {
                FrmTips.ShowTipsError(this, (MultiLanguage.GetTextMsg("set_input_err").ToString() == "") ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }
            try
            {
                ushort value = 0;
                ushort result = 0;
                ushort.TryParse(this.txt_gprs_upd.Text, out result);
                value = result;
                byte[] array = BitConverter.GetBytes(value);
                byte[] buff = Helper.WriteData(318, 2, 38, array);
                this.SendByte(buff);
            }
            catch (Exception ex)
            {
                FrmTips.ShowTipsError(this, ex.Message.ToString());
            }
        }
        /// <summary>
        /// Reads the 2 bytes at 318.
        /// </summary>
        private void btn_gprs_upd_read_Click(object sender, EventArgs e)
        {
            this.txt_gprs_upd.Text = "";
            this.SendByte(Helper.ReadData(318, 2, 7));
        }
        /// <summary>
        /// Writes a 32-byte string at offset 34, after the 2-byte field at 32 and ending at 66
        /// where an 8-byte block begins. The text is not trimmed.
        /// </summary>
        private void btn_gprs_ota_write_Click(object sender, EventArgs e)
        {
            if (!Regex.IsMatch(this.txt_gprs_ota.Text, this.txt_gprs_ota.PatternString))
            {
                FrmTips.ShowTipsError(this, (MultiLanguage.GetTextMsg("set_input_err").ToString() == "") ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }
            try
            {
                string buffer2 = "";
                buffer2 = this.txt_gprs_ota.Text;
                byte[] array2 = Helper.StringPadRight(buffer2, 32, 0);
                byte[] buffer = Helper.WriteData(34, 32, 38, array2);
                this.SendByte(buffer);
            }
            catch (Exception ex2)
    {
    	    FrmTips.ShowTipsError(this, ex2.Message.ToString());
            }
        }
        /// <summary>
        /// Reads back the 32-byte block from 34 to 66.
        /// </summary>
        private void btn_gprs_ota_read_Click(object sender, EventArgs e)
        {
            this.txt_gprs_ota.Text = "";
            this.SendByte(Helper.ReadData(34, 32, 7));
        }

        /// <summary>
        /// Writes an 8-byte string at 66. Only 8 bytes are reserved, from 66 to 74, before the next
        /// field, and the text is sent untrimmed.
        /// </summary>
        private void btn_gps_username_write_Click(object sender, EventArgs e)
        {
            if (!Regex.IsMatch(this.txt_gps_username.Text, this.txt_gps_username.PatternString))
            {
                FrmTips.ShowTipsError(this, (MultiLanguage.GetTextMsg("set_input_err").ToString() == "") ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }
            try
            {
                string buffer2 = "";
                buffer2 = this.txt_gps_username.Text;
                byte[] array2 = Helper.StringPadRight(buffer2, 8, 0);
                byte[] buffer = Helper.WriteData(66, 8, 38, array2);
                this.SendByte(buffer);
            }
            catch (Exception ex2)
    {
    	    FrmTips.ShowTipsError(this, ex2.Message.ToString());
            }
        }
        /// <summary>
        /// Reads the 8 bytes at 66.
        /// </summary>
        private void btn_gps_username_read_Click(object sender, EventArgs e)
        {
            this.txt_gps_username.Text = "";
            this.SendByte(Helper.ReadData(66, 8, 7));
        }
        /// <summary>
        /// Writes an 8-byte string at 74. Unlike the username field just before it, this text is
        /// trimmed before padding.
        /// </summary>
        private void btn_gps_pwd_write_Click(object sender, EventArgs e)
        {
            if (!Regex.IsMatch(this.txt_gps_pwd.Text, this.txt_gps_pwd.PatternString))
            {
                FrmTips.ShowTipsError(this, (MultiLanguage.GetTextMsg("set_input_err").ToString() == "") ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }
            try
            {
                string buffer2 = "";
                // For example, "  abc " is sent as "abc" followed by padding up to 8 bytes.
                buffer2 = this.txt_gps_pwd.Text.Trim();
                byte[] array2 = Helper.StringPadRight(buffer2, 8, 0);
                byte[] buffer = Helper.WriteData(74, 8, 38, array2);
                this.SendByte(buffer);
            }
            catch (Exception ex2)
    {
    	    FrmTips.ShowTipsError(this, ex2.Message.ToString());
            }
        }
        /// <summary>
        /// Reads the 8 bytes at 74.
        /// </summary>
        private void btn_gps_pwd_read_Click(object sender, EventArgs e)
        {
            this.txt_gps_pwd.Text = "";
            this.SendByte(Helper.ReadData(74, 8, 7));
        }
        /// <summary>
        /// Writes a 2-byte port at 82, which ends at 84 where the 32-byte filename block starts.
        /// </summary>
        private void btn_gps_port_write_Click(object sender, EventArgs e)
        {
            if (!Regex.IsMatch(this.txt_gps_port.Text, this.txt_gps_port.PatternString))
            {
                FrmTips.ShowTipsError(this, (MultiLanguage.GetTextMsg("set_input_err").ToString() == "") ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }
            try
            {
                ushort value = 0;
                ushort result = 0;
                ushort.TryParse(this.txt_gps_port.Text, out result);
                value = result;
                byte[] array = BitConverter.GetBytes(value);
                byte[] buff = Helper.WriteData(82, 2, 38, array);
                this.SendByte(buff);
            }
            catch (Exception ex)
            {
                FrmTips.ShowTipsError(this, ex.Message.ToString());
            }
        }
        /// <summary>
        /// Reads the 2 bytes at 82.
        /// </summary>
        private void btn_gps_port_read_Click(object sender, EventArgs e)
        {
            this.txt_gps_port.Text = "";
            this.SendByte(Helper.ReadData(82, 2, 7));
        }

        /// <summary>
        /// Writes a 32-byte trimmed string at 84, ending at 116 where the next group of fields
        /// starts.
        /// </summary>
        private void btn_gprs_upd_filename_write_Click(object sender, EventArgs e)
        {
            if (!Regex.IsMatch(this.txt_gprs_upd_filename.Text, this.txt_gprs_upd_filename.PatternString))
            {
                FrmTips.ShowTipsError(this, (MultiLanguage.GetTextMsg("set_input_err").ToString() == "") ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }
            try
            {
                string buffer2 = "";
                buffer2 = this.txt_gprs_upd_filename.Text.Trim();
                byte[] array2 = Helper.StringPadRight(buffer2, 32, 0);
                byte[] buffer = Helper.WriteData(84, 32, 38, array2);
                this.SendByte(buffer);
            }
            catch (Exception ex2)
    {
    	    FrmTips.ShowTipsError(this, ex2.Message.ToString());
            }
        }
        /// <summary>
        /// Reads the 32 bytes at 84.
        /// </summary>
        private void btn_gprs_upd_filename_read_Click(object sender, EventArgs e)
        {
            this.txt_gprs_upd_filename.Text = "";
            this.SendByte(Helper.ReadData(84, 32, 7));
        }
        /// <summary>
        /// Writes a 2-byte value at offset 320.
        /// </summary>
        private void btn_bms_upd_write_Click(object sender, EventArgs e)
        {
            if (!Regex.IsMatch(this.txt_bms_upd.Text, this.txt_bms_upd.PatternString))
            {
                FrmTips.ShowTipsError(this, (MultiLanguage.GetTextMsg("set_input_err").ToString() == "") ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }
            try
            {
                ushort value = 0;
                ushort result = 0;
                ushort.TryParse(this.txt_bms_upd.Text, out result);
                value = result;
                byte[] array = BitConverter.GetBytes(value);
                byte[] buff = Helper.WriteData(320, 2, 38, array);
                this.SendByte(buff);
            }
            catch (Exception ex)
            {
                FrmTips.ShowTipsError(this, ex.Message.ToString());
            }
        }
        /// <summary>
        /// Reads the 2 bytes at 320.
        /// </summary>
        private void btn_bms_upd_read_Click(object sender, EventArgs e)
        {
            this.txt_bms_upd.Text = "";
            this.SendByte(Helper.ReadData(320, 2, 7));
        }
        /// <summary>
        /// Writes a 32-byte trimmed string at 116. This opens the run 116–198, which repeats the
        /// layout of 34–116: a 32-byte string, two 8-byte strings, a 2-byte value, then a 32-byte
        /// string.
        /// </summary>
        private void btn_bms_ota_ip_write_Click(object sender, EventArgs e)
        {
            if (!Regex.IsMatch(this.txt_bms_ota_ip.Text, this.txt_bms_ota_ip.PatternString))
            {
                FrmTips.ShowTipsError(this, (MultiLanguage.GetTextMsg("set_input_err").ToString() == "") ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }
            try
            {
                string buffer2 = "";
                buffer2 = this.txt_bms_ota_ip.Text.Trim();
                byte[] array2 = Helper.StringPadRight(buffer2,32, 0);
                byte[] buffer = Helper.WriteData(116, 32, 38, array2);
                this.SendByte(buffer);
            }
            catch (Exception ex2)
    {
    	    FrmTips.ShowTipsError(this, ex2.Message.ToString());
            }
        }
        /// <summary>
        /// Reads the 32 bytes at 116.
        /// </summary>
        private void btn_bms_ota_ip_read_Click(object sender, EventArgs e)
        {
            this.txt_bms_ota_ip.Text = "";
            this.SendByte(Helper.ReadData(116, 32, 7));
        }
        /// <summary>
        /// Writes an 8-byte trimmed string at 148.
        /// </summary>
        private void btn_bms_username_write_Click(object sender, EventArgs e)
        {
            if (!Regex.IsMatch(this.txt_bms_username.Text, this.txt_bms_username.PatternString))
            {
                FrmTips.ShowTipsError(this, (MultiLanguage.GetTextMsg("set_input_err").ToString() == "") ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }
            try
            {
                string buffer2 = "";
                buffer2 = this.txt_bms_username.Text.Trim();
                byte[] array2 =  Helper.StringPadRight(buffer2, 8, 0);
                byte[] buffer = Helper.WriteData(148, 8, 38, array2);
                this.SendByte(buffer);
            }
            catch (Exception ex2)
    {
    	    FrmTips.ShowTipsError(this, ex2.Message.ToString());
            }
        }
        /// <summary>
        /// Reads the 8 bytes at 148.
        /// </summary>
        private void btn_bms_username_read_Click(object sender, EventArgs e)
        {
            this.txt_bms_username.Text = "";
            this.SendByte(Helper.ReadData(148, 8, 7));
        }
        /// <summary>
        /// Writes an 8-byte trimmed string at 156, ending at 164.
        /// </summary>
        private void btn_bms_pwd_write_Click(object sender, EventArgs e)
        {
            if (!Regex.IsMatch(this.txt_bms_pwd.Text, this.txt_bms_pwd.PatternString))
            {
                FrmTips.ShowTipsError(this, (MultiLanguage.GetTextMsg("set_input_err").ToString() == "") ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }
            try
            {
                string buffer2 = "";
                buffer2 = this.txt_bms_pwd.Text.Trim();
                byte[] array2 = Helper.StringPadRight(buffer2, 8, 0);
                byte[] buffer = Helper.WriteData(156, 8, 38, array2);
                this.SendByte(buffer);
            }
            catch (Exception ex2)
    {
    	    FrmTips.ShowTipsError(this, ex2.Message.ToString());
            }
        }
        /// <summary>
        /// Reads the 8 bytes at 156.
        /// </summary>
        private void btn_bms_pwd_read_Click(object sender, EventArgs e)
        {
            this.txt_bms_pwd.Text = "";
            this.SendByte(Helper.ReadData(156, 8, 7));
        }
        /// <summary>
        /// Writes a 2-byte value at 164. Offset 164 is also where the second bulk read begins, so
        /// this field is the first thing that request covers.
        /// </summary>
        private void btn_bms_port_write_Click(object sender, EventArgs e)
        {
            if (!Regex.IsMatch(this.txt_bms_port.Text, this.txt_bms_port.PatternString))
            {
                FrmTips.ShowTipsError(this, (MultiLanguage.GetTextMsg("set_input_err").ToString() == "") ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }
            try
            {
                ushort value = 0;
                ushort result = 0;
                ushort.TryParse(this.txt_bms_port.Text, out result);
                value = result;
                byte[] array = BitConverter.GetBytes(value);
                byte[] buff = Helper.WriteData(164, 2, 38, array);
                this.SendByte(buff);
            }
            catch (Exception ex)
            {
                FrmTips.ShowTipsError(this, ex.Message.ToString());
            }
        }
        /// <summary>
        /// Reads the 2 bytes at 164.
        /// </summary>
        private void btn_bms_port_read_Click(object sender, EventArgs e)
        {
            this.txt_bms_port.Text = "";
            this.SendByte(Helper.ReadData(164, 2, 7));
        }
        /// <summary>
        /// Writes a 32-byte trimmed string at 166, ending at 198 where the block handled by the
        /// combined write starts.
        /// </summary>
        private void btn_bmsfilename_write_Click(object sender, EventArgs e)
        {
            if (!Regex.IsMatch(this.txt_bms_upd_filename.Text, this.txt_bms_upd_filename.PatternString))
            {
                FrmTips.ShowTipsError(this, (MultiLanguage.GetTextMsg("set_input_err").ToString() == "") ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }
            try
            {
                string buffer2 = "";
                buffer2 = this.txt_bms_upd_filename.Text.Trim();
                byte[] array2 = Helper.StringPadRight(buffer2, 32, 0);
                byte[] buffer = Helper.WriteData(166, 32, 38, array2);
                this.SendByte(buffer);
            }
            catch (Exception ex2)
    {
    	    FrmTips.ShowTipsError(this, ex2.Message.ToString());
            }
        }
        /// <summary>
        /// Reads the 32 bytes at 166.
        /// </summary>
        private void btn_bms_filename_read_Click(object sender, EventArgs e)
        {
            this.txt_bms_upd_filename.Text = "";
            this.SendByte(Helper.ReadData(166, 32, 7));
        }

        /// <summary>
        /// Writes a 2-byte value at offset 322.
        /// </summary>
        private void btn_fileupd_write_Click(object sender, EventArgs e)
        {
            if (!Regex.IsMatch(this.txt_fileupd.Text, this.txt_fileupd.PatternString))
            {
                FrmTips.ShowTipsError(this, (MultiLanguage.GetTextMsg("set_input_err").ToString() == "") ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }
            try
            {
                ushort value = 0;
                ushort result = 0;
                ushort.TryParse(this.txt_fileupd.Text, out result);
                value = result;
                byte[] array = BitConverter.GetBytes(value);
                byte[] buff = Helper.WriteData(322, 2, 38, array);
                this.SendByte(buff);
            }
            catch (Exception ex)
            {
                FrmTips.ShowTipsError(this, ex.Message.ToString());
            }
        }
        /// <summary>
        /// Reads the 2 bytes at 322.
        /// </summary>
        private void btn_fileupd_read_Click(object sender, EventArgs e)
        {
            this.txt_fileupd.Text = "";
            this.SendByte(Helper.ReadData(322, 2, 7));
        }
        /// <summary>
        /// Writes 32 bytes at 198 without trimming, while the combined write trims the same box.
        /// For text with surrounding spaces, the two buttons therefore store different bytes.
        /// </summary>
        private void btn_datarec_updserver_write_Click(object sender, EventArgs e)
        {
            if (!Regex.IsMatch(this.txt_datarec_upd_server.Text, this.txt_datarec_upd_server.PatternString))
            {
                FrmTips.ShowTipsError(this, (MultiLanguage.GetTextMsg("set_input_err").ToString() == "") ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }
            try
            {
                string buffer2 = "";
                buffer2 = this.txt_datarec_upd_server.Text;
                byte[] array2 = Helper.StringPadRight(buffer2, 32, 0);
                byte[] buffer = Helper.WriteData(198, 32, 38, array2);
                this.SendByte(buffer);
            }
            catch (Exception ex2)
    {
    	    FrmTips.ShowTipsError(this, ex2.Message.ToString());
            }
        }

        /// <summary>
        /// Reads the 32 bytes at 198.
        /// </summary>
        private void btn_datarec_updserver_read_Click(object sender, EventArgs e)
        {
            this.txt_datarec_upd_server.Text = "";
            this.SendByte(Helper.ReadData(198, 32, 7));
        }
        /// <summary>
        /// Writes 8 untrimmed bytes at 230, which is relative offset 32 inside the combined-write
        /// block.
        /// </summary>
        private void btn_username_write_Click(object sender, EventArgs e)
        {
            if (!Regex.IsMatch(this.txt_username.Text, this.txt_username.PatternString))
            {
                FrmTips.ShowTipsError(this, (MultiLanguage.GetTextMsg("set_input_err").ToString() == "") ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }
            try
            {
                string buffer2 = "";
                buffer2 = this.txt_username.Text;
                byte[] array2 =  Helper.StringPadRight(buffer2, 8, 0);
                byte[] buffer = Helper.WriteData(230, 8, 38, array2);
                this.SendByte(buffer);
            }
            catch (Exception ex2)
    {
    	    FrmTips.ShowTipsError(this, ex2.Message.ToString());
            }
        }
        /// <summary>
        /// Reads the 8 bytes at 230.
        /// </summary>
        private void btn_username_read_Click(object sender, EventArgs e)
        {
            this.txt_username.Text = "";
            this.SendByte(Helper.ReadData(230, 8, 7));
        }
        /// <summary>
        /// Writes 8 untrimmed bytes at 238, which is relative offset 40 inside the combined-write
        /// block.
        /// </summary>
        private void btn_pwd_write_Click(object sender, EventArgs e)
        {
            if (!Regex.IsMatch(this.txt_pwd.Text, this.txt_pwd.PatternString))
            {
                FrmTips.ShowTipsError(this, (MultiLanguage.GetTextMsg("set_input_err").ToString() == "") ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }
            try
            {
                string buffer2 = "";
                buffer2 = this.txt_pwd.Text;
                byte[] array2 =  Helper.StringPadRight(buffer2, 8, 0);
                byte[] buffer = Helper.WriteData(238, 8, 38, array2);
                this.SendByte(buffer);
            }
            catch (Exception ex2)
    {
    	    FrmTips.ShowTipsError(this, ex2.Message.ToString());
            }
        }
        /// <summary>
        /// Reads the 8 bytes at 238.
        /// </summary>
        private void btn_pwd_read_Click(object sender, EventArgs e)
        {
            this.txt_pwd.Text = "";
            this.SendByte(Helper.ReadData(238, 8, 7));
        }
        /// <summary>
        /// Writes a 2-byte value at 246, which is relative offset 48 inside the combined-write
        /// block.
        /// </summary>
        private void btn_file_port_write_Click(object sender, EventArgs e)
        {
            if (!Regex.IsMatch(this.txt_file_port.Text, this.txt_file_port.PatternString))
            {
                FrmTips.ShowTipsError(this, (MultiLanguage.GetTextMsg("set_input_err").ToString() == "") ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }
            try
            {
                ushort value = 0;
                ushort result = 0;
                ushort.TryParse(this.txt_file_port.Text, out result);
                value = result;
                byte[] array = BitConverter.GetBytes(value);
                byte[] buff = Helper.WriteData(246, 2, 38, array);
                this.SendByte(buff);
            }
            catch (Exception ex)
            {
                FrmTips.ShowTipsError(this, ex.Message.ToString());
            }
        }
        /// <summary>
        /// Reads the 2 bytes at 246.
        /// </summary>
        private void btn_file_port_read_Click(object sender, EventArgs e)
        {
            this.txt_file_port.Text = "";
            this.SendByte(Helper.ReadData(246, 2, 7));
        }
        /// <summary>
        /// Writes a 2-byte value at 248, the last field of the 198–250 group.
        /// </summary>
        private void btn_filetype_write_Click(object sender, EventArgs e)
        {
            if (!Regex.IsMatch(this.txt_filetype.Text, this.txt_filetype.PatternString))
            {
                FrmTips.ShowTipsError(this, (MultiLanguage.GetTextMsg("set_input_err").ToString() == "") ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }
            try
            {
                ushort value = 0;
                ushort result = 0;
                ushort.TryParse(this.txt_filetype.Text, out result);
                value = result;
                byte[] array = BitConverter.GetBytes(value);
                byte[] buff = Helper.WriteData(248, 2, 38, array);
                this.SendByte(buff);
            }
            catch (Exception ex)
            {
                FrmTips.ShowTipsError(this, ex.Message.ToString());
            }
        }
        /// <summary>
        /// Reads the 2 bytes at 248.
        /// </summary>
        private void btn_filetype_read_Click(object sender, EventArgs e)
        {
            this.txt_filetype.Text = "";
            this.SendByte(Helper.ReadData(248, 2, 7));
        }



        /// <summary>
        /// Writes the only 4-byte field on this page, a uint at 324. It ends at 328, which is also
        /// where the bulk read stops.
        /// </summary>
        private void btn_runtimes_write_Click(object sender, EventArgs e)
        {
            if (!Regex.IsMatch(this.txt_runtimes.Text, this.txt_runtimes.PatternString))
            {
                FrmTips.ShowTipsError(this, (MultiLanguage.GetTextMsg("set_input_err").ToString() == "") ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }
            try
            {
                uint value = 0u;
                uint result = 0u;
                // Text out of range for a uint, such as "4294967296", leaves result at 0, and 0 is
                // written.
                uint.TryParse(this.txt_runtimes.Text, out result);
                value = result;
                // The 4 bytes come out in host byte order. For 100000 on a little-endian machine
                // they are A0 86 01 00.
                byte[] array = BitConverter.GetBytes(value);
                byte[] buff = Helper.WriteData(324, 4, 38, array);
                this.SendByte(buff);
            }
            catch (Exception ex)
            {
                FrmTips.ShowTipsError(this, ex.Message.ToString());
            }
        }


        /// <summary>
        /// Calls InitGprsParamForm and then requests 0–164 and 164–328 as two 164-byte reads.
        /// Together they cover every field written in this file, and the split falls on the field
        /// boundary at 164.
        /// </summary>
        private void btn_gprs_All_read_Click(object sender, EventArgs e)
        {
            InitGprsParamForm();
            // The two requests are sent back to back, with no wait between them.
            this.SendByte(Helper.ReadData(0, 164, 7));
            this.SendByte(Helper.ReadData(164, 164, 7));
        }
        /// <summary>
        /// Sends one request with code 81 at offset 7 and length 0. It does no input validation and
        /// catches no exception, unlike the write handlers.
        /// </summary>
        private void btn_GPRS_SaveAppParam_Click(object sender, EventArgs e)
        {
            ushort value = 0;
            // The payload is two zero bytes, even though the length argument is 0.
            byte[] array = BitConverter.GetBytes(value);
            byte[] buff = Helper.WriteData(7, 0, 81, array);
            this.SendByte(buff);
        }
        /// <summary>
        /// Writes the five fields from 198 to 250 in one frame. All five boxes are validated first,
        /// in order, and the first failure stops everything, so nothing is sent unless every box
        /// passes.
        /// </summary>
        private void btn_gprsData_All_write_Click(object sender, EventArgs e)
        {
            if (!Regex.IsMatch(this.txt_datarec_upd_server.Text, this.txt_datarec_upd_server.PatternString))
            {
                FrmTips.ShowTipsError(this, (MultiLanguage.GetTextMsg("set_input_err").ToString() == "") ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }
            if (!Regex.IsMatch(this.txt_username.Text, this.txt_username.PatternString))
            {
                FrmTips.ShowTipsError(this, (MultiLanguage.GetTextMsg("set_input_err").ToString() == "") ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }
            if (!Regex.IsMatch(this.txt_pwd.Text, this.txt_pwd.PatternString))
            {
                FrmTips.ShowTipsError(this, (MultiLanguage.GetTextMsg("set_input_err").ToString() == "") ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }
            if (!Regex.IsMatch(this.txt_file_port.Text, this.txt_file_port.PatternString))
            {
                FrmTips.ShowTipsError(this, (MultiLanguage.GetTextMsg("set_input_err").ToString() == "") ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }
            if (!Regex.IsMatch(this.txt_filetype.Text, this.txt_filetype.PatternString))
            {
                FrmTips.ShowTipsError(this, (MultiLanguage.GetTextMsg("set_input_err").ToString() == "") ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }
            try
            {
                // pos is the write cursor into data. After each loop it stands at 32, 40, 48, 50
                // and finally 52, the same relative offsets that the single-field handlers use at
                // 198, 230, 238, 246 and 248.
                ushort pos = 0;
                ushort value = 0;
                decimal d;
                int i = 0;
                // Sized to hold exactly the 52 bytes that the loops below fill. The running index
                // pos ends at 52.
                byte[] data = new byte[52];
                // Unlike the single-field handler for this box, the text is trimmed before
                // padding. Calling ToString on Text returns the same string.
                byte[] bytes = Helper.StringPadRight(this.txt_datarec_upd_server.Text.ToString().Trim(), 32, 0);
               i = 0;
                // Each copy loop runs to bytes.Length, so the total reaches 52 only when every
                // padded block has the requested size. A longer block would run past data and
                // throw, and the catch below reports it.
                while (i < bytes.Length)
                {
                    data[pos++] = bytes[i];
                    i++;
                }
               // Fills the 8-byte block at relative offset 32 (absolute 230) with trimmed text.
               bytes = Helper.StringPadRight(this.txt_username.Text.ToString().Trim(), 8, 0);
                i = 0;
                while (i < bytes.Length)
                {
                    data[pos++] = bytes[i];
                    i++;
                }
               // Fills the 8-byte block at relative offset 40 (absolute 238) with trimmed text.
               bytes = Helper.StringPadRight(this.txt_pwd.Text.ToString().Trim(), 8, 0);
                i = 0;
                while (i < bytes.Length)
                {
                    data[pos++] = bytes[i];
                    i++;
                }

                // If the text does not parse, TryParse sets d to 0 and 0 is written.
                decimal.TryParse(this.txt_file_port.Text.ToString().Trim(), out d);
                // The decimal-to-ushort cast drops fractions, so "80.9" becomes 80. It throws
                // OverflowException outside 0–65535, for example for "70000", and that aborts the
                // whole write through the catch. The single-field handler would write 0 for the
                // same input.
                value = (ushort)d;
                bytes = BitConverter.GetBytes(value);
                i = 0;
                while (i < bytes.Length)
                {
                    data[pos++] = bytes[i];
                    i++;
                }

                // Uses the same parse and cast for the 2-byte field at relative offset 50
                // (absolute 248).
                decimal.TryParse(this.txt_filetype.Text.ToString().Trim(), out d);
                value = (ushort)d;
                bytes = BitConverter.GetBytes(value);
                i = 0;
                while (i < bytes.Length)
                {
                    data[pos++] = bytes[i];
                    i++;
                }
                // Offset 198 and length 52 must agree with the size of data and the layout above.
                // One frame overwrites all five fields together.
                byte[] frame = Helper.WriteData(198, 52, 38, data);
                 this.SendByte(frame);
            }
            catch (Exception ex)
            {
                // Errors from parsing, casting, copying or sending all end here. No partial write
                // is sent, because the frame is built only after all copying succeeds.
                FrmTips.ShowTipsError(this, ex.Message.ToString());
            }
        }
    }
}
