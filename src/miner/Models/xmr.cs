using miner.Tools;

namespace miner.Models
{
    public static class xmr
    {
        /// <summary>The summary of xmrig's HTTP API, at the host and port startXmr_Click gives it.</summary>
        public static string getXmrInfo() => new HttpHelper().Get("http://127.0.0.1:22334/1/summary");
    }

    public class xmr_Root
    {
        public xmr_Hashrate hashrate { get; set; }
        public xmr_Results results { get; set; }
    }

    public class xmr_Hashrate
    {
        public double?[] total { get; set; }
    }

    public class xmr_Results
    {
        public long shares_good { get; set; }
        public long shares_total { get; set; }
    }
}
