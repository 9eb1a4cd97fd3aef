/*
 * Turns reply frames from the device into screen updates. GPRS frames fill the GPRS text boxes and
 * drop a marker on the map. Parameter frames are unpacked into little-endian 16-bit words, stored
 * in UART3_BUF_PARAM and posted to UpdParamsUI. Status replies in ErrorMsg become tips,
 * batch-write results and firmware-upgrade state. Control updates go through Invoke or
 * m_SyncContext.Post so they run on the UI thread whichever thread delivers the reply. Form fields
 * bBatchWrite, BatchStatus and iBatchFun record batch-write outcomes, while fireware_upd_status,
 * upd_fireware_timer and progressForm track a firmware upgrade.
 */
using MelneBex.model;
using System;
using System.Linq;
using System.Net.Http;
using System.Web;

using System.Windows;
using System.Windows.Forms;
using GMap.NET;
using GMap.NET.MapProviders;
using GMap.NET.WindowsForms;
using GMap.NET.WindowsForms.Markers;

namespace MelneBex
{
    using MelneBex.Forms;
    using NPOI.SS.Formula.Functions;
    using Newtonsoft.Json;

    public partial class Form1 : Form
    {
        #region
        #region
        /// <summary>
        /// Parses a GPRS frame and shows it. Any exception from parsing or from the UI update is
        /// caught and discarded, so a bad frame leaves the previous values on screen.
        /// </summary>
        private void ShowGprsInfo(byte[] dataBuff)
        {
            try
            {
                // A null buffer shows nothing.
                if (dataBuff != null)
                {
                    
                    // The frame is parsed on the calling thread, so only the control updates below
                    // need marshalling.
                    GprsInfoModel gprsDataInfo = ResponseGprsInfo(dataBuff);//显示详细信息

                    // Invoke blocks until the UI thread has applied every text box and map change.
                    this.Invoke(new Action(() =>
                    {
                        //采集点数据显示
                        txt_GPRS_Waring.Text = gprsDataInfo.WarningMark.ToString();
                        txt_gprs_status.Text = gprsDataInfo.StatusMark.ToString();
                        txt_gprs_4GSignalIntensity.Text = gprsDataInfo.gprs_4GSignalIntensity.ToString();
                        txt_gprs_SatelliteCnt.Text = gprsDataInfo.gprs_SatelliteCnt.ToString();
                        txt_gprs_SimNumber.Text = gprsDataInfo.gprs_SimNumber.ToString();
                        txt_gprs_IMSINumber.Text = gprsDataInfo.gprs_IMSINumber.ToString();
                        txt_gprs_IMEINumber.Text = gprsDataInfo.gprs_IMEINumber.ToString();
                        // Latitude and longitude arrive as integers scaled by 10,000,000 and are
                        // shown to three decimals, e.g. 314159265 becomes 31.4159265, shown as
                        // "31.416".
                        txt_gprs_latitude.Text = (gprsDataInfo.Gprs_Latitude * 1.0 / 10000000).ToString("f3");  //纬度
                        txt_gprs_longitude.Text = (gprsDataInfo.Gprs_Longitude * 1.0 / 10000000).ToString("f3"); //经度
                        txt_gprs_height.Text = gprsDataInfo.Gprs_Height + " m"; //高度
                        txt_gprs_speed.Text = gprsDataInfo.Speed + " KM/H"; //速度
                        txt_gprs_direction.Text = gprsDataInfo.Direction + ""; //方向
                        txt_gprs_mileage.Text = gprsDataInfo.Mileage + " KM"; //里程
                        // Month, day, hour, minute and second are zero-padded to two digits, e.g.
                        // month 3 shows as "03", giving a sortable "yyyy-MM-dd HH:mm:ss" style
                        // text.
                        string str_date = gprsDataInfo.Year + "-" + gprsDataInfo.Month.ToString().PadLeft(2, '0') + "-" + gprsDataInfo.Day.ToString().PadLeft(2, '0');
                        str_date += " " + gprsDataInfo.Hour.ToString().PadLeft(2, '0') + ":" + gprsDataInfo.Minute.ToString().PadLeft(2, '0') + ":" + gprsDataInfo.Second.ToString().PadLeft(2, '0');
                        txt_gprs_datetime.Text = str_date;

                        //显示地图
                        mapControl1.Position = new PointLatLng(gprsDataInfo.Gprs_Latitude * 1.0 / 10000000, gprsDataInfo.Gprs_Longitude * 1.0 / 10000000);
                        // A new marker is added on every frame and the overlay is not cleared
                        // here, so the track of past positions builds up on the map.
                        GMarkerGoogle marker = new GMarkerGoogle(mapControl1.Position, GMarkerGoogleType.red_small);//添加一个标记。
                        markersOverlay.Markers.Add(marker);

                        GPoint gPoint = mapControl1.FromLatLngToLocal(mapControl1.Position);
                        long _mouseCurX = gPoint.X;
                        long _mouseCurY = gPoint.Y;


                    }));

                }
            }
            catch
            {

            }
        }
        #endregion

        /// <summary>
        /// Blanks the voltage threshold boxes and the Batch boxes so that a new read shows only the
        /// values the device returns. Touches controls directly, so it must run on the UI thread.
        /// </summary>
        private void ClearDycsText()
        {
            //电池 测量类
            txt_CELL_OV_Protect.Text = "";
            txt_CELL_OV_Recover.Text = "";
            txt_CELL_OV2_Protect.Text = "";
            txt_CELL_OV2_Recover.Text = "";
            txt_PACK_OV_Protect.Text = "";
            txt_PACK_OV_Recover.Text = "";
            txt_CELL_UV_Protect.Text = "";
            txt_CELL_UV_Recover.Text = "";
            txt_CELL_UV2_Protect.Text = "";
            txt_CELL_UV2_Recover.Text = "";
            txt_PACK_UV_Protect.Text = "";
            txt_PACK_UV_Recover.Text = "";
            txt_CELL_Voltaget_Difference_Protec.Text = "";
            txt_CELL_Voltaget_Difference_Recover.Text = "";
            txt_CELL_OV_Warning.Text = "";
            txt_CELL_OV_Warning_Recover.Text = "";
            txt_PACK_OV_Warning.Text = "";
            txt_PACK_OV_Warning_Recover.Text = "";
            txt_CELL_UV_Warning.Text = "";
            txt_CELL_UV_Warning_Recover.Text = "";
            txt_PACK_UV_Warning.Text = "";
            txt_PACK_UV_Warning_Recover.Text = "";
            txt_CELL_Voltaget_Difference_Warning.Text = "";
            txt_CELL_Voltaget_Difference_Warning_Recover.Text = "";




            //电池 温度类
            txtBatchDTGYBH.Text = "";
            txtBatchDTGYHF.Text = "";
            txtBatchEJGYBH.Text = "";
            txtBatchEJGYHF.Text = "";
            txtBatchZYGYBH.Text = "";
            txtBatchZYGYHF.Text = "";

            txtBatchDTQYBH.Text = "";
            txtBatchDTQYHF.Text = "";
            txtBatchEJQYBH.Text = "";
            txtBatchEJQYHF.Text = "";
            txtBatchZYQYBH.Text = "";
            txtBatchZYQYHF.Text = "";

            txtBatchDTYCBH.Text = "";
            txtBatchDTYCHF.Text = "";

            txtBatchDTGYGJ.Text = "";
            txtBatchDTGYGJHF.Text = "";
            txtBatchZYGYGJ.Text = "";
            txtBatchZYGYGJHF.Text = "";

            txtBatchDTYQGJ.Text = "";
            txtBatchDTQYGJHF.Text = "";
            txtBatchZYQYGJ.Text = "";
            txtBatchZYQYGJHF.Text = "";

            txtBatchDTYCGJ.Text = "";
            txtBatchDTYCGJHF.Text = "";
        }

        /// <summary>
        /// Clears the fields first and then sends the read request. The reply is handled later by
        /// the parameter-frame path, which refills the boxes.
        /// </summary>
        private void btn_dy_All_read_Click(object sender, EventArgs e)
        {
            // Invoke is synchronous, so the boxes are empty before the request goes out and no
            // reply can be overwritten by the clear.
            this.Invoke(new Action(() =>
            {
                ClearDycsText();
            }));

            // The request bytes come from Helper.ReadData with these arguments, and SendByte
            // transmits them.
            SendByte(Helper.ReadData(0x00, 0x34, 2));
        }

        /// <summary>
        /// Unpacks a parameter reply of type 0x12 or 0x42 into words. It writes them straight into
        /// UART3_BUF_PARAM and also returns them with their start index and count. Any other type
        /// returns a Pack_ParamInfo with MsgData not assigned.
        /// </summary>
        public Pack_ParamInfo AntProtocol_RxBufParam(byte[] dataBuf)
        {
            Pack_ParamInfo rtn_paramInfo = new Pack_ParamInfo();
            ushort[] buffer = new ushort[256];

            UInt32 timeStamp = dataBuf[13];

            // Byte 2 holds the frame type; only these two values are parsed.
            if (dataBuf[2] == 0x12 || dataBuf[2] == 0x42)
            {
                rtn_paramInfo.MsgType = 2;

                // Bytes 3 (low) and 4 (high) form the byte address of the first parameter, and
                // byte 5 is the payload length in bytes.
                ushort add = dataBuf[4];
                add = (ushort)((add << 8) + dataBuf[3]);
                byte len = dataBuf[5];
               
                // The byte address becomes a word index, e.g. address 0x0034 (52) gives StartPoint
                // 26.
                rtn_paramInfo.StartPoint = (int)Math.Ceiling(add / 2.0);
                // Payload words start at byte 6, low byte first. With add 52 and len 4, bytes 6-7
                // go to UART3_BUF_PARAM[26] and bytes 8-9 go to UART3_BUF_PARAM[27]. len is at
                // most 255, so buffer index i/2 stays below 128, inside the 256-word buffer.
                for (int i = 0; i < len; i += 2)
                {
                    ushort temp = dataBuf[i + 7];
                    temp <<= 8;
                    temp += dataBuf[i + 6];
                    UART3_BUF_PARAM[(i + add) / 2] = temp;
                    buffer[i / 2] = temp;
                }

                // DataCnt is the byte length halved, e.g. 4 bytes give 2 words.
                rtn_paramInfo.DataCnt =  len/2;
                rtn_paramInfo.MsgData = buffer;
            }

            // A fresh buffer is allocated per call, so a returned MsgData is not overwritten by
            // later frames.
            return rtn_paramInfo;
        }

        /// <summary>
        /// This is the same parse as AntProtocol_RxBufParam, but it accepts only type 0x17.
        /// </summary>
        public Pack_ParamInfo AntProtocol_RxBufGprsParam(byte[] dataBuf)
        {
            Pack_ParamInfo rtn_paramInfo = new Pack_ParamInfo();
            ushort[] buffer = new ushort[256];
            // Frame type 0x17 only.
            if (dataBuf[2] == 0x17)
            {
                rtn_paramInfo.MsgType = 2;

                ushort add = dataBuf[4];
                add = (ushort)((add << 8) + dataBuf[3]);
                byte len = dataBuf[5];
                // Integer division rounds the word index down. For even addresses this matches the
                // ceiling used in AntProtocol_RxBufParam, e.g. address 52 gives 26 in both.
                rtn_paramInfo.StartPoint = add / 2;
                for (int i = 0; i < len; i += 2)
                {
                    ushort temp = dataBuf[i + 7];
                    temp <<= 8;
                    temp += dataBuf[i + 6];
                    UART3_BUF_PARAM[(i + add) / 2] = temp;
                    buffer[i / 2] = temp;
                }
                rtn_paramInfo.DataCnt = len / 2;
                rtn_paramInfo.MsgData = buffer;
            }
            return rtn_paramInfo;
        }

        /// <summary>
        /// 批量设置,判断返回和写入是否相等
        /// </summary>
        /// <param name="retBuff">返回</param>
        /// <param name="writeBuff">写入</param>
        /// <returns></returns>
        private bool CheckWriteAndRetBuf(Byte[] retBuff, Byte[] writeBuff)
        {
            // Compares a batch write request with the device's reply to decide whether the write
            // was echoed back unchanged.
            bool bret = false;

            // Missing buffers, or buffers shorter than 10 bytes, count as a mismatch.
            if (retBuff == null || writeBuff == null)
                return false;
            if (retBuff.Length < 10 || writeBuff.Length < 10)
                return false;
            int index = 3;
            // The reply must be at least 4 bytes longer than the request, otherwise the comparison
            // fails outright.
            if (writeBuff.Length > retBuff.Length - 4)
                return false;


            // Only bytes from index 3 up to writeBuff.Length - 5 are compared. The first three
            // bytes and the last four are skipped, e.g. a 12-byte request compares indices 3 to 7.
            for (index = 3; index < writeBuff.Length - 4; index++)
            {
                if (retBuff[index] == writeBuff[index])
                {
                }
                else
                {
                    bret = false;
                    break;
                }
            }
            // The loop reaches the end index only if no byte differed. A break on a mismatch
            // leaves index lower, so the result stays false.
            if (index == writeBuff.Length - 4)
                bret = true;

            return bret;
        }

        /// <summary>
        /// Handles a status reply whose code is in byte 3. Each code gets its text from
        /// AntDict.ErrorType, or else from MultiLanguage, or else from a built-in default. Codes
        /// not listed here, and a null buffer, do nothing.
        /// </summary>
        private void ErrorMsg(Byte[] retBuff2)
        {
            Byte iret = 0;
            int scale = 1;
            string tip = "";
            string result = "";
            ushort minValue = 0;
            int maxValue = 0;

            ushort readWriteIndex = 0;
            if (retBuff2 != null)
            {
                result = "";
                tip = "";
                // Under batch write, failure codes set BatchStatus to -1 instead of only showing a
                // tip, and the success codes 0x00 and 0x0a verify the echo before moving on.
                iret = retBuff2[3];
                switch (iret)
                {
                    case 0x00:

                        // AntDict.ErrorType takes priority. The localized text is used only when
                        // the code has no entry there.
                        if (AntDict.ErrorType.ContainsKey(iret))
                            result = AntDict.ErrorType[iret];
                        else
                            result = MultiLanguage.GetTextMsg("result_sucess").ToString() == "" ? "操作成功" : MultiLanguage.GetTextMsg("result_sucess").ToString();
                        tip = result;
                        // In batch mode success is silent. BatchStatus 1 and the incremented
                        // iBatchFun mark the step as done, but only if the reply echoes the
                        // written bytes.
                        if (bBatchWrite)
                        {
                             
                            // BatchRetDataBuf and BatchWriteDataBuf are form fields, so they must
                            // already hold this step's reply and request when the status arrives.
                            if(CheckWriteAndRetBuf(BatchRetDataBuf,BatchWriteDataBuf))
                            {
                                BatchStatus = 1;// 批量设置成功                               
                                iBatchFun = iBatchFun + 1;
                            }
                            else
                            {
                                BatchStatus = -1;// 批量设置失败                              
                            }                            
                        }
                        else
                        {
                            this.Invoke(new Action(() =>
                            {
                                FrmTips.ShowTipsSuccess(this, tip);
                            }));
                        }
                        break;
                    // Code 0x01 is an error. It stops the firmware timer and clears bUploadSyslog
                    // before showing anything.
                    case 0x01:
                        upd_fireware_timer.Stop();
                        bUploadSyslog = false;
                        if (AntDict.ErrorType.ContainsKey(iret))
                            result = AntDict.ErrorType[iret];
                        else
                            result = MultiLanguage.GetTextMsg("result_err").ToString() == "" ? "未知错误" : MultiLanguage.GetTextMsg("result_err").ToString();
                        if (bBatchWrite)
                            BatchStatus = -1;// 批量设置失败  
                        tip = result;
                        this.Invoke(new Action(() =>
                        {
                            // The error tip appears at the mouse position for 1500 ms.
                            FrmTips.ShowTips(this, tip, 1500, false, System.Drawing.ContentAlignment.TopLeft, new System.Drawing.Point(Control.MousePosition.X, Control.MousePosition.Y), TipsSizeMode.Small, null, TipsState.Error);
                        }));
                        // If the firmware upgrade was already marked ERR, the failure message is
                        // shown as well and the progress window is closed.
                        if (fireware_upd_status == Ant.Fireware_UpdStatus.ERR)
                        {
                            this.Invoke(new Action(() =>
                            {
                                FrmTips.ShowTipsError(this, "固件升级失败！");
                                if (progressForm != null)
                                {
                                    progressForm.Close();
                                }
                            }));
                        }
                        break;
                    case 0x02://输入值小于最小值				
                        if (bBatchWrite)
                            BatchStatus = -1;// 批量设置失败  
                        if (AntDict.ErrorType.ContainsKey(iret))
                            result = AntDict.ErrorType[iret];
                        else
                            result = MultiLanguage.GetTextMsg("result_err").ToString() == "" ? "未知错误" : MultiLanguage.GetTextMsg("result_err").ToString();
                        // minValue and readWriteIndex are both read from bytes 6-7, so they hold
                        // the same value, a parameter byte address. maxValue is read from bytes
                        // 8-9 and is the limit that gets displayed.
                        minValue = retBuff2[7];
                        minValue <<= 8;
                        minValue += retBuff2[6];
                        readWriteIndex = retBuff2[7];
                        readWriteIndex = (ushort)((readWriteIndex << 8) + retBuff2[6]);
                        maxValue = retBuff2[9];
                        maxValue = (ushort)((maxValue << 8) + retBuff2[8]);
                        // The scale comes from column 1 of the ParamList row for that address. A
                        // parse failure gives 0, and 0 or a negative value is replaced by 1 so the
                        // division below cannot be by zero.
                        Int32.TryParse(StaticData.ParamList[readWriteIndex / 2, 1], out scale);
                        if (scale <= 0)
                        {
                            scale = 1;
                        }
                        if (minValue >= 0)
                        {
                            // Column 0 of the ParamList row gives the parameter name. For even
                            // addresses, the ceiling of address/2 is the same row as address/2.
                            tip = StaticData.ParamList[(int)Math.Ceiling(minValue / 2.0), 0];
                        }
                        tip = tip + " " + result + "," + (MultiLanguage.GetTextMsg("result_minvalue").ToString() == "" ? "当前允许最小值为" : MultiLanguage.GetTextMsg("result_minvalue").ToString());
                        // The limit is shown divided by the scale, e.g. a raw 2500 with scale 100
                        // shows as 【25.000】.
                        tip = tip + "【" + (Convert.ToDecimal(maxValue) / scale).ToString("f3") + "】";
                        this.Invoke(new Action(() =>
                        {
                            FrmTips.ShowTipsError(this, tip);
                        }));
                        break;
                    case 0x03://输入值大于最大值				
                        if (bBatchWrite)
                            BatchStatus = -1;// 批量设置失败   
                        if (AntDict.ErrorType.ContainsKey(iret))
                            result = AntDict.ErrorType[iret];
                        else
                            result = MultiLanguage.GetTextMsg("result_err").ToString() == "" ? "未知错误" : MultiLanguage.GetTextMsg("result_err").ToString();
                        // Same decoding as code 0x02. Only the message text differs.
                        minValue = retBuff2[7];
                        minValue = (ushort)((minValue << 8) + retBuff2[6]);
                        readWriteIndex = retBuff2[7];
                        readWriteIndex = (ushort)((readWriteIndex << 8) + retBuff2[6]);

                        maxValue = retBuff2[9];
                        maxValue = (maxValue << 8) + retBuff2[8];
                        Int32.TryParse(StaticData.ParamList[readWriteIndex / 2, 1], out scale);
                        if (scale <= 0)
                        {
                            scale = 1;
                        }
                        if (minValue >= 0)
                        {
                            tip = StaticData.ParamList[(int)Math.Ceiling(minValue / 2.0), 0];
                        }
                        tip = tip + " " + result + "," + (MultiLanguage.GetTextMsg("result_maxvalue").ToString() == "" ? "当前允许最大值为" : MultiLanguage.GetTextMsg("result_maxvalue").ToString());
                        tip = tip + "【" + (Convert.ToDecimal(maxValue) / scale).ToString("f3") + "】";

                        this.Invoke(new Action(() =>
                        {
                            FrmTips.ShowTipsError(this, tip);
                        }));
                        break;
                    // Codes 0x04 and 0x05 mark a batch failure and show the error text, with no
                    // parameter details.
                    case 0x04://请求参数不支持的地址					
                        if (bBatchWrite)
                            BatchStatus = -1;// 批量设置失败   
                        if (AntDict.ErrorType.ContainsKey(iret))
                            result = AntDict.ErrorType[iret];
                        else
                            result = MultiLanguage.GetTextMsg("result_err").ToString() == "" ? "未知错误" : MultiLanguage.GetTextMsg("result_err").ToString();
                        tip = result;
                        this.Invoke(new Action(() =>
                        {
                            FrmTips.ShowTipsError(this, tip);
                        }));
                        break;
                    case 0x05://请求参数数据长度大于BMS支持的数据长度						
                        if (bBatchWrite)
                            BatchStatus = -1;// 批量设置失败   
                        if (AntDict.ErrorType.ContainsKey(iret))
                            result = AntDict.ErrorType[iret];
                        else
                            result = MultiLanguage.GetTextMsg("result_err").ToString() == "" ? "未知错误" : MultiLanguage.GetTextMsg("result_err").ToString();
                        tip = result;
                        this.Invoke(new Action(() =>
                        {
                            FrmTips.ShowTipsError(this, tip);
                        }));
                        break;
                    // Codes 0x06, 0x07 and 0x10 set the firmware status to OK, close the progress
                    // window if it is open, and show the text as a success tip.
                    case 0x06:
                        if (bBatchWrite)
                            BatchStatus = -1;// 批量设置失败   
                        if (AntDict.ErrorType.ContainsKey(iret))
                            result = AntDict.ErrorType[iret];
                        else
                            result = MultiLanguage.GetTextMsg("result_err").ToString() == "" ? "未知错误" : MultiLanguage.GetTextMsg("result_err").ToString();

                        // This is set before the UI call, so the status is already updated when
                        // the tip appears.
                        fireware_upd_status = Ant.Fireware_UpdStatus.OK;
                        tip = result;

                        this.Invoke(new Action(() =>
                        {
                            if (progressForm != null)
                            {
                                progressForm.Close();
                            }

                            FrmTips.ShowTipsSuccess(this, tip);
                        }));

                        break;
                    case 0x07:
                        if (bBatchWrite)
                            BatchStatus = -1;// 批量设置失败
                        if (AntDict.ErrorType.ContainsKey(iret))
                            result = AntDict.ErrorType[iret];
                        else
                            result = MultiLanguage.GetTextMsg("result_err").ToString() == "" ? "未知错误" : MultiLanguage.GetTextMsg("result_err").ToString();

                        fireware_upd_status = Ant.Fireware_UpdStatus.OK;
                        tip = result;
                        this.Invoke(new Action(() =>
                        {
                            if (progressForm != null)
                            {
                                progressForm.Close();
                            }
                            FrmTips.ShowTipsSuccess(this, tip);
                        }));
                        break;
                    // Codes 0x08, 0x09 and 0x11 also stop the firmware timer and set the status to
                    // OK, but they show the text as an error tip.
                    case 0x08:
                        if (bBatchWrite)
                            BatchStatus = -1;// 批量设置失败  
                        if (AntDict.ErrorType.ContainsKey(iret))
                            result = AntDict.ErrorType[iret];
                        else
                            result = MultiLanguage.GetTextMsg("result_err").ToString() == "" ? "未知错误" : MultiLanguage.GetTextMsg("result_err").ToString();
                        upd_fireware_timer.Stop();
                        fireware_upd_status = Ant.Fireware_UpdStatus.OK;
                        tip = result;
                        this.Invoke(new Action(() =>
                        {
                            if (progressForm != null)
                            {
                                progressForm.Close();
                            }
                            FrmTips.ShowTipsError(this, tip);
                        }));
                        break;
                    case 0X09:
                        if (bBatchWrite)
                            BatchStatus = -1;// 批量设置失败  
                        if (AntDict.ErrorType.ContainsKey(iret))
                            result = AntDict.ErrorType[iret];
                        else
                            result = MultiLanguage.GetTextMsg("result_err").ToString() == "" ? "未知错误" : MultiLanguage.GetTextMsg("result_err").ToString();
                        upd_fireware_timer.Stop();
                        fireware_upd_status = Ant.Fireware_UpdStatus.OK;
                        tip = result;
                        this.Invoke(new Action(() =>
                        {
                            if (progressForm != null)
                            {
                                progressForm.Close();
                            }
                            FrmTips.ShowTipsError(this, tip);
                        }));
                        break;
                    // Code 0x0a is a success that needs a further save. The tip adds the localized
                    // caption of the btn_SaveAppParam button, or a default caption, telling the
                    // user to press it.
                    case 0x0a:
                        if (AntDict.ErrorType.ContainsKey(iret))
                            result = AntDict.ErrorType[iret];
                        else
                            result = MultiLanguage.GetTextMsg("result_sucess").ToString() == "" ? "设置成功" : MultiLanguage.GetTextMsg("result_sucess").ToString();
                        tip = result;
                        result = ",点击【";
                        result = result + ((MultiLanguage.GetControlText("btn_SaveAppParam").ToString() == "") ? "保存应用参数" : MultiLanguage.GetControlText("btn_SaveAppParam").ToString()) + "】后生效";
                        tip += result;
                        // The batch handling matches code 0x00: an echoed write advances
                        // iBatchFun, a mismatch sets BatchStatus to -1.
                        if (bBatchWrite)
                        {
                            if (CheckWriteAndRetBuf(BatchRetDataBuf, BatchWriteDataBuf))
                            {
                                BatchStatus = 1;// 批量设置成功                               
                                iBatchFun = iBatchFun + 1;
                            }
                            else
                            {
                                BatchStatus = -1;// 批量设置失败                              
                            }  
                        }
                        else
                        {
                            this.Invoke(new Action(() =>
                            {
                                FrmTips.ShowTipsSuccess(this, tip);
                            }));
                        }
                        break;
                    // Code 0x0b clears bUploadSyslog and shows a success tip. It leaves
                    // BatchStatus unchanged.
                    case 0x0b:
                        bUploadSyslog = false;
                        if (AntDict.ErrorType.ContainsKey(iret))
                            result = AntDict.ErrorType[iret];
                        else
                            result = MultiLanguage.GetTextMsg("result_sucess").ToString() == "" ? "读取成功" : MultiLanguage.GetTextMsg("result_sucess").ToString();
                        tip = result;
                        this.Invoke(new Action(() =>
                        {
                            FrmTips.ShowTipsSuccess(this, tip);
                        }));
                        break;
                    case 0x10:
                        if (bBatchWrite)
                            BatchStatus = -1;// 批量设置失败  
                        if (AntDict.ErrorType.ContainsKey(iret))
                            result = AntDict.ErrorType[iret];
                        else
                            result = MultiLanguage.GetTextMsg("result_err").ToString() == "" ? "未知错误" : MultiLanguage.GetTextMsg("result_err").ToString();
                        fireware_upd_status = Ant.Fireware_UpdStatus.OK;
                        tip = result;
                        this.Invoke(new Action(() =>
                        {
                            if (progressForm != null)
                            {
                                progressForm.Close();
                            }
                            FrmTips.ShowTipsSuccess(this, tip);
                        }));
                        break;
                    case 0x11:
                        if (bBatchWrite)
                            BatchStatus = -1;// 批量设置失败  
                        if (AntDict.ErrorType.ContainsKey(iret))
                            result = AntDict.ErrorType[iret];
                        else
                            result = MultiLanguage.GetTextMsg("result_err").ToString() == "" ? "未知错误" : MultiLanguage.GetTextMsg("result_err").ToString();
                        upd_fireware_timer.Stop();
                        fireware_upd_status = Ant.Fireware_UpdStatus.OK;
                        tip = result;
                        this.Invoke(new Action(() =>
                        {
                            if (progressForm != null)
                            {
                                progressForm.Close();
                            }
                            FrmTips.ShowTipsError(this, tip);
                        }));
                        break;
                }
            }
        }

        /// <summary>
        /// 根据类型key获取index(表格中的位置)
        /// </summary>
        /// <param name="pType"></param>
        /// <returns></returns>
        public int GetPackCellTypeIndex(int pType)
        {
            // Returns the position of pType among AntDict.BatteryType keys in enumeration order,
            // or -1 if it is absent. The position is what a list built from the same dictionary
            // would use.
            int iret = -1;
            int iIndex = -1;
            int iKey = 0;
            // ElementAt walks the dictionary from the start on each call, so the scan costs
            // quadratic time in the entry count. The loop does not stop on a match.
            for (iIndex = 0; iIndex < AntDict.BatteryType.Count; iIndex++)
            {
                iKey = AntDict.BatteryType.ElementAt(iIndex).Key;
                if (iKey == pType)
                    iret = iIndex;
            }
            return iret;
        }

        /// <summary>
        /// 根据key获取电池类型
        /// </summary>
        /// <param name="pTypeKey"></param>
        /// <returns></returns>
        public string GetPackCellTypeName(int pTypeKey)
        {
            // Returns the name for a battery-type key, or an empty string when the key is not in
            // AntDict.BatteryType.
            int i = 0;
            int iKey = -1;
            string iret = "";
            for (i = 0; i < AntDict.BatteryType.Count; i++)
            {
                iKey = AntDict.BatteryType.ElementAt(i).Key;
                if (iKey == pTypeKey)
                    iret = AntDict.BatteryType.ElementAt(i).Value;
            }
            return iret;
        }
        /// <summary>
        /// 根据名称获取电池类型key
        /// </summary>
        /// <param name="pTypeName"></param>
        /// <returns></returns>
        public int GetPackCellTypeKey(string pTypeName)
        {
            // Reverse lookup from name to key. An unknown name returns 0, which cannot be told
            // apart from a real key 0.
            int i = 0;
            int iret = 0;
            string strS = "";
            for (i = 0; i < AntDict.BatteryType.Count; i++)
            {
                strS = AntDict.BatteryType.ElementAt(i).Value;
                // The loop continues after a match, so if two keys share the same name the later
                // one is returned.
                if (strS == pTypeName)
                    iret = AntDict.BatteryType.ElementAt(i).Key;
            }
            return iret;
        }
        #endregion
        #region
        /// <summary>
        /// Parses a parameter frame, stores its words in UART3_BUF_PARAM and posts the result to
        /// UpdParamsUI. Returns null for a null buffer. If parsing throws, the exception is
        /// discarded and whatever was assigned so far is returned.
        /// </summary>
        private Pack_ParamInfo ShowBatteryParams(byte[] dataBuff)
        {
            Pack_ParamInfo rtn_paramInfo = null;
            int i = 0;
            try
            {
                if (dataBuff != null)
                {
                    // The parser writes into UART3_BUF_PARAM itself, so the loop below stores the
                    // same words again at StartPoint + i.
                    rtn_paramInfo = AntProtocol_RxBufParam(dataBuff);
                    // MsgData is assigned only for frame types 0x12 and 0x42. This check relies on
                    // it being null otherwise, so other frames neither update the array nor reach
                    // the UI.
                    if (rtn_paramInfo.MsgData != null)
                    {
                        //读取到参数，更新到数组
                        for (i = 0; i < rtn_paramInfo.DataCnt; i++)
                        {
                            // E.g. StartPoint 26 with DataCnt 2 writes indexes 26 and 27.
                            UART3_BUF_PARAM[rtn_paramInfo.StartPoint + i] = rtn_paramInfo.MsgData[i];
                        }                      
                        //参数显示到界面
                        m_SyncContext.Post(UpdParamsUI, rtn_paramInfo);
                        
                    }
                }
            }
            catch
            {
              
            }
            // Post returns at once without waiting. UpdParamsUI may therefore run after this
            // method returns, using the MsgData buffer allocated for this frame.
            return rtn_paramInfo;
        }  

        #endregion
    }
}
