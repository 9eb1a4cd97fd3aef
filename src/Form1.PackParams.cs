/*
 * Reads and writes pack parameters through SendByte, using request frames built by Helper.ReadData
 * and Helper.WriteData. Each read button empties its text box and then asks for that box's
 * register range. Each write button checks the box against its PatternString, encodes the value
 * and sends it to the same address the read uses. Connection-resistance entries 15 to 32 sit two
 * apart, at 226 through 260, each holding a two-byte value in tenths. The pack ID takes 32 bytes
 * from 262, and the all-parameters read blanks every related single and batch box before asking
 * for the whole block.
 */
using System;
using System.Text.RegularExpressions;
using MelneBex.Forms;

namespace MelneBex
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Shared by every write path that rejects input, so a failed pattern check shows the same
        /// tip everywhere.
        /// </summary>
        private void ShowSetInputError()
        {
            // Looks the message up by key for the current language; an empty result falls back to
            // the built-in Chinese text, so the tip is never blank.
            var msg = MultiLanguage.GetTextMsg("set_input_err").ToString();
            FrmTips.ShowTipsError(this, msg == "" ? "设置值输入不符合要求" : msg);
        }

        /// <summary>
        /// 功能：按0.1精度写入单个寄存器值
        /// </summary>
        private void WriteTenthValue(string text, string pattern, int address)
        {
            // A pattern mismatch shows the tip and returns before anything is encoded, so no frame
            // is sent for rejected text.
            if (!Regex.IsMatch(text, pattern))
            {
                ShowSetInputError();
                return;
            }
            try
            {
                // The pattern check above is what keeps the text numeric; TryParse leaves value at
                // 0 when the text cannot be parsed.
                decimal.TryParse(text, out decimal value);
                // Scales to tenths and truncates toward zero: "12.34" gives 123.4, stored as 123.
                // A decimal outside the ushort range throws OverflowException, which the catch
                // below shows. For example, 6553.6 becomes 65536, and -1 becomes -10.
                ushort raw = (ushort)(value * 10);
                // BitConverter uses the machine's byte order, so on a little-endian PC 123 becomes
                // {0x7B, 0x00}.
                byte[] data = BitConverter.GetBytes(raw);
                // The length argument 2 matches the two bytes in data, the same length the
                // matching read requests.
                SendByte(Helper.WriteData(address, 2, 34, data));
            }
            catch (Exception ex)
            {
                // Frame building or sending errors, and the overflow above, are shown as a tip
                // instead of escaping the click handler.
                FrmTips.ShowTipsError(this, ex.Message);
            }
        }

        /// <summary>
        /// Clearing the box before the request means any text that appears afterwards does not come
        /// from before this read.
        /// </summary>
        private void btn_CELL_Connect_R_15_read_Click(object sender, EventArgs e)
        {
            txt_CELL_Connect_R_15.Text = "";
            // Entry n is at 226 + 2 × (n − 15), so entry 15 is at 226, and each entry is two long.
            SendByte(Helper.ReadData(226, 2, 2));
        }

        /// <summary>
        /// Uses the same address as the matching read, so a value written here comes back on the
        /// next read of 226.
        /// </summary>
        private void btn_CELL_Connect_R_15_write_Click(object sender, EventArgs e)
        {
            WriteTenthValue(txt_CELL_Connect_R_15.Text, txt_CELL_Connect_R_15.PatternString, 226);
        }

        private void btn_CELL_Connect_R_16_read_Click(object sender, EventArgs e)
        {
            txt_CELL_Connect_R_16.Text = "";
            // Entry 16 is at 226 + 2 = 228.
            SendByte(Helper.ReadData(228, 2, 2));
        }

        private void btn_CELL_Connect_R_16_write_Click(object sender, EventArgs e)
        {
            // The address must match the read handler's 228, or the write lands on the
            // neighbouring entry.
            WriteTenthValue(txt_CELL_Connect_R_16.Text, txt_CELL_Connect_R_16.PatternString, 228);
        }

        private void btn_CELL_Connect_R_17_read_Click(object sender, EventArgs e)
        {
            txt_CELL_Connect_R_17.Text = "";
            SendByte(Helper.ReadData(230, 2, 2));
        }

        private void btn_CELL_Connect_R_17_write_Click(object sender, EventArgs e)
        {
            WriteTenthValue(txt_CELL_Connect_R_17.Text, txt_CELL_Connect_R_17.PatternString, 230);
        }

        private void btn_CELL_Connect_R_18_read_Click(object sender, EventArgs e)
        {
            txt_CELL_Connect_R_18.Text = "";
            SendByte(Helper.ReadData(232, 2, 2));
        }

        private void btn_CELL_Connect_R_18_write_Click(object sender, EventArgs e)
        {
            WriteTenthValue(txt_CELL_Connect_R_18.Text, txt_CELL_Connect_R_18.PatternString, 232);
        }

        private void btn_CELL_Connect_R_19_read_Click(object sender, EventArgs e)
        {
            txt_CELL_Connect_R_19.Text = "";
            SendByte(Helper.ReadData(234, 2, 2));
        }

        private void btn_CELL_Connect_R_19_write_Click(object sender, EventArgs e)
        {
            WriteTenthValue(txt_CELL_Connect_R_19.Text, txt_CELL_Connect_R_19.PatternString, 234);
        }

        private void btn_CELL_Connect_R_20_read_Click(object sender, EventArgs e)
        {
            txt_CELL_Connect_R_20.Text = "";
            // Entry 20 is at 226 + 2 × 5 = 236.
            SendByte(Helper.ReadData(236, 2, 2));
        }

        private void btn_CELL_Connect_R_20_write_Click(object sender, EventArgs e)
        {
            // The pattern, scaling and error handling all come from WriteTenthValue; only the box
            // and address differ per entry.
            WriteTenthValue(txt_CELL_Connect_R_20.Text, txt_CELL_Connect_R_20.PatternString, 236);
        }

        private void btn_CELL_Connect_R_21_read_Click(object sender, EventArgs e)
        {
            txt_CELL_Connect_R_21.Text = "";
            SendByte(Helper.ReadData(238, 2, 2));
        }

        private void btn_CELL_Connect_R_21_write_Click(object sender, EventArgs e)
        {
            WriteTenthValue(txt_CELL_Connect_R_21.Text, txt_CELL_Connect_R_21.PatternString, 238);
        }

        private void btn_CELL_Connect_R_22_read_Click(object sender, EventArgs e)
        {
            txt_CELL_Connect_R_22.Text = "";
            SendByte(Helper.ReadData(240, 2, 2));
        }

        private void btn_CELL_Connect_R_22_write_Click(object sender, EventArgs e)
        {
            WriteTenthValue(txt_CELL_Connect_R_22.Text, txt_CELL_Connect_R_22.PatternString, 240);
        }

        private void btn_CELL_Connect_R_23_read_Click(object sender, EventArgs e)
        {
            txt_CELL_Connect_R_23.Text = "";
            SendByte(Helper.ReadData(242, 2, 2));
        }

        private void btn_CELL_Connect_R_23_write_Click(object sender, EventArgs e)
        {
            WriteTenthValue(txt_CELL_Connect_R_23.Text, txt_CELL_Connect_R_23.PatternString, 242);
        }

        private void btn_CELL_Connect_R_24_read_Click(object sender, EventArgs e)
        {
            txt_CELL_Connect_R_24.Text = "";
            // Entry 24 is at 226 + 2 × 9 = 244.
            SendByte(Helper.ReadData(244, 2, 2));
        }

        private void btn_CELL_Connect_R_24_write_Click(object sender, EventArgs e)
        {
            WriteTenthValue(txt_CELL_Connect_R_24.Text, txt_CELL_Connect_R_24.PatternString, 244);
        }

        private void btn_CELL_Connect_R_25_read_Click(object sender, EventArgs e)
        {
            txt_CELL_Connect_R_25.Text = "";
            SendByte(Helper.ReadData(246, 2, 2));
        }

        private void btn_CELL_Connect_R_25_write_Click(object sender, EventArgs e)
        {
            WriteTenthValue(txt_CELL_Connect_R_25.Text, txt_CELL_Connect_R_25.PatternString, 246);
        }

        private void btn_CELL_Connect_R_26_read_Click(object sender, EventArgs e)
        {
            txt_CELL_Connect_R_26.Text = "";
            SendByte(Helper.ReadData(248, 2, 2));
        }

        private void btn_CELL_Connect_R_26_write_Click(object sender, EventArgs e)
        {
            WriteTenthValue(txt_CELL_Connect_R_26.Text, txt_CELL_Connect_R_26.PatternString, 248);
        }

        private void btn_CELL_Connect_R_27_read_Click(object sender, EventArgs e)
        {
            txt_CELL_Connect_R_27.Text = "";
            // Entry 27 is at 226 + 2 × 12 = 250.
            SendByte(Helper.ReadData(250, 2, 2));
        }

        private void btn_CELL_Connect_R_27_write_Click(object sender, EventArgs e)
        {
            WriteTenthValue(txt_CELL_Connect_R_27.Text, txt_CELL_Connect_R_27.PatternString, 250);
        }

        private void btn_CELL_Connect_R_28_read_Click(object sender, EventArgs e)
        {
            txt_CELL_Connect_R_28.Text = "";
            SendByte(Helper.ReadData(252, 2, 2));
        }

        private void btn_CELL_Connect_R_28_write_Click(object sender, EventArgs e)
        {
            WriteTenthValue(txt_CELL_Connect_R_28.Text, txt_CELL_Connect_R_28.PatternString, 252);
        }

        private void btn_CELL_Connect_R_29_read_Click(object sender, EventArgs e)
        {
            txt_CELL_Connect_R_29.Text = "";
            SendByte(Helper.ReadData(254, 2, 2));
        }

        private void btn_CELL_Connect_R_29_write_Click(object sender, EventArgs e)
        {
            WriteTenthValue(txt_CELL_Connect_R_29.Text, txt_CELL_Connect_R_29.PatternString, 254);
        }

        private void btn_CELL_Connect_R_30_read_Click(object sender, EventArgs e)
        {
            txt_CELL_Connect_R_30.Text = "";
            // Entry 30 is at 256, past 255, so the address no longer fits in one byte.
            // Helper.ReadData takes it as an int here.
            SendByte(Helper.ReadData(256, 2, 2));
        }

        private void btn_CELL_Connect_R_30_write_Click(object sender, EventArgs e)
        {
            WriteTenthValue(txt_CELL_Connect_R_30.Text, txt_CELL_Connect_R_30.PatternString, 256);
        }

        private void btn_CELL_Connect_R_31_read_Click(object sender, EventArgs e)
        {
            txt_CELL_Connect_R_31.Text = "";
            SendByte(Helper.ReadData(258, 2, 2));
        }

        private void btn_CELL_Connect_R_31_write_Click(object sender, EventArgs e)
        {
            WriteTenthValue(txt_CELL_Connect_R_31.Text, txt_CELL_Connect_R_31.PatternString, 258);
        }

        private void btn_CELL_Connect_R_32_read_Click(object sender, EventArgs e)
        {
            txt_CELL_Connect_R_32.Text = "";
            // Entry 32 is the last resistance entry, at 260, ending at 262, where the pack ID
            // begins.
            SendByte(Helper.ReadData(260, 2, 2));
        }

        private void btn_CELL_Connect_R_32_write_Click(object sender, EventArgs e)
        {
            WriteTenthValue(txt_CELL_Connect_R_32.Text, txt_CELL_Connect_R_32.PatternString, 260);
        }

        /// <summary>
        /// The pack ID is a 32-long block at 262, directly after entry 32, rather than a two-byte
        /// value.
        /// </summary>
        private void btn_PACK_ID_read_Click(object sender, EventArgs e)
        {
            txt_PACK_ID.Text = "";
            // The length 32 here matches the 32 bytes that the write handler pads to.
            SendByte(Helper.ReadData(262, 32, 2));
        }

        private void btn_PACK_ID_write_Click(object sender, EventArgs e)
        {
            // The same PatternString check as the numeric entries applies, so text rejected by the
            // box's pattern is never sent.
            if (!Regex.IsMatch(txt_PACK_ID.Text, txt_PACK_ID.PatternString))
            {
                ShowSetInputError();
                return;
            }
            try
            {
                var packId = txt_PACK_ID.Text;
                // Pads the text out to 32 bytes with zero bytes, so the frame always carries the
                // full block length.
                byte[] data = Helper.StringPadRight(packId, 32, 0);
                // The length 32 and the padded data must agree; the write uses the same address
                // and length as the read.
                SendByte(Helper.WriteData(262, 32, 34, data));
            }
            catch (Exception ex)
            {
                FrmTips.ShowTipsError(this, ex.Message);
            }
        }

        /// <summary>
        /// Blanks every box the all-parameters read can fill, both the single-parameter boxes and
        /// their batch counterparts, so no value from an earlier read stays visible.
        /// </summary>
        private void ClearDcbcsText()
        {
            txt_PACK_ID.Text = "";
            txt_PackCellType.Text = "";
            // A SelectedIndex of -1 leaves the combo box with no selected item, matching the
            // emptied txt_PackCellType.
            cbbPackCellType.SelectedIndex = -1;
            txt_Pack_Cell_Num_Set.Text = "";
            txt_quick_Pack_Cell_Num.Text = "";
            txt_UV_RES_Compensator.Text = "";
            txt_Pack_OFF_Voltage.Text = "";
            txt_Pack_CH_MaxCurrent.Text = "";
            txt_Pack_Physics_AH_L.Text = "";
            txtQuick_Pack_Physics_AH.Text = "";
            txt_Pack_Remain_AH_Set_L.Text = "";
            txt_Pack_All_AH_Set_L.Text = "";
            txt_SOC_Adjusting_Mode.Text = "";
            txt_V_SOC_Tab_100.Text = "";
            txt_V_SOC_Tab_90.Text = "";
            txt_V_SOC_Tab_80.Text = "";
            txt_V_SOC_Tab_70.Text = "";
            txt_V_SOC_Tab_60.Text = "";
            txt_V_SOC_Tab_50.Text = "";
            txt_V_SOC_Tab_40.Text = "";
            txt_V_SOC_Tab_30.Text = "";
            txt_V_SOC_Tab_20.Text = "";
            txt_V_SOC_Tab_10.Text = "";
            txt_V_SOC_Tab_0.Text = "";
            // All 32 resistance boxes are cleared here, including 1 to 14, whose handlers are not
            // in this part of the class.
            txt_CELL_Connect_R_1.Text = "";
            txt_CELL_Connect_R_2.Text = "";
            txt_CELL_Connect_R_3.Text = "";
            txt_CELL_Connect_R_4.Text = "";
            txt_CELL_Connect_R_5.Text = "";
            txt_CELL_Connect_R_6.Text = "";
            txt_CELL_Connect_R_7.Text = "";
            txt_CELL_Connect_R_8.Text = "";
            txt_CELL_Connect_R_9.Text = "";
            txt_CELL_Connect_R_10.Text = "";
            txt_CELL_Connect_R_11.Text = "";
            txt_CELL_Connect_R_12.Text = "";
            txt_CELL_Connect_R_13.Text = "";
            txt_CELL_Connect_R_14.Text = "";
            txt_CELL_Connect_R_15.Text = "";
            txt_CELL_Connect_R_16.Text = "";
            txt_CELL_Connect_R_17.Text = "";
            txt_CELL_Connect_R_18.Text = "";
            txt_CELL_Connect_R_19.Text = "";
            txt_CELL_Connect_R_20.Text = "";
            txt_CELL_Connect_R_21.Text = "";
            txt_CELL_Connect_R_22.Text = "";
            txt_CELL_Connect_R_23.Text = "";
            txt_CELL_Connect_R_24.Text = "";
            txt_CELL_Connect_R_25.Text = "";
            txt_CELL_Connect_R_26.Text = "";
            txt_CELL_Connect_R_27.Text = "";
            txt_CELL_Connect_R_28.Text = "";
            txt_CELL_Connect_R_29.Text = "";
            txt_CELL_Connect_R_30.Text = "";
            txt_CELL_Connect_R_31.Text = "";
            txt_CELL_Connect_R_32.Text = "";
            // The batch boxes follow the same order as the single ones: cell settings, capacities,
            // the SOC voltage table from 100 down to 0, then resistances and the ID.
            txtBatchDCLX.Text = "";
            txtBatchDCSJCS.Text = "";
            txt_quick_Pack_Cell_Num.Text = "";
            txtBatchQYNZBC.Text = "";
            txtBatchZDGJDY.Text = "";
            txtBatchCDQQDL.Text = "";
            txtBatchDCWLRL.Text = "";
            txtQuick_Pack_Physics_AH.Text = "";
            txtBatchSYRL.Text = "";
            txtBatchZGXHRL.Text = "";
            txtBatchDTDY100.Text = "";
            txtBatchDTDY90.Text = "";
            txtBatchDTDY80.Text = "";
            txtBatchDTDY70.Text = "";
            txtBatchDTDY60.Text = "";
            txtBatchDTDY50.Text = "";
            txtBatchDTDY40.Text = "";
            txtBatchDTDY30.Text = "";
            txtBatchDTDY20.Text = "";
            txtBatchDTDY10.Text = "";
            txtBatchDTDY0.Text = "";
            txtBatchSocJZFS.Text = "";
            // Batch resistance boxes 1 to 32 pair with txt_CELL_Connect_R_1 to R_32 above.
            txtBatchLJNZ1.Text = "";
            txtBatchLJNZ2.Text = "";
            txtBatchLJNZ3.Text = "";
            txtBatchLJNZ4.Text = "";
            txtBatchLJNZ5.Text = "";
            txtBatchLJNZ6.Text = "";
            txtBatchLJNZ7.Text = "";
            txtBatchLJNZ8.Text = "";
            txtBatchLJNZ9.Text = "";
            txtBatchLJNZ10.Text = "";
            txtBatchLJNZ11.Text = "";
            txtBatchLJNZ12.Text = "";
            txtBatchLJNZ13.Text = "";
            txtBatchLJNZ14.Text = "";
            txtBatchLJNZ15.Text = "";
            txtBatchLJNZ16.Text = "";
            txtBatchLJNZ17.Text = "";
            txtBatchLJNZ18.Text = "";
            txtBatchLJNZ19.Text = "";
            txtBatchLJNZ20.Text = "";
            txtBatchLJNZ21.Text = "";
            txtBatchLJNZ22.Text = "";
            txtBatchLJNZ23.Text = "";
            txtBatchLJNZ24.Text = "";
            txtBatchLJNZ25.Text = "";
            txtBatchLJNZ26.Text = "";
            txtBatchLJNZ27.Text = "";
            txtBatchLJNZ28.Text = "";
            txtBatchLJNZ29.Text = "";
            txtBatchLJNZ30.Text = "";
            txtBatchLJNZ31.Text = "";
            txtBatchLJNZ32.Text = "";
            // The batch ID box is cleared last, after the resistances, mirroring where txt_PACK_ID
            // sits in the register block.
            txtBatchDCID.Text = "";
        }

        /// <summary>
        /// Clearing has to come before the request; clearing after sending could erase values that
        /// are already filled in by the time the clearing runs.
        /// </summary>
        private void btn_dcb_All_read_Click(object sender, EventArgs e)
        {
            ClearDcbcsText();
            // Starting at 152 with length 142 ends at 294, the same end as the pack ID's 262 + 32.
            // This one request therefore covers every resistance entry and the pack ID read
            // individually above.
            SendByte(Helper.ReadData(152, 142, 2));
        }
    }
}
