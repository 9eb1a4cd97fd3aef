using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using AntUserControl;
using MelneBex.Forms;
using Xunit;

// Mono's Windows Forms hangs when two test threads run forms at the same time, so the test
// classes run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MelneBex.Tests
{
    public class ControlsTests
    {
        [Fact]
        public void TipFromWorkerThreadIsShownOnTheOwnersThread()
        {
            using (Form owner = new Form())
            {
                owner.Show();
                Thread worker = new Thread(() => FrmTips.ShowTipsError(owner, "串口没有打开！"));
                worker.Start();
                worker.Join();

                FrmTips tip = null;
                Stopwatch watch = Stopwatch.StartNew();
                while (tip == null && watch.ElapsedMilliseconds < 5000)
                {
                    Application.DoEvents();
                    tip = Application.OpenForms.OfType<FrmTips>().FirstOrDefault();
                }

                Assert.NotNull(tip);
                Assert.False(tip.InvokeRequired);
                Assert.Equal("串口没有打开！", tip.Controls["lblMsg"].Text);
                tip.Close();
            }
        }

        [Fact]
        public void ProgressFormClosesWithOkWhenTheWorkEnds()
        {
            using (ProgressForm progress = new ProgressForm())
            {
                bool offUiThread = false;
                int uiThread = Thread.CurrentThread.ManagedThreadId;
                progress.DoWork += (sender, e) =>
                {
                    offUiThread = Thread.CurrentThread.ManagedThreadId != uiThread;
                    for (int i = 0; i <= 100; i += 20)
                    {
                        sender.SetProgress(i, i + "%");
                        Thread.Sleep(10);
                    }
                };

                Assert.Equal(DialogResult.OK, progress.ShowDialog());
                Assert.True(offUiThread);
            }
        }

        [Fact]
        public void ProgressFormCancelStopsTheWork()
        {
            using (ProgressForm progress = new ProgressForm())
            using (ManualResetEvent workEnded = new ManualResetEvent(false))
            using (System.Windows.Forms.Timer click = new System.Windows.Forms.Timer())
            {
                progress.DoWork += (sender, e) =>
                {
                    while (!sender.CancellationPending)
                    {
                        sender.SetProgress(10, "10%");
                    }
                    e.Cancel = true;
                    workEnded.Set();
                };
                click.Interval = 200;
                click.Tick += (sender, e) =>
                {
                    click.Stop();
                    progress.CancelButton.PerformClick();
                };
                click.Start();

                Assert.Equal(DialogResult.Cancel, progress.ShowDialog());
                Assert.True(workEnded.WaitOne(5000));
            }
        }

        [Fact]
        public void LanguageFallsBackToEmptyAndSwitchesToEnglish()
        {
            string saved = Helper.GetAppConfig("DefaultLanguage");
            try
            {
                Helper.UpdateAppConfig("DefaultLanguage", "English");
                Assert.Equal("", MultiLanguage.GetTextMsg("no_such_key").ToString());
                Assert.Equal("Success", MultiLanguage.GetTextMsg("result_sucess").ToString());
                Assert.Equal("Charging", MultiLanguage.GetDictItemText("BatteryState", "bit_2"));

                using (Form form = new Form())
                {
                    TabControl tabs = new TabControl();
                    TabPage page = new TabPage("实时数据") { Name = "tabPage1" };
                    Label unnamed = new Label { Name = "lbl_not_in_file", Text = "保持" };
                    tabs.TabPages.Add(page);
                    page.Controls.Add(unnamed);
                    form.Controls.Add(tabs);

                    MultiLanguage.LoadLanguage(form);

                    Assert.Equal("Realtime Data", page.Text);
                    Assert.Equal("保持", unnamed.Text);
                }

                Helper.UpdateAppConfig("DefaultLanguage", "ChineseSimplified");
                Assert.Equal("", MultiLanguage.GetTextMsg("result_sucess").ToString());
            }
            finally
            {
                Helper.UpdateAppConfig("DefaultLanguage", saved);
            }
        }
    }
}
