using System;
using System.Windows.Forms;

namespace MelneBex
{
    public partial class Form1 : Form
    {
        private long HexFileRead(string path)
        {
            return -1;
        }

        private void btn_OpenFile_Click(object sender, EventArgs e)
        {
        }
    }
}
