using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;

namespace miner.Tools
{
    /// <summary>Reads the NVIDIA GPUs through an nvidia-smi CSV query.</summary>
    public class GPUHelper
    {
        public List<int> BusIdList = new List<int>();
        public List<string> NameList = new List<string>();
        public List<int> PowerList = new List<int>();
        public List<int> CoreTempList = new List<int>();
        public List<int> MemoryTempList = new List<int>();
        public List<int> FanList = new List<int>();
        public List<int> CoreClockList = new List<int>();
        public List<int> MemoryClockList = new List<int>();

        public void getGPU_V2()
        {
            Process smi = new Process();
            smi.StartInfo.FileName = "nvidia-smi";
            smi.StartInfo.Arguments = "--query-gpu=pci.bus,name,power.draw,temperature.gpu,temperature.memory,fan.speed,clocks.gr,clocks.mem --format=csv,noheader,nounits";
            smi.StartInfo.UseShellExecute = false;
            smi.StartInfo.RedirectStandardOutput = true;
            smi.StartInfo.CreateNoWindow = true;
            smi.Start();
            string output = smi.StandardOutput.ReadToEnd();
            smi.WaitForExit();
            List<int>[] numbers = { PowerList, CoreTempList, MemoryTempList, FanList, CoreClockList, MemoryClockList };
            BusIdList.Clear();
            NameList.Clear();
            Array.ForEach(numbers, list => list.Clear());
            foreach (string line in output.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] cells = line.Split(',');
                if (cells.Length < 8)
                {
                    continue;
                }
                BusIdList.Add(Convert.ToInt32(cells[0].Trim(), 16));
                NameList.Add(cells[1].Trim());
                for (int i = 0; i < numbers.Length; i++)
                {
                    // nvidia-smi prints N/A (or [N/A]) where a card has no such sensor.
                    double.TryParse(cells[i + 2].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out double value);
                    numbers[i].Add((int)Math.Round(value));
                }
            }
        }
    }
}
