using System.IO;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace miner.Models
{
    /// <summary>The coins, their pools and miner cores, from config\coinAndPool.json.</summary>
    public class coinAndPoolModel
    {
        public static string FilePath => Path.Combine(Application.StartupPath, "config", "coinAndPool.json");

        public coinAndPoolBase[] coinAndPools { get; set; }

        public static coinAndPoolModel Load() => JsonConvert.DeserializeObject<coinAndPoolModel>(File.ReadAllText(FilePath));

        public void Save() => File.WriteAllText(FilePath, JsonConvert.SerializeObject(this, Formatting.Indented));

        public string getUnit(string coin) => coinAndPools.First(c => c.name == coin).unit;
    }

    public class coinAndPoolBase
    {
        public string name { get; set; }
        public string unit { get; set; }
        public poolBase[] pool { get; set; }
        public coreBase[] core { get; set; }
    }

    public class poolBase
    {
        public string name { get; set; }
        /// <summary>The stratum url, then '|' and the pool's web page.</summary>
        public string url { get; set; }
    }

    public class coreBase
    {
        /// <summary>The core's folder under miner\, and the name of its zip.</summary>
        public string version { get; set; }
        /// <summary>The zip's path under ServiceUrl.</summary>
        public string zip { get; set; }
        /// <summary>The core's exe name, without .exe.</summary>
        public string exe { get; set; }
        /// <summary>The hashrate plug-in, relative to the core's folder.</summary>
        public string dll { get; set; }
    }
}
