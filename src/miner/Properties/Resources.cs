using System.Drawing;
using System.Globalization;
using System.Resources;
using System.Runtime.CompilerServices;

namespace miner.Properties
{
    /// <summary>The strings (per culture, from Resources*.resx) and images of the program.</summary>
    internal static class Resources
    {
        internal static ResourceManager ResourceManager { get; } = new ResourceManager("miner.Properties.Resources", typeof(Resources).Assembly);

        internal static CultureInfo Culture { get; set; }

        private static string S([CallerMemberName] string name = null) => ResourceManager.GetString(name, Culture);

        private static Bitmap B([CallerMemberName] string name = null) => (Bitmap)ResourceManager.GetObject(name, Culture);

        internal static string WalletCanNotEmpty => S();
        internal static string MiningpoolCanNotEmpty => S();
        internal static string Tips => S();
        internal static string CurrentVersionNew => S();
        internal static string checkUpdateText => S();
        internal static string FoundNewVersion => S();
        internal static string CheckUpdate => S();
        internal static string AddMiningpool => S();
        internal static string Confirm => S();
        internal static string Cancel => S();
        internal static Bitmap 眼睛 => B();
        internal static Bitmap 闭眼 => B();
        internal static Bitmap A => B();
        internal static Bitmap A_ck => B();
        internal static Bitmap jiasu => B();
        internal static Bitmap jiasu_ck => B();
        internal static Bitmap shezhi => B();
        internal static Bitmap shezhi_ck => B();
        internal static Bitmap qianbao => B();
        internal static Bitmap qianbao_ck => B();
        internal static Bitmap CPU => B();
        internal static Bitmap CPU_ck => B();
    }
}
