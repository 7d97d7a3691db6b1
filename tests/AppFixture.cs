using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace miner.Tests
{
    /// <summary>Runs one Form1 on its own UI thread, started from a config.ini saved in Russian.</summary>
    public class AppFixture : IDisposable
    {
        public const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        public static readonly string ConfigDir = Path.Combine(Application.StartupPath, "config");
        public Form1 Form;
        /// <summary>The wallet, coin, pool url and update button text right after the start.</summary>
        public readonly string Started;

        public AppFixture()
        {
            Array.ForEach(Directory.GetFiles(ConfigDir, "*.ini"), File.Delete);
            string core = Path.Combine(Application.StartupPath, "miner", "GMiner_2.0");
            if (Directory.Exists(core))
            {
                Directory.Delete(core, true);
            }
            File.WriteAllText(Path.Combine(ConfigDir, "config.ini"), "[minerConfig]\nlanguage=ru\nwalletTextBox=0xsaved\ncoinTreeView=RVN\nminingPoolComboBox=2Miners\n");
            // A control touched from another thread then throws, as it may on Windows.
            Control.CheckForIllegalCrossThreadCalls = true;
            ManualResetEventSlim shown = new ManualResetEventSlim();
            Thread ui = new Thread(() =>
            {
                Form = new Form1();
                Form.Shown += (s, e) => shown.Set();
                Application.Run(Form);
            }) { IsBackground = true };
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            shown.Wait();
            Started = string.Join("|", new[] { "walletTextBox", "coinTreeView", "miningPoolTextBox", "updateButton" }.Select(Text));
            // A call from a test runs on the UI thread in the test's culture.
            CultureInfo.DefaultThreadCurrentUICulture = new CultureInfo("ru");
        }

        /// <summary>The form and its tray icon, left to their finalizers, throw on the wrong thread or once X is gone, and fail the run.</summary>
        public void Dispose() => Ui(() => { Get<NotifyIcon>("notifyIcon").Visible = false; Form.Dispose(); return 0; });

        public T Ui<T>(Func<T> f) => (T)Form.Invoke(f);

        public T Get<T>(string field) => Ui(() => (T)typeof(Form1).GetField(field, Any).GetValue(Form));

        public string Text(string control) => Ui(() => Get<Control>(control).Text);

        public void Set(string control, string text) => Ui(() => Get<Control>(control).Text = text);

        /// <summary>Calls a method of Form1, or of another form, on the UI thread; a handler gets (null, EventArgs.Empty).</summary>
        public object Call(string method, params object[] args) => CallOn(Form, method, args);

        public object CallOn(object target, string method, params object[] args) => Ui(() =>
        {
            MethodInfo m = target.GetType().GetMethod(method, Any);
            return m.Invoke(target, args.Length > 0 || m.GetParameters().Length == 0 ? args : new object[] { null, EventArgs.Empty });
        });

        public bool Shown(string text) => Ui(() => Application.OpenForms.Cast<Form>().Any(f => f.Text == text && f.Visible));

        public static bool Running(string name) => Process.GetProcesses().Any(p =>
        {
            try
            {
                return p.ProcessName.Contains(name);
            }
            catch (InvalidOperationException)
            {
                return false; // it ended meanwhile
            }
        });

        public static bool WaitFor(Func<bool> condition, int seconds = 15)
        {
            for (DateTime end = DateTime.Now.AddSeconds(seconds); !condition(); Thread.Sleep(200))
            {
                if (DateTime.Now > end)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>Whether an action opens url: Mono 6.8's Process.Start(url) runs a file named so under the current directory.</summary>
        public static bool Opens(string url, Action action)
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), url);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, "#!/bin/sh\ntouch \"$0.opened\"\n");
            Process.Start("chmod", "+x " + file).WaitForExit();
            Environment.CurrentDirectory = file.Substring(0, file.Length - url.Length);
            try
            {
                action();
            }
            catch (TargetInvocationException)
            {
            }
            return WaitFor(() => File.Exists(file + ".opened"), 5);
        }
    }
}
