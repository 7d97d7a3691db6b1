using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace miner.Views
{
    public partial class toolBox
    {
        private IContainer components;
        private WebBrowser webBrowser1;
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.SuspendLayout();
            // 
            // webBrowser1
            // 
            this.webBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser1.Location = new System.Drawing.Point(0, 35);
            this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.ScrollBarsEnabled = false;
            this.webBrowser1.Size = new System.Drawing.Size(800, 415);
            this.webBrowser1.TabIndex = 0;
            // 
            // toolBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 21F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Controls.Add(this.webBrowser1);
            this.Name = "toolBox";
            this.RectColor = System.Drawing.Color.FromArgb(140, 140, 140);
            this.Style = Sunny.UI.UIStyle.Custom;
            this.Text = "ToolsBox";
            this.TitleColor = System.Drawing.Color.FromArgb(140, 140, 140);
            this.Load += new System.EventHandler(this.toolBox_Load);
            this.ResumeLayout(false);

        }
    }
}
