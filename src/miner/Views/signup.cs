/*
 * Registers a user account. It first checks the email format, that both passwords match and that
 * the agreement box is ticked, then sends the fields as a GET query to the user service. The JSON
 * reply is read into registerResult. A captcha is fetched on load, when the image is clicked and
 * after every failed registration. Each fetch replaces session, so a registration always sends the
 * token of the most recently shown captcha along with the typed code.
 */
using miner.Tools;
using Newtonsoft.Json;
using Sunny.UI;
using System;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace miner.Views
{
    public partial class signup : UIForm
    {
        /// <summary>
        /// Empty until the first captcha arrives; showImage overwrites it on every fetch.
        /// </summary>
        string session = "";
        public signup()
        {
            this.InitializeComponent();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void signUpButton_Click(object sender, EventArgs e)
        {
            if (!Regex.IsMatch(email.Text, @"^([0-9a-zA-Z]([-.\w]*[0-9a-zA-Z])*@([0-9a-zA-Z][-\w]*[0-9a-zA-Z]\.)+[a-zA-Z]{2,9})$"))
            {
                // Each check returns early, so only the first failing rule is reported, for 1000
                // ms.
                UIMessageTip.ShowError("请输入合法的电子邮箱地址！", 1000, false);
                return;
            }
            // repwd_TextChanged does not run when pwd is edited last, so the mismatch is reported here too.
            if (!pwd.Text.Equals(repwd.Text))
            {
                UIMessageTip.ShowError("两次输入的密码不匹配", 1000, false);
                return;
            }
            if (!check.Checked)
            {
                UIMessageTip.ShowError("请同意使用协议！", 1000, false);
                return;
            }
            HttpHelper hh = new HttpHelper();
            // Every value is escaped so characters such as & or + cannot split the query. agree is
            // sent as the constant 1 because the checkbox was already verified above.
            var result = JsonConvert.DeserializeObject<registerResult>(hh.Get(string.Format(ConfigurationManager.AppSettings["UserServiceUrl"] + "/api/groupUser.ashx?action=regUser&userLogin={0}&userPass={1}&reUserPass={2}&agree={3}&vcode={4}&session={5}"
                , Uri.EscapeDataString(email.Text ?? string.Empty)
                , Uri.EscapeDataString(pwd.Text ?? string.Empty)
                , Uri.EscapeDataString(repwd.Text ?? string.Empty)
                , 1
                , Uri.EscapeDataString(vcode.Text ?? string.Empty)
                , Uri.EscapeDataString(session ?? string.Empty))));
            // Any state other than "success" counts as a failure and shows the server's msg text.
            if (result.state.Equals("success"))
            {
                MessageBox.Show("注册成功");
                this.Close();
                return;
            }
            else
            {
                UIMessageTip.ShowError(result.msg, 1000, false);
                // A new captcha and session replace the old ones before the next attempt.
                showImage();
            }
        }

        private void repwd_TextChanged(object sender, EventArgs e)
        {
            // Gives live feedback while the confirmation is typed. The tip clears whenever both
            // boxes are equal, including when both are empty.
            if (!pwd.Text.Equals(repwd.Text))
            {
                tip.Text = "两次输入的密码不匹配";
                return;
            }
            tip.Text = string.Empty;
        }

        private void agreementLabel_Click(object sender, EventArgs e)
        {
            MessageBox.Show("Being bound by this agreement is a prerequisite for using the relevant services of Wangcai miner. When the user registers and uses it, check 'read', or actually registers and uses Wangcai miner, it is deemed that the user knows and confirms to be bound by this agreement.\r\n\r\n1.The use of this software must comply with local laws and regulations.We will not bear any responsibility for any consequences caused by users' violation of laws.\r\n\r\n\r\nDo not use this website to engage in any illegal and criminal activities or for other improper purposes;\r\n\r\nDo not use this website to engage in other acts that we think are inappropriate or inappropriate;\r\n\r\n            2.We only provide mining machine monitoring and management services for users, and users should be responsible for their own machines.We will not provide any commitment or bear any legal responsibility for the user's machine disconnection, loss status, computing power, mining revenue, machine damage caused by misoperation, etc.", "WcDogMiner Service agreement");
        }
        /// <summary>
        /// Holds the registration reply; only state and msg are read.
        /// </summary>
        private class registerResult
        {
            public string state { get; set; }
            public string msg { get; set; }
        }

        private void signup_Load(object sender, EventArgs e)
        {
            showImage();
        }
        private void showImage()
        {
            if (checkPIC.Image != null)
            {
                // Disposes the previous bitmap before replacing it so its image resources are
                // released on every refresh.
                checkPIC.Image.Dispose();
                checkPIC.Image = null;
            }
            var ran = new Random();
            var hh = new HttpHelper();
            // The random n from 0 to 99999 makes each request URL differ. The reply carries a
            // session token and a base64 image.
            var result = JsonConvert.DeserializeObject<captchaImage>(hh.Get(string.Format(HttpHelper.ServiceUrl + "/api/vcode.ashx?base64=true&n={0}", ran.Next(0, 100000))));
            session = result.session;
            var buffer = Convert.FromBase64String(result.img);
            MemoryStream stream = new MemoryStream(buffer, true);
            // The stream is built over buffer, which already holds the bytes. Write copies them
            // onto themselves and leaves Position at the end, so resetting it to 0 is required
            // before Bitmap reads.
            stream.Write(buffer, 0, buffer.Length);
            stream.Position = 0;
            Image img = new Bitmap(stream);
            Bitmap fm = new Bitmap(this.checkPIC.Width, checkPIC.Height);
            Graphics g = Graphics.FromImage(fm);
            // Stretches the decoded image to the box size; for example, 100×40 drawn into a 120×40
            // box is widened.
            g.DrawImage(img, new Rectangle(0, 0, fm.Width, fm.Height), new Rectangle(0, 0, img.Width, img.Height), GraphicsUnit.Pixel);
            g.Dispose();
            img.Dispose();
            stream.Dispose();
            // fm now belongs to the picture box until the next refresh disposes it.
            this.checkPIC.Image = fm;
        }

        private void checkPIC_Click(object sender, EventArgs e)
        {
            showImage();
        }
    }

    /// <summary>
    /// Holds the captcha reply: the session token and the image as a base64 string.
    /// </summary>
    internal class captchaImage
    {
        public string session { get; set; }
        public string img { get; set; }
    }
}
