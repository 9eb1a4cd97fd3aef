/*
 * Form1 handlers for a serial-port device tool: firmware upgrade, system-log paging, password
 * checks for five levels, tab-driven parameter reads, GPRS and server setting reads and writes,
 * map setup, and an automatic search over ports and baud rates. For an upgrade, a .bin or .hex
 * image is loaded into u8BinFileBuffer. On each tick, upd_fireware_timer then resends a 24-byte
 * header built from that buffer, while a modal ProgressForm compares u16DataAdd against
 * nBytesToRead to show progress. Requests sent directly here are frames from Helper.ReadData or
 * Helper.WriteData handed to SendByte, and no replies are parsed in these handlers. Before closing
 * serialPort1, Form1_FormClosing and autoBrate_timer_Tick set Closing and pump messages until
 * Listening is false. upd_fireware_timer_Tick holds Listening true for the whole of its tick.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json;
using System.Net;
using System.IO;
using System.Text;
using System.Drawing;
using System.Diagnostics.Eventing.Reader;
using System.Xml.Serialization;
using MelneBex.model;
using System.Reflection;
using System.Text.RegularExpressions;
using MelneBex.Properties;
using MelneBex.Forms;
using NPOI.XSSF.UserModel;
using NPOI.SS.UserModel;
using GMap.NET.WindowsForms.Markers;
using GMap.NET;
using GMap.NET.MapProviders;
using Newtonsoft.Json.Linq;
using GMap.NET.WindowsForms;
using static MelneBex.Ant;
using System.Drawing.Drawing2D;
using static System.Windows.Forms.DataFormats;
using AntUserControl;

namespace MelneBex
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Starts a firmware upgrade. It checks for a file path and an open port, loads the image
        /// and shows its version string. It then starts upd_fireware_timer and blocks on a modal
        /// ProgressForm, whose result sets fireware_upd_status. The timer is started before
        /// ShowDialog, so header frames go out while the dialog is up.
        /// </summary>
        private void btn_UpgradeStart_Click(object sender, EventArgs e)
        {
            // A blank or whitespace-only path stops here, before any counters or status are
            // touched.
            if (txtPath.Text == "" || txtPath.Text.ToString().Trim() == "")
            {
                // Each MultiLanguage lookup in this code falls back to the built-in Chinese text
                // when the language pack returns an empty string.
                FrmTips.ShowTipsWarning(this, MultiLanguage.GetTextMsg("result_firewareupd_nofile").ToString() == "" ? "未找到升级固件文件！" : MultiLanguage.GetTextMsg("result_firewareupd_nofile").ToString());
                return;
            }
            if (!this.serialPort1.IsOpen)
            {
                FrmTips.ShowTipsWarning(this, MultiLanguage.GetTextMsg("err_port_isclose").ToString() == "" ? "串口没有打开！" : MultiLanguage.GetTextMsg("err_port_isclose").ToString());
                return;
            }
            // The retry counter, status and progress counter are reset before loading, so values
            // from a previous run cannot affect this upgrade's timeout or progress.
            u16UpdFirewareRequestCircleTimes = 0;
            fireware_upd_status = Fireware_UpdStatus.WAIT;
            u16DataAdd = 0;
            string path = txtPath.Text;
            string fileType = "";
            FileStream fs = null;
            try
            {
                fileType = System.IO.Path.GetExtension(path);
                // A fresh 200 KB buffer is allocated per attempt, so any byte past the loaded
                // image is zero. The version read at 0x800 and the byte sum in
                // upd_fireware_timer_Tick both work over this fixed size.
                u8BinFileBuffer = new byte[200 * 1024];//200KB
                switch (fileType.ToLower())
                {
                    case ".bin":
                        fs = new FileStream(path, FileMode.Open, FileAccess.Read);
                        nBytesToRead = fs.Length;
                        // Size is checked in KB: the file must be larger than 20 KB and at most
                        // 200 KB. Example: 20480 bytes gives 20.0 and is rejected, while 204800
                        // bytes gives 200.0 and is accepted, filling the buffer exactly. The
                        // return still runs the finally block, so the stream is closed.
                        if (nBytesToRead * 1.0 / 1024 <= 20 || nBytesToRead * 1.0 / 1024 > 200) //单位：KB
                        {
                            FrmTips.ShowTipsWarning(this, "文件大小超出允许范围");
                            return;
                        }
                        i32BinFileLength = fs.Length;
                        // The length was bounded to 200 KB above, so both the int cast and the
                        // read stay within u8BinFileBuffer.
                        fs.Read(u8BinFileBuffer, 0, (int)i32BinFileLength);
                        break;
                    case ".hex":
                        // HexFileRead returns the image length, and zero or a negative value
                        // counts as a parse failure. nBytesToRead is set only on success, and
                        // form_DoWork divides by it.
                        i32BinFileLength = HexFileRead(path);
                        if (i32BinFileLength <= 0)
                        {
                            FrmTips.ShowTipsWarning(this, "hex文件解析失败");
                            return;
                        }
                        else
                        {
                            nBytesToRead = i32BinFileLength;
                        }
                        break;
                    default:
                        FrmTips.ShowTipsWarning(this, "文件类型不符合要求");
                        return;
                }
                // Sixteen bytes starting at offset 0x800 are shown as the file version. The buffer
                // is always 200 KB, so this index is in range even for a short image, whose
                // missing bytes read as zero.
                byte[] temp = new byte[16];
                for (int i = 0; i < 16; i++)
                {
                    temp[i] = u8BinFileBuffer[0x800 + i];//16bytes  固件版本号
                }
                string textBoxFileVersion_str = Helper.ASCIITochar(temp);
                textBoxFileVersion.Text = textBoxFileVersion_str;
            }
            catch (Exception)
            {
                // Any exception from opening, reading or decoding ends the attempt with the
                // open-error tip; the timer has not been started yet at this point.
                FrmTips.ShowTipsWarning(this, MultiLanguage.GetTextMsg("result_firewareupd_openerr").ToString() == "" ? "文件打开失败！" : MultiLanguage.GetTextMsg("result_firewareupd_openerr").ToString());
                return;
            }
            finally
            {
                if (fs != null)
                {
                    fs.Close();
                }
            }
            upd_fireware_timer.Start();
            progressForm = new AntUserControl.ProgressForm();
            progressForm.Text = MultiLanguage.GetTextMsg("msg_fireware_upd").ToString().Trim() == "" ? "固件更新" : MultiLanguage.GetTextMsg("msg_fireware_upd").ToString();
            // form_DoWork is the dialog's work routine and reports progress from u16DataAdd.
            progressForm.DoWork += new AntUserControl.ProgressForm.DoWorkEventHandler(form_DoWork);

            progressForm.StartPosition = FormStartPosition.CenterParent;
            DialogResult result = progressForm.ShowDialog();

            // Cancel also stops upd_fireware_timer. Abort and OK only record the status and reset
            // the counters, leaving the timer as it is.
            if (result == DialogResult.Cancel)
            {
                fireware_upd_status = Fireware_UpdStatus.Cancel;
                this.upd_fireware_timer.Stop();
                u16UpdFirewareRequestCircleTimes = 0;
                u16DataAdd = 0;
            }
            else if (result == DialogResult.Abort)
            {
                fireware_upd_status = Fireware_UpdStatus.ERR;
                u16UpdFirewareRequestCircleTimes = 0;
                u16DataAdd = 0;
            }
            else if (result == DialogResult.OK)
            {
                fireware_upd_status = Fireware_UpdStatus.OK;
                u16UpdFirewareRequestCircleTimes = 0;
                u16DataAdd = 0;
            }

        }
        /// <summary>
        /// Polls shared counters until the computed percentage reaches 100, using progress =
        /// u16DataAdd / nBytesToRead × 12800 in float. Example: with nBytesToRead at 102400, a
        /// u16DataAdd of 400 gives 50, and 800 gives 100, which ends the loop. The loop only reads
        /// u16DataAdd, so progress moves only when that field changes. A cancel request stops the
        /// timer and marks the work as cancelled.
        /// </summary>
        void form_DoWork(ProgressForm sender, DoWorkEventArgs e)
        {
            float t = 0;
            int iSendProgressBarValue = 0;
            while (iSendProgressBarValue < 100)
            {
                t = (u16DataAdd);
                // nBytesToRead is positive here, because the .bin path requires more than 20 KB
                // and the .hex path more than 0 bytes before the dialog opens.
                t /= (nBytesToRead);
                t *= 12800;
                iSendProgressBarValue = (int)t;
                // t is printed with no decimals and is not clamped, so the last message can show a
                // value above 100 if the counter overshoots.
                sender.SetProgress(iSendProgressBarValue, "正在升级，请等待 " + t.ToString("f0") + "% ...");
                if (sender.CancellationPending == true)
                {
                    e.Cancel = true;
                    upd_fireware_timer.Stop();
                    return;
                }
            }
        }
        /// <summary>
        /// Drives system-log paging, one request per tick, while iCurrNo is below iTotalNum. If the
        /// reply flag from the previous request is set, the next read goes out at once. Otherwise
        /// SendTryTimes counts silent ticks, and once it passes 64 the read is sent anyway so that
        /// a lost reply cannot halt the sequence. When every entry has been requested, the flag is
        /// left true and the timer stops. While the port is closed nothing happens, and the timer
        /// keeps running.
        /// </summary>
        private void syslog_timer_Tick(object sender, EventArgs e)
        {
            if (serialPort1.IsOpen)
            {
                if (iCurrNo < iTotalNum)
                {
                    //如果已经收到从机回答
                    if (bSyslog_Response)
                    {
                        // The flag is cleared before sending, so the next tick advances
                        // immediately only if a reply sets it again.
                        bSyslog_Response = false;
                        send_SystemLog_read(iCurrNo);
                        iCurrNo++;
                        bNeedRequestSyslog = 0;
                    }
                    else
                    {
                        bSyslog_Response = false;
                        SendTryTimes++;
                        if (SendTryTimes > 64)//20170728 修改为64次
                        {
                            bSyslog_Response = false;
                            SendTryTimes = 0;
                            send_SystemLog_read(iCurrNo);
                            iCurrNo++;
                            bNeedRequestSyslog = 0;
                        }
                    }
                }
                else
                {
                    bSyslog_Response = true;
                    syslog_timer.Stop();
                }
            }
        }
        /// <summary>
        /// Starts a log read. It clears the grid and count, shows the page as UNIT_CurrPageIndex +
        /// 1 (index 0 shows page 1), then sends a read for the address typed in text_sysaddress.
        /// </summary>
        private void btn_RequestSyslog_Click(object sender, EventArgs e)
        {
            int address = 0;
            // This static setting turns off WinForms cross-thread checking for every control in
            // the process, not only this grid.
            Control.CheckForIllegalCrossThreadCalls = false;
            dgv_syslog.Rows.Clear();
            txtLogCount.Text = "0";
            gb_SystemLog.Text = "第" + Convert.ToInt32((StaticData.UNIT_CurrPageIndex + 1)).ToString() + "页";
            txtLogPageIndex.Text = Convert.ToInt32((StaticData.UNIT_CurrPageIndex + 1)).ToString();
            bSyslog_Response = false;
            // TryParse leaves address at 0 for non-numeric text. The later cast to ushort keeps
            // only the low 16 bits, so 70000 becomes 4464.
            int.TryParse(this.text_sysaddress.Text.ToString(), out address);
            bSyslog_Response = false;
            SendByte(Helper.ReadData((ushort)address, 0, 3));
        }
        /// <summary>
        /// Sends the upgrade header once per tick and gives up after more than 120 ticks, closing
        /// the progress dialog and showing an error. Listening stays true for the whole tick, so
        /// the wait loops in Form1_FormClosing and autoBrate_timer_Tick cannot close the port
        /// mid-send. The finally block clears Listening even after an exception or an early return.
        /// </summary>
        private void upd_fireware_timer_Tick(object sender, EventArgs e)
        {
            Listening = true;
            try
            {
                // The counter is incremented only while the port is open, so ticks with a closed
                // port do not count toward the limit of 120.
                if (u16UpdFirewareRequestCircleTimes > 120)
                {
                    u16UpdFirewareRequestCircleTimes = 0;
                    u16DataAdd = 0;
                    upd_fireware_timer.Stop();
                    if (progressForm != null)
                    {
                        progressForm.Close();
                    }
                    FrmTips.ShowTipsError(this, "固件升级失败！");
                    return;
                }
                if (serialPort1.IsOpen)
                {
                    u16UpdFirewareRequestCircleTimes++;

                    // Header layout, 24 bytes: 0–7 hold the first eight version bytes from 0x800,
                    // and 8–15 are zero. Bytes 16–19 hold the image length and 20–23 a byte sum,
                    // both from BitConverter in machine byte order (little-endian on common
                    // Windows hardware).
                    byte[] header = new byte[24];
                    int i = 0;
                    int j = 0;
                    uint sum = 0;
                    for (i = 0; i < 8; i++)
                    {
                        header[j++] = u8BinFileBuffer[0x800 + i];
                    }
                    for (i = 8; i < 16; i++)
                    {
                        header[j++] = 0;
                    }

                    // i32BinFileLength is at most 200 KB here, so the uint cast keeps its value.
                    // For example, 102400 is encoded as the bytes 00 90 01 00.
                    uint fileLength = (uint)i32BinFileLength;
                    byte[] bytes = System.BitConverter.GetBytes(fileLength);//file size
                    for (i = 0; i < bytes.Length; i++)//4
                    {
                        header[j++] = bytes[i];
                    }
                    // The sum covers the whole 200 KB buffer, not just the image, but zero padding
                    // adds nothing. It cannot overflow: 204800 × 255 = 52,224,000, well under the
                    // uint limit.
                    for (i = 0; i < u8BinFileBuffer.Length; i++)
                    {
                        sum += u8BinFileBuffer[i];
                    }
                    bytes = System.BitConverter.GetBytes(sum);

                    for (i = 0; i < bytes.Length; i++)//4
                    {
                        header[j++] = bytes[i];
                    }
                    byte[] frame = null;
                    // The selected firmware tab picks the WriteData arguments. Tabs 0 and 1 share
                    // 10 and differ in 81 versus 83; tab 2 uses 43 with 81.
                    switch (tabFirmware.SelectedIndex)
                    {
                        //bms主板
                        case 0:
                            frame = Helper.WriteData(10, 24, 81, header);
                            break;
                        //bms主板
                        case 1:
                            frame = Helper.WriteData(10, 24, 83, header);
                            break;
                        //bms采集板
                        case 2:
                            frame = Helper.WriteData(43, 24, 81, header);
                            break;
                    }
                    // For any other tab index, frame stays null and SendByte receives null.
                    SendByte(frame);
                }
            }
            catch
            {
            }
            finally
            {
                Listening = false;
            }
        }

         /// <summary>
         /// Selecting English stores DefaultLanguage in the app config, then reapplies the language
         /// to every open form. Switching radio buttons also fires this event on the button being
         /// unchecked, so the Checked test makes only the newly checked button act.
         /// </summary>
         private void rbEnglish_CheckedChanged(object sender, EventArgs e)
        {
            if (rbEnglish.Checked == true)
            {
                Helper.UpdateAppConfig("DefaultLanguage", "English");//更新app.config中的配置节
                string defaultLanguage = MultiLanguage.GetDefaultLanguage();//加载语言包
                foreach (Form x in Application.OpenForms)
                {
                    MultiLanguage.LoadLanguage(x);
                }
            }
        }

        /// <summary>
        /// Same steps as rbEnglish_CheckedChanged, but stores ChineseSimplified.
        /// </summary>
        private void rbChineseSimplified_CheckedChanged(object sender, EventArgs e)
        {
            if (rbChineseSimplified.Checked == true)
            {
                Helper.UpdateAppConfig("DefaultLanguage", "ChineseSimplified");//更新app.config中的配置
                string defaultLanguage = MultiLanguage.GetDefaultLanguage();//加载语言包
                foreach (Form x in Application.OpenForms)
                {
                    MultiLanguage.LoadLanguage(x);
                }
            }

        }

        /// <summary>
        /// Sends the level 1 password. If the text does not match the box's PatternString, the
        /// click is ignored with no message; note that Regex.IsMatch accepts a match on any
        /// substring unless the pattern is anchored. Unlike levels 2–5, the pattern check is inside
        /// the try, so a null or invalid pattern is shown as a tip here instead of propagating.
        /// </summary>
        private void btnLv1AuthVerify_Click(object sender, EventArgs e)
        {
            try
            {
                string sPassword = "";
                sPassword = txt_alltime_auth1.Text;
                string RefText1 = txt_alltime_auth1.PatternString;
                if (!Regex.IsMatch(sPassword, RefText1))
                {
                    return;
                }

                // The NUL is appended before encoding with Encoding.Default, so a five-character
                // ASCII password becomes six bytes.
                byte[] temp = System.Text.Encoding.Default.GetBytes(sPassword.ToString() + '\0');

                // The five password levels are written with 330, 338, 346, 354 and 362, eight
                // apart.
                byte[] a = Helper.WriteData(330, 8, 35, temp);
                SendByte(a);
            }
            catch (Exception exp)
            {
                FrmTips.ShowTipsError(this, exp.Message.ToString());
            }

        }

        /// <summary>
        /// Level 2 version of btnLv1AuthVerify_Click, written with 338. The pattern check runs
        /// outside the try, so an exception from Regex.IsMatch is not caught here.
        /// </summary>
        private void btn_Lv2AuthVerify_Click(object sender, EventArgs e)
        {
            string sPassword = "";
            sPassword = txt_alltime_auth2.Text;
            string RefText1 = txt_alltime_auth2.PatternString;
            if (!Regex.IsMatch(sPassword, RefText1))
            {
                return;
            }

            try
            {
                byte[] temp = System.Text.Encoding.Default.GetBytes(sPassword.ToString() + '\0');

                byte[] a = Helper.WriteData(338, 8, 35, temp);
                SendByte(a);
            }
            catch (Exception exp)
            {
                FrmTips.ShowTipsError(this, exp.Message.ToString());
            }


        }

        /// <summary>
        /// Level 3 version, written with 346; the pattern check is again outside the try.
        /// </summary>
        private void btn_Lv3AuthVerify_Click(object sender, EventArgs e)
        {

            string sPassword = "";
            sPassword = txt_alltime_auth3.Text;
            string RefText1 = txt_alltime_auth3.PatternString;
            if (!Regex.IsMatch(sPassword, RefText1))
            {
                return;
            }

            try
            {
                byte[] temp = System.Text.Encoding.Default.GetBytes(sPassword.ToString() + '\0');

                byte[] a = Helper.WriteData(346, 8, 35, temp);
                SendByte(a);
            }
            catch (Exception exp)
            {
                FrmTips.ShowTipsError(this, exp.Message.ToString());
            }


        }

        /// <summary>
        /// Level 4 version, written with 354; same structure as levels 2 and 3.
        /// </summary>
        private void btn_Lv4AuthVerify_Click(object sender, EventArgs e)
        {
            string sPassword = "";
            sPassword = txt_alltime_auth4.Text;
            string RefText1 = txt_alltime_auth4.PatternString;
            if (!Regex.IsMatch(sPassword, RefText1))
            {
                return;
            }

            try
            {
                byte[] temp = System.Text.Encoding.Default.GetBytes(sPassword.ToString() + '\0');

                byte[] a = Helper.WriteData(354, 8, 35, temp);
                SendByte(a);
            }
            catch (Exception exp)
            {
                FrmTips.ShowTipsError(this, exp.Message.ToString());
            }

        }

        /// <summary>
        /// On close, waits until Listening is false before closing the port. It then empties and
        /// nulls the shared StaticData voltage and current lists and stops three timers. DoEvents
        /// inside the wait keeps the message loop running so work holding Listening can finish. Any
        /// exception is shown as a tip and does not cancel the close.
        /// </summary>
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                Closing = true;
                if (serialPort1.IsOpen)
                {
                    Closing = true;
                    while (Listening) Application.DoEvents();
                    serialPort1.Close();
                    Closing = false;
                }
                // Each list is null-checked first, so lists that are already null are skipped
                // without throwing.
                if (StaticData.listTotalVoltage != null)
                {
                    StaticData.listTotalVoltage.Clear();
                    StaticData.listTotalVoltage = null;
                }
                if (StaticData.listMaxVoltage != null)
                {
                    StaticData.listMaxVoltage.Clear();
                    StaticData.listMaxVoltage = null;
                }
                if (StaticData.listMinVoltage != null)
                {
                    StaticData.listMinVoltage.Clear();
                    StaticData.listMinVoltage = null;
                }
                if (StaticData.listCurrent != null)
                {
                    StaticData.listCurrent.Clear();
                    StaticData.listCurrent = null;
                }
                if (uploadsyslog_timer != null)
                {
                    uploadsyslog_timer.Stop();
                }
                if (receive_timer2 != null)
                {
                    receive_timer2.Stop();
                }
                if (send_bms_timer2 != null)
                {
                    send_bms_timer2.Stop();
                }
                GC.Collect();
            }
            catch (Exception exp)
            {
                FrmTips.ShowTips(this, exp.Message.ToString());
            }

        }

        /// <summary>
        /// Level 5 is written with 362 and passes 12 instead of 8 as the second WriteData argument.
        /// </summary>
        private void btn_Lv5AuthVerify_Click(object sender, EventArgs e)
        {
            string sPassword = "";
            sPassword = txt_alltime_auth5.Text;
            string RefText1 = txt_alltime_auth5.PatternString;
            if (!Regex.IsMatch(sPassword, RefText1))
            {
                return;
            }

            try
            {
                byte[] temp = System.Text.Encoding.Default.GetBytes(sPassword.ToString() + '\0');

                byte[] a = Helper.WriteData(362, 12, 35, temp);
                SendByte(a);
            }
            catch (Exception exp)
            {
                FrmTips.ShowTipsError(this, exp.Message.ToString());
            }

        }

        /// <summary>
        /// Switching tabs first stops batch_timer, then loads the new tab's values by calling its
        /// read-all handler with null sender and arguments. Those handlers therefore must not rely
        /// on their parameters. Tabs 11 and 12, and any other index, load nothing.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            batch_timer.Stop();
            switch (tabControl1.SelectedIndex)
            {
                case 0:
                    // Invoke runs the delegate on the thread that owns the form and waits for it;
                    // when called from that thread, it runs at once.
                    this.Invoke((MethodInvoker)delegate//jump to ui thread           
                    {
                        txt_quick_auth5.Text = strPassword5;
                    });
                    break;
                case 1:
                    btn_dy_All_read_Click(null, null);
                    break;
                case 2:
                    txt_wd_all_read_Click(null, null);
                    break;
                case 3:
                    btn_dl_all_read_Click(null, null);
                    break;
                case 4:
                    btn_jhcs_all_read_Click(null, null);
                    break;
                case 5:
                    btn_dcb_All_read_Click(null, null);
                    break;
                case 6:
                    btn_xtcs_All_read_Click(null, null);
                    // PackSysInfoRequest runs on a new thread, so it overlaps the read-all request
                    // sent just before it.
                    new Thread(PackSysInfoRequest).Start();
                    break;
                case 7:
                    //其他配置-全部读
                    btn_other_All_read_Click(null, null);
                    break;
                case 8:
                    //振荡切换-读取
                    btn_cjcs_All_read_Click(null, null);
                    break;
                case 9:
                    btn_gprs_All_read_Click(null, null);
                    // Tab 9 sends an extra read with 0, 96 and 6 after the GPRS read-all.
                    SendByte(Helper.ReadData(0, 96, 6));
                    break;
                case 10:
                    InitBatchSet();
                    break;
                case 11:
                    break;
                case 12:
                    break;
            }

        }
        /// <summary>
        /// Resets every gprsData field to zero or an empty string and blanks the matching text
        /// boxes, so no earlier server settings stay on screen.
        /// </summary>
        private void InitGprsParamForm()
        {
            gprsData.BaudRate = 0;
            gprsData.Bms_Ota_Server = "";
            gprsData.Bms_Port = 0;
            gprsData.Bms_Upd = 0;
            gprsData.Bms_Upd_FileName = "";
            gprsData.Bms_UserName = "";
            gprsData.Bms_UserPwd = "";
            gprsData.CustomerServerDtuID = "";
            gprsData.Customer_Server = "";
            gprsData.Customer_Server_Port = 0;
            gprsData.DataRec_Upd_Server = "";
            gprsData.DataRec_Upd_UserName = "";
            gprsData.DataRec_Upd_UserPwd = "";
            gprsData.Gprs_FileName = "";
            gprsData.Gprs_Ota_Server = "";
            gprsData.Gprs_Port = 0;
            gprsData.Gprs_Upd = 0;
            gprsData.Gprs_UserName = "";
            gprsData.Gprs_UserPwd = "";
            gprsData.HomeServerDtuID = "";
            gprsData.Home_Server = "";
            gprsData.Home_Server_Port = 0;
            gprsData.RunTimes = 0;

            txt_homeserver_dtuid.Text = "";
            txt_customer_server_dtuid.Text = "";
            txt_gprsinfo_brate.Text = "";
            txt_gprsinfo_hserver.Text = "";
            txt_hserver_port.Text = "";
            txt_cserver_ip.Text = "";
            txt_cserver_port.Text = "";
            txt_fileupd.Text = "";
            txt_datarec_upd_server.Text = "";
            txt_username.Text = "";
            txt_pwd.Text = "";
            txt_file_port.Text = "";
            txt_filetype.Text = "";
            txt_runtimes.Text = "";
            txt_gprs_upd.Text = "";
            txt_gprs_ota.Text = "";
            txt_gps_username.Text = "";
            txt_gps_pwd.Text = "";
            txt_gps_port.Text = "";
            txt_gprs_upd_filename.Text = "";
            txt_bms_upd.Text = "";
            txt_bms_ota_ip.Text = "";
            txt_bms_username.Text = "";
            txt_bms_pwd.Text = "";
            txt_bms_port.Text = "";
            txt_bms_upd_filename.Text = "";
        }

        /// <summary>
        /// Configures the map control. A DNS lookup for the map host decides between online and
        /// cache-only mode; any lookup failure, not just a missing network, switches to CacheOnly
        /// with a message box. It then sets the cache folder, provider, a zoom range of 2–24
        /// starting at 10, the centre, the marker overlay and the click handler. Each call attaches
        /// mapControl1_MouseClick again, so calling it twice makes each click run the handler
        /// twice.
        /// </summary>
        private void InitGMapForm()
        {
            try
            {
                System.Net.IPHostEntry e = System.Net.Dns.GetHostEntry("www.amap.com");
            }
            catch (Exception)
            {
                mapControl1.Manager.Mode = AccessMode.CacheOnly;
                System.Windows.Forms.MessageBox.Show("No internet connection avaible, going to CacheOnly mode.", "GMap.NET Demo", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            // config map 
            mapControl1.CacheLocation = Environment.CurrentDirectory + "\\GMapCache\\";
            mapControl1.MapProvider = AMapProvider.Instance;
            mapControl1.MinZoom = 2;
            mapControl1.MaxZoom = 24;
            mapControl1.Zoom = 10;
            mapControl1.ShowCenter = false;
            mapControl1.DragButton = MouseButtons.Left;

            //地图中心位置：经纬度
            mapControl1.Position = new PointLatLng(32.629034, 110.798657);

            //map打点
            mapControl1.Overlays.Add(markersOverlay);

            mapControl1.MouseClick += new MouseEventHandler(mapControl1_MouseClick);
        }
        /// <summary>
        /// Blanks the GPRS warning, status, identity, position, speed, mileage and time fields.
        /// </summary>
        private void InitGprsDataForm()
        {
            txt_GPRS_Waring.Text = "";

            txt_gprs_status.Text = "";
            txt_gprs_4GSignalIntensity.Text = "";
            txt_gprs_SatelliteCnt.Text = "";
            txt_gprs_SimNumber.Text = "";
            txt_gprs_IMSINumber.Text = "";
            txt_gprs_IMEINumber.Text = "";
            txt_gprs_latitude.Text = "";
            txt_gprs_longitude.Text = "";
            txt_gprs_height.Text = "";
            txt_gprs_speed.Text = "";
            txt_gprs_direction.Text = "";
            txt_gprs_mileage.Text = "";
            txt_gprs_datetime.Text = "";
        }       
        /// <summary>
        /// Scans ports and baud rates, one attempt per tick, while bAutoBrate_flag is set. Each
        /// tick closes the port, reopens it with the current candidate and sends a test read. Each
        /// baud entry gets two attempts, counted by iAutoBrateFindTimes. After the last entry's two
        /// attempts, the next port is tried from baud index 0. After the last port, the search
        /// stops, the connection UI is reset and an error is shown.
        /// </summary>
        private void autoBrate_timer_Tick(object sender, EventArgs e)
        {
            int setbv = 0;
            try
            {
                g_listCellStatus = new List<RegisterData>();
                if (bAutoBrate_flag)//搜索频率完成状态标识
                {
                    // The port is closed only after Listening drops, so a tick holding Listening
                    // finishes before the port settings change.
                    Closing = true;
                    if (serialPort1.IsOpen)
                    {
                        Closing = true;
                        while (Listening) Application.DoEvents();
                        serialPort1.Close();
                        Closing = false;
                    }
                    iCurIndex = cmb_botelv.SelectedIndex;
                    // Entries before the last one, and the last one until its two tries are used,
                    // enter this branch.
                    if (iCurIndex < cmb_botelv.Items.Count - 1 || iAutoBrateFindTimes < 2)
                    {
                        // Trace with several bauds: index 0 with count 0 sends and sets the count
                        // to 1. The next tick sends again and sets it to 2. The tick after that
                        // moves to index 1 and sends, leaving the count at 1.
                        if (iAutoBrateFindTimes < 2)
                        {
                            setbv = int.Parse(cmb_botelv.Text.ToString());
                            Uint32BaudRate = setbv;
                            serialPort1.PortName = cmb_port.Text;
                            serialPort1.BaudRate = setbv;
                            serialPort1.Open();
                            SendByte(Helper.ReadData(0, 12, 4));//读取测试
                            iAutoBrateFindTimes++;
                        }
                        else
                        {
                            // Moving to a new baud resets the count and then counts this send, so
                            // each entry still gets two sends.
                            iAutoBrateFindTimes = 0;
                            cmb_botelv.SelectedIndex = iCurIndex + 1;
                            setbv = int.Parse(cmb_botelv.Text.ToString());
                            Uint32BaudRate = setbv;
                            serialPort1.PortName = cmb_port.Text;
                            serialPort1.BaudRate = setbv;
                            serialPort1.Open();
                            SendByte(Helper.ReadData(0, 12, 4));//读取测试
                            iAutoBrateFindTimes++;
                        }
                    }
                    else
                    {
                        // Reached only on the last baud entry once both of its tries are used. The
                        // next port starts at baud index 0 and sends at once, which counts as its
                        // first try.
                        if (cmb_port.SelectedIndex < cmb_port.Items.Count - 1)//搜索端口
                        {
                            cmb_port.SelectedIndex = cmb_port.SelectedIndex + 1;
                            cmb_botelv.SelectedIndex = 0;
                            iCurIndex = 0;
                            iAutoBrateFindTimes = 0;
                            // iAutoBrateFindTimes was just set to 0, so this test always passes.
                            if (iAutoBrateFindTimes < 2)
                            {
                                setbv = int.Parse(cmb_botelv.Text.ToString());
                                Uint32BaudRate = setbv;
                                serialPort1.PortName = cmb_port.Text;
                                serialPort1.BaudRate = setbv;
                                serialPort1.Open();
                                SendByte(Helper.ReadData(0, 12, 4));//读取测试
                                iAutoBrateFindTimes++;
                            }
                        }
                        else
                        {
                            // No ports are left. The flag is cleared, the timer stopped and the
                            // port closed. After a 100 ms pause, if the port reports closed, the
                            // buttons and lists are re-enabled and all version and status fields
                            // are cleared.
                            bAutoBrate_flag = false;
                            Closing = true;
                            while (Listening) Application.DoEvents();
                            if (serialPort1.IsOpen)
                            {
                                Closing = true;
                                while (Listening) Application.DoEvents();
                                serialPort1.Close();
                                Closing = false;
                            }
                            autoBrate_timer.Stop();
                            Closing = true;
                            while (Listening) Application.DoEvents();
                            serialPort1.Close();
                            Closing = false;
                            Thread.Sleep(100);
                            if (serialPort1.IsOpen == false)
                            {
                                btn_AutoBrate.Enabled = true;
                                Search_port.Enabled = true;
                                Open_port.Text = MultiLanguage.GetTextMsg("txt_open_port").ToString() == "" ? "打开串口" : MultiLanguage.GetTextMsg("txt_open_port").ToString();
                                cmb_botelv.Enabled = true;
                                cmb_port.Enabled = true;
                                pictureBox_ComState.Image = MelneBex.Properties.Resources.diode_black;
                                pictureBox_ComState.Visible = false;
                                // Post queues UpdConnectStatus with 3 on the captured
                                // synchronization context and returns without waiting for it.
                                m_SyncContext.Post(UpdConnectStatus, 3);//发送连接状态
                                tss_softversion.Text = "";
                                tts_hdversion.Text = "";
                                tss_packtype.Text = "";
                                txtBmsVersion.Text = "";
                                txt_SocId.Text = "";
                                txt_SysId.Text = "";
                                ClearFormShowInfo();
                            }
                            FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("err_noavailable_port").ToString() == "" ? "未能找到可用端口" : MultiLanguage.GetTextMsg("err_noavailable_port").ToString());
                        }
                    }
                }
                else
                {
                    // Once bAutoBrate_flag is cleared, the next tick stops the scan here.
                    autoBrate_timer.Stop();
                }

                // The progress bar is hidden after every tick that completes without an exception,
                // whichever branch ran.
                progressBar_AutoBRate.Value = 100;
                progressBar_AutoBRate.Visible = false;

            }
            catch
            {
                // Any exception, such as a port that fails to open or baud text that does not
                // parse, skips to the next port at baud index 0 without sending this tick. On the
                // last port it ends the search the same way as the normal path.
                progressBar_AutoBRate.Visible = false;
                Closing = true;
                if (serialPort1.IsOpen)
                {
                    Closing = true;
                    while (Listening) Application.DoEvents();
                    serialPort1.Close();
                    Closing = false;
                }
                if (cmb_port.SelectedIndex < cmb_port.Items.Count - 1)//搜索端口
                {
                    cmb_port.SelectedIndex = cmb_port.SelectedIndex + 1;
                    cmb_botelv.SelectedIndex = 0;
                    iCurIndex = 0;
                    iAutoBrateFindTimes = 0;
                }
                else
                {
                    bAutoBrate_flag = false;
                    Closing = true;
                    while (Listening) Application.DoEvents();
                    if (serialPort1.IsOpen)
                    {
                        Closing = true;
                        while (Listening) Application.DoEvents();
                        serialPort1.Close();
                        Closing = false;
                    }
                    autoBrate_timer.Stop();
                    Closing = true;
                    while (Listening) Application.DoEvents();
                    serialPort1.Close();
                    Closing = false;
                    Thread.Sleep(100);
                    if (serialPort1.IsOpen == false)
                    {
                        btn_AutoBrate.Enabled = true;
                        Search_port.Enabled = true;
                        Open_port.Text = MultiLanguage.GetTextMsg("txt_open_port").ToString() == "" ? "打开串口" : MultiLanguage.GetTextMsg("txt_open_port").ToString();
                        cmb_botelv.Enabled = true;
                        cmb_port.Enabled = true;
                        pictureBox_ComState.Image = MelneBex.Properties.Resources.diode_black;
                        pictureBox_ComState.Visible = false;
                        m_SyncContext.Post(UpdConnectStatus, 3);//发送连接状态
                        tss_softversion.Text = "";
                        tts_hdversion.Text = "";
                        tss_packtype.Text = "";
                        txtBmsVersion.Text = "";
                        txt_SocId.Text = "";
                        txt_SysId.Text = "";
                        ClearFormShowInfo();
                    }
                    FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("err_noavailable_port").ToString() == "" ? "未能找到可用端口" : MultiLanguage.GetTextMsg("err_noavailable_port").ToString());
                    return;
                }
            }
        }
        private void serialPort1_ErrorReceived(object sender, SerialErrorReceivedEventArgs e)
        {

        }
        /// <summary>
        /// Sends WriteData with 7, 0 and 81 and a two-byte zero value. All seven SaveAppParam
        /// handlers send this same frame, whichever tab holds the button.
        /// </summary>
        private void btn_WD_SaveAppParam_Click(object sender, EventArgs e)
        {
            UInt16 DATA = 0;   //这个数值是固定的
            // GetBytes on a UInt16 always yields two bytes, here both zero.
            byte[] numValue = System.BitConverter.GetBytes(DATA);
            byte[] a = Helper.WriteData(7, 0, 81, numValue);
            SendByte(a);
        }
        /// <summary>
        /// Same frame as btn_WD_SaveAppParam_Click.
        /// </summary>
        private void btn_DL_SaveAppParam_Click(object sender, EventArgs e)
        {
            UInt16 DATA = 0;   //这个数值是固定的
            byte[] numValue = System.BitConverter.GetBytes(DATA);
            byte[] a = Helper.WriteData(7, 0, 81, numValue);
            SendByte(a);
        }
        private void btn_JH_SaveAppParam_Click(object sender, EventArgs e)
        {
            UInt16 DATA = 0;   //这个数值是固定的
            byte[] numValue = System.BitConverter.GetBytes(DATA);
            byte[] a = Helper.WriteData(7, 0, 81, numValue);
            SendByte(a);
        }
        private void btn_DCB_SaveAppParam_Click(object sender, EventArgs e)
        {
            UInt16 DATA = 0;   //这个数值是固定的
            byte[] numValue = System.BitConverter.GetBytes(DATA);
            byte[] a = Helper.WriteData(7, 0, 81, numValue);
            SendByte(a);
        }
        private void btn_XT_SaveAppParam_Click(object sender, EventArgs e)
        {
            UInt16 DATA = 0;   //这个数值是固定的
            byte[] numValue = System.BitConverter.GetBytes(DATA);
            byte[] a = Helper.WriteData(7, 0, 81, numValue);
            SendByte(a);
        }
        private void btn_Other_SaveAppParam_Click(object sender, EventArgs e)
        {
            UInt16 DATA = 0;   //这个数值是固定的
            byte[] numValue = System.BitConverter.GetBytes(DATA);
            byte[] a = Helper.WriteData(7, 0, 81, numValue);
            SendByte(a);
        }
        private void btn_CJ_SaveAppParam_Click(object sender, EventArgs e)
        {
            UInt16 DATA = 0;   //这个数值是固定的
            byte[] numValue = System.BitConverter.GetBytes(DATA);
            byte[] a = Helper.WriteData(7, 0, 81, numValue);
            SendByte(a);
        }
        //服务器设置 gprs参数设置
        private void btn_home_dtuid_read_Click(object sender, EventArgs e)
        {
            // The box is blanked before the read, so only a new reply fills it. The read uses 0
            // and 16, the same values the write uses.
            this.txt_homeserver_dtuid.Text = "";
            SendByte(Helper.ReadData(0, 16, 7));
        }
        /// <summary>
        /// Writes the home dtuid after a PatternString check; a mismatch shows the input-error tip
        /// and sends nothing. The text is passed to Helper.StringPadRight with 16 and 0x00, then
        /// written with 0, 16 and 38.
        /// </summary>
        private void btn_home_dtuid_write_Click(object sender, EventArgs e)
        {
            string text = txt_homeserver_dtuid.Text;

            string RefText1 = txt_homeserver_dtuid.PatternString;
            if (!Regex.IsMatch(text, RefText1))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
            }
            else
            {
                try
                {
                    string temp1 = "";
                    temp1 = txt_homeserver_dtuid.Text;
                    byte[] temp = Helper.StringPadRight(temp1, 16, 0x00);

                    byte[] a = Helper.WriteData(0, 16, 38, temp);
                    SendByte(a);
                }
                catch (Exception exp)
                {
                    FrmTips.ShowTipsError(this, exp.Message.ToString());
                }
            }

        }
        /// <summary>
        /// Customer dtuid reads use 16 and 16, where 16 equals 0 + 16 from the home dtuid values.
        /// </summary>
        private void btn_customer_dtuid_read_Click(object sender, EventArgs e)
        {
            txt_customer_server_dtuid.Text = "";
            SendByte(Helper.ReadData(16, 16, 7));
        }
        /// <summary>
        /// Same check and error handling as the home dtuid write, written with 16, 16 and 38.
        /// </summary>
        private void btn_customer_dtuid_write_Click(object sender, EventArgs e)
        {
            string text = txt_customer_server_dtuid.Text;
            string RefText1 = txt_customer_server_dtuid.PatternString;
            if (!Regex.IsMatch(text, RefText1))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
            }
            else
            {
                try
                {
                    string temp1 = "";
                    temp1 = txt_customer_server_dtuid.Text;
                    // The text is padded with NUL characters to 16 before Encoding.Default, so
                    // "ABC" becomes 16 bytes. PadRight never truncates, so longer text, or
                    // characters that encode to several bytes, yield more than 16 bytes.
                    temp1 = temp1.PadRight(16, '\0');
                    byte[] temp = System.Text.Encoding.Default.GetBytes(temp1.ToString());
                    byte[] a = Helper.WriteData(16, 16, 38, temp);
                    SendByte(a);
                }
                catch (Exception exp)
                {
                    FrmTips.ShowTipsError(this, exp.Message.ToString());
                }
            }
        }
        /// <summary>
        /// Home server write: same pattern check and NUL padding as the customer dtuid write, but
        /// padded to 32 and written with 250, 32 and 38.
        /// </summary>
        private void btn_gprsinfo_hserver_write_Click(object sender, EventArgs e)
        {
            string text = txt_gprsinfo_hserver.Text;
            string RefText1 = txt_gprsinfo_hserver.PatternString;
            if (!Regex.IsMatch(text, RefText1))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
            }
            else
            {
                try
                {
                    string temp1 = "";
                    temp1 = txt_gprsinfo_hserver.Text;
                    temp1 = temp1.PadRight(32, '\0');
                    byte[] temp = System.Text.Encoding.Default.GetBytes(temp1.ToString());
                    byte[] a = Helper.WriteData(250, 32, 38, temp);
                    SendByte(a);
                }
                catch (Exception exp)
                {
                    FrmTips.ShowTipsError(this, exp.Message.ToString());
                }
            }
        }
        /// <summary>
        /// Reads with 250 and 32, matching the write.
        /// </summary>
        private void btn_gprsinfo_hserver_read_Click(object sender, EventArgs e)
        {
            txt_gprsinfo_hserver.Text = "";
            SendByte(Helper.ReadData(250, 32, 7));
        }
        /// <summary>
        /// Baud reads use 32 and 2; 32 equals 16 + 16 from the customer dtuid values.
        /// </summary>
        private void btn_gprsinfo_brate_read_Click(object sender, EventArgs e)
        {
            txt_gprsinfo_brate.Text = "";
            SendByte(Helper.ReadData(32, 2, 7));
        }

        /// <summary>
        /// Port reads use 282 and 2; 282 equals 250 + 32, the start and length used for the home
        /// server.
        /// </summary>
        private void btn_hserver_port_read_Click(object sender, EventArgs e)
        {
            txt_hserver_port.Text = "";
            SendByte(Helper.ReadData(282, 2, 7));
        }
    }
}
