using System.Windows.Forms;

namespace AntUserControl
{
    /// <summary>
    /// 双缓冲列表: a ListView drawn double-buffered, so items updated every second do not
    /// flicker.
    /// </summary>
    public class DoubleBufferListView : ListView
    {
        public DoubleBufferListView()
        {
            this.DoubleBuffered = true;
        }
    }
}
