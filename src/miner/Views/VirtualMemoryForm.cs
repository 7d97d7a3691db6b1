/*
 * Edits the Windows paging-file setting. The constructor reads the PagingFiles multi-string from
 * the memory-management registry key, shows all entries and loads the sizes of the first. OK
 * writes back a single entry with the chosen sizes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using Sunny.UI;

namespace miner.Views
{
    /// <summary>Shows the paging file setting and sets its initial and maximum size (MB); it applies after a restart.</summary>
    public class VirtualMemoryForm : UIForm
    {
        private const string KeyPath = "SYSTEM\\CurrentControlSet\\Control\\Session Manager\\Memory Management";
        private readonly Label current = new Label { Location = new Point(10, 10), Size = new Size(380, 20) };
        /// <summary>
        /// The upper bound of 1048576 MB is 1 TB.
        /// </summary>
        private readonly NumericUpDown initialSize = new NumericUpDown { Location = new Point(120, 40), Maximum = 1048576 };
        private readonly NumericUpDown maximumSize = new NumericUpDown { Location = new Point(120, 70), Maximum = 1048576 };

        public VirtualMemoryForm()
        {
            Text = "Virtual memory";
            ClientSize = new Size(400, 140);
            StartPosition = FormStartPosition.CenterParent;
            Button apply = new Button { Text = "OK", Location = new Point(120, 100) };
            apply.Click += apply_Click;
            Controls.AddRange(new Control[] { current, new Label { Text = "Initial (MB)", Location = new Point(10, 42) }, initialSize, new Label { Text = "Maximum (MB)", Location = new Point(10, 72) }, maximumSize, apply });
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(KeyPath))
            {
                // A missing key or value leaves pagingFiles null, which is shown as an empty list.
                string[] pagingFiles = key?.GetValue("PagingFiles") as string[];
                current.Text = "PagingFiles: " + (pagingFiles == null ? "" : string.Join("; ", pagingFiles));
                // Only the first entry is parsed, as path, initial size and maximum size. For
                // example, "C:\pagefile.sys 4096 8192" splits into three parts. Any other count,
                // such as a bare path or a path containing spaces, leaves both boxes at 0.
                string[] parts = pagingFiles?.Length > 0 ? pagingFiles[0].Split(' ') : new string[0];
                if (parts.Length == 3)
                {
                    initialSize.Value = Convert.ToDecimal(parts[1]);
                    maximumSize.Value = Convert.ToDecimal(parts[2]);
                }
            }
        }

        private void apply_Click(object sender, EventArgs e)
        {
            // Equal sizes are allowed; only an initial size above the maximum is refused.
            if (initialSize.Value > maximumSize.Value)
            {
                UIMessageTip.ShowError("Initial > Maximum");
                return;
            }
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(KeyPath))
            {
                // Replaces every existing entry with one entry on drive C.
                key.SetValue("PagingFiles", new[] { $"C:\\pagefile.sys {initialSize.Value} {maximumSize.Value}" }, RegistryValueKind.MultiString);
            }
            UIMessageTip.Show("Restart the computer to apply it");
            Close();
        }
    }
}
