using MelneBex.model;
using System;
using System.Windows.Forms;

namespace MelneBex
{
    public partial class Form1 : Form
    {
        private GprsInfoModel ResponseGprsInfo(byte[] dataBuff)
        {
            return new GprsInfoModel();
        }

        private void mapControl1_MouseClick(object sender, MouseEventArgs e)
        {
        }
    }
}
