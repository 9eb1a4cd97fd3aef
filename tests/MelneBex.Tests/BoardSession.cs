using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

// Mono's Windows Forms hangs when two test threads run forms at the same time, and the tests share
// one board, so the test classes run one after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace MelneBex.Tests
{
    /// <summary>
    /// Test helper: the main window connected to the board stand-in on /dev/ttyUSB0 (started by .ci/run,
    /// see README), driven through the window's own handlers, with the message loop pumped by hand.
    /// </summary>
    public sealed class BoardSession : IDisposable
    {
        public static readonly string Port = Environment.GetEnvironmentVariable("MELNEBEX_TTY") ?? "/dev/ttyUSB0";
        public readonly Form1 Form;

        public BoardSession(bool connect = true)
        {
            Form = new Form1();
            var handle = Form.Handle;
            Get<ComboBox>("cmb_botelv").SelectedIndex = 0;
            Get<ComboBox>("cmb_port").Items.Add(Port);
            Get<ComboBox>("cmb_port").SelectedIndex = 0;
            Get<System.Windows.Forms.Timer>("receive_timer2").Start();
            if (connect)
            {
                Call("Open_port_Click", null, EventArgs.Empty);
                Assert(() => Get<string>("CurrentAuthLevel") == "1", "board did not connect at level 1");
            }
        }

        public T Get<T>(string name)
        {
            return (T)Field(name).GetValue(Form);
        }

        public void Set(string name, object value)
        {
            Field(name).SetValue(Form, value);
        }

        public object Call(string method, params object[] args)
        {
            return typeof(Form1).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(Form, args);
        }

        public void Click(string handler)
        {
            Call(handler, null, EventArgs.Empty);
        }

        /// <summary>Pumps the message loop until the condition holds; fails after the timeout.</summary>
        public void Assert(Func<bool> condition, string what, int timeoutMs = 8000)
        {
            var end = DateTime.Now.AddMilliseconds(timeoutMs);
            while (!condition())
            {
                if (DateTime.Now > end)
                    throw new Xunit.Sdk.XunitException("timed out: " + what);
                Pump(20);
            }
        }

        public void Pump(int ms)
        {
            var end = DateTime.Now.AddMilliseconds(ms);
            do
            {
                Application.DoEvents();
                Thread.Sleep(5);
            } while (DateTime.Now < end);
        }

        /// <summary>The text of the newest FrmTips, null when none is open.</summary>
        public static string Tip()
        {
            var tip = Application.OpenForms.OfType<MelneBex.Forms.FrmTips>().LastOrDefault();
            return tip == null ? null : tip.Controls["lblMsg"].Text;
        }

        private static FieldInfo Field(string name)
        {
            return typeof(Form1).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
        }

        public void Dispose()
        {
            var port = Get<System.IO.Ports.SerialPort>("serialPort1");
            if (port.IsOpen)
                Call("Open_port_Click", null, EventArgs.Empty);
            Form.Dispose();
        }
    }
}
