using System.Collections.Generic;

namespace miner.Models
{
    /// <summary>The status that answers a remote's minerStatus request on the LAN.</summary>
    public class RemoteMinerStatus
    {
        public string function { get; set; }
        public bool if_mining { get; set; }
        public string Worker { get; set; }
        public string Coin { get; set; }
        public string MinerCore { get; set; }
        public string IP { get; set; }
        public string MAC { get; set; }
        public string Pool { get; set; }
        public string Wallet { get; set; }
        public string Hashrate { get; set; }
        public int Accepted { get; set; }
        public int Rejected { get; set; }
        public int Power { get; set; }
        public string xmrPool { get; set; }
        public string xmrWallet { get; set; }
        public string xmrHashrate { get; set; }
        public string xmrAccept { get; set; }
        public string xmrReject { get; set; }
        public List<DevicesItem> Devices { get; set; }
    }

    public class DevicesItem
    {
        public string idbus { get; set; }
        public string name { get; set; }
        public string Hashrate { get; set; }
        public string accept { get; set; }
        public string reject { get; set; }
        public string power { get; set; }
        public string temp { get; set; }
        public string fan { get; set; }
        public string coreclock { get; set; }
        public string memoryclock { get; set; }
    }

    public class GPUItem
    {
        public int busid { get; set; }
        public string name { get; set; }
        public string hashrate { get; set; }
        public int accepted { get; set; }
        public int rejected { get; set; }
        public int power { get; set; }
        public int temp { get; set; }
        public int memtemp { get; set; }
        public int fan { get; set; }
        public string coreClock { get; set; }
        public string MemoryClock { get; set; }
        public string Status { get; set; }
    }

    /// <summary>One GPU's row of the overclock table.</summary>
    public class OverclockItem
    {
        public int busid { get; set; }
        public string power { get; set; }
        public string core { get; set; }
        public string memory { get; set; }
    }
}
