using System;
using System.Windows.Forms;

namespace MelneBex
{
    public partial class Form1 : Form
    {
        private void batch_timer_Tick(object sender, EventArgs e)
        {
        }

        private void InitBatchSet()
        {
        }
    }
}
