/*
 * The main window of a GPU and CPU mining client. It restores its settings from config.ini, lists
 * the GPUs, starts and stops a chosen miner core and an xmrig process, and shows hashrate, share
 * counts and sensor readings. Background threads refresh GPU sensors every 20 seconds and answer
 * status requests over UDP, while form timers poll the running miner, rotate notices and post a
 * status report to a web service. GPUStatusTable is the shared state: columns 0 to 9 hold bus id,
 * name, hashrate, accepted, rejected, power, temperature, fan, core clock and memory clock, and
 * both status reports read it back. Worker threads reach the controls only through Invoke.
 */
using miner.Models;
using miner.Properties;
using miner.Tools;
using miner.Views;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Win32;
using Sunny.UI;

namespace miner
{
	public partial class Form1 : UIForm
	{
		/// <summary>
		/// Coins with their pools and miner cores. showCoinAndPool reloads it, and the coin, pool
		/// and start handlers look entries up in it by the displayed name.
		/// </summary>
		public static coinAndPoolModel CoinAndPools;

		/// <summary>
		/// Shared by the constructor and the getGpusInfo thread. Its lists are index-aligned with
		/// each other and with the GPUStatusTable rows, which the constructor adds in BusIdList
		/// order.
		/// </summary>
		private readonly GPUHelper gPUHelper = new GPUHelper();

		/// <summary>
		/// Null until the first successful Start click, and replaced on each start. stopMining
		/// tolerates null, and miningTimer_Tick relies on the timer running only after a miner has
		/// been assigned.
		/// </summary>
		private Miner miner;

		/// <summary>
		/// True from a successful runMiner until stopMining. Read by both status reports and by the
		/// update flow, which stops mining before updating.
		/// </summary>
		private bool ismining;

		/// <summary>
		/// Set and cleared on the UI thread, and polled by the getxmr thread as its signal to stop.
		/// </summary>
		private bool xmrIsMining;

		/// <summary>
		/// One Process object reused for every XMR start; its StartInfo is rewritten before each
		/// Start.
		/// </summary>
		private readonly Process xmrMiner = new Process();

		/// <summary>
		/// Rebuilt on each XMR start with xmrPanel and the started process.
		/// </summary>
		private showMinerWindow frXmr;

		/// <summary>The program's version as the update list numbers it: 1.2.0 is 120.</summary>
		private readonly int versionNum = int.Parse(typeof(Form1).Assembly.GetName().Version.ToString(3).Replace(".", ""));

		/// <summary>
		/// Read once at construction and sent unchanged in both the UDP and the web report.
		/// </summary>
		private readonly string MAC = NetCardDriver.getMAC();

		/// <summary>
		/// Stays null until the background fetch in the constructor finishes or fails. Its readers
		/// catch exceptions, so before then they do nothing.
		/// </summary>
		private noticeModel notices;

		/// <summary>
		/// Index of the notice adviceTimer shows next; it wraps to 0 after the last notice.
		/// </summary>
		private int adviceLocation;

		/// <summary>
		/// Sum of accepted shares over all GPUs, stored as text by miningTimer_Tick, reset to "0"
		/// by stopMining and sent by getMinerForWeb.
		/// </summary>
		private string totalAcceptedForUDP = "0";

		/// <summary>
		/// Rejected-share counterpart of totalAcceptedForUDP, kept and reset the same way.
		/// </summary>
		private string totalRejectedForUDP = "0";

		/// <summary>
		/// Consecutive miningTimer ticks with a total hashrate of 0; hashrateStalled keeps it.
		/// </summary>
		private int zeroHashrateTicks;

		/// <summary>
		/// config.ini in the config folder beside the executable. All main settings live in its
		/// "minerConfig" section.
		/// </summary>
		private static string ConfigPath => Application.StartupPath + "\\config\\config.ini";

		/// <summary>The controls whose text config.ini keeps, each under its own name.</summary>
		private Control[] ConfigControls => new Control[] { walletTextBox, workerTextBox, argusTextBox, RemoteEmailTextbox, xmrWallet, xmrPool, xmrWorker, xmrArgus, coinTreeView, miningPoolComboBox, minerCoreTextbox };

		public Form1()
		{
			// The UI culture is set before InitializeComponent so the localized resources load in
			// the saved language. An empty value keeps the system culture.
			string language = Inihelper.Read("minerConfig", "language", ConfigPath);
			if (!string.IsNullOrEmpty(language))
			{
				Thread.CurrentThread.CurrentUICulture = new CultureInfo(language);
			}
			InitializeComponent();
			// Everything is read first: selecting a coin or pool writes the config. The text boxes come first in
			// ConfigControls, so they hold their saved text by then.
			Control[] configControls = ConfigControls;
			// saved[i] belongs to configControls[i]; the index alignment is what lets the later
			// loop restore each value to its own control.
			string[] saved = configControls.Select(c => Inihelper.Read("minerConfig", c.Name, ConfigPath)).ToArray();
			// writeConfig stores the switches as bool.ToString(), so only the exact text "True"
			// turns them on.
			autoStart.Active = Inihelper.Read("minerConfig", "autoStart", ConfigPath) == "True";
			remoteControl.Active = Inihelper.Read("minerConfig", "remoteControl", ConfigPath) == "True";
			try
			{
				// Adds one row per detected GPU, holding its bus id and name. getGpusInfo later
				// fills the other columns of row i from the same list positions.
				gPUHelper.getGPU_V2();
				for (int i = 0; i < gPUHelper.BusIdList.Count; i++)
				{
					GPUStatusTable.Rows.Add(gPUHelper.BusIdList[i], gPUHelper.NameList[i]);
				}
			}
			catch (Exception e)
			{
				// A failed read is only logged, which leaves the table empty or partly filled.
				LogHelper.WriteLog("Reading the GPUs failed: " + e.Message);
			}
			// The coin list is filled before saved text is applied, so the saved coin name can
			// match an item.
			showCoinAndPool();
			for (int i = 0; i < saved.Length; i++)
			{
				// An empty saved value leaves the control with its designer text.
				if (saved[i].Length > 0)
				{
					configControls[i].Text = saved[i];
				}
			}
			// No saved coin, or a saved name that matched no item, falls back to the first coin.
			if (coinTreeView.SelectedIndex < 0)
			{
				coinTreeView.SelectedIndex = 0;
			}
			// Started once the window exists: getGpusInfo hands its readings to the UI thread with Invoke.
			Load += delegate { new Thread(getGpusInfo) { IsBackground = true }.Start(); };
			// The UDP status listener runs for the life of the process as a background thread.
			new Thread(listenRemote) { IsBackground = true }.Start();
			// Notices are fetched off the UI thread so a slow or unreachable service does not hold
			// up the window.
			Task.Run(delegate
			{
				try
				{
					notices = JsonConvert.DeserializeObject<noticeModel>(new HttpHelper().Get(HttpHelper.ServiceUrl + "/api/notice"));
				}
				catch (Exception e)
				{
					LogHelper.WriteLog("Loading notices failed: " + e.Message);
				}
			});
		}

		/// <summary>
		/// Writes each config control's Text under its Name, then the two switches, all to the
		/// minerConfig section.
		/// </summary>
		private void writeConfig()
		{
			foreach (Control control in ConfigControls)
			{
				Inihelper.Write("minerConfig", control.Name, control.Text, ConfigPath);
			}
			Inihelper.Write("minerConfig", "autoStart", autoStart.Active.ToString(), ConfigPath);
			Inihelper.Write("minerConfig", "remoteControl", remoteControl.Active.ToString(), ConfigPath);
		}

		private void config_Changed(object sender, EventArgs e)
		{
			writeConfig();
		}

		/// <summary>
		/// Reloads CoinAndPools on every call, but only fills coinTreeView when it is empty; later
		/// calls refresh the model and keep the existing items.
		/// </summary>
		private void showCoinAndPool()
		{
			CoinAndPools = coinAndPoolModel.Load();
			if (coinTreeView.Items.Count == 0)
			{
				coinTreeView.Items.AddRange(CoinAndPools.coinAndPools.Select(c => c.name).ToArray());
			}
		}

		/// <summary>
		/// One ini file per coin, with a section per GPU bus id and a key per overclock column
		/// name. Coin "ETH" maps to config\overclock_ETH.ini.
		/// </summary>
		private string OverclockPath(string coin) => Application.StartupPath + "\\config\\overclock_" + coin + ".ini";

		/// <summary>Fills the overclock table with the coin's saved values, one row per GPU.</summary>
		private void readGpuIni(string coin)
		{
			// Rebuilds the table from scratch: one row per GPUStatusTable row, column 0 holding
			// the bus id and every other column read by its Name from that bus id's section.
			overclockTable.Rows.Clear();
			foreach (DataGridViewRow gpu in GPUStatusTable.Rows)
			{
				string busId = Convert.ToString(gpu.Cells[0].Value);
				int row = overclockTable.Rows.Add(busId);
				for (int j = 1; j < overclockTable.Columns.Count; j++)
				{
					overclockTable.Rows[row].Cells[j].Value = Inihelper.Read(busId, overclockTable.Columns[j].Name, OverclockPath(coin));
				}
			}
		}

		private void overclockTable_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			// Each edit is saved at once to the file of the coin shown now, in the row's bus-id
			// section and under the column's Name as key.
			DataGridViewRow row = overclockTable.Rows[e.RowIndex];
			Inihelper.Write(Convert.ToString(row.Cells[0].Value), overclockTable.Columns[e.ColumnIndex].Name, Convert.ToString(row.Cells[e.ColumnIndex].Value), OverclockPath(coinTreeView.Text));
		}

		private List<OverclockItem> GetOverclockItems()
		{
			// Reads columns 1 to 3 as power, core and memory; a null bus id cell converts to 0.
			return overclockTable.Rows.Cast<DataGridViewRow>().Select(r => new OverclockItem
			{
				busid = Convert.ToInt32(r.Cells[0].Value),
				power = Convert.ToString(r.Cells[1].Value),
				core = Convert.ToString(r.Cells[2].Value),
				memory = Convert.ToString(r.Cells[3].Value)
			}).ToList();
		}

		private void startButton_Click(object sender, EventArgs e)
		{
			// Checks run in this order and any failure returns before anything is written or
			// started.
			if (walletTextBox.Text.IsNullOrEmpty())
			{
				UIMessageTip.ShowError(Resources.WalletCanNotEmpty);
				return;
			}
			if (miningPoolTextBox.Text.IsNullOrEmpty())
			{
				UIMessageTip.ShowError(Resources.MiningpoolCanNotEmpty);
				return;
			}
			// The config is saved before starting, so the stored settings match the miner that
			// runs.
			writeConfig();
			// The core is taken by position: the selected index in the core list indexes the
			// selected coin's core array, and the list is filled in array order by
			// coinTreeView_SelectedIndexChanged. The core DLL is expected at miner\<version>\<dll>
			// under the startup folder.
			coreBase core = CoinAndPools.coinAndPools.First(c => c.name == coinTreeView.Text).core[minerCoreTextbox.SelectedIndex];
			miner = new Miner
			{
				coin_ = coinTreeView.Text,
				pool_ = miningPoolTextBox.Text,
				wallet_ = walletTextBox.Text,
				worker_ = workerTextBox.Text,
				argus_ = argusTextBox.Text,
				minerBigName_ = core.version,
				minerSmallName_ = core.exe,
				dllPath = Path.Combine(Application.StartupPath, "miner", core.version, core.dll)
			};
			try
			{
				// If the core cannot be found or fetched, the start is abandoned before any state
				// changes.
				miner.checkMinerCoreExist();
			}
			catch (Exception ex)
			{
				UIMessageBox.ShowError("Download miner core failed: " + ex.Message);
				return;
			}
			miner.getUnit();
			// On a false result the buttons, ismining and the timer stay untouched, so the user
			// can retry.
			if (!miner.runMiner(logTextBox, minerPanel, false))
			{
				return;
			}
			ismining = true;
			startButton.Enabled = false;
			stopButton.Enabled = true;
			miningTimer.Start();
		}

		private void stopButton_Click(object sender, EventArgs e)
		{
			stopMining();
		}

		private void stopMining()
		{
			// The timer stops first, so no tick can poll a miner that is being stopped.
			miningTimer.Stop();
			miner?.stopMiner(logTextBox);
			ismining = false;
			startButton.Enabled = true;
			stopButton.Enabled = false;
			foreach (DataGridViewRow row in GPUStatusTable.Rows)
			{
				// Clears only hashrate, accepted and rejected; power, temperature, fan and clocks
				// keep being refreshed by getGpusInfo.
				row.Cells[2].Value = row.Cells[3].Value = row.Cells[4].Value = null;
			}
			TotalHashrate.Text = "0";
			totalAcceptedForUDP = totalRejectedForUDP = "0";
		}

		private void miningTimer_Tick(object sender, EventArgs e)
		{
			double total = 0;
			try
			{
				miner.getHashrate();
				int accepted = 0;
				int rejected = 0;
				// Each GPU the miner reports is matched to its table row by bus-id text. A GPU
				// with no matching row still counts toward the totals.
				for (int i = 0; i < miner.BUSID_.Count; i++)
				{
					foreach (DataGridViewRow row in GPUStatusTable.Rows)
					{
						if (Convert.ToString(row.Cells[0].Value) == miner.BUSID_[i])
						{
							row.Cells[2].Value = miner.Hashrate_[i];
							row.Cells[3].Value = miner.Accepted_[i];
							row.Cells[4].Value = miner.Rejected_[i];
						}
					}
					// Parsed with the invariant culture, so "30.5" reads as 30.5 on locales that
					// use a decimal comma.
					total += Convert.ToDouble(miner.Hashrate_[i], CultureInfo.InvariantCulture);
					accepted += Convert.ToInt32(miner.Accepted_[i]);
					rejected += Convert.ToInt32(miner.Rejected_[i]);
				}
				totalAcceptedForUDP = accepted.ToString();
				totalRejectedForUDP = rejected.ToString();
			}
			catch (Exception ex)
			{
				// On failure total keeps whatever was summed before the exception, and the share
				// totals keep their previous values.
				LogHelper.WriteLog("Reading the hashrate failed: " + ex.Message);
			}
			TotalHashrate.Text = $"{total} {miner.unit_}";
			miner.getRunningTime();
			runningTime.Text = miner.TimeCount.ToString("d\\.hh\\:mm\\:ss");
			// Shows the delay from the previous tick's ping, because the new ping below only
			// starts afterwards.
			pingLabel.Text = miner.delayTime_ + " ms";
			// A local copy keeps the ping task on this tick's miner even if a later start replaces
			// the field.
			Miner current = miner;
			Task.Run(() => current.pingMiningpool(current.pool_));
			if (hashrateStalled(total))
			{
				// After a minute of zero hashrate the miner is restarted, and the count then
				// starts over.
				miner.restartMiner(logTextBox, minerPanel);
			}
		}

		/// <summary>True once the total hashrate has been 0 for 12 ticks (a minute) in a row; the count then starts again.</summary>
		private bool hashrateStalled(double total)
		{
			// Any positive total resets the count. Zeros on 12 successive ticks bring it to 12,
			// and the method returns true.
			zeroHashrateTicks = total > 0 ? 0 : zeroHashrateTicks + 1;
			if (zeroHashrateTicks < 12)
			{
				return false;
			}
			zeroHashrateTicks = 0;
			return true;
		}

		/// <summary>Answers a remote's minerStatus request on the LAN with getMinerJson().</summary>
		private void listenRemote()
		{
			try
			{
				// The port comes from the UdpPort app setting; a missing setting converts to 0,
				// which lets the system pick a port.
				using (UdpClient udp = new UdpClient(Convert.ToInt32(ConfigurationManager.AppSettings["UdpPort"])))
				{
					while (true)
					{
						IPEndPoint remote = null;
						// Blocks until a datagram arrives. Any datagram whose text contains
						// "minerStatus" anywhere gets a reply; all others are ignored.
						byte[] request = udp.Receive(ref remote);
						if (Encoding.UTF8.GetString(request).Contains("minerStatus"))
						{
							// getMinerJson reads controls, so it runs on the UI thread through a
							// synchronous Invoke. The JSON goes back to the sender's endpoint.
							byte[] answer = Encoding.UTF8.GetBytes((string)Invoke(new Func<string>(getMinerJson)));
							udp.Send(answer, answer.Length, remote);
						}
					}
				}
			}
			catch (Exception e)
			{
				// Any exception ends the loop for good, and the listener is not restarted.
				LogHelper.WriteLog("LAN status stopped: " + e.Message);
			}
		}

		private void reportTimer_Tick(object sender, EventArgs e)
		{
			try
			{
				// The JSON is built on the UI thread, where the timer ticks, and only the POST
				// runs on the thread pool.
				string report = getMinerForWeb();
				// A failed POST is logged from the continuation, which runs only for a faulted
				// task.
				Task.Run(() => new HttpHelper().Post(HttpHelper.ServiceUrl + "/api/report", report)).ContinueWith(t => LogHelper.WriteLog("Report failed: " + t.Exception.InnerException.Message), TaskContinuationOptions.OnlyOnFaulted);
			}
			catch (Exception ex)
			{
				LogHelper.WriteLog("Report failed: " + ex.Message);
			}
		}

		private void notifyIcon_MouseClick(object sender, MouseEventArgs e)
		{
			// Undoes the hiding done in Form1_FormClosing.
			Visible = true;
			ShowInTaskbar = true;
			WindowState = FormWindowState.Normal;
			Activate();
		}

		private void uiHeaderButton5_Click(object sender, EventArgs e)
		{
			// Each header button marks itself active with its "_ck" image and a height of 102,
			// resets the other four to their plain image and a height of 91, and shows its own
			// tab; this one shows tab 4.
			uiHeaderButton5.Image = Resources.CPU_ck;
			uiHeaderButton5.Size = new Size(125, 102);
			uiHeaderButton1.Image = Resources.A;
			uiHeaderButton1.Size = new Size(125, 91);
			uiHeaderButton2.Image = Resources.jiasu;
			uiHeaderButton2.Size = new Size(125, 91);
			uiHeaderButton3.Image = Resources.shezhi;
			uiHeaderButton3.Size = new Size(125, 91);
			uiHeaderButton4.Image = Resources.qianbao;
			uiHeaderButton4.Size = new Size(125, 91);
			uiTabControl1.SelectedIndex = 4;
		}

		private void signupLabel_Click(object sender, EventArgs e)
		{
			new signup().ShowDialog();
		}

		private void toolBoxButton_Click(object sender, EventArgs e)
		{
			new toolBox().Show();
		}

		#region method

		private void getGpusInfo()
		{
			// The CPU helper is opened once and stays open for the thread's lifetime.
			CPUHelper cPUHelper = new CPUHelper();
			cPUHelper.open();
			while (true)
			{
				int current = 0;
				try
				{
					gPUHelper.getGPU_V2();
					// The delegate runs synchronously on the UI thread. Row i is written from
					// index i of each helper list, matching how the constructor laid out the rows.
					Invoke(new Action(() =>
					{
						for (int i = 0; i < gPUHelper.BusIdList.Count; i++)
						{
							GPUStatusTable.Rows[i].Cells[5].Value = gPUHelper.PowerList[i];
							current += gPUHelper.PowerList[i];
							// With no memory temperature the cell reads "core/0". The colour
							// follows the core temperature only: below 75 green, 75 to 84 orange,
							// 85 and up red. A core at 80 shows "80/0" in orange.
							if (gPUHelper.MemoryTempList[i] <= 0)
							{
								GPUStatusTable.Rows[i].Cells[6].Value = $"{gPUHelper.CoreTempList[i]}/0";
								if (gPUHelper.CoreTempList[i] >= 75 && gPUHelper.CoreTempList[i] < 85)
								{
									GPUStatusTable.Rows[i].Cells[6].Style.ForeColor = Color.Orange;
								}
								else if (gPUHelper.CoreTempList[i] >= 85)
								{
									GPUStatusTable.Rows[i].Cells[6].Style.ForeColor = Color.Red;
								}
								else
								{
									GPUStatusTable.Rows[i].Cells[6].Style.ForeColor = Color.Green;
								}
							}
							else
							{
								GPUStatusTable.Rows[i].Cells[6].Value = $"{gPUHelper.CoreTempList[i]}/{gPUHelper.MemoryTempList[i]}";
								if (gPUHelper.CoreTempList[i] >= 75 && gPUHelper.CoreTempList[i] < 85)
								{
									GPUStatusTable.Rows[i].Cells[6].Style.ForeColor = Color.Orange;
								}
								else if (gPUHelper.CoreTempList[i] >= 85)
								{
									GPUStatusTable.Rows[i].Cells[6].Style.ForeColor = Color.Red;
								}
								else
								{
									GPUStatusTable.Rows[i].Cells[6].Style.ForeColor = Color.Green;
								}
							}
							GPUStatusTable.Rows[i].Cells[7].Value = gPUHelper.FanList[i];
							GPUStatusTable.Rows[i].Cells[8].Value = $"{gPUHelper.CoreClockList[i]}Mhz";
							GPUStatusTable.Rows[i].Cells[9].Value = $"{gPUHelper.MemoryClockList[i]}Mhz";
						
						}
						// current is summed inside the same delegate, so the total covers exactly
						// the rows written this cycle.
						TotalPower.Text = $"{current} W";
					}));
					GC.Collect();
				}
				catch (Exception)
				{
				}
				finally
				{
					// Runs in finally, so a failed reading also waits 20 seconds before the next
					// try.
					Thread.Sleep(20000);
				}
			}
		}

		public void logTextBoxAddMsg(string msg)
		{
			// Can be called from any thread; the synchronous Invoke puts the line in the log box
			// and the log file before returning.
			Action method = delegate
			{
				logTextBox.AppendText($"[{DateTime.Now.ToLocalTime()}] {msg}\n");
				LogHelper.WriteLog(msg);
			};
			Invoke(method);
		}

		private void showVirtualMemoryForm(object sender, EventArgs e)
		{
			VirtualMemoryForm virtualMemoryForm = new VirtualMemoryForm();
			virtualMemoryForm.ShowDialog();
		}

		private void autoStart_Click(object sender, EventArgs e)
		{
			// Adds or removes the "velnoto" value under the machine-wide Run key, which points at
			// this executable. Writing to LocalMachine needs administrator rights, and deleting a
			// missing value is not an error.
			if (autoStart.Active)
			{
				string executablePath = Application.ExecutablePath;
				RegistryKey localMachine = Registry.LocalMachine;
				RegistryKey registryKey = localMachine.CreateSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Run");
				registryKey.SetValue("velnoto", executablePath);
				registryKey.Close();
				localMachine.Close();
			}
			else
			{
				RegistryKey localMachine = Registry.LocalMachine;
				RegistryKey registryKey = localMachine.CreateSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Run");
				registryKey.DeleteValue("velnoto", throwOnMissingValue: false);
				registryKey.Close();
				localMachine.Close();
			}
			// The switch state is saved whichever way it was flipped.
			writeConfig();
		}

		private void Form1_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Closing is always cancelled, so the window hides to the tray and the process keeps
			// running; the language handlers call Application.ExitThread to end the message loop.
			e.Cancel = true;
			// Under Mono the minimized state is read back from X only after the window manager acts, so the
			// window is hidden without waiting for it.
			WindowState = FormWindowState.Minimized;
			ShowInTaskbar = false;
			Visible = false;
			notifyIcon.Visible = true;
			// Shows a tray balloon for 3000 ms.
			notifyIcon.ShowBalloonTip(3000, "提示", "旺财矿工已最小化到托盘", ToolTipIcon.Info);
		}

		private void About_Click(object sender, EventArgs e)
		{
			About about = new About();
			about.ShowDialog();
		}

		private void startXmr_Click(object sender, EventArgs e)
		{
			if (xmrWallet.Text.IsNullOrEmpty())
			{
				UIMessageTip.ShowError(Resources.WalletCanNotEmpty);
			}
			else if (xmrPool.Text.IsNullOrEmpty())
			{
				UIMessageTip.ShowError(Resources.MiningpoolCanNotEmpty);
			}
			else
			{
				// An empty XMR worker name takes the GPU worker name, and the text box keeps it.
				if (string.IsNullOrEmpty(xmrWorker.Text))
				{
					xmrWorker.Text = workerTextBox.Text;
				}
				// A click while XMR is running does nothing.
				if (!xmrIsMining)
				{
					// Any xmrig already running is killed, so only this one runs with the API port
					// below.
					foreach (Process process in Process.GetProcessesByName("xmrig"))
					{
						process.Kill();
					}
					string arg;
					if (xmrPool.Text.Contains("c3pool"))
					{
						arg = $"-a null -o {xmrPool.Text.Split(' ')[0]} -u {xmrWallet.Text}.{xmrWorker.Text} -p x --http-host=127.0.0.1 --http-port=22334 {xmrArgus.Text} ";
					}
					else
					{
						arg = $"-a cryptonight -o {xmrPool.Text.Split(' ')[0]} -u {xmrWallet.Text}.{xmrWorker.Text} -p x --http-host=127.0.0.1 --http-port=22334 {xmrArgus.Text} ";
					}
					logTextBoxAddMsg("Start XMR mining and argus is:" + arg);
					xmrMiner.StartInfo.FileName = Application.StartupPath + "\\miner\\xmrig\\xmrig.exe";
					xmrMiner.StartInfo.Arguments = arg;
					xmrMiner.StartInfo.CreateNoWindow = false;
					xmrMiner.StartInfo.UseShellExecute = false;
					try
					{
						// If the process cannot start, the user is told and the mining state stays
						// off.
						xmrMiner.Start();
					}
					catch
					{
						UIMessageBox.ShowError("Start XMR mining failed! Pls close your anti-virus software");
						return;
					}
					xmrIsMining = true;
					startXmr.Enabled = false;
					stopXmr.Enabled = true;
					frXmr = new showMinerWindow(xmrPanel, "");
					frXmr.Start(xmrMiner);
					frXmr.Application_Idle(null, null);
					// The polling thread stops on its own after xmrIsMining is cleared.
					new Thread(getxmr)
					{
						IsBackground = true
					}.Start();
				}
			}
		}

		private void getxmr()
		{
			while (true)
			{
				// The stop flag is checked after each one-second sleep, so the thread can run up
				// to a second past stopXmr_Click.
				Thread.Sleep(1000);
				if (!xmrIsMining)
				{
					break;
				}
				try
				{
					string xmrInfo = xmr.getXmrInfo();
					xmr_Root root = JsonConvert.DeserializeObject<xmr_Root>(xmrInfo);
					Action method = delegate
					{
						xmrHashrate.Text = root.hashrate.total[0] + "H/s";
						xmrAccepted.Text = root.results.shares_good.ToString();
						// Rejected shares are total minus good: 105 total and 100 good show 5.
						xmrRejected.Text = (root.results.shares_total - root.results.shares_good).ToString();
					};
					Invoke(method);
				}
				catch
				{
					// Any failure, such as the API not answering yet, shows zeros until the next
					// poll succeeds.
					Action method = delegate
					{
						xmrHashrate.Text = "0H/s";
						xmrAccepted.Text = "0";
						xmrRejected.Text = "0";
					};
					Invoke(method);
				}
			}
			logTextBoxAddMsg("XMR is stop");
		}

		private void stopXmr_Click(object sender, EventArgs e)
		{
			if (!xmrIsMining)
			{
				return;
			}
			// Kills every process whose name contains "xmrig" in any letter case. That is wider
			// than the exact-name match used when starting.
			Process[] processes = Process.GetProcesses();
			foreach (Process process in processes)
			{
				if (process.ProcessName.ToLower().Contains("xmrig"))
				{
					process.Kill();
					logTextBoxAddMsg("Stopping XMR mining, kill process:" + process.ProcessName + ".exe");
				}
			}
			xmrIsMining = false;
			startXmr.Enabled = true;
			stopXmr.Enabled = false;
			xmrHashrate.Text = "0H/s";
			xmrAccepted.Text = "0";
			xmrRejected.Text = "0";
		}

		private void xmrWalletEyeButton_Click(object sender, EventArgs e)
		{
			// A PasswordChar of '\0' means the wallet is shown in clear, so the click masks it;
			// otherwise it unmasks it.
			if (xmrWallet.PasswordChar == '\0')
			{
				xmrWalletEyeButton.Image = Resources.眼睛;
				xmrWallet.PasswordChar = '●';
			}
			else
			{
				xmrWallet.PasswordChar = '\0';
				xmrWalletEyeButton.Image = Resources.闭眼;
			}
		}

		private void uiHeaderButton1_Click(object sender, EventArgs e)
		{
			uiHeaderButton1.Image = Resources.A_ck;
			uiHeaderButton1.Size = new Size(125, 102);
			uiHeaderButton2.Image = Resources.jiasu;
			uiHeaderButton2.Size = new Size(125, 91);
			uiHeaderButton3.Image = Resources.shezhi;
			uiHeaderButton3.Size = new Size(125, 91);
			uiHeaderButton4.Image = Resources.qianbao;
			uiHeaderButton4.Size = new Size(125, 91);
			uiHeaderButton5.Image = Resources.CPU;
			uiHeaderButton5.Size = new Size(125, 91);
			uiTabControl1.SelectedIndex = 0;
		}

		private void uiHeaderButton2_Click(object sender, EventArgs e)
		{
			uiHeaderButton2.Image = Resources.jiasu_ck;
			uiHeaderButton2.Size = new Size(125, 102);
			uiHeaderButton1.Image = Resources.A;
			uiHeaderButton1.Size = new Size(125, 91);
			uiHeaderButton3.Image = Resources.shezhi;
			uiHeaderButton3.Size = new Size(125, 91);
			uiHeaderButton4.Image = Resources.qianbao;
			uiHeaderButton4.Size = new Size(125, 91);
			uiHeaderButton5.Image = Resources.CPU;
			uiHeaderButton5.Size = new Size(125, 91);
			uiTabControl1.SelectedIndex = 1;
		}

		private void uiHeaderButton3_Click(object sender, EventArgs e)
		{
			uiHeaderButton3.Image = Resources.shezhi_ck;
			uiHeaderButton3.Size = new Size(125, 102);
			uiHeaderButton1.Image = Resources.A;
			uiHeaderButton1.Size = new Size(125, 91);
			uiHeaderButton2.Image = Resources.jiasu;
			uiHeaderButton2.Size = new Size(125, 91);
			uiHeaderButton4.Image = Resources.qianbao;
			uiHeaderButton4.Size = new Size(125, 91);
			uiHeaderButton5.Image = Resources.CPU;
			uiHeaderButton5.Size = new Size(125, 91);
			uiTabControl1.SelectedIndex = 2;
		}

		private void uiHeaderButton4_Click(object sender, EventArgs e)
		{
			// The wallet tab opens only when a GPU wallet is filled in.
			if (string.IsNullOrEmpty(walletTextBox.Text))
			{
				MessageBox.Show(Resources.WalletCanNotEmpty, Resources.Tips, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
			uiHeaderButton4.Image = Resources.qianbao_ck;
			uiHeaderButton4.Size = new Size(125, 102);
			uiHeaderButton1.Image = Resources.A;
			uiHeaderButton1.Size = new Size(125, 91);
			uiHeaderButton2.Image = Resources.jiasu;
			uiHeaderButton2.Size = new Size(125, 91);
			uiHeaderButton3.Image = Resources.shezhi;
			uiHeaderButton3.Size = new Size(125, 91);
			uiHeaderButton5.Image = Resources.CPU;
			uiHeaderButton5.Size = new Size(125, 91);
			uiTabControl1.SelectedIndex = 3;
			qr2.Text = "http://www.minergroup.example/s/pages/group/index";
		}

		private void updateButton_Click(object sender, EventArgs e)
		{
			updateModel updateModel = new updateModel();
			// Called before the try, so a failure inside getUpdateInfo is not caught by this
			// handler.
			updateModel.getUpdateInfo();
			try
			{
				// Only the first entry of the update list is compared with versionNum. An empty
				// list throws and is reported by the catch.
				if (versionNum == updateModel.updateModelBases[0].version)
				{
					UIMessageTip.Show(Resources.CurrentVersionNew);
					// For an up-to-date version the button is disabled for a 10-second countdown.
					// Each step is set through a synchronous Invoke, so the label shows the
					// current count: 10, 9, and so on down to 1.
					Task.Run(delegate
					{
						Action method = delegate
						{
							updateButton.Enabled = false;
						};
						Invoke(method);
						for (int seconds = 10; seconds > 0; seconds--)
						{
							method = delegate
							{
								updateButton.Text = Resources.checkUpdateText + "(" + seconds + ")";
							};
							Invoke(method);
							Thread.Sleep(1000);
						}
						method = delegate
						{
							updateButton.Text = Resources.checkUpdateText;
							updateButton.Enabled = true;
						};
						Invoke(method);
					});
				}
				else if (versionNum < updateModel.updateModelBases[0].version)
				{
					SelfMessageBox selfMessageBox = new SelfMessageBox(Resources.FoundNewVersion + "v" + updateModel.updateModelBases[0].version_name + "\n\n" + updateModel.updateModelBases[0].Update_Info, Resources.CheckUpdate, 10);
					selfMessageBox.ShowDialog();
					// On confirm, the updater is started with the entry's URL and the listed
					// processes, this program among them, are killed. The only difference between
					// the two branches is that mining is stopped first when it is running.
					if (selfMessageBox.isConfirm)
					{
						if (!ismining)
						{
							Process.Start(Application.StartupPath + "\\velnotoUpdate.exe", updateModel.updateModelBases[0].url);
							Process[] programs = Process.GetProcessesByName("velnoto");
							Process[] watchdogs = Process.GetProcessesByName("wcdogwatchdog");
							Process[] remotes = Process.GetProcessesByName("velnotoRemote");
							Process[] nbwcdogs = Process.GetProcessesByName("nbwcdog");
							foreach (Process process in watchdogs)
							{
								process.Kill();
							}
							foreach (Process process in programs)
							{
								process.Kill();
							}
							foreach (Process process in remotes)
							{
								process.Kill();
							}
							foreach (Process process in nbwcdogs)
							{
								process.Kill();
							}
						}
						else
						{
							stopMining();
							Process.Start(Application.StartupPath + "\\velnotoUpdate.exe", updateModel.updateModelBases[0].url);
							Process[] programs = Process.GetProcessesByName("velnoto");
							Process[] watchdogs = Process.GetProcessesByName("wcdogwatchdog");
							Process[] remotes = Process.GetProcessesByName("velnotoRemote");
							Process[] nbwcdogs = Process.GetProcessesByName("nbwcdog");
							foreach (Process process in watchdogs)
							{
								process.Kill();
							}
							foreach (Process process in programs)
							{
								process.Kill();
							}
							foreach (Process process in remotes)
							{
								process.Kill();
							}
							foreach (Process process in nbwcdogs)
							{
								process.Kill();
							}
						}
					}
				}
				else if (versionNum > updateModel.updateModelBases[0].version)
				{
					UIMessageTip.Show("当前版本高于服务器版本，可能为测试版，无法升级");
				}
			}
			catch (Exception ex)
			{
				UIMessageTip.ShowError(Resources.CheckUpdate + ": " + ex.Message);
			}
		}

		private void miningPoolComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The pool-management item opens the pool dialog, then reloads the model and reruns
			// the coin handler to rebuild the pool and core lists. It returns before writeConfig,
			// so that item is never saved as the pool.
			if (miningPoolComboBox.Text.Contains("礦池管理"))
			{
				AddMiningPool addMiningPool = new AddMiningPool(coinTreeView);
				addMiningPool.ShowDialog();
				WindowState = FormWindowState.Normal;
				showCoinAndPool();
				coinTreeView_SelectedIndexChanged(null, null);
				return;
			}
			for (int i = 0; i < CoinAndPools.coinAndPools.Length; i++)
			{
				if (!coinTreeView.Text.Equals(CoinAndPools.coinAndPools[i].name))
				{
					continue;
				}
				poolBase[] pool = CoinAndPools.coinAndPools[i].pool;
				foreach (poolBase poolBase in pool)
				{
					if (miningPoolComboBox.Text.Equals(poolBase.name))
					{
						// Pool urls hold two '|'-separated parts. For "A|B" the mining address A
						// fills the pool box, and B is the page poolPageLabel_Click opens.
						miningPoolTextBox.Text = poolBase.url.Split('|')[0];
						break;
					}
				}
				break;
			}
			// Saves the config after every pool selection.
			writeConfig();
		}

		private void coinTreeView_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Both lists are rebuilt for the coin now shown. The add-pool item always goes last,
			// and the first pool and core are then selected.
			miningPoolComboBox.Items.Clear();
			minerCoreTextbox.Items.Clear();
			for (int i = 0; i < CoinAndPools.coinAndPools.Length; i++)
			{
				if (coinTreeView.Text.Equals(CoinAndPools.coinAndPools[i].name))
				{
					poolBase[] pool = CoinAndPools.coinAndPools[i].pool;
					foreach (poolBase poolBase in pool)
					{
						miningPoolComboBox.Items.Add(poolBase.name);
					}
					coreBase[] core = CoinAndPools.coinAndPools[i].core;
					foreach (coreBase coreBase in core)
					{
						minerCoreTextbox.Items.Add(coreBase.version);
					}
					break;
				}
			}
			miningPoolComboBox.Items.Add(Resources.AddMiningpool);
			miningPoolComboBox.SelectedIndex = 0;
			minerCoreTextbox.SelectedIndex = 0;
			// Loads the overclock values saved for the newly selected coin.
			readGpuIni(coinTreeView.Text);
		}

		private void poolPageLabel_Click(object sender, EventArgs e)
		{
			// For wallets starting with "0x", only F2pool gets a page, built from the lowercase
			// coin name and the wallet; other pools open nothing.
			if (walletTextBox.Text.StartsWith("0x"))
			{
				if (miningPoolComboBox.Text.Contains("F2pool"))
				{
					Process.Start($"https://www.f2pool.com/{coinTreeView.Text.ToLower()}/{walletTextBox.Text}");
				}
				return;
			}
			for (int i = 0; i < CoinAndPools.coinAndPools.Length; i++)
			{
				if (!coinTreeView.Text.Equals(CoinAndPools.coinAndPools[i].name))
				{
					continue;
				}
				poolBase[] pool = CoinAndPools.coinAndPools[i].pool;
				foreach (poolBase poolBase in pool)
				{
					if (miningPoolComboBox.Text.Equals(poolBase.name))
					{
						// Opens the second '|'-separated part of the selected pool's url.
						openWebPage(poolBase.url.Split('|')[1]);
						break;
					}
				}
				break;
			}
		}

		private static void openWebPage(string url)
		{
			// Only absolute http or https URLs are opened; anything else is silently ignored.
			if (Uri.TryCreate(url, UriKind.Absolute, out Uri uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
			{
				Process.Start(uri.AbsoluteUri);
			}
		}

		private void poolPageLabel_MouseEnter(object sender, EventArgs e)
		{
			Cursor = Cursors.Hand;
			poolPageLabel.Font = new Font(poolPageLabel.Font, FontStyle.Bold | FontStyle.Underline);
		}

		private void poolPageLabel_MouseLeave(object sender, EventArgs e)
		{
			Cursor = Cursors.Default;
			poolPageLabel.Font = new Font(poolPageLabel.Font, FontStyle.Bold);
		}

		private string getMinerJson()
		{
			int accepted = 0;
			int rejected = 0;
			RemoteMinerStatus remoteMinerStatus = new RemoteMinerStatus();
			remoteMinerStatus.function = "minerStatus";
			remoteMinerStatus.if_mining = ismining;
			remoteMinerStatus.Worker = workerTextBox.Text;
			remoteMinerStatus.Coin = coinTreeView.Text;
			remoteMinerStatus.MinerCore = minerCoreTextbox.Text;
			remoteMinerStatus.IP = NetCardDriver.getIP();
			remoteMinerStatus.MAC = MAC;
			remoteMinerStatus.Pool = miningPoolTextBox.Text;
			remoteMinerStatus.Wallet = walletTextBox.Text;
			// Sends the displayed totals as text, and the share counts below are summed from the
			// table cells, where empty cells count as 0.
			remoteMinerStatus.Hashrate = TotalHashrate.Text;
			for (int i = 0; i < GPUStatusTable.Rows.Count; i++)
			{
				accepted += Convert.ToInt32(GPUStatusTable.Rows[i].Cells[3].Value);
				rejected += Convert.ToInt32(GPUStatusTable.Rows[i].Cells[4].Value);
			}
			remoteMinerStatus.Accepted = accepted;
			remoteMinerStatus.Rejected = rejected;
			// Takes the number before the space in the power label, so "350 W" gives 350.
			remoteMinerStatus.Power = Convert.ToInt32(TotalPower.Text.Split(' ')[0]);
			remoteMinerStatus.xmrPool = xmrPool.Text;
			remoteMinerStatus.xmrWallet = xmrWallet.Text;
			remoteMinerStatus.xmrHashrate = xmrHashrate.Text;
			remoteMinerStatus.xmrAccept = xmrAccepted.Text;
			remoteMinerStatus.xmrReject = xmrRejected.Text;
			List<DevicesItem> list = new List<DevicesItem>();
			for (int j = 0; j < GPUStatusTable.Rows.Count; j++)
			{
				DevicesItem devicesItem = new DevicesItem();
				devicesItem.idbus = Convert.ToString(GPUStatusTable.Rows[j].Cells[0].Value);
				devicesItem.name = Convert.ToString(GPUStatusTable.Rows[j].Cells[1].Value);
				devicesItem.Hashrate = Convert.ToString(GPUStatusTable.Rows[j].Cells[2].Value);
				devicesItem.accept = Convert.ToString(GPUStatusTable.Rows[j].Cells[3].Value);
				devicesItem.reject = Convert.ToString(GPUStatusTable.Rows[j].Cells[4].Value);
				devicesItem.power = Convert.ToString(GPUStatusTable.Rows[j].Cells[5].Value);
				devicesItem.temp = Convert.ToString(GPUStatusTable.Rows[j].Cells[6].Value);
				devicesItem.fan = Convert.ToString(GPUStatusTable.Rows[j].Cells[7].Value);
				devicesItem.coreclock = Convert.ToString(GPUStatusTable.Rows[j].Cells[8].Value);
				devicesItem.memoryclock = Convert.ToString(GPUStatusTable.Rows[j].Cells[9].Value);
				list.Add(devicesItem);
			}
			remoteMinerStatus.Devices = list;
			return JsonConvert.SerializeObject(remoteMinerStatus);
		}

		private void noticeLabel_Click(object sender, EventArgs e)
		{
			try
			{
				// Opens the url of every notice whose text equals the label's and whose url is
				// set. If notices are not loaded yet, the exception is swallowed.
				noticeBase[] notice = notices.notice;
				foreach (noticeBase noticeBase in notice)
				{
					if (noticeBase.text.Equals(noticeLabel.Text) && !string.IsNullOrEmpty(noticeBase.url))
					{
						openWebPage(noticeBase.url);
					}
				}
			}
			catch
			{
			}
		}

		private void noticeLabel_MouseLeave(object sender, EventArgs e)
		{
			Cursor = Cursors.Default;
			noticeLabel.Font = new Font(noticeLabel.Font, FontStyle.Regular);
			noticeLabel.ForeColor = Color.FromArgb(0, 0, 0);
		}

		private void noticeLabel_MouseEnter(object sender, EventArgs e)
		{
			Cursor = Cursors.Hand;
			noticeLabel.Font = new Font(noticeLabel.Font, FontStyle.Bold | FontStyle.Underline);
			noticeLabel.ForeColor = Color.FromArgb(65, 139, 251);
		}

		private void 简体中文ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Each language item saves its culture code, ends the UI message loop and relaunches
			// the program. The handler finishes Restart before the loop actually ends.
			Inihelper.Write("minerConfig", "language", "zh-CN", ConfigPath);
			Application.ExitThread();
			Restart();
		}

		private void englishToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Inihelper.Write("minerConfig", "language", "en-US", ConfigPath);
			Application.ExitThread();
			Restart();
		}

		private void русскийЯзыкToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Inihelper.Write("minerConfig", "language", "ru", ConfigPath);
			Application.ExitThread();
			Restart();
		}

		private void Restart()
		{
			// Waits 2 seconds on the calling thread, then launches the executable again from a new
			// thread.
			Thread thread = new Thread(run);
			Thread.Sleep(2000);
			thread.Start(Application.ExecutablePath);
		}

		private void run(object obj)
		{
			new Process
			{
				StartInfo = 
				{
					FileName = obj.ToString()
				}
			}.Start();
		}

		private string getMinerForWeb()
		{
			List<GPUItem> list = new List<GPUItem>();
			for (int i = 0; i < GPUStatusTable.RowCount; i++)
			{
				GPUItem gPUItem = new GPUItem();
				gPUItem.busid = Convert.ToInt32(GPUStatusTable.Rows[i].Cells[0].Value);
				// Rows whose GPU name contains "Graphics" are left out of the report.
				if (!Convert.ToString(GPUStatusTable.Rows[i].Cells[1].Value).Contains("Graphics"))
				{
					gPUItem.name = Convert.ToString(GPUStatusTable.Rows[i].Cells[1].Value);
					gPUItem.hashrate = Convert.ToString(GPUStatusTable.Rows[i].Cells[2].Value);
					gPUItem.accepted = Convert.ToInt32(GPUStatusTable.Rows[i].Cells[3].Value);
					gPUItem.rejected = Convert.ToInt32(GPUStatusTable.Rows[i].Cells[4].Value);
					gPUItem.power = Convert.ToInt32(GPUStatusTable.Rows[i].Cells[5].Value);
					// Temperature text "80/95" gives core 80 and memory 95, while text without '/'
					// gives memory 0.
					string[] temps = GPUStatusTable.Rows[i].Cells[6].Value.ToString().Split('/');
					if (temps.Length > 1)
					{
						gPUItem.temp = Convert.ToInt32(temps[0]);
						gPUItem.memtemp = Convert.ToInt32(temps[1]);
					}
					else
					{
						gPUItem.temp = Convert.ToInt32(temps[0]);
						gPUItem.memtemp = 0;
					}
					gPUItem.fan = Convert.ToInt32(GPUStatusTable.Rows[i].Cells[7].Value);
					gPUItem.coreClock = Convert.ToString(GPUStatusTable.Rows[i].Cells[8].Value);
					gPUItem.MemoryClock = Convert.ToString(GPUStatusTable.Rows[i].Cells[9].Value);
					// Status "3" marks a core at 85 or above or memory at 100 or above, and "1"
					// marks all others.
					if (gPUItem.temp >= 85 || gPUItem.memtemp >= 100)
					{
						gPUItem.Status = "3";
					}
					else
					{
						gPUItem.Status = "1";
					}
					list.Add(gPUItem);
				}
			}
			using (webCheck webCheck = new webCheck())
			{
				webCheck.coin = coinTreeView.Text;
				webCheck.miningPoolUrl = miningPoolTextBox.Text;
				webCheck.wallet = walletTextBox.Text;
				webCheck.minerCore = minerCoreTextbox.Text;
				webCheck.IP = NetCardDriver.getIP();
				webCheck.MAC = MAC;
				// The e-mail is sent only while remote control is on; otherwise it is empty.
				if (remoteControl.Active)
				{
					webCheck.email = RemoteEmailTextbox.Text;
				}
				else
				{
					webCheck.email = string.Empty;
				}
				webCheck.worker = workerTextBox.Text;
				webCheck.isMining = ismining;
				if (miner != null)
				{
					// Running time is sent in whole seconds, or "0" before any miner has started.
					webCheck.workingTime = Convert.ToInt32(miner.TimeCount.TotalSeconds).ToString();
				}
				else
				{
					webCheck.workingTime = "0";
				}
				webCheck.GPU = list;
				webCheck.overclock = GetOverclockItems();
				webCheck.function = "minerStatus";
				webCheck.Accepted = totalAcceptedForUDP;
				webCheck.Rejected = totalRejectedForUDP;
				webCheck.Power = TotalPower.Text;
				webCheck.Hashrate = TotalHashrate.Text;
				// Only the first space-separated token of the XMR pool text is sent, matching what
				// xmrig is started with.
				webCheck.xmrPool = xmrPool.Text.Split(' ')[0];
				webCheck.xmrWallet = xmrWallet.Text;
				webCheck.xmrHashrate = xmrHashrate.Text;
				webCheck.xmrAccept = xmrAccepted.Text;
				webCheck.xmrReject = xmrRejected.Text;
				webCheck.status = "1";
				return JsonConvert.SerializeObject(webCheck);
			}
		}
		#endregion

		public static void ClearMemory()
		{
			// Forces a full collection and then waits for pending finalizers to run.
			GC.Collect();
			GC.WaitForPendingFinalizers();
		}

		private void adviceTimer_Tick(object sender, EventArgs e)
		{
			try
			{
				// A null entry stops the rotation at that index. Before notices load, the null
				// reference is caught and nothing changes.
				if (notices.notice[adviceLocation] == null)
				{
					return;
				}
				noticeLabel.Text = notices.notice[adviceLocation].text;
				// Cycles through the notices; with 3 of them the label shows 0, 1, 2, then 0
				// again.
				adviceLocation++;
				if (adviceLocation >= notices.notice.Length)
				{
					adviceLocation = 0;
				}
			}
			catch
			{
			}
		}

		private void minimizeBox_Click(object sender, EventArgs e)
		{
			WindowState = FormWindowState.Minimized;
		}
	}
}
