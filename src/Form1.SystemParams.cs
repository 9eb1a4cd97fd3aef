/*
 * Handles the read and set buttons for the system parameter and authorization password settings,
 * plus one bulk read. Each read button clears its text box, builds a read request for a fixed
 * address with Helper.ReadData and passes it to SendByte. Each set button checks its box against
 * the box's PatternString, then encodes the value and wraps it with Helper.WriteData before
 * sending. The numeric parameters sit at even addresses from 298 to 322, two bytes each, and are
 * sent as a UInt16 after the typed decimal is scaled by 1, 10 or 1000. The password fields start
 * at 330 and go out as text right-padded with zero bytes to 8 or 12 bytes. The only state these
 * handlers share is the form's text boxes, which ClearXtcsText empties before the bulk read.
 */
using AntUserControl;
using MelneBex.Forms;
using Newtonsoft.Json;
using NPOI.HSSF.UserModel;
using NPOI.SS.Formula;
using NPOI.SS.Formula.Functions;
using System;
using System.Data;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace MelneBex
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// 初始化控制机(setting页面)，系统参数界面设置中的电流系数设置栏中的读取按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Current_Range_read_Click(object sender, EventArgs e)
        {
            // The box is emptied before the request goes out, so a value from an earlier read or
            // an unsent edit is not left on screen while the new reading is awaited.
            txt_Current_Range.Text = "";

            // Current range takes the 2 bytes at 298, the lowest address on this page. Every
            // single read here passes 2 as the third argument, and every write passes 34.
            byte[] buffer = Helper.ReadData(298, 2, 2);
            // The handler sends the finished frame and returns; it does not read any reply itself.
            SendByte(buffer);
        }

        /// <summary>
        /// 初始化控制机(setting页面)，系统参数界面设置中的电流系数设置栏中的设置按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Current_Range_write_Click(object sender, EventArgs e)
        {
            // Validation runs before any conversion and uses the pattern held by the text box
            // itself. On a mismatch the method returns without sending anything.
            if (!Regex.IsMatch(txt_Current_Range.Text, txt_Current_Range.PatternString))
            {
                // If the localized lookup for set_input_err gives an empty string, the built-in
                // Chinese message is shown instead. The lookup runs twice: once for the test and
                // once for the text.
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }
            // Parsing, scaling, framing and sending all sit inside this try. A conversion overflow
            // or an exception from Helper or SendByte therefore becomes an error tip instead of
            // leaving the click handler.
            try
            {
                // The initial 0 is always replaced by the cast below before it is used.
                UInt16 writeData = 0;
                decimal dec;
                // The bool result of TryParse is ignored. Text that passed the pattern but does
                // not parse under the current culture leaves dec at 0, and 0 is then written to
                // the device.
                Decimal.TryParse(txt_Current_Range.Text, out dec);
                // The device value is in tenths: "12.3" becomes 123, and "12.35" becomes 123
                // because the decimal-to-UInt16 cast truncates toward zero. A value that scales to
                // 65536 or more, such as "6553.6", or to -1 or less makes the cast throw
                // OverflowException, which the catch reports.
                writeData = (UInt16)(dec * 10);

                // BitConverter.GetBytes gives the two bytes in the machine's byte order, least
                // significant first on a little-endian PC, so 123 is sent as 0x7B then 0x00.
                byte[] buffer2 = BitConverter.GetBytes(writeData);

                // The write goes to 298 with length 2, the same address and size the read button
                // asks for, so a set followed by a read covers the same field.
                byte[] buffer = Helper.WriteData(298, 2, 34, buffer2);

                SendByte(buffer);
            }
            catch (Exception ex)
            {
                // Shows the exception text, for example the OverflowException message from the
                // cast, instead of a localized message.
                FrmTips.ShowTipsError(this, ex.Message.ToString());
            }
        }

        /// <summary>
        /// 初始化控制机(setting页面)，系统参数界面设置中的自动待机监测时间栏中的读取按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Auto_Stand_Time_read_Click(object sender, EventArgs e)
        {
            // Cleared first for the same reason as the other read buttons.
            txt_Auto_Stand_Time.Text = "";
            // Auto standby time is the next 2-byte field, at 300. Addresses rise by 2 for each
            // numeric parameter on this page, up to 322.
            byte[] buffer = Helper.ReadData(300, 2, 2);
            SendByte(buffer);
        }

        /// <summary>
        ///  初始化控制机(setting页面)，系统参数界面设置中的自动待机监测时间栏中的设置按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Auto_Stand_Time_write_Click(object sender, EventArgs e)
        {
            if (!Regex.IsMatch(txt_Auto_Stand_Time.Text, txt_Auto_Stand_Time.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }

            try
            {
                // Same encoding path as the current range write, only with a different scale and
                // address.
                UInt16 writeData = 0;
                decimal dec;
                Decimal.TryParse(txt_Auto_Stand_Time.Text, out dec);
                // Scale 1: "30" is sent as 30, "30.9" is truncated to 30, and the accepted range
                // is 0 to 65535 before the cast throws.
                writeData = (UInt16)(dec * 1);
                byte[] buffer2 = BitConverter.GetBytes(writeData);

                // Written back to 300, the address its read button uses.
                byte[] buffer = Helper.WriteData(300, 2, 34, buffer2);

                SendByte(buffer);
            }
            catch (Exception ex)
            {
                FrmTips.ShowTipsError(this, ex.Message.ToString());
            }
        }

        /// <summary>
        ///  初始化控制机(setting页面)，系统参数界面设置中的蓝牙ADD值设定栏中的读取按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Bluetooth_ADD_Set_read_Click(object sender, EventArgs e)
        {
            // Cleared before the request like the other parameter boxes.
            txt_Bluetooth_ADD_Set.Text = "";
            // The Bluetooth ADD value occupies 302 and 303.
            byte[] buffer = Helper.ReadData(302, 2, 2);
            SendByte(buffer);
        }

        /// <summary>
        ///  初始化控制机(setting页面)，系统参数界面设置中的蓝牙ADD值设定栏中的设置按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Bluetooth_ADD_Set_write_Click(object sender, EventArgs e)
        {
            if (!Regex.IsMatch(txt_Bluetooth_ADD_Set.Text, txt_Bluetooth_ADD_Set.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }

            try
            {
                UInt16 writeData = 0;
                decimal dec;
                // If the text fails to parse, dec stays 0 and 0 is written.
                Decimal.TryParse(txt_Bluetooth_ADD_Set.Text, out dec);
                // No scaling: the whole part of the typed number is written, so "17.8" becomes 17.
                writeData = (UInt16)(dec);
                byte[] buffer2 = BitConverter.GetBytes(writeData);

                // Sent to 302, matching the read address.
                byte[] buffer = Helper.WriteData(302, 2, 34, buffer2);

                SendByte(buffer);
            }
            catch (Exception ex)
            {
                FrmTips.ShowTipsError(this, ex.Message.ToString());
            }
        }

        /// <summary>
        ///  初始化控制机(setting页面)，系统参数界面设置中的静置电流设置栏中的读取按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Stand_Current_read_Click(object sender, EventArgs e)
        {
            txt_Stand_Current.Text = "";
            // Stand current occupies the 2 bytes at 304.
            byte[] buffer = Helper.ReadData(304, 2, 2);
            SendByte(buffer);
        }

        /// <summary>
        ///  初始化控制机(setting页面)，系统参数界面设置中的静置电流设置栏中的设置按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Stand_Current_write_Click(object sender, EventArgs e)
        {
            if (!Regex.IsMatch(txt_Stand_Current.Text, txt_Stand_Current.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }

            try
            {
                UInt16 writeData = 0;
                decimal dec;
                Decimal.TryParse(txt_Stand_Current.Text, out dec);
                // Tenths, as for current range: "0.5" becomes 5 and "1.25" becomes 12 after
                // truncation. Anything from 6553.6 upward overflows the UInt16 cast.
                writeData = (UInt16)(dec * 10);
                byte[] buffer2 = BitConverter.GetBytes(writeData);

                // Written to 304 with length 2.
                byte[] buffer = Helper.WriteData(304, 2, 34, buffer2);

                SendByte(buffer);
            }
            catch (Exception ex)
            {
                FrmTips.ShowTipsError(this, ex.Message.ToString());
            }
        }

        /// <summary>
        ///  初始化控制机(setting页面)，系统参数界面设置中的温度屏蔽设置栏中的读取按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Temperature_Shield_read_Click(object sender, EventArgs e)
        {
            txt_Temperature_Shield.Text = "";
            // Temperature shield occupies the 2 bytes at 306.
            byte[] buffer = Helper.ReadData(306, 2, 2);
            SendByte(buffer);
        }

        /// <summary>
        ///  初始化控制机(setting页面)，系统参数界面设置中的温度屏蔽设置栏中的设置按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Temperature_Shield_write_Click(object sender, EventArgs e)
        {
            if (!Regex.IsMatch(txt_Temperature_Shield.Text, txt_Temperature_Shield.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }

            try
            {
                UInt16 writeData = 0;
                decimal dec;
                Decimal.TryParse(txt_Temperature_Shield.Text, out dec);
                // Written as the whole part of the typed number, with no scaling.
                writeData = (UInt16)(dec);
                byte[] buffer2 = BitConverter.GetBytes(writeData);

                // Sent to 306, matching the read button.
                byte[] buffer = Helper.WriteData(306, 2, 34, buffer2);

                SendByte(buffer);
            }
            catch (Exception ex)
            {
                FrmTips.ShowTipsError(this, ex.Message.ToString());
            }
        }

        /// <summary>
        ///  初始化控制机(setting页面)，系统参数界面设置中的预充判断电流设置栏中的读取按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Precharge_Current_read_Click(object sender, EventArgs e)
        {
            txt_Precharge_Current.Text = "";
            // The precharge check current occupies the 2 bytes at 308.
            byte[] buffer = Helper.ReadData(308, 2, 2);
            SendByte(buffer);
        }

        /// <summary>
        ///  初始化控制机(setting页面)，系统参数界面设置中的预充判断电流设置栏中的设置按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Precharge_Current_write_Click(object sender, EventArgs e)
        {
            if (!Regex.IsMatch(txt_Precharge_Current.Text, txt_Precharge_Current.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }

            try
            {
                UInt16 writeData = 0;
                decimal dec;
                Decimal.TryParse(txt_Precharge_Current.Text, out dec);
                // Scale 1, unlike the two other current fields, which use tenths: "40" goes out as
                // 40 and "40.5" as 40.
                writeData = (UInt16)(dec * 1);
                byte[] buffer2 = BitConverter.GetBytes(writeData);

                // Written to 308 with length 2.
                byte[] buffer = Helper.WriteData(308, 2, 34, buffer2);

                SendByte(buffer);
            }
            catch (Exception ex)
            {
                FrmTips.ShowTipsError(this, ex.Message.ToString());
            }
        }

        /// <summary>
        ///  初始化控制机(setting页面)，系统参数界面设置中的系统总压设置栏中的读取按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_System_Ref_read_Click(object sender, EventArgs e)
        {
            txt_System_Ref.Text = "";
            // System total voltage occupies the 2 bytes at 310.
            byte[] buffer = Helper.ReadData(310, 2, 2);
            SendByte(buffer);
        }

        /// <summary>
        ///  初始化控制机(setting页面)，系统参数界面设置中的系统总压设置栏中的设置按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_System_Ref_write_Click(object sender, EventArgs e)
        {
            if (!Regex.IsMatch(txt_System_Ref.Text, txt_System_Ref.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }

            try
            {
                UInt16 writeData = 0;
                decimal dec;
                Decimal.TryParse(txt_System_Ref.Text, out dec);
                // Thousandths: "3.3" becomes 3300 and "1.2345" becomes 1234. The largest value
                // that fits is 65.535; "65.536" scales to 65536 and the cast throws
                // OverflowException.
                writeData = (UInt16)(dec * 1000);
                byte[] buffer2 = BitConverter.GetBytes(writeData);

                // Written to 310 with length 2.
                byte[] buffer = Helper.WriteData(310, 2, 34, buffer2);

                SendByte(buffer);
            }
            catch (Exception ex)
            {
                FrmTips.ShowTipsError(this, ex.Message.ToString());
            }
        }

        /// <summary>
        ///  初始化控制机(setting页面)，系统参数界面设置中的电池总压参数设置栏中的读取按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Pack_Voltage_Parameter_read_Click(object sender, EventArgs e)
        {
            txt_Pack_Voltage_Parameter.Text = "";
            // The pack voltage parameter occupies the 2 bytes at 312.
            byte[] buffer = Helper.ReadData(312, 2, 2);
            SendByte(buffer);
        }

        /// <summary>
        /// 初始化控制机(setting页面)，系统参数界面设置中的电池总压参数设置栏中的设置按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Pack_Voltage_Parameter_write_Click(object sender, EventArgs e)
        {
            if (!Regex.IsMatch(txt_Pack_Voltage_Parameter.Text, txt_Pack_Voltage_Parameter.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }

            try
            {
                UInt16 writeData = 0;
                decimal dec;
                Decimal.TryParse(txt_Pack_Voltage_Parameter.Text, out dec);
                // Scale 1, so the whole part of the typed number is sent, from 0 to 65535.
                writeData = (UInt16)(dec * 1);
                byte[] buffer2 = BitConverter.GetBytes(writeData);

                // Written to 312, the address its read button uses.
                byte[] buffer = Helper.WriteData(312, 2, 34, buffer2);

                SendByte(buffer);
            }
            catch (Exception ex)
            {
                FrmTips.ShowTipsError(this, ex.Message.ToString());
            }
        }

        /// <summary>
        /// 初始化控制机(setting页面)，系统参数界面设置中的定时器初始时间栏中的读取按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_All_Timer_ms_Init_read_Click(object sender, EventArgs e)
        {
            txt_All_Timer_ms_Init.Text = "";
            // The timer initial time occupies the 2 bytes at 314.
            byte[] buffer = Helper.ReadData(314, 2, 2);
            SendByte(buffer);
        }

        /// <summary>
        /// 初始化控制机(setting页面)，系统参数界面设置中的定时器初始时间栏中的设置按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_All_Timer_ms_Init_write_Click(object sender, EventArgs e)
        {
            if (!Regex.IsMatch(txt_All_Timer_ms_Init.Text, txt_All_Timer_ms_Init.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }

            try
            {
                UInt16 writeData = 0;
                decimal dec;
                Decimal.TryParse(txt_All_Timer_ms_Init.Text, out dec);

                // Written unscaled, so "1000" goes out as 1000 and the high limit is 65535.
                writeData = (UInt16)(dec);

                byte[] buffer2 = BitConverter.GetBytes(writeData);

                // Written to 314 with length 2.
                byte[] buffer = Helper.WriteData(314, 2, 34, buffer2);

                SendByte(buffer);
            }
            catch (Exception ex)
            {
                FrmTips.ShowTipsError(this, ex.Message.ToString());
            }
        }

        /// <summary>
        /// 初始化控制机(setting页面)，系统参数界面设置中的禁止放电时间栏中的读取按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_ProhibitedDisTime_read_Click(object sender, EventArgs e)
        {
            txt_ProhibitedDisTime.Text = "";
            // The prohibited discharge time occupies the 2 bytes at 316.
            byte[] buffer = Helper.ReadData(316, 2, 2);
            SendByte(buffer);
        }

        /// <summary>
        /// 初始化控制机(setting页面)，系统参数界面设置中的禁止放电时间栏中的设置按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_ProhibitedDisTime_write_Click(object sender, EventArgs e)
        {
            if (!Regex.IsMatch(txt_ProhibitedDisTime.Text, txt_ProhibitedDisTime.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }

            try
            {
                UInt16 writeData = 0;
                decimal dec;
                Decimal.TryParse(txt_ProhibitedDisTime.Text, out dec);

                // Unscaled whole-number write. A failed parse sends 0.
                writeData = (UInt16)(dec);

                byte[] buffer2 = BitConverter.GetBytes(writeData);

                // Written to 316 with length 2.
                byte[] buffer = Helper.WriteData(316, 2, 34, buffer2);

                SendByte(buffer);
            }
            catch (Exception ex)
            {
                FrmTips.ShowTipsError(this, ex.Message.ToString());
            }
        }

        /// <summary>
        /// 初始化控制机(setting页面)，系统参数界面设置中的禁止充电时间栏中的读取按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_ProhibitedChTime_read_Click(object sender, EventArgs e)
        {
            txt_ProhibitedChTime.Text = "";
            // The prohibited charge time occupies the 2 bytes at 318.
            byte[] buffer = Helper.ReadData(318, 2, 2);
            SendByte(buffer);
        }

        /// <summary>
        /// 初始化控制机(setting页面)，系统参数界面设置中的禁止充电时间栏中的设置按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_ProhibitedChTime_write_Click(object sender, EventArgs e)
        {
            if (!Regex.IsMatch(txt_ProhibitedChTime.Text, txt_ProhibitedChTime.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }

            try
            {
                UInt16 writeData = 0;
                decimal dec;
                Decimal.TryParse(txt_ProhibitedChTime.Text, out dec);

                // Unscaled whole-number write, truncated toward zero.
                writeData = (UInt16)(dec);

                byte[] buffer2 = BitConverter.GetBytes(writeData);

                // Written to 318 with length 2.
                byte[] buffer = Helper.WriteData(318, 2, 34, buffer2);

                SendByte(buffer);
            }
            catch (Exception ex)
            {
                FrmTips.ShowTipsError(this, ex.Message.ToString());
            }
        }

        /// <summary>
        /// 初始化控制机(setting页面)，系统参数界面设置中的允许放电时间栏中的读取按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_AllowDisTime_read_Click(object sender, EventArgs e)
        {
            txt_AllowDisTime.Text = "";
            // The allowed discharge time occupies the 2 bytes at 320.
            byte[] buffer = Helper.ReadData(320, 2, 2);
            SendByte(buffer);
        }

        /// <summary>
        /// 初始化控制机(setting页面)，系统参数界面设置中的允许放电时间栏中的设置按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_AllowDisTime_write_Click(object sender, EventArgs e)
        {
            if (!Regex.IsMatch(txt_AllowDisTime.Text, txt_AllowDisTime.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }
            try
            {
                UInt16 writeData = 0;
                decimal dec;
                Decimal.TryParse(txt_AllowDisTime.Text, out dec);

                // Unscaled whole-number write, truncated toward zero.
                writeData = (UInt16)(dec);

                byte[] buffer2 = BitConverter.GetBytes(writeData);

                // Written to 320 with length 2.
                byte[] buffer = Helper.WriteData(320, 2, 34, buffer2);

                SendByte(buffer);
            }
            catch (Exception ex)
            {
                FrmTips.ShowTipsError(this, ex.Message.ToString());
            }
        }

        /// <summary>
        /// 初始化控制机(setting页面)，系统参数界面设置中的允许充电时间栏中的读取按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_AllowChTime_read_Click(object sender, EventArgs e)
        {
            txt_AllowChTime.Text = "";
            // The allowed charge time occupies 322 and 323, the last 2-byte parameter before the
            // password fields start at 330.
            byte[] buffer = Helper.ReadData(322, 2, 2);
            SendByte(buffer);
        }

        /// <summary>
        /// 初始化控制机(setting页面)，系统参数界面设置中的允许充电时间栏中的设置按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_AllowChTime_write_Click(object sender, EventArgs e)
        {
            if (!Regex.IsMatch(txt_AllowChTime.Text, txt_AllowChTime.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }
            try
            {
                UInt16 writeData = 0;
                decimal dec;
                Decimal.TryParse(txt_AllowChTime.Text, out dec);

                // Unscaled whole-number write; a value of 65536 or more overflows the cast and is
                // reported by the catch.
                writeData = (UInt16)(dec);

                byte[] buffer2 = BitConverter.GetBytes(writeData);

                // Written to 322 with length 2.
                byte[] buffer = Helper.WriteData(322, 2, 34, buffer2);

                SendByte(buffer);
            }
            catch (Exception ex)
            {
                FrmTips.ShowTipsError(this, ex.Message.ToString());
            }
        }

        /// <summary>
        /// 初始化控制机(setting页面)，授权密码界面设置中的用户授权密码的读取按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Lv1AuthPwd1_read_Click(object sender, EventArgs e)
        {
            txt_Lv1AuthPwd1.Text = "";
            // Register 330 holds the level 1 password, an 8-byte string written by the
            // Lv1AuthPwd1 and Lv1AuthPwd2 write buttons.
            byte[] buffer = Helper.ReadData(330, 2, 2);
            SendByte(buffer);
        }

        /// <summary>
        /// 初始化控制机(setting页面)，授权密码界面设置中的用户授权密码的设置按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Lv1AuthPwd1_write_Click(object sender, EventArgs e)
        {
            // Padding and sending share one try, so an exception from either becomes an error tip.
            try
            {
                // The level 1 password is a fixed 8-byte field padded on the right with 0.
                byte[] buffer2 = Helper.StringPadRight(txt_Lv1AuthPwd1.Text, 8, 0);

                // The length argument is 8 to match the padded field, where the numeric writes
                // pass 2.
                byte[] buffer = Helper.WriteData(330, 8, 34, buffer2);

                SendByte(buffer);
            }
            catch (Exception ex)
            {
                FrmTips.ShowTipsError(this, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Requests the same 2 bytes at 330 as the Lv1AuthPwd1 read button but leaves the text box
        /// untouched.
        /// </summary>
        private void btn_Lv1AuthPwd2_read_Click(object sender, EventArgs e)
        {
            byte[] buffer = Helper.ReadData(330, 2, 2);
            SendByte(buffer);
        }

        /// <summary>
        /// 初始化控制机(setting页面)，授权密码界面设置中的用户通信密码的设置按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Lv1AuthPwd2_write_Click(object sender, EventArgs e)
        {
            // Checks and sends txt_Lv1AuthPwd1, the same box the Lv1AuthPwd1 set button uses, to
            // the same field at 330.
            if (!Regex.IsMatch(txt_Lv1AuthPwd1.Text, txt_Lv1AuthPwd1.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }
            string stData = "";

            stData = txt_Lv1AuthPwd1.Text;

            // Padded to 8 bytes with zeros, exactly as in the Lv1AuthPwd1 write.
            byte[] buffer2 = Helper.StringPadRight(stData, 8, 0);

            // Same address, length and third argument as the Lv1AuthPwd1 write, so both buttons
            // produce the same frame for the same text.
            byte[] buffer = Helper.WriteData(330, 8, 34, buffer2);

            SendByte(buffer);
        }

        /// <summary>
        /// Reads 2 bytes at 334, which falls inside the 8-byte field that starts at 330. No text
        /// box is cleared first.
        /// </summary>
        private void btn_Lv1AuthPwd3_read_Click(object sender, EventArgs e)
        {
            byte[] buffer = Helper.ReadData(334, 2, 2);
            SendByte(buffer);
        }

        /// <summary>
        /// Reads 2 bytes at 336, also inside the field that starts at 330. No box is cleared first.
        /// </summary>
        private void btn_Lv1AuthPwd4_read_Click(object sender, EventArgs e)
        {
            byte[] buffer = Helper.ReadData(336, 2, 2);
            SendByte(buffer);
        }

        /// <summary>
        /// 初始化控制机(setting页面)，授权密码界面设置中的2级授权识密码的读取按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Lv2AuthPwd1_read_Click(object sender, EventArgs e)
        {
            // Cleared before the request like the other password boxes.
            txt_Lv2AuthPwd1.Text = "";
            // The level 2 password field starts at 338, directly after the 8 bytes from 330. The
            // request asks for 2 bytes from its start.
            byte[] buffer = Helper.ReadData(338, 2, 2);
            SendByte(buffer);
        }

        /// <summary>
        /// 初始化控制机(setting页面)，授权密码界面设置中的2级授权识密码的设置按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Lv2AuthPwd1_write_Click(object sender, EventArgs e)
        {
            // Unlike the plain Lv1AuthPwd1 write, the text must match the box's pattern before
            // anything is sent.
            if (!Regex.IsMatch(txt_Lv2AuthPwd1.Text, txt_Lv2AuthPwd1.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }

            try
            {
                string stData = "";
                stData = txt_Lv2AuthPwd1.Text;

                // Padded to 8 bytes with zeros, so the field fills 338 through 345 and ends where
                // the level 3 field begins.
                byte[] buffer2 = Helper.StringPadRight(stData, 8, 0);

                // Length 8 matches the padded buffer.
                byte[] buffer = Helper.WriteData(338, 8, 34, buffer2);

                SendByte(buffer);
            }
            catch (Exception ex)
            {
                FrmTips.ShowTipsError(this, ex.Message.ToString());
            }
        }

        /// <summary>
        /// 初始化控制机(setting页面)，授权密码界面设置中的3级授权密码的读取按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Lv3AuthPwd1_read_Click(object sender, EventArgs e)
        {
            // Cleared before the request like the other password boxes.
            txt_Lv3AuthPwd1.Text = "";
            // The level 3 password field starts at 346, right after the level 2 field.
            byte[] buffer = Helper.ReadData(346, 2, 2);
            SendByte(buffer);
        }

        /// <summary>
        /// 初始化控制机(setting页面)，授权密码界面设置中的3级授权密码的设置按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Lv3AuthPwd1_write_Click(object sender, EventArgs e)
        {
            if (!Regex.IsMatch(txt_Lv3AuthPwd1.Text, txt_Lv3AuthPwd1.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }

            try
            {
                string stData = "";
                stData = txt_Lv3AuthPwd1.Text;

                // Padded to 8 bytes, covering 346 through 353.
                byte[] buffer2 = Helper.StringPadRight(stData, 8, 0);

                // Written to 346 with length 8.
                byte[] buffer = Helper.WriteData(346, 8, 34, buffer2);

                SendByte(buffer);
            }
            catch (Exception ex)
            {
                FrmTips.ShowTipsError(this, ex.Message.ToString());
            }
        }

        /// <summary>
        /// 初始化控制机(setting页面)，授权密码界面设置中的4级授权密码的读取按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Lv4AuthPwd1_read_Click(object sender, EventArgs e)
        {
            txt_Lv4AuthPwd1.Text = "";
            // The level 4 password field starts at 354, right after the level 3 field.
            byte[] buffer = Helper.ReadData(354, 2, 2);
            SendByte(buffer);
        }

        /// <summary>
        /// 初始化控制机(setting页面)，授权密码界面设置中的4级授权密码的设置按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Lv4AuthPwd1_write_Click(object sender, EventArgs e)
        {
            if (!Regex.IsMatch(txt_Lv4AuthPwd1.Text, txt_Lv4AuthPwd1.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }

            try
            {
                string stData = "";
                stData = txt_Lv4AuthPwd1.Text;

                // Padded to 8 bytes, covering 354 through 361.
                byte[] buffer2 = Helper.StringPadRight(stData, 8, 0);

                // Written to 354 with length 8.
                byte[] buffer = Helper.WriteData(354, 8, 34, buffer2);

                SendByte(buffer);
            }
            catch (Exception ex)
            {
                FrmTips.ShowTipsError(this, ex.Message.ToString());
            }
        }

        /// <summary>
        /// 初始化控制机(setting页面)，授权密码界面设置中的5级授权密码的读取按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Lv5AuthPwd1_read_Click(object sender, EventArgs e)
        {
            txt_Lv5AuthPwd1.Text = "";
            // The level 5 password field starts at 362, right after the level 4 field.
            byte[] buffer = Helper.ReadData(362, 2, 2);
            SendByte(buffer);
        }

        /// <summary>
        /// 初始化控制机(setting页面)，授权密码界面设置中的5级授权密码的设置按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Lv5AuthPwd1_write_Click(object sender, EventArgs e)
        {
            if (!Regex.IsMatch(txt_Lv5AuthPwd1.Text, txt_Lv5AuthPwd1.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }

            try
            {
                string stData = "";
                stData = txt_Lv5AuthPwd1.Text;

                // Level 5 is the only 12-byte password field: the text is padded to 12
                // zeros-filled bytes.
                byte[] buffer2 = Helper.StringPadRight(stData, 12, 0);

                // The WriteData length is also 12, so the field covers 362 through 373.
                byte[] buffer = Helper.WriteData(362, 12, 34, buffer2);

                SendByte(buffer);
            }
            catch (Exception ex)
            {
                FrmTips.ShowTipsError(this, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Empties the boxes of the numeric parameter, jumper, password and batch groups. In this
        /// file only the bulk read button calls it, right before its request.
        /// </summary>
        private void ClearXtcsText()
        {
            // The thirteen single-parameter boxes, in the same address order as their read
            // buttons, from 298 up to 322.
            txt_Current_Range.Text = "";
            txt_Auto_Stand_Time.Text = "";
            txt_Bluetooth_ADD_Set.Text = "";
            txt_Stand_Current.Text = "";
            txt_Temperature_Shield.Text = "";
            txt_Precharge_Current.Text = "";
            txt_System_Ref.Text = "";
            txt_Pack_Voltage_Parameter.Text = "";
            txt_All_Timer_ms_Init.Text = "";
            txt_ProhibitedDisTime.Text = "";
            txt_ProhibitedChTime.Text = "";
            txt_AllowDisTime.Text = "";
            txt_AllowChTime.Text = "";

            // The two jumper boxes are blanked along with the parameter boxes.
            txtJumperConL.Text = "";
            txtJumperConH.Text = "";

            // The five password boxes, levels 1 to 5.
            txt_Lv1AuthPwd1.Text = "";
            txt_Lv2AuthPwd1.Text = "";
            txt_Lv3AuthPwd1.Text = "";
            txt_Lv4AuthPwd1.Text = "";
            txt_Lv5AuthPwd1.Text = "";

            // The fifteen batch boxes are blanked as well, so every group shows empty until new
            // values arrive.
            txtBatchDLCGQLC.Text = "";
            txtBatchZDDJYS.Text = "";
            txtBatchLYDZBM.Text = "";
            txtBatchJTXHDL.Text = "";
            txtBatchWDCGPB.Text = "";
            txtBatchFDYCDL.Text = "";
            txtBatchXTJZDY.Text = "";
            txtBatchZYZHCS.Text = "";
            txtBatchRuntimes.Text = "";
            txtBatchJZFDSC.Text = "";
            txtBatchJZCDSC.Text = "";
            txtBatchYXFDSC.Text = "";
            txtBatchYXCDSC.Text = "";
            txtBatchTXPZL.Text = "";
            txtBatchTXPZH.Text = "";
        }

        /// <summary>
        /// 初始化控制机(setting页面)，出厂设置界面的系统相关设置栏的读取所有地址的按键
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_xtcs_All_read_Click(object sender, EventArgs e)
        {
            // Clearing comes first, so every box is blank when the single bulk request goes out.
            ClearXtcsText();
            // The bulk read starts at 298, the first register on this page, and asks for the whole
            // 80-byte block that the all-write sends, passwords included, in one request.
            byte[] buffer = Helper.ReadData(298, 80, 2);
            SendByte(buffer);
        }
    }
}
