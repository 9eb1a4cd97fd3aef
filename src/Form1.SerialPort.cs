/*
 * Talks to the board over the serial port. Opening the port sends an ID read, send_bms_timer2
 * polls live data, and receive_timer2 moves incoming bytes into receiveBuffer, cuts them into
 * CRC-checked frames and passes each one by its reply type to a handler. The open/close path and
 * the receive tick share the Closing and Listening flags, so closing waits until a tick that is
 * already running has finished reading. Every send goes through one lock. The file also keeps a
 * per-board XML status file in the program directory.
 */
using AntUserControl;
using GMap.NET.WindowsForms;
using MelneBex.Forms;
using MelneBex.model;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;

namespace MelneBex
{
    public partial class Form1 : Form
    {
        #region 串口与连接状态
        private SynchronizationContext m_SyncContext;
        /// <summary>
        /// Hides Form.Closing with new. While it is set, receive_timer2_Tick returns without
        /// touching the port.
        /// </summary>
        private new bool Closing;//正在关闭串口
        /// <summary>
        /// Set for the length of a receive tick, so the close path can wait it out.
        /// </summary>
        private bool Listening;//正在处理接收数据
        private bool bAutoBrate_flag;
        private bool bCheckAuthLevel;
        private int iCurIndex;
        private int iAutoBrateFindTimes;
        private int iAutoBrate_Total;
        private int Uint32BaudRate;
        private int gStatusImageIndex;
        private List<RegisterData> g_listCellStatus;
        private System.Windows.Forms.Timer send_bms_timer2;
        private string strPassword5 = "";
        /// <summary>
        /// Bytes read from the port but not yet cut into frames. Only the receive tick and the
        /// close path change it.
        /// </summary>
        private readonly List<byte> receiveBuffer = new List<byte>();
        /// <summary>
        /// Serialises writes so two frames never interleave on the wire.
        /// </summary>
        private readonly object sendLock = new object();
        #endregion

        #region 批量设置
        private bool bBatchWrite;
        private int BatchStatus;
        private int iBatchFun;
        private int iBatchWaitTime;
        private byte[] BatchWriteDataBuf;
        private byte[] BatchRetDataBuf;
        private byte[] bytewriteDycs;
        private byte[] bytewriteWdcs;
        private byte[] bytewriteDlcs;
        private byte[] bytewriteJhcs;
        private byte[] bytewriteDcbcs;
        private byte[] bytewriteXtcs;
        private byte[] bytewriteQtcs;
        private byte[] bytewriteCjcs;
        #endregion

        #region 系统日志
        private bool bUploadSyslog;
        private int bNeedRequestSyslog;
        private ushort iCurrNo;
        private int iTotalNum;
        private int SendTryTimes;
        #endregion

        #region GPRS与固件升级
        private GprsDataModel gprsData;
        private GMapOverlay markersOverlay;
        private long i32BinFileLength;
        private ushort u16UpdFirewareRequestCircleTimes;
        private ProgressForm progressForm;
        #endregion

        public Form1()
        {
            InitializeComponent();
            // The constructor runs on the UI thread, so this context later lets DispatchFrame post
            // results back to that thread.
            m_SyncContext = SynchronizationContext.Current;
            UART3_BUF_PARAM = new ushort[1024];
            listUploadSyslog = new List<Pack_SysLog>();
            g_listCellStatus = new List<RegisterData>();
            gprsData = new GprsDataModel();
            markersOverlay = new GMapOverlay("markers");
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            // Fills and selects the port list before anything reads cmb_port.
            Search_port_Click(null, null);
            cmb_botelv.SelectedIndex = 0;
            if (MultiLanguage.GetDefaultLanguage() == "English")
            {
                rbEnglish.Checked = true;
            }
            else
            {
                rbChineseSimplified.Checked = true;
            }
            InitGMapForm();
            InitGprsDataForm();
            strPassword5 = Helper.GetAppConfig("PwdAuthLv5");
            TextBoxRegex[] authBoxes = { txt_lv1Auth, txt_lv2Auth, txt_lv3Auth, txt_lv4Auth, txt_lv5Auth };
            for (int i = 0; i < authBoxes.Length; i++)
            {
                // A key missing from App.config comes back as "" from GetAppConfig, and then the
                // box keeps its designer text.
                string stored = Helper.GetAppConfig("PwdAuthLv" + (i + 1));
                if (stored != "")
                {
                    authBoxes[i].Text = stored;
                }
            }
            // Runs for the whole session. Each tick returns at once while the port is closed.
            receive_timer2.Start();
        }

        /// <summary>
        /// 发送一帧；串口未打开或帧为空时不发送
        /// </summary>
        private void SendByte(byte[] frame)
        {
            if (frame == null)
                return;
            lock (sendLock)
            {
                // IsOpen is checked inside the lock so that a close between the check and the
                // write is less likely to be reached.
                if (serialPort1.IsOpen)
                {
                    serialPort1.Write(frame, 0, frame.Length);
                }
            }
        }

        private void Search_port_Click(object sender, EventArgs e)
        {
            cmb_port.Items.Clear();
            cmb_port.Items.AddRange(SerialPort.GetPortNames());
            if (cmb_port.Items.Count > 0)
            {
                cmb_port.SelectedIndex = 0;
            }
        }

        private void Open_port_Click(object sender, EventArgs e)
        {
            if (!serialPort1.IsOpen)
            {
                try
                {
                    // Any baud text that is not a number makes int.Parse throw, and it gets the
                    // same error tip as a failed Open.
                    Uint32BaudRate = int.Parse(cmb_botelv.Text);
                    serialPort1.PortName = cmb_port.Text;
                    serialPort1.BaudRate = Uint32BaudRate;
                    serialPort1.Open();
                }
                catch (Exception)
                {
                    FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("err_port_open").ToString() == "" ? "串口打开失败！" : MultiLanguage.GetTextMsg("err_port_open").ToString());
                    return;
                }
                // Set before the ID request goes out, so the flag is already in place when the
                // reply arrives and the connection is finished.
                bCheckAuthLevel = true;
                SendByte(Helper.ReadData(0, 12, 4));//读取ID，应答后完成连接
                return;
            }
            Closing = true;
            // Pumps messages until a receive tick that is already running clears Listening, so the
            // port is not closed under serialPort1.Read.
            while (Listening)
                Application.DoEvents();
            if (send_bms_timer2 != null)
                send_bms_timer2.Stop();
            serialPort1.Close();
            // Drops any partial frame so it cannot join the first bytes of the next session.
            receiveBuffer.Clear();
            Closing = false;
            Open_port.Text = MultiLanguage.GetTextMsg("txt_open_port").ToString() == "" ? "打开串口" : MultiLanguage.GetTextMsg("txt_open_port").ToString();
            btn_AutoBrate.Enabled = true;
            Search_port.Enabled = true;
            cmb_botelv.Enabled = true;
            cmb_port.Enabled = true;
            CurrentAuthLevel = "";
            ClearFormShowInfo();
            UpdConnectStatus(3);
        }

        /// <summary>
        /// 实时数据轮询
        /// </summary>
        private void send_bms_timer2_Tick(object sender, EventArgs e)
        {
            if (!serialPort1.IsOpen)
                return;
            // Asks for 0xBE = 190 bytes from address 0, the size GetRegisterData needs; the reply
            // comes back as type 0x11.
            SendByte(Helper.ReadData(0, 0xBE, 1));
            if (tabControl1.SelectedIndex == 9)
                SendByte(Helper.ReadData(0, 96, 6));
            UpdConnectStatus(1);
        }

        /// <summary>
        /// 轮询接收：收集字节，按 7E A1 … CRC … AA 55 分帧，CRC 不符的帧丢弃，每帧按类型交给处理方法
        /// </summary>
        private void receive_timer2_Tick(object sender, EventArgs e)
        {
            if (Closing || !serialPort1.IsOpen)
                return;
            Listening = true;
            try
            {
                int count = serialPort1.BytesToRead;
                if (count > 0)
                {
                    byte[] chunk = new byte[count];
                    // Read may return fewer bytes than BytesToRead reported, so count is replaced
                    // with the number actually read.
                    count = serialPort1.Read(chunk, 0, count);
                    for (int i = 0; i < count; i++)
                        receiveBuffer.Add(chunk[i]);
                }
                byte[] frame;
                // Drains every complete frame now in the buffer, not just one per tick.
                while ((frame = NextFrame()) != null)
                {
                    DispatchFrame(frame);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                Listening = false;
            }
        }

        /// <summary>
        /// 从接收缓冲取出下一个完整且校验正确的帧，复制到 512 字节的缓冲中；没有完整帧时返回 null
        /// </summary>
        private byte[] NextFrame()
        {
            // 10 bytes is the shortest frame, a header plus CRC and trailer with len 0.
            while (receiveBuffer.Count >= 10)
            {
                // Resynchronises one byte at a time until the buffer starts with 7E A1.
                if (receiveBuffer[0] != 0x7E || receiveBuffer[1] != 0xA1)
                {
                    receiveBuffer.RemoveAt(0);
                    continue;
                }
                // The frame length comes from the len byte; for example, len 190 gives a 200-byte
                // frame.
                int total = 10 + receiveBuffer[5];
                if (receiveBuffer.Count < total)
                    return null;
                byte[] frame = receiveBuffer.GetRange(0, total).ToArray();
                // Covers bytes 1 to the end of the data, which is 5 + len bytes; the CRC is stored
                // high byte first.
                ushort crc = Helper.CheckCrc16(frame, 1, total - 5);
                if (frame[total - 4] != (byte)(crc >> 8) || frame[total - 3] != (byte)crc || frame[total - 2] != 0xAA || frame[total - 1] != 0x55)
                {
                    // Only the first byte is dropped, so a real header inside the rejected bytes
                    // can still be found.
                    receiveBuffer.RemoveAt(0);
                    continue;
                }
                receiveBuffer.RemoveRange(0, total);
                // Handlers get a fixed 512-byte buffer, zero past the frame; the longest frame, 10
                // + 255 = 265 bytes, fits.
                byte[] buf = new byte[512];
                Array.Copy(frame, buf, total);
                return buf;
            }
            return null;
        }

        private void DispatchFrame(byte[] buf)
        {
            // Types not listed here are dropped without notice.
            switch (buf[2])
            {
                case 0x11:
                    RegisterData rg = Helper.GetRegisterData(buf);
                    if (rg != null)
                        ThreadProcSafePost(rg);
                    break;
                case 0x12:
                    ShowBatteryParams(buf);
                    break;
                case 0x42:
                    // The 0x42 echo of a parameter write is kept for the batch write and also
                    // shown like a 0x12 reply.
                    BatchRetDataBuf = buf;
                    ShowBatteryParams(buf);
                    break;
                case 0x46:
                    BatchRetDataBuf = buf;
                    break;
                case 0x13:
                    // The same reply type serves two flows, and bUploadSyslog decides which
                    // handler reads it.
                    if (bUploadSyslog)
                        UploadSysLogResponse(buf);
                    else
                        GetSysLogResponse(buf);
                    break;
                case 0x14:
                    GetSocId(buf);
                    break;
                case 0x15:
                    PackSysInfoResponse(buf);
                    break;
                case 0x16:
                    ShowGprsInfo(buf);
                    break;
                case 0x17:
                    // The settings are parsed on this thread, then the UI update is posted through
                    // the context captured in the constructor.
                    m_SyncContext.Post(UpdGprsParamsUI, AntProtocol_RxBufGprsParam(buf));
                    break;
                case 0x43:
                    CheckAuth(buf);
                    break;
                case 0x61:
                    ErrorMsg(buf);
                    break;
                case 0x62:
                case 0x64:
                case 0x65:
                    UpdateFirmware(buf, buf[2]);
                    break;
            }
        }

        /// <summary>
        /// 以板子ID命名的实时状态文件（程序目录下），不存在时创建
        /// </summary>
        private void CreateRealTimeStatusFile(string id)
        {
            string path = RealTimeStatusFilePath(id);
            // An existing file is left untouched.
            if (!DirFile.IsExistFile(path))
            {
                new XDocument(new XElement("RealTimeStatus", new XAttribute("ID", id))).Save(path);
            }
        }

        /// <summary>
        /// 写入板子当前状态：ID、连接时间、串口、波特率、权限等级
        /// </summary>
        private void WriteRealtimeStatusXMLFile(string id)
        {
            // Rewrites the whole file on each call, with the local time of the call.
            new XDocument(new XElement("RealTimeStatus",
                new XAttribute("ID", id),
                new XElement("Time", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")),
                new XElement("Port", serialPort1.PortName),
                new XElement("BaudRate", serialPort1.BaudRate),
                new XElement("AuthLevel", CurrentAuthLevel ?? ""),
                new XElement("Status", tts_conect_status.Text))).Save(RealTimeStatusFilePath(id));
        }

        private static string RealTimeStatusFilePath(string id)
        {
            // Builds the path from the exe directory, so the file name depends only on the board
            // ID.
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RealTimeStatus_" + id + ".xml");
        }
    }
}
