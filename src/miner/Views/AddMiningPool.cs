/*
 * A dialog that adds a pool to one coin. On OK all three fields must be filled. The coin data is
 * then reloaded, the pool is appended to the coin whose name equals the passed control's text, and
 * the data is saved before the dialog closes.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using miner.Models;
using Sunny.UI;

namespace miner.Views
{
    /// <summary>Adds a named pool to the coin shown in coinTreeView and saves the coin data.</summary>
    public class AddMiningPool : UIForm
    {
        /// <summary>
        /// Its Text is read again on OK, so the coin is whatever the control shows at that moment.
        /// </summary>
        private readonly Control coinTreeView;
        private readonly TextBox poolName = new TextBox { Location = new Point(120, 10), Size = new Size(360, 24) };
        private readonly TextBox stratumUrl = new TextBox { Location = new Point(120, 40), Size = new Size(360, 24) };
        private readonly TextBox pageUrl = new TextBox { Location = new Point(120, 70), Size = new Size(360, 24) };

        public AddMiningPool(Control coinTreeView)
        {
            this.coinTreeView = coinTreeView;
            Text = "Add a pool: " + coinTreeView.Text;
            ClientSize = new Size(500, 140);
            StartPosition = FormStartPosition.CenterParent;
            Button add = new Button { Text = "OK", Location = new Point(120, 105) };
            add.Click += ok_Click;
            // The add order fixes the indices: the name, stratum and page boxes are Controls[1],
            // [3] and [5].
            Controls.AddRange(new Control[] { new Label { Text = "Name", Location = new Point(10, 13) }, poolName, new Label { Text = "Stratum url", Location = new Point(10, 43) }, stratumUrl, new Label { Text = "Page url", Location = new Point(10, 73) }, pageUrl, add });
        }

        private void ok_Click(object sender, EventArgs e)
        {
            if (poolName.Text.IsNullOrEmpty() || stratumUrl.Text.IsNullOrEmpty() || pageUrl.Text.IsNullOrEmpty())
            {
                UIMessageTip.ShowError("Name and urls can not be empty");
                return;
            }
            coinAndPoolModel data = coinAndPoolModel.Load();
            coinAndPoolBase coin = data.coinAndPools.First(c => c.name == coinTreeView.Text);
            // Both urls are kept in one string split by '|', stratum first, e.g. a|b. A new array
            // is built because arrays can't grow.
            coin.pool = coin.pool.Concat(new[] { new poolBase { name = poolName.Text, url = stratumUrl.Text + "|" + pageUrl.Text } }).ToArray();
            data.Save();
            Close();
        }
    }
}
