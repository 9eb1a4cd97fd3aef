using System;
using System.Windows.Forms;

namespace MelneBex
{
    public partial class Form1 : Form
    {
        public Form1()
        {
            InitializeComponent();
        }
    }
}
