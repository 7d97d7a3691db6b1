// Stand-in launcher of the GPU miner core (gminer.exe in the core's zip). The program's unzip leaves
// no executable bit, and a managed exe runs as mono-sgen: this marks the native core beside it
// executable and replaces itself with it, so the process keeps its id and takes the core's name.
using System;
using System.IO;
using System.Runtime.InteropServices;

class Launcher
{
    [DllImport("libc")]
    static extern int chmod(string path, int mode);

    [DllImport("libc")]
    static extern int execv(string path, string[] argv);

    static int Main(string[] args)
    {
        // The program starts it by a path with backslashes.
        string core = Path.Combine(Path.GetDirectoryName(typeof(Launcher).Assembly.Location.Replace('\\', '/')), "gminer-core");
        chmod(core, Convert.ToInt32("755", 8));
        string[] argv = new string[args.Length + 2];
        argv[0] = core;
        args.CopyTo(argv, 1);
        execv(core, argv);
        Console.Error.WriteLine("cannot start " + core);
        return 1;
    }
}
