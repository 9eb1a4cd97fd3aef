/*
 * Reads and writes single protection and warning settings on a connected device, one button click
 * per setting, and pages through the device's system log. Each read handler blanks its text box
 * and sends a request built by Helper.ReadData for a fixed address. Each write handler checks the
 * text against that box's PatternString, turns it into a 16-bit number (some scaled by 10), and
 * sends it with Helper.WriteData at the setting's address. The log readers send one request per
 * record; the looping ones clear and then poll the shared bSyslog_Response flag, with a timeout,
 * before sending the next request. Every request in this file leaves through SendByte.
 */
using AntUserControl;
using GMap.NET;
using GMap.NET.MapProviders;
using GMap.NET.WindowsForms;
using GMap.NET.WindowsForms.Markers;
using MelneBex.Forms;
using NPOI.HSSF.UserModel;
using Newtonsoft.Json;
using System;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.IO.Ports;
using System.Net.Http;
using System.Runtime.Remoting.Messaging;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Timers;
using System.Web;
using System.Web.Configuration;
using System.Windows.Forms;
using Color = System.Drawing.Color;

namespace MelneBex
{
	public partial class Form1 : Form
	{
		/// <summary>
		/// Port whose CtsHolding state the page reader polls, together with the reply flag, before
		/// it requests the next record.
		/// </summary>
		private SerialPort serialPort1;

		/// <summary>
		/// Validated input boxes: each TextBoxRegex carries a PatternString that its write handler
		/// matches before sending, and its read handler empties the box before sending the request.
		/// </summary>
		private TextBoxRegex txt_Pack_DIS_UT_Warning;

		private TextBoxRegex txt_Pack_CH_UT_Warning_Recover;

		private TextBoxRegex txt_Pack_DIS_UT_Warning_Recover;

		private TextBoxRegex txt_Pack_CH_UT_Warning;

		private TextBoxRegex txt_MOS_UT_Warning;

		private TextBoxRegex txt_MOS_UT_Warning_Recover;

		private TextBoxRegex txt_Pack_SOC1_Warning;

		private TextBoxRegex txt_DIS_OC_Warning;

		private TextBoxRegex txt_CH_OC_Warning_Recover;

		private TextBoxRegex txt_Pack_SOC2_Warning;

		private TextBoxRegex txt_DIS_OC_Warning_Recover;

		private TextBoxRegex txt_CH_OC_Warning;

		private TextBoxRegex txt_DIS_OC2_Protect_Delay;

		private TextBoxRegex txt_DIS_OC_Protect;

		private TextBoxRegex txt_Short_Circuit_Delay;

		private TextBoxRegex txt_DIS_OC2_Protect;

		private TextBoxRegex txt_CH_OC_Protect_Delay;

		private TextBoxRegex txt_Short_Circuit_Current;

		private TextBoxRegex txt_DIS_OC_Protect_Delay;

		private TextBoxRegex txt_CH_OC_Protect;

		/// <summary>
		/// Caption is set by the log readers to the page label, e.g. "第3页".
		/// </summary>
		private GroupBox gb_SystemLog;

		/// <summary>
		/// Log row grid, cleared through Invoke at the start of each looped log read.
		/// </summary>
		private DoubleBufferDataGridView dgv_syslog;

		/// <summary>
		/// Batch boxes that ClearDlText empties together with the overcurrent and SOC boxes before
		/// a bulk read.
		/// </summary>
		private TextBoxRegex txtBatchSocYJGJ;

		private TextBoxRegex txtBatchFDGLGJ;

		private TextBoxRegex txtBatchCDGLGJHF;

		private TextBoxRegex txtBatchSocEJGJ;

		private TextBoxRegex txtBatchFDGLGJHF;

		private TextBoxRegex txtBatchCDGLGJ;

		private TextBoxRegex txtBatchEJFDGLYS;

		private TextBoxRegex txtBatchDLBHYS;

		private TextBoxRegex txtBatchEJFDBLBH;

		private TextBoxRegex txtBatchCDGLBHYS;

		private TextBoxRegex txtBatchDLBHDL;

		private TextBoxRegex txtBatchFDGLYS;

		private TextBoxRegex txtBatchCDGLBH;

		private TextBoxRegex txtBatchFDGLBH;

		/// <summary>
		/// Reset to "0" whenever a looped log read starts.
		/// </summary>
		private TextBoxRegex txtLogCount;

		/// <summary>
		/// Shows the same page number as the group box caption, computed the same way by each
		/// reader.
		/// </summary>
		private TextBoxRegex txtLogPageIndex;

		/// <summary>
		/// Reply flag for log reads. It is set false before each request and polled by the waiting
		/// loops. The timeout path in send_SystemLog_read sets it true itself, only to leave its
		/// wait.
		/// </summary>
		private bool bSyslog_Response;

        /// <summary>
        /// Writes the MOS temperature warning value to address 88 as an unsigned 16-bit number with
        /// no scaling.
        /// </summary>
        private void btn_MOS_UT_Warning_write_Click(object sender, EventArgs e)
        {
            // Regex.IsMatch finds a match anywhere in the text unless the pattern has its own ^
            // and $, so anchoring is up to each box's PatternString.
            bool regexResult = Regex.IsMatch(this.txt_MOS_UT_Warning.Text, this.txt_MOS_UT_Warning.PatternString);
            if (!regexResult)
            {
                // If the localized "set_input_err" text is empty, the built-in Chinese message is
                // shown instead. Nothing is sent on this path.
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
            }
            else
            {
                try
                {
                    {
                        ushort value = 0;
                        decimal dec = 0;
                        // If the text does not parse, TryParse sets dec to 0, so 0 is what gets
                        // sent. Parsing follows the current culture's number format.
                        decimal.TryParse(txt_MOS_UT_Warning.Text, out dec);
                        // The explicit decimal-to-ushort cast drops the fraction toward zero
                        // ("37.9" becomes 37). It throws OverflowException below 0 or above 65535,
                        // and the catch below reports that.
                        value = (ushort)dec;
                        // GetBytes returns two bytes in the machine's byte order; on little-endian
                        // Windows, 37 becomes {0x25, 0x00}.
                        byte[] data = BitConverter.GetBytes(value);
                        // Writes in this file pass 2 and 34 after the address, while the
                        // single-setting reads pass 2 and 2.
                        byte[] byteArray = Helper.WriteData(88, 2, 34, data);
                        SendByte(byteArray);
                        return;
                    }
                }
                catch (Exception ex)
                {
                    // An overflow from the cast, or any exception thrown while building or sending
                    // the frame, ends here as an error tip.
                    FrmTips.ShowTipsError(this, ex.Message.ToString());
                    return;
                }
            }
        }

        /// <summary>
        /// Empties the box before asking, so it stays blank until a new value is written into it.
        /// </summary>
        private void btn_MOS_UT_Warning_Recover_read_Click(object sender, EventArgs e)
		{
			txt_MOS_UT_Warning_Recover.Text = "";
			// Address 90, the same one the write handler below sends to.
			byte[] byteArray = Helper.ReadData(90, 2, 2);
			SendByte(byteArray);
		}

        /// <summary>
        /// Unsigned, unscaled write to address 90, with the same validation and error path as the
        /// address-88 write.
        /// </summary>
        private void btn_MOS_UT_Warning_Recover_write_Click(object sender, EventArgs e)
        {
            bool regexResult = Regex.IsMatch(this.txt_MOS_UT_Warning_Recover.Text, this.txt_MOS_UT_Warning_Recover.PatternString);
            if (!regexResult)
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
            }
            else
            {
                try
                {
                    {
                        ushort value = 0;
                        decimal dec = 0;
                        decimal.TryParse(txt_MOS_UT_Warning_Recover.Text, out dec);
                        // "5" becomes {0x05, 0x00}; "-1" makes the cast throw before anything is
                        // sent.
                        value = (ushort)dec;
                        byte[] data = BitConverter.GetBytes(value);
                        byte[] byteArray = Helper.WriteData(90, 2, 34, data);
                        SendByte(byteArray);
                        return;
                    }
                }
                catch (Exception ex)
                {
                    FrmTips.ShowTipsError(this, ex.Message.ToString());
                    return;
                }
            }
        }

        /// <summary>
        /// Requests the value at address 92, the target of the signed write below.
        /// </summary>
        private void btn_Pack_CH_UT_Warning_read_Click(object sender, EventArgs e)
		{
			txt_Pack_CH_UT_Warning.Text = "";
			byte[] byteArray = Helper.ReadData(92, 2, 2);
			SendByte(byteArray);
		}

        /// <summary>
        /// Uses a signed short rather than ushort, so negative thresholds are accepted; the range
        /// is -32768 to 32767.
        /// </summary>
        private void btn_Pack_CH_UT_Warning_write_Click(object sender, EventArgs e)
        {
            bool regexResult = Regex.IsMatch(this.txt_Pack_CH_UT_Warning.Text, this.txt_Pack_CH_UT_Warning.PatternString);
            if (!regexResult)
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
            }
            else
            {
                try
                {
                    {
                        short value = 0;
                        decimal dec = 0;
                        decimal.TryParse(txt_Pack_CH_UT_Warning.Text, out dec);
                        // "-10" casts to -10, stored as 0xFFF6, which GetBytes returns as {0xF6,
                        // 0xFF} on little-endian hardware. "-10.7" truncates toward zero to -10.
                        value = (short)dec;
                        byte[] data = BitConverter.GetBytes(value);
                        byte[] byteArray = Helper.WriteData(92, 2, 34, data);
                        SendByte(byteArray);
                        return;
                    }
                }
                catch (Exception ex)
                {
                    FrmTips.ShowTipsError(this, ex.Message.ToString());
                    return;
                }
            }
        }

        /// <summary>
        /// Requests the value at address 94, which the signed write below targets.
        /// </summary>
        private void btn_Pack_CH_UT_Warning_Recover_read_Click(object sender, EventArgs e)
		{
			txt_Pack_CH_UT_Warning_Recover.Text = "";
			byte[] byteArray = Helper.ReadData(94, 2, 2);
			SendByte(byteArray);
		}

        /// <summary>
        /// Signed write to address 94; the conversion is the same as the address-92 handler.
        /// </summary>
        private void btn_Pack_CH_UT_Warning_Recover_write_Click(object sender, EventArgs e)
        {
            bool regexResult = Regex.IsMatch(this.txt_Pack_CH_UT_Warning_Recover.Text, this.txt_Pack_CH_UT_Warning_Recover.PatternString);
            if (!regexResult)
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
            }
            else
            {
                try
                {
                    {
                        short value = 0;
                        decimal dec = 0;
                        decimal.TryParse(txt_Pack_CH_UT_Warning_Recover.Text, out dec);
                        // Values outside -32768..32767 throw OverflowException into the catch, so
                        // nothing is sent for them.
                        value = (short)dec;
                        byte[] data = BitConverter.GetBytes(value);
                        byte[] byteArray = Helper.WriteData(94, 2, 34, data);
                        SendByte(byteArray);
                        return;
                    }
                }
                catch (Exception ex)
                {
                    FrmTips.ShowTipsError(this, ex.Message.ToString());
                    return;
                }
            }
        }

        /// <summary>
        /// Requests the value at address 96.
        /// </summary>
        private void btn_Pack_DIS_UT_Warning_read_Click(object sender, EventArgs e)
		{
			txt_Pack_DIS_UT_Warning.Text = "";
			byte[] byteArray = Helper.ReadData(96, 2, 2);
			SendByte(byteArray);
		}

        /// <summary>
        /// Signed, unscaled write to address 96, matching the read above.
        /// </summary>
        private void btn_Pack_DIS_UT_Warning_write_Click(object sender, EventArgs e)
        {
            bool regexResult = Regex.IsMatch(this.txt_Pack_DIS_UT_Warning.Text, this.txt_Pack_DIS_UT_Warning.PatternString);
            if (!regexResult)
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
            }
            else
            {
                try
                {
                    {
                        short value = 0;
                        decimal dec = 0;
                        decimal.TryParse(txt_Pack_DIS_UT_Warning.Text, out dec);
                        // A text that fails to parse still sends 0, because TryParse leaves dec at
                        // 0.
                        value = (short)dec;
                        byte[] data = BitConverter.GetBytes(value);
                        byte[] byteArray = Helper.WriteData(96, 2, 34, data);
                        SendByte(byteArray);
                        return;
                    }
                }
                catch (Exception ex)
                {
                    FrmTips.ShowTipsError(this, ex.Message.ToString());
                    return;
                }
            }
        }

        /// <summary>
        /// Requests the value at address 98.
        /// </summary>
        private void btn_Pack_DIS_UT_Warning_Recover_read_Click(object sender, EventArgs e)
		{
			txt_Pack_DIS_UT_Warning_Recover.Text = "";
			byte[] byteArray = Helper.ReadData(98, 2, 2);
			SendByte(byteArray);
		}

        /// <summary>
        /// Signed write to address 98; negative input such as "-20" is sent as {0xEC, 0xFF} on
        /// little-endian hardware.
        /// </summary>
        private void btn_Pack_DIS_UT_Warning_Recover_write_Click(object sender, EventArgs e)
        {
            bool regexResult = Regex.IsMatch(this.txt_Pack_DIS_UT_Warning_Recover.Text, this.txt_Pack_DIS_UT_Warning_Recover.PatternString);
            if (!regexResult)
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
            }
            else
            {
                try
                {
                    {
                        short value = 0;
                        decimal dec = 0;
                        decimal.TryParse(txt_Pack_DIS_UT_Warning_Recover.Text, out dec);
                        value = (short)dec;
                        byte[] data = BitConverter.GetBytes(value);
                        byte[] byteArray = Helper.WriteData(98, 2, 34, data);
                        SendByte(byteArray);
                        return;
                    }
                }
                catch (Exception ex)
                {
                    FrmTips.ShowTipsError(this, ex.Message.ToString());
                    return;
                }
            }
        }

        /// <summary>
        /// Sends one read for the given address, with 2 in the middle instead of the 0 the log
        /// readers pass. It returns "" right after sending, without waiting for or reading the
        /// reply.
        /// </summary>
        private string send_SystemLog_readOne(ushort adress)
		{
			string str = "";
            byte[] byteArray = Helper.ReadData(adress, 2, 3);
            SendByte(byteArray);
			return str;
        }

        /// <summary>
        /// Clears the log view, then requests records 0, 1 and 2 one after another. For each it
        /// waits up to about ten seconds for a reply before sending the next.
        /// </summary>
        private void send_SystemLog_read()
        {
            // This method waits for replies, so it runs on a thread other than the UI thread; the
            // grid and text boxes are changed on the UI thread through Invoke.
            Control.CheckForIllegalCrossThreadCalls = false;
            // Invoke blocks until the UI thread has run this block, so the grid is empty before
            // the first request goes out. This label uses UNIT_CurrPageIndex unchanged, whereas
            // send_SystemLog_readPage adds 1.
            this.Invoke(new Action(() =>
            {
                dgv_syslog.Rows.Clear();
                txtLogCount.Text = "0";
                gb_SystemLog.Text = "第" + Convert.ToInt32(StaticData.UNIT_CurrPageIndex).ToString() + "页";
                txtLogPageIndex.Text = Convert.ToInt32(StaticData.UNIT_CurrPageIndex).ToString();
            }));
            bSyslog_Response = false;
            ulong time_track = 0uL;
            // Always three records at addresses 0 to 2, whatever the current page is.
            for (int i = 0; i < 3; i++)
            {
                ushort iAddress = (ushort)i;
                time_track = 0uL;
                // Cleared before each send, so a true left by the previous record, or by a
                // timeout, does not end this record's wait at once.
                bSyslog_Response = false;
                byte[] byteArray = Helper.ReadData(iAddress, 0, 3);
                SendByte(byteArray);
                // Polls every 200 ms. The limit is checked before each sleep, so the loop gives up
                // when 50 sleeps (10000 ms) have built up.
                while (!bSyslog_Response)
                {
                    if (time_track >= 10000)
                    {
                        // Setting the flag here only leaves the loop; it is cleared again before
                        // the next send.
                        bSyslog_Response = true;
                        break;
                    }
                    Thread.Sleep(200);
                    time_track += 200;
                }
            }
        }

        /// <summary>
        /// Sends one log read for exactly the address given, with no page offset and no waiting.
        /// Any wait for the reply is left to the caller, which can watch bSyslog_Response.
        /// </summary>
        private void send_UploadSystemLog_read(ushort iAddress)
        {
            Control.CheckForIllegalCrossThreadCalls = false;
            bSyslog_Response = false;
            byte[] byteArray = Helper.ReadData(iAddress, 0, 3);
            SendByte(byteArray);
        }

        /// <summary>
        /// Same request as above, but the address is shifted to the current page, which this method
        /// treats as one-based.
        /// </summary>
        private void send_SystemLog_read(ushort iAddress)
        {
            Control.CheckForIllegalCrossThreadCalls = false;
            bSyslog_Response = false;
            // Computes iAddress + (page − 1) × UNIT_Page_Num. With page 3, 10 records per page and
            // iAddress 4, that is 4 + 20 = 24.
            ushort address = (ushort)(iAddress + (StaticData.UNIT_CurrPageIndex - 1) * StaticData.UNIT_Page_Num);
            byte[] byteArray = Helper.ReadData(address, 0, 3);
            SendByte(byteArray);
        }

        /// <summary>
        /// Reads one whole page of log records and treats UNIT_CurrPageIndex as zero-based. Index 2
        /// with 10 records per page requests addresses 20 to 29 and labels the page "第3页".
        /// </summary>
        private void send_SystemLog_readPage()
        {
            Control.CheckForIllegalCrossThreadCalls = false;
            this.Invoke(new Action(() =>
            {
                dgv_syslog.Rows.Clear();
                txtLogCount.Text = "0";
                // Adding 1 turns the zero-based index into the page number shown to the user.
                gb_SystemLog.Text = "第" + Convert.ToInt32(StaticData.UNIT_CurrPageIndex + 1).ToString() + "页";
                txtLogPageIndex.Text = Convert.ToInt32(StaticData.UNIT_CurrPageIndex + 1).ToString();
            }));
            bSyslog_Response = false;
            ulong time_track = 0uL;
            // One request per record, UNIT_Page_Num in all, each sent only after the previous wait
            // ends.
            for (int i = 0; i < StaticData.UNIT_Page_Num; i++)
            {
                ushort iAddress = 0;
                time_track = 0uL;
                bSyslog_Response = false;
                // Record address is index × page size + position on the page.
                iAddress = (ushort)(StaticData.UNIT_CurrPageIndex * StaticData.UNIT_Page_Num + i);
                byte[] byteArray = Helper.ReadData(iAddress, 0, 3);
                SendByte(byteArray);
                // Keeps waiting while either the reply flag is false or the port's CTS line is not
                // asserted. Both must hold for the loop to end early.
                while (!bSyslog_Response || !serialPort1.CtsHolding)
                {
                    // Prints one dot on the console per 100 ms wait, as progress output.
                    Console.Write(".");
                    Thread.Sleep(100);
                    time_track += 100;
                    // The check follows the increment, so the loop leaves after the 11th sleep
                    // (1100 ms). The next record is then requested whether or not a reply came.
                    if (time_track > 1000)
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Requests the charge overcurrent protection value at address 104, the first address of
        /// the bulk read.
        /// </summary>
        private void btn_CH_OC_Protect_read_Click(object sender, EventArgs e)
		{
			txt_CH_OC_Protect.Text = "";
			byte[] byteArray = Helper.ReadData(104, 2, 2);
			SendByte(byteArray);
		}

        /// <summary>
        /// Sent in tenths: the text is multiplied by 10 before the cast.
        /// </summary>
        private void btn_CH_OC_Protect_write_Click(object sender, EventArgs e)
        {
            bool regexResult = Regex.IsMatch(this.txt_CH_OC_Protect.Text, this.txt_CH_OC_Protect.PatternString);
            if (!regexResult)
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
            }
            else
            {
                try
                {
                    {
                        ushort value = 0;
                        decimal dec = 0;
                        decimal.TryParse(txt_CH_OC_Protect.Text, out dec);
                        // "12.34" × 10 = 123.4, which truncates to 123 and is sent as {0x7B,
                        // 0x00}. The largest input that fits is 6553.5, since × 10 gives 65535.
                        value = (ushort)(dec * 10m);
                        byte[] data = BitConverter.GetBytes(value);
                        byte[] byteArray = Helper.WriteData(104, 2, 34, data);
                        SendByte(byteArray);
                        return;
                    }
                }
                catch (Exception ex)
                {
                    FrmTips.ShowTipsError(this, ex.Message.ToString());
                    return;
                }
            }
        }

        /// <summary>
        /// Requests the value at address 106.
        /// </summary>
        private void btn_CH_OC_Protect_Delay_read_Click(object sender, EventArgs e)
		{
			txt_CH_OC_Protect_Delay.Text = "";
			byte[] byteArray = Helper.ReadData(106, 2, 2);
			SendByte(byteArray);
		}

        /// <summary>
        /// Unscaled write to address 106.
        /// </summary>
        private void btn_CH_OC_Protect_Delay_write_Click(object sender, EventArgs e)
        {
            bool regexResult = Regex.IsMatch(this.txt_CH_OC_Protect_Delay.Text, this.txt_CH_OC_Protect_Delay.PatternString);
            if (!regexResult)
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
            }
            else
            {
                try
                {
                    {
                        ushort value = 0;
                        decimal dec = 0;
                        decimal.TryParse(txt_CH_OC_Protect_Delay.Text, out dec);
                        // Multiplying by 1m leaves the value as typed, so "2.9" becomes 2 and only
                        // whole units reach the device.
                        value = (ushort)(dec * 1m);
                        byte[] data = BitConverter.GetBytes(value);
                        byte[] byteArray = Helper.WriteData(106, 2, 34, data);
                        SendByte(byteArray);
                        return;
                    }
                }
                catch (Exception ex)
                {
                    FrmTips.ShowTipsError(this, ex.Message.ToString());
                    return;
                }
            }
        }

        /// <summary>
        /// Requests the value at address 108.
        /// </summary>
        private void btn_DIS_OC_Protect_read_Click(object sender, EventArgs e)
		{
			txt_DIS_OC_Protect.Text = "";
			byte[] byteArray = Helper.ReadData(108, 2, 2);
			SendByte(byteArray);
		}

        /// <summary>
        /// Scaled by 10, like the address-104 write.
        /// </summary>
        private void btn_DIS_OC_Protect_write_Click(object sender, EventArgs e)
        {
            bool regexResult = Regex.IsMatch(this.txt_DIS_OC_Protect.Text, this.txt_DIS_OC_Protect.PatternString);
            if (!regexResult)
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
            }
            else
            {
                try
                {
                    {
                        ushort value = 0;
                        decimal dec = 0;
                        decimal.TryParse(txt_DIS_OC_Protect.Text, out dec);
                        // "50.5" becomes 505, i.e. {0xF9, 0x01} on little-endian hardware.
                        value = (ushort)(dec * 10m);
                        byte[] data = BitConverter.GetBytes(value);
                        byte[] byteArray = Helper.WriteData(108, 2, 34, data);
                        SendByte(byteArray);
                        return;
                    }
                }
                catch (Exception ex)
                {
                    FrmTips.ShowTipsError(this, ex.Message.ToString());
                    return;
                }
            }
        }

        /// <summary>
        /// Requests the value at address 110.
        /// </summary>
        private void btn_DIS_OC_Protect_Delay_read_Click(object sender, EventArgs e)
		{
			txt_DIS_OC_Protect_Delay.Text = "";
			byte[] byteArray = Helper.ReadData(110, 2, 2);
			SendByte(byteArray);
		}

        /// <summary>
        /// Unscaled write to address 110; fractions are dropped by the cast.
        /// </summary>
        private void btn_DIS_OC_Protect_Delay_write_Click(object sender, EventArgs e)
        {
            bool regexResult = Regex.IsMatch(this.txt_DIS_OC_Protect_Delay.Text, this.txt_DIS_OC_Protect_Delay.PatternString);
            if (!regexResult)
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
            }
            else
            {
                try
                {
                    {
                        ushort value = 0;
                        decimal dec = 0;
                        decimal.TryParse(txt_DIS_OC_Protect_Delay.Text, out dec);
                        value = (ushort)(dec * 1m);
                        byte[] data = BitConverter.GetBytes(value);
                        byte[] byteArray = Helper.WriteData(110, 2, 34, data);
                        SendByte(byteArray);
                        return;
                    }
                }
                catch (Exception ex)
                {
                    FrmTips.ShowTipsError(this, ex.Message.ToString());
                    return;
                }
            }
        }

        /// <summary>
        /// Requests the value at address 112.
        /// </summary>
        private void btn_DIS_OC2_Protect_read_Click(object sender, EventArgs e)
		{
			txt_DIS_OC2_Protect.Text = "";
			byte[] byteArray = Helper.ReadData(112, 2, 2);
			SendByte(byteArray);
		}

        /// <summary>
        /// Tenths again: the text is multiplied by 10 before sending.
        /// </summary>
        private void btn_DIS_OC2_Protect_write_Click(object sender, EventArgs e)
        {
            bool regexResult = Regex.IsMatch(this.txt_DIS_OC2_Protect.Text, this.txt_DIS_OC2_Protect.PatternString);
            if (!regexResult)
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
            }
            else
            {
                try
                {
                    {
                        ushort value = 0;
                        decimal dec = 0;
                        decimal.TryParse(txt_DIS_OC2_Protect.Text, out dec);
                        // "150" becomes 1500, and anything above 6553.5 overflows into the catch.
                        value = (ushort)(dec * 10m);
                        byte[] data = BitConverter.GetBytes(value);
                        byte[] byteArray = Helper.WriteData(112, 2, 34, data);
                        SendByte(byteArray);
                        return;
                    }
                }
                catch (Exception ex)
                {
                    FrmTips.ShowTipsError(this, ex.Message.ToString());
                    return;
                }
            }
        }

        /// <summary>
        /// Requests the value at address 114.
        /// </summary>
        private void btn_DIS_OC2_Protect_Delay_read_Click(object sender, EventArgs e)
		{
			txt_DIS_OC2_Protect_Delay.Text = "";
			byte[] byteArray = Helper.ReadData(114, 2, 2);
			SendByte(byteArray);
		}

        /// <summary>
        /// Unscaled write to address 114.
        /// </summary>
        private void btn_DIS_OC2_Protect_Delay_write_Click(object sender, EventArgs e)
        {
            bool regexResult = Regex.IsMatch(this.txt_DIS_OC2_Protect_Delay.Text, this.txt_DIS_OC2_Protect_Delay.PatternString);
            if (!regexResult)
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
            }
            else
            {
                try
                {
                    {
                        ushort value = 0;
                        decimal dec = 0;
                        decimal.TryParse(txt_DIS_OC2_Protect_Delay.Text, out dec);
                        value = (ushort)(dec * 1m);
                        byte[] data = BitConverter.GetBytes(value);
                        byte[] byteArray = Helper.WriteData(114, 2, 34, data);
                        SendByte(byteArray);
                        return;
                    }
                }
                catch (Exception ex)
                {
                    FrmTips.ShowTipsError(this, ex.Message.ToString());
                    return;
                }
            }
        }

        /// <summary>
        /// Requests the value at address 116.
        /// </summary>
        private void btn_Short_Circuit_Current_read_Click(object sender, EventArgs e)
		{
			txt_Short_Circuit_Current.Text = "";
			byte[] byteArray = Helper.ReadData(116, 2, 2);
			SendByte(byteArray);
		}

        /// <summary>
        /// Unlike the overcurrent thresholds, this value is sent without the ×10 scaling.
        /// </summary>
        private void btn_Short_Circuit_Current_write_Click(object sender, EventArgs e)
        {
            bool regexResult = Regex.IsMatch(this.txt_Short_Circuit_Current.Text, this.txt_Short_Circuit_Current.PatternString);
            if (!regexResult)
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
            }
            else
            {
                try
                {
                    {
                        ushort value = 0;
                        decimal dec = 0;
                        decimal.TryParse(txt_Short_Circuit_Current.Text, out dec);
                        value = (ushort)(dec * 1m);
                        byte[] data = BitConverter.GetBytes(value);
                        byte[] byteArray = Helper.WriteData(116, 2, 34, data);
                        SendByte(byteArray);
                        return;
                    }
                }
                catch (Exception ex)
                {
                    FrmTips.ShowTipsError(this, ex.Message.ToString());
                    return;
                }
            }
        }

        /// <summary>
        /// Requests the value at address 118.
        /// </summary>
        private void btn_Short_Circuit_Delay_read_Click(object sender, EventArgs e)
		{
			txt_Short_Circuit_Delay.Text = "";
			byte[] byteArray = Helper.ReadData(118, 2, 2);
			SendByte(byteArray);
		}

        /// <summary>
        /// Unscaled write to address 118. A negative entry throws in the cast and is reported, not
        /// sent.
        /// </summary>
        private void btn_Short_Circuit_Delay_write_Click(object sender, EventArgs e)
        {
            bool regexResult = Regex.IsMatch(this.txt_Short_Circuit_Delay.Text, this.txt_Short_Circuit_Delay.PatternString);
            if (!regexResult)
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
            }
            else
            {
                try
                {
                    {
                        ushort value = 0;
                        decimal dec = 0;
                        decimal.TryParse(txt_Short_Circuit_Delay.Text, out dec);
                        value = (ushort)(dec * 1m);
                        byte[] data = BitConverter.GetBytes(value);
                        byte[] byteArray = Helper.WriteData(118, 2, 34, data);
                        SendByte(byteArray);
                        return;
                    }
                }
                catch (Exception ex)
                {
                    FrmTips.ShowTipsError(this, ex.Message.ToString());
                    return;
                }
            }
        }

        /// <summary>
        /// Requests the value at address 124. Nothing in this file reads or writes 120 or 122.
        /// </summary>
        private void btn_CH_OC_Warning_read_Click(object sender, EventArgs e)
		{
			txt_CH_OC_Warning.Text = "";
			byte[] byteArray = Helper.ReadData(124, 2, 2);
			SendByte(byteArray);
		}

        /// <summary>
        /// Scaled by 10 before sending, like the other current thresholds at addresses 104, 108,
        /// 112, 126, 128 and 130.
        /// </summary>
        private void btn_CH_OC_Warning_write_Click(object sender, EventArgs e)
        {
            bool regexResult = Regex.IsMatch(this.txt_CH_OC_Warning.Text, this.txt_CH_OC_Warning.PatternString);
            if (!regexResult)
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
            }
            else
            {
                try
                {
                    {
                        ushort value = 0;
                        decimal dec = 0;
                        decimal.TryParse(txt_CH_OC_Warning.Text, out dec);
                        // "8.5" becomes 85, which is {0x55, 0x00}.
                        value = (ushort)(dec * 10m);
                        byte[] data = BitConverter.GetBytes(value);
                        byte[] byteArray = Helper.WriteData(124, 2, 34, data);
                        SendByte(byteArray);
                        return;
                    }
                }
                catch (Exception ex)
                {
                    FrmTips.ShowTipsError(this, ex.Message.ToString());
                    return;
                }
            }
        }

        /// <summary>
        /// Requests the value at address 126.
        /// </summary>
        private void btn_CH_OC_Warning_Recover_read_Click(object sender, EventArgs e)
		{
			txt_CH_OC_Warning_Recover.Text = "";
			byte[] byteArray = Helper.ReadData(126, 2, 2);
			SendByte(byteArray);
		}

        /// <summary>
        /// Write to address 126, in tenths.
        /// </summary>
        private void btn_CH_OC_Warning_Recover_write_Click(object sender, EventArgs e)
        {
            bool regexResult = Regex.IsMatch(this.txt_CH_OC_Warning_Recover.Text, this.txt_CH_OC_Warning_Recover.PatternString);
            if (!regexResult)
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
            }
            else
            {
                try
                {
                    {
                        ushort value = 0;
                        decimal dec = 0;
                        decimal.TryParse(txt_CH_OC_Warning_Recover.Text, out dec);
                        value = (ushort)(dec * 10m);
                        byte[] data = BitConverter.GetBytes(value);
                        byte[] byteArray = Helper.WriteData(126, 2, 34, data);
                        SendByte(byteArray);
                        return;
                    }
                }
                catch (Exception ex)
                {
                    FrmTips.ShowTipsError(this, ex.Message.ToString());
                    return;
                }
            }
        }

        /// <summary>
        /// Requests the value at address 128.
        /// </summary>
        private void btn_DIS_OC_Warning_read_Click(object sender, EventArgs e)
		{
			txt_DIS_OC_Warning.Text = "";
			byte[] byteArray = Helper.ReadData(128, 2, 2);
			SendByte(byteArray);
		}

        /// <summary>
        /// Write to address 128, in tenths. Input that fails to parse sends 0.
        /// </summary>
        private void btn_DIS_OC_Warning_write_Click(object sender, EventArgs e)
        {
            bool regexResult = Regex.IsMatch(this.txt_DIS_OC_Warning.Text, this.txt_DIS_OC_Warning.PatternString);
            if (!regexResult)
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
            }
            else
            {
                try
                {
                    {
                        ushort value = 0;
                        decimal dec = 0;
                        decimal.TryParse(txt_DIS_OC_Warning.Text, out dec);
                        value = (ushort)(dec * 10m);
                        byte[] data = BitConverter.GetBytes(value);
                        byte[] byteArray = Helper.WriteData(128, 2, 34, data);
                        SendByte(byteArray);
                        return;
                    }
                }
                catch (Exception ex)
                {
                    FrmTips.ShowTipsError(this, ex.Message.ToString());
                    return;
                }
            }
        }

        /// <summary>
        /// Requests the value at address 130.
        /// </summary>
        private void btn_DIS_OC_Warning_Recover_read_Click(object sender, EventArgs e)
		{
			txt_DIS_OC_Warning_Recover.Text = "";
			byte[] byteArray = Helper.ReadData(130, 2, 2);
			SendByte(byteArray);
		}

        /// <summary>
        /// Write to address 130, in tenths.
        /// </summary>
        private void btn_DIS_OC_Warning_Recover_write_Click(object sender, EventArgs e)
        {
            bool regexResult = Regex.IsMatch(this.txt_DIS_OC_Warning_Recover.Text, this.txt_DIS_OC_Warning_Recover.PatternString);
            if (!regexResult)
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
            }
            else
            {
                try
                {
                    {
                        ushort value = 0;
                        decimal dec = 0;
                        decimal.TryParse(txt_DIS_OC_Warning_Recover.Text, out dec);
                        value = (ushort)(dec * 10m);
                        byte[] data = BitConverter.GetBytes(value);
                        byte[] byteArray = Helper.WriteData(130, 2, 34, data);
                        SendByte(byteArray);
                        return;
                    }
                }
                catch (Exception ex)
                {
                    FrmTips.ShowTipsError(this, ex.Message.ToString());
                    return;
                }
            }
        }

        /// <summary>
        /// Requests the value at address 132.
        /// </summary>
        private void btn_Pack_SOC1_Warning_read_Click(object sender, EventArgs e)
		{
			txt_Pack_SOC1_Warning.Text = "";
			byte[] byteArray = Helper.ReadData(132, 2, 2);
			SendByte(byteArray);
		}

        /// <summary>
        /// Unscaled: "80" becomes 80, sent as {0x50, 0x00}.
        /// </summary>
        private void btn_Pack_SOC1_Warning_write_Click(object sender, EventArgs e)
        {
            bool regexResult = Regex.IsMatch(this.txt_Pack_SOC1_Warning.Text, this.txt_Pack_SOC1_Warning.PatternString);
            if (!regexResult)
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
            }
            else
            {
                try
                {
                    {
                        ushort value = 0;
                        decimal dec = 0;
                        decimal.TryParse(txt_Pack_SOC1_Warning.Text, out dec);
                        value = (ushort)(dec * 1m);
                        byte[] data = BitConverter.GetBytes(value);
                        byte[] byteArray = Helper.WriteData(132, 2, 34, data);
                        SendByte(byteArray);
                        return;
                    }
                }
                catch (Exception ex)
                {
                    FrmTips.ShowTipsError(this, ex.Message.ToString());
                    return;
                }
            }
        }

        /// <summary>
        /// Requests the value at address 134, the highest address used by the single-setting
        /// handlers here.
        /// </summary>
        private void btn_Pack_SOC2_Warning_read_Click(object sender, EventArgs e)
		{
			txt_Pack_SOC2_Warning.Text = "";
			byte[] byteArray = Helper.ReadData(134, 2, 2);
			SendByte(byteArray);
		}

        /// <summary>
        /// Unscaled write to address 134, using the same conversion as the address-132 handler.
        /// </summary>
        private void btn_Pack_SOC2_Warning_write_Click(object sender, EventArgs e)
        {
            bool regexResult = Regex.IsMatch(this.txt_Pack_SOC2_Warning.Text, this.txt_Pack_SOC2_Warning.PatternString);
            if (!regexResult)
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
            }
            else
            {
                try
                {
                    {
                        ushort value = 0;
                        decimal dec = 0;
                        decimal.TryParse(txt_Pack_SOC2_Warning.Text, out dec);
                        value = (ushort)(dec * 1m);
                        byte[] data = BitConverter.GetBytes(value);
                        byte[] byteArray = Helper.WriteData(134, 2, 34, data);
                        SendByte(byteArray);
                        return;
                    }
                }
                catch (Exception ex)
                {
                    FrmTips.ShowTipsError(this, ex.Message.ToString());
                    return;
                }
            }
        }

        /// <summary>
        /// Empties every box filled by the bulk read, so any box still blank afterward shows a
        /// value that did not come back. The temperature-warning boxes at addresses 88 to 98 are
        /// not touched.
        /// </summary>
        private void ClearDlText()
		{
			txt_CH_OC_Protect.Text = "";
			txt_CH_OC_Protect_Delay.Text = "";
			txt_DIS_OC_Protect.Text = "";
			txt_DIS_OC_Protect_Delay.Text = "";
			txt_DIS_OC2_Protect.Text = "";
			txt_DIS_OC2_Protect_Delay.Text = "";
			txt_Short_Circuit_Current.Text = "";
			txt_Short_Circuit_Delay.Text = "";
			txt_CH_OC_Warning.Text = "";
			txt_CH_OC_Warning_Recover.Text = "";
			txt_DIS_OC_Warning.Text = "";
			txt_DIS_OC_Warning_Recover.Text = "";
			txt_Pack_SOC1_Warning.Text = "";
			txt_Pack_SOC2_Warning.Text = "";
			txtBatchCDGLBH.Text = "";
			txtBatchCDGLBHYS.Text = "";
			txtBatchFDGLBH.Text = "";
			txtBatchFDGLYS.Text = "";
			txtBatchEJFDBLBH.Text = "";
			txtBatchEJFDGLYS.Text = "";
			txtBatchDLBHDL.Text = "";
			txtBatchDLBHYS.Text = "";
			txtBatchCDGLGJ.Text = "";
			txtBatchCDGLGJHF.Text = "";
			txtBatchFDGLGJ.Text = "";
			txtBatchFDGLGJHF.Text = "";
			txtBatchSocYJGJ.Text = "";
			txtBatchSocEJGJ.Text = "";
		}

        /// <summary>
        /// Reads the whole block in one request. The single-setting reads use addresses 104 through
        /// 134, and 104 + 32 = 136 lies just past the last of them.
        /// </summary>
        private void btn_dl_all_read_Click(object sender, EventArgs e)
        {
            // Clearing first keeps values from an earlier read from being mistaken for fresh ones.
            ClearDlText();
            byte[] byteArray = Helper.ReadData(104, 32, 2);
            SendByte(byteArray);

        }
    }
}
