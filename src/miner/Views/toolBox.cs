/*
 * Fills the form with a docked web browser that, on Load, opens the service's software list page.
 */
using System;
using System.Windows.Forms;

namespace miner.Views
{
    public partial class toolBox : Sunny.UI.UIForm
    {
        public toolBox()
        {
            this.InitializeComponent();
        }

        private void toolBox_Load(object sender, EventArgs e)
        {
            this.webBrowser1.Url = new Uri(Tools.HttpHelper.ServiceUrl + "/softlist.aspx");
        }
    }
}
