/*
 * Drives one shared Form1 as a user would, by invoking its private handlers on the UI thread
 * through the fixture and reading controls, fields and saved files back. The fixture is created
 * once per class, so state such as the coin, wallet or pool carries from test to test, and each
 * test sets what it relies on. Answers that come from timers, threads or dialogs are polled with
 * WaitFor.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using miner.Models;
using miner.Tools;
using miner.Views;
using Newtonsoft.Json.Linq;
using Xunit;

namespace miner.Tests
{
    /// <summary>What the program does, through Form1's own handlers, as a user's clicks reach them.</summary>
    public class Form1Tests : IClassFixture<AppFixture>
    {
        private readonly AppFixture app;

        public Form1Tests(AppFixture app) => this.app = app;

        /// <summary>
        /// Convert.ToString turns an empty (null) cell into "", which the later asserts rely on.
        /// </summary>
        private string Cell(int row, int column) => app.Ui(() => Convert.ToString(app.Get<DataGridView>("GPUStatusTable").Rows[row].Cells[column].Value));

        /// <summary>
        /// The value saved under minerConfig in config.ini, or "" when the key or file is absent.
        /// </summary>
        private string Config(string key) => Inihelper.Read("minerConfig", key, Path.Combine(AppFixture.ConfigDir, "config.ini"));

        [Fact]
        public void Start_UsesTheSavedLanguageAndChoices()
        {
            // The fixture's config.ini sets the wallet, coin and pool name. The pool url is looked
            // up from the coin and pool, and the update button text is in the saved Russian
            // language.
            Assert.Equal("0xsaved|RVN|stratum+tcp://rvn.2miners.com:6060|Проверить обновление", app.Started);
        }

        [Fact]
        public void HeaderButtons_SwitchTabs_TheWalletTabNeedsAWallet_AndTheEyeHidesTheXmrWallet()
        {
            int Tab(string button)
            {
                app.Call(button);
                return app.Ui(() => app.Get<TabControl>("uiTabControl1").SelectedIndex);
            }
            // Buttons 2, 3, 5 and 1 select tabs 1, 2, 4 and 0. Button 4 is left out here because
            // it depends on the wallet.
            Assert.Equal(new[] { 1, 2, 4, 0 }, new[] { 2, 3, 5, 1 }.Select(i => Tab("uiHeaderButton" + i + "_Click")));
            app.Set("walletTextBox", "");
            // Posted with BeginInvoke so the test thread stays free to find and close the tip
            // while the handler is still running; Invoke would wait for the handler to return
            // first.
            app.Form.BeginInvoke(new Action(() => app.Call("uiHeaderButton4_Click")));
            Assert.True(AppFixture.WaitFor(() => app.Shown("Подсказка")));
            app.Ui(() => { Application.OpenForms.Cast<Form>().First(f => f.Text == "Подсказка").Close(); return 0; });
            app.Set("walletTextBox", "0xsaved");
            Assert.Equal(0, app.Ui(() => app.Get<TabControl>("uiTabControl1").SelectedIndex));
            Assert.Equal(3, Tab("uiHeaderButton4_Click"));
            // The first click on the eye shows the wallet with no mask character, and the second
            // masks it again with '●'.
            Assert.Equal(new[] { '\0', '●' }, new[] { 1, 2 }.Select(i => { app.Call("xmrWalletEyeButton_Click"); return app.Ui(() => app.Get<TextBox>("xmrWallet").PasswordChar); }));
        }

        [Fact]
        public void AutoStart_WritesTheRunKeyAndTheConfig()
        {
            foreach (bool on in new[] { true, false })
            {
                // Active is set before the handler runs, the same order a real switch click uses.
                app.Ui(() => app.Get<Sunny.UI.UISwitch>("autoStart").Active = on);
                app.Call("autoStart_Click");
                // When on, the Run key holds the executable path; when off, the value is removed
                // and reads as null. The config stores bool.ToString, "True" or "False".
                Assert.Equal(on ? Application.ExecutablePath : null, Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Run").GetValue("velnoto"));
                Assert.Equal(on.ToString(), Config("autoStart"));
            }
        }

        [Fact]
        public void Closing_HidesToTheTray_TheTrayBringsItBack_AndTheButtonMinimizes()
        {
            FormClosingEventArgs closing = new FormClosingEventArgs(CloseReason.UserClosing, false);
            // A user close is cancelled: the form hides and the tray icon appears instead.
            app.Call("Form1_FormClosing", null, closing);
            Assert.True(closing.Cancel && !app.Ui(() => app.Form.Visible) && app.Ui(() => app.Get<NotifyIcon>("notifyIcon").Visible));
            app.Call("notifyIcon_MouseClick", null, null);
            Assert.True(app.Ui(() => app.Form.Visible));
            app.Call("minimizeBox_Click");
            Assert.True(AppFixture.WaitFor(() => app.Ui(() => app.Form.WindowState) == FormWindowState.Minimized));
            app.Ui(() => app.Form.WindowState = FormWindowState.Normal);
        }

        [Fact]
        public void VirtualMemory_SetsThePagingFile_ButNotAMaximumBelowTheInitialSize()
        {
            foreach (int maximum in new[] { 8192, 100 })
            {
                VirtualMemoryForm form = app.Ui(() => new VirtualMemoryForm());
                // By the form's add order, Controls[2] and [4] are the initial and maximum boxes.
                app.Ui(() => ((NumericUpDown)form.Controls[2]).Value = 4096);
                // The first pass, 4096/8192, is written. The second pass, 4096/100, is refused, so
                // the registry keeps the first.
                app.Ui(() => ((NumericUpDown)form.Controls[4]).Value = maximum);
                app.CallOn(form, "apply_Click");
            }
            Assert.Equal("PagingFiles: C:\\pagefile.sys 4096 8192", app.Ui(() => new VirtualMemoryForm().Controls[0].Text));
        }

        [Fact]
        public void Coins_FillPoolsAndCores_AndKeepEachCoinsOverclock()
        {
            app.Set("coinTreeView", "ETC");
            string[] pools = app.Ui(() => app.Get<ComboBox>("miningPoolComboBox").Items.Cast<string>().ToArray());
            Assert.Equal(new[] { "F2pool", "Ethermine" }, pools.Take(2));
            Assert.Equal("GMiner_2.0", app.Text("minerCoreTextbox"));
            DataGridView overclock = app.Get<DataGridView>("overclockTable");
            string Core() => app.Ui(() => Convert.ToString(overclock.Rows[1].Cells[2].Value));
            app.Ui(() => overclock.Rows[1].Cells[2].Value = "150");
            // Setting Value in code raises no end-edit event, so the handler that stores the edit
            // for the current coin is called directly.
            app.Call("overclockTable_CellEndEdit", null, new DataGridViewCellEventArgs(2, 1));
            app.Set("coinTreeView", "ERG");
            Assert.Equal("", Core());
            app.Set("coinTreeView", "ETC");
            Assert.Equal("150", Core());
        }

        [Fact]
        public void Pools_SaveTheChoice_AndAPoolAddedThroughTheDialogIsListed_ButNotAnEmptyOne()
        {
            app.Set("coinTreeView", "ETC");
            app.Set("miningPoolComboBox", "Ethermine");
            Assert.Equal("stratum+tcp://etc.ethermine.org:4444", app.Text("miningPoolTextBox"));
            // Picking a pool fills the stratum url box and also saves the pool name to config.ini.
            Assert.Equal("Ethermine", Config("miningPoolComboBox"));
            ResourceManager resources = (ResourceManager)typeof(Form1).Assembly.GetType("miner.Properties.Resources").GetProperty("ResourceManager", AppFixture.Any).GetValue(null);
            Assert.All(new[] { "zh-CN", "en-US", "ru" }, c => Assert.Contains("礦池管理", resources.GetString("AddMiningpool", new CultureInfo(c))));
            // A new name on each run, so a pool saved by an earlier run can't make the second
            // check pass.
            string name = Guid.NewGuid().ToString();
            foreach (string stratum in new[] { "", "stratum+tcp://pool.example:1" })
            {
                AddMiningPool dialog = app.Ui(() => new AddMiningPool(app.Get<ComboBox>("coinTreeView")));
                app.Ui(() => dialog.Controls[1].Text = name);
                app.Ui(() => dialog.Controls[3].Text = stratum);
                app.Ui(() => dialog.Controls[5].Text = "https://pool.example/");
                app.CallOn(dialog, "ok_Click");
                Assert.True(stratum != "" || app.Shown("Name and urls can not be empty"));
                // Reloads the coin and pool data, then refills the pool list for the selected
                // coin.
                app.Call("showCoinAndPool");
                app.Call("coinTreeView_SelectedIndexChanged");
                Assert.Equal(stratum != "", app.Ui(() => app.Get<ComboBox>("miningPoolComboBox").Items.Contains(name)));
            }
        }

        [Fact]
        public void PoolPage_OpensThePoolsPage_OrF2poolsPageForA0xWallet()
        {
            app.Set("coinTreeView", "RVN");
            app.Set("miningPoolComboBox", "2Miners");
            app.Set("walletTextBox", "Rwallet");
            // With a wallet that doesn't start with 0x, the pool's own page opens; Opens reports
            // whether the handler launched that exact url.
            Assert.True(AppFixture.Opens("https://2miners.com/rvn-mining-pool", () => app.Call("poolPageLabel_Click")));
            app.Set("miningPoolComboBox", "F2pool");
            app.Set("walletTextBox", "0xabc");
            // After switching the pool and using a 0x wallet, the page is one built from the coin
            // and the wallet instead.
            Assert.True(AppFixture.Opens("https://www.f2pool.com/rvn/0xabc", () => app.Call("poolPageLabel_Click")));
            app.Set("walletTextBox", "0xsaved");
            foreach (string hover in new[] { "poolPageLabel_MouseEnter", "poolPageLabel_MouseLeave" })
            {
                app.Call(hover);
                Assert.True(app.Ui(() => app.Get<Control>("poolPageLabel").Font.GetHeight()) > 0);
            }
        }

        [Fact]
        public void GpuStatus_ShowsTheReadings_ColouredByTemperature()
        {
            // Cleared so that only a reading taken after this point can satisfy the wait.
            app.Set("TotalPower", "");
            Assert.True(AppFixture.WaitFor(() => app.Text("TotalPower") == "449 W", 25)); // a reading every 20 s
            Assert.Equal(new[] { "1 66/88 9501Mhz", "2 78/0 7001Mhz", "3 86/0 4001Mhz" }, new[] { 0, 1, 2 }.Select(i => $"{Cell(i, 0)} {Cell(i, 6)} {Cell(i, 9)}"));
            // Column 6's colour follows its first value: 66 gives green, 78 gives orange and 86
            // gives red.
            Assert.Equal(new[] { Color.Green, Color.Orange, Color.Red }, app.Ui(() => app.Get<DataGridView>("GPUStatusTable").Rows.Cast<DataGridViewRow>().Select(r => r.Cells[6].Style.ForeColor).ToArray()));
        }

        [Fact]
        public void GpuMining_RefusesAnEmptyWallet_DownloadsRunsReadsAndStopsTheCore()
        {
            app.Set("coinTreeView", "ETC");
            app.Set("walletTextBox", "");
            app.Call("startButton_Click");
            // An empty wallet shows the Russian tip and starts no core process.
            Assert.True(app.Shown("Кошелёк не может быть пустым") && !AppFixture.Running("gminer"));
            app.Set("walletTextBox", "0xsaved");
            app.Set("miningPoolTextBox", "stratum+tcp://127.0.0.1:3333"); // pinged while mining
            app.Call("startButton_Click");
            Assert.True(AppFixture.Running("gminer") && app.Get<bool>("ismining"));
            // The log echoes the core's arguments: the pool after -o, and the wallet after -u
            // followed by a dot.
            Assert.Contains("-o stratum+tcp://127.0.0.1:3333 -u 0xsaved.", app.Text("logTextBox"));
            // Each poll runs one miningTimer_Tick. It returns void, so Call gives null and the
            // rest of the condition is evaluated, until the hashrate cell and the MH/s total are
            // filled.
            Assert.True(AppFixture.WaitFor(() => app.Call("miningTimer_Tick") == null && Cell(0, 2) != "" && app.Text("TotalHashrate").EndsWith(" MH/s")));
            app.Call("stopButton_Click");
            Assert.True(AppFixture.WaitFor(() => !AppFixture.Running("gminer"), 5));
            Assert.Equal("", Cell(0, 2));
            // An empty gminer.exe replaces the core, so the direct restartMiner call, given the
            // log box and panel, fails and logs that failure.
            File.WriteAllText(Path.Combine(Application.StartupPath, "miner", "GMiner_2.0", "gminer.exe"), ""); // a core that can't start
            app.CallOn(app.Get<object>("miner"), "restartMiner", app.Get<object>("logTextBox"), app.Get<object>("minerPanel"));
            Assert.Contains("restart miner failed", app.Text("logTextBox"));
            // Starting with the broken core raises an error box with an empty caption. The start
            // is posted so the test can close that box, after which the button is enabled again
            // and ismining is false.
            app.Form.BeginInvoke(new Action(() => app.Call("startButton_Click")));
            Assert.True(AppFixture.WaitFor(() => app.Shown("")));
            app.Ui(() => { Application.OpenForms.Cast<Form>().First(f => f.Text == "").Close(); return 0; });
            Assert.True(AppFixture.WaitFor(() => app.Ui(() => app.Get<Control>("startButton").Enabled)) && !app.Get<bool>("ismining"));
        }

        [Fact]
        public void RestartRule_FiresAfterTwelveZeroTicksInARow()
        {
            int[] totals = new[] { 1 }.Concat(Enumerable.Repeat(0, 12)).Concat(new[] { 1 }).Concat(Enumerable.Repeat(0, 12)).ToArray();
            // The totals are 1, twelve 0s, 1, twelve 0s. The 12th zero in a row (indices 12 and
            // 25) returns true, and the 1 at index 13 resets the count, which gives the pattern
            // shown.
            Assert.Equal("............R............R", string.Concat(totals.Select(t => (bool)app.Call("hashrateStalled", (double)t) ? "R" : ".")));
        }

        [Fact]
        public void XmrMining_ChecksItsFields_RunsWithThePoolsAlgorithm_AndStops()
        {
            foreach (string empty in new[] { "xmrWallet|Кошелёк не может быть пустым", "xmrPool|Пул не может быть пустым" })
            {
                // Emptying the wallet, and then the pool, each gives its own tip. The wallet is
                // refilled after each pass, so the pool case fails on the pool alone.
                app.Set(empty.Split('|')[0], "");
                app.Call("startXmr_Click");
                Assert.True(app.Shown(empty.Split('|')[1]));
                app.Set("xmrWallet", "4xmr");
            }
            // Each case pairs a pool text (host:port, then a name) with the algorithm argument
            // expected in the log. Split(' ')[0] leaves just host:port for -o.
            foreach (string pool in new[] { "auto.c3pool.org:19999 c3pool|-a null", "pool.supportxmr.com:3333 supportxmr|-a cryptonight" })
            {
                app.Set("xmrPool", pool.Split('|')[0]);
                app.Set("xmrWorker", "");
                app.Call("startXmr_Click");
                // An empty XMR worker is filled from the main worker box on start.
                Assert.Equal(app.Text("workerTextBox"), app.Text("xmrWorker"));
                Assert.Contains(pool.Split('|')[1] + " -o " + pool.Split(' ')[0] + " -u 4xmr.", app.Text("logTextBox"));
                Assert.True(AppFixture.WaitFor(() => app.Text("xmrHashrate") != "0H/s"));
                app.Call("stopXmr_Click");
                Assert.True(!AppFixture.Running("xmrig") && app.Text("xmrHashrate") == "0H/s");
                Assert.True(AppFixture.WaitFor(() => app.Text("logTextBox").EndsWith("XMR is stop\n"), 5));
            }
        }

        [Fact]
        public void CheckUpdate_OnTheSameVersion_TipsAndCountsDown()
        {
            app.Call("updateButton_Click");
            // With no newer version, a tip says so and the button text gains a countdown in
            // parentheses.
            Assert.True(app.Shown("Это новейшая версия"));
            Assert.True(AppFixture.WaitFor(() => app.Text("updateButton").StartsWith("Проверить обновление(")));
        }

        [Fact]
        public void Notices_RotateAndOpenTheirUrl()
        {
            Assert.True(AppFixture.WaitFor(() => app.Get<noticeModel>("notices") != null));
            // The timer is stopped and the position reset to 0, so each manual tick advances
            // exactly one notice, starting from the first.
            app.Ui(() => { app.Get<Timer>("adviceTimer").Stop(); typeof(Form1).GetField("adviceLocation", AppFixture.Any).SetValue(app.Form, 0); return 0; });
            app.Call("adviceTimer_Tick");
            Assert.Equal("Welcome to the miner", app.Text("noticeLabel"));
            Assert.True(AppFixture.Opens("http://127.0.0.1:8077/softlist.aspx", () => app.Call("noticeLabel_Click")));
            app.Call("adviceTimer_Tick");
            Assert.Equal("Check your GPU temperatures", app.Text("noticeLabel"));
        }

        [Fact]
        public void Signup_ShowsACaptcha_AndReportsEachError()
        {
            // Shown so that its Load handler runs before the captcha image is checked.
            signup form = app.Ui(() => { signup f = new signup(); f.Show(); return f; });
            T Field<T>(string name) => app.Ui(() => (T)typeof(signup).GetField(name, AppFixture.Any).GetValue(form));
            string session = Field<string>("session");
            Assert.NotNull(app.Ui(() => Field<PictureBox>("checkPIC").Image));
            app.Ui(() => Field<CheckBox>("check").Checked = true);
            // A malformed address, and then a well-formed one with an empty code, each raise their
            // own tip, which must also close itself within 5 s.
            foreach (string attempt in new[] { "bad|请输入合法的电子邮箱地址！", "me@example.com|验证码错误" })
            {
                app.Ui(() => Field<TextBox>("email").Text = attempt.Split('|')[0]);
                app.CallOn(form, "signUpButton_Click");
                Assert.True(app.Shown(attempt.Split('|')[1]));
                Assert.True(AppFixture.WaitFor(() => !app.Shown(attempt.Split('|')[1]), 5));
            }
            Assert.NotEqual(session, Field<string>("session"));
            app.Ui(() => { form.Close(); return 0; });
        }

        [Fact]
        public void WebReport_FlagsHotGpus_AndHasTheEmailOnlyUnderRemoteControl()
        {
            Assert.True(AppFixture.WaitFor(() => app.Text("TotalPower") == "449 W"));
            app.Set("RemoteEmailTextbox", "me@example.com");
            foreach (bool remote in new[] { false, true })
            {
                // The report's email is "" with remote control off, and the typed address with it
                // on.
                app.Ui(() => app.Get<Sunny.UI.UISwitch>("remoteControl").Active = remote);
                app.Call("reportTimer_Tick");
                JToken report = null;
                // The report is fetched back from the service by this machine's MAC. Assigning
                // inside the condition keeps the last fetch for the asserts below.
                Assert.True(AppFixture.WaitFor(() => (string)(report = JToken.Parse(new WebClient().DownloadString(HttpHelper.ServiceUrl + "/api/report?mac=" + app.Get<string>("MAC"))))["email"] == (remote ? "me@example.com" : "")));
                // Of the three GPUs, only the third, the one shown red, gets status 3.
                Assert.Equal(new[] { "1", "1", "3" }, report["GPU"].Select(g => (string)g["Status"]));
                Assert.Equal(3, report["overclock"].Count());
            }
        }

        [Fact]
        public void LanStatus_AnswersAMinerStatusRequest()
        {
            Assert.True(AppFixture.WaitFor(() => app.Text("TotalPower") == "449 W"));
            using (UdpClient udp = new UdpClient())
            {
                udp.Client.ReceiveTimeout = 5000;
                // 11 is the byte length of "minerStatus". The program answers on port 22346 with
                // its status as JSON, and the receive timeout turns a missing answer into a
                // failure rather than a hang.
                udp.Send(Encoding.UTF8.GetBytes("minerStatus"), 11, "127.0.0.1", 22346);
                IPEndPoint from = null;
                JToken status = JToken.Parse(Encoding.UTF8.GetString(udp.Receive(ref from)));
                Assert.Equal(449, (int)status["Power"]);
                Assert.Equal(new[] { "1", "2", "3" }, status["Devices"].Select(d => (string)d["idbus"]));
            }
        }

        [Fact]
        public void Log_GoesToTheLogBoxAndTheLogFile()
        {
            string message = Guid.NewGuid().ToString();
            app.Call("logTextBoxAddMsg", message);
            Assert.Contains(message, app.Text("logTextBox"));
            // The log file is named by today's date, matching the writer's yyyy-MM-dd pattern.
            Assert.Contains(message, File.ReadAllText(Path.Combine(Application.StartupPath, "log", DateTime.Now.ToString("yyyy-MM-dd") + ".log")));
        }
    }
}
