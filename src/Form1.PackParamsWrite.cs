/*
 * Validates every pack-setting text box on the form and, only when all of them pass, packs their
 * values into one 142-byte register block that goes out as a single write. A click first runs a
 * chain of regex checks that stops at the first bad field and shows one error tip. When every
 * check passes, the try block parses each field as a decimal and scales it to a 16-bit register,
 * or to a 32-bit value split over two registers. It then lays the registers out as bytes, appends
 * the padded ID, wraps the block with Helper.WriteData and passes the frame to SendByte. Any
 * exception during packing or sending is shown as an error tip, and the click ends there.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.IO.Ports;
using System.Net.Sockets;
using System.Data;
using MelneBex.Forms;

namespace MelneBex
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Click handler for the all-parameters write. The input checks sit outside the try block,
        /// so only the packing and sending steps are covered by the error tip in the catch at the
        /// end.
        /// </summary>
        private void btn_dcb_All_write_Click(object sender, EventArgs e)
        {
            // Each branch tests one text box against the pattern in its own PatternString. Because
            // the branches form an else-if chain, only the first failing field is reported and the
            // rest are not tested. Errors are checked in this order: ID, cell settings,
            // capacities, SOC mode, SOC table, connector resistances. That order differs from the
            // register order used when packing, so keep the two lists in step by name, not by
            // position.
            if (!Regex.IsMatch(txt_PACK_ID.Text, txt_PACK_ID.PatternString))
            {
                // The localized set_input_err text is fetched twice, once to test for an empty
                // string and once to show it. When the lookup yields empty text, the built-in
                // Chinese literal is shown instead. Every branch repeats this same message, so the
                // tip does not say which field failed.
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
            }
            else if (!Regex.IsMatch(txt_PackCellType.Text, txt_PackCellType.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
            }
            else if (!Regex.IsMatch(txt_Pack_Cell_Num_Set.Text, txt_Pack_Cell_Num_Set.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
            }
            else if (!Regex.IsMatch(txt_UV_RES_Compensator.Text, txt_UV_RES_Compensator.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
            }
            else if (!Regex.IsMatch(txt_Pack_OFF_Voltage.Text, txt_Pack_OFF_Voltage.PatternString))
            {
                // The discharge cutoff pattern is the only check on this box before it is scaled
                // by 1000 into a 16-bit register. Text that passes the pattern but exceeds 65.535
                // is still rejected later, by the cast overflowing inside the try block.
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
            }
            else if (!Regex.IsMatch(txt_Pack_CH_MaxCurrent.Text, txt_Pack_CH_MaxCurrent.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
            }
            else if (!Regex.IsMatch(txt_Pack_Physics_AH_L.Text, txt_Pack_Physics_AH_L.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
            }
            else if (!Regex.IsMatch(txt_Pack_Remain_AH_Set_L.Text, txt_Pack_Remain_AH_Set_L.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
            }
            else if (!Regex.IsMatch(txt_Pack_All_AH_Set_L.Text, txt_Pack_All_AH_Set_L.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
            }
            else if (!Regex.IsMatch(txt_SOC_Adjusting_Mode.Text, txt_SOC_Adjusting_Mode.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
            }
            else if (!Regex.IsMatch(txt_V_SOC_Tab_100.Text, txt_V_SOC_Tab_100.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
            }
            else if (!Regex.IsMatch(txt_V_SOC_Tab_90.Text, txt_V_SOC_Tab_90.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
            }
            else if (!Regex.IsMatch(txt_V_SOC_Tab_80.Text, txt_V_SOC_Tab_80.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
            }
            else if (!Regex.IsMatch(txt_V_SOC_Tab_70.Text, txt_V_SOC_Tab_70.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
            }
            else if (!Regex.IsMatch(txt_V_SOC_Tab_60.Text, txt_V_SOC_Tab_60.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
            }
            else if (!Regex.IsMatch(txt_V_SOC_Tab_50.Text, txt_V_SOC_Tab_50.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
            }
            else if (!Regex.IsMatch(txt_V_SOC_Tab_40.Text, txt_V_SOC_Tab_40.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
            }
            else if (!Regex.IsMatch(txt_V_SOC_Tab_30.Text, txt_V_SOC_Tab_30.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
            }
            else if (!Regex.IsMatch(txt_V_SOC_Tab_20.Text, txt_V_SOC_Tab_20.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
            }
            else if (!Regex.IsMatch(txt_V_SOC_Tab_10.Text, txt_V_SOC_Tab_10.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
            }
            else if (!Regex.IsMatch(txt_CELL_Connect_R_1.Text, txt_CELL_Connect_R_1.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
            }
            else if (!Regex.IsMatch(txt_CELL_Connect_R_2.Text, txt_CELL_Connect_R_2.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
            }
            else if (!Regex.IsMatch(txt_CELL_Connect_R_3.Text, txt_CELL_Connect_R_3.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
            }
            else if (!Regex.IsMatch(txt_CELL_Connect_R_4.Text, txt_CELL_Connect_R_4.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
            }
            else if (!Regex.IsMatch(txt_CELL_Connect_R_5.Text, txt_CELL_Connect_R_5.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
            }
            else if (!Regex.IsMatch(txt_CELL_Connect_R_6.Text, txt_CELL_Connect_R_6.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
            }
            else if (!Regex.IsMatch(txt_CELL_Connect_R_7.Text, txt_CELL_Connect_R_7.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
            }
            else if (!Regex.IsMatch(txt_CELL_Connect_R_8.Text, txt_CELL_Connect_R_8.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
            }
            else if (!Regex.IsMatch(txt_CELL_Connect_R_9.Text, txt_CELL_Connect_R_9.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
            }
            else if (!Regex.IsMatch(txt_CELL_Connect_R_10.Text, txt_CELL_Connect_R_10.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
            }
            else if (!Regex.IsMatch(txt_CELL_Connect_R_11.Text, txt_CELL_Connect_R_11.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
            }
            else if (!Regex.IsMatch(txt_CELL_Connect_R_12.Text, txt_CELL_Connect_R_12.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
            }
            else if (!Regex.IsMatch(txt_CELL_Connect_R_13.Text, txt_CELL_Connect_R_13.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
            }
            else if (!Regex.IsMatch(txt_CELL_Connect_R_14.Text, txt_CELL_Connect_R_14.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
            }
            else if (!Regex.IsMatch(txt_CELL_Connect_R_15.Text, txt_CELL_Connect_R_15.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
            }
            else if (!Regex.IsMatch(txt_CELL_Connect_R_16.Text, txt_CELL_Connect_R_16.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
            }
            else if (!Regex.IsMatch(txt_CELL_Connect_R_17.Text, txt_CELL_Connect_R_17.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
            }
            else if (!Regex.IsMatch(txt_CELL_Connect_R_18.Text, txt_CELL_Connect_R_18.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
            }
            else if (!Regex.IsMatch(txt_CELL_Connect_R_19.Text, txt_CELL_Connect_R_19.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
            }
            else if (!Regex.IsMatch(txt_CELL_Connect_R_20.Text, txt_CELL_Connect_R_20.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
            }
            else if (!Regex.IsMatch(txt_CELL_Connect_R_21.Text, txt_CELL_Connect_R_21.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
            }
            else if (!Regex.IsMatch(txt_CELL_Connect_R_22.Text, txt_CELL_Connect_R_22.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
            }
            else if (!Regex.IsMatch(txt_CELL_Connect_R_23.Text, txt_CELL_Connect_R_23.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
            }
            else if (!Regex.IsMatch(txt_CELL_Connect_R_24.Text, txt_CELL_Connect_R_24.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
            }
            else if (!Regex.IsMatch(txt_CELL_Connect_R_25.Text, txt_CELL_Connect_R_25.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
            }
            else if (!Regex.IsMatch(txt_CELL_Connect_R_26.Text, txt_CELL_Connect_R_26.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
            }
            else if (!Regex.IsMatch(txt_CELL_Connect_R_27.Text, txt_CELL_Connect_R_27.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
            }
            else if (!Regex.IsMatch(txt_CELL_Connect_R_28.Text, txt_CELL_Connect_R_28.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
            }
            else if (!Regex.IsMatch(txt_CELL_Connect_R_29.Text, txt_CELL_Connect_R_29.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
            }
            else if (!Regex.IsMatch(txt_CELL_Connect_R_30.Text, txt_CELL_Connect_R_30.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
            }
            else if (!Regex.IsMatch(txt_CELL_Connect_R_31.Text, txt_CELL_Connect_R_31.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
            }
            else if (!Regex.IsMatch(txt_CELL_Connect_R_32.Text, txt_CELL_Connect_R_32.PatternString))
            {
                // This is the last check. Passing it is the only way to reach the packing code, so
                // a failure in any earlier branch ends the click with nothing sent.
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
            }
            else
            {
                // Parsing, scaling, copying, framing and sending all run inside this try, so the
                // first exception stops the build, and nothing is sent if it occurs before
                // SendByte.
                try
                {
                    // 142 bytes hold 71 16-bit registers. The first 110 bytes come from
                    // settingValue slots 0 to 54, and the bytes from offset 110 on come from the
                    // ID, so the buffer length and the 110 offset must change together.
                    byte[] RegisterByte = new byte[142];
                    // This array has 71 slots, but only indices 0 to 54 are filled and copied.
                    // Slots 55 to 70 stay 0 and are never read by the byte loop.
                    UInt16[] settingValue = new UInt16[71];
                    UInt16 tempValue = 0;
                    #region 填充控制命令
                    // A single decimal is reused for every field. Each TryParse overwrites it
                    // before its cast, so no field's register picks up the previous field's value.
                    decimal vGetValueTemp;
                    //电芯类型
                    // TryParse sets the out value to 0 when parsing fails, so an unparsable field
                    // yields register value 0 rather than an exception.
                    decimal.TryParse(txt_PackCellType.Text.ToString().Trim(), out vGetValueTemp);
                    // Converting a decimal to UInt16 drops the fraction toward zero, so 2.9
                    // becomes 2. A value below 0 or above 65535 throws OverflowException, which
                    // the catch shows as an error tip, aborting the whole write.
                    tempValue = (UInt16)(vGetValueTemp);
                    settingValue[0] = tempValue;
                    //电池串数
                    decimal.TryParse(txt_Pack_Cell_Num_Set.Text.ToString().Trim(), out vGetValueTemp);
                    // A scale of 1 keeps only the whole part, as with the cell type: 16 gives 16,
                    // and 16.8 gives 16.
                    tempValue = (UInt16)(vGetValueTemp * 1);
                    settingValue[1] = tempValue;
                    //总压补偿
                    decimal.TryParse(txt_UV_RES_Compensator.Text.ToString().Trim(), out vGetValueTemp);
                    // Stored in tenths: 1.5 gives 15, while 1.57 gives 15.7, which is cut to 15.
                    // The largest value that fits is 6553.5.
                    tempValue = (UInt16)(vGetValueTemp * 10);
                    settingValue[2] = tempValue;
                    //放电截止电压
                    decimal.TryParse(txt_Pack_OFF_Voltage.Text.ToString().Trim(), out vGetValueTemp);
                    // Stored in thousandths: 2.8 gives 2800. Any value above 65.535 overflows the
                    // 16-bit cast and aborts the write through the catch.
                    tempValue = (UInt16)(vGetValueTemp * 1000);
                    settingValue[3] = tempValue;
                    //充电电流
                    decimal.TryParse(txt_Pack_CH_MaxCurrent.Text.ToString().Trim(), out vGetValueTemp);
                    // Stored in tenths: 100.5 gives 1005, and the limit is 6553.5, as with the
                    // compensation value.
                    tempValue = (UInt16)(vGetValueTemp * 10);
                    settingValue[4] = tempValue;
                    //总容量AH_L
                    UInt64 temp64 = 0;
                    decimal.TryParse(txt_Pack_Physics_AH_L.Text.ToString().Trim(), out vGetValueTemp);
                    // Multiplied before the cast, like the next two fields, so the fraction is kept
                    // up to six places, for example 100.7 gives 100700000.
                    temp64 = (UInt64)(vGetValueTemp * 1000000);
                    // The value is split into two registers, low word first. For example,
                    // 100700000 is 0x06008F60, so slot 5 gets 36704 (0x8F60) and slot 6 gets 1536
                    // (0x0600). In an unchecked context these ulong-to-ushort casts keep only the
                    // low bits, so bits above 32 are dropped, and only inputs up to 4294.967295
                    // come through whole.
                    settingValue[5] = (ushort)temp64;
                    settingValue[6] = (ushort)(temp64 >> 16);
                    //循环充放电量
                    decimal.TryParse(txt_Pack_Remain_AH_Set_L.Text.ToString().Trim(), out vGetValueTemp);
                    // Uses the same scale and the same low-then-high split as the total capacity,
                    // into slots 7 and 8. A negative input throws on the UInt64 cast rather than
                    // wrapping around.
                    temp64 = (UInt64)(vGetValueTemp * 1000000);
                    settingValue[7] = (ushort)temp64;
                    tempValue = (ushort)(temp64 >> 16);
                    settingValue[8] = tempValue;
                    //累计充放电量
                    decimal.TryParse(txt_Pack_All_AH_Set_L.Text.ToString().Trim(), out vGetValueTemp);
                    // Uses the same scale and split again, into slots 9 and 10, which are the last
                    // two-register value before the SOC table.
                    temp64 = (UInt64)(vGetValueTemp * 1000000);
                    settingValue[9] = (ushort)temp64;
                    settingValue[10] = (ushort)(temp64 >> 16);
                    //100%SOC
                    decimal.TryParse(txt_V_SOC_Tab_100.Text.ToString().Trim(), out vGetValueTemp);
                    // The SOC table entries from 100% down to 0% fill slots 11 to 21 in descending
                    // order, each stored in thousandths: 3.35 gives 3350, and 3.3505 gives 3350.5,
                    // which is cut to 3350.
                    tempValue = (UInt16)(vGetValueTemp * 1000);
                    settingValue[11] = tempValue;
                    //90%SOC
                    decimal.TryParse(txt_V_SOC_Tab_90.Text.ToString().Trim(), out vGetValueTemp);
                    tempValue = (UInt16)(vGetValueTemp * 1000);
                    settingValue[12] = tempValue;
                    //80%SOC
                    decimal.TryParse(txt_V_SOC_Tab_80.Text.ToString().Trim(), out vGetValueTemp);
                    tempValue = (UInt16)(vGetValueTemp * 1000);
                    settingValue[13] = tempValue;
                    //70%SOC
                    decimal.TryParse(txt_V_SOC_Tab_70.Text.ToString().Trim(), out vGetValueTemp);
                    tempValue = (UInt16)(vGetValueTemp * 1000);
                    settingValue[14] = tempValue;
                    //60%SOC
                    decimal.TryParse(txt_V_SOC_Tab_60.Text.ToString().Trim(), out vGetValueTemp);
                    tempValue = (UInt16)(vGetValueTemp * 1000);
                    settingValue[15] = tempValue;
                    //50%SOC
                    decimal.TryParse(txt_V_SOC_Tab_50.Text.ToString().Trim(), out vGetValueTemp);
                    // The 50% entry lands in slot 16, the middle of the eleven table slots,
                    // following the same rule of slot 21 minus the percent divided by 10.
                    tempValue = (UInt16)(vGetValueTemp * 1000);
                    settingValue[16] = tempValue;
                    //40%SOC
                    decimal.TryParse(txt_V_SOC_Tab_40.Text.ToString().Trim(), out vGetValueTemp);
                    tempValue = (UInt16)(vGetValueTemp * 1000);
                    settingValue[17] = tempValue;
                    //30%SOC
                    decimal.TryParse(txt_V_SOC_Tab_30.Text.ToString().Trim(), out vGetValueTemp);
                    tempValue = (UInt16)(vGetValueTemp * 1000);
                    settingValue[18] = tempValue;
                    //20%SOC
                    decimal.TryParse(txt_V_SOC_Tab_20.Text.ToString().Trim(), out vGetValueTemp);
                    tempValue = (UInt16)(vGetValueTemp * 1000);
                    settingValue[19] = tempValue;
                    //10%SOC
                    decimal.TryParse(txt_V_SOC_Tab_10.Text.ToString().Trim(), out vGetValueTemp);
                    // The 10% entry fills slot 20, leaving slot 21 for the 0% entry just below,
                    // which is the last entry in the table.
                    tempValue = (UInt16)(vGetValueTemp * 1000);
                    settingValue[20] = tempValue;
                    //0%SOC
                    // This field is read without a pattern check above, so non-numeric text falls
                    // back to 0 through TryParse. A negative or too-large value still throws on
                    // the cast.
                    decimal.TryParse(txt_V_SOC_Tab_0.Text.ToString().Trim(), out vGetValueTemp);
                    tempValue = (UInt16)(vGetValueTemp * 1000);
                    settingValue[21] = tempValue;
                    //SOC校准模式
                    decimal.TryParse(txt_SOC_Adjusting_Mode.Text.ToString().Trim(), out vGetValueTemp);
                    // The mode is stored unscaled at slot 22, so only whole numbers survive: 1
                    // gives 1, and 1.9 also gives 1.
                    tempValue = (UInt16)(vGetValueTemp);
                    settingValue[22] = tempValue;
                    //连接片导阻1
                    decimal.TryParse(txt_CELL_Connect_R_1.Text.ToString().Trim(), out vGetValueTemp);
                    // Connector resistances 1 to 32 fill slots 23 to 54, with resistor n at slot
                    // 22 + n, each stored in tenths: 0.25 gives 2.5, which is cut to 2, so any
                    // detail finer than 0.1 is lost.
                    tempValue = (UInt16)(vGetValueTemp * 10);
                    settingValue[23] = tempValue;
                    //连接片导阻2
                    decimal.TryParse(txt_CELL_Connect_R_2.Text.ToString().Trim(), out vGetValueTemp);
                    tempValue = (UInt16)(vGetValueTemp * 10);
                    settingValue[24] = tempValue;
                    //连接片导阻3
                    decimal.TryParse(txt_CELL_Connect_R_3.Text.ToString().Trim(), out vGetValueTemp);
                    tempValue = (UInt16)(vGetValueTemp * 10);
                    settingValue[25] = tempValue;
                    //连接片导阻4
                    decimal.TryParse(txt_CELL_Connect_R_4.Text.ToString().Trim(), out vGetValueTemp);
                    tempValue = (UInt16)(vGetValueTemp * 10);
                    settingValue[26] = tempValue;
                    //连接片导阻5
                    decimal.TryParse(txt_CELL_Connect_R_5.Text.ToString().Trim(), out vGetValueTemp);
                    tempValue = (UInt16)(vGetValueTemp * 10);
                    settingValue[27] = tempValue;
                    //连接片导阻6
                    decimal.TryParse(txt_CELL_Connect_R_6.Text.ToString().Trim(), out vGetValueTemp);
                    tempValue = (UInt16)(vGetValueTemp * 10);
                    settingValue[28] = tempValue;
                    //连接片导阻7
                    decimal.TryParse(txt_CELL_Connect_R_7.Text.ToString().Trim(), out vGetValueTemp);
                    tempValue = (UInt16)(vGetValueTemp * 10);
                    settingValue[29] = tempValue;
                    //连接片导阻8
                    decimal.TryParse(txt_CELL_Connect_R_8.Text.ToString().Trim(), out vGetValueTemp);
                    tempValue = (UInt16)(vGetValueTemp * 10);
                    settingValue[30] = tempValue;
                    //连接片导阻9
                    decimal.TryParse(txt_CELL_Connect_R_9.Text.ToString().Trim(), out vGetValueTemp);
                    tempValue = (UInt16)(vGetValueTemp * 10);
                    settingValue[31] = tempValue;
                    //连接片导阻10
                    decimal.TryParse(txt_CELL_Connect_R_10.Text.ToString().Trim(), out vGetValueTemp);
                    tempValue = (UInt16)(vGetValueTemp * 10);
                    settingValue[32] = tempValue;
                    //连接片导阻11
                    decimal.TryParse(txt_CELL_Connect_R_11.Text.ToString().Trim(), out vGetValueTemp);
                    tempValue = (UInt16)(vGetValueTemp * 10);
                    settingValue[33] = tempValue;
                    //连接片导阻12
                    decimal.TryParse(txt_CELL_Connect_R_12.Text.ToString().Trim(), out vGetValueTemp);
                    tempValue = (UInt16)(vGetValueTemp * 10);
                    settingValue[34] = tempValue;
                    //连接片导阻13
                    decimal.TryParse(txt_CELL_Connect_R_13.Text.ToString().Trim(), out vGetValueTemp);
                    tempValue = (UInt16)(vGetValueTemp * 10);
                    settingValue[35] = tempValue;
                    //连接片导阻14
                    decimal.TryParse(txt_CELL_Connect_R_14.Text.ToString().Trim(), out vGetValueTemp);
                    tempValue = (UInt16)(vGetValueTemp * 10);
                    settingValue[36] = tempValue;
                    //连接片导阻15
                    decimal.TryParse(txt_CELL_Connect_R_15.Text.ToString().Trim(), out vGetValueTemp);
                    tempValue = (UInt16)(vGetValueTemp * 10);
                    settingValue[37] = tempValue;
                    //连接片导阻16
                    decimal.TryParse(txt_CELL_Connect_R_16.Text.ToString().Trim(), out vGetValueTemp);
                    // Resistor 16 sits at slot 38 by the rule of 22 + n, which marks the midpoint
                    // of the resistance block.
                    tempValue = (UInt16)(vGetValueTemp * 10);
                    settingValue[38] = tempValue;
                    //连接片导阻17
                    decimal.TryParse(txt_CELL_Connect_R_17.Text.ToString().Trim(), out vGetValueTemp);
                    tempValue = (UInt16)(vGetValueTemp * 10);
                    settingValue[39] = tempValue;
                    //连接片导阻18
                    decimal.TryParse(txt_CELL_Connect_R_18.Text.ToString().Trim(), out vGetValueTemp);
                    tempValue = (UInt16)(vGetValueTemp * 10);
                    settingValue[40] = tempValue;
                    //连接片导阻19
                    decimal.TryParse(txt_CELL_Connect_R_19.Text.ToString().Trim(), out vGetValueTemp);
                    tempValue = (UInt16)(vGetValueTemp * 10);
                    settingValue[41] = tempValue;
                    //连接片导阻20
                    decimal.TryParse(txt_CELL_Connect_R_20.Text.ToString().Trim(), out vGetValueTemp);
                    tempValue = (UInt16)(vGetValueTemp * 10);
                    settingValue[42] = tempValue;
                    //连接片导阻21
                    decimal.TryParse(txt_CELL_Connect_R_21.Text.ToString().Trim(), out vGetValueTemp);
                    tempValue = (UInt16)(vGetValueTemp * 10);
                    settingValue[43] = tempValue;
                    //连接片导阻22
                    decimal.TryParse(txt_CELL_Connect_R_22.Text.ToString().Trim(), out vGetValueTemp);
                    tempValue = (UInt16)(vGetValueTemp * 10);
                    settingValue[44] = tempValue;
                    //连接片导阻23
                    decimal.TryParse(txt_CELL_Connect_R_23.Text.ToString().Trim(), out vGetValueTemp);
                    tempValue = (UInt16)(vGetValueTemp * 10);
                    settingValue[45] = tempValue;
                    //连接片导阻24
                    decimal.TryParse(txt_CELL_Connect_R_24.Text.ToString().Trim(), out vGetValueTemp);
                    tempValue = (UInt16)(vGetValueTemp * 10);
                    settingValue[46] = tempValue;
                    //连接片导阻25
                    decimal.TryParse(txt_CELL_Connect_R_25.Text.ToString().Trim(), out vGetValueTemp);
                    tempValue = (UInt16)(vGetValueTemp * 10);
                    settingValue[47] = tempValue;
                    //连接片导阻26
                    decimal.TryParse(txt_CELL_Connect_R_26.Text.ToString().Trim(), out vGetValueTemp);
                    tempValue = (UInt16)(vGetValueTemp * 10);
                    settingValue[48] = tempValue;
                    //连接片导阻27
                    decimal.TryParse(txt_CELL_Connect_R_27.Text.ToString().Trim(), out vGetValueTemp);
                    tempValue = (UInt16)(vGetValueTemp * 10);
                    settingValue[49] = tempValue;
                    //连接片导阻28
                    decimal.TryParse(txt_CELL_Connect_R_28.Text.ToString().Trim(), out vGetValueTemp);
                    tempValue = (UInt16)(vGetValueTemp * 10);
                    settingValue[50] = tempValue;
                    //连接片导阻29
                    decimal.TryParse(txt_CELL_Connect_R_29.Text.ToString().Trim(), out vGetValueTemp);
                    tempValue = (UInt16)(vGetValueTemp * 10);
                    settingValue[51] = tempValue;
                    //连接片导阻30
                    decimal.TryParse(txt_CELL_Connect_R_30.Text.ToString().Trim(), out vGetValueTemp);
                    tempValue = (UInt16)(vGetValueTemp * 10);
                    settingValue[52] = tempValue;
                    //连接片导阻31
                    decimal.TryParse(txt_CELL_Connect_R_31.Text.ToString().Trim(), out vGetValueTemp);
                    tempValue = (UInt16)(vGetValueTemp * 10);
                    settingValue[53] = tempValue;
                    //连接片导阻32
                    decimal.TryParse(txt_CELL_Connect_R_32.Text.ToString().Trim(), out vGetValueTemp);
                    // Resistor 32 fills slot 54, the last slot copied by the byte loop. Adding a
                    // register after it means raising the loop bound of 55 and moving the ID
                    // offset of 110 to match.
                    tempValue = (UInt16)(vGetValueTemp * 10);
                    settingValue[54] = tempValue;
                    //柜号
                    byte[] ID = Helper.StringPadRight(txt_PACK_ID.Text.ToString().Trim(), 32, 0);

                    #endregion
                    // left_index walks RegisterByte from 0, adding two bytes per register, so
                    // after 55 registers it stands at 110, the offset where the ID copy begins.
                    int left_index = 0;
                    // The bound of 55 matches the filled slots 0 to 54, not settingValue's length
                    // of 71.
                    for (int i = 0; i < 55; i++)
                    {
                        // BitConverter.GetBytes on a UInt16 returns two bytes in the machine's
                        // byte order. On a little-endian machine, 3650 (0x0E42) becomes 0x42
                        // followed by 0x0E, low byte first.
                        byte[] getOneRegValue = BitConverter.GetBytes(settingValue[i]);
                        for (int j = 0; j < getOneRegValue.Length; j++)
                        {
                            RegisterByte[left_index] = getOneRegValue[j];
                            left_index++;
                        }
                    }
                    // The ID array comes from Helper.StringPadRight called with 32 and 0, and its
                    // bytes are placed from offset 110. Thirty-two bytes fill offsets 110 to 141,
                    // which ends exactly at the buffer's last index. A longer array would index
                    // past 141 and throw into the catch, and a shorter one would leave the
                    // remaining bytes at 0.
                    for (int i = 0; i < ID.Length; i++)
                    {
                        RegisterByte[110 + i] = ID[i];
                    }
                    // The second argument equals the buffer length of 142, and the other two
                    // numbers are passed as they stand. Only the frame returned by
                    // Helper.WriteData is handed to SendByte, never RegisterByte itself.
                    byte[] byteWrite = Helper.WriteData(152, 142, 34, RegisterByte);
                    SendByte(byteWrite);
                }
                catch (System.Exception ex)
                {
                    // Exceptions from parsing casts, the byte copy, framing or sending all end
                    // here, and the exception's own message is shown in place of the localized
                    // input-error text used by the checks above.
                    FrmTips.ShowTipsError(this, ex.Message.ToString());
                    return;
                }
            }
        }
    }
}
