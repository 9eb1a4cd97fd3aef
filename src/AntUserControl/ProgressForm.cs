using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AntUserControl
{
    /// <summary>
    /// 进度窗口: a dialog with a progress bar, a status line and a cancel button. When it is shown
    /// it runs DoWork on a BackgroundWorker thread. The work returning closes it with OK (Cancel
    /// when the work set e.Cancel, Abort when it threw). The cancel button closes it with Cancel.
    /// However it closes, a still running work is asked to stop through CancellationPending.
    /// </summary>
    public class ProgressForm : Form
    {
        public delegate void DoWorkEventHandler(ProgressForm sender, DoWorkEventArgs e);

        public event DoWorkEventHandler DoWork;

        private ProgressBar progressBar;
        private Label lblStatus;
        private Button btnCancel;
        private BackgroundWorker worker;
        private bool closed;
        private int lastPercent = -1;
        private string lastText;

        public ProgressForm()
        {
            this.Name = "ProgressForm";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.ClientSize = new Size(420, 110);

            this.lblStatus = new Label();
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.SetBounds(12, 10, 396, 20);

            this.progressBar = new ProgressBar();
            this.progressBar.Name = "progressBar";
            this.progressBar.SetBounds(12, 36, 396, 22);
            this.progressBar.Minimum = 0;
            this.progressBar.Maximum = 100;

            this.btnCancel = new Button();
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Text = "取消";
            this.btnCancel.SetBounds(333, 72, 75, 26);
            this.btnCancel.DialogResult = DialogResult.Cancel;

            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.btnCancel);
            this.CancelButton = this.btnCancel;

            this.worker = new BackgroundWorker();
            this.worker.WorkerReportsProgress = true;
            this.worker.WorkerSupportsCancellation = true;
            this.worker.DoWork += (sender, e) => this.DoWork?.Invoke(this, e);
            this.worker.ProgressChanged += Worker_ProgressChanged;
            this.worker.RunWorkerCompleted += Worker_RunWorkerCompleted;
        }

        /// <summary>
        /// True once the dialog is closing; the work should then return with e.Cancel = true.
        /// </summary>
        public bool CancellationPending
        {
            get { return this.worker.CancellationPending; }
        }

        /// <summary>
        /// Called by the work. Only a change of percent or text is passed to the UI thread, so a
        /// work that calls it in a tight loop does not flood the dialog. The bar shows percent
        /// clamped to 0..100.
        /// </summary>
        public void SetProgress(int percent, string text)
        {
            if (percent == this.lastPercent && text == this.lastText)
            {
                return;
            }
            this.lastPercent = percent;
            this.lastText = text;
            this.worker.ReportProgress(percent, text);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            this.worker.RunWorkerAsync();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (!e.Cancel && this.worker.IsBusy)
            {
                this.worker.CancelAsync();
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            this.closed = true;
            base.OnFormClosed(e);
        }

        private void Worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            this.progressBar.Value = Math.Max(0, Math.Min(100, e.ProgressPercentage));
            this.lblStatus.Text = e.UserState as string;
        }

        private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (this.closed)
            {
                return;
            }
            if (e.Error != null)
            {
                this.DialogResult = DialogResult.Abort;
            }
            else if (e.Cancelled)
            {
                this.DialogResult = DialogResult.Cancel;
            }
            else
            {
                this.DialogResult = DialogResult.OK;
            }
        }
    }
}
