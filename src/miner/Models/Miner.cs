/*
 * Manages one external mining program: it keeps that program's settings, builds its command line
 * from a per-coin config template, starts it and embeds its window in a panel, stops or restarts
 * it by process name, reads per-GPU statistics from a reflectively loaded assembly, and pings the
 * pool for latency. The name, coin, pool, wallet, worker and argus fields must be set before
 * runMiner or restartMiner, because both read the template through minerBigName_ and coin_ and
 * fill it with the other four. checkMinerCoreExist is meant to run before starting, so that the
 * executable is on disk. getHashrate replaces the four statistics lists on each call, and Dispose
 * only empties those lists.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using miner.Tools;
using Sunny.UI;

namespace miner.Models
{
    internal class Miner : IDisposable
    {

        #region theValueGetFromJson

        /// <summary>
        /// Folder name under miner\ that holds the core. It is also the zip name and the version
        /// string matched in checkMinerCoreExist.
        /// </summary>
        public string minerBigName_ { get; set; }
        /// <summary>
        /// Executable name without .exe. stopMiner and restartMiner also match it, ignoring case,
        /// as a substring of running process names.
        /// </summary>
        public string minerSmallName_ { get; set; }
        public string unit_ { get; set; }
        /// <summary>
        /// Get from json.
        /// </summary>
        #endregion
        public string coreUrl { get; set; }
        public string nodevfee { get; set; }
        public string nodevfee2 { get; set; }
        public string rate { get; set; }
        public string version_ { get; set; }
        /// <summary>
        /// Selects the config_{coin}.ini template, the NBDEV value in setDevfee and the catalog
        /// entry used for downloading. Every comparison on it is case-sensitive.
        /// </summary>
        public string coin_ { get; set; }
        public string pool_ { get; set; }
        public string wallet_ { get; set; }
        public string worker_ { get; set; }
        /// <summary>
        /// Fills placeholder {3} of the config template, after pool {0}, wallet {1} and worker {2}.
        /// </summary>
        public string argus_ { get; set; }
        #region realTimeValue

        /// <summary>
        /// Round-trip milliseconds from the last pingMiningpool, or -1 when the ping failed or
        /// threw.
        /// </summary>
        public long delayTime_ { get; set; }
        /// <summary>
        /// Get from ping miningpool
        /// </summary>
        public bool isRunning { get; set; }
        /// <summary>
        /// Get from process IDE
        /// </summary>
        public DateTime TimeRun = DateTime.Now;
        /// <summary>
        /// Filled by getRunningTime as the time elapsed since TimeRun, which is set when this
        /// object is constructed, not when a process starts.
        /// </summary>
        public TimeSpan TimeCount;
        /// <summary>
        /// Process started time.
        /// </summary>
        #endregion
        public int rebootNumber;
        public string dllPath;
        /// <summary>
        /// Filled by getHashrate. Each call first empties the current lists and then swaps in the
        /// lists returned by the loaded assembly, so a caller still holding an old list reference
        /// sees it empty.
        /// </summary>
        public List<string> BUSID_ = new List<string>();
        public List<string> Hashrate_ = new List<string>();
        public List<string> Accepted_ = new List<string>();
        public List<string> Rejected_ = new List<string>();
        /// <summary>
        /// Host that embeds the miner window. It is replaced with a new instance on every start or
        /// restart.
        /// </summary>
        showMinerWindow fr;
        private Thread noDevfeeThread;
        private Assembly asm;
        private Type type;
        private object instance;
        private MethodInfo method;
        private Ping ping;
        private string getArguments()
        {
            string config;
            using (StreamReader reader = File.OpenText(Application.StartupPath + string.Format("\\miner\\{0}\\config_{1}.ini", minerBigName_, coin_)))
            {
                config = reader.ReadLine();
            }
            return config;
        }
        /// <summary>
        /// 设置不同矿工内核的抽水
        /// </summary>
        /// <param name="minerProcess">启动矿工核心的process</param>
        private void setDevfee(ref Process minerProcess)
        {

            // nbminer must match exactly, ignoring case, while t-rex only needs to appear in the
            // name. For any coin other than ETH, ETC or AE, NBDEV is left as inherited.
            if (minerSmallName_.ToLower().Equals("nbminer"))
            {
                //Some Miner need set env.
                if (coin_.Equals("ETH"))
                {
                    minerProcess.StartInfo.EnvironmentVariables.Remove("NBDEV");
                    minerProcess.StartInfo.EnvironmentVariables.Add("NBDEV", "NBDEV_ETH_KEY_PLACEHOLDER");
                }
                if (coin_.Equals("ETC"))
                {
                    minerProcess.StartInfo.EnvironmentVariables.Remove("NBDEV");
                    minerProcess.StartInfo.EnvironmentVariables.Add("NBDEV", "NBDEV_ETC_KEY_PLACEHOLDER");
                }
                if (coin_.Equals("AE"))
                {
                    minerProcess.StartInfo.EnvironmentVariables.Remove("NBDEV");
                    minerProcess.StartInfo.EnvironmentVariables.Add("NBDEV", "NBDEV_AE_KEY_PLACEHOLDER");
                }
            }
            else if (minerSmallName_.ToLower().Contains("t-rex"))
            {
                minerProcess.StartInfo.EnvironmentVariables.Remove("TREX_INTEGRATION");
                minerProcess.StartInfo.EnvironmentVariables.Add("TREX_INTEGRATION", "TREX_INTEGRATION_KEY_PLACEHOLDER");
            }


        }
        /// <summary>
        /// Start Miner.Init processStartInfo..
        /// </summary>
        /// <param name="logTextBox"></param>
        /// <param name="minerCorePanel"></param>
        /// <param name="noBat">Don't Create bat,if is true.</param>
        /// <returns></returns>
        public bool runMiner(UIRichTextBox logTextBox, UIPanel minerCorePanel, bool noBat)
        {
            // Any failure here shows an error box and returns false, including a missing config or
            // exe, a bad format string or Start throwing. isRunning is set only after Start
            // succeeds.
            try
            {
                Process minerProcess = new Process();
                minerProcess.StartInfo.FileName = string.Format(@"{0}\miner\{1}\{2}.exe", Application.StartupPath, minerBigName_, minerSmallName_);
                minerProcess.StartInfo.Arguments = string.Format(getArguments(), pool_, wallet_,  worker_, argus_);
                logTextBox.AppendText(string.Format("[{0}] StartMining, argus is :{1}，If there is no response for a long time，pls open 'velnotoOriginal.bat' on desktop\n", DateTime.Now.ToLocalTime(), minerProcess.StartInfo.Arguments));
                LogHelper.WriteLog(string.Format("[{0}] StartMining, argus is :{1}，If there is no response for a long time，pls open 'velnotoOriginal.bat' on desktop\n", DateTime.Now.ToLocalTime(), minerProcess.StartInfo.Arguments));
                // The miner keeps its own console window, which showMinerWindow then takes over
                // and places inside minerCorePanel.
                minerProcess.StartInfo.CreateNoWindow = false;
                minerProcess.StartInfo.UseShellExecute = false;

                //Set Devfee,if need
                setDevfee(ref minerProcess);

                minerProcess.Start();
                isRunning = true;

                // Application_Idle is called once directly, with null arguments, right after the
                // process is attached.
                fr = new showMinerWindow(minerCorePanel, "");
                fr.Start(minerProcess);
                fr.Application_Idle(null, null);

                //Create Bat
                if (!noBat)
                {
                    StringBuilder argus = new StringBuilder();
                    argus.Append("\"");
                    argus.Append(minerProcess.StartInfo.FileName);
                    argus.Append("\" ");
                    argus.Append(minerProcess.StartInfo.Arguments);
                    生成原版bat(argus.ToString());
                    argus.Clear();
                }

            }
            catch (Exception e)
            {
                UIMessageBox.ShowError("ERROR:" + e.ToString(), true, false );
                return false;
            }
            return true;
        }
        /// <summary>
        /// Overwrites velnotoOriginal.bat on the desktop using gb2312 encoding. It echoes the full
        /// command line and then runs it. Exceptions are only logged.
        /// </summary>
        private void 生成原版bat(string 启动参数)
        {
            try
            {
                StreamWriter outputWriter = new StreamWriter(Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + @"\velnotoOriginal.bat", false, Encoding.GetEncoding("gb2312"));
                outputWriter.WriteLine("@echo off");
                outputWriter.WriteLine("echo This file is created by VelnoToMiner(http://www.miner-tool.example/). For troubleshooting purposes only");
                outputWriter.WriteLine("echo Please stop mining before use, otherwise you may run two miners at the same time, resulting in error checking failure.");
                outputWriter.WriteLine("echo argus：" + 启动参数);
                outputWriter.WriteLine(启动参数);
                outputWriter.WriteLine("pause");
                outputWriter.Flush();
                outputWriter.Close();
            }
            catch (Exception e)
            {
                LogHelper.WriteLog(e.ToString());
            }
        }
        /// <summary>
        /// Close all miner.exe whose process contains the 'MinerName_' string.
        /// </summary>
        /// <param name="logTextBox"></param>
        /// <returns></returns>
        public bool stopMiner(UIRichTextBox logTextBox)
        {
            foreach (Process p in Process.GetProcesses())
            {
                //miner.exe miner64.exe
                if (p.ProcessName.ToLower().Contains(minerSmallName_.ToLower()))
                {
                    p.Kill();
                    logTextBox.AppendText(string.Format("[{0}] Stop mining, kill process:{1}.exe\n", DateTime.Now.ToLocalTime(), p.ProcessName));
                    LogHelper.WriteLog(string.Format("[{0}] Stop mining, kill process:{1}.exe\n", DateTime.Now.ToLocalTime(), p.ProcessName));
                }
            }
            isRunning = false;
            return true;
        }

        /// <summary>
        /// Used when 'Hash Rate == 0' is hashing , to restart miner.
        /// </summary>
        /// <param name="logTextBox"> UIRichTextBox instance </param>
        /// <param name="minerCorePanel"> UIPanel instance </param>
        public void restartMiner(UIRichTextBox logTextBox, UIPanel minerCorePanel)
        {
            try
            {
                foreach (Process p in Process.GetProcesses())
                {
                    if (p.ProcessName.ToLower().Contains(this.minerSmallName_.ToLower()))
                    {
                        p.Kill();
                        // Logs the bus IDs from the last getHashrate and the last ping delay once
                        // for each process killed.
                        logTextBox.AppendText(string.Format("Hashrate of GPU_BUSID_{0} is 0, we will reboot minerCore! Ping is {1}", string.Join(",", BUSID_), delayTime_));
                        logTextBox.AppendText(string.Format("[{0}] miner crashed，restart miner:{1}.exe\n", DateTime.Now.ToLocalTime(), p.ProcessName));
                        LogHelper.WriteLog(string.Format("Hashrate of GPU_BUSID_{0} is 0, we will reboot minerCore! Ping is {1}", string.Join(",", BUSID_), delayTime_));
                        LogHelper.WriteLog(string.Format("[{0}] miner crashed，restart miner:{1}.exe\n", DateTime.Now.ToLocalTime(), p.ProcessName));
                    }
                }
                Process minerProcess = new Process();
                minerProcess.StartInfo.FileName = string.Format(@"{0}\miner\{1}\{2}.exe", Application.StartupPath, this.minerBigName_, this.minerSmallName_);
                minerProcess.StartInfo.Arguments = string.Format(getArguments(), this.pool_, this.wallet_, this.worker_, this.argus_);
                minerProcess.StartInfo.CreateNoWindow = false;
                minerProcess.StartInfo.UseShellExecute = false;

                minerProcess.Start();
                this.isRunning = true;

                fr = new showMinerWindow(minerCorePanel, "");
                fr.Start(minerProcess);
                fr.Application_Idle(null, null);
            }
            catch (Exception e)
            {
                logTextBox.AppendText(string.Format("[{0}] restart miner failed: {1}\n", DateTime.Now.ToLocalTime(), e.Message));
                LogHelper.WriteLog(string.Format("[{0}] restart miner failed: {1}\n", DateTime.Now.ToLocalTime(), e.Message));
            }
        }
        /// <summary>
        /// Set hashrate.dll,can't set when function CallDisplayDLL() running.
        /// </summary>
        public void setHashrateDll() 
        {
            //Dynamic Loading algorithm assembly. ‘asm’
            asm = Assembly.LoadFile(dllPath);
           
        }
        /// <summary>
        /// Get hashrate form LoadFile("miner\miner_hashrate.dll")
        /// </summary>
        /// <returns></returns>
        public bool getHashrate()
        {
            this.BUSID_.Clear();
            this.Hashrate_.Clear();
            this.Accepted_.Clear();
            this.Rejected_.Clear();
            Assembly asm = Assembly.LoadFile(dllPath);
            Type type = asm.GetType("DisplayDll.Display");
            object instance = asm.CreateInstance("DisplayDll.Display");
            MethodInfo method = type.GetMethod("getMinerInfo");
            method.Invoke(instance, null);

            method = type.GetMethod("getBUSID");
            this.BUSID_ = (List<string>)method.Invoke(instance, null);

            method = type.GetMethod("getHashrate");
            this.Hashrate_ = (List<string>)method.Invoke(instance, null);

            method = type.GetMethod("getAccepted");
            this.Accepted_ = (List<string>)method.Invoke(instance, null);

            method = type.GetMethod("getRejected");
            this.Rejected_ = (List<string>)method.Invoke(instance, null);
            // Only these local references are cleared; the loaded assembly stays loaded.
            type = null;
            method = null;
            instance = null;

            return true;

        }
        public void pingMiningpool(string url)
        {
            try
            {
                using (Ping ping = this.ping = new Ping())
                {
                    url = url.Replace("stratum+tcp://", "");//Net.Ping类只能解析域名,不能带无用信息
                    url = url.Replace("stratum+ssl://", "");
                    Regex regex = new Regex(@"(?<domain>[^(:|/]*)");//去除端口
                    string domain = regex.Match(url).Groups["domain"].Value;
                    PingReply pingReply = ping.Send(domain);
                    domain = null;
                    long delay = pingReply.RoundtripTime;
                    // Anything other than Success, or any exception, stores -1 instead of the
                    // reply's RoundtripTime.
                    if (pingReply.Status == IPStatus.Success)
                    {
                        this.delayTime_ = delay;
                    }
                    else
                    {
                        this.delayTime_ = -1;
                    }
                }
            }
            catch
            {
                this.delayTime_ = -1;
            }
        }

        public void getRunningTime()
        {
            this.TimeCount = DateTime.Now - this.TimeRun;
        }

        /// <summary>
        /// Get a measure unit for each type of coin when coin changing.
        /// </summary>
        public void getUnit()
        {
            // Looks up the unit for coin_ in the shared coin catalog, so it must be called again
            // whenever coin_ changes.
            unit_ = Form1.CoinAndPools.getUnit(coin_);
        }
        /// <summary>
        /// download Miner core if needed.
        /// </summary>
        public void checkMinerCoreExist()
        {
            if (Directory.Exists(Application.StartupPath + @"\miner\" + minerBigName_))
            {
                //如果core不完整,删除core文件夹,redownload
                if (!File.Exists(string.Format(@"{0}\miner\{1}\{2}.exe", Application.StartupPath, minerBigName_, minerSmallName_)))
                {
                    Directory.Delete(Application.StartupPath + @"\miner\" + minerBigName_, true);
                }
                else
                {
                    return;
                }

            }
            if (!Directory.Exists(Application.StartupPath + @"\miner\" + minerBigName_))
            {
                string downloadUrl = null;

                // Scans every catalog entry named coin_ without breaking, so the last core whose
                // version equals minerBigName_ wins. If nothing matches, downloadUrl stays null
                // and is passed on as null.
                for (int i = 0; i < Form1.CoinAndPools.coinAndPools.Length; i++)
                {
                    if (Form1.CoinAndPools.coinAndPools[i].name.Equals(coin_))
                    {
                        foreach (var item in Form1.CoinAndPools.coinAndPools[i].core)
                        {
                            if (item.version.Equals(minerBigName_))
                            {
                                downloadUrl = item.zip;
                            }
                        }
                    }
                }
                if (!Directory.Exists(Application.StartupPath + @"\minerTemp\"))
                {
                    Directory.CreateDirectory(Application.StartupPath + @"\minerTemp\");
                }
                //Download minerCore and call unzip to '.\miner\'.
                DownloadMinerCore downloader = new DownloadMinerCore(downloadUrl, minerBigName_ + ".zip");
                // ShowDialog blocks until the download dialog closes. The zip is then extracted
                // into miner\, so it must contain a top-level folder named minerBigName_ for the
                // exe path to resolve, and the temporary zip is deleted afterward.
                downloader.ShowDialog();
                Thread.Sleep(1000);
                ZipFile.ExtractToDirectory(Application.StartupPath + @"\minerTemp\" + minerBigName_ + ".zip", Application.StartupPath + @"\miner\");
                Thread.Sleep(200);
                File.Delete(Application.StartupPath + @"\minerTemp\" + minerBigName_ + ".zip");
            }
        }




        #region IDisposable Support

        private bool disposedValue = false; // 要检测冗余调用

        /// <summary>
        /// Clears only the statistics lists when disposing. It does not kill the miner process or
        /// touch the ping or window objects. Repeated calls do nothing after the first because of
        /// disposedValue.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    BUSID_.Clear();
                    Hashrate_.Clear();
                    Accepted_.Clear();
                    Rejected_.Clear();

                }

                disposedValue = true;
            }
        }

        // 添加此代码以正确实现可处置模式。
        public void Dispose()
        {
            // 请勿更改此代码。将清理代码放入以上 Dispose(bool disposing) 中。
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
