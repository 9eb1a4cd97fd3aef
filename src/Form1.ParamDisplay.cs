/*
 * Shows parameter values read from the device in their boxes through two tables, one for the
 * parameter store and one for the GPRS store. Each entry gives a byte address, a byte length, a
 * display mode and the boxes or gprsData properties that show the value. UpdParamsUI and
 * UpdGprsParamsUI take a Pack_ParamInfo whose StartPoint and DataCnt count 16-bit words.
 * ShowParams then rebuilds every entry overlapping those words from UART3_BUF_PARAM, which it
 * reads for both tables. The temperature and balancing read buttons clear their range before
 * sending the request, and both tables are built together on first use.
 */
using MelneBex.model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace MelneBex
{
    public partial class Form1 : Form
    {
        //参数显示方式：大于0为无符号数除以该倍数，其余见下
        private const int ParamSigned = -1;//有符号16位数
        /// <summary>
        /// Zero can mean text because a numeric entry divides by its scale and so never uses 0.
        /// </summary>
        private const int ParamAscii = 0;//ASCII文本，到第一个0字节为止
        /// <summary>
        /// For example, bytes 0x0A, 0x00 and 0xFF begin the text 10.0.255.
        /// </summary>
        private const int ParamDotted = -2;//每字节一个数，以点分隔（授权序列号）

        /// <summary>
        /// 参数存储（功能2/0x22）的显示表：字节地址、字节数、显示方式、显示该值的框。
        /// 倍数与符号取自各写入按钮，写入时乘以倍数，显示时除以倍数。
        /// </summary>
        private List<(int Address, int Length, int Scale, object[] Boxes)> paramBoxes;

        /// <summary>
        /// GPRS参数存储（功能7/0x26）的显示表；框之外的字符串是 gprsData 中同值的属性名。
        /// </summary>
        private List<(int Address, int Length, int Scale, object[] Boxes)> gprsBoxes;

        /// <summary>
        /// 参数读取结果显示到界面（参数页）
        /// </summary>
        private void UpdParamsUI(object obj)
        {
            Pack_ParamInfo info = obj as Pack_ParamInfo;
            // MsgData is only tested for null; the values themselves are taken from
            // UART3_BUF_PARAM.
            if (info == null || info.MsgData == null)
                return;
            ShowParams(ParamBoxes(false), info.StartPoint, info.DataCnt);
            //电芯类型 字节地址152
            if (info.StartPoint <= 76 && info.StartPoint + info.DataCnt > 76)
            {
                // Runs only when the reply's word range StartPoint..StartPoint + DataCnt - 1
                // includes word 76, as a read starting at word 76 always does. The list is filled
                // once from AntDict.BatteryType, so later replies only change the selection.
                if (cbbPackCellType.Items.Count == 0)
                    cbbPackCellType.Items.AddRange(AntDict.BatteryType.Values.ToArray<object>());
                // The raw word, not the txt_PackCellType text, picks the list index through
                // GetPackCellTypeIndex.
                cbbPackCellType.SelectedIndex = GetPackCellTypeIndex(UART3_BUF_PARAM[76]);
            }
        }

        /// <summary>
        /// GPRS参数读取结果显示到界面
        /// </summary>
        private void UpdGprsParamsUI(object obj)
        {
            Pack_ParamInfo info = obj as Pack_ParamInfo;
            if (info == null || info.MsgData == null)
                return;
            // Same buffer and same overlap rule as the parameter page, but against the GPRS table,
            // whose entries also write gprsData properties.
            ShowParams(ParamBoxes(true), info.StartPoint, info.DataCnt);
        }

        private void ClearWdText()
        {
            // Bytes 56..99 cover every temperature entry, 56 through 98.
            ClearParamBoxes(56, 44);
        }

        private void ClearJhcsText()
        {
            // Bytes 136..147 cover the balancing entries 136 through 146.
            ClearParamBoxes(136, 12);
        }

        /// <summary>
        /// 温度参数 全部读取：56起44字节
        /// </summary>
        private void txt_wd_all_read_Click(object sender, EventArgs e)
        {
            // Clearing first leaves a box empty when no reply arrives, rather than showing the
            // previous value.
            ClearWdText();
            // Address and byte count match ClearWdText, so the reply refills the same boxes it
            // emptied.
            SendByte(Helper.ReadData(56, 44, 2));
        }

        /// <summary>
        /// 均衡参数 全部读取：136起12字节
        /// </summary>
        private void btn_jhcs_all_read_Click(object sender, EventArgs e)
        {
            ClearJhcsText();
            SendByte(Helper.ReadData(136, 12, 2));
        }

        /// <summary>
        /// 把应答带来的字（start 起 count 个）所在的每个参数，从 UART3_BUF_PARAM 取出显示到其框中；
        /// 跨多个字的文本只要有一个字到达就整体重显。
        /// </summary>
        private void ShowParams(List<(int Address, int Length, int Scale, object[] Boxes)> table, int start, int count)
        {
            // Every entry is tested, so a reply of any start and size refreshes just the entries
            // it touches; the order of entries does not matter.
            foreach (var p in table)
            {
                // Overlap test in words: an entry spans words Address/2 to (Address + Length)/2 -
                // 1. Example: a reply at word 28 with 22 words covers words 28..49; the entry at
                // byte 56 (word 28) passes, while an entry at byte 100 (word 50) would fail
                // because 50 >= 50.
                if (p.Address / 2 >= start + count || (p.Address + p.Length) / 2 <= start)
                    continue;
                // All bytes of the entry are rebuilt, so a 16-byte text touched by one word is
                // redrawn whole from the buffer, using whatever the other words still hold.
                byte[] bytes = new byte[p.Length];
                // Words are little-endian: an even byte address takes the low byte and an odd one
                // the high byte, so word 0x0E1C at byte 0 gives bytes 0x1C, 0x0E.
                for (int i = 0; i < p.Length; i++)
                    bytes[i] = (byte)(UART3_BUF_PARAM[(p.Address + i) / 2] >> (8 * ((p.Address + i) % 2)));
                // Numeric example: bytes 0x1C, 0x0E at byte 0 with scale 1000 give 3612 / 1000 =
                // 3.612. The format keeps up to six decimals and drops trailing zeros, so 3600
                // shows as 3.6. Four-byte entries are read as unsigned 32-bit and the others as
                // unsigned 16-bit. The signed branch turns 0xFFF6 into -10.
                string text;
                if (p.Scale == ParamAscii)
                    text = Helper.ASCIITochar(bytes);
                else if (p.Scale == ParamDotted)
                    text = string.Join(".", bytes);
                else if (p.Scale == ParamSigned)
                    text = BitConverter.ToInt16(bytes, 0).ToString();
                else
                    text = ((p.Length == 4 ? BitConverter.ToUInt32(bytes, 0) : BitConverter.ToUInt16(bytes, 0)) / (decimal)p.Scale).ToString("0.######");
                // Every target of the entry gets the same text, so the parameter page and the
                // batch page stay in step. ToolStripItem is tested before the Control cast because
                // it is not a Control.
                foreach (object box in p.Boxes)
                {
                    // A string names a GprsDataModel property, and the text is converted to that
                    // property's type with Convert.ChangeType, so a numeric property receives the
                    // decimal text, such as 8080.
                    if (box is string property)
                    {
                        PropertyInfo prop = typeof(GprsDataModel).GetProperty(property);
                        prop.SetValue(gprsData, Convert.ChangeType(text, prop.PropertyType));
                    }
                    else if (box is ToolStripItem item)
                        item.Text = text;
                    else
                        ((Control)box).Text = text;
                }
            }
        }

        /// <summary>
        /// 清空 address 起 length 字节内各参数的框（含批量设置页的同名框）
        /// </summary>
        private void ClearParamBoxes(int address, int length)
        {
            // Matches by start byte within address..address + length - 1, and only in the
            // parameter-store table, so GPRS boxes are never cleared here.
            foreach (var p in ParamBoxes(false).Where(p => p.Address >= address && p.Address < address + length))
            {
                // Only Control targets are emptied; gprsData property names and any non-Control
                // items keep their values.
                foreach (Control box in p.Boxes.OfType<Control>())
                    box.Text = "";
            }
        }

        /// <summary>
        /// 显示表（首次使用时建立）：gprs 为 true 时是 GPRS参数表，否则是参数存储表
        /// </summary>
        private List<(int Address, int Length, int Scale, object[] Boxes)> ParamBoxes(bool gprs)
        {
            // Both tables are filled in one pass, so a non-null paramBoxes means gprsBoxes is
            // ready too.
            if (paramBoxes != null)
                return gprs ? gprsBoxes : paramBoxes;
            paramBoxes = new List<(int Address, int Length, int Scale, object[] Boxes)>();
            gprsBoxes = new List<(int Address, int Length, int Scale, object[] Boxes)>();
            var p = paramBoxes;
            //电压参数
            p.Add((0, 2, 1000, new object[] { txt_CELL_OV_Protect, txtBatchDTGYBH }));
            p.Add((2, 2, 1000, new object[] { txt_CELL_OV_Recover, txtBatchDTGYHF }));
            p.Add((4, 2, 1000, new object[] { txt_CELL_OV2_Protect, txtBatchEJGYBH }));
            p.Add((6, 2, 1000, new object[] { txt_CELL_OV2_Recover, txtBatchEJGYHF }));
            p.Add((8, 2, 10, new object[] { txt_PACK_OV_Protect, txtBatchZYGYBH }));
            p.Add((10, 2, 10, new object[] { txt_PACK_OV_Recover, txtBatchZYGYHF }));
            p.Add((12, 2, 1000, new object[] { txt_CELL_UV_Protect, txtBatchDTQYBH }));
            p.Add((14, 2, 1000, new object[] { txt_CELL_UV_Recover, txtBatchDTQYHF }));
            p.Add((16, 2, 1000, new object[] { txt_CELL_UV2_Protect, txtBatchEJQYBH }));
            p.Add((18, 2, 1000, new object[] { txt_CELL_UV2_Recover, txtBatchEJQYHF }));
            p.Add((20, 2, 10, new object[] { txt_PACK_UV_Protect, txtBatchZYQYBH }));
            p.Add((22, 2, 10, new object[] { txt_PACK_UV_Recover, txtBatchZYQYHF }));
            p.Add((24, 2, 1000, new object[] { txt_CELL_Voltaget_Difference_Protec, txtBatchDTYCBH }));
            p.Add((26, 2, 1000, new object[] { txt_CELL_Voltaget_Difference_Recover, txtBatchDTYCHF }));
            p.Add((32, 2, 1000, new object[] { txt_CELL_OV_Warning, txtBatchDTGYGJ }));
            p.Add((34, 2, 1000, new object[] { txt_CELL_OV_Warning_Recover, txtBatchDTGYGJHF }));
            p.Add((36, 2, 10, new object[] { txt_PACK_OV_Warning, txtBatchZYGYGJ }));
            p.Add((38, 2, 10, new object[] { txt_PACK_OV_Warning_Recover, txtBatchZYGYGJHF }));
            p.Add((40, 2, 1000, new object[] { txt_CELL_UV_Warning, txtBatchDTYQGJ }));
            p.Add((42, 2, 1000, new object[] { txt_CELL_UV_Warning_Recover, txtBatchDTQYGJHF }));
            p.Add((44, 2, 10, new object[] { txt_PACK_UV_Warning, txtBatchZYQYGJ }));
            p.Add((46, 2, 10, new object[] { txt_PACK_UV_Warning_Recover, txtBatchZYQYGJHF }));
            p.Add((48, 2, 1000, new object[] { txt_CELL_Voltaget_Difference_Warning, txtBatchDTYCGJ }));
            p.Add((50, 2, 1000, new object[] { txt_CELL_Voltaget_Difference_Warning_Recover, txtBatchDTYCGJHF }));
            //温度参数（有符号）；88、90 两个框按无符号写入
            Control[] wd = { txtBatchGWCDBH, txtBatchGWCDHF, txtBatchGWFDBH, txtBatchGWFDHF, txtBatchGLGWBH, txtBatchGLGWHF, txtBatchGLCDBH, txtBatchGLCDHF, txtBatchDWFDBH, txtBatchDWFDHF, null, null,
                txtBatchCDGWGJ, txtBatchCDGWGJHF, txtBatchFDGWGJ, txtBatchFDGWGJHF, txtBatchMosGWGJ, txtBatchMosGWGJHF, txtBatchCDDWGJ, txtBatchCDDWGJHF, txtBatchFDDWGJ, txtBatchFDDWGJHF };
            // Box n sits at byte 56 + 2n, giving 56..98; the two nulls at n = 10 and 11 leave
            // bytes 76 and 78 without an entry.
            for (int n = 0; n < wd.Length; n++)
            {
                if (wd[n] != null)
                    p.Add((56 + 2 * n, 2, ParamSigned, new object[] { wd[n] }));
            }
            // Bytes 88 and 90 also get signed entries for the batch boxes from the loop above, so
            // one word 0xFFF6 shows 65526 here and -10 there.
            p.Add((88, 2, 1, new object[] { txt_MOS_UT_Warning }));
            p.Add((90, 2, 1, new object[] { txt_MOS_UT_Warning_Recover }));
            // Bytes 92..98 also appear in the loop, so each of these words feeds two signed
            // entries.
            p.Add((92, 2, ParamSigned, new object[] { txt_Pack_CH_UT_Warning }));
            p.Add((94, 2, ParamSigned, new object[] { txt_Pack_CH_UT_Warning_Recover }));
            p.Add((96, 2, ParamSigned, new object[] { txt_Pack_DIS_UT_Warning }));
            p.Add((98, 2, ParamSigned, new object[] { txt_Pack_DIS_UT_Warning_Recover }));
            //电流参数
            p.Add((104, 2, 10, new object[] { txt_CH_OC_Protect, txtBatchCDGLBH }));
            p.Add((106, 2, 1, new object[] { txt_CH_OC_Protect_Delay, txtBatchCDGLBHYS }));
            p.Add((108, 2, 10, new object[] { txt_DIS_OC_Protect, txtBatchFDGLBH }));
            p.Add((110, 2, 1, new object[] { txt_DIS_OC_Protect_Delay, txtBatchFDGLYS }));
            p.Add((112, 2, 10, new object[] { txt_DIS_OC2_Protect, txtBatchEJFDBLBH }));
            p.Add((114, 2, 1, new object[] { txt_DIS_OC2_Protect_Delay, txtBatchEJFDGLYS }));
            p.Add((116, 2, 1, new object[] { txt_Short_Circuit_Current, txtBatchDLBHDL }));
            p.Add((118, 2, 1, new object[] { txt_Short_Circuit_Delay, txtBatchDLBHYS }));
            p.Add((124, 2, 10, new object[] { txt_CH_OC_Warning, txtBatchCDGLGJ }));
            p.Add((126, 2, 10, new object[] { txt_CH_OC_Warning_Recover, txtBatchCDGLGJHF }));
            p.Add((128, 2, 10, new object[] { txt_DIS_OC_Warning, txtBatchFDGLGJ }));
            p.Add((130, 2, 10, new object[] { txt_DIS_OC_Warning_Recover, txtBatchFDGLGJHF }));
            p.Add((132, 2, 1, new object[] { txt_Pack_SOC1_Warning, txtBatchSocYJGJ }));
            p.Add((134, 2, 1, new object[] { txt_Pack_SOC2_Warning, txtBatchSocEJGJ }));
            //均衡参数
            p.Add((136, 2, 1000, new object[] { txtBatchJHJXDY }));
            p.Add((138, 2, 1000, new object[] { txtBatchJHQKDY }));
            p.Add((140, 2, 1000, new object[] { txtBatchJHQDYC }));
            p.Add((142, 2, 1000, new object[] { txtBatchJHJSYC }));
            p.Add((144, 2, 1, new object[] { txtBatchJHDL }));
            p.Add((146, 2, 10, new object[] { txtBatchJHCDDL }));
            //电池包参数
            p.Add((152, 2, 1, new object[] { txt_PackCellType, txtBatchDCLX }));
            p.Add((154, 2, 1, new object[] { txt_Pack_Cell_Num_Set, txt_quick_Pack_Cell_Num, txtBatchDCSJCS }));
            p.Add((156, 2, 10, new object[] { txt_UV_RES_Compensator, txtBatchQYNZBC }));
            p.Add((158, 2, 1000, new object[] { txt_Pack_OFF_Voltage, txtBatchZDGJDY }));
            p.Add((160, 2, 10, new object[] { txt_Pack_CH_MaxCurrent, txtBatchCDQQDL }));
            // Four-byte entries, low word first: 162..165, 166..169 and 170..173, each divided by
            // 1000000, so a raw 100000000 shows 100.
            p.Add((162, 4, 1000000, new object[] { txt_Pack_Physics_AH_L, txtQuick_Pack_Physics_AH, txtBatchDCWLRL }));
            p.Add((166, 4, 1000000, new object[] { txt_Pack_Remain_AH_Set_L, txtBatchSYRL }));
            p.Add((170, 4, 1000000, new object[] { txt_Pack_All_AH_Set_L, txtBatchZGXHRL }));
            Control[] soc = { txt_V_SOC_Tab_100, txt_V_SOC_Tab_90, txt_V_SOC_Tab_80, txt_V_SOC_Tab_70, txt_V_SOC_Tab_60, txt_V_SOC_Tab_50, txt_V_SOC_Tab_40, txt_V_SOC_Tab_30, txt_V_SOC_Tab_20, txt_V_SOC_Tab_10, txt_V_SOC_Tab_0 };
            Control[] socBatch = { txtBatchDTDY100, txtBatchDTDY90, txtBatchDTDY80, txtBatchDTDY70, txtBatchDTDY60, txtBatchDTDY50, txtBatchDTDY40, txtBatchDTDY30, txtBatchDTDY20, txtBatchDTDY10, txtBatchDTDY0 };
            for (int n = 0; n < soc.Length; n++)
            {
                // Eleven entries from 174 to 194, 100 percent first, each with its page box and
                // batch box.
                p.Add((174 + 2 * n, 2, 1000, new object[] { soc[n], socBatch[n] }));
            }
            p.Add((196, 2, 1, new object[] { txt_SOC_Adjusting_Mode, txtBatchSocJZFS }));
            Control[] ljnz = { txt_CELL_Connect_R_1, txt_CELL_Connect_R_2, txt_CELL_Connect_R_3, txt_CELL_Connect_R_4, txt_CELL_Connect_R_5, txt_CELL_Connect_R_6,
                txt_CELL_Connect_R_7, txt_CELL_Connect_R_8, txt_CELL_Connect_R_9, txt_CELL_Connect_R_10, txt_CELL_Connect_R_11, txt_CELL_Connect_R_12,
                txt_CELL_Connect_R_13, txt_CELL_Connect_R_14, txt_CELL_Connect_R_15, txt_CELL_Connect_R_16, txt_CELL_Connect_R_17, txt_CELL_Connect_R_18,
                txt_CELL_Connect_R_19, txt_CELL_Connect_R_20, txt_CELL_Connect_R_21, txt_CELL_Connect_R_22, txt_CELL_Connect_R_23, txt_CELL_Connect_R_24,
                txt_CELL_Connect_R_25, txt_CELL_Connect_R_26, txt_CELL_Connect_R_27, txt_CELL_Connect_R_28, txt_CELL_Connect_R_29, txt_CELL_Connect_R_30,
                txt_CELL_Connect_R_31, txt_CELL_Connect_R_32 };
            Control[] ljnzBatch = { txtBatchLJNZ1, txtBatchLJNZ2, txtBatchLJNZ3, txtBatchLJNZ4, txtBatchLJNZ5, txtBatchLJNZ6, txtBatchLJNZ7, txtBatchLJNZ8, txtBatchLJNZ9, txtBatchLJNZ10,
                txtBatchLJNZ11, txtBatchLJNZ12, txtBatchLJNZ13, txtBatchLJNZ14, txtBatchLJNZ15, txtBatchLJNZ16, txtBatchLJNZ17, txtBatchLJNZ18, txtBatchLJNZ19,
                txtBatchLJNZ20, txtBatchLJNZ21, txtBatchLJNZ22, txtBatchLJNZ23, txtBatchLJNZ24, txtBatchLJNZ25, txtBatchLJNZ26, txtBatchLJNZ27, txtBatchLJNZ28,
                txtBatchLJNZ29, txtBatchLJNZ30, txtBatchLJNZ31, txtBatchLJNZ32 };
            for (int n = 0; n < ljnz.Length; n++)
            {
                // Thirty-two connection entries at 198 + 2n fill 198..261, ending where the
                // 32-byte text at 262 begins.
                p.Add((198 + 2 * n, 2, 10, new object[] { ljnz[n], ljnzBatch[n] }));
            }
            // Text entry 262..293 ends the pack group, since 152 + 142 = 294.
            p.Add((262, 32, ParamAscii, new object[] { txt_PACK_ID, txtBatchDCID }));
            //系统参数
            p.Add((298, 2, 10, new object[] { txt_Current_Range, txtBatchDLCGQLC }));
            p.Add((300, 2, 1, new object[] { txt_Auto_Stand_Time, txtBatchZDDJYS }));
            p.Add((302, 2, 1, new object[] { txt_Bluetooth_ADD_Set, txtBatchLYDZBM }));
            p.Add((304, 2, 10, new object[] { txt_Stand_Current, txtBatchJTXHDL }));
            p.Add((306, 2, 1, new object[] { txt_Temperature_Shield, txtBatchWDCGPB }));
            p.Add((308, 2, 1, new object[] { txt_Precharge_Current, txtBatchFDYCDL }));
            p.Add((310, 2, 1000, new object[] { txt_System_Ref, txtBatchXTJZDY }));
            p.Add((312, 2, 1, new object[] { txt_Pack_Voltage_Parameter, txtBatchZYZHCS }));
            p.Add((314, 2, 1, new object[] { txt_All_Timer_ms_Init, txtBatchRuntimes }));
            p.Add((316, 2, 1, new object[] { txt_ProhibitedDisTime, txtBatchJZFDSC }));
            p.Add((318, 2, 1, new object[] { txt_ProhibitedChTime, txtBatchJZCDSC }));
            p.Add((320, 2, 1, new object[] { txt_AllowDisTime, txtBatchYXFDSC }));
            p.Add((322, 2, 1, new object[] { txt_AllowChTime, txtBatchYXCDSC }));
            p.Add((324, 2, 1, new object[] { txtJumperConL, txtBatchTXPZL }));
            p.Add((326, 2, 1, new object[] { txtJumperConH, txtBatchTXPZH }));
            // Authorization passwords are NUL-terminated text, 8 bytes each for levels 1 to 4 and
            // 12 bytes for level 5 at 362..373, the range written by batch group 1.
            p.Add((330, 8, ParamAscii, new object[] { txt_Lv1AuthPwd1, txtBatchAuth1 }));
            p.Add((338, 8, ParamAscii, new object[] { txt_Lv2AuthPwd1, txtBatchAuth2 }));
            p.Add((346, 8, ParamAscii, new object[] { txt_Lv3AuthPwd1, txtBatchAuth3 }));
            p.Add((354, 8, ParamAscii, new object[] { txt_Lv4AuthPwd1, txtBatchAuth4 }));
            p.Add((362, 12, ParamAscii, new object[] { txt_Lv5AuthPwd1, txtBatchAuth5 }));
            //其他参数
            Control[] qt = { txt_TyreLenth, txt_Impulse_WeekTimes, txt_SubMachine_Cnt, txt_Attach_Parm1, txt_Attach_Parm2, txt_Attach_Parm3, txt_Attach_Parm4, txt_Attach_Parm5, txt_Attach_Parm6 };
            Control[] qtBatch = { txtBatchLTCD, txtBatchYZMCCS, txtBatchCJS, txtBatchDZH, txtBatchFJCS2, txtBatchFJCS3, txtBatchFJCS4, txtBatchFJCS5, txtBatchFJCS6 };
            for (int n = 0; n < qt.Length; n++)
            {
                // Nine entries at 378 + 2n fill 378..395, the 18-byte other group.
                p.Add((378 + 2 * n, 2, 1, new object[] { qt[n], qtBatch[n] }));
            }
            //校准参数
            p.Add((576, 16, ParamDotted, new object[] { txt_ActiveCode }));
            p.Add((590, 2, 1, new object[] { txt_Can485_CommSel }));
            // Byte 592 begins the 114-byte acquisition group of the batch page, which runs to 705
            // and so includes the text entries and 700..703 below.
            p.Add((592, 2, 1, new object[] { txt_SPBaudRate1, txtBatchRate1 }));
            p.Add((594, 2, 1, new object[] { txt_SPBaudRate2, txtBatchRate2 }));
            p.Add((596, 2, 1, new object[] { txt_SPBaudRate3, txtBatchRate3 }));
            p.Add((598, 2, 1, new object[] { txt_SPBaudRate4, txtBatchRate4 }));
            p.Add((600, 2, 1, new object[] { txt_CANBaudRate, txtBatchRateCan }));
            p.Add((602, 2, 1, new object[] { txt_funset1, txtBatchGNPZ1 }));
            p.Add((604, 2, 1, new object[] { txt_funset2, txtBatchGNPZ2 }));
            p.Add((606, 2, 1, new object[] { txt_BMS_EcInfo, txtBatchBmsDLXX }));
            p.Add((608, 2, 1, new object[] { txt_Max_Batteries, txtBatchXTDCCS }));
            p.Add((610, 2, 1, new object[] { txt_TemperatureTest_Cnt, txtBatchXTJCGS }));
            p.Add((612, 2, 1000, new object[] { txt_Chk_BaseVoltage, txtBatchJZJZDY }));
            p.Add((614, 2, 1, new object[] { txt_Chk_TVoltage, txtBatchJZZYCS }));
            p.Add((616, 2, 10, new object[] { txt_Chk_ECTrans_Dis, txtBatchJZDLLC }));
            p.Add((618, 2, 1, new object[] { txtUtu_Usart, txtBatchDtuPort }));
            // Version texts reach more targets than the usual pair: three at 620 and four at 636,
            // all given the same text.
            p.Add((620, 16, ParamAscii, new object[] { txt_HD_Version1, txtBatchHDVersion, tts_hdversion }));
            p.Add((636, 16, ParamAscii, new object[] { txt_SoftVersion1, txtBatchSoftVersion, txtBmsVersion, tss_softversion }));
            p.Add((652, 16, ParamAscii, new object[] { txt_UniqueCode1, txtBatchKeyCode }));
            p.Add((668, 8, ParamAscii, new object[] { txt_MakeDate1, txtBatchMDate }));
            p.Add((676, 8, ParamAscii, new object[] { txt_SaleDate1, txtBatchSDate }));
            p.Add((684, 16, ParamAscii, new object[] { txt_BluetoothName1, txtBatchBleName }));
            p.Add((700, 2, 1, new object[] { txtShort_Circuit_Current, txtBShort_Circuit_Current }));
            p.Add((702, 2, 1, new object[] { txtShort_Circuit_Delay, txtBShort_Circuit_Delay }));
            //GPRS参数
            var g = gprsBoxes;
            // GPRS entries pair one box with a gprsData property, so reading the GPRS store
            // updates the model as well as the screen.
            g.Add((0, 16, ParamAscii, new object[] { txt_homeserver_dtuid, nameof(GprsDataModel.HomeServerDtuID) }));
            g.Add((16, 16, ParamAscii, new object[] { txt_customer_server_dtuid, nameof(GprsDataModel.CustomerServerDtuID) }));
            g.Add((32, 2, 1, new object[] { txt_gprsinfo_brate, nameof(GprsDataModel.BaudRate) }));
            g.Add((34, 32, ParamAscii, new object[] { txt_gprs_ota, nameof(GprsDataModel.Gprs_Ota_Server) }));
            g.Add((66, 8, ParamAscii, new object[] { txt_gps_username, nameof(GprsDataModel.Gprs_UserName) }));
            g.Add((74, 8, ParamAscii, new object[] { txt_gps_pwd, nameof(GprsDataModel.Gprs_UserPwd) }));
            g.Add((82, 2, 1, new object[] { txt_gps_port, nameof(GprsDataModel.Gprs_Port) }));
            g.Add((84, 32, ParamAscii, new object[] { txt_gprs_upd_filename, nameof(GprsDataModel.Gprs_FileName) }));
            g.Add((116, 32, ParamAscii, new object[] { txt_bms_ota_ip, nameof(GprsDataModel.Bms_Ota_Server) }));
            g.Add((148, 8, ParamAscii, new object[] { txt_bms_username, nameof(GprsDataModel.Bms_UserName) }));
            g.Add((156, 8, ParamAscii, new object[] { txt_bms_pwd, nameof(GprsDataModel.Bms_UserPwd) }));
            g.Add((164, 2, 1, new object[] { txt_bms_port, nameof(GprsDataModel.Bms_Port) }));
            g.Add((166, 32, ParamAscii, new object[] { txt_bms_upd_filename, nameof(GprsDataModel.Bms_Upd_FileName) }));
            g.Add((198, 32, ParamAscii, new object[] { txt_datarec_upd_server, nameof(GprsDataModel.DataRec_Upd_Server) }));
            g.Add((230, 8, ParamAscii, new object[] { txt_username, nameof(GprsDataModel.DataRec_Upd_UserName) }));
            g.Add((238, 8, ParamAscii, new object[] { txt_pwd, nameof(GprsDataModel.DataRec_Upd_UserPwd) }));
            // Bytes 246, 248 and 322 have only a box and leave gprsData unchanged.
            g.Add((246, 2, 1, new object[] { txt_file_port }));
            g.Add((248, 2, 1, new object[] { txt_filetype }));
            g.Add((250, 32, ParamAscii, new object[] { txt_gprsinfo_hserver, nameof(GprsDataModel.Home_Server) }));
            g.Add((282, 2, 1, new object[] { txt_hserver_port, nameof(GprsDataModel.Home_Server_Port) }));
            g.Add((284, 32, ParamAscii, new object[] { txt_cserver_ip, nameof(GprsDataModel.Customer_Server) }));
            g.Add((316, 2, 1, new object[] { txt_cserver_port, nameof(GprsDataModel.Customer_Server_Port) }));
            g.Add((318, 2, 1, new object[] { txt_gprs_upd, nameof(GprsDataModel.Gprs_Upd) }));
            g.Add((320, 2, 1, new object[] { txt_bms_upd, nameof(GprsDataModel.Bms_Upd) }));
            g.Add((322, 2, 1, new object[] { txt_fileupd }));
            // Four bytes are read as unsigned 32-bit with scale 1, then converted from the text to
            // the type of RunTimes.
            g.Add((324, 4, 1, new object[] { txt_runtimes, nameof(GprsDataModel.RunTimes) }));
            return gprs ? gprsBoxes : paramBoxes;
        }
    }
}
