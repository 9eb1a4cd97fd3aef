/*
 * Windows Forms event handlers that turn button clicks into request frames for a connected device,
 * plus handlers that take the device's replies apart. Every outgoing frame is built by
 * Helper.WriteData or Helper.ReadData and passed to SendByte. The parameter write handler first
 * checks about twenty pattern text boxes, then packs their values into one 114-byte block. Each
 * command button sends the same empty payload with function code 0x51 and differs only in the
 * first WriteData argument. The response handlers share form state: bSendAvailable is cleared
 * before the system-info reads and set again when the reply is handled. The handlers also share
 * bSyslog_Response, listUploadSyslog, UART3_BUF_PARAM and the firmware-update fields, which
 * UpdateFirmware reads on each block request.
 */
using AntUserControl;
using GMap.NET;
using GMap.NET.MapProviders;
using GMap.NET.WindowsForms;
using GMap.NET.WindowsForms.Markers;
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using static MelneBex.Ant;
using System.Data;
using MelneBex.Forms;
using NPOI.Util;
using NPOI.SS.Formula.Functions;
using NPOI.XSSF.UserModel;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace MelneBex
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Holds the most recent frame built by UpdateFirmware and passed to SendByte for a
        /// firmware block.
        /// </summary>
        private byte[] upd_write;
        /// <summary>
        /// Collects records added one at a time by UploadSysLogResponse; nothing here clears it, so
        /// it keeps growing until other code empties it.
        /// </summary>
        private List<MelneBex.model.Pack_SysLog> listUploadSyslog;
        /// <summary>
        /// Stopped by UpdateFirmware as soon as a reply with the expected command byte arrives,
        /// before the status check.
        /// </summary>
        private System.Windows.Forms.Timer upd_fireware_timer;
        /// <summary>
        /// Each of these pattern text boxes is checked in btn_cjcs_All_write_Click against its own
        /// PatternString before any of its text is packed into the parameter block.
        /// </summary>
        private AntUserControl.TextBoxRegex txt_funset2;
        private AntUserControl.TextBoxRegex txt_funset1;
        private AntUserControl.TextBoxRegex txt_BluetoothName1;
        private AntUserControl.TextBoxRegex txt_SaleDate1;
        private AntUserControl.TextBoxRegex txt_MakeDate1;
        private AntUserControl.TextBoxRegex txt_UniqueCode1;
        private AntUserControl.TextBoxRegex txt_SoftVersion1;
        private AntUserControl.TextBoxRegex txt_HD_Version1;
        private AntUserControl.TextBoxRegex txt_Chk_BaseVoltage;
        private AntUserControl.TextBoxRegex txt_Chk_ECTrans_Dis;
        private AntUserControl.TextBoxRegex txt_Chk_TVoltage;
        private AntUserControl.TextBoxRegex txt_TemperatureTest_Cnt;
        private AntUserControl.TextBoxRegex txt_SPBaudRate3;
        private AntUserControl.TextBoxRegex txt_Max_Batteries;
        private AntUserControl.TextBoxRegex txt_CANBaudRate;
        private AntUserControl.TextBoxRegex txt_SPBaudRate2;
        private AntUserControl.TextBoxRegex txt_BMS_EcInfo;
        private AntUserControl.TextBoxRegex txt_SPBaudRate4;
        private AntUserControl.TextBoxRegex txt_SPBaudRate1;
        private TabControl tabFirmware;
        private AntUserControl.TextBoxRegex txtUtu_Usart;
        private AntUserControl.TextBoxRegex txtShort_Circuit_Delay;
        private AntUserControl.TextBoxRegex txtShort_Circuit_Current;
        /// <summary>
        /// Length of the loaded firmware image in bytes; UpdateFirmware compares it with
        /// blockNumber × 128 to decide between a full block and the final short block.
        /// </summary>
        public long nBytesToRead;
        /// <summary>
        /// Firmware image that UpdateFirmware reads in 128-byte slices, with block n starting at
        /// offset (n − 1) × 128.
        /// </summary>
        private byte[] u8BinFileBuffer;
        /// <summary>
        /// Keeps the block number taken from the last accepted firmware reply.
        /// </summary>
        public ushort u16DataAdd;
        /// <summary>
        /// When this is ERR or Cancel, UpdateFirmware ignores matching replies, so no further
        /// blocks go out.
        /// </summary>
        public Ant.Fireware_UpdStatus fireware_upd_status;
        /// <summary>
        /// Words 131 to 146 of this array hold the 16 words that PackSysInfoResponse unpacks into
        /// the pack ID text.
        /// </summary>
        private ushort[] UART3_BUF_PARAM;
        private byte[] upd_send_buffer;
        /// <summary>
        /// Cleared by PackSysInfoRequest and set again at the end of PackSysInfoResponse, so it
        /// stays false while a system-info exchange is pending.
        /// </summary>
        private bool bSendAvailable;
        /// <summary>
        /// Decimal string form of the 16-bit level taken from the last 0x43 reply handled by
        /// CheckAuth.
        /// </summary>
        public string CurrentAuthLevel;
        /// <summary>
        /// Validates every parameter box, then packs all the values into one 114-byte block and
        /// sends it in a single write frame with function code 0x22. If any box fails its pattern,
        /// the error tip is shown and the method returns before anything is built, so the device
        /// never gets a partial block. The boxes are checked in the same order they are packed, and
        /// only the first failing box is reported.
        /// </summary>
        private void btn_cjcs_All_write_Click(object sender, EventArgs e) {
            
            // Regex.IsMatch only tests for a match somewhere in the text, so the pattern itself
            // must anchor with ^ and $ if the whole value has to conform.
            if (!Regex.IsMatch(txt_SPBaudRate1.Text, txt_SPBaudRate1.PatternString) ) {
                // The localized "set_input_err" text is used when the lookup returns a non-empty
                // string; otherwise the built-in message is shown. The same fallback expression is
                // repeated for every box below.
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString()); return;
            }
            if (!Regex.IsMatch(txt_SPBaudRate2.Text, txt_SPBaudRate2.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString()); return;
            }
            if (!Regex.IsMatch(txt_SPBaudRate3.Text, txt_SPBaudRate3.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString()); return;
            }
            if (!Regex.IsMatch(txt_SPBaudRate4.Text, txt_SPBaudRate4.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString()); return;
            }

            if (!Regex.IsMatch(txt_CANBaudRate.Text, txt_CANBaudRate.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString()); return;
            }
            if (!Regex.IsMatch(txt_funset1.Text, txt_funset1.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString()); return;
            }

            if (!Regex.IsMatch(txt_funset2.Text, txt_funset2.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString()); return;
            }

            if (!Regex.IsMatch(txt_BMS_EcInfo.Text, txt_BMS_EcInfo.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString()); return;
            }
            if (!Regex.IsMatch(txt_Max_Batteries.Text, txt_Max_Batteries.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString()); return;
            }

            if (!Regex.IsMatch(txt_TemperatureTest_Cnt.Text, txt_TemperatureTest_Cnt.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString()); return;
            }

            if (!Regex.IsMatch(txt_Chk_BaseVoltage.Text, txt_Chk_BaseVoltage.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString()); return;
            }

            if (!Regex.IsMatch(txt_Chk_TVoltage.Text, txt_Chk_TVoltage.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString()); return;
            }

            if (!Regex.IsMatch(txt_Chk_ECTrans_Dis.Text, txt_Chk_ECTrans_Dis.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString()); return;
            }

            if (!Regex.IsMatch(txtUtu_Usart.Text, txtUtu_Usart.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString()); return;
            }

            if (!Regex.IsMatch(txt_HD_Version1.Text, txt_HD_Version1.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString()); return;
            }

            if (!Regex.IsMatch(txt_SoftVersion1.Text, txt_SoftVersion1.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString()); return;
            }

            if (!Regex.IsMatch(txt_UniqueCode1.Text, txt_UniqueCode1.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString()); return;
            }

            if (!Regex.IsMatch(txt_MakeDate1.Text, txt_MakeDate1.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString()); return;
            }

            if (!Regex.IsMatch(txt_SaleDate1.Text, txt_SaleDate1.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString()); return;
            }

            if (!Regex.IsMatch(txt_BluetoothName1.Text, txt_BluetoothName1.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString()); return;
            }
            if (!Regex.IsMatch(txtShort_Circuit_Current.Text, txtShort_Circuit_Current.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString()); return;
            }
            if (!Regex.IsMatch(txtShort_Circuit_Delay.Text, txtShort_Circuit_Delay.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString()); return;
            }

            // Any exception thrown while packing or sending lands in the catch at the end and is
            // shown as a tip instead of escaping the click handler.
            try
            {
                // Layout in order: fourteen 2-byte numbers (28 bytes), six padded strings of 16,
                // 16, 16, 8, 8 and 16 bytes (80 bytes), and two more 2-byte numbers (4 bytes).
                // That adds up to 112 bytes when each padded string comes back at the length asked
                // for, so the last two bytes stay zero.
                byte[] Send_Buff = new byte[114];
                string str = "";
                ushort u16temp_pra = 0;
                // decimal.TryParse leaves td at 0 when the text does not parse, so an unparsable
                // value is packed as zero rather than stopping the write.
                decimal td;
                byte[] arrayBytes;
                // Running write position in Send_Buff; every copy loop below advances it, so the
                // field order here is the byte order of the block.
                ushort SendCHA = 0;//发送的变量索引
                ///波特率1
                decimal.TryParse(txt_SPBaudRate1.Text.ToString().Trim(), out td);
                // A decimal to ushort cast truncates any fraction (12.9 becomes 12) and throws
                // OverflowException for values below 0 or above 65535, which the catch then
                // reports.
                u16temp_pra = (ushort)td;
                // BitConverter uses the machine's byte order, so on the usual little-endian PC
                // 1200 (0x04B0) is packed as 0xB0 followed by 0x04.
                arrayBytes = BitConverter.GetBytes(u16temp_pra);
                // The same four steps (parse, cast, GetBytes, copy two bytes) repeat for each
                // numeric field that follows.
                for (int i = 0; i < arrayBytes.Length; i++)
                {
                    Send_Buff[SendCHA++] = arrayBytes[i];
                }
                ///波特率2
                decimal.TryParse(txt_SPBaudRate2.Text.ToString().Trim(), out td);
                u16temp_pra = (ushort)td;
                arrayBytes = BitConverter.GetBytes(u16temp_pra);
                for (int i = 0; i < arrayBytes.Length; i++)
                {
                    Send_Buff[SendCHA++] = arrayBytes[i];
                }
                ///波特率3
                decimal.TryParse(txt_SPBaudRate3.Text.ToString().Trim(), out td);
                u16temp_pra = (ushort)td;
                arrayBytes = BitConverter.GetBytes(u16temp_pra);
                for (int i = 0; i < arrayBytes.Length; i++)
                {
                    Send_Buff[SendCHA++] = arrayBytes[i];
                }
                ///波特率4
                decimal.TryParse(txt_SPBaudRate4.Text.ToString().Trim(), out td);
                u16temp_pra = (ushort)td;
                arrayBytes = BitConverter.GetBytes(u16temp_pra);
                for (int i = 0; i < arrayBytes.Length; i++)
                {
                    Send_Buff[SendCHA++] = arrayBytes[i];
                }
                ///CAN波特率
                decimal.TryParse(txt_CANBaudRate.Text, out td);
                // decimal.TryParse accepts leading and trailing spaces by default, so leaving out
                // Trim here gives the same result as the boxes above.
                u16temp_pra = (ushort)td;
                arrayBytes = BitConverter.GetBytes(u16temp_pra);
                for (int i = 0; i < arrayBytes.Length; i++)
                {
                    Send_Buff[SendCHA++] = arrayBytes[i];
                }
                ///电流温度配置1
                decimal.TryParse(txt_funset1.Text, out td);
                u16temp_pra = (ushort)td;
                arrayBytes = BitConverter.GetBytes(u16temp_pra);
                for (int i = 0; i < arrayBytes.Length; i++)
                {
                    Send_Buff[SendCHA++] = arrayBytes[i];
                }
                ///电流温度配置2
                decimal.TryParse(txt_funset2.Text, out td);
                u16temp_pra = (ushort)td;
                arrayBytes = BitConverter.GetBytes(u16temp_pra);
                for (int i = 0; i < arrayBytes.Length; i++)
                {
                    Send_Buff[SendCHA++] = arrayBytes[i];
                }
                ///类型设置
                decimal.TryParse(txt_BMS_EcInfo.Text, out td);
                // Multiplying by 1 keeps the value unscaled, unlike the voltage and distance
                // fields below.
                u16temp_pra = (ushort)(td * 1);
                arrayBytes = BitConverter.GetBytes(u16temp_pra);
                for (int i = 0; i < arrayBytes.Length; i++)
                {
                    Send_Buff[SendCHA++] = arrayBytes[i];
                }
                ///最大串数
                decimal.TryParse(txt_Max_Batteries.Text, out td);
                u16temp_pra = (ushort)td;
                arrayBytes = BitConverter.GetBytes(u16temp_pra);
                for (int i = 0; i < arrayBytes.Length; i++)
                {
                    Send_Buff[SendCHA++] = arrayBytes[i];
                }
                ///温度采样数量
                decimal.TryParse(txt_TemperatureTest_Cnt.Text, out td);
                u16temp_pra = (ushort)td;
                arrayBytes = BitConverter.GetBytes(u16temp_pra);
                for (int i = 0; i < arrayBytes.Length; i++)
                {
                    Send_Buff[SendCHA++] = arrayBytes[i];
                }
                ///标称电压mV
                decimal.TryParse(txt_Chk_BaseVoltage.Text, out td);
                // The box is entered in volts and packed in millivolts: "3.2" becomes 3200. Any
                // input above 65.535 overflows the ushort cast.
                u16temp_pra = (ushort)(td * 1000);
                arrayBytes = BitConverter.GetBytes(u16temp_pra);
                for (int i = 0; i < arrayBytes.Length; i++)
                {
                    Send_Buff[SendCHA++] = arrayBytes[i];
                }
                ///真实电压
                decimal.TryParse(txt_Chk_TVoltage.Text, out td);
                u16temp_pra = (ushort)td;
                arrayBytes = BitConverter.GetBytes(u16temp_pra);
                for (int i = 0; i < arrayBytes.Length; i++)
                {
                    Send_Buff[SendCHA++] = arrayBytes[i];
                }
                ///温度标定距离mm
                decimal.TryParse(txt_Chk_ECTrans_Dis.Text, out td);
                // Scaled by 10, so one decimal place survives: "12.5" is packed as 125 and "12.57"
                // as 125.
                u16temp_pra = (ushort)(td * 10);
                arrayBytes = BitConverter.GetBytes(u16temp_pra);
                for (int i = 0; i < arrayBytes.Length; i++)
                {
                    Send_Buff[SendCHA++] = arrayBytes[i];
                }

                ///uart0
                decimal.TryParse(txtUtu_Usart.Text.ToString().Trim(), out td);
                u16temp_pra = (ushort)td;
                arrayBytes = BitConverter.GetBytes(u16temp_pra);
                for (int i = 0; i < arrayBytes.Length; i++)
                {
                    Send_Buff[SendCHA++] = arrayBytes[i];
                }


                //硬件版本                 
                str = txt_HD_Version1.Text;
                // The text fields are padded with 0x00 bytes by Helper.StringPadRight to a fixed
                // width and copied byte by byte, so SendCHA moves by however many bytes come back.
                arrayBytes = Helper.StringPadRight(str, 16, 0x00);
                for (int i = 0; i < arrayBytes.Length; i++)
                {
                    Send_Buff[SendCHA++] = arrayBytes[i];
                }

                //软件版本   
                str = txt_SoftVersion1.Text;
                arrayBytes = Helper.StringPadRight(str, 16, 0x00);
                for (int i = 0; i < arrayBytes.Length; i++)
                {
                    Send_Buff[SendCHA++] = arrayBytes[i];
                }

                //唯一编码     
                str = txt_UniqueCode1.Text;
                arrayBytes = Helper.StringPadRight(str, 16, 0x00);
                for (int i = 0; i < arrayBytes.Length; i++)
                {
                    Send_Buff[SendCHA++] = arrayBytes[i];
                }

                //生产日期
                str = txt_MakeDate1.Text;
                // Both date fields take 8 bytes instead of 16.
                arrayBytes = Helper.StringPadRight(str, 8, 0x00);
                for (int i = 0; i < arrayBytes.Length; i++)
                {
                    Send_Buff[SendCHA++] = arrayBytes[i];
                }
                //出厂日期
                str = txt_SaleDate1.Text;
                arrayBytes = Helper.StringPadRight(str, 8, 0x00);
                for (int i = 0; i < arrayBytes.Length; i++)
                {
                    Send_Buff[SendCHA++] = arrayBytes[i];
                }

                //蓝牙名称
                str = txt_BluetoothName1.Text;
                arrayBytes = Helper.StringPadRight(str, 16, 0x00);
                for (int i = 0; i < arrayBytes.Length; i++)
                {
                    Send_Buff[SendCHA++] = arrayBytes[i];
                }
                //短路保护
                //电流
                decimal.TryParse(txtShort_Circuit_Current.Text.ToString().Trim(), out td);
                // The short-circuit current and delay are the last two fields, packed unscaled
                // after the strings.
                u16temp_pra = (ushort)(td);
                arrayBytes = BitConverter.GetBytes(u16temp_pra);
                for (int i = 0; i < arrayBytes.Length; i++)
                {
                    Send_Buff[SendCHA++] = arrayBytes[i];
                }
                //延时                 
                decimal.TryParse(txtShort_Circuit_Delay.Text.ToString().Trim(), out td);
                u16temp_pra = (ushort)(td);
                arrayBytes = BitConverter.GetBytes(u16temp_pra);
                for (int i = 0; i < arrayBytes.Length; i++)
                {
                    Send_Buff[SendCHA++] = arrayBytes[i];
                }

                //写数据
                byte[] send_Buffer = Helper.WriteData(592, 114, 0x22, Send_Buff);
                SendByte(send_Buffer);
            }
            catch (Exception ex)
            {
                // Only the exception message is shown; nothing is retried and no partial frame is
                // sent, because SendByte is the last step inside the try.
                FrmTips.ShowTipsError(this, ex.Message.ToString());
            } 
        }

        /// <summary>
        /// Sends a command frame with WriteData's first argument set to 4, a length of 0, function
        /// code 0x51 and two zero bytes as payload. Every command button below follows this pattern
        /// and differs only in that first number.
        /// </summary>
        private void btn_ChargingMOS_FClose_Click(object sender, EventArgs e) {
            ushort temp = 0;
            byte[] arrayBytes = BitConverter.GetBytes(temp);
            byte[] date = Helper.WriteData(4, 0, 0x51, arrayBytes);
            SendByte(date);
        }

        /// <summary>
        /// Same 0x51 command pattern, selector 6.
        /// </summary>
        private void btn_ChargingMOS_NClose_Click(object sender, EventArgs e) {
            ushort temp = 0;
            byte[] arrayBytes = BitConverter.GetBytes(temp);
            byte[] date = Helper.WriteData(6, 0, 0x51, arrayBytes);
            SendByte(date);
        }
        /// <summary>
        /// Same 0x51 command pattern, selector 1.
        /// </summary>
        private void btn_DisChargingMOS_FClose_Click(object sender, EventArgs e) {
            ushort temp = 0;
            byte[] arrayBytes = BitConverter.GetBytes(temp);
            byte[] date = Helper.WriteData(1, 0, 0x51, arrayBytes);
            SendByte(date);
        }

        /// <summary>
        /// Same 0x51 command pattern, selector 3.
        /// </summary>
        private void btnDisChargingMOS_NClose_Click(object sender, EventArgs e) {
            ushort temp = 0;
            byte[] arrayBytes = BitConverter.GetBytes(temp);
            byte[] date = Helper.WriteData(3, 0, 0x51, arrayBytes);
            SendByte(date);
        }
        /// <summary>
        /// Selector 38; the two buttons after it use 39 and 40.
        /// </summary>
        private void btn_TaiLiParam_Click(object sender, EventArgs e) {
            ushort temp = 0;
            byte[] arrayBytes = BitConverter.GetBytes(temp);
            byte[] date = Helper.WriteData(38, 0, 0x51, arrayBytes);
            SendByte(date);
        }
        private void btn_TernaryParam_Click(object sender, EventArgs e) {
            ushort temp = 0;
            byte[] arrayBytes = BitConverter.GetBytes(temp);
            byte[] date = Helper.WriteData(39, 0, 0x51, arrayBytes);
            SendByte(date);
        }

        private void btn_TieLiParam_Click(object sender, EventArgs e) {
            ushort temp = 0;
            byte[] arrayBytes = BitConverter.GetBytes(temp);
            byte[] date = Helper.WriteData(40, 0, 0x51, arrayBytes);
            SendByte(date);
        }

        /// <summary>
        /// Selector 12; it is sent straight away, with no confirmation step in this handler.
        /// </summary>
        private void btn_ReturnFactorySet_Click(object sender, EventArgs e) {
            ushort temp = 0;
            byte[] arrayBytes = BitConverter.GetBytes(temp);
            byte[] date = Helper.WriteData(12, 0, 0x51, arrayBytes);
            SendByte(date);
        }

        /// <summary>
        /// Selector 7.
        /// </summary>
        private void btn_SaveAppParam_Click(object sender, EventArgs e) {
            ushort temp = 0;
            byte[] arrayBytes = BitConverter.GetBytes(temp);
            byte[] date = Helper.WriteData(7, 0, 0x51, arrayBytes);
            SendByte(date);
        }

        /// <summary>
        /// Selector 8.
        /// </summary>
        private void btn_EC_ReturnZero_Click(object sender, EventArgs e) {
            ushort temp = 0;
            byte[] arrayBytes = BitConverter.GetBytes(temp);
            byte[] date = Helper.WriteData(8, 0, 0x51, arrayBytes);
            SendByte(date);
        }

        /// <summary>
        /// Selector 9.
        /// </summary>
        private void btn_RetSetBMS_Click(object sender, EventArgs e) {
            ushort temp = 0;
            byte[] arrayBytes = BitConverter.GetBytes(temp);
            byte[] date = Helper.WriteData(9, 0, 0x51, arrayBytes);
            SendByte(date);
        }
        /// <summary>
        /// Selector 11.
        /// </summary>
        private void btn_CloseBMS_Click(object sender, EventArgs e) {
            ushort temp = 0;
            byte[] arrayBytes = BitConverter.GetBytes(temp);
            byte[] date = Helper.WriteData(11, 0, 0x51, arrayBytes);
            SendByte(date);
        }

        /// <summary>
        /// Selector 13, paired with 14 in the next handler.
        /// </summary>
        private void btn_OpenAutoBalance_Click(object sender, EventArgs e) {
            ushort temp = 0;
            byte[] arrayBytes = BitConverter.GetBytes(temp);
            byte[] date = Helper.WriteData(13, 0, 0x51, arrayBytes);
            SendByte(date);
        }

        private void btn_CloseAutoBalance_Click(object sender, EventArgs e) {
            ushort temp = 0;
            byte[] arrayBytes = BitConverter.GetBytes(temp);
            byte[] date = Helper.WriteData(14, 0, 0x51, arrayBytes);
            SendByte(date);
        }

        /// <summary>
        /// Selector 29, while the handler after it uses 28; the numbers do not follow button order.
        /// </summary>
        private void btn_OpenBluetoothPower_Click(object sender, EventArgs e) {
            ushort temp = 0;
            byte[] arrayBytes = BitConverter.GetBytes(temp);
            byte[] date = Helper.WriteData(29, 0, 0x51, arrayBytes);
            SendByte(date);
        }
        private void btn_CloseBluetoothPower_Click(object sender, EventArgs e) {
            ushort temp = 0;
            byte[] arrayBytes = BitConverter.GetBytes(temp);
            byte[] date = Helper.WriteData(28, 0, 0x51, arrayBytes);
            SendByte(date);
        }
        /// <summary>
        /// Selector 30, paired with 31 below.
        /// </summary>
        private void btn_FOpenHummer_Click(object sender, EventArgs e) {
            ushort temp = 0;
            byte[] arrayBytes = BitConverter.GetBytes(temp);
            byte[] date = Helper.WriteData(30, 0, 0x51, arrayBytes);
            SendByte(date);
        }

        private void btn_FCloseHummer_Click(object sender, EventArgs e) {
            ushort temp = 0;
            byte[] arrayBytes = BitConverter.GetBytes(temp);
            byte[] date = Helper.WriteData(31, 0, 0x51, arrayBytes);
            SendByte(date);
        }

        /// <summary>
        /// Selector 15. The rows already in dgv_syslog are left untouched by this handler.
        /// </summary>
        private void btn_ClearSysLog_Click(object sender, EventArgs e) {
            ushort temp = 0;
            byte[] arrayBytes = BitConverter.GetBytes(temp);
            byte[] date = Helper.WriteData(15, 0, 0x51, arrayBytes);
            SendByte(date);        

        }

        /// <summary>
        /// Selectors 32 to 37 are spread over the six counter buttons in this group in no fixed
        /// order; check each handler's number before changing one.
        /// </summary>
        private void btn_ClearChargingTime_Click(object sender, EventArgs e) {
            ushort temp = 0;
            byte[] arrayBytes = BitConverter.GetBytes(temp);
            byte[] date = Helper.WriteData(35, 0, 0x51, arrayBytes);
            SendByte(date);
        }
        private void btn_TotalDischargingCapacity_Click(object sender, EventArgs e) {
            ushort temp = 0;
            byte[] arrayBytes = BitConverter.GetBytes(temp);
            byte[] date = Helper.WriteData(32, 0, 0x51, arrayBytes);
            SendByte(date);
        }
        private void btn_ClearRunTime_Click(object sender, EventArgs e) {
            ushort temp = 0;
            byte[] arrayBytes = BitConverter.GetBytes(temp);
            byte[] date = Helper.WriteData(36, 0, 0x51, arrayBytes);
            SendByte(date);
        }
        private void btn_ClsTotalChargingCapacity_Click(object sender, EventArgs e) {
            ushort temp = 0;
            byte[] arrayBytes = BitConverter.GetBytes(temp);
            byte[] date = Helper.WriteData(33, 0, 0x51, arrayBytes);
            SendByte(date);
        }

        private void btn_ClearDefendTimes_Click(object sender, EventArgs e) {
            ushort temp = 0;
            byte[] arrayBytes = BitConverter.GetBytes(temp);
            byte[] date = Helper.WriteData(37, 0, 0x51, arrayBytes);
            SendByte(date);
        }
        private void btn_ClsTotalDischargingTime_Click(object sender, EventArgs e) {
            ushort temp = 0;
            byte[] arrayBytes = BitConverter.GetBytes(temp);
            byte[] date = Helper.WriteData(34, 0, 0x51, arrayBytes);
            SendByte(date);
        }
        /// <summary>
        /// Starts the system-info exchange by sending two read frames. bSendAvailable stays false
        /// until PackSysInfoResponse runs.
        /// </summary>
        private void PackSysInfoRequest() {
            bSendAvailable = false;
            // This read uses function code 0x02 and the second uses 0x05. Each response is
            // dispatched by its own code; the pack ID (262) is in place before PackSysInfoResponse.
            SendByte(Helper.ReadData(262, 32, 0x02));
            // Thread.Sleep blocks the calling thread for 250 ms between the two reads; on the UI
            // thread the form stops responding for that time.
            Thread.Sleep(250);
            SendByte(Helper.ReadData(0, 40, 0x05));
        }

        /// <summary>
        /// Decodes a protection-info reply into StaticData.PackInfo, then replaces its Pack_ID with
        /// text rebuilt from UART3_BUF_PARAM. After that it sets bSendAvailable again and calls
        /// PackSysInfoShow.
        /// </summary>
        private void PackSysInfoResponse(byte[] dataBuf) {
            MelneBex.model.Pack_ProtectInfo protectInfo = Helper.Pack_ProtectInfo(dataBuf);
            // StaticData.PackInfo now points at the freshly parsed object, so the Pack_ID set
            // below lands on that same object.
            StaticData.PackInfo = protectInfo;
            string uniqueCode = "";
            byte[] bytes = new byte[32];
            // Each of the 16 words is split low byte first: a word of 0x4241 becomes bytes 0x41,
            // 0x42. That yields 32 bytes for Helper.ASCIITochar.
            for (int n = 0; n < 16; n++) {
                bytes[n * 2] = (byte)UART3_BUF_PARAM[131 + n];
                bytes[n * 2 + 1] = (byte)(UART3_BUF_PARAM[131 + n] >> 8);
            }
            uniqueCode = Helper.ASCIITochar(bytes);
            StaticData.PackInfo.Pack_ID = uniqueCode;
            // bSendAvailable is set before PackSysInfoShow runs, so it is already true even if the
            // display step throws.
            bSendAvailable = true;
            PackSysInfoShow();
        }
        /// <summary>
        /// Turns a system-log reply into grid rows. The flag bSyslog_Response is set before
        /// parsing, so even a reply with no records counts as answered.
        /// </summary>
        private void GetSysLogResponse(byte[] dataBuf) {
            bSyslog_Response = true;
            List<MelneBex.model.Pack_SysLog> syslogList = Helper.GetPack_SysLog(dataBuf);
            // A null or empty list returns before any UI work, so txtLogCount keeps its previous
            // value.
            if (syslogList == null || syslogList.Count <= 0)
                return;
            int j = 0;
            // Invoke runs the grid updates on the UI thread and blocks the caller until they
            // finish.
            Invoke(new Action(() => {
                for (int i = 0; i < syslogList.Count; i++) {
                    var dgvRow = new DataGridViewRow();
                    var cell1 = new DataGridViewTextBoxCell();
                    // Record numbers are shown 1-based: iNo 0 appears as 1.
                    cell1.Value = (syslogList[i].iNo + 1);
                    dgvRow.Cells.Add(cell1);
                    var cell2 = new DataGridViewTextBoxCell();
                    cell2.Value = Helper.SecondToHour(syslogList[i].All_Timer_ms);
                    dgvRow.Cells.Add(cell2);
                    var cell3 = new DataGridViewTextBoxCell();
                    cell3.Value = syslogList[i].EventType;
                    dgvRow.Cells.Add(cell3);
                    // Every row ends up with exactly five data cells after the number, time and
                    // event-type cells, eight cells in all. Records with more than five data items
                    // are cut to the first five; a record with exactly five takes the else branch
                    // and gets no padding.
                    if (syslogList[i].ListEventData.Count > 5) {
                        for (j = 0; j < 5; j++) {
                            var cell = new DataGridViewTextBoxCell();
                            cell.Value = syslogList[i].ListEventData[j].DataName + ":" + syslogList[i].ListEventData[j].DataValue;
                            dgvRow.Cells.Add(cell);
                        }
                    }
                    else {
                        for (j = 0; j < syslogList[i].ListEventData.Count; j++) {
                            var cell = new DataGridViewTextBoxCell();
                            cell.Value = syslogList[i].ListEventData[j].DataName + ":" + syslogList[i].ListEventData[j].DataValue;
                            dgvRow.Cells.Add(cell);
                        }
                        // Pads short records with single-space cells: a record with 2 data items
                        // gets 3 blank cells.
                        for (j = syslogList[i].ListEventData.Count; j < 5; j++) {
                            var cell = new DataGridViewTextBoxCell();
                            cell.Value = " ";
                            dgvRow.Cells.Add(cell);
                        }
                    }
                    // Rows are appended, never cleared here, so repeated replies add to the rows
                    // already shown.
                    dgv_syslog.Rows.Add(dgvRow);
                }
                // The count shows all rows in the grid, including ones added by earlier replies.
                txtLogCount.Text = dgv_syslog.Rows.Count.ToString();
                if (dgv_syslog.Rows.Count > 0) {
                    dgv_syslog.ClearSelection();
                }
            }));
        }

        /// <summary>
        /// Collects one uploaded log record per reply into listUploadSyslog, without touching the
        /// UI. bSyslog_Response is set first, so a reply that yields no record (null) still counts
        /// as answered.
        /// </summary>
        private void UploadSysLogResponse(byte[] dataBuf) {

            bSyslog_Response = true;
            MelneBex.model.Pack_SysLog syslog = Helper.SyslogUpload_GetOneRecord(dataBuf);
            if (syslog == null)
                return;
            listUploadSyslog.Add(syslog);
        }

        /// <summary>
        /// Handles an authority-level reply, which is identified by 0x43 in byte 2. Any other value
        /// in byte 2 leaves CurrentAuthLevel unchanged.
        /// </summary>
        private void CheckAuth(byte[] dataBuf) {
            string strKey = "";
            ushort[] u16ReadData = new ushort[256];

            // dataBuf must hold at least 14 bytes, because index 13 is read before the byte-2
            // test; a shorter array throws IndexOutOfRangeException.
            byte bFunCode = dataBuf[13];
            if (dataBuf[2] == 0x43)//权限通知
            {
                byte[] nKey = new byte[16];
                byte ID = dataBuf[2];
                byte len = dataBuf[5];
                // The level is little-endian in bytes 6 and 7: byte 6 = 0x03 and byte 7 = 0x00
                // give 3. Bytes 6 = 0x00 and byte 7 = 0x01 give 256.
                ushort Authl = dataBuf[7];
                Authl <<= 8;
                Authl += dataBuf[6];
                strKey = Convert.ToString(Authl);
                CurrentAuthLevel = strKey;
                // Both the label and the status strip item show the same string, updated on the UI
                // thread.
                Invoke(new Action(() => {
                    lb_CurrAuthLv.Text = CurrentAuthLevel;
                    tss_authlv.Text = CurrentAuthLevel;
                }));
            }
        }

        /// <summary>
        /// Answers one firmware block request. The expected reply command depends on the selected
        /// firmware tab, and the block number in the reply says which 128-byte slice of
        /// u8BinFileBuffer to send back with the given function code. Replies whose byte 2 does not
        /// match the expected command are ignored without stopping the timer.
        /// </summary>
        private void UpdateFirmware(byte[] dataBuf, byte bFunCode)
        {

            byte i = 0;  /*块内的字节序号*/

            ushort u16StartAdd = 0;     /*数据起始地址*/
            ushort u16ResponseCmd = 0;//得到的响应命令码                                                                      

            // Tab 0 and any unexpected index expect 0x62, tab 1 expects 0x64 and tab 2 expects
            // 0x65. Switching tabs during an update changes which replies are accepted.
            switch (tabFirmware.SelectedIndex)
            {
                case 0:
                    u16ResponseCmd = 0x62;//BMS
                    break;
                case 1:
                    u16ResponseCmd = 0x64;//EC
                    break;
                case 2:
                    u16ResponseCmd = 0x65;//DisP 放电保护板
                    break;
                default:
                    u16ResponseCmd = 0x62;//BMS
                    break;
            }

            if (dataBuf[2] == u16ResponseCmd)
            {
                // The timer is stopped before the status check, so an ERR or Cancel state also
                // leaves it stopped.
                upd_fireware_timer.Stop();

                if ((fireware_upd_status == Fireware_UpdStatus.ERR) || (fireware_upd_status == Fireware_UpdStatus.Cancel))  /*如果传输过程出现了错误*/
                {
                    return;
                }

                byte ID = dataBuf[2];
                byte len = dataBuf[5];
                byte u8SendDataN = 0;      /*需要发送的字节数长度*/
                // The block number is little-endian in bytes 3 and 4: 0x05 and 0x00 give block 5.
                // The same value goes out as the frame's start address.
                u16StartAdd = dataBuf[4];
                u16StartAdd = (ushort)((u16StartAdd << 8) + dataBuf[3]);
                ushort tempt = 0;
                tempt = dataBuf[4];
                tempt = (ushort)((tempt << 8) + dataBuf[3]);

                u16DataAdd = tempt;

                // Block n covers file bytes (n − 1) × 128 up to n × 128 − 1. It is sent in full
                // when that range ends inside the file: with a 300-byte image, blocks 1 and 2 are
                // full because 256 ≤ 300.
                if ((Convert.ToInt64(tempt) * 128) <= nBytesToRead)       //滤除剩余大于0 小于128字节的部分
                {
                    upd_send_buffer = new byte[128];

                    for (i = 0; i < 128; i++)
                    {
                        // Block 0 would give a negative offset, so replies are expected to count
                        // blocks from 1.
                        upd_send_buffer[i] = u8BinFileBuffer[i + (tempt - 1) * 128];
                    }

                    upd_write = Helper.WriteData(u16StartAdd, 128, bFunCode, upd_send_buffer);

                    SendByte(upd_write);
                }
                else   /*如果剩余字节为0同时是最后一次发送数据*/
                {
                    // Remaining bytes for the last block: with a 300-byte image, block 3 gives 300
                    // + 128 − 384 = 44 bytes taken from offset 256.
                    u8SendDataN = (byte)((nBytesToRead + 128) - (Convert.ToInt64(tempt) * 128));

                    // u8SendDataN is a byte, so this branch runs only when it is exactly 0. For a
                    // 256-byte image, block 3 gives 256 + 128 − 384 = 0, and a frame with length 0
                    // and no payload is sent.
                    if (u8SendDataN <= 0)
                    {
                        upd_write = Helper.WriteData(u16StartAdd, 0, bFunCode, null);

                        SendByte(upd_write);
                    }
                    else
                    {
                        // The final frame carries only the remaining bytes, so its length field is
                        // smaller than 128.
                        upd_send_buffer = new byte[u8SendDataN];
                        for (i = 0; i < u8SendDataN; i++)
                        {
                            upd_send_buffer[i] = u8BinFileBuffer[i + (tempt - 1) * 128];

                        }

                        upd_write = Helper.WriteData(u16StartAdd, u8SendDataN, bFunCode, upd_send_buffer);

                        SendByte(upd_write);
                    }

                }

            }
        }
    }
}
