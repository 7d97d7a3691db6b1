using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace miner.Tools
{
    /// <summary>Downloads a miner core's zip from the service into minerTemp, with progress.</summary>
    public class DownloadMinerCore : Sunny.UI.UIForm
    {
        private readonly ProgressBar progressBar = new ProgressBar { Location = new Point(20, 50), Size = new Size(360, 25) };
        private readonly string url;
        private readonly string fileName;

        public DownloadMinerCore(string url, string fileName)
        {
            this.url = url;
            this.fileName = fileName;
            Text = "Downloading " + fileName;
            ClientSize = new Size(400, 100);
            StartPosition = FormStartPosition.CenterScreen;
            Controls.Add(progressBar);
            Shown += DownloadMinerCore_Shown;
        }

        private void DownloadMinerCore_Shown(object sender, EventArgs e)
        {
            WebClient client = new WebClient();
            client.DownloadProgressChanged += (s, args) => progressBar.Value = args.ProgressPercentage;
            client.DownloadFileCompleted += (s, args) =>
            {
                if (args.Error != null)
                {
                    LogHelper.WriteLog("Download " + fileName + " failed: " + args.Error.Message);
                }
                client.Dispose();
                Close();
            };
            client.DownloadFileAsync(new Uri(HttpHelper.ServiceUrl + url), Path.Combine(Application.StartupPath, "minerTemp", fileName));
        }
    }
}
