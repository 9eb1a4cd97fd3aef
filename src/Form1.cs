/*
 * Pushes one battery register snapshot onto the main form and shows the link status in the status
 * strip. A caller hands a RegisterData object to ThreadProcSafePost, which runs UpdRuntime through
 * m_SyncContext. UpdRuntime then does all of its control work inside Invoke. It turns raw integers
 * into scaled, unit-suffixed text, and it looks up localized text from AntDict tables through
 * MultiLanguage, falling back to built-in text. UpdConnectStatus maps an integer code to status
 * text and a lamp image. It shares gStatusImageIndex across calls so that repeated code 1 calls
 * alternate the lamp image.
 */
using AntUserControl;
using MelneBex.model;
using MelneBex.UserControl;
using System;
using System.Collections.Concurrent;
using System.Drawing;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;

namespace MelneBex
{
    public partial class Form1 : Form
    {
        #region 变量或属性定义

        //下发文本
        public delegate void TransmitChirdTextDelegate(string strChirdText);

        /// <summary>
        /// Subscribers receive a single string argument, with no sender object.
        /// </summary>
        public event TransmitChirdTextDelegate TransmitChirdTextEvent;

        #endregion 变量或属性定义

        /// <summary>
        /// SynchronizationContext.Send is synchronous, so the calling thread blocks until
        /// UpdRuntime has finished redrawing; a new snapshot cannot be pushed while the previous
        /// one is still being applied.
        /// </summary>
        private void ThreadProcSafePost(object obj)
        {
            //通过同步上下文向UI线程发送消息
            m_SyncContext.Send(new SendOrPostCallback(UpdRuntime), obj);
        }

        /// <summary>
        /// Every field is rebuilt from scratch on each call. Labels are overwritten and the three
        /// lists and the grid are cleared first, so nothing from an earlier snapshot survives.
        /// </summary>
        private void UpdRuntime(object obj)
        {
            //实现UI操作...
            int iAddress = 0;
            // i is shared by all the loops below, and iAddress is only used as the bit index into
            // Balance_State_Bit for the grid cells.
            int i = 0;
            string strDic = "";

            RegisterData rg = obj as RegisterData;

            // When this already runs on the form's thread, as it does through Send, Invoke
            // executes the delegate directly instead of queuing it.
            this.Invoke(new Action(() =>
            {
                // BatteryState is a two-column table: column 0 is the lookup key (lowercased) and
                // column 1 is the fallback text. For example, SystemState 2 reads row 2, asks the
                // "BatteryState" dictionary section for that key, and uses column 1 when the
                // lookup returns an empty string.
                if (rg.SystemState < AntDict.BatteryState.GetLength(0) && rg.SystemState >= 0)
                {
                    strDic = MultiLanguage.GetDictItemText("BatteryState", AntDict.BatteryState[rg.SystemState, 0].ToLower());
                    if (strDic == "") strDic = AntDict.BatteryState[rg.SystemState, 1];
                    lbl_dczt.Text = strDic;
                }
                else
                {
                    // The localized no-data message is shown when it exists; otherwise the
                    // built-in Chinese text is used. The same pattern repeats for every
                    // out-of-range value below.
                    lbl_dczt.Text = MultiLanguage.GetTextMsg("txt_nodata").ToString() == "" ? "未知" : MultiLanguage.GetTextMsg("txt_nodata").ToString();
                }
                // The authorization level is written both to the status strip item found by its
                // key and to the label on the form.
                statusStrip1.Items["tss_authlv"].Text = CurrentAuthLevel;
                lb_CurrAuthLv.Text = CurrentAuthLevel;

                tss_runtime.Text = Helper.SecondToHour(rg.All_Timer_ms);

                strDic = "";
                // The bound here is a fixed 32 rather than the table length, so
                // AntDict.CH_MOS_State must have at least 32 rows or an accepted value would index
                // past its end.
                if (rg.CH_MOS_State < 32 && rg.CH_MOS_State >= 0)
                {
                    strDic = MultiLanguage.GetDictItemText("CH_MOS_State", AntDict.CH_MOS_State[rg.CH_MOS_State, 0].ToLower());
                    if (strDic == "") strDic = AntDict.CH_MOS_State[rg.CH_MOS_State, 1];
                    lbl_cdMOS.Text = strDic;
                }
                else
                {
                    lbl_cdMOS.Text = MultiLanguage.GetTextMsg("txt_nodata").ToString() == "" ? "未知" : MultiLanguage.GetTextMsg("txt_nodata").ToString();
                }

                strDic = "";
                // Same fixed bound of 32 as the charge state, so DIS_MOS_State needs at least 32
                // rows.
                if (rg.DIS_MOS_State < 32 && rg.DIS_MOS_State >= 0)
                {
                    strDic = MultiLanguage.GetDictItemText("DIS_MOS_State", AntDict.DIS_MOS_State[rg.DIS_MOS_State, 0].ToLower());
                    if (strDic == "") strDic = AntDict.DIS_MOS_State[rg.DIS_MOS_State, 1];
                    lbl_fdMOS.Text = strDic;
                }
                else
                {
                    lbl_fdMOS.Text = MultiLanguage.GetTextMsg("txt_nodata").ToString() == "" ? "未知" : MultiLanguage.GetTextMsg("txt_nodata").ToString();
                }

                strDic = "";
                // Here the fixed bound is 16, so Balance_State must have at least 16 rows.
                if (rg.Balance_State < 16 && rg.Balance_State >= 0)
                {
                    strDic = MultiLanguage.GetDictItemText("Balance_State", AntDict.Balance_State[rg.Balance_State, 0].ToLower());
                    if (strDic == "") strDic = AntDict.Balance_State[rg.Balance_State, 1];
                    lbl_jhzt.Text = strDic;
                }
                else
                {
                    lbl_jhzt.Text = MultiLanguage.GetTextMsg("txt_nodata").ToString() == "" ? "未知" : MultiLanguage.GetTextMsg("txt_nodata").ToString();
                }

                // Converting to decimal before dividing keeps the fraction that integer division
                // would drop. For example, Voltage_Pack 5234 becomes 52.34, shown as "52.3V";
                // Current_Value 125 becomes "12.5A".
                lbl_zy.Text = ((Convert.ToDecimal(rg.Voltage_Pack)) / 100).ToString("f1") + "V";
                lbl_dl.Text = ((Convert.ToDecimal(rg.Current_Value)) / 10).ToString("f1") + "A";
                lbl_Pack_Power.Text = rg.Pack_Power.ToString() + "W";

                // SOC picks one of three colors: 80 and above, 20 through 79, and below 20. For
                // example, 50 takes the middle color and exactly 20 does too.
                if (rg.Pack_SOC >= 80)
                {
                    SOCProcessEllipse.ValueColor = Color.FromArgb(88, 202, 118);
                }
                else if (rg.Pack_SOC < 80 && rg.Pack_SOC >= 20)
                {
                    SOCProcessEllipse.ValueColor = Color.FromArgb(252, 183, 75);
                }
                else
                {
                    SOCProcessEllipse.ValueColor = Color.FromArgb(250, 114, 136);
                }

                SOCProcessEllipse.Value = rg.Pack_SOC;
                // Total capacity is divided by 1000, but remaining and physical capacity are
                // divided by 1,000,000. For example, Pack_Remain_AH 50,000,000 shows "50.000AH".
                lbl_zxh.Text = ((Convert.ToDecimal(rg.Pack_All_AH)) / 1000).ToString("f3") + "AH";
                lbl_syrl.Text = ((Convert.ToDecimal(rg.Pack_Remain_AH)) / 1000000).ToString("f3") + "AH";
                lbv_Physics_AH.Text = ((Convert.ToDecimal(rg.Pack_Physics_AH)) / 1000000).ToString("f3") + "AH";
                // Cell voltages are divided by 1000 and shown to three decimals, so 3312 becomes
                // "3.312V"; the difference and average use the same scale.
                lbl_zg.Text = ((Convert.ToDecimal(rg.Voltage_Cell_Max_Value)) / 1000).ToString("f3") + "V";
                lbl_zd.Text = ((Convert.ToDecimal(rg.Voltage_Cell_Min_Value)) / 1000).ToString("f3") + "V";
                lbl_pj.Text = ((Convert.ToDecimal(rg.Voltage_Cell_Average_Value)) / 1000).ToString("f3") + "V";

                lbl_yc.Text = ((Convert.ToDecimal(rg.Voltage_Cell_Difference)) / 1000).ToString("f3") + "V";
                lbl_mos.Text = rg.Temperature_MOS.ToString() + "℃";
                // These three MOS-related values get an "N" suffix here, and the same numbers are
                // shown again below without any suffix.
                lbVoltage_DS_Value.Text = rg.Voltage_DS_Value.ToString() + "N";
                lbVoltage_DIS_MOS_Value.Text = rg.Voltage_DIS_MOS_Value.ToString() + "N";
                lbVoltage_CH_MOS_Value.Text = rg.Voltage_CH_MOS_Value.ToString() + "N";

                string packtype = "";
                // BatteryType is a dictionary keyed by the cell type as int, and its value is the
                // lookup key. A type that is absent from the dictionary shows the no-data text.
                if (AntDict.BatteryType.ContainsKey((int)rg.PackCellType))
                {
                    packtype = MultiLanguage.GetDictItemText("BatteryType", AntDict.BatteryType[(int)rg.PackCellType]);
                    tss_packtype.Text = packtype;
                }
                else
                {
                    tss_packtype.Text = MultiLanguage.GetTextMsg("txt_nodata").ToString() == "" ? "未知" : MultiLanguage.GetTextMsg("txt_nodata").ToString();
                }

                // The U32 and U16 helper variants are chosen to match the width of each counter.
                lbl_ljfdsj.Text = Helper.SecondToU32Hour(rg.All_DisTimer_s);
                lbl_ljcdsj.Text = Helper.SecondToU32Hour(rg.All_ChTimer_s);
                lbl_ljfdrl.Text = ((Convert.ToDecimal(rg.Pack_All_DisAH)) / 1000).ToString("f3") + "AH";
                lbl_ljcdrl.Text = ((Convert.ToDecimal(rg.Pack_All_ChAH)) / 1000).ToString("f3") + "AH";
                lbl_bccdsc.Text = Helper.SecondToU32Hour(rg.CHG_duration);
                lbl_sccdjg.Text = Helper.SecondToU32Hour(rg.CHG_interval);
                lbl_dccmsy.Text = Helper.SecondToU16Hour(rg.CT_remaining);
                lbl_fdsysj.Text = Helper.SecondToU16Hour(rg.RT_discharge);

                lbVoltage_DS_Raw.Text = rg.Voltage_DS_Value.ToString();

                lbVoltage_DIS_MOS_Raw.Text = rg.Voltage_DIS_MOS_Value.ToString();
                lbVoltage_CH_MOS_Raw.Text = rg.Voltage_CH_MOS_Value.ToString();
                //保护标识
                lv_protect.BeginUpdate();
                // The protection list is emptied and refilled on every snapshot.
                // BeginUpdate/EndUpdate suppress repainting while it is rebuilt.
                lv_protect.Items.Clear();

                string sDic = "";
                // Bit i of the mask selects row i of ProtectMackString, for i from 0 to 63. For
                // example, a mask of 5 (bits 0 and 2) lists rows 0 and 2, in ascending bit order.
                for (i = 0; i < 64; i++)
                {
                    if (((rg.ProtectMack_Bit >> i) & 1) == 1)
                    {
                        sDic = MultiLanguage.GetDictItemText("ProtectMack", AntDict.ProtectMackString[i, 0].ToLower());
                        if (sDic == "") sDic = AntDict.ProtectMackString[i, 1];
                        ListViewItem proitem = new ListViewItem(sDic);
                        lv_protect.Items.Add(proitem);
                    }
                }
                lv_protect.EndUpdate();

                //报警标识
                lv_warning.BeginUpdate();
                // Unlike the other lists, this calls ListView.Clear, which removes columns as well
                // as items.
                lv_warning.Clear();

                for (i = 0; i < 64; i++)
                {
                    // sDic is reset on every pass, so a bit that is not set leaves no text behind.
                    sDic = "";
                    if (((rg.WarningMack_Bit >> i) & 1) == 1)
                    {
                        sDic = MultiLanguage.GetDictItemText("WarningMack", AntDict.WarningMackString[i, 0].ToLower());
                        if (sDic == "") sDic = AntDict.WarningMackString[i, 1];
                        ListViewItem proitem = new ListViewItem(sDic);
                        lv_warning.Items.Add(proitem);
                    }
                }
                lv_warning.EndUpdate();

                wd_list.BeginUpdate();
                wd_list.Items.Clear();

                // The temperature tiles always start with the MOS and balance readings, followed
                // by one tile per sensor labeled from T1 upward.
                wd_list.View = View.Tile;
                ListViewItem ztemp = new ListViewItem("MOS：" + rg.Temperature_MOS.ToString() + "℃\r\n");
                wd_list.Items.Add(ztemp);
                ListViewItem jhztemp = new ListViewItem("均衡：" + rg.Temperature_Balance.ToString() + "℃\r\n");
                wd_list.Items.Add(jhztemp);

                ////温度传感器的数量，0为温度1；

                for (i = 0; i < rg.Temperature_Value.Length; i++)
                {
                    // Sensor numbering is 1-based, so array index 0 is shown as "T1".
                    ListViewItem litemp = new ListViewItem("T" + (i + 1).ToString() + "：" + rg.Temperature_Value[i].ToString() + "℃\r\n");
                    wd_list.Items.Add(litemp);
                }
                wd_list.EndUpdate();

                // The grid shows four cells per row, each as a label/value pair, so every row ends
                // with exactly eight grid cells. The loop steps by 4, and i is the 0-based index
                // of the row's first cell.
                dgv_CellList.Rows.Clear();
                for (i = 0; i < rg.Voltage_Cell_Value.Length; i += 4)
                {
                    DataGridViewRow dgvr = new DataGridViewRow();
                    DataGridViewTextBoxCell cellD = new DataGridViewTextBoxCell();
                    DataGridViewTextBoxCell cellAV = new DataGridViewTextBoxCell();

                    // Labels are 1-based and padded to two digits, so index 0 becomes "01:".
                    cellD.Value = ((i + 1).ToString().PadLeft(2, '0') + ":");
                    // Array slots at or beyond PACK_Cell_Num still get a label, but their value
                    // shows the not-connected text instead of a voltage.
                    if (i < rg.PACK_Cell_Num)
                    {
                        // A set bit in Balance_State_Bit at the cell's index colors its label,
                        // marking the cells that are being balanced.
                        if (((rg.Balance_State_Bit >> i) & 1) == 1)
                        {
                            cellD.Style.ForeColor = Color.DarkCyan;
                        }
                        cellAV.Value = ((Convert.ToDecimal(rg.Voltage_Cell_Value[i])) / 1000).ToString("f3") + "V";
                        // Max_Pos and Min_Pos are 1-based, hence the minus one. If both point at
                        // the same cell, the min color wins because it is applied second.
                        if (rg.Voltage_Cell_Max_Pos - 1 == i)
                        {
                            cellAV.Style.ForeColor = Color.Red;
                        }
                        if (rg.Voltage_Cell_Min_Pos - 1 == i)
                        {
                            cellAV.Style.ForeColor = Color.DarkGoldenrod;
                        }
                    }
                    else
                    {
                        cellAV.Value = MultiLanguage.GetTextMsg("txt_noinsert").ToString() == "" ? "未接入" : MultiLanguage.GetTextMsg("txt_noinsert").ToString();
                    }

                    dgvr.Cells.Add(cellD);
                    dgvr.Cells.Add(cellAV);

                    DataGridViewTextBoxCell cellD1 = new DataGridViewTextBoxCell();
                    DataGridViewTextBoxCell cellAV1 = new DataGridViewTextBoxCell();
                    cellD1.Value = ((i + 1 + 1).ToString().PadLeft(2, '0') + ":");
                    // iAddress first takes i and only advances when the next slot exists; it is
                    // only read inside the guarded branch.
                    iAddress = i;
                    // Each following slot is built only if it lies within the voltage array. When
                    // one is missing, that slot and all later ones in the row are filled with
                    // blank pairs. For example, with 10 values the third row (i = 8) shows cells
                    // 09 and 10 followed by two blank pairs.
                    if (i + 1 < rg.Voltage_Cell_Value.Length)
                    {
                        iAddress = i + 1;
                        if ((i + 1) < rg.PACK_Cell_Num)
                        {
                            if (((rg.Balance_State_Bit >> iAddress) & 1) == 1)
                            {
                                cellD1.Style.ForeColor = Color.DarkCyan;
                            }
                            cellAV1.Value = ((Convert.ToDecimal(rg.Voltage_Cell_Value[i + 1])) / 1000).ToString("f3") + "V";
                            if (rg.Voltage_Cell_Max_Pos - 1 == i + 1)
                            {
                                cellAV1.Style.ForeColor = Color.Red;
                            }
                            if (rg.Voltage_Cell_Min_Pos - 1 == i + 1)
                            {
                                cellAV1.Style.ForeColor = Color.DarkGoldenrod;
                            }
                        }
                        else
                        {
                            cellAV1.Value = MultiLanguage.GetTextMsg("txt_noinsert").ToString() == "" ? "未接入" : MultiLanguage.GetTextMsg("txt_noinsert").ToString();
                        }
                        dgvr.Cells.Add(cellD1);
                        dgvr.Cells.Add(cellAV1);

                        DataGridViewTextBoxCell cellD2 = new DataGridViewTextBoxCell();
                        DataGridViewTextBoxCell cellAV2 = new DataGridViewTextBoxCell();
                        cellD2.Value = ((i + 2 + 1).ToString().PadLeft(2, '0') + ":");
                        iAddress = i;
                        // The third slot gets the same length check, connection check and coloring
                        // as the first two, using offset 2.
                        if (i + 2 < rg.Voltage_Cell_Value.Length)
                        {
                            iAddress = i + 2;
                            if ((i + 2) < rg.PACK_Cell_Num)
                            {
                                if (((rg.Balance_State_Bit >> iAddress) & 1) == 1)
                                {
                                    cellD2.Style.ForeColor = Color.DarkCyan;
                                }
                                cellAV2.Value = ((Convert.ToDecimal(rg.Voltage_Cell_Value[i + 2])) / 1000).ToString("f3") + "V";
                                if (rg.Voltage_Cell_Max_Pos - 1 == i + 2)
                                {
                                    cellAV2.Style.ForeColor = Color.Red;
                                }
                                if (rg.Voltage_Cell_Min_Pos - 1 == i + 2)
                                {
                                    cellAV2.Style.ForeColor = Color.DarkGoldenrod;
                                }
                            }
                            else
                            {
                                cellAV2.Value = MultiLanguage.GetTextMsg("txt_noinsert").ToString() == "" ? "未接入" : MultiLanguage.GetTextMsg("txt_noinsert").ToString();
                            }
                            dgvr.Cells.Add(cellD2);
                            dgvr.Cells.Add(cellAV2);

                            DataGridViewTextBoxCell cellD3 = new DataGridViewTextBoxCell();
                            DataGridViewTextBoxCell cellAV3 = new DataGridViewTextBoxCell();


                            cellD3.Value = ((i + 3 + 1).ToString().PadLeft(2, '0') + ":");
                            iAddress = i;
                            // The fourth slot is the last one in the row and uses offset 3.
                            if (i + 3 < rg.Voltage_Cell_Value.Length)
                            {
                                iAddress = i + 3;
                                if ((i + 3) < rg.PACK_Cell_Num)
                                {
                                    if (((rg.Balance_State_Bit >> iAddress) & 1) == 1)
                                    {
                                        cellD3.Style.ForeColor = Color.DarkCyan;
                                    }
                                    cellAV3.Value = ((Convert.ToDecimal(rg.Voltage_Cell_Value[i + 3])) / 1000).ToString("f3") + "V";
                                    if (rg.Voltage_Cell_Max_Pos - 1 == i + 3)
                                    {
                                        cellAV3.Style.ForeColor = Color.Red;
                                    }
                                    if (rg.Voltage_Cell_Min_Pos - 1 == i + 3)
                                    {
                                        cellAV3.Style.ForeColor = Color.DarkGoldenrod;
                                    }
                                }
                                else
                                {
                                    cellAV3.Value = MultiLanguage.GetTextMsg("txt_noinsert").ToString() == "" ? "未接入" : MultiLanguage.GetTextMsg("txt_noinsert").ToString();
                                }
                                dgvr.Cells.Add(cellD3);
                                dgvr.Cells.Add(cellAV3);
                            }
                            else
                            {
                                // Only the fourth slot is missing here, so a single blank pair
                                // completes the eight cells.
                                DataGridViewTextBoxCell cellD4 = new DataGridViewTextBoxCell();
                                cellD4.Value = " ";
                                dgvr.Cells.Add(cellD4);
                                DataGridViewTextBoxCell cellAV4 = new DataGridViewTextBoxCell();
                                cellAV4.Value = " ";
                                dgvr.Cells.Add(cellAV4);
                            }
                        }
                        else
                        {
                            // The third and fourth slots are missing, so two blank pairs are added
                            // and cellD2/cellAV2 are replaced with fresh blank cells.
                            cellD2 = new DataGridViewTextBoxCell();
                            cellD2.Value = " ";
                            dgvr.Cells.Add(cellD2);
                            cellAV2 = new DataGridViewTextBoxCell();
                            cellAV2.Value = " ";
                            dgvr.Cells.Add(cellAV2);

                            DataGridViewTextBoxCell cellD3 = new DataGridViewTextBoxCell();
                            cellD3.Value = " ";
                            dgvr.Cells.Add(cellD3);
                            DataGridViewTextBoxCell cellAV3 = new DataGridViewTextBoxCell();
                            cellAV3.Value = " ";
                            dgvr.Cells.Add(cellAV3);
                        }
                    }
                    else
                    {
                        // Only the first slot of this row exists, so three blank pairs keep the
                        // row at eight cells.
                        cellD1 = new DataGridViewTextBoxCell();
                        cellD1.Value = " ";
                        dgvr.Cells.Add(cellD1);
                        cellAV1 = new DataGridViewTextBoxCell();
                        cellAV1.Value = " ";
                        dgvr.Cells.Add(cellAV1);
                        DataGridViewTextBoxCell cellD2 = new DataGridViewTextBoxCell();
                        cellD2.Value = " ";
                        dgvr.Cells.Add(cellD2);
                        DataGridViewTextBoxCell cellAV2 = new DataGridViewTextBoxCell();
                        cellAV2.Value = " ";
                        dgvr.Cells.Add(cellAV2);

                        DataGridViewTextBoxCell cellD3 = new DataGridViewTextBoxCell();
                        cellD3.Value = " ";
                        dgvr.Cells.Add(cellD3);
                        DataGridViewTextBoxCell cellAV3 = new DataGridViewTextBoxCell();
                        cellAV3.Value = " ";
                        dgvr.Cells.Add(cellAV3);
                    }
                    dgv_CellList.Rows.Add(dgvr);
                }

                // Adding rows can leave a cell selected, so the selection is cleared to avoid
                // highlighting a reading.
                if (dgv_CellList.Rows.Count > 0)
                {
                    dgv_CellList.ClearSelection();
                }
            }));
        }

        /// <summary>
        /// obj must be a boxed int, because the unboxing cast throws for any other type. Codes 0–2
        /// set the connected text, code 3 sets the disconnected text, and codes 4 and 5 change only
        /// the lamp. Any other value does nothing.
        /// </summary>
        private void UpdConnectStatus(object obj)
        {
            int flag = (int)obj;

            switch (flag)
            {
                case 0:
                    this.Invoke(new Action(() =>
                    {
                        tts_conect_status.Text = MultiLanguage.GetTextMsg("link_status_on").ToString() == "" ? "连接成功" : MultiLanguage.GetTextMsg("link_status_on").ToString();
                        // Resetting the index to 0 means the next code 1 call starts the blink
                        // with Ant100.
                        gStatusImageIndex = 0;
                    }));
                    break;

                case 1:
                    this.Invoke(new Action(() =>
                    {
                        tts_conect_status.Text = MultiLanguage.GetTextMsg("link_status_on").ToString() == "" ? "连接成功" : MultiLanguage.GetTextMsg("link_status_on").ToString();
                        // Each code 1 call flips between the two images. Starting from 0,
                        // successive calls show Ant100, then Ant80x80, then Ant100, so the lamp
                        // blinks once per call.
                        if (gStatusImageIndex == 0)
                        {
                            tssl_lamp.Image = MelneBex.Properties.Resources.Ant100;
                            gStatusImageIndex = 1;
                        }
                        else
                        {
                            tssl_lamp.Image = MelneBex.Properties.Resources.Ant80x80;
                            gStatusImageIndex = 0;
                        }
                    }));

                    break;

                case 2:
                    this.Invoke(new Action(() =>
                    {
                        tts_conect_status.Text = MultiLanguage.GetTextMsg("link_status_on").ToString() == "" ? "连接成功" : MultiLanguage.GetTextMsg("link_status_on").ToString();
                        // Code 2 shows the connected text with a steady Ant80x80 lamp and restarts
                        // the blink cycle.
                        tssl_lamp.Image = MelneBex.Properties.Resources.Ant80x80;
                        gStatusImageIndex = 0;
                    }));

                    break;

                case 3:
                    this.Invoke(new Action(() =>
                    {
                        // Code 3 darkens the lamp and shows the disconnected text, falling back to
                        // the built-in text when no translation exists.
                        tssl_lamp.Image = MelneBex.Properties.Resources.diode_black;
                        gStatusImageIndex = 0;
                        tts_conect_status.Text = MultiLanguage.GetTextMsg("link_status_off").ToString() == "" ? "断开连接" : MultiLanguage.GetTextMsg("link_status_off").ToString();
                    }));

                    break;

                case 4:
                    this.Invoke(new Action(() =>
                    {
                        // Code 4 only restores the steady lamp and leaves the status text
                        // unchanged.
                        tssl_lamp.Image = MelneBex.Properties.Resources.Ant80x80;
                        gStatusImageIndex = 0;
                    }));

                    break;

                case 5:
                    this.Invoke(new Action(() =>
                    {
                        // Code 5 only darkens the lamp and leaves the status text unchanged.
                        tssl_lamp.Image = MelneBex.Properties.Resources.diode_black;
                        gStatusImageIndex = 0;
                    }));

                    break;

                default:
                    break;
            }
        }
    }
}
