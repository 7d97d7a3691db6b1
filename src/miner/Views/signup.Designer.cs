using System.Drawing;
using System.Windows.Forms;

namespace miner.Views
{
    partial class signup
    {
        private TextBox email;
        private TextBox pwd;
        private TextBox repwd;
        private TextBox vcode;
        private PictureBox checkPIC;
        private CheckBox check;
        private Label agreementLabel;
        private Label tip;
        private Button signUpButton;
        private Button cancelButton;

        private void InitializeComponent()
        {
            email = new TextBox();
            pwd = new TextBox();
            repwd = new TextBox();
            vcode = new TextBox();
            checkPIC = new PictureBox();
            check = new CheckBox();
            agreementLabel = new Label();
            tip = new Label();
            signUpButton = new Button();
            cancelButton = new Button();
            SuspendLayout();
            email.Location = new Point(120, 10);
            email.Size = new Size(250, 24);
            pwd.Location = new Point(120, 40);
            pwd.PasswordChar = '●';
            pwd.Size = new Size(250, 24);
            repwd.Location = new Point(120, 70);
            repwd.PasswordChar = '●';
            repwd.Size = new Size(250, 24);
            repwd.TextChanged += repwd_TextChanged;
            tip.ForeColor = Color.Red;
            tip.Location = new Point(120, 96);
            tip.Size = new Size(250, 20);
            vcode.Location = new Point(120, 120);
            vcode.Size = new Size(120, 24);
            checkPIC.Cursor = Cursors.Hand;
            checkPIC.Location = new Point(250, 116);
            checkPIC.Size = new Size(120, 32);
            checkPIC.Click += checkPIC_Click;
            check.Location = new Point(120, 155);
            check.Size = new Size(20, 20);
            agreementLabel.Cursor = Cursors.Hand;
            agreementLabel.Location = new Point(140, 157);
            agreementLabel.Size = new Size(230, 20);
            agreementLabel.Text = "I agree to the service agreement";
            agreementLabel.Click += agreementLabel_Click;
            signUpButton.Location = new Point(120, 185);
            signUpButton.Size = new Size(120, 30);
            signUpButton.Text = "Sign up";
            signUpButton.Click += signUpButton_Click;
            cancelButton.Location = new Point(250, 185);
            cancelButton.Size = new Size(120, 30);
            cancelButton.Text = "Cancel";
            cancelButton.Click += cancelButton_Click;
            ClientSize = new Size(400, 230);
            Controls.AddRange(new Control[] { new Label { Text = "Email", Location = new Point(10, 13) }, email, new Label { Text = "Password", Location = new Point(10, 43) }, pwd, new Label { Text = "Repeat", Location = new Point(10, 73) }, repwd, tip, new Label { Text = "Code", Location = new Point(10, 123) }, vcode, checkPIC, check, agreementLabel, signUpButton, cancelButton });
            StartPosition = FormStartPosition.CenterParent;
            Text = "Sign up";
            Load += signup_Load;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
