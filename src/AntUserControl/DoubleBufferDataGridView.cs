using System.Windows.Forms;

namespace AntUserControl
{
    /// <summary>
    /// 双缓冲表格: a DataGridView drawn double-buffered, so rows added in quick succession
    /// do not flicker.
    /// </summary>
    public class DoubleBufferDataGridView : DataGridView
    {
        public DoubleBufferDataGridView()
        {
            this.DoubleBuffered = true;
        }
    }
}
