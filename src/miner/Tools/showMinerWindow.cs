/*
 * Moves a started process's main window into a panel. Start hooks the application's idle event,
 * and each idle pass polls the process until it has a window, then unhooks and fits that window to
 * the panel's client size. Polling also stops when the process has exited or any step throws.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace miner.Tools
{
    /// <summary>Embeds a miner process's main window into a panel once the process has one.</summary>
    public class showMinerWindow
    {
        [DllImport("user32.dll")]
        private static extern IntPtr SetParent(IntPtr child, IntPtr parent);

        [DllImport("user32.dll")]
        private static extern bool MoveWindow(IntPtr hWnd, int x, int y, int width, int height, bool repaint);

        private readonly Control panel;
        private Process process;

        public showMinerWindow(Control panel, string title)
        {
            this.panel = panel;
        }

        public void Start(Process process)
        {
            this.process = process;
            Application.Idle += Application_Idle;
        }

        public void Application_Idle(object sender, EventArgs e)
        {
            try
            {
                if (process.HasExited)
                {
                    Application.Idle -= Application_Idle;
                    return;
                }
                // Process caches MainWindowHandle, so without Refresh a window that appears later
                // would never be seen.
                process.Refresh();
                if (process.MainWindowHandle == IntPtr.Zero)
                {
                    return;
                }
                // Unhooked before reparenting, so the window is moved only once.
                Application.Idle -= Application_Idle;
                SetParent(process.MainWindowHandle, panel.Handle);
                MoveWindow(process.MainWindowHandle, 0, 0, panel.Width, panel.Height, true);
            }
            catch (Exception)
            {
                Application.Idle -= Application_Idle;
            }
        }
    }
}
