// Stand-in for the GPU core's hashrate plug-in (hashrate.dll), which Miner.getHashrate loads: it
// reads the status the core stand-in serves on 127.0.0.1:22333 (the --api-port of config_*.ini).
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;

namespace DisplayDll
{
    public class Display
    {
        private readonly List<string> busId = new List<string>();
        private readonly List<string> hashrate = new List<string>();
        private readonly List<string> accepted = new List<string>();
        private readonly List<string> rejected = new List<string>();

        public void getMinerInfo()
        {
            string json = new WebClient().DownloadString("http://127.0.0.1:22333/");
            foreach (Match m in Regex.Matches(json, "\"bus\":(\\d+),\"hashrate\":([\\d.]+),\"accepted\":(\\d+),\"rejected\":(\\d+)"))
            {
                busId.Add(m.Groups[1].Value);
                hashrate.Add(m.Groups[2].Value);
                accepted.Add(m.Groups[3].Value);
                rejected.Add(m.Groups[4].Value);
            }
        }

        public List<string> getBUSID() => busId;
        public List<string> getHashrate() => hashrate;
        public List<string> getAccepted() => accepted;
        public List<string> getRejected() => rejected;
    }
}
