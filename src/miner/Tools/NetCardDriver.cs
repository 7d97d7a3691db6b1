using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace miner.Tools
{
    public static class NetCardDriver
    {
        /// <summary>The first IPv4 address of a network card that is up, not the loopback.</summary>
        public static string getIP()
        {
            return NetworkInterface.GetAllNetworkInterfaces()
                .Where(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                .SelectMany(n => n.GetIPProperties().UnicastAddresses)
                .Select(a => a.Address)
                .FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork)?.ToString() ?? "127.0.0.1";
        }

        /// <summary>The hardware address of the first network card that has one.</summary>
        public static string getMAC()
        {
            return NetworkInterface.GetAllNetworkInterfaces()
                .Select(n => n.GetPhysicalAddress().ToString())
                .FirstOrDefault(m => m.Length > 0 && m.Trim('0').Length > 0) ?? string.Empty;
        }
    }
}
