/*
 * Runs the serial-port session with the connected board and the buttons that read and write its
 * settings. InitConnected queues a handshake frame and a SocId read on two tasks, then a level-1
 * password write once both finish, if the parsed CurrentAuthLevel is below 1. GetSocId parses the
 * SocId reply, locks the port controls, shows the link as connected, may call InitConnected again
 * and restarts send_bms_timer2 for polling. The setting and password handlers build frames through
 * Helper.ReadData or Helper.WriteData and hand them to SendByte, and the password handlers stop
 * and restart the same poll timer around their write. btn_AutoBrate_Click arms autoBrate_timer,
 * which GetSocId stops on the first SocId answer, and the page buttons reset the log paging state
 * before restarting syslog_timer.
 */
using Microsoft.Win32;
using NPOI.HSSF.UserModel;
using NPOI.SS.Formula.Functions;
using NPOI.SS.UserModel;
using MelneBex.Forms;
using AntUserControl;
using System;
using System.Resources;
using System.Collections.Concurrent;
using System.Configuration;
using System.Data;
using System.Drawing;
using System.IO.Ports;
using System.Net.NetworkInformation;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Net.Http;
using System.Threading;
using Newtonsoft.Json;
using System.Net.Http.Headers;
using System.Runtime.Serialization.Json;
using System.Xml.Serialization;
using System.Web;
using System.Web.UI.WebControls;
using System.Windows.Forms.VisualStyles;
using System.Drawing.Drawing2D;

namespace MelneBex
{
    public partial class Form1 : Form
    {
        
        #region initConnected
        /// <summary>
        /// Queues the connect sequence off the UI thread: a handshake frame on task t, a SocId read
        /// on task t1, and a continuation that sends the level-1 password when the parsed auth
        /// level is below 1. It returns at once, without waiting for any of the three tasks.
        /// </summary>
        private void InitConnected()
        {
             
            // Task t and task t1 are started back to back on the thread pool and may run in
            // parallel, so their two frames have no fixed order on the wire. Only the password
            // step waits for both of them.
            Task t = new Task(
                    () =>
                    {
                        #region 握手
                        ushort crc;
                        // The frame is a fixed 10 bytes: a start byte, five header bytes, two CRC
                        // bytes and two trailing bytes.
                        byte[] txbuf = new byte[10];
                        txbuf[0] = 0x7E;
                        txbuf[1] = 0xa1;
                        txbuf[2] = 0x01;//读
                        txbuf[3] = 0x00;
                        txbuf[4] = 0x00;
                        txbuf[5] = 0xBE;
                        // The CRC comes from Helper.CheckCrc16 over txbuf, called with 1 and 5, so
                        // the start byte at index 0 goes in as the first byte of the frame but is
                        // not passed as the starting index.
                        crc = Helper.CheckCrc16(txbuf, 1, 5);
                        // The CRC is stored high byte first: a crc of 0x1234 puts 0x12 in txbuf[6]
                        // and 0x34 in txbuf[7].
                        txbuf[6] = (byte)(crc >> 8);
                        txbuf[7] = (byte)crc;
                        txbuf[8] = 0xAA;
                        txbuf[9] = 0x55;

                        SendByte(txbuf);
                      

                        // Keeps the task alive for 250 ms after sending, so the continuation below
                        // starts at least that long after this frame was queued.
                        Thread.Sleep(250);
                        #endregion 
                    }
                );
            t.Start();

            Task t1 = new Task(
                    () =>
                    {
                        #region 读SocId                    
                        // Requests the SocId, passing 16 * 2, which is 32, as the second argument.
                        // GetSocId handles the reply.
                        SendByte(Helper.ReadData(620, 16 * 2, 2));// SocId
                     
                        Thread.Sleep(250);
                        #endregion                        
                    }
                );
            t1.Start();
            // ContinueWhenAll schedules the lambda by itself once t and t1 have both completed.
            // tCont is not awaited, so InitConnected does not block on the login.
            Task tCont = Task.Factory.ContinueWhenAll(new Task[] { t, t1 },
                 (tArray) =>
                 {
                     int level;
                     // A non-numeric or empty CurrentAuthLevel leaves level at 0, so a login is sent.
                     Int32.TryParse(this.CurrentAuthLevel, out level);
                     if (level < 1)
                     {
                         #region 授权
                         // Reads the text box from a pool thread. The password goes out with a
                         // trailing NUL and the same 330, 8, 35 arguments that
                         // btn_SetLv1Auth_Click uses.
                         string strPwd = this.txt_lv1Auth.Text;
                         byte[] bPassword = System.Text.Encoding.Default.GetBytes((strPwd.ToString() + '\0'));
                         byte[] datas = Helper.WriteData(330, 8, 35, bPassword);

                         SendByte(datas);                      

                         Thread.Sleep(250);
                         #endregion 
                     }
                 }
            );          
                 

        }
        #endregion
        #region txt_SocId read
        /// <summary>
        /// Parses a SocId style reply. Byte 2 must be 0x14. Bytes 3 and 4 form the item address,
        /// byte 5 is a count, and the bytes that follow are the values. Address 4096 only fills
        /// txt_sysid2. Any other address is taken as the connect answer: it ends auto-baud, locks
        /// the port controls, shows the link as up, writes the realtime status files, may restart
        /// the login through InitConnected, and starts polling.
        /// </summary>
        private void GetSocId(byte[] dataBuf)
        {
            string retStr = "";
            byte length;
            ushort item_add;
            byte i;

            length = dataBuf[13];

            // Frames whose byte 2 is not 0x14 fall through and nothing happens.
            if (dataBuf[2] == 0x14)
            {
                length = dataBuf[2];//读到的字节数据
                item_add = dataBuf[4];
                // The address is little-endian. dataBuf[3] = 0x00 and dataBuf[4] = 0x10 give (0x10
                // << 8) + 0x00, which is 4096.
                item_add = (ushort)((item_add << 8) + dataBuf[3]);
                byte Total = dataBuf[5];
                // Each value byte is turned into a decimal string with a leading dot, so the bytes
                // 10, 0, 3 build ".10.0.3". The count comes straight from byte 5, so dataBuf must
                // hold at least 6 + Total bytes.
                for (i = 0; i < Total; i++)
                {
                    ushort j = dataBuf[i + 6];
                    retStr += ("." + j.ToString());

                }
                if (item_add == 4096)
                {
                    this.Invoke(new Action(() =>
                    {
                        // Before display, retStr is passed to Helper.GetRemovePrefixString along
                        // with ".".
                        txt_sysid2.Text = Helper.GetRemovePrefixString(retStr, ".");

                    }));

                }
                else
                {
                    // A SocId answer during the auto-baud scan means the current port and baud
                    // pair worked, so the flag is cleared and autoBrate_timer is stopped before it
                    // can switch to another pair.
                    if (bAutoBrate_flag == true)
                    {
                        bAutoBrate_flag = false;
                        autoBrate_timer.Stop();
                    }
                    this.Invoke(new Action(() =>
                    {
                        // The port and baud controls are locked only while serialPort1 is open, so
                        // the pair that answered cannot be changed mid-session.
                        if (serialPort1.IsOpen)
                        {
                            btn_AutoBrate.Enabled = false;
                            Search_port.Enabled = false;
                            // When MultiLanguage returns an empty string for the key, the built-in
                            // Chinese caption is used instead. The other status texts in this file
                            // follow the same pattern.
                            Open_port.Text = MultiLanguage.GetTextMsg("txt_close_port").ToString() == "" ? "关闭串口" : MultiLanguage.GetTextMsg("txt_close_port").ToString();
                            cmb_botelv.Enabled = false;
                            cmb_port.Enabled = false;
                        }
                        txt_SocId.Text = Helper.GetRemovePrefixString(retStr, ".");
                        txt_SysId.Text = Helper.GetRemovePrefixString(retStr, ".");
                        // While bCheckAuthLevel is set, an empty or whitespace-only level-1 box is
                        // filled with a built-in default, so the check at the login step below
                        // finds a value.
                        if (bCheckAuthLevel == true)
                        {
                            if (txt_lv1Auth.Text == "" || !(txt_lv1Auth.Text.Trim().Length > 0))
                            {
                                txt_lv1Auth.Text = "12345678";
                            }
                        }

                        pictureBox_ComState.Image = MelneBex.Properties.Resources.Ant100;
                        pictureBox_ComState.Visible = true;
                        this.tts_conect_status.Text = MultiLanguage.GetTextMsg("link_status_on").ToString() == "" ? "连接成功" : MultiLanguage.GetTextMsg("link_status_on").ToString();
                        
                        // Both status file calls take the SocId just written to the text box.
                        CreateRealTimeStatusFile(txt_SocId.Text);                        
                        WriteRealtimeStatusXMLFile(txt_SocId.Text);
                    }));

                    // This runs on the caller's thread after the Invoke has returned, so it sees
                    // the text box as the Invoke left it, including any default filled in above.
                    // InitConnected then resends the handshake, the SocId read and, if needed, the
                    // login.
                    if (txt_lv1Auth.Text != "" && txt_lv1Auth.Text.Length > 0 && bCheckAuthLevel == true)
                    {
                        
                        InitConnected();

                    }
                                    
                    // Any previous poll timer is stopped, and a new one is created with its own
                    // Tick handler, so each timer has exactly one subscription to
                    // send_bms_timer2_Tick.
                    if (serialPort1.IsOpen == true && bCheckAuthLevel == true)
                    {//启动实时数据自动发送
                        if (send_bms_timer2 != null)
                            send_bms_timer2.Stop();
                        send_bms_timer2 = new System.Windows.Forms.Timer();
                        this.send_bms_timer2.Tick += new System.EventHandler(this.send_bms_timer2_Tick);
                       
                        // The poll period depends on the baud box: 2000 ms at "9600" and 1000 ms
                        // for any other text.
                        if (cmb_botelv.Text == "9600")
                        { this.send_bms_timer2.Interval = 2000; }
                        else
                        {
                            this.send_bms_timer2.Interval = 1000;
                        }
                        send_bms_timer2.Start();
                    }
                }

            }
        }
        #endregion
        #region 电池包统计信息显示
        /// <summary>
        /// Copies the pack statistics from StaticData.PackInfo into the labels and text boxes on
        /// the UI thread. It does nothing when PackInfo is null.
        /// </summary>
        private void PackSysInfoShow()
        {
            if (StaticData.PackInfo == null)
                return;

            // A value that converts to the integer 0 is shown as "0", and any other value is shown
            // as a decimal with no fraction digits. For example, 12.0 becomes "12" and 0.4 becomes
            // "0". A null converts to 0, and a non-numeric string makes Convert throw.
            Func<object, string> toCount = v => Convert.ToInt32(v) == 0 ? "0" : Convert.ToDecimal(v).ToString("f0");

            // Invoke runs the assignments on the UI thread and blocks the caller until they are
            // done.
            this.Invoke(new Action(() =>
            {
                lb_PACK_ID.Text = StaticData.PackInfo.Pack_ID;
                txt_CELL_OV_ProtectNum.Text = toCount(StaticData.PackInfo.CELL_OV_ProtectNum);
                txt_CH_OC_ProtectNum.Text = toCount(StaticData.PackInfo.CH_OC_ProtectNum);
                txt_PACK_OV_ProtectNum.Text = toCount(StaticData.PackInfo.PACK_OV_ProtectNum);
                txt_DIS_OC_ProtectNum.Text = toCount(StaticData.PackInfo.DIS_OC_ProtectNum);
                txt_CELL_UV_ProtectNum.Text = toCount(StaticData.PackInfo.CELL_UV_ProtectNum);
                txt_ShortCircuitProtectNum.Text = toCount(StaticData.PackInfo.ShortCircuitProtectNum);
                txt_PACK_UV_ProtectNum.Text = toCount(StaticData.PackInfo.PACK_UV_ProtectNum);
                lb_CELL_Voltaget_Difference_ProtecNum.Text = toCount(StaticData.PackInfo.CELL_Voltaget_Difference_ProtecNum);
                txt_Pack_CH_NUM.Text = toCount(StaticData.PackInfo.Pack_CH_NUM);
                txt_Pack_Cyc_NUM.Text = toCount(StaticData.PackInfo.Pack_Cyc_NUM);
                txt_Pack_CH_OT_ProtectNum.Text = toCount(StaticData.PackInfo.Pack_CH_OT_ProtectNum);
                txt_OFF_MinVoltage_NUM.Text = toCount(StaticData.PackInfo.OFF_MinVoltage_NUM);
                txt_Pack_DIS_OT_RecoverNum.Text = toCount(StaticData.PackInfo.Pack_DIS_OT_RecoverNum);
                txt_Current_Error_NUM.Text = toCount(StaticData.PackInfo.Current_Error_NUM);
                txt_Pack_Power_OT_ProtectNum.Text = toCount(StaticData.PackInfo.Pack_Power_OT_ProtectNum);
                txt_ManualReset_NUM.Text = toCount(StaticData.PackInfo.ManualReset_NUM);
                txt_Pack_CH_UT_ProtectNum.Text = toCount(StaticData.PackInfo.Pack_CH_UT_ProtectNum);
                txt_DogReset_NUM.Text = toCount(StaticData.PackInfo.DogReset_NUM);
                txt_Pack_DIS_UT_ProtectNum.Text = toCount(StaticData.PackInfo.Pack_DIS_UT_ProtectNum);
                txt_AbnormalReset.Text = toCount(StaticData.PackInfo.AbnormalReset);
            }));
        }
        #endregion
        #region 保存保护配置参数
        /// <summary>
        /// The settings command buttons below share one shape: a zero ushort, two bytes long, is
        /// written with 0 as the second argument and 81 (0x51) as the third. Only the first
        /// argument differs: 7 here, 38, 39 and 40 for the three chemistry presets, and 12 for the
        /// factory reset handler.
        /// </summary>
        private void btn_DY_SaveAppParam_Click(object sender, EventArgs e)
        {
            ushort usData = 0;
            byte[] bdata = System.BitConverter.GetBytes(usData);
            byte[] txbuf = Helper.WriteData(7, 0, 81, bdata);//保存应用参数
            SendByte(txbuf);
        }
        #endregion
        #region 钴酸锂参数设定值
        /// <summary>
        /// 钴酸锂参数设定值
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_DY_TaiLiParam_Click(object sender, EventArgs e)
        {
            ushort usData = 0;
            byte[] bdata = System.BitConverter.GetBytes(usData);
            byte[] txbuf = Helper.WriteData(38, 0, 81, bdata);//3：钴酸锂参数 
            SendByte(txbuf);
        }
        #endregion
        #region 三元参数设定值
        private void btn_DY_TernaryParam_Click(object sender, EventArgs e)
        {
            ushort usData = 0;
            byte[] bdata = System.BitConverter.GetBytes(usData);
            byte[] txbuf = Helper.WriteData(39, 0, 81, bdata);
            SendByte(txbuf);
        }
        #endregion
        #region 铁锂参数设定值
        private void btn_DY_TieLiParam_Click(object sender, EventArgs e)
        {
            ushort usData = 0;
            byte[] bdata = System.BitConverter.GetBytes(usData);
            byte[] txbuf = Helper.WriteData(40, 0, 81, bdata);
            SendByte(txbuf);
        }
        #endregion
        private void btn_DY_ReturnFactorySet_Click(object sender, EventArgs e)
        {
            ushort usData = 0;
            byte[] bdata = System.BitConverter.GetBytes(usData);
            // This handler passes 12, while btnReturnFSet_Click further down passes 42 with the
            // same 0x51.
            byte[] txbuf = Helper.WriteData(12, 0, 81, bdata);//恢复出厂设置
            SendByte(txbuf);
        }

        #region 创建文本框值改变事件       
        private void txt_PACK_OV_Warning_TextChanged(object sender, EventArgs e)
        {

        }

        private void txt_CELL_Voltaget_Difference_Recover_TextChanged(object sender, EventArgs e)
        {

        }

        private void txt_CELL_OV_Warning_TextChanged(object sender, EventArgs e)
        {

        }

        private void txt_CELL_OV_Warning_Recover_TextChanged(object sender, EventArgs e)
        {

        }

        private void txt_PACK_OV_Warning_Recover_TextChanged(object sender, EventArgs e)
        {

        }
        #endregion
               
        /// <summary>
        /// Sends the level-1 password and saves it to the app config, with the poll timer stopped
        /// around the send. If the text does not match the box's PatternString, it returns silently
        /// with nothing sent or saved. Any exception is shown in a tip instead of being thrown.
        /// </summary>
        private void btn_SetLv1Auth_Click(object sender, EventArgs e)
        {
            try
            {
                string strPwd = "";
                strPwd = txt_lv1Auth.Text;
                string partten = txt_lv1Auth.PatternString;
                if (!Regex.IsMatch(strPwd, partten))
                {
                    return;
                }
                // The password gets a NUL appended and is encoded with Encoding.Default, so "abc"
                // becomes the four bytes 'a', 'b', 'c', 0.
                byte[] bPassword = System.Text.Encoding.Default.GetBytes((strPwd.ToString() + '\0'));
                // Levels 1 to 5 use the first arguments 330, 338, 346, 354 and 362, which are 8
                // apart. The second argument is 8 for levels 1 to 4 and 12 for level 5.
                byte[] datas = Helper.WriteData(330, 8, 35, bPassword);

                // Polling is paused so the password frame is not interleaved with poll traffic.
                // The Sleep blocks the UI thread for 300 ms before the send.
                if (this.send_bms_timer2 != null)
                    this.send_bms_timer2.Stop();
                System.Threading.Thread.Sleep(300);
                SendByte(datas);
                //启动实时数据自动发送
                this.send_bms_timer2 = new System.Windows.Forms.Timer();
                this.send_bms_timer2.Tick += new System.EventHandler(this.send_bms_timer2_Tick);
                
                // A fresh timer is built here, as in GetSocId, with the same 2000 ms or 1000 ms
                // rule from the baud box.
                if (this.cmb_botelv.Text == "9600")
                { this.send_bms_timer2.Interval = 2000; }
                else
                {
                    this.send_bms_timer2.Interval = 1000;
                }                
                send_bms_timer2.Start();

                string exePath = System.Windows.Forms.Application.ExecutablePath;
                // The password is saved only when the executable's config file exists. A missing
                // file ends the handler after the frame has already been sent.
                Configuration config = ConfigurationManager.OpenExeConfiguration(exePath);
                if (!DirFile.IsExistFile(config.FilePath))
                {
                    return;
                }
                // StringEncrypt is compared case-insensitively with "true". When it matches, the
                // password is stored through DESEncrypt.Encrypt, and otherwise it is stored as
                // plain text.
                if (Helper.GetAppConfig("StringEncrypt").ToLower() == "true")
                {
                    Helper.UpdateAppConfig("PwdAuthLv1", DESEncrypt.Encrypt(strPwd));                    
                }
                else
                {
                    Helper.UpdateAppConfig("PwdAuthLv1", strPwd);
                }

            }
            catch (Exception err)
            {
                MelneBex.Forms.FrmTips.ShowTipsError(this, err.Message.ToString());
            }
        }

        /// <summary>
        /// Level-2 variant of btn_SetLv1Auth_Click that uses 338 as the first argument. It does not
        /// create a new timer: it sets the interval on the existing send_bms_timer2 and starts it,
        /// after sleeping 100 ms before the send and 300 ms after it.
        /// </summary>
        private void btn_SetLv2Auth_Click(object sender, EventArgs e)
        {
            try
            {
                string strPwd = "";
                strPwd = txt_lv2Auth.Text;
                string partten = txt_lv2Auth.PatternString;
                if (!Regex.IsMatch(strPwd, partten))
                {
                    return;
                }

                byte[] bPassword = System.Text.Encoding.Default.GetBytes((strPwd.ToString() + '\0'));
                byte[] datas = Helper.WriteData(338, 8, 35, bPassword);

                if (this.send_bms_timer2 != null)
                    this.send_bms_timer2.Stop();
                System.Threading.Thread.Sleep(100);
                SendByte(datas);
                System.Threading.Thread.Sleep(300);

                //启动实时数据自动发送
                if (this.cmb_botelv.Text == "9600")
                { this.send_bms_timer2.Interval = 2000; }
                else
                {
                    this.send_bms_timer2.Interval = 1000;
                }                
                send_bms_timer2.Start();
                string exePath = System.Windows.Forms.Application.ExecutablePath;
                Configuration config = ConfigurationManager.OpenExeConfiguration(exePath);
                if (!DirFile.IsExistFile(config.FilePath))
                {
                    return;
                }
                if (Helper.GetAppConfig("StringEncrypt").ToLower() == "true")
                {
                    Helper.UpdateAppConfig("PwdAuthLv2", DESEncrypt.Encrypt(strPwd));
                }
                else
                {
                    Helper.UpdateAppConfig("PwdAuthLv2", strPwd);
                }

            }
            catch (Exception err)
            {
                MelneBex.Forms.FrmTips.ShowTipsError(this, err.Message.ToString());
            }
        }

        /// <summary>
        /// Level-3 variant that uses 346. It sleeps 100 ms before and after the send, then creates
        /// a new poll timer as level 1 does.
        /// </summary>
        private void btn_SetLv3Auth_Click(object sender, EventArgs e)
        {
            try
            {
                string strPwd = "";
                strPwd = txt_lv3Auth.Text;
                string partten = txt_lv3Auth.PatternString;
                if (!Regex.IsMatch(strPwd, partten))
                {
                    return;
                }

                byte[] bPassword = System.Text.Encoding.Default.GetBytes((strPwd.ToString() + '\0'));
                byte[] datas = Helper.WriteData(346, 8, 35, bPassword);

                if (this.send_bms_timer2 != null)
                    this.send_bms_timer2.Stop();
                System.Threading.Thread.Sleep(100);
                SendByte(datas);
                System.Threading.Thread.Sleep(100);

                //启动实时数据自动发送
                this.send_bms_timer2 = new System.Windows.Forms.Timer();
                this.send_bms_timer2.Tick += new System.EventHandler(this.send_bms_timer2_Tick);

                if (this.cmb_botelv.Text == "9600")
                { this.send_bms_timer2.Interval = 2000; }
                else
                {
                    this.send_bms_timer2.Interval = 1000;
                }               
                send_bms_timer2.Start();
                string exePath = System.Windows.Forms.Application.ExecutablePath;
                Configuration config = ConfigurationManager.OpenExeConfiguration(exePath);
                if (!DirFile.IsExistFile(config.FilePath))
                {
                    return;
                }
                if (Helper.GetAppConfig("StringEncrypt").ToLower() == "true")
                {
                    Helper.UpdateAppConfig("PwdAuthLv3", DESEncrypt.Encrypt(strPwd));
                }
                else
                {
                    Helper.UpdateAppConfig("PwdAuthLv3", strPwd);
                }

            }
            catch (Exception err)
            {
                MelneBex.Forms.FrmTips.ShowTipsError(this, err.Message.ToString());
            }
        }

        /// <summary>
        /// Level-4 variant that uses 354. Like level 2, it restarts the existing send_bms_timer2
        /// instead of creating one.
        /// </summary>
        private void btn_SetLv4Auth_Click(object sender, EventArgs e)
        {
            try
            {
                string strPwd = "";
                strPwd = txt_lv4Auth.Text;
                string partten = txt_lv4Auth.PatternString;
                if (!Regex.IsMatch(strPwd, partten))
                {
                    return;
                }

                byte[] bPassword = System.Text.Encoding.Default.GetBytes((strPwd.ToString() + '\0'));
                byte[] datas = Helper.WriteData(354, 8, 35, bPassword);

                if (this.send_bms_timer2 != null)
                    this.send_bms_timer2.Stop();
                System.Threading.Thread.Sleep(100);
                SendByte(datas);
                System.Threading.Thread.Sleep(300);

                //启动实时数据自动发送
                if (this.cmb_botelv.Text == "9600")
                { this.send_bms_timer2.Interval = 2000; }
                else
                {
                    this.send_bms_timer2.Interval = 1000;
                }                
                send_bms_timer2.Start();
                string exePath = System.Windows.Forms.Application.ExecutablePath;
                Configuration config = ConfigurationManager.OpenExeConfiguration(exePath);
                if (!DirFile.IsExistFile(config.FilePath))
                {
                    return;
                }
                if (Helper.GetAppConfig("StringEncrypt").ToLower() == "true")
                {
                    Helper.UpdateAppConfig("PwdAuthLv4", DESEncrypt.Encrypt(strPwd));
                }
                else
                {
                    Helper.UpdateAppConfig("PwdAuthLv4", strPwd);
                }

            }
            catch (Exception err)
            {
               MelneBex.Forms.FrmTips.ShowTipsError(this, err.Message.ToString());
            }
        }

        /// <summary>
        /// Level-5 variant that uses 362 with 12 as the second argument instead of 8, and it
        /// creates a new poll timer.
        /// </summary>
        private void btn_SetLv5Auth_Click(object sender, EventArgs e)
        {
            try
            {
                string strPwd = "";
                strPwd = txt_lv5Auth.Text;
                string partten = txt_lv5Auth.PatternString;
                if (!Regex.IsMatch(strPwd, partten))
                {
                    return;
                }

                byte[] bPassword = System.Text.Encoding.Default.GetBytes((strPwd.ToString() + '\0'));
                byte[] datas = Helper.WriteData(362, 12, 35, bPassword);

                if (this.send_bms_timer2 != null)
                    this.send_bms_timer2.Stop();
                System.Threading.Thread.Sleep(100);
                SendByte(datas);
                System.Threading.Thread.Sleep(300);

                //启动实时数据自动发送
                this.send_bms_timer2 = new System.Windows.Forms.Timer();
                this.send_bms_timer2.Tick += new System.EventHandler(this.send_bms_timer2_Tick);

                if (this.cmb_botelv.Text == "9600")
                { this.send_bms_timer2.Interval = 2000; }
                else
                {
                    this.send_bms_timer2.Interval = 1000;
                }                
                send_bms_timer2.Start();
                string exePath = System.Windows.Forms.Application.ExecutablePath;
                Configuration config = ConfigurationManager.OpenExeConfiguration(exePath);
                if (!DirFile.IsExistFile(config.FilePath))
                {
                    return;
                }
                if ((Helper.GetAppConfig("StringEncrypt")).ToLower() == "true")
                {
                    Helper.UpdateAppConfig("PwdAuthLv5", DESEncrypt.Encrypt(strPwd));
                }
                else
                {
                    Helper.UpdateAppConfig("PwdAuthLv5", strPwd);
                }

            }
            catch (Exception err)
            {
                MelneBex.Forms.FrmTips.ShowTipsError(this, err.Message.ToString());
            }
        }
        #region 功能设定1
        /// <summary>
        /// Writes the first function setting, using the same 602 that btn_funset1_read_Click reads.
        /// Input that fails the box's pattern is rejected with a localized error before any
        /// parsing.
        /// </summary>
        private void btn_funset1_write_Click(object sender, EventArgs e)
        {
           
            if (!Regex.IsMatch(this.txt_funset1.Text, this.txt_funset1.PatternString))
            {
                MelneBex.Forms.FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }

            try
            {                
                UInt16 us = 0;
                decimal dc;
                // A failed parse leaves dc at 0. The cast to UInt16 drops the fraction, so 3.9 is
                // sent as 3. A value outside 0 to 65535 makes the decimal cast throw, and the catch
                // below shows that message instead of sending.
                Decimal.TryParse(this.txt_funset1.Text, out dc);
                us = (UInt16)dc;
                // On a little-endian machine, BitConverter puts the low byte first, so 258 is sent
                // as 0x02, 0x01.
                byte[] bdata = System.BitConverter.GetBytes(us);
                byte[] txbuf = Helper.WriteData(602, 2, 0x22, bdata);
               
                SendByte(txbuf);
            }
            catch (Exception err)
            {
                MelneBex.Forms.FrmTips.ShowTipsError(this, err.Message.ToString());

            }
        }

        private void btn_funset1_read_Click(object sender, EventArgs e)
        {
            // The box is cleared before the read request goes out, and this handler does not write
            // it again.
            this.txt_funset1.Text = "";
            SendByte(Helper.ReadData(602, 2, 2));
        }
        #endregion
        #region 功能设定2
        /// <summary>
        /// Writes the second function setting, using 604, which btn_funset2_read_Click also reads.
        /// It goes through the same pattern check, and the value is sent as two bytes.
        /// </summary>
        private void btn_funset2_write_Click(object sender, EventArgs e)
        {
            if (!Regex.IsMatch(this.txt_funset2.Text, this.txt_funset2.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }

            try
            {             
              
                UInt16 u16 = 0;
                // A failed UInt16.TryParse sets u16 to 0, so text such as "3.5" or "70000" that
                // passes the pattern is sent as 0 instead of raising an error.
                UInt16.TryParse(this.txt_funset2.Text, out u16);
                byte[] bdata = System.BitConverter.GetBytes(u16);
                byte[] txbuf = Helper.WriteData(604, 2, 0x22, bdata);
                SendByte(txbuf);
            }
            catch (Exception err)
            {
                MelneBex.Forms.FrmTips.ShowTipsError(this, err.Message.ToString());
            }
        }
        private void btn_funset2_read_Click(object sender, EventArgs e)
        {
            SendByte(Helper.ReadData(604, 2, 2));
        }
        #endregion
        #region 授权序列号
        /// <summary>
        /// Reads the 16-byte activation code (8 * 2) from 576, the same first argument and length
        /// that the write handler uses.
        /// </summary>
        private void btn_ActiveCode_read_Click(object sender, EventArgs e)
        {
            this.txt_ActiveCode.Text = "";
            SendByte(Helper.ReadData(576, 8 * 2, 2));

        }
        /// <summary>
        /// Writes the activation code as 16 dotted decimal fields, one byte each, to 576. It stops
        /// with a localized error if the pattern fails, if the field count is not 16, or if any
        /// field parses above 255.
        /// </summary>
        private void btn_txt_ActiveCode_write_Click(object sender, EventArgs e)
        {
            if (!Regex.IsMatch(this.txt_ActiveCode.Text, this.txt_ActiveCode.PatternString))
            {
                MelneBex.Forms.FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }

            try
            {
                string strCode = this.txt_ActiveCode.Text;
                // "1.2.3.4.5.6.7.8.9.10.11.12.13.14.15.16" splits into 16 fields and becomes the
                // bytes 1 to 16 in order. Fifteen or seventeen fields are rejected.
                string[] strArr = strCode.Split('.');
                if(strArr.Length != 16)
                {
                    MelneBex.Forms.FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                    return;
                }
                byte[] bbuf = new byte[16];
                int i = 0;
                int nVal = 0;
                foreach(string str in strArr)
                {
                    // A field that fails to parse leaves nVal at 0, and the byte is written as 0.
                    Int32.TryParse(str, out nVal);
                    if(nVal > 0xff)
                    {
                        MelneBex.Forms.FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                        return;
                    }
                    bbuf[i++] = (byte)nVal;
                }


                byte[] txbuf = Helper.WriteData(576, 16, 0x22, bbuf);
                
                SendByte(txbuf);
            }
            catch (Exception err)
            {
                MelneBex.Forms.FrmTips.ShowTipsError(this, err.Message.ToString());
            }
        }
        #endregion
        #region 恢复出厂设置
        /// <summary>
        /// Factory reset command with 42 as the first argument, 0 as the second and 0x51 as the
        /// third, carrying a zero ushort.
        /// </summary>
        private void btnReturnFSet_Click(object sender, EventArgs e)
        {
            ushort usData = 0;
            byte[] bdata = System.BitConverter.GetBytes(usData);
            byte[] txbuf = Helper.WriteData(42, 0, 0x51, bdata);//恢复出厂设置
            SendByte(txbuf);
        }
        #endregion
        #region 自动波特率
        /// <summary>
        /// Fills the port list and closes any open port. autoBrate_timer then steps through every port
        /// and baud rate pair, and GetSocId stops it once a board answers.
        /// </summary>
        private void btn_AutoBrate_Click(object sender, EventArgs e)
        {
            try
            {
                // Refreshes the port list through Search_port_Click first, then sets
                // bAutoBrate_flag so that GetSocId ends the scan, and bCheckAuthLevel so that
                // GetSocId goes on to log in and poll.
                Search_port_Click(null, null);
                this.bAutoBrate_flag = true;
                this.bCheckAuthLevel = true;
                iCurIndex = 0;
                cmb_port.Items.Clear();
                int iPort = 0;
                // The combo is rebuilt from the system's port names. With no ports, the progress
                // bar is hidden, a warning is shown and the timer is not started.
                string[] ports = System.IO.Ports.SerialPort.GetPortNames();
                if (ports.Length == 0)
                {
                    this.progressBar_AutoBRate.Visible = false;
                    MelneBex.Forms.FrmTips.ShowTipsWarning(this, MultiLanguage.GetTextMsg("err_noport").ToString() == "" ? "本机没有串口！" : MultiLanguage.GetTextMsg("err_noport").ToString());
                    return;
                }
                for (iPort = 0; iPort < ports.Length; iPort++)
                {
                    cmb_port.Items.Add(ports[iPort]);
                }
                // Closing is set before the port is closed. If a receive is in progress, Listening
                // keeps the loop pumping messages with DoEvents until it clears, and only then is
                // the port closed. Closing is reset to false only when the port was open.
                this.Closing = true;
                if (serialPort1.IsOpen)
                {
                    this.Closing = true;
                    while (this.Listening)
                        Application.DoEvents();
                    serialPort1.Close();
                    this.Closing = false;
                }
                // The scan length is ports times baud rates. For example, 3 ports and 5 baud
                // entries give 15 attempts.
                iAutoBrate_Total = this.cmb_port.Items.Count * this.cmb_botelv.Items.Count;
                System.Threading.Thread.Sleep(250);
                autoBrate_timer.Start();//开启定时器
            }
            catch
            {
                // On any exception, the port is still closed the same way and autoBrate_timer is
                // started regardless.
                this.Closing = true;
                if (serialPort1.IsOpen)
                {
                    this.Closing = true;
                    while (this.Listening)
                        Application.DoEvents();
                    serialPort1.Close();
                    this.Closing = false;
                }
                autoBrate_timer.Start();//开启定时器
            }
        }

        /// <summary>
        /// Shows progress as u16DataAdd / nBytesToRead * 12800 with no decimals. For example, 1 and
        /// 256 give 50, shown as "50%". Float division does not throw, so nBytesToRead = 0 shows an
        /// infinity or NaN instead.
        /// </summary>
        private void upd_fireware_progress_Tick(object sender, EventArgs e)
        {
            float val = 0;
            val = this.u16DataAdd;
            val /= this.nBytesToRead;
            val *= 12800;
            this.lbProcess.Text = val.ToString("f0") + "%";
        }
        #endregion

        #region 创建下一页上一页按钮 
        /// <summary>
        /// Jumps to log page 1. Like the next and previous handlers, it stops syslog_timer, resets
        /// the page captions, clears the grid and the counters iCurrNo and SendTryTimes, sets
        /// bSyslog_Response so the next tick can send, and restarts the timer.
        /// </summary>
        private void btnFirst_Click(object sender, EventArgs e)
        {
            bUploadSyslog = false;
                // This turns off WinForms cross-thread checks for every control in the process,
                // not just this form.
                System.Windows.Forms.Control.CheckForIllegalCrossThreadCalls = false;
                this.syslog_timer.Stop();
                StaticData.UNIT_CurrPageIndex = 1;
                // The caption reads "第N页" (page N), built from the current page index.
                gb_SystemLog.Text = "第" + Convert.ToUInt16(StaticData.UNIT_CurrPageIndex).ToString() + "页";
                txtLogPageIndex.Text = Convert.ToUInt16(StaticData.UNIT_CurrPageIndex).ToString();
                txtPageNum.Text = StaticData.UNIT_Page_Num.ToString();
                iTotalNum = StaticData.UNIT_Page_Num;
                dgv_syslog.Rows.Clear();
                txtLogCount.Text = "0";
                iCurrNo = 0;
                SendTryTimes = 0;
                bSyslog_Response = true;

                this.syslog_timer.Start();
        }

        /// <summary>
        /// Moves to the next log page. The index is incremented without comparing it to
        /// UNIT_Page_Num, and the paging state is reset the same way as in btnFirst_Click.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            StaticData.UNIT_CurrPageIndex++;
            System.Windows.Forms.Control.CheckForIllegalCrossThreadCalls = false;
            bUploadSyslog = false;
            this.syslog_timer.Stop();
            dgv_syslog.Rows.Clear();
            txtLogCount.Text = "0";
            gb_SystemLog.Text = "第" + StaticData.UNIT_CurrPageIndex.ToString() + "页";
            txtLogPageIndex.Text = StaticData.UNIT_CurrPageIndex.ToString();
            txtPageNum.Text = StaticData.UNIT_Page_Num.ToString();
            iCurrNo = 0;
            iTotalNum = StaticData.UNIT_Page_Num;
            SendTryTimes = 0;
            bSyslog_Response = true;
            this.syslog_timer.Start();

        }
        #endregion

        /// <summary>
        /// Moves to the previous log page, keeping the index at 1 or more. For example, page 1
        /// stays 1 and page 3 becomes 2. The paging state is then reset as in btnFirst_Click.
        /// </summary>
        private void btnPre_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.Control.CheckForIllegalCrossThreadCalls = false;
            bUploadSyslog = false;
            this.syslog_timer.Stop();
            if (StaticData.UNIT_CurrPageIndex > 1)
            {
                StaticData.UNIT_CurrPageIndex--;
            }
            else
            {
                StaticData.UNIT_CurrPageIndex = 1;
            }
            gb_SystemLog.Text = "第" + StaticData.UNIT_CurrPageIndex.ToString() + "页";
            txtLogPageIndex.Text = StaticData.UNIT_CurrPageIndex.ToString();
            txtPageNum.Text = StaticData.UNIT_Page_Num.ToString();
            dgv_syslog.Rows.Clear();
            txtLogCount.Text = "0";
            iCurrNo = 0;
            iTotalNum = StaticData.UNIT_Page_Num;
            SendTryTimes = 0;
            bSyslog_Response = true;
            this.syslog_timer.Start();
        }
    }
}
