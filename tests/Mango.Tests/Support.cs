using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using MangoMVC.Controller;
using MangoMVC.Model;
using MangoMVC.View;
using Xunit;

// The tests bind the program's UDP ports and drive forms: one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Mango.Tests
{
    /// <summary>
    /// Each test runs in a fresh working folder, where user.dat and iplist.dat are written, with the
    /// device address pointed at this machine before any MsgHandler reads it.
    /// </summary>
    public abstract class TestBase : IDisposable
    {
        private readonly string oldDir = Environment.CurrentDirectory;
        protected readonly string dir = Path.Combine(Path.GetTempPath(), "mango-test-" + Guid.NewGuid().ToString("N"));

        static TestBase()
        {
            Environment.SetEnvironmentVariable("MANGO_DEVICE_ADDRESS", "127.0.0.1");
        }

        protected TestBase()
        {
            Directory.CreateDirectory(dir);
            Environment.CurrentDirectory = dir;
        }

        public virtual void Dispose()
        {
            Environment.CurrentDirectory = oldDir;
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Waits for the condition while pumping this thread's messages, so that Invoke calls from the
        /// receive thread and form timers run meanwhile.
        /// </summary>
        public static bool WaitFor(Func<bool> condition, int ms = 6000)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (!condition())
            {
                if (sw.ElapsedMilliseconds > ms)
                    return false;
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return true;
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// Every 100 ms, calls act on each visible form that which picks (message boxes and dialogs
        /// that would otherwise wait for a person). The caller disposes the timer.
        /// </summary>
        public static System.Windows.Forms.Timer WhenShown(Func<Form, bool> which, Action<Form> act)
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (f.Visible && which(f))
                        act(f);
                }
            };
            timer.Start();
            return timer;
        }
    }

    /// <summary>
    /// The device stand-in (stubs/MangoDevice) as a process of its own, on this machine's port 5306.
    /// </summary>
    public sealed class StandIn : IDisposable
    {
        private readonly Process process;
        private readonly List<string> lines = new List<string>();

        public StandIn(string devicesFile = null)
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            ProcessStartInfo info = new ProcessStartInfo("mono", string.Format("\"{0}\" \"{1}\"",
                Path.Combine(bin, "MangoDevice.exe"), devicesFile ?? Path.Combine(bin, "devices.txt")))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };
            process = Process.Start(info);
            process.OutputDataReceived += (s, e) => { if (e.Data != null) lock (lines) lines.Add(e.Data); };
            process.BeginOutputReadLine();
            Assert.True(TestBase.WaitFor(() => Lines.Any(l => l.StartsWith("ready"))), "the stand-in did not start");
        }

        public List<string> Lines
        {
            get { lock (lines) return lines.ToList(); }
        }

        /// <summary>
        /// How many requests with this command the stand-in has handled (one printed line each).
        /// </summary>
        public int Requests(int command)
        {
            return Lines.Count(l => l.Contains(": command " + command + " "));
        }

        public void Dispose()
        {
            process.Kill();
            process.WaitForExit();
        }
    }

    /// <summary>
    /// An IMainView that records the controller's notices instead of opening message boxes.
    /// </summary>
    public class RecordingView : IMainView
    {
        private readonly List<string> notices = new List<string>();

        public List<string> Notices
        {
            get { lock (notices) return notices.ToList(); }
        }

        private void record(string notice)
        {
            lock (notices) notices.Add(notice);
        }

        public void setController(IMangoController cont) { }
        public void setModel(IMangoModel model) { }
        public void updateDevices(IMangoModel sender, ModelEventArgs e) { }
        public void updateGroups(IMangoModel sender, ModelEventArgs e) { }
        public void updateSessions(IMangoModel sender, ModelEventArgs e) { }
        public void updateDevIpList(IMangoModel sender, ModelEventArgs e) { }
        public void settingResultNotify(bool result) { record("setting " + result); }
        public void rebootResultNotify(bool result) { record("reboot " + result); }
        public void sessionResultNotify(bool result) { record("session " + result); }
    }
}
