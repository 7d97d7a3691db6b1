using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using miner.Properties;
using Sunny.UI;

namespace miner
{
    partial class Form1
    {
        private IContainer components;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem languageToolStripMenuItem;
        private ToolStripMenuItem 简体中文ToolStripMenuItem;
        private ToolStripMenuItem englishToolStripMenuItem;
        private ToolStripMenuItem русскийЯзыкToolStripMenuItem;
        private ToolStripMenuItem About;
        private PictureBox minimizeBox;
        private Button uiHeaderButton1;
        private Button uiHeaderButton2;
        private Button uiHeaderButton3;
        private Button uiHeaderButton4;
        private Button uiHeaderButton5;
        private Label noticeLabel;
        private TabControl uiTabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private TabPage tabPage3;
        private TabPage tabPage4;
        private TabPage tabPage5;
        private ComboBox coinTreeView;
        private ComboBox miningPoolComboBox;
        private TextBox miningPoolTextBox;
        private ComboBox minerCoreTextbox;
        private TextBox walletTextBox;
        private TextBox workerTextBox;
        private TextBox argusTextBox;
        private Label poolPageLabel;
        private Button startButton;
        private Button stopButton;
        private Label TotalHashrate;
        private Label TotalPower;
        private Label runningTime;
        private Label pingLabel;
        private DataGridView GPUStatusTable;
        private DataGridView overclockTable;
        private UISwitch autoStart;
        private UISwitch remoteControl;
        private TextBox RemoteEmailTextbox;
        private LinkLabel signupLabel;
        private Button toolBoxButton;
        private Button virtualMemoryButton;
        private Button updateButton;
        private Label qr2;
        private TextBox xmrWallet;
        private PictureBox xmrWalletEyeButton;
        private ComboBox xmrPool;
        private TextBox xmrWorker;
        private TextBox xmrArgus;
        private Button startXmr;
        private Button stopXmr;
        private Label xmrHashrate;
        private Label xmrAccepted;
        private Label xmrRejected;
        private UIPanel xmrPanel;
        private UIRichTextBox logTextBox;
        private UIPanel minerPanel;
        private NotifyIcon notifyIcon;
        private Timer adviceTimer;
        private Timer miningTimer;
        private Timer reportTimer;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private static Label caption(string text, int x, int y) => new Label { Text = text, Location = new Point(x, y), AutoSize = true };

        private void InitializeComponent()
        {
            components = new Container();
            menuStrip1 = new MenuStrip();
            languageToolStripMenuItem = new ToolStripMenuItem();
            简体中文ToolStripMenuItem = new ToolStripMenuItem();
            englishToolStripMenuItem = new ToolStripMenuItem();
            русскийЯзыкToolStripMenuItem = new ToolStripMenuItem();
            About = new ToolStripMenuItem();
            minimizeBox = new PictureBox();
            uiHeaderButton1 = new Button();
            uiHeaderButton2 = new Button();
            uiHeaderButton3 = new Button();
            uiHeaderButton4 = new Button();
            uiHeaderButton5 = new Button();
            noticeLabel = new Label();
            uiTabControl1 = new TabControl();
            tabPage1 = new TabPage();
            tabPage2 = new TabPage();
            tabPage3 = new TabPage();
            tabPage4 = new TabPage();
            tabPage5 = new TabPage();
            coinTreeView = new ComboBox();
            miningPoolComboBox = new ComboBox();
            miningPoolTextBox = new TextBox();
            minerCoreTextbox = new ComboBox();
            walletTextBox = new TextBox();
            workerTextBox = new TextBox();
            argusTextBox = new TextBox();
            poolPageLabel = new Label();
            startButton = new Button();
            stopButton = new Button();
            TotalHashrate = new Label();
            TotalPower = new Label();
            runningTime = new Label();
            pingLabel = new Label();
            GPUStatusTable = new DataGridView();
            overclockTable = new DataGridView();
            autoStart = new UISwitch();
            remoteControl = new UISwitch();
            RemoteEmailTextbox = new TextBox();
            signupLabel = new LinkLabel();
            toolBoxButton = new Button();
            virtualMemoryButton = new Button();
            updateButton = new Button();
            qr2 = new Label();
            xmrWallet = new TextBox();
            xmrWalletEyeButton = new PictureBox();
            xmrPool = new ComboBox();
            xmrWorker = new TextBox();
            xmrArgus = new TextBox();
            startXmr = new Button();
            stopXmr = new Button();
            xmrHashrate = new Label();
            xmrAccepted = new Label();
            xmrRejected = new Label();
            xmrPanel = new UIPanel();
            logTextBox = new UIRichTextBox();
            minerPanel = new UIPanel();
            notifyIcon = new NotifyIcon(components);
            adviceTimer = new Timer(components);
            miningTimer = new Timer(components);
            reportTimer = new Timer(components);
            SuspendLayout();
            // 
            // menuStrip1
            // 
            menuStrip1.Items.AddRange(new ToolStripItem[] { languageToolStripMenuItem, About });
            languageToolStripMenuItem.Text = "Language";
            languageToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { 简体中文ToolStripMenuItem, englishToolStripMenuItem, русскийЯзыкToolStripMenuItem });
            简体中文ToolStripMenuItem.Text = "简体中文";
            简体中文ToolStripMenuItem.Click += 简体中文ToolStripMenuItem_Click;
            englishToolStripMenuItem.Text = "English";
            englishToolStripMenuItem.Click += englishToolStripMenuItem_Click;
            русскийЯзыкToolStripMenuItem.Text = "Русский язык";
            русскийЯзыкToolStripMenuItem.Click += русскийЯзыкToolStripMenuItem_Click;
            About.Text = "About";
            About.Click += About_Click;
            // 
            // minimizeBox
            // 
            minimizeBox.BackColor = Color.SteelBlue;
            minimizeBox.Cursor = Cursors.Hand;
            minimizeBox.Location = new Point(870, 28);
            minimizeBox.Size = new Size(24, 8);
            minimizeBox.Click += minimizeBox_Click;
            // 
            // uiHeaderButton1..5
            // 
            Button[] headerButtons = { uiHeaderButton1, uiHeaderButton2, uiHeaderButton3, uiHeaderButton4, uiHeaderButton5 };
            string[] headerTexts = { "Mining", "Overclock", "Settings", "Wallet", "CPU" };
            for (int i = 0; i < headerButtons.Length; i++)
            {
                headerButtons[i].Location = new Point(125 * i, 24);
                headerButtons[i].Size = new Size(125, 91);
                headerButtons[i].Name = "uiHeaderButton" + (i + 1);
                headerButtons[i].Text = headerTexts[i];
                headerButtons[i].TextImageRelation = TextImageRelation.ImageAboveText;
            }
            uiHeaderButton1.Image = Resources.A_ck;
            uiHeaderButton1.Size = new Size(125, 102);
            uiHeaderButton2.Image = Resources.jiasu;
            uiHeaderButton3.Image = Resources.shezhi;
            uiHeaderButton4.Image = Resources.qianbao;
            uiHeaderButton5.Image = Resources.CPU;
            uiHeaderButton1.Click += uiHeaderButton1_Click;
            uiHeaderButton2.Click += uiHeaderButton2_Click;
            uiHeaderButton3.Click += uiHeaderButton3_Click;
            uiHeaderButton4.Click += uiHeaderButton4_Click;
            uiHeaderButton5.Click += uiHeaderButton5_Click;
            // 
            // noticeLabel
            // 
            noticeLabel.Location = new Point(640, 60);
            noticeLabel.Size = new Size(250, 40);
            noticeLabel.Click += noticeLabel_Click;
            noticeLabel.MouseEnter += noticeLabel_MouseEnter;
            noticeLabel.MouseLeave += noticeLabel_MouseLeave;
            // 
            // uiTabControl1
            // 
            uiTabControl1.Location = new Point(0, 130);
            uiTabControl1.Size = new Size(900, 330);
            uiTabControl1.Controls.AddRange(new Control[] { tabPage1, tabPage2, tabPage3, tabPage4, tabPage5 });
            tabPage1.Text = "Mining";
            tabPage2.Text = "Overclock";
            tabPage3.Text = "Settings";
            tabPage4.Text = "Wallet";
            tabPage5.Text = "XMR";
            // 
            // tabPage1: coin, pool, core, wallet, worker, arguments, GPU status
            // 
            coinTreeView.DropDownStyle = ComboBoxStyle.DropDownList;
            coinTreeView.Location = new Point(80, 10);
            coinTreeView.Name = "coinTreeView";
            coinTreeView.Size = new Size(120, 24);
            coinTreeView.SelectedIndexChanged += coinTreeView_SelectedIndexChanged;
            miningPoolComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            miningPoolComboBox.Location = new Point(280, 10);
            miningPoolComboBox.Name = "miningPoolComboBox";
            miningPoolComboBox.Size = new Size(200, 24);
            miningPoolComboBox.SelectedIndexChanged += miningPoolComboBox_SelectedIndexChanged;
            miningPoolTextBox.Location = new Point(490, 10);
            miningPoolTextBox.ReadOnly = true;
            miningPoolTextBox.Size = new Size(290, 24);
            poolPageLabel.Font = new Font(Font, FontStyle.Bold);
            poolPageLabel.Location = new Point(790, 13);
            poolPageLabel.Size = new Size(90, 20);
            poolPageLabel.Text = "Pool page";
            poolPageLabel.Click += poolPageLabel_Click;
            poolPageLabel.MouseEnter += poolPageLabel_MouseEnter;
            poolPageLabel.MouseLeave += poolPageLabel_MouseLeave;
            minerCoreTextbox.DropDownStyle = ComboBoxStyle.DropDownList;
            minerCoreTextbox.Location = new Point(80, 40);
            minerCoreTextbox.Name = "minerCoreTextbox";
            minerCoreTextbox.Size = new Size(120, 24);
            minerCoreTextbox.SelectedIndexChanged += config_Changed;
            walletTextBox.Location = new Point(280, 40);
            walletTextBox.Name = "walletTextBox";
            walletTextBox.Size = new Size(500, 24);
            walletTextBox.TextChanged += config_Changed;
            workerTextBox.Location = new Point(80, 70);
            workerTextBox.Name = "workerTextBox";
            workerTextBox.Size = new Size(120, 24);
            workerTextBox.TextChanged += config_Changed;
            argusTextBox.Location = new Point(280, 70);
            argusTextBox.Name = "argusTextBox";
            argusTextBox.Size = new Size(300, 24);
            argusTextBox.TextChanged += config_Changed;
            startButton.Location = new Point(600, 68);
            startButton.Size = new Size(90, 28);
            startButton.Text = "Start";
            startButton.Click += startButton_Click;
            stopButton.Enabled = false;
            stopButton.Location = new Point(700, 68);
            stopButton.Size = new Size(90, 28);
            stopButton.Text = "Stop";
            stopButton.Click += stopButton_Click;
            GPUStatusTable.AllowUserToAddRows = false;
            GPUStatusTable.ReadOnly = true;
            GPUStatusTable.Location = new Point(10, 105);
            GPUStatusTable.Size = new Size(870, 160);
            GPUStatusTable.ColumnCount = 10;
            string[] statusHeaders = { "Bus", "GPU", "Hashrate", "Accepted", "Rejected", "Power", "Temp", "Fan", "Core", "Memory" };
            for (int i = 0; i < statusHeaders.Length; i++)
            {
                GPUStatusTable.Columns[i].HeaderText = statusHeaders[i];
            }
            TotalHashrate.Location = new Point(10, 272);
            TotalHashrate.Size = new Size(200, 20);
            TotalHashrate.Text = "0";
            TotalPower.Location = new Point(220, 272);
            TotalPower.Size = new Size(150, 20);
            TotalPower.Text = "0 W";
            runningTime.Location = new Point(380, 272);
            runningTime.Size = new Size(150, 20);
            pingLabel.Location = new Point(540, 272);
            pingLabel.Size = new Size(150, 20);
            tabPage1.Controls.AddRange(new Control[] { caption("Coin", 10, 13), coinTreeView, caption("Pool", 210, 13), miningPoolComboBox, miningPoolTextBox, poolPageLabel, caption("Core", 10, 43), minerCoreTextbox, caption("Wallet", 210, 43), walletTextBox, caption("Worker", 10, 73), workerTextBox, caption("Arguments", 210, 73), argusTextBox, startButton, stopButton, GPUStatusTable, TotalHashrate, TotalPower, runningTime, pingLabel });
            // 
            // tabPage2: overclock values per GPU
            // 
            overclockTable.AllowUserToAddRows = false;
            overclockTable.Location = new Point(10, 10);
            overclockTable.Size = new Size(870, 280);
            overclockTable.ColumnCount = 4;
            overclockTable.Columns[0].HeaderText = "Bus";
            overclockTable.Columns[0].ReadOnly = true;
            overclockTable.Columns[1].Name = "power";
            overclockTable.Columns[2].Name = "core";
            overclockTable.Columns[3].Name = "memory";
            overclockTable.CellEndEdit += overclockTable_CellEndEdit;
            tabPage2.Controls.Add(overclockTable);
            // 
            // tabPage3: settings
            // 
            autoStart.Location = new Point(10, 10);
            autoStart.Size = new Size(250, 24);
            autoStart.Text = "Start with the system";
            autoStart.Click += autoStart_Click;
            remoteControl.Location = new Point(10, 40);
            remoteControl.Size = new Size(150, 24);
            remoteControl.Text = "Remote control";
            remoteControl.Click += config_Changed;
            RemoteEmailTextbox.Location = new Point(170, 40);
            RemoteEmailTextbox.Name = "RemoteEmailTextbox";
            RemoteEmailTextbox.Size = new Size(250, 24);
            RemoteEmailTextbox.TextChanged += config_Changed;
            signupLabel.Location = new Point(430, 43);
            signupLabel.Size = new Size(100, 20);
            signupLabel.Text = "Sign up";
            signupLabel.Click += signupLabel_Click;
            toolBoxButton.Location = new Point(10, 80);
            toolBoxButton.Size = new Size(150, 28);
            toolBoxButton.Text = "Tools";
            toolBoxButton.Click += toolBoxButton_Click;
            virtualMemoryButton.Location = new Point(170, 80);
            virtualMemoryButton.Size = new Size(150, 28);
            virtualMemoryButton.Text = "Virtual memory";
            virtualMemoryButton.Click += showVirtualMemoryForm;
            updateButton.Location = new Point(330, 80);
            updateButton.Size = new Size(200, 28);
            updateButton.Text = Resources.checkUpdateText;
            updateButton.Click += updateButton_Click;
            tabPage3.Controls.AddRange(new Control[] { autoStart, remoteControl, RemoteEmailTextbox, signupLabel, toolBoxButton, virtualMemoryButton, updateButton });
            // 
            // tabPage4: wallet
            // 
            qr2.Location = new Point(10, 10);
            qr2.Size = new Size(600, 20);
            tabPage4.Controls.Add(qr2);
            // 
            // tabPage5: XMR on the CPU
            // 
            xmrWallet.Location = new Point(80, 10);
            xmrWallet.Name = "xmrWallet";
            xmrWallet.PasswordChar = '●';
            xmrWallet.Size = new Size(500, 24);
            xmrWallet.TextChanged += config_Changed;
            xmrWalletEyeButton.Image = Resources.眼睛;
            xmrWalletEyeButton.Location = new Point(590, 10);
            xmrWalletEyeButton.Size = new Size(32, 24);
            xmrWalletEyeButton.Click += xmrWalletEyeButton_Click;
            xmrPool.Items.AddRange(new object[] { "auto.c3pool.org:19999 c3pool", "pool.supportxmr.com:3333 supportxmr" });
            xmrPool.Location = new Point(80, 40);
            xmrPool.Name = "xmrPool";
            xmrPool.Size = new Size(300, 24);
            xmrPool.TextChanged += config_Changed;
            xmrWorker.Location = new Point(80, 70);
            xmrWorker.Name = "xmrWorker";
            xmrWorker.Size = new Size(120, 24);
            xmrWorker.TextChanged += config_Changed;
            xmrArgus.Location = new Point(300, 70);
            xmrArgus.Name = "xmrArgus";
            xmrArgus.Size = new Size(280, 24);
            xmrArgus.TextChanged += config_Changed;
            startXmr.Location = new Point(600, 68);
            startXmr.Size = new Size(90, 28);
            startXmr.Text = "Start";
            startXmr.Click += startXmr_Click;
            stopXmr.Enabled = false;
            stopXmr.Location = new Point(700, 68);
            stopXmr.Size = new Size(90, 28);
            stopXmr.Text = "Stop";
            stopXmr.Click += stopXmr_Click;
            xmrHashrate.Location = new Point(10, 105);
            xmrHashrate.Text = "0H/s";
            xmrAccepted.Location = new Point(210, 105);
            xmrAccepted.Text = "0";
            xmrRejected.Location = new Point(410, 105);
            xmrRejected.Text = "0";
            xmrPanel.Location = new Point(10, 135);
            xmrPanel.Size = new Size(870, 155);
            tabPage5.Controls.AddRange(new Control[] { caption("Wallet", 10, 13), xmrWallet, xmrWalletEyeButton, caption("Pool", 10, 43), xmrPool, caption("Worker", 10, 73), xmrWorker, caption("Arguments", 210, 73), xmrArgus, startXmr, stopXmr, caption("Hashrate", 10, 90), xmrHashrate, caption("Accepted", 210, 90), xmrAccepted, caption("Rejected", 410, 90), xmrRejected, xmrPanel });
            // 
            // logTextBox, minerPanel
            // 
            logTextBox.Location = new Point(0, 465);
            logTextBox.ReadOnly = true;
            logTextBox.Size = new Size(600, 175);
            minerPanel.Location = new Point(600, 465);
            minerPanel.Size = new Size(300, 175);
            // 
            // notifyIcon, timers
            // 
            notifyIcon.Icon = SystemIcons.Application;
            notifyIcon.Text = "miner";
            notifyIcon.MouseClick += notifyIcon_MouseClick;
            adviceTimer.Enabled = true;
            adviceTimer.Interval = 5000;
            adviceTimer.Tick += adviceTimer_Tick;
            miningTimer.Interval = 5000;
            miningTimer.Tick += miningTimer_Tick;
            reportTimer.Enabled = true;
            reportTimer.Interval = 60000;
            reportTimer.Tick += reportTimer_Tick;
            // 
            // Form1
            // 
            ClientSize = new Size(900, 640);
            Controls.AddRange(new Control[] { uiTabControl1, minimizeBox, uiHeaderButton1, uiHeaderButton2, uiHeaderButton3, uiHeaderButton4, uiHeaderButton5, noticeLabel, logTextBox, minerPanel, menuStrip1 });
            MainMenuStrip = menuStrip1;
            Name = "Form1";
            Text = "miner";
            FormClosing += Form1_FormClosing;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
