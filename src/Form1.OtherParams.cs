/*
 * Reads and writes device parameters from button clicks. Each read handler clears its text box(es)
 * and sends a request built by Helper.ReadData for a fixed start address and byte length. Each
 * write handler first checks its text boxes against their own PatternString. It then converts the
 * values to 16-bit words, lays them out as bytes with BitConverter, and sends a frame built by
 * Helper.WriteData through SendByte. The block handlers for address 378 cover the nine
 * single-field addresses 378–394 in one request, so their buffer order must follow that address
 * order. Conversion errors are caught and shown through FrmTips.
 */
using System;
using System.Windows.Forms;
using System.IO.Ports;
using System.Net.Sockets;
using System.Text;
using System.Net.NetworkInformation;
using System.Text.RegularExpressions;
using MelneBex.Forms;

namespace MelneBex
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Checks fifteen inputs, then builds one 80-byte block for start address 298. The block
        /// holds sixteen scaled 16-bit words (32 bytes), five password fields (8+8+8+8+12 = 44
        /// bytes) and two trailing words (4 bytes), sent as a single write.
        /// </summary>
        private void btn_xtcs_All_write_Click(object sender, EventArgs e)
        {
            // Each check returns at the first box that fails, so nothing is sent unless all
            // fifteen match. The password boxes packed further down are not checked.
            if (!Regex.IsMatch(txt_Current_Range.Text, txt_Current_Range.PatternString))
            {
                // Shows the localized "set_input_err" text, or a built-in message when the lookup
                // comes back as an empty string.
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }
            if (!Regex.IsMatch(txt_Auto_Stand_Time.Text, txt_Auto_Stand_Time.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }
            if (!Regex.IsMatch(txt_Bluetooth_ADD_Set.Text, txt_Bluetooth_ADD_Set.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }
            if (!Regex.IsMatch(txt_Stand_Current.Text, txt_Stand_Current.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }
            if (!Regex.IsMatch(txt_Temperature_Shield.Text, txt_Temperature_Shield.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }

            if (!Regex.IsMatch(txt_Precharge_Current.Text, txt_Precharge_Current.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }
            if (!Regex.IsMatch(txt_System_Ref.Text, txt_System_Ref.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }
            if (!Regex.IsMatch(txt_Pack_Voltage_Parameter.Text, txt_Pack_Voltage_Parameter.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }
            if (!Regex.IsMatch(txt_All_Timer_ms_Init.Text, txt_All_Timer_ms_Init.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }

            if (!Regex.IsMatch(txt_ProhibitedDisTime.Text, txt_ProhibitedDisTime.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }
            if (!Regex.IsMatch(txt_ProhibitedChTime.Text, txt_ProhibitedChTime.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }
            if (!Regex.IsMatch(txt_AllowDisTime.Text, txt_AllowDisTime.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }
            if (!Regex.IsMatch(txt_AllowChTime.Text, txt_AllowChTime.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }
            if (!Regex.IsMatch(txtJumperConL.Text, txtJumperConL.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }
            if (!Regex.IsMatch(txtJumperConH.Text, txtJumperConH.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }

            // Only conversion, packing and sending are inside the try; the pattern checks above
            // run before it.
            try
            {
                // Only indices 0–15, 38 and 39 are read during packing. Index 15 is set to zero
                // and 38 and 39 are never assigned, so those words go out as zero.
                ushort[] buff = new ushort[40];
                ushort temp = 0;
                decimal sd;
                sd = 0;
                // When TryParse fails it sets sd to 0, so text that matched the pattern but does
                // not parse as a decimal is sent as 0 instead of being rejected.
                decimal.TryParse(txt_Current_Range.Text, out sd);
                // Scaled by 10, then cast. The decimal-to-ushort cast truncates toward zero and
                // throws OverflowException outside 0–65535, and the catch below reports it.
                // Example: 12.34 → 123.4 → 123 is sent, while 6553.6 → 65536 throws.
                temp = (ushort)(sd * 10);
                buff[0] = temp;
                sd = 0;
                decimal.TryParse(txt_Auto_Stand_Time.Text, out sd);
                // Multiplying by 1 keeps the value, but the cast still drops any fraction, so 5.9
                // is sent as 5.
                temp = (ushort)(sd*1);
                buff[1] = temp;
                sd = 0;
                decimal.TryParse(txt_Bluetooth_ADD_Set.Text, out sd);
                // No scaling: the whole-number part is sent, and values above 65535 throw.
                temp = (ushort)sd;
                buff[2] = temp;
                sd = 0;
                decimal.TryParse(txt_Stand_Current.Text, out sd);
                // Same ×10 scaling as word 0, so 0.5 is sent as 5.
                temp = (ushort)(sd * 10);
                buff[3] = temp;
                sd = 0;
                decimal.TryParse(txt_Temperature_Shield.Text, out sd);
                temp = (ushort)sd;
                buff[4] = temp;
                sd = 0;
                decimal.TryParse(txt_Precharge_Current.Text, out sd);
                temp = (ushort)(sd * 1);
                buff[5] = temp;
                sd = 0;
                decimal.TryParse(txt_System_Ref.Text, out sd);
                // Scaled by 1000, so only inputs up to 65.535 fit: 3.3 is sent as 3300, and 65.536
                // throws OverflowException.
                temp = (ushort)(sd * 1000);
                buff[6] = temp;
                sd = 0;
                decimal.TryParse(txt_Pack_Voltage_Parameter.Text, out sd);
                // Words 7 to 14 take the typed value unscaled, truncated to a whole number.
                temp = (ushort)(sd);
                buff[7] = temp;
                sd = 0;
                decimal.TryParse(txt_All_Timer_ms_Init.Text, out sd);
                temp = (ushort)(sd);
                buff[8] = temp;
                sd = 0;
                decimal.TryParse(txt_ProhibitedDisTime.Text, out sd);
                temp = (ushort)(sd);
                buff[9] = temp;
                sd = 0;
                decimal.TryParse(txt_ProhibitedChTime.Text, out sd);
                temp = (ushort)(sd);
                buff[10] = temp;
                sd = 0;
                decimal.TryParse(txt_AllowDisTime.Text, out sd);
                temp = (ushort)(sd);
                buff[11] = temp;
                sd = 0;
                decimal.TryParse(txt_AllowChTime.Text, out sd);
                temp = (ushort)(sd);
                buff[12] = temp;
                sd = 0;
                decimal.TryParse(txtJumperConL.Text, out sd);
                temp = (ushort)(sd);
                buff[13] = temp;
                sd = 0;
                decimal.TryParse(txtJumperConH.Text, out sd);
                temp = (ushort)(sd);
                buff[14] = temp;
                // Word 15 carries no input and fills bytes 30–31 with zeros.
                buff[15] = 0;

                // Layout: bytes 0–31 hold words 0–15, 32–63 the four 8-byte passwords, 64–75 the
                // 12-byte fifth password, and 76–79 words 38 and 39. The running index j must end
                // at exactly 80 to match the length given to WriteData.
                byte[] needbytes = new byte[80];
                byte[] bytebuff;
                int j = 0;
                // Sixteen words at two bytes each leave j at 32 when the loop ends.
                for (int i = 0; i < 16; i++)
                {
                    // BitConverter follows the machine's byte order, which is little-endian on
                    // usual Windows hardware, so 300 (0x012C) is stored as 0x2C and then 0x01.
                    bytebuff = BitConverter.GetBytes(buff[i]);
                    for (int k = 0; k < bytebuff.Length; k++)
                    {
                        needbytes[j++] = bytebuff[k];
                    }
                }
                //保存authpwd
                {
                    string authpwd = "";
                    byte[] tempbuff;
                    authpwd = txt_Lv1AuthPwd1.Text;
                    // The result of Helper.StringPadRight is copied whole and j advances by its
                    // length. The fixed layout therefore relies on it being exactly the requested
                    // width, 8 bytes here.
                    tempbuff = Helper.StringPadRight(authpwd, 8, 0);
                    for (int i = 0; i < tempbuff.Length; i++)
                    {
                        needbytes[j++] = tempbuff[i];
                    }
                    // Copies the second password field into bytes 40–47, right after the first at
                    // 32–39.
                    authpwd = txt_Lv2AuthPwd1.Text;
                    tempbuff = Helper.StringPadRight(authpwd, 8, 0);
                    for (int i = 0; i < tempbuff.Length; i++)
                    {
                        needbytes[j++] = tempbuff[i];
                    }
                    authpwd = txt_Lv3AuthPwd1.Text;
                    tempbuff = Helper.StringPadRight(authpwd, 8, 0);
                    for (int i = 0; i < tempbuff.Length; i++)
                    {
                        needbytes[j++] = tempbuff[i];
                    }
                    authpwd = txt_Lv4AuthPwd1.Text;
                    tempbuff = Helper.StringPadRight(authpwd, 8, 0);
                    for (int i = 0; i < tempbuff.Length; i++)
                    {
                        needbytes[j++] = tempbuff[i];
                    }
                    authpwd = txt_Lv5AuthPwd1.Text;
                    // The fifth password field is 12 bytes wide instead of 8, which puts j at 76
                    // afterwards.
                    tempbuff = Helper.StringPadRight(authpwd, 12, 0);
                    for (int i = 0; i < tempbuff.Length; i++)
                    {
                        needbytes[j++] = tempbuff[i];
                    }
                    // Words 38 and 39 are never assigned above, so these last four bytes are zero.
                    bytebuff = BitConverter.GetBytes(buff[38]);
                    for (int k = 0; k < bytebuff.Length; k++)
                    {
                        needbytes[j++] = bytebuff[k];
                    }
                    bytebuff = BitConverter.GetBytes(buff[39]);
                    for (int k = 0; k < bytebuff.Length; k++)
                    {
                        needbytes[j++] = bytebuff[k];
                    }

                }
                byte[] Datatarget;
                // Start address 298 with length 80, equal to needbytes.Length. Every write in this
                // file passes 34 as the third argument, and every read passes 2.
                Datatarget = Helper.WriteData(298, 80, 34, needbytes);
                // SendByte is the last step, so a conversion failure earlier in the try means no
                // frame is sent at all.
                SendByte(Datatarget);
            }
            catch (Exception ex)
            {
                // Shows the exception message, such as an OverflowException from a scaled value
                // that does not fit in 16 bits.
                FrmTips.ShowTipsError(this, ex.Message.ToString());
            }
        }


        /// <summary>
        /// Empties the box and requests 2 bytes at address 378. The handler only sends the request;
        /// it neither waits for nor parses a reply.
        /// </summary>
        private void btn_TyreLenth_read_Click(object sender, EventArgs e)
        {
            txt_TyreLenth.Text = "";
            byte[] Datatarget = Helper.ReadData(378, 2, 2);
            SendByte(Datatarget);
        }

        /// <summary>
        /// Writes one 16-bit value to address 378 after checking the box's pattern.
        /// </summary>
        private void btn_TyreLenth_write_Click(object sender, EventArgs e)
        {
            if (!Regex.IsMatch(txt_TyreLenth.Text, txt_TyreLenth.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }
            try
            {
                ushort temp = 0;
                decimal sd;
                sd = 0;
                // A failed parse leaves sd at 0, which is then sent.
                decimal.TryParse(txt_TyreLenth.Text, out sd);
                // The cast truncates any fraction and throws OverflowException for 65536 or more,
                // or for −1 or less. For example, 70000 is reported through the catch and not
                // sent.
                temp = (ushort)sd;
                // GetBytes on a ushort always yields two bytes, matching the length 2 passed to
                // WriteData.
                Byte[] sendbuff = BitConverter.GetBytes(temp);
                byte[] Datatarget;
                Datatarget = Helper.WriteData(378, 2, 34, sendbuff);
                SendByte(Datatarget);
            }
            catch (Exception ex)
            {
                FrmTips.ShowTipsError(this, ex.Message.ToString());
            }

        }

        /// <summary>
        /// Empties the box and requests the 2-byte field at address 380, the word after 378.
        /// </summary>
        private void btn_Impulse_WeekTimes_read_Click(object sender, EventArgs e)
        {
            txt_Impulse_WeekTimes.Text = "";
            byte[] Datatarget = Helper.ReadData(380, 2, 2);
            SendByte(Datatarget);
        }

        /// <summary>
        /// Writes one 16-bit value to address 380, using the same decimal-then-cast conversion as
        /// the 378 field.
        /// </summary>
        private void btn_Impulse_WeekTimes_write_Click(object sender, EventArgs e)
        {
            if (!Regex.IsMatch(txt_Impulse_WeekTimes.Text, txt_Impulse_WeekTimes.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }
            try
            {
                ushort temp = 0;
                decimal sd;
                sd = 0;
                decimal.TryParse(txt_Impulse_WeekTimes.Text, out sd);
                temp = (ushort)sd;
                Byte[] sendbuff = BitConverter.GetBytes(temp);
                byte[] Datatarget;
                Datatarget = Helper.WriteData(380, 2, 34, sendbuff);
                SendByte(Datatarget);
            }
            catch (Exception ex)
            {
                FrmTips.ShowTipsError(this, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Empties the box and requests the 2-byte field at address 382.
        /// </summary>
        private void btn_SubMachine_Cnt_read_Click(object sender, EventArgs e)
        {
            txt_SubMachine_Cnt.Text = "";
            byte[] Datatarget = Helper.ReadData(382, 2, 2);
            SendByte(Datatarget);
        }

        /// <summary>
        /// Writes one 16-bit value to address 382. Out-of-range input throws in the cast and is
        /// reported.
        /// </summary>
        private void btn_SubMachine_Cnt_write_Click(object sender, EventArgs e)
        {
            if (!Regex.IsMatch(txt_SubMachine_Cnt.Text, txt_SubMachine_Cnt.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }
            try
            {
                ushort temp = 0;
                decimal sd;
                sd = 0;
                decimal.TryParse(txt_SubMachine_Cnt.Text, out sd);
                temp = (ushort)sd;
                Byte[] sendbuff = BitConverter.GetBytes(temp);
                byte[] Datatarget;
                Datatarget = Helper.WriteData(382, 2, 34, sendbuff);
                SendByte(Datatarget);
            }
            catch (Exception ex)
            {
                FrmTips.ShowTipsError(this, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Empties the box and requests the 2-byte field at address 384.
        /// </summary>
        private void btn_Attach_Parm1_read_Click(object sender, EventArgs e)
        {
            txt_Attach_Parm1.Text = "";
            byte[] Datatarget = Helper.ReadData(384, 2, 2);
            SendByte(Datatarget);
        }

        /// <summary>
        /// Writes one 16-bit value to address 384, parsing the text directly as ushort.
        /// </summary>
        private void btn_Attach_Parm1_write_Click(object sender, EventArgs e)
        {
            if (!Regex.IsMatch(txt_Attach_Parm1.Text, txt_Attach_Parm1.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }
            try
            {
                ushort sd;
                // Unlike the decimal path, ushort.TryParse fails on text such as 70000, −1 or 1.5,
                // and the failure silently yields 0, which is then sent. No exception reaches the
                // catch.
                ushort.TryParse(txt_Attach_Parm1.Text, out sd);
                Byte[] sendbuff = BitConverter.GetBytes(sd);
                byte[] Datatarget;
                Datatarget = Helper.WriteData(384, 2, 34, sendbuff);
                SendByte(Datatarget);
            }
            catch (Exception ex)
            {
                FrmTips.ShowTipsError(this, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Empties the box and requests the 2-byte field at address 386.
        /// </summary>
        private void btn_Attach_Parm2_read_Click(object sender, EventArgs e)
        {
            txt_Attach_Parm2.Text = "";
            byte[] Datatarget = Helper.ReadData(386, 2, 2);
            SendByte(Datatarget);
        }

        /// <summary>
        /// Writes one 16-bit value to address 386. Text that does not parse as a ushort is sent as
        /// 0.
        /// </summary>
        private void btn_Attach_Parm2_write_Click(object sender, EventArgs e)
        {
            if (!Regex.IsMatch(txt_Attach_Parm2.Text, txt_Attach_Parm2.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }
            try
            {
                ushort sd;
                ushort.TryParse(txt_Attach_Parm2.Text, out sd);
                Byte[] sendbuff = BitConverter.GetBytes(sd);
                byte[] Datatarget;
                Datatarget = Helper.WriteData(386, 2, 34, sendbuff);
                SendByte(Datatarget);
            }
            catch (Exception ex)
            {
                FrmTips.ShowTipsError(this, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Empties the box and requests the 2-byte field at address 388.
        /// </summary>
        private void btn_Attach_Parm3_read_Click(object sender, EventArgs e)
        {
            txt_Attach_Parm3.Text = "";
            byte[] Datatarget = Helper.ReadData(388, 2, 2);
            SendByte(Datatarget);
        }

        /// <summary>
        /// Writes one 16-bit value to address 388 with the same ushort.TryParse conversion.
        /// </summary>
        private void btn_Attach_Parm3_write_Click(object sender, EventArgs e)
        {
            if (!Regex.IsMatch(txt_Attach_Parm3.Text, txt_Attach_Parm3.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }
            try
            {
                ushort sd;
                ushort.TryParse(txt_Attach_Parm3.Text, out sd);
                Byte[] sendbuff = BitConverter.GetBytes(sd);
                byte[] Datatarget;
                Datatarget = Helper.WriteData(388, 2, 34, sendbuff);
                SendByte(Datatarget);
            }
            catch (Exception ex)
            {
                FrmTips.ShowTipsError(this, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Empties the box and requests the 2-byte field at address 390.
        /// </summary>
        private void btn_Attach_Parm4_read_Click(object sender, EventArgs e)
        {
            txt_Attach_Parm4.Text = "";
            byte[] Datatarget = Helper.ReadData(390, 2, 2);
            SendByte(Datatarget);
        }

        /// <summary>
        /// Writes one 16-bit value to address 390. An unparsable value is sent as 0.
        /// </summary>
        private void btn_Attach_Parm4_write_Click(object sender, EventArgs e)
        {
            if (!Regex.IsMatch(txt_Attach_Parm4.Text, txt_Attach_Parm4.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }
            try
            {
                ushort sd;
                ushort.TryParse(txt_Attach_Parm4.Text, out sd);
                Byte[] sendbuff = BitConverter.GetBytes(sd);
                byte[] Datatarget;
                Datatarget = Helper.WriteData(390, 2, 34, sendbuff);
                SendByte(Datatarget);
            }
            catch (Exception ex)
            {
                FrmTips.ShowTipsError(this, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Empties the box and requests the 2-byte field at address 392.
        /// </summary>
        private void btn_Attach_Parm5_read_Click(object sender, EventArgs e)
        {
            txt_Attach_Parm5.Text = "";
            byte[] Datatarget = Helper.ReadData(392, 2, 2);
            SendByte(Datatarget);
        }

        /// <summary>
        /// Writes one 16-bit value to address 392 with the same direct ushort parse.
        /// </summary>
        private void btn_Attach_Parm5_write_Click(object sender, EventArgs e)
        {
            if (!Regex.IsMatch(txt_Attach_Parm5.Text, txt_Attach_Parm5.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }
            try
            {
                ushort sd;
                ushort.TryParse(txt_Attach_Parm5.Text, out sd);
                Byte[] sendbuff = BitConverter.GetBytes(sd);
                byte[] Datatarget;
                Datatarget = Helper.WriteData(392, 2, 34, sendbuff);
                SendByte(Datatarget);
            }
            catch (Exception ex)
            {
                FrmTips.ShowTipsError(this, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Empties the box and requests the 2-byte field at address 394, the last word in the
        /// 378–394 block.
        /// </summary>
        private void btn_Attach_Parm6_read_Click(object sender, EventArgs e)
        {
            txt_Attach_Parm6.Text = "";
            byte[] Datatarget = Helper.ReadData(394, 2, 2);
            SendByte(Datatarget);
        }

        /// <summary>
        /// Writes one 16-bit value to address 394. An unparsable value is sent as 0.
        /// </summary>
        private void btn_Attach_Parm6_write_Click(object sender, EventArgs e)
        {
            if (!Regex.IsMatch(txt_Attach_Parm6.Text, txt_Attach_Parm6.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }
            try
            {
                ushort sd;
                ushort.TryParse(txt_Attach_Parm6.Text, out sd);
                Byte[] sendbuff = BitConverter.GetBytes(sd);
                byte[] Datatarget;
                Datatarget = Helper.WriteData(394, 2, 34, sendbuff);
                SendByte(Datatarget);
            }
            catch (Exception ex)
            {
                FrmTips.ShowTipsError(this, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Empties the nine single-field boxes of the 378–394 block and also the nine txtBatch
        /// boxes. Used before the block read.
        /// </summary>
        private void ClearOtherParm()
        {
            txt_TyreLenth.Text = "";
            txt_Impulse_WeekTimes.Text = "";
            txt_SubMachine_Cnt.Text = "";
            txt_Attach_Parm1.Text = "";
            txt_Attach_Parm2.Text = "";
            txt_Attach_Parm3.Text = "";
            txt_Attach_Parm4.Text = "";
            txt_Attach_Parm5.Text = "";
            txt_Attach_Parm6.Text = "";


            txtBatchLTCD.Text = "";
            txtBatchYZMCCS.Text = "";
            txtBatchCJS.Text = "";
            txtBatchDZH.Text = "";
            txtBatchFJCS2.Text = "";
            txtBatchFJCS3.Text = "";
            txtBatchFJCS4.Text = "";
            txtBatchFJCS5.Text = "";
            txtBatchFJCS6.Text = "";
        }
        /// <summary>
        /// Reads 18 bytes from address 378 in one request, which covers all nine 2-byte fields (378
        /// + 18 = 396).
        /// </summary>
        private void btn_other_All_read_Click(object sender, EventArgs e)
        {
            ClearOtherParm();
            byte[] Datatarget = Helper.ReadData(378, 18, 2);
            SendByte(Datatarget);
        }

        /// <summary>
        /// Checks all nine boxes of the 378 block and then writes them together. Any box that fails
        /// stops the whole write.
        /// </summary>
        private void btn_other_All_write_Click(object sender, EventArgs e)
        {
            if (!Regex.IsMatch(txt_TyreLenth.Text, txt_TyreLenth.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }
            if (!Regex.IsMatch(txt_Impulse_WeekTimes.Text, txt_Impulse_WeekTimes.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }
            if (!Regex.IsMatch(txt_SubMachine_Cnt.Text, txt_SubMachine_Cnt.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }
            if (!Regex.IsMatch(txt_Attach_Parm1.Text, txt_Attach_Parm1.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }
            if (!Regex.IsMatch(txt_Attach_Parm2.Text, txt_Attach_Parm2.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }
            if (!Regex.IsMatch(txt_Attach_Parm3.Text, txt_Attach_Parm3.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }
            if (!Regex.IsMatch(txt_Attach_Parm4.Text, txt_Attach_Parm4.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }
            if (!Regex.IsMatch(txt_Attach_Parm5.Text, txt_Attach_Parm5.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }
            if (!Regex.IsMatch(txt_Attach_Parm6.Text, txt_Attach_Parm6.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }
            try
            {
                // Index n lands at address 378 + 2n. For example, Attach_Parm6 at index 8 goes to
                // 394, the same address its single-field handler writes.
                ushort[] buff = new ushort[9];
                ushort sd;
                // Every box here uses ushort.TryParse, so a value that does not parse or does not
                // fit is sent as 0 rather than raising an error. That differs from the
                // single-field handlers for 378–382, which throw on out-of-range input.
                ushort.TryParse(txt_TyreLenth.Text, out sd);
                buff[0] = sd;

                ushort.TryParse(txt_Impulse_WeekTimes.Text, out sd);
                buff[1] = sd;

                ushort.TryParse(txt_SubMachine_Cnt.Text, out sd);
                buff[2] = sd;

                ushort.TryParse(txt_Attach_Parm1.Text, out sd);
                buff[3] = sd;

                ushort.TryParse(txt_Attach_Parm2.Text, out sd);
                buff[4] = sd;

                ushort.TryParse(txt_Attach_Parm3.Text, out sd);
                buff[5] = sd;

                ushort.TryParse(txt_Attach_Parm4.Text, out sd);
                buff[6] = sd;

                ushort.TryParse(txt_Attach_Parm5.Text, out sd);
                buff[7] = sd;

                ushort.TryParse(txt_Attach_Parm6.Text, out sd);
                buff[8] = sd;

                // Nine words at two bytes each give 18 bytes, the same length passed to WriteData.
                byte[] needbytes = new byte[18];
                byte[] bytebuff;
                int j = 0;
                for (int i = 0; i < buff.Length; i++)
                {
                    // Stored in the machine's byte order, as in the 298 block, so both writes for
                    // the same field produce the same bytes.
                    bytebuff = BitConverter.GetBytes(buff[i]);
                    for (int k = 0; k < bytebuff.Length; k++)
                    {
                        needbytes[j++] = bytebuff[k];
                    }
                }
                byte[] Datatarget;
                // Start address 378 and length 18 match the block read above.
                Datatarget = Helper.WriteData(378, 18, 34, needbytes);
                SendByte(Datatarget);
            }
            catch (Exception ex)
            {
                FrmTips.ShowTipsError(this, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Empties the box and requests the 2-byte field at address 592.
        /// </summary>
        private void btn_txt_SPBaudRate1_read_Click(object sender, EventArgs e)
        {
            txt_SPBaudRate1.Text = "";
            byte[] Datatarget = Helper.ReadData(592, 2, 2);
            SendByte(Datatarget);
        }

        /// <summary>
        /// Writes one 16-bit value to address 592.
        /// </summary>
        private void btn_txt_SPBaudRate1_write_Click(object sender, EventArgs e)
        {
            if (!Regex.IsMatch(txt_SPBaudRate1.Text, txt_SPBaudRate1.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }
            try
            {
                ushort temp = 0;
                decimal sd;
                sd = 0;
                decimal.TryParse(txt_SPBaudRate1.Text, out sd);
                // The decimal cast throws OverflowException above 65535, so a value such as 115200
                // is reported through the catch and never sent.
                temp = (ushort)sd;
                Byte[] sendbuff = BitConverter.GetBytes(temp);
                byte[] Datatarget;
                Datatarget = Helper.WriteData(592, 2, 34, sendbuff);
                SendByte(Datatarget);
            }
            catch (Exception ex)
            {
                FrmTips.ShowTipsError(this, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Empties the box and requests the 2-byte field at address 594.
        /// </summary>
        private void btn_txt_SPBaudRate2_read_Click(object sender, EventArgs e)
        {
            txt_SPBaudRate2.Text = "";
            byte[] Datatarget = Helper.ReadData(594, 2, 2);
            SendByte(Datatarget);
        }

        /// <summary>
        /// Writes one 16-bit value to address 594 with the same decimal-then-cast conversion and
        /// overflow behaviour.
        /// </summary>
        private void btn_txt_SPBaudRate2_write_Click(object sender, EventArgs e)
        {
            if (!Regex.IsMatch(txt_SPBaudRate2.Text, txt_SPBaudRate2.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }
            try
            {
                ushort temp = 0;
                decimal sd;
                sd = 0;
                decimal.TryParse(txt_SPBaudRate2.Text, out sd);
                temp = (ushort)sd;
                Byte[] sendbuff = BitConverter.GetBytes(temp);
                byte[] Datatarget;
                Datatarget = Helper.WriteData(594, 2, 34, sendbuff);
                SendByte(Datatarget);
            }
            catch (Exception ex)
            {
                FrmTips.ShowTipsError(this, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Empties the box and requests the 2-byte field at address 596.
        /// </summary>
        private void btn_txt_SPBaudRate3_read_Click(object sender, EventArgs e)
        {
            txt_SPBaudRate3.Text = "";
            byte[] Datatarget = Helper.ReadData(596, 2, 2);
            SendByte(Datatarget);
        }

        /// <summary>
        /// Writes one 16-bit value to address 596. Values above 65535 throw and are reported.
        /// </summary>
        private void btn_txt_SPBaudRate3_write_Click(object sender, EventArgs e)
        {
            if (!Regex.IsMatch(txt_SPBaudRate3.Text, txt_SPBaudRate3.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }
            try
            {
                ushort temp = 0;
                decimal sd;
                sd = 0;
                decimal.TryParse(txt_SPBaudRate3.Text, out sd);
                temp = (ushort)sd;
                Byte[] sendbuff = BitConverter.GetBytes(temp);
                byte[] Datatarget;
                Datatarget = Helper.WriteData(596, 2, 34, sendbuff);
                SendByte(Datatarget);
            }
            catch (Exception ex)
            {
                FrmTips.ShowTipsError(this, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Empties the box and requests the 2-byte field at address 598, the word after 596.
        /// </summary>
        private void btn_txt_SPBaudRate4_read_Click(object sender, EventArgs e)
        {
            txt_SPBaudRate4.Text = "";
            byte[] Datatarget = Helper.ReadData(598, 2, 2);
            SendByte(Datatarget);
        }
    }
}
