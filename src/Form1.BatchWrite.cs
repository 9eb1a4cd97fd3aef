/*
 * Gathers every value on the batch-setting page, turns each one into a fixed-point integer or
 * padded text, and packs eight parameter categories into the byte-array fields bytewriteDycs,
 * bytewriteWdcs, bytewriteDlcs, bytewriteJhcs, bytewriteDcbcs, bytewriteXtcs, bytewriteQtcs and
 * bytewriteCjcs. The temperature block also goes through Helper.WriteData, and the result is
 * stored in BatchWriteDataBuf. The single click handler runs in a fixed order: optional
 * password-format checks, then a parse, scale, cast and byte copy for each category, then a check
 * that at least one category box is ticked, and finally it sets the batch state fields and starts
 * batch_timer. Every category is rebuilt on each click whether or not its box is ticked, and the
 * results are left in form fields rather than returned. One out-of-range entry in any category
 * ends the whole click in the single catch block.
 */
using System;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO.Ports;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Data;
using System.Threading; //添加线程命名空间
using System.Timers;
using GMap.NET;
using MelneBex.Forms;
using NPOI.XSSF.UserModel;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.POIFS.FileSystem;
using Newtonsoft.Json;
using System.Text.RegularExpressions;
using System.Net.Http;

namespace MelneBex
{
    public partial class Form1 : Form
    {
        #region//参数设置下传
        /// <summary>
        /// Runs when the batch-write button is clicked. All results are left in form fields, so the
        /// order of the steps below matters: the buffers are filled first, the category selection
        /// is checked next, and the batch state is armed last.
        /// </summary>
        private void btnBatchWrite_Click(object sender, EventArgs e)
        {

           
            // count is only used at the end, where it is reset to 2 and then counts the ticked
            // category boxes. The eight fields below are replaced here with zero-filled arrays
            // before any validation, so a failed password check leaves them cleared. Each one
            // except bytewriteCjcs is later reallocated at the same size (for example 52 = 2 × 26
            // words), and bytewriteCjcs grows from 114 to 146 bytes.
            int count = 0;

            /////////////////////////////////////////////////////////////////////////////////////
            //初始化动态点数据
            bytewriteDycs = new byte[52];

            //初始化温度参数设置
            bytewriteWdcs = new byte[44];

            //初始化电流参数设置
            bytewriteDlcs = new byte[32];

            //初始化均衡参数设置
            bytewriteJhcs = new byte[12];

            //初始化电池包参数设置
            bytewriteDcbcs = new byte[142];

            //初始化系统参数设置
            bytewriteXtcs = new byte[80];

            //初始化其他参数设置
            bytewriteQtcs = new byte[18];

            //初始化采集参数设置
            bytewriteCjcs = new byte[114];

            // k, m and indexs are scratch loop counters and a running write offset, shared by
            // every packing loop in the method. Each block resets them before use.
            int k = 0;
            int m = 0;
            int indexs = 0;
            ushort uss = 0;
            // Twenty-six 16-bit words give exactly the 52 bytes that bytewriteDycs is rebuilt with
            // further down.
            ushort[] dycsWords = new ushort[26];
            // otstr holds each parsed decimal. Decimal is used so that scaling by 10 or 1000 is
            // exact before the cast, for example 3.65 × 1000 = 3650 with no binary rounding.
            decimal otstr = 0;

            // An OverflowException from any decimal-to-integer cast, or an index error while
            // copying padded text, jumps straight to the catch at the end. In that case the batch
            // state is never armed and later buffers are not rebuilt.
            try
            {
                // Each password box carries its own regular expression in PatternString, and that
                // pattern is read just before its box is tested.
                String patternString = txtBatchAuth1.PatternString;
                // The five password formats are checked only when the system-parameter category is
                // ticked. The password texts are still packed into bytewriteXtcs further down in
                // every case.
                if (cbbXTCS.Checked)
                {
                    // Regex.IsMatch succeeds if the pattern matches anywhere in the text, so only
                    // a pattern anchored with ^ and $ limits the whole entry.
                    if (!Regex.IsMatch(txtBatchAuth1.Text, patternString))
                    {
                        // A translated message is looked up, and the built-in text is shown only
                        // when the lookup returns an empty string. The method returns before any
                        // buffer is rebuilt, so the fields stay as the zeroed arrays made above.
                        FrmTips.ShowTipsError(this, (MultiLanguage.GetTextMsg("batset_input_err").ToString() == "") ? "权限密码输入不符合要求" : MultiLanguage.GetTextMsg("batset_input_err").ToString());
                        return;
                    }


                    // The same check repeats for boxes 2 to 5, and the first failure stops the
                    // click. Box 5 is later packed into 12 bytes instead of 8.
                    patternString = txtBatchAuth2.PatternString;
                    if (!Regex.IsMatch(txtBatchAuth2.Text, patternString))
                    {
                        FrmTips.ShowTipsError(this, (MultiLanguage.GetTextMsg("batset_input_err").ToString() == "") ? "权限密码输入不符合要求" : MultiLanguage.GetTextMsg("batset_input_err").ToString());
                        return;
                    }

                    patternString = txtBatchAuth3.PatternString;
                    if (!Regex.IsMatch(txtBatchAuth3.Text, patternString))
                    {
                        FrmTips.ShowTipsError(this, (MultiLanguage.GetTextMsg("batset_input_err").ToString() == "") ? "权限密码输入不符合要求" : MultiLanguage.GetTextMsg("batset_input_err").ToString());
                        return;
                    }

                    patternString = txtBatchAuth4.PatternString;
                    if (!Regex.IsMatch(txtBatchAuth4.Text, patternString))
                    {
                        FrmTips.ShowTipsError(this, (MultiLanguage.GetTextMsg("batset_input_err").ToString() == "") ? "权限密码输入不符合要求" : MultiLanguage.GetTextMsg("batset_input_err").ToString());
                        return;
                    }

                    patternString = txtBatchAuth5.PatternString;
                    if (!Regex.IsMatch(txtBatchAuth5.Text, patternString))
                    {
                        FrmTips.ShowTipsError(this, (MultiLanguage.GetTextMsg("batset_input_err").ToString() == "") ? "权限密码输入不符合要求" : MultiLanguage.GetTextMsg("batset_input_err").ToString());
                        return;
                    }

                }



                //////////////////////////////////////////////////////////////////////////////////////////////////
                //动态点数据
                Decimal.TryParse(txtBatchDTGYBH.Text.ToString().Trim(), out otstr);
                // The value is scaled by 1000, and the cast drops any fraction toward zero:
                // "3.6505" gives 3650.5 and becomes 3650. The cast throws OverflowException for
                // anything below 0 or above 65.535, because 65.536 × 1000 = 65536 does not fit in
                // a ushort.
                uss = (ushort)(otstr * 1000);
                // The array index is the word's position in the packed block, so word n lands at
                // bytes 2n and 2n+1.
                dycsWords[0] = uss;
                // Decimal.TryParse writes zero to otstr when parsing fails, so an empty or
                // non-numeric box becomes word 0 whether or not this reset is here.
                otstr = 0;


                Decimal.TryParse(txtBatchDTGYHF.Text.ToString().Trim(), out otstr);
                uss = (ushort)(otstr * 1000);
                dycsWords[1] = uss;
                otstr = 0;


                Decimal.TryParse(txtBatchEJGYBH.Text.ToString().Trim(), out otstr);
                uss = (ushort)(otstr * 1000);
                dycsWords[2] = uss;
                otstr = 0;


                Decimal.TryParse(txtBatchEJGYHF.Text.ToString().Trim(), out otstr);
                uss = (ushort)(otstr * 1000);
                dycsWords[3] = uss;
                otstr = 0;


                Decimal.TryParse(txtBatchZYGYBH.Text.ToString().Trim(), out otstr);
                // These words use a ×10 scale instead of ×1000, so "57.6" becomes 576. The usable
                // range is 0 to 6553.5.
                uss = (ushort)(otstr * 10);
                dycsWords[4] = uss;
                otstr = 0;


                Decimal.TryParse(txtBatchZYGYHF.Text.ToString().Trim(), out otstr);
                uss = (ushort)(otstr * 10);
                dycsWords[5] = uss;
                otstr = 0;


                Decimal.TryParse(txtBatchDTQYBH.Text.ToString().Trim(), out otstr);
                uss = (ushort)(otstr * 1000);
                dycsWords[6] = uss;
                otstr = 0;


                Decimal.TryParse(txtBatchDTQYHF.Text.ToString().Trim(), out otstr);
                uss = (ushort)(otstr * 1000);
                dycsWords[7] = uss;
                otstr = 0;


                Decimal.TryParse(txtBatchEJQYBH.Text.ToString().Trim(), out otstr);
                uss = (ushort)(otstr * 1000);
                dycsWords[8] = uss;
                otstr = 0;


                Decimal.TryParse(txtBatchEJQYHF.Text.ToString().Trim(), out otstr);
                uss = (ushort)(otstr * 1000);
                dycsWords[9] = uss;
                otstr = 0;


                Decimal.TryParse(txtBatchZYQYBH.Text.ToString().Trim(), out otstr);
                uss = (ushort)(otstr * 10);
                dycsWords[10] = uss;
                otstr = 0;


                Decimal.TryParse(txtBatchZYQYHF.Text.ToString().Trim(), out otstr);
                uss = (ushort)(otstr * 10);
                dycsWords[11] = uss;
                otstr = 0;


                Decimal.TryParse(txtBatchDTYCBH.Text.ToString().Trim(), out otstr);
                uss = (ushort)(otstr * 1000);
                dycsWords[12] = uss;
                otstr = 0;


                Decimal.TryParse(txtBatchDTYCHF.Text.ToString().Trim(), out otstr);
                uss = (ushort)(otstr * 1000);
                // No reset follows here, but the next TryParse always overwrites otstr, so nothing
                // carries over.
                dycsWords[13] = uss;


                // Words 14 and 15 are sent as fixed zeros. They keep their slots so that words 16
                // to 25 stay at bytes 32 to 51.
                dycsWords[14] = 0;
                dycsWords[15] = 0;


                Decimal.TryParse(txtBatchDTGYGJ.Text.ToString().Trim(), out otstr);
                uss = (ushort)(otstr * 1000);
                dycsWords[16] = uss;


                Decimal.TryParse(txtBatchDTGYGJHF.Text.ToString().Trim(), out otstr);
                uss = (ushort)(otstr * 1000);
                dycsWords[17] = uss;


                Decimal.TryParse(txtBatchZYGYGJ.Text.ToString().Trim(), out otstr);
                uss = (ushort)(otstr * 10);
                dycsWords[18] = uss;
                otstr = 0;



                Decimal.TryParse(txtBatchZYGYGJHF.Text.ToString().Trim(), out otstr);
                uss = (ushort)(otstr * 10);
                dycsWords[19] = uss;
                otstr = 0;



                Decimal.TryParse(txtBatchDTYQGJ.Text.ToString().Trim(), out otstr);
                uss = (ushort)(otstr * 1000);
                dycsWords[20] = uss;
                otstr = 0;



                Decimal.TryParse(txtBatchDTQYGJHF.Text.ToString().Trim(), out otstr);
                uss = (ushort)(otstr * 1000);
                dycsWords[21] = uss;
                otstr = 0;



                Decimal.TryParse(txtBatchZYQYGJ.Text.ToString().Trim(), out otstr);
                uss = (ushort)(otstr * 10);
                dycsWords[22] = uss;
                otstr = 0;



                Decimal.TryParse(txtBatchZYQYGJHF.Text.ToString().Trim(), out otstr);
                uss = (ushort)(otstr * 10);
                dycsWords[23] = uss;
                otstr = 0;

                Decimal.TryParse(txtBatchDTYCGJ.Text.ToString().Trim(), out otstr);
                uss = (ushort)(otstr * 1000);
                dycsWords[24] = uss;
                otstr = 0;

                Decimal.TryParse(txtBatchDTYCGJHF.Text.ToString().Trim(), out otstr);
                uss = (ushort)(otstr * 1000);
                dycsWords[25] = uss;
                otstr = 0;



                // The field is rebuilt at 2 × 26 = 52 bytes, and the nested loop copies each
                // word's bytes in order.
                bytewriteDycs = new byte[2 * dycsWords.Length];
                indexs = 0;
                m = 0;
                for (m = 0; m < dycsWords.Length; m++)
                {
                    // BitConverter.GetBytes uses the host byte order, which is little-endian on
                    // usual Windows machines. For example, 3650 (0x0E42) becomes 0x42 followed by
                    // 0x0E.
                    byte[] byteBuf = BitConverter.GetBytes(dycsWords[m]);

                    k = 0;
                    for (k = 0; k < byteBuf.Length; k++)
                    {
                        // indexs runs from 0 to 51 and ends at exactly 52, filling the array with
                        // no gaps.
                        bytewriteDycs[indexs] = byteBuf[k];

                        indexs++;
                    }
                }




                // This block uses signed shorts, so negative entries are valid. The values are
                // cast with no scaling.
                short ss = 0;
                short[] wdcsWords = new short[22];
                Decimal.TryParse(txtBatchGWCDBH.Text.ToString().Trim(), out otstr);
                // No scale is applied, and the fraction is dropped toward zero: "45.9" becomes 45
                // and "-20.7" becomes -20. The cast throws outside -32768 to 32767. The value -20
                // is stored as 0xFFEC and packs as 0xEC, 0xFF.
                ss = (short)(otstr);
                wdcsWords[0] = ss;
                otstr = 0;


                Decimal.TryParse(txtBatchGWCDHF.Text.ToString().Trim(), out otstr);
                ss = (short)(otstr);
                wdcsWords[1] = ss;
                otstr = 0;


                Decimal.TryParse(txtBatchGWFDBH.Text.ToString().Trim(), out otstr);
                ss = (short)(otstr);
                wdcsWords[2] = ss;
                otstr = 0;


                Decimal.TryParse(txtBatchGWFDHF.Text.ToString().Trim(), out otstr);
                ss = (short)(otstr);
                wdcsWords[3] = ss;
                otstr = 0;


                Decimal.TryParse(txtBatchGLGWBH.Text.ToString().Trim(), out otstr);
                ss = (short)(otstr);
                wdcsWords[4] = ss;
                otstr = 0;


                Decimal.TryParse(txtBatchGLGWHF.Text.ToString().Trim(), out otstr);
                ss = (short)(otstr);
                wdcsWords[5] = ss;
                otstr = 0;


                Decimal.TryParse(txtBatchGLCDBH.Text.ToString().Trim(), out otstr);
                ss = (short)(otstr);
                wdcsWords[6] = ss;
                otstr = 0;


                Decimal.TryParse(txtBatchGLCDHF.Text.ToString().Trim(), out otstr);
                ss = (short)(otstr);
                wdcsWords[7] = ss;
                otstr = 0;


                Decimal.TryParse(txtBatchDWFDBH.Text.ToString().Trim(), out otstr);
                ss = (short)(otstr);
                wdcsWords[8] = ss;
                otstr = 0;


                Decimal.TryParse(txtBatchDWFDHF.Text.ToString().Trim(), out otstr);
                ss = (short)(otstr);
                wdcsWords[9] = ss;
                otstr = 0;
                // Words 10 and 11 are fixed zeros that hold the position of words 12 to 21.
                wdcsWords[10] = 0;
                wdcsWords[11] = 0;


                Decimal.TryParse(txtBatchCDGWGJ.Text.ToString().Trim(), out otstr);
                ss = (short)(otstr);
                wdcsWords[12] = ss;
                otstr = 0;


                Decimal.TryParse(txtBatchCDGWGJHF.Text.ToString().Trim(), out otstr);
                ss = (short)(otstr);
                wdcsWords[13] = ss;
                otstr = 0;


                Decimal.TryParse(txtBatchFDGWGJ.Text.ToString().Trim(), out otstr);
                ss = (short)(otstr);
                wdcsWords[14] = ss;
                otstr = 0;


                Decimal.TryParse(txtBatchFDGWGJHF.Text.ToString().Trim(), out otstr);
                ss = (short)(otstr);
                wdcsWords[15] = ss;
                otstr = 0;


                Decimal.TryParse(txtBatchMosGWGJ.Text.ToString().Trim(), out otstr);
                ss = (short)(otstr);
                wdcsWords[16] = ss;
                otstr = 0;


                Decimal.TryParse(txtBatchMosGWGJHF.Text.ToString().Trim(), out otstr);
                ss = (short)(otstr);
                wdcsWords[17] = ss;
                otstr = 0;


                Decimal.TryParse(txtBatchCDDWGJ.Text.ToString().Trim(), out otstr);
                ss = (short)(otstr);
                wdcsWords[18] = ss;
                otstr = 0;


                Decimal.TryParse(txtBatchCDDWGJHF.Text.ToString().Trim(), out otstr);
                ss = (short)(otstr);
                wdcsWords[19] = ss;
                otstr = 0;


                Decimal.TryParse(txtBatchFDDWGJ.Text.ToString().Trim(), out otstr);
                ss = (short)(otstr);
                wdcsWords[20] = ss;
                otstr = 0;


                Decimal.TryParse(txtBatchFDDWGJHF.Text.ToString().Trim(), out otstr);
                ss = (short)(otstr);
                wdcsWords[21] = ss;
                otstr = 0;

                // 2 × 22 = 44 bytes are packed the same way as the block above. The signed words
                // use two's complement.
                bytewriteWdcs = new byte[2 * wdcsWords.Length];
                indexs = 0;
                m = 0;
                for (m = 0; m < wdcsWords.Length; m++)
                {
                    byte[] byteBuf = BitConverter.GetBytes(wdcsWords[m]);

                    k = 0;
                    for (k = 0; k < byteBuf.Length; k++)
                    {
                        bytewriteWdcs[indexs] = byteBuf[k];

                        indexs++;
                    }
                }

                // Only this temperature buffer is passed through Helper.WriteData here. The other
                // seven categories stay as raw byte arrays in their fields.
                byte[] wdcsBuf = Helper.WriteData(56, 44, 34, bytewriteWdcs);
                // BatchWriteDataBuf is replaced on every click that gets this far, even if the
                // temperature category is not ticked.
                BatchWriteDataBuf = wdcsBuf;



                ushort use = 0;
                // Sixteen words become the 32-byte bytewriteDlcs. The scales differ by word: ×10
                // for some, ×1 for others.
                ushort[] dlcsWords = new ushort[16];
                use = 0;
                Decimal.TryParse(txtBatchCDGLBH.Text.ToString().Trim(), out otstr);
                // ×10 scale, so "150.5" becomes 1505. The range is 0 to 6553.5, and a negative
                // entry throws.
                use = (ushort)(otstr * 10);
                dlcsWords[0] = use;
                otstr = 0;


                Decimal.TryParse(txtBatchCDGLBHYS.Text.ToString().Trim(), out otstr);
                // ×1 scale, so the entry is truncated to a whole number: "2.9" becomes 2.
                use = (ushort)(otstr * 1);
                dlcsWords[1] = use;
                otstr = 0;

                Decimal.TryParse(txtBatchFDGLBH.Text.ToString().Trim(), out otstr);
                use = (ushort)(otstr * 10);
                dlcsWords[2] = use;
                otstr = 0;


                Decimal.TryParse(txtBatchFDGLYS.Text.ToString().Trim(), out otstr);
                use = (ushort)(otstr * 1);
                dlcsWords[3] = use;
                otstr = 0;


                Decimal.TryParse(txtBatchEJFDBLBH.Text.ToString().Trim(), out otstr);
                use = (ushort)(otstr * 10);
                dlcsWords[4] = use;
                otstr = 0;


                Decimal.TryParse(txtBatchEJFDGLYS.Text.ToString().Trim(), out otstr);
                use = (ushort)(otstr * 1);
                dlcsWords[5] = use;
                otstr = 0;


                Decimal.TryParse(txtBatchDLBHDL.Text.ToString().Trim(), out otstr);
                use = (ushort)(otstr * 1);
                dlcsWords[6] = use;
                otstr = 0;


                Decimal.TryParse(txtBatchDLBHYS.Text.ToString().Trim(), out otstr);
                use = (ushort)(otstr * 1);
                dlcsWords[7] = use;
                otstr = 0;
                // Words 8 and 9 are fixed zeros, which keep words 10 to 15 at bytes 20 to 31.
                dlcsWords[8] = 0;
                dlcsWords[9] = 0;


                Decimal.TryParse(txtBatchCDGLGJ.Text.ToString().Trim(), out otstr);
                use = (ushort)(otstr * 10);
                dlcsWords[10] = use;
                otstr = 0;


                Decimal.TryParse(txtBatchCDGLGJHF.Text.ToString().Trim(), out otstr);
                use = (ushort)(otstr * 10);
                dlcsWords[11] = use;
                otstr = 0;


                Decimal.TryParse(txtBatchFDGLGJ.Text.ToString().Trim(), out otstr);
                use = (ushort)(otstr * 10);
                dlcsWords[12] = use;
                otstr = 0;


                Decimal.TryParse(txtBatchFDGLGJHF.Text.ToString().Trim(), out otstr);
                use = (ushort)(otstr * 10);
                dlcsWords[13] = use;
                otstr = 0;


                Decimal.TryParse(txtBatchSocYJGJ.Text.ToString().Trim(), out otstr);
                use = (ushort)(otstr * 1);
                dlcsWords[14] = use;
                otstr = 0;


                Decimal.TryParse(txtBatchSocEJGJ.Text.ToString().Trim(), out otstr);
                use = (ushort)(otstr * 1);
                dlcsWords[15] = use;

                // 2 × 16 = 32 bytes, copied in index order.
                bytewriteDlcs = new byte[2 * dlcsWords.Length];
                indexs = 0;
                m = 0;
                for (m = 0; m < dlcsWords.Length; m++)
                {
                    byte[] byteBuf = BitConverter.GetBytes(dlcsWords[m]);

                    k = 0;
                    for (k = 0; k < byteBuf.Length; k++)
                    {
                        bytewriteDlcs[indexs] = byteBuf[k];

                        indexs++;
                    }
                }


                //均衡参数
                ushort[] jhcsWords = new ushort[6];
                use = 0;
                // Six words make the 12-byte bytewriteJhcs. The first four use ×1000, so "0.030"
                // becomes 30.
                Decimal.TryParse(txtBatchJHJXDY.Text.ToString().Trim(), out otstr);
                use = (ushort)(otstr * 1000);
                jhcsWords[0] = use;
                otstr = 0;


                Decimal.TryParse(txtBatchJHQKDY.Text.ToString().Trim(), out otstr);
                use = (ushort)(otstr * 1000);
                jhcsWords[1] = use;
                otstr = 0;


                Decimal.TryParse(txtBatchJHQDYC.Text.ToString().Trim(), out otstr);
                use = (ushort)(otstr * 1000);
                jhcsWords[2] = use;
                otstr = 0;


                Decimal.TryParse(txtBatchJHJSYC.Text.ToString().Trim(), out otstr);
                use = (ushort)(otstr * 1000);
                jhcsWords[3] = use;
                otstr = 0;


                Decimal.TryParse(txtBatchJHDL.Text.ToString().Trim(), out otstr);
                // Word 4 is unscaled and word 5 is ×10. Each word keeps the scale of its own line.
                use = (ushort)(otstr * 1);
                jhcsWords[4] = use;
                otstr = 0;


                Decimal.TryParse(txtBatchJHCDDL.Text.ToString().Trim(), out otstr);
                use = (ushort)(otstr * 10);
                jhcsWords[5] = use;
                otstr = 0;

                // 2 × 6 = 12 bytes, matching the initial allocation.
                bytewriteJhcs = new byte[2 * jhcsWords.Length];
                indexs = 0;
                m = 0;
                for (m = 0; m < jhcsWords.Length; m++)
                {
                    byte[] byteBuf = BitConverter.GetBytes(jhcsWords[m]);

                    k = 0;
                    for (k = 0; k < byteBuf.Length; k++)
                    {
                        bytewriteJhcs[indexs] = byteBuf[k];

                        indexs++;
                    }
                }



                // The pack buffer is 142 bytes. The first 55 words fill bytes 0 to 109, and the
                // 32-byte pack ID is copied in at offset 110, ending exactly at 142. Words 55 to
                // 70 of dcbcsWords are never packed into it.
                bytewriteDcbcs = new byte[2 * 71];

                //电池包数据
                ushort[] dcbcsWords = new ushort[71];

                // The first 55 of the 71 words are filled from the boxes. Words 0 and 1 are
                // unscaled whole numbers.
                use = 0;
                Decimal.TryParse(txtBatchDCLX.Text.ToString().Trim(), out otstr);
                use = (ushort)(otstr);
                dcbcsWords[0] = use;
                otstr = 0;


                Decimal.TryParse(txtBatchDCSJCS.Text.ToString().Trim(), out otstr);
                use = (ushort)(otstr * 1);
                dcbcsWords[1] = use;
                otstr = 0;


                Decimal.TryParse(txtBatchQYNZBC.Text.ToString().Trim(), out otstr);
                use = (ushort)(otstr * 10);
                dcbcsWords[2] = use;
                otstr = 0;


                Decimal.TryParse(txtBatchZDGJDY.Text.ToString().Trim(), out otstr);
                use = (ushort)(otstr * 1000);
                dcbcsWords[3] = use;
                otstr = 0;


                Decimal.TryParse(txtBatchCDQQDL.Text.ToString().Trim(), out otstr);
                use = (ushort)(otstr * 10);
                dcbcsWords[4] = use;
                otstr = 0;

                // These three entries are scaled by 1,000,000 and need up to 32 bits, so each one
                // takes two consecutive words, low word first.
                ulong uls = 0;
                Decimal.TryParse(txtBatchDCWLRL.Text.ToString().Trim(), out otstr);
                // For example, "100.5" gives 100,500,000. The cast to ulong throws for a negative
                // entry.
                uls = (ulong)(otstr * 1000000);
                // In an unchecked context, which is the default, this keeps the low 16 bits. For
                // 100,500,000 that is 33312 (0x8220).
                dcbcsWords[5] = (ushort)uls;
                // Shifting by 16 gives the high word, 1533 (0x05FD) for the same value. Only two
                // words are stored, so bits above 32 are lost, and entries above 4294.967295 wrap.
                dcbcsWords[6] = (ushort)(uls >> 16);
                otstr = 0;

                uls = 0;
                Decimal.TryParse(txtBatchSYRL.Text.ToString().Trim(), out otstr);
                uls = (ulong)(otstr * 1000000);
                dcbcsWords[7] = (ushort)uls;
                // The value passes through use first, but the result is the same high word as in
                // the pair above.
                use = (ushort)(uls >> 16);
                dcbcsWords[8] = use;
                otstr = 0;


                uls = 0;
                Decimal.TryParse(txtBatchZGXHRL.Text.ToString().Trim(), out otstr);
                uls = (ulong)(otstr * 1000000);
                dcbcsWords[9] = (ushort)uls;
                dcbcsWords[10] = (ushort)(uls >> 16);
                otstr = 0;




                // Eleven words, indexes 11 to 21, come from txtBatchDTDY100 down to txtBatchDTDY0,
                // each at ×1000, so 0 to 65.535 is allowed.
                Decimal.TryParse(txtBatchDTDY100.Text.ToString().Trim(), out otstr);
                use = (ushort)(otstr * 1000);
                dcbcsWords[11] = use;
                otstr = 0;


                Decimal.TryParse(txtBatchDTDY90.Text.ToString().Trim(), out otstr);
                use = (ushort)(otstr * 1000);
                dcbcsWords[12] = use;
                otstr = 0;


                Decimal.TryParse(txtBatchDTDY80.Text.ToString().Trim(), out otstr);
                use = (ushort)(otstr * 1000);
                dcbcsWords[13] = use;
                otstr = 0;


                Decimal.TryParse(txtBatchDTDY70.Text.ToString().Trim(), out otstr);
                use = (ushort)(otstr * 1000);
                dcbcsWords[14] = use;
                otstr = 0;


                Decimal.TryParse(txtBatchDTDY60.Text.ToString().Trim(), out otstr);
                use = (ushort)(otstr * 1000);
                dcbcsWords[15] = use;
                otstr = 0;


                Decimal.TryParse(txtBatchDTDY50.Text.ToString().Trim(), out otstr);
                use = (ushort)(otstr * 1000);
                dcbcsWords[16] = use;
                otstr = 0;


                Decimal.TryParse(txtBatchDTDY40.Text.ToString().Trim(), out otstr);
                use = (ushort)(otstr * 1000);
                dcbcsWords[17] = use;
                otstr = 0;


                Decimal.TryParse(txtBatchDTDY30.Text.ToString().Trim(), out otstr);
                use = (ushort)(otstr * 1000);
                dcbcsWords[18] = use;
                otstr = 0;


                Decimal.TryParse(txtBatchDTDY20.Text.ToString().Trim(), out otstr);
                use = (ushort)(otstr * 1000);
                dcbcsWords[19] = use;
                otstr = 0;


                Decimal.TryParse(txtBatchDTDY10.Text.ToString().Trim(), out otstr);
                use = (ushort)(otstr * 1000);
                dcbcsWords[20] = use;
                otstr = 0;


                Decimal.TryParse(txtBatchDTDY0.Text.ToString().Trim(), out otstr);
                use = (ushort)(otstr * 1000);
                dcbcsWords[21] = use;
                otstr = 0;

                // Word 22 is unscaled and truncated to a whole number.
                Decimal.TryParse(txtBatchSocJZFS.Text.ToString().Trim(), out otstr);
                use = (ushort)(otstr);
                dcbcsWords[22] = use;
                otstr = 0;


                // Thirty-two words, indexes 23 to 54, come from txtBatchLJNZ1 to txtBatchLJNZ32 at
                // ×10. Word 54 is the last word packed before the ID area at byte 110.
                Decimal.TryParse(txtBatchLJNZ1.Text.ToString().Trim(), out otstr);
                use = (ushort)(otstr * 10);
                dcbcsWords[23] = use;
                otstr = 0;


                Decimal.TryParse(txtBatchLJNZ2.Text.ToString().Trim(), out otstr);
                use = (ushort)(otstr * 10);
                dcbcsWords[24] = use;
                otstr = 0;


                Decimal.TryParse(txtBatchLJNZ3.Text.ToString().Trim(), out otstr);
                use = (ushort)(otstr * 10);
                dcbcsWords[25] = use;
                otstr = 0;


                Decimal.TryParse(txtBatchLJNZ4.Text.ToString().Trim(), out otstr);
                use = (ushort)(otstr * 10);
                dcbcsWords[26] = use;
                otstr = 0;


                Decimal.TryParse(txtBatchLJNZ5.Text.ToString().Trim(), out otstr);
                use = (ushort)(otstr * 10);
                dcbcsWords[27] = use;
                otstr = 0;


                Decimal.TryParse(txtBatchLJNZ6.Text.ToString().Trim(), out otstr);
                use = (ushort)(otstr * 10);
                dcbcsWords[28] = use;
                otstr = 0;


                Decimal.TryParse(txtBatchLJNZ7.Text.ToString().Trim(), out otstr);
                use = (ushort)(otstr * 10);
                dcbcsWords[29] = use;
                otstr = 0;


                Decimal.TryParse(txtBatchLJNZ8.Text.ToString().Trim(), out otstr);
                use = (ushort)(otstr * 10);
                dcbcsWords[30] = use;
                otstr = 0;


                Decimal.TryParse(txtBatchLJNZ9.Text.ToString().Trim(), out otstr);
                use = (ushort)(otstr * 10);
                dcbcsWords[31] = use;
                otstr = 0;


                Decimal.TryParse(txtBatchLJNZ10.Text.ToString().Trim(), out otstr);
                use = (ushort)(otstr * 10);
                dcbcsWords[32] = use;
                otstr = 0;


                Decimal.TryParse(txtBatchLJNZ11.Text.ToString().Trim(), out otstr);
                use = (ushort)(otstr * 10);
                dcbcsWords[33] = use;
                otstr = 0;


                Decimal.TryParse(txtBatchLJNZ12.Text.ToString().Trim(), out otstr);
                use = (ushort)(otstr * 10);
                dcbcsWords[34] = use;
                otstr = 0;


                Decimal.TryParse(txtBatchLJNZ13.Text.ToString().Trim(), out otstr);
                use = (ushort)(otstr * 10);
                dcbcsWords[35] = use;
                otstr = 0;


                Decimal.TryParse(txtBatchLJNZ14.Text.ToString().Trim(), out otstr);
                use = (ushort)(otstr * 10);
                dcbcsWords[36] = use;
                otstr = 0;


                Decimal.TryParse(txtBatchLJNZ15.Text.ToString().Trim(), out otstr);
                use = (ushort)(otstr * 10);
                dcbcsWords[37] = use;
                otstr = 0;


                Decimal.TryParse(txtBatchLJNZ16.Text.ToString().Trim(), out otstr);
                use = (ushort)(otstr * 10);
                dcbcsWords[38] = use;
                otstr = 0;


                Decimal.TryParse(txtBatchLJNZ17.Text.ToString().Trim(), out otstr);
                use = (ushort)(otstr * 10);
                dcbcsWords[39] = use;
                otstr = 0;


                Decimal.TryParse(txtBatchLJNZ18.Text.ToString().Trim(), out otstr);
                use = (ushort)(otstr * 10);
                dcbcsWords[40] = use;
                otstr = 0;


                Decimal.TryParse(txtBatchLJNZ19.Text.ToString().Trim(), out otstr);
                use = (ushort)(otstr * 10);
                dcbcsWords[41] = use;
                otstr = 0;


                Decimal.TryParse(txtBatchLJNZ20.Text.ToString().Trim(), out otstr);
                use = (ushort)(otstr * 10);
                dcbcsWords[42] = use;
                otstr = 0;


                Decimal.TryParse(txtBatchLJNZ21.Text.ToString().Trim(), out otstr);
                use = (ushort)(otstr * 10);
                dcbcsWords[43] = use;
                otstr = 0;


                Decimal.TryParse(txtBatchLJNZ22.Text.ToString().Trim(), out otstr);
                use = (ushort)(otstr * 10);
                dcbcsWords[44] = use;
                otstr = 0;


                Decimal.TryParse(txtBatchLJNZ23.Text.ToString().Trim(), out otstr);
                use = (ushort)(otstr * 10);
                dcbcsWords[45] = use;
                otstr = 0;


                Decimal.TryParse(txtBatchLJNZ24.Text.ToString().Trim(), out otstr);
                use = (ushort)(otstr * 10);
                dcbcsWords[46] = use;
                otstr = 0;


                Decimal.TryParse(txtBatchLJNZ25.Text.ToString().Trim(), out otstr);
                use = (ushort)(otstr * 10);
                dcbcsWords[47] = use;
                otstr = 0;


                Decimal.TryParse(txtBatchLJNZ26.Text.ToString().Trim(), out otstr);
                use = (ushort)(otstr * 10);
                dcbcsWords[48] = use;
                otstr = 0;


                Decimal.TryParse(txtBatchLJNZ27.Text.ToString().Trim(), out otstr);
                use = (ushort)(otstr * 10);
                dcbcsWords[49] = use;
                otstr = 0;


                Decimal.TryParse(txtBatchLJNZ28.Text.ToString().Trim(), out otstr);
                use = (ushort)(otstr * 10);
                dcbcsWords[50] = use;
                otstr = 0;


                Decimal.TryParse(txtBatchLJNZ29.Text.ToString().Trim(), out otstr);
                use = (ushort)(otstr * 10);
                dcbcsWords[51] = use;
                otstr = 0;


                Decimal.TryParse(txtBatchLJNZ30.Text.ToString().Trim(), out otstr);
                use = (ushort)(otstr * 10);
                dcbcsWords[52] = use;
                otstr = 0;


                Decimal.TryParse(txtBatchLJNZ31.Text.ToString().Trim(), out otstr);
                use = (ushort)(otstr * 10);
                dcbcsWords[53] = use;
                otstr = 0;


                Decimal.TryParse(txtBatchLJNZ32.Text.ToString().Trim(), out otstr);
                use = (ushort)(otstr * 10);
                dcbcsWords[54] = use;
                otstr = 0;


                // The ID text is padded to 32 bytes with zero characters. The copy below relies on
                // this array being no longer than 32, because anything longer would index past
                // byte 141 and throw into the catch.
                byte[] asciiBuf = Helper.StringPadRight(txtBatchDCID.Text.ToString().Trim(), 32, (char)0);
                indexs = 0;
                m = 0;
                // Only the first 55 words are packed here because byte 110 onward is reserved for
                // the pack ID. Looping to dcbcsWords.Length would overlap and then overrun the ID
                // region.
                for (m = 0; m < 55; m++)
                {
                    byte[] byteBuf = BitConverter.GetBytes(dcbcsWords[m]);

                    k = 0;
                    for (k = 0; k < byteBuf.Length; k++)
                    {
                        bytewriteDcbcs[indexs] = byteBuf[k];

                        indexs++;
                    }
                }
                // Bytes 110 to 141 receive the padded ID, which completes the 142-byte buffer.
                k = 0;
                for (k = 0; k < asciiBuf.Length; k++)
                {
                    bytewriteDcbcs[110 + k] = asciiBuf[k];
                }



                // Forty words are allocated, but only indexes 0 to 15 are assigned. The rest,
                // including 38 and 39 used below, stay zero.
                ushort[] xtcsWords = new ushort[40];
                use = 0;
                //DLCG
                Decimal.TryParse(txtBatchDLCGQLC.Text, out otstr);
                // Unlike most boxes, these are parsed without Trim. Decimal.TryParse's default
                // number style already allows leading and trailing white space, so the result is
                // the same.
                use = (ushort)(otstr * 10);
                xtcsWords[0] = use;
                otstr = 0;



                //ZDDJYS
                Decimal.TryParse(txtBatchZDDJYS.Text, out otstr);
                use = (ushort)(otstr);
                xtcsWords[1] = use;
                otstr = 0;


                //LYDZBM
                Decimal.TryParse(txtBatchLYDZBM.Text, out otstr);
                use = (ushort)(otstr);
                xtcsWords[2] = use;
                otstr = 0;


                //JTXH
                Decimal.TryParse(txtBatchJTXHDL.Text, out otstr);
                use = (ushort)(otstr * 10);
                xtcsWords[3] = use;
                otstr = 0;


                //WDCGP
                Decimal.TryParse(txtBatchWDCGPB.Text, out otstr);
                use = (ushort)(otstr);
                xtcsWords[4] = use;
                otstr = 0;


                //FDYCDL
                Decimal.TryParse(txtBatchFDYCDL.Text, out otstr);
                use = (ushort)(otstr);
                xtcsWords[5] = use;
                otstr = 0;


                //XTJZ
                Decimal.TryParse(txtBatchXTJZDY.Text, out otstr);
                use = (ushort)(otstr * 1000);
                xtcsWords[6] = use;
                otstr = 0;


                // ×1 scale truncates the entry to a whole number. The unscaled words that follow
                // truncate the same way, and a negative entry throws.
                Decimal.TryParse(txtBatchZYZHCS.Text, out otstr);
                use = (ushort)(otstr * 1);
                xtcsWords[7] = use;
                otstr = 0;

                //运行时间
                Decimal.TryParse(txtBatchRuntimes.Text, out otstr);
                use = (ushort)otstr;
                xtcsWords[8] = use;
                otstr = 0;

                Decimal.TryParse(txtBatchJZFDSC.Text, out otstr);
                use = (ushort)otstr;
                xtcsWords[9] = use;
                otstr = 0;

                Decimal.TryParse(txtBatchJZCDSC.Text, out otstr);
                use = (ushort)otstr;
                xtcsWords[10] = use;
                otstr = 0;

                Decimal.TryParse(txtBatchYXFDSC.Text, out otstr);
                use = (ushort)otstr;
                xtcsWords[11] = use;
                otstr = 0;

                Decimal.TryParse(txtBatchYXCDSC.Text, out otstr);
                use = (ushort)otstr;
                xtcsWords[12] = use;
                otstr = 0;

                Decimal.TryParse(txtBatchTXPZL.Text, out otstr);
                use = (ushort)otstr;
                xtcsWords[13] = use;
                otstr = 0;

                Decimal.TryParse(txtBatchTXPZH.Text, out otstr);
                use = (ushort)otstr;
                xtcsWords[14] = use;
                otstr = 0;

                // Word 15 is a fixed zero, which completes the 32-byte numeric head of the system
                // buffer.
                xtcsWords[15] = 0;
                // The layout is 80 bytes: 32 bytes for words 0 to 15, then 8+8+8+8+12 = 44 bytes
                // of password text, then 4 trailing bytes.
                bytewriteXtcs = new byte[16 * 2 + 44 + 4];
                indexs = 0;
                m = 0;
                // This loop packs words 0 to 15 only and leaves indexs at 32, where the password
                // text starts.
                for (m = 0; m < 16; m++)
                {
                    byte[] byteBuf = BitConverter.GetBytes(xtcsWords[m]);

                    k = 0;
                    for (k = 0; k < byteBuf.Length; k++)
                    {
                        bytewriteXtcs[indexs] = byteBuf[k];

                        indexs++;
                    }
                }



                // The five password texts are appended in order at running offsets 32, 40, 48, 56
                // and 64, ending at byte 75.
                String str = "";
                str = txtBatchAuth1.Text;
                int me = 0;
                // Each pad width must match its slot exactly. If the padded array were longer than
                // 8 bytes, every later offset would shift, and the last writes would run past byte
                // 79 and throw.
                byte[] passwordBytes = Helper.StringPadRight(str, 8, (char)0);
                me = 0;
                for (me = 0; me < passwordBytes.Length; me++)
                {
                    bytewriteXtcs[indexs++] = passwordBytes[me];
                }

                str = txtBatchAuth2.Text;
                me = 0;
                passwordBytes = Helper.StringPadRight(str, 8, (char)0);
                me = 0;
                for (me = 0; me < passwordBytes.Length; me++)
                {
                    bytewriteXtcs[indexs++] = passwordBytes[me];
                }


                str = txtBatchAuth3.Text;
                me = 0;
                passwordBytes = Helper.StringPadRight(str, 8, (char)0);
                me = 0;
                for (me = 0; me < passwordBytes.Length; me++)
                {
                    bytewriteXtcs[indexs++] = passwordBytes[me];
                }


                str = txtBatchAuth4.Text;
                me = 0;
                passwordBytes = Helper.StringPadRight(str, 8, (char)0);
                me = 0;
                for (me = 0; me < passwordBytes.Length; me++)
                {
                    bytewriteXtcs[indexs++] = passwordBytes[me];
                }


                str = txtBatchAuth5.Text;
                me = 0;
                // The fifth password gets 12 bytes, 64 to 75, which is why the tail starts at 76.
                passwordBytes = Helper.StringPadRight(str, 12, (char)0);
                me = 0;
                for (me = 0; me < passwordBytes.Length; me++)
                {
                    bytewriteXtcs[indexs++] = passwordBytes[me];
                }
                // Only indexes 0 to 15 of xtcsWords are ever assigned, so indexes 38 and 39 still
                // hold the array's default of zero and these four trailing bytes go out as zeros.
                byte[] bytes = System.BitConverter.GetBytes(xtcsWords[38]);
                // This copies bytes 76 and 77, and the loop for word 39 fills 78 and 79, ending
                // indexs at exactly 80.
                m = 0;
                for (m = 0; m < bytes.Length; m++)
                {
                    bytewriteXtcs[indexs] = bytes[m];
                    indexs++;
                }

                byte[] bytess = System.BitConverter.GetBytes(xtcsWords[39]);
                m = 0;
                for (m = 0; m < bytess.Length; m++)
                {
                    bytewriteXtcs[indexs] = bytess[m];
                    indexs++;
                }


                // Nine words make the 18-byte bytewriteQtcs. These are parsed directly as UInt16,
                // with no scaling.
                ushort[] qtcsWords = new ushort[9];
                use = 0;
                uss = 0;

                // UInt16.TryParse does not throw. An empty box, a fraction such as "1.5", a
                // negative number or anything above 65535 leaves uss at 0, so bad entries here go
                // out as zero instead of stopping the click.
                UInt16.TryParse(txtBatchLTCD.Text, out uss);
                use = uss;
                qtcsWords[0] = use;
                uss = 0;


                UInt16.TryParse(txtBatchYZMCCS.Text, out uss);
                use = uss;
                qtcsWords[1] = use;
                uss = 0;


                UInt16.TryParse(txtBatchCJS.Text, out uss);
                use = uss;
                qtcsWords[2] = use;
                uss = 0;


                UInt16.TryParse(txtBatchDZH.Text, out uss);
                use = uss;
                qtcsWords[3] = use;
                uss = 0;



                UInt16.TryParse(txtBatchFJCS2.Text, out uss);
                use = uss;
                qtcsWords[4] = use;
                uss = 0;



                UInt16.TryParse(txtBatchFJCS3.Text, out uss);
                use = uss;
                qtcsWords[5] = use;
                uss = 0;

                UInt16.TryParse(txtBatchFJCS4.Text, out uss);
                use = uss;
                qtcsWords[6] = use;
                uss = 0;


                UInt16.TryParse(txtBatchFJCS5.Text, out uss);
                use = uss;
                qtcsWords[7] = use;
                uss = 0;


                UInt16.TryParse(txtBatchFJCS6.Text, out uss);
                use = uss;
                qtcsWords[8] = use;
                uss = 0;

                // 9 × 2 = 18 bytes, filled in word order.
                bytewriteQtcs = new byte[9 * 2];
                indexs = 0;
                m = 0;
                for (m = 0; m < 9; m++)
                {
                    byte[] byteBuf = BitConverter.GetBytes(qtcsWords[m]);

                    k = 0;
                    for (k = 0; k < byteBuf.Length; k++)
                    {
                        bytewriteQtcs[indexs] = byteBuf[k];

                        indexs++;
                    }
                }

                // 146 bytes are allocated, but the writes below fill only offsets 0 to 111. The
                // last 34 bytes stay zero.
                bytewriteCjcs = new byte[146];
                str = "";
                // indexs is the running write offset for this whole block. Each value is appended
                // straight into the field, with no intermediate word array.
                indexs = 0;

                //写加热膜电流数值
                uss = 0;
                Decimal.TryParse(txtBatchRate1.Text.ToString().Trim(), out otstr);
                // No scale is applied, so the entry is truncated to a whole number. The four rate
                // words fill bytes 0 to 7, and a negative or oversized entry throws.
                uss = (ushort)otstr;
                byte[] ssRate = System.BitConverter.GetBytes(uss);
                m = 0;
                for (m = 0; m < ssRate.Length; m++)
                {
                    bytewriteCjcs[indexs++] = ssRate[m];

                }

                Decimal.TryParse(txtBatchRate2.Text.ToString().Trim(), out otstr);
                uss = (ushort)otstr;
                ssRate = System.BitConverter.GetBytes(uss);
                m = 0;
                for (m = 0; m < ssRate.Length; m++)
                {
                    bytewriteCjcs[indexs++] = ssRate[m];

                }

                Decimal.TryParse(txtBatchRate3.Text.ToString().Trim(), out otstr);
                uss = (ushort)otstr;
                ssRate = System.BitConverter.GetBytes(uss);
                m = 0;
                for (m = 0; m < ssRate.Length; m++)
                {
                    bytewriteCjcs[indexs++] = ssRate[m];

                }
                Decimal.TryParse(txtBatchRate4.Text.ToString().Trim(), out otstr);
                uss = (ushort)otstr;
                ssRate = System.BitConverter.GetBytes(uss);
                m = 0;
                for (m = 0; m < ssRate.Length; m++)
                {
                    bytewriteCjcs[indexs++] = ssRate[m];
                }

                //写配置电流数值                
                Decimal.TryParse(txtBatchRateCan.Text, out otstr);
                // The word from txtBatchRateCan occupies bytes 8 and 9. It is parsed without Trim,
                // which makes no difference for decimal parsing.
                uss = (ushort)(otstr);
                ssRate = BitConverter.GetBytes(uss);
                m = 0;
                for (m = 0; m < ssRate.Length; m++)
                {
                    bytewriteCjcs[indexs++] = ssRate[m];
                }
                


                //加热触发电压
                uss = 0;
                Decimal.TryParse(txtBatchGNPZ1.Text.ToString().Trim(), out otstr);
                // The two words from txtBatchGNPZ1 and txtBatchGNPZ2 fill bytes 10 to 13,
                // unscaled.
                uss =(UInt16)otstr;
                ssRate = System.BitConverter.GetBytes(uss);
                m = 0;
                for (m = 0; m < ssRate.Length; m++)
                {
                    bytewriteCjcs[indexs++] = ssRate[m];

                }

                uss = 0;
                Decimal.TryParse(txtBatchGNPZ2.Text.ToString().Trim(), out otstr);
                uss = (UInt16)otstr;
                ssRate = System.BitConverter.GetBytes(uss);
                m = 0;
                for (m = 0; m < ssRate.Length; m++)
                {
                    bytewriteCjcs[indexs++] = ssRate[m];
                }






                //BMS负载流量
                uss = 0;
                Decimal.TryParse(txtBatchBmsDLXX.Text.ToString().Trim(), out otstr);
                // ×1 scale, bytes 14 and 15. The next two unscaled words fill 16 to 19.
                uss = (ushort)(otstr * 1);
                ssRate = System.BitConverter.GetBytes(uss);
                m = 0;
                for (m = 0; m < ssRate.Length; m++)
                {
                    bytewriteCjcs[indexs++] = ssRate[m];
                }

                uss = 0;
                Decimal.TryParse(txtBatchXTDCCS.Text.ToString().Trim(), out otstr);
                uss = (UInt16)otstr;
                ssRate = System.BitConverter.GetBytes(uss);
                m = 0;
                for (m = 0; m < ssRate.Length; m++)
                {
                    bytewriteCjcs[indexs++] = ssRate[m];
                }

                uss = 0;
                Decimal.TryParse(txtBatchXTJCGS.Text.ToString().Trim(), out otstr);
                uss = (UInt16)otstr;
                ssRate = System.BitConverter.GetBytes(uss);
                m = 0;
                for (m = 0; m < ssRate.Length; m++)
                {
                    bytewriteCjcs[indexs++] = ssRate[m];
                }

                uss = 0;
                Decimal.TryParse(txtBatchJZJZDY.Text.ToString().Trim(), out otstr);
                // ×1000 scale at bytes 20 and 21, so "3.2" becomes 3200. Entries above 65.535
                // throw.
                uss = (ushort)(otstr * 1000);
                ssRate = System.BitConverter.GetBytes(uss);
                m = 0;
                for (m = 0; m < ssRate.Length; m++)
                {
                    bytewriteCjcs[indexs++] = ssRate[m];
                }

                uss = 0;
                Decimal.TryParse(txtBatchJZZYCS.Text.ToString().Trim(), out otstr);
                // Unscaled at bytes 22 and 23. The next word, at ×10, fills 24 and 25.
                uss = (ushort)otstr;
                ssRate = System.BitConverter.GetBytes(uss);
                m = 0;
                for (m = 0; m < ssRate.Length; m++)
                {
                    bytewriteCjcs[indexs++] = ssRate[m];
                }

                uss = 0;
                Decimal.TryParse(txtBatchJZDLLC.Text.ToString().Trim(), out otstr);
                uss = (ushort)(otstr * 10);
                ssRate = System.BitConverter.GetBytes(uss);
                m = 0;
                for (m = 0; m < ssRate.Length; m++)
                {
                    bytewriteCjcs[indexs++] = ssRate[m];
                }


                uss = 0;
                Decimal.TryParse(txtBatchDtuPort.Text.ToString().Trim(), out otstr);
                // The port value is unscaled at bytes 26 and 27, so ports up to 65535 fit.
                uss = (ushort)otstr;
                ssRate = System.BitConverter.GetBytes(uss);
                m = 0;
                for (m = 0; m < ssRate.Length; m++)
                {
                    bytewriteCjcs[indexs++] = ssRate[m];
                }

                // The text fields follow at fixed widths: 16 bytes each for offsets 28, 44 and 60.
                // Each padded array must be exactly that wide, or every later offset shifts.
                str = txtBatchHDVersion.Text;
                ssRate = Helper.StringPadRight(str, 16, (char)0);
                m = 0;
                for (m = 0; m < ssRate.Length; m++)
                {
                    bytewriteCjcs[indexs++] = ssRate[m];
                }


                str = txtBatchSoftVersion.Text;
                ssRate = Helper.StringPadRight(str, 16, (char)0);
                m = 0;
                for (m = 0; m < ssRate.Length; m++)
                {
                    bytewriteCjcs[indexs++] = ssRate[m];
                }
                str = txtBatchKeyCode.Text;
                ssRate = Helper.StringPadRight(str, 16, (char)0);
                m = 0;
                for (m = 0; m < ssRate.Length; m++)
                {
                    bytewriteCjcs[indexs++] = ssRate[m];
                }

                // Two 8-byte fields, at offsets 76 and 84.
                str = txtBatchMDate.Text;
                ssRate = Helper.StringPadRight(str, 8, (char)0);
                m = 0;
                for (m = 0; m < ssRate.Length; m++)
                {
                    bytewriteCjcs[indexs++] = ssRate[m];
                }

                str = txtBatchSDate.Text;
                ssRate = Helper.StringPadRight(str, 8, (char)0);
                m = 0;
                for (m = 0; m < ssRate.Length; m++)
                {
                    bytewriteCjcs[indexs++] = ssRate[m];
                }

                // 16 bytes at offset 92, ending at 107.
                str = txtBatchBleName.Text;
                ssRate = Helper.StringPadRight(str, 16, (char)0);
                m = 0;
                for (m = 0; m < ssRate.Length; m++)
                {
                    bytewriteCjcs[indexs++] = ssRate[m];
                }

                // The last two unscaled words fill bytes 108 to 111.
                Decimal.TryParse(txtBShort_Circuit_Current.Text.ToString().Trim(), out otstr);
                uss = (UInt16)otstr;
                ssRate = System.BitConverter.GetBytes(uss);
                m = 0;
                for (m = 0; m < ssRate.Length; m++)
                {
                    bytewriteCjcs[indexs++] = ssRate[m];
                }

                Decimal.TryParse(txtBShort_Circuit_Delay.Text.ToString().Trim(), out otstr);
                uss = (UInt16)otstr;
                ssRate = System.BitConverter.GetBytes(uss);
                m = 0;
                for (m = 0; m < ssRate.Length; m++)
                {
                    bytewriteCjcs[indexs++] = ssRate[m];
                }

                // The count starts at 2, so the test below passes only when at least one of the
                // nine boxes is ticked. The auto-auth box counts toward this.
                count = 2;
                if (cbbAutoAuthlv5.Checked) count++;
                if (cbbDYCS.Checked) count++;
                if (cbbWDCS.Checked) count++;
                if (cbbDLCS.Checked) count++;
                if (cbbJHCS.Checked) count++;
                if (cbbDCBCS.Checked) count++;
                if (cbbXTCS.Checked) count++;
                if (cbbQTCS.Checked) count++;
                if (cbbCJCS.Checked) count++;

                // All buffers have already been rebuilt by this point. Returning here only skips
                // arming the batch state.
                if (count <= 2)
                {
                    FrmTips.ShowTipsError(this, "请选择要设置的参数类别！");
                    return;
                }

                // The button is disabled and the batch function, status and wait counter are set
                // to their starting values before the timer starts. This keeps a second click from
                // re-arming the batch while it is in progress.
                bBatchWrite = true;
                btnBatchWrite.Enabled = false;
                iBatchFun = 1;
                BatchStatus = 1;
                iBatchWaitTime = 0;
                // The timer starts last, so the flags and every packed buffer are complete before
                // it is running.
                batch_timer.Start();
            }
            catch (Exception oe)
            {
                // Only the exception message is shown. Fields rebuilt before the failure keep
                // their new contents, and later ones keep whatever they held before.
                FrmTips.ShowTipsError(this, oe.Message.ToString());
            }
        }
        #endregion
    }
}
