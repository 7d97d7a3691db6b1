// Stand-in for the SunnyUI control library (not served by NuGet): plain WinForms controls
// carrying only the members this program calls.
using System.Drawing;
using System.Windows.Forms;

namespace Sunny.UI
{
    public enum UIStyle { Custom, White }

    public static class StringExtensions
    {
        public static bool IsNullOrEmpty(this string s) => string.IsNullOrEmpty(s);
    }

    public class UIForm : Form
    {
        public UIStyle Style { get; set; }
        public Color RectColor { get; set; }
        public Color TitleColor { get; set; }
        public Color TitleForeColor { get; set; }
    }

    public class UIButton : Button
    {
        public Color FillColor { get => BackColor; set => BackColor = value; }
        public Color FillHoverColor { get; set; }
        public Color FillPressColor { get; set; }
        public Color FillSelectedColor { get; set; }
        public Color ForeHoverColor { get; set; }
        public Color ForePressColor { get; set; }
        public Color ForeSelectedColor { get; set; }
        public Color RectColor { get; set; }
        public Color RectHoverColor { get; set; }
        public int Radius { get; set; }
        public UIStyle Style { get; set; }
    }

    public class UILabel : Label
    {
        public UIStyle Style { get; set; }
        public bool StyleCustomMode { get; set; }
    }

    public class UIRichTextBox : RichTextBox { }

    public class UIPanel : Panel { }

    /// <summary>A switch: a click flips Active before the Click handlers run.</summary>
    public class UISwitch : CheckBox
    {
        public bool Active { get => Checked; set => Checked = value; }
    }

    /// <summary>A tip that closes itself after delay milliseconds; it does not block.</summary>
    public static class UIMessageTip
    {
        public static void Show(string text, int delay = 1000)
        {
            Form tip = new Form { Text = text, FormBorderStyle = FormBorderStyle.None, Size = new Size(360, 60), StartPosition = FormStartPosition.CenterScreen, ShowInTaskbar = false, TopMost = true };
            tip.Controls.Add(new Label { Text = text, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
            Timer timer = new Timer { Interval = delay };
            // Disposed rather than closed: Mono ignores Close on a form that a modal dialog has disabled.
            timer.Tick += (s, e) => { timer.Dispose(); tip.Dispose(); };
            timer.Start();
            tip.Show();
        }

        public static void ShowError(string text) => Show(text);
        public static void ShowError(string text, int delay, bool floating) => Show(text, delay);
    }

    public static class UIMessageBox
    {
        public static void ShowError(string text) => MessageBox.Show(text, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
        public static void ShowError(string text, bool showMask, bool topMost) => ShowError(text);
    }
}
