/*
 * Shows a small dialog whose one label, filling the form, names the program, its version and what
 * it mines with.
 */
using System.Drawing;
using System.Windows.Forms;
using Sunny.UI;

namespace miner.Views
{
    /// <summary>Names the program and its version.</summary>
    public class About : UIForm
    {
        public About()
        {
            Text = "About";
            ClientSize = new Size(360, 120);
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(new Label { Text = "miner " + typeof(About).Assembly.GetName().Version.ToString(3) + "\nGPU and CPU mining", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
        }
    }
}
