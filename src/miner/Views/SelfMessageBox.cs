/*
 * Shows a message dialog with confirm and cancel buttons and stores the user's choice in isConfirm
 * before closing. The constructor keeps the message, title and countdown length, and Load copies
 * them into the label, the title bar and the localized button captions. Once the dialog is shown,
 * a background task counts showTime seconds down on the confirm caption. When the count ends, it
 * sets isConfirm to true and closes the dialog, so doing nothing counts as confirming.
 */
using miner.Properties;
using Sunny.UI;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace miner.Views
{
    public class SelfMessageBox : UIForm
    {
        /// <summary>
        /// Callers read this after the dialog closes. It is true after confirm or the countdown,
        /// false after cancel.
        /// </summary>
        public bool isConfirm = false;
        /// <summary>
        /// If this is zero or negative, the loop is skipped and the dialog confirms and closes as
        /// soon as it is shown.
        /// </summary>
        int showTime = 0;
        string messageText;
        string titleText;
        private IContainer components;
        private UIButton confirm;
        private UIButton cancel;
        private UILabel message;
        public SelfMessageBox(string message, string tip, int showTime)
        {
            this.showTime = showTime;
            this.titleText = tip;
            this.messageText = message;
            InitializeComponent();
        }

        private void confirm_Click(object sender, EventArgs e)
        {
            isConfirm = true;
            this.Close();
        }

        private void cancel_Click(object sender, EventArgs e)
        {
            isConfirm = false;
            this.Close();
        }

        private void SelfMessageBox_Shown(object sender, EventArgs e)
        {
            Task.Run(() =>
            {
                try
                {
                    // Example: showTime 3 shows "(3)", "(2)" and "(1)", one second apart, then
                    // closes.
                    int n = showTime;
                    while (n > 0)
                    {
                        Action showCountdown = () =>
                        {
                            confirm.Text = Resources.Confirm + string.Format("({0})", n);
                        };
                        // Controls may only be touched on the UI thread, so every caption change
                        // and the final Close go through Invoke.
                        this.Invoke(showCountdown);
                        System.Threading.Thread.Sleep(1000);
                        n--;
                    }
                    isConfirm = true;
                    Action act = () =>
                    {
                        this.Close();
                    };
                    this.Invoke(act);
                }
                catch { }

            });
        }

        private void SelfMessageBox_Load(object sender, EventArgs e)
        {
            message.Text = messageText;
            this.Text = titleText;
            confirm.Text = Resources.Confirm;
            cancel.Text = Resources.Cancel;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            confirm = new Sunny.UI.UIButton();
            cancel = new Sunny.UI.UIButton();
            message = new Sunny.UI.UILabel();
            this.SuspendLayout();
            // 
            // confirm
            // 
            confirm.Cursor = Cursors.Hand;
            confirm.FillColor = Color.White;
            confirm.FillHoverColor = Color.FromArgb(235, 243, 255);
            confirm.FillPressColor = Color.FromArgb(235, 243, 255);
            confirm.FillSelectedColor = Color.FromArgb(235, 243, 255);
            confirm.Font = new Font("微软雅黑", 12F);
            confirm.ForeColor = Color.FromArgb(96, 98, 102);
            confirm.ForeHoverColor = Color.FromArgb(80, 160, 255);
            confirm.ForePressColor = Color.FromArgb(74, 131, 229);
            confirm.ForeSelectedColor = Color.FromArgb(74, 131, 229);
            confirm.Location = new Point(0, 226);
            confirm.MinimumSize = new Size(1, 1);
            confirm.Name = "confirm";
            confirm.Radius = 0;
            confirm.RectColor = Color.FromArgb(216, 219, 227);
            confirm.RectHoverColor = Color.FromArgb(197, 222, 255);
            confirm.Size = new Size(270, 43);
            confirm.Style = Sunny.UI.UIStyle.White;
            confirm.TabIndex = 0;
            confirm.Text = "uiButton1";
            confirm.Click += confirm_Click;
            // 
            // cancel
            // 
            cancel.Cursor = Cursors.Hand;
            cancel.FillColor = Color.White;
            cancel.FillHoverColor = Color.FromArgb(235, 243, 255);
            cancel.FillPressColor = Color.FromArgb(235, 243, 255);
            cancel.FillSelectedColor = Color.FromArgb(235, 243, 255);
            cancel.Font = new Font("微软雅黑", 12F);
            cancel.ForeColor = Color.FromArgb(96, 98, 102);
            cancel.ForeHoverColor = Color.FromArgb(80, 160, 255);
            cancel.ForePressColor = Color.FromArgb(74, 131, 229);
            cancel.ForeSelectedColor = Color.FromArgb(74, 131, 229);
            cancel.Location = new Point(270, 226);
            cancel.MinimumSize = new Size(1, 1);
            cancel.Name = "cancel";
            cancel.Radius = 0;
            cancel.RectColor = Color.FromArgb(216, 219, 227);
            cancel.RectHoverColor = Color.FromArgb(197, 222, 255);
            cancel.Size = new Size(270, 43);
            cancel.Style = Sunny.UI.UIStyle.White;
            cancel.TabIndex = 0;
            cancel.Text = "uiButton1";
            cancel.Click += cancel_Click;
            // 
            // message
            // 
            message.Font = new Font("微软雅黑", 12F);
            message.Location = new Point(36, 61);
            message.Name = "message";
            message.Size = new Size(465, 136);
            message.Style = Sunny.UI.UIStyle.White;
            message.StyleCustomMode = true;
            message.TabIndex = 1;
            message.Text = "uiLabel1";
            // 
            // SelfMessageBox
            // 
            this.AutoScaleDimensions = new SizeF(10F, 21F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(540, 270);
            this.ControlBox = false;
            this.Controls.Add(message);
            this.Controls.Add(cancel);
            this.Controls.Add(confirm);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelfMessageBox";
            this.RectColor = Color.FromArgb(216, 219, 227);
            this.ShowInTaskbar = false;
            this.Style = Sunny.UI.UIStyle.White;
            this.Text = "SelfMessageBox";
            this.TitleColor = Color.FromArgb(216, 219, 227);
            this.TitleForeColor = Color.FromArgb(96, 98, 102);
            this.Load += SelfMessageBox_Load;
            this.Shown += SelfMessageBox_Shown;
            this.ResumeLayout(false);
        }
    }
}
