using System;
using System.Windows.Forms;

namespace MelneBex
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// 参数读取结果显示到界面（参数页）
        /// </summary>
        private void UpdParamsUI(object obj)
        {
        }

        /// <summary>
        /// GPRS参数读取结果显示到界面
        /// </summary>
        private void UpdGprsParamsUI(object obj)
        {
        }

        private void ClearWdText()
        {
        }

        private void ClearJhcsText()
        {
        }

        private void txt_wd_all_read_Click(object sender, EventArgs e)
        {
        }

        private void btn_jhcs_all_read_Click(object sender, EventArgs e)
        {
        }
    }
}
