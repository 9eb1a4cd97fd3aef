/*
 * Runs the batch write one step per batch_timer tick, walking the nine parameter groups in order,
 * writing each checked one and waiting for its confirmation before the next, and reads groups back
 * for display. BatchGroupAddress, BatchGroupLength, the check boxes and the data array are
 * parallel and indexed by iBatchFun - 1, so iBatchFun is 1-based.
 */
using MelneBex.Forms;
using System;
using System.Windows.Forms;

namespace MelneBex
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// 批量设置各类别的起始地址和字节数，按 iBatchFun 的顺序：1 五级授权密码，2 电压，3 温度，4 电流，
        /// 5 均衡，6 电池包，7 系统（含 330..373 的权限密码），8 其他，9 采集
        /// </summary>
        private static readonly int[] BatchGroupAddress = { 362, 0, 56, 104, 136, 152, 298, 378, 592 };

        /// <summary>
        /// Lengths pair with the addresses by index: the voltage group spans bytes 0..51 and
        /// temperature 56..99.
        /// </summary>
        private static readonly int[] BatchGroupLength = { 12, 52, 44, 32, 12, 142, 80, 18, 114 };

        /// <summary>
        /// 批量设置，每次触发走一步。iBatchFun 是当前类别（未勾选的跳过）；BatchStatus 1 = 上一类别已写好，
        /// 发下一类别；0 = 已发送，等 ErrorMsg 比对回显后置 1 并使 iBatchFun 加 1，或置 -1；-1 = 失败。
        /// 五级授权的应答是权限通知，等权限变为 5。iBatchWaitTime 计满 25 次（5 秒）无应答算失败。
        /// 全部写完或失败时停止，只给一个提示。
        /// </summary>
        private void batch_timer_Tick(object sender, EventArgs e)
        {
            // Only the authorization group's confirmation is checked here; for the other groups
            // each tick only counts toward the 25-tick limit.
            if (BatchStatus == 0)
            {
                if (iBatchFun == 1 && CurrentAuthLevel == "5")
                {
                    BatchStatus = 1;
                    iBatchFun++;
                }
                else if (++iBatchWaitTime < 25)
                {
                    return;
                }
                else
                {
                    BatchStatus = -1;
                }
            }

            CheckBox[] groups = { cbbAutoAuthlv5, cbbDYCS, cbbWDCS, cbbDLCS, cbbJHCS, cbbDCBCS, cbbXTCS, cbbQTCS, cbbCJCS };
            // The bound is tested before groups[iBatchFun - 1], so running past the ninth group
            // ends the loop without indexing out of range.
            while (BatchStatus == 1 && iBatchFun <= groups.Length && !groups[iBatchFun - 1].Checked)
            {
                iBatchFun++;
            }
            if (BatchStatus == 1 && iBatchFun <= groups.Length)
            {
                byte[][] data =
                {
                    System.Text.Encoding.Default.GetBytes(txtBatchAuth5.Text + '\0'), bytewriteDycs, bytewriteWdcs, bytewriteDlcs,
                    bytewriteJhcs, bytewriteDcbcs, bytewriteXtcs, bytewriteQtcs, bytewriteCjcs
                };
                BatchWriteDataBuf = Helper.WriteData(BatchGroupAddress[iBatchFun - 1], BatchGroupLength[iBatchFun - 1], iBatchFun == 1 ? 35 : 34, data[iBatchFun - 1]);
                BatchStatus = 0;
                iBatchWaitTime = 0;
                SendByte(BatchWriteDataBuf);
                return;
            }

            batch_timer.Stop();
            bBatchWrite = false;
            btnBatchWrite.Enabled = true;
            if (BatchStatus == 1)
            {
                FrmTips.ShowTipsSuccess(this, MultiLanguage.GetTextMsg("batset_sucess").ToString() == "" ? "批量设置成功" : MultiLanguage.GetTextMsg("batset_sucess").ToString());
            }
            else
            {
                // iBatchFun still points at the group that timed out, so its check box text names
                // it.
                FrmTips.ShowTipsError(this, (MultiLanguage.GetTextMsg("batset_fail").ToString() == "" ? "批量设置失败：" : MultiLanguage.GetTextMsg("batset_fail").ToString()) + groups[iBatchFun - 1].Text);
            }
        }

        /// <summary>
        /// 打开批量设置页时读出各类别的寄存器块（电压到采集），应答由 ShowBatteryParams 显示到批量设置框中
        /// </summary>
        private void InitBatchSet()
        {
            // Starts at 1, so the authorization group is never read back.
            for (int i = 1; i < BatchGroupAddress.Length; i++)
            {
                SendByte(Helper.ReadData(BatchGroupAddress[i], BatchGroupLength[i], 2));
            }
        }
    }
}
