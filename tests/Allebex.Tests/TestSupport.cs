/*
 * Support for the UI tests. Ui runs every test body on one background STA thread that owns a
 * WindowsFormsSynchronizationContext, and pumps that thread's messages while waiting for
 * conditions. Device starts stubs/device/start.sh through bash on a port path unique to the
 * instance and collects its standard output lines for assertions. MainWindow resets Program's
 * static state, saves port settings aimed at a Device, shows FormMainView, and reaches its private
 * controls by field name through Ui.Get. Tests run one at a time because they share Program's
 * statics and the saved settings.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Allebex.Tests
{
    /// <summary>
    /// The detector stand-in, started through stubs/device/start.sh on a link of its own. Its request log is kept.
    /// </summary>
    public sealed class Device : IDisposable
    {
        /// <summary>
        /// Shared by all instances and raised with Interlocked, so each Device gets a new suffix.
        /// </summary>
        static int count;
        /// <summary>
        /// The process id and counter are joined with no separator. For example, process 4312 and
        /// the second device give "/dev/ttyUSB43122".
        /// </summary>
        public readonly string Port = "/dev/ttyUSB" + Process.GetCurrentProcess().Id + "" + Interlocked.Increment(ref count);
        readonly Process process;
        readonly List<string> lines = new List<string>();

        /// <summary>stubs/device of this checkout.</summary>
        public static readonly string Folder = FindFolder();

        /// <summary>
        /// Walks up from the base directory until a folder holding stubs/device/start.sh is found.
        /// TrimEnd('/') makes GetDirectoryName return the parent instead of just dropping a
        /// trailing slash.
        /// </summary>
        static string FindFolder()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "stubs", "device", "start.sh")))
                dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            return Path.Combine(dir, "stubs", "device");
        }

        public Device(string registers = null)
        {
            // -l passes the port path, and -f is added only when a registers file is given.
            string args = "\"" + Path.Combine(Folder, "start.sh") + "\" -l " + Port + (registers == null ? "" : " -f \"" + registers + "\"");
            process = Process.Start(new ProcessStartInfo("bash", args) { UseShellExecute = false, RedirectStandardOutput = true });
            // Output arrives on another thread, so adding to the list happens under the same lock
            // that Lines uses. A null Data marks the end of the stream and is skipped.
            process.OutputDataReceived += (s, e) => { if (e.Data != null) lock (lines) lines.Add(e.Data); };
            process.BeginOutputReadLine();
            // The constructor blocks, while pumping messages, for up to 120 s until the process
            // prints a line starting with "ready".
            Ui.WaitFor(() => Lines().Any(l => l.StartsWith("ready")), 120000);
        }

        public string[] Lines()
        {
            // Returns a copy, so callers can enumerate it while output keeps arriving.
            lock (lines) return lines.ToArray();
        }

        /// <summary>Request lines that start with the given text, e.g. "addr=1 fn=16 start=7 ".</summary>
        public string[] Requests(string start)
        {
            return Lines().Where(l => l.StartsWith(start)).ToArray();
        }

        public void Dispose()
        {
            // SIGTERM is sent to the bash process through kill, then the test waits up to 10 s for
            // it to exit.
            Process.Start("kill", "-TERM " + process.Id).WaitForExit();
            process.WaitForExit(10000);
        }
    }

    public static class Ui
    {
        /// <summary>
        /// Test bodies queued by Run and taken one by one by the single thread started in the
        /// static constructor.
        /// </summary>
        static readonly BlockingCollection<Action> bodies = new BlockingCollection<Action>();

        /// <summary>
        /// Runs a test body on the one thread that owns all windows (Mono posts every Windows Forms
        /// callback to the thread that first made a synchronization context).
        /// </summary>
        public static void Run(Action body)
        {
            // Run blocks its caller until the body has finished on the UI thread. Any exception is
            // caught there and rethrown here, wrapped with the same message.
            Exception failure = null;
            var done = new ManualResetEventSlim();
            bodies.Add(() =>
            {
                try { body(); }
                catch (Exception ex) { failure = ex; }
                finally { done.Set(); }
            });
            done.Wait();
            if (failure != null)
                throw new Exception(failure.Message, failure);
        }

        /// <summary>
        /// Runs once, on the first use of Ui, so every test shares the same thread.
        /// </summary>
        static Ui()
        {
            var thread = new Thread(() =>
            {
                // Set before any body runs, so every window created later belongs to this context.
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                foreach (Action body in bodies.GetConsumingEnumerable())
                    body();
            });
            // A background thread does not keep the test process alive once the runner ends.
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        /// <summary>Pumps the message queue until the condition holds.</summary>
        public static void WaitFor(Func<bool> condition, int timeoutMs = 20000)
        {
            var watch = Stopwatch.StartNew();
            // The condition is tested before the clock, so a condition that already holds returns
            // at once. The time limit is checked only after a failed test.
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > timeoutMs)
                    throw new TimeoutException("condition not met in " + timeoutMs + " ms");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>Pumps the message queue for the given time.</summary>
        public static void Pump(int ms)
        {
            var watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < ms)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>A designer field of a form, private ones included.</summary>
        public static T Get<T>(object owner, string name)
        {
            // Looks up an instance field on the runtime type. A wrong name makes GetField return
            // null, and the call fails with a null reference.
            return (T)owner.GetType().GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>Closes every message box that opens while the action runs.</summary>
        public static void AnswerMessageBoxes(Action action)
        {
            // A Forms timer ticks on this thread only while messages are pumped, so the action
            // must run a message loop, such as a modal dialog's.
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                // OpenForms is copied first because closing a form changes the collection.
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                    if (form.Modal)
                        form.Close();
            };
            timer.Start();
            try { action(); }
            finally { timer.Dispose(); }
        }
    }

    /// <summary>
    /// The main window as Program.Main joins it, with the port settings pointing at a stand-in.
    /// </summary>
    public sealed class MainWindow : IDisposable
    {
        public readonly FormMainView Form;

        public MainWindow(Device device, byte address = 1)
        {
            // Program's statics are reset so state from an earlier test does not reach the new
            // window.
            Program.IS_RUNNING = false;
            Program.ERROR_COUNT = 0;
            Program.DEVICE_DISABLE_FEATURES = 0;
            Program.hDgsConfig = new Utils.structDgsConfig(1);
            Program.hSensor = new Utils.structSensorUsage(1);
            Program.hMipex = new Utils.structMipexUsage(1);
            Program.fWindow_Calibrate = null;
            // Every test device is reached with no parity and a 300 ms timeout at the given
            // address.
            Utils.saveComSettings(new Utils.structComSettings(1) { sName = device.Port, sParity = "None", iTimeout_msec = 300, iAddress = address });
            Form = Program.fWindow_Main = new FormMainView();
            Form.Show();
        }

        public string Log => Form.textBox_logs.Text;

        public void Click(string button)
        {
            Ui.Get<ToolStripButton>(Form, button).PerformClick();
        }

        /// <summary>Connects and waits until the configuration has been read.</summary>
        public void Connect()
        {
            Click("tool_button_connect");
            // Both the log line and a non-"0" Input_DeviceID are needed before the configuration
            // counts as read.
            Ui.WaitFor(() => Log.Contains("Конфигурация прочитана") && Cell("Input_DeviceID") != "0");
        }

        DataGridViewRow Row(string field)
        {
            // Single throws if no row, or more than one row, has this name in the first column.
            return Ui.Get<DataGridView>(Form, "dataGridView_values").Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[0].Value == field);
        }

        public string Cell(string field)
        {
            return (string)Row(field).Cells[1].Value;
        }

        public void Edit(string field, string value)
        {
            Row(field).Cells[1].Value = value;
        }

        /// <summary>Clicks a write button and waits until the device has been read again after the write.</summary>
        public void Write(string button, string report)
        {
            // Counting before the click lets the wait tell a read made after the write from
            // earlier ones.
            int reads = Count("Конфигурация прочитана");
            Click(button);
            Ui.WaitFor(() => Log.Contains(report) && Count("Конфигурация прочитана") > reads, 30000);
        }

        public int Count(string text)
        {
            return Log.Split('\n').Count(l => l.Contains(text));
        }

        public void Dispose()
        {
            Program.IS_RUNNING = false;
            // Clearing IS_RUNNING is expected to stop backgroundWorker_main. The form is disposed
            // only after the worker is no longer busy.
            Ui.WaitFor(() => !Ui.Get<System.ComponentModel.BackgroundWorker>(Form, "backgroundWorker_main").IsBusy, 30000);
            if (Program.fWindow_Calibrate != null)
                Program.fWindow_Calibrate.Dispose();
            Form.Dispose();
        }
    }
}
