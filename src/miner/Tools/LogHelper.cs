/*
 * Appends each message, prefixed with the local time, to a log file named by the current date in a
 * log folder beside the executable. The static lock makes concurrent callers in this process write
 * one at a time.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace miner.Tools
{
    public static class LogHelper
    {
        private static readonly object locker = new object();

        /// <summary>Appends the message to log\yyyy-MM-dd.log under the program's folder.</summary>
        public static void WriteLog(string msg)
        {
            lock (locker)
            {
                string folder = Path.Combine(Application.StartupPath, "log");
                Directory.CreateDirectory(folder);
                File.AppendAllText(Path.Combine(folder, DateTime.Now.ToString("yyyy-MM-dd") + ".log"), $"[{DateTime.Now}] {msg}{Environment.NewLine}");
            }
        }
    }
}
