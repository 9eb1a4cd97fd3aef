/*
 * Button handlers for two short-circuit settings, current and delay, each with a write button and
 * a read button. A write checks the text box against its own pattern and converts the number to a
 * 16-bit unsigned value. It then sends the frame that Helper.WriteData builds through SendByte. A
 * read clears the box and sends a Helper.ReadData frame with the same first argument: 700 for
 * current, 702 for delay.
 */
using AntUserControl;
using MelneBex.Forms;
using MelneBex.Properties;
using System;
using System.Data;

using System.IO.Ports;
using System.Text;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Windows;
using System.Runtime.Remoting.Messaging;

using System.IO.Compression;
using GMap.NET.WindowsForms;
using GMap.NET;
using GMap.NET.WindowsForms.Markers;
using System.Text.RegularExpressions;
using System.Net.Http;
using Newtonsoft.Json;
using NPOI.Util;
using static System.Net.WebRequestMethods;
using System.Runtime.InteropServices.ComTypes;


namespace MelneBex
{
    public partial class Form1 : Form
    {
        #region 相关按钮事件
        private void btnShort_Circuit_Current_W_Click(object sender, EventArgs e)
        {
            // Input is rejected before any parsing; the localized message falls back to the
            // built-in text when the lookup returns an empty string.
            if (!Regex.IsMatch(txtShort_Circuit_Current.Text, txtShort_Circuit_Current.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }
            try
            {

                UInt16 val = 0;
                Decimal num;
                decimal.TryParse(txtShort_Circuit_Current.Text, out num);
                // The cast truncates toward zero, so 12.7 becomes 12; values below 0 or above
                // 65535 throw OverflowException, which the catch below shows as an error tip.
                val = (UInt16)(num);
                //说明:调整对应的参数
                byte[] bytes = BitConverter.GetBytes(val);
                // BitConverter gives the two bytes in the machine's byte order, so on
                // little-endian hardware 300 becomes 2C 01.
                byte[] frame = Helper.WriteData(700, 2, 34, bytes);
                SendByte(frame);
            }
            catch (Exception ex)
            {
                FrmTips.ShowTipsError(this, ex.Message.ToString());
            }
        }

        private void btnShort_Circuit_Delay_W_Click(object sender, EventArgs e)
        {
            if (!Regex.IsMatch(txtShort_Circuit_Delay.Text, txtShort_Circuit_Delay.PatternString))
            {
                FrmTips.ShowTipsError(this, MultiLanguage.GetTextMsg("set_input_err").ToString() == "" ? "设置值输入不符合要求" : MultiLanguage.GetTextMsg("set_input_err").ToString());
                return;
            }
            try
            {

                UInt16 val = 0;
                Decimal num;
                decimal.TryParse(txtShort_Circuit_Delay.Text, out num);
                // This is the same conversion as for the current setting; only the first argument
                // to WriteData differs.
                val = (UInt16)(num);
                //说明:调整对应的参数
                byte[] bytes = BitConverter.GetBytes(val);
                byte[] frame = Helper.WriteData(702, 2, 34, bytes);
                SendByte(frame);
            }
            catch (Exception ex)
            {
                FrmTips.ShowTipsError(this, ex.Message.ToString());
            }
        }

        private void btnShort_Circuit_Current_R_Click(object sender, EventArgs e)
        {
            // Clearing the box first means no old value is shown while the read request is
            // outstanding.
            txtShort_Circuit_Current.Text = "";
            SendByte(Helper.ReadData(700, 2, 2));
        }

        private void btnShort_Circuit_Delay_R_Click(object sender, EventArgs e)
        {
            // This follows the same pattern as the current read, using 702.
            txtShort_Circuit_Delay.Text = "";
            SendByte(Helper.ReadData(702, 2, 2));
        }

        #endregion
    }
}
