using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using QuaneRen.Globals;
using QuaneRen.MP2003.DataProviders;

namespace QuaneRen.MP2003.Globals.Forms
{
    /// <summary>
    /// Reconnects the local base on a worker thread: Close, then Open(null), tried at once and
    /// then every RetryPause ms until it succeeds or the attempts are used up (0 attempts means
    /// DefaultAttempts). Giving up, or the user's abort in the window (shown only when not silent),
    /// raises ReconnectAborted on the worker thread.
    /// </summary>
    public class ReconnectForm : Form
    {
        public delegate void ReconnectAbortedEventHandler(object sender, EventArgs args);

        public event ReconnectAbortedEventHandler ReconnectAborted;

        private const int DefaultAttempts = 10;
        private const int RetryPause = 5000;

        private Label lblStatus;
        private Button btnAbort;
        private readonly ManualResetEvent abortEvent = new ManualResetEvent(false);
        private volatile bool isRunning;
        private IMPDataBase db;
        private int attempts;
        private bool silent;

        public ReconnectForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            lblStatus = new Label();
            btnAbort = new Button();
            SuspendLayout();

            lblStatus.Location = new Point(12, 12);
            lblStatus.Size = new Size(336, 40);
            lblStatus.TextAlign = ContentAlignment.MiddleCenter;

            btnAbort.Location = new Point(142, 60);
            btnAbort.Size = new Size(75, 25);
            btnAbort.Text = "Прервать";
            btnAbort.Click += new EventHandler(btnAbort_Click);

            // Caption, control box and border come before ClientSize: without a control box the title bar
            // exists only with a text, and Mono keeps the outer size when it appears.
            Text = "Переподключение к базе данных";
            ControlBox = false;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ClientSize = new Size(360, 97);
            Controls.Add(lblStatus);
            Controls.Add(btnAbort);
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
        }

        public bool IsRunning
        {
            get { return isRunning; }
        }

        public void Execute(IMPDataBase db, int attempts, Form owner, bool silent)
        {
            this.db = db;
            this.attempts = attempts > 0 ? attempts : DefaultAttempts;
            this.silent = silent;
            abortEvent.Reset();
            isRunning = true;
            if (!silent)
            {
                btnAbort.Enabled = true;
                lblStatus.Text = "";
                if (!Visible) Show(owner);
            }
            Thread thread = new Thread(new ThreadStart(Reconnect));
            thread.IsBackground = true;
            thread.Start();
        }

        private void Reconnect()
        {
            bool connected = false;
            for (int attempt = 1; ; attempt++)
            {
                ShowStatus(string.Format("Подключение к базе данных: попытка {0} из {1}...", attempt, attempts));
                try
                {
                    db.Close();
                    db.Open(null);
                    connected = true;
                    break;
                }
                catch (Exception e)
                {
                    Log.Write(e, this);
                }
                if (attempt >= attempts || abortEvent.WaitOne(RetryPause)) break;
            }
            if (!silent) BeginInvoke(new MethodInvoker(Hide));
            isRunning = false;
            if (!connected && ReconnectAborted != null) ReconnectAborted(this, EventArgs.Empty);
        }

        private void ShowStatus(string text)
        {
            if (!silent) BeginInvoke((MethodInvoker)delegate { lblStatus.Text = text; });
        }

        private void btnAbort_Click(object sender, EventArgs e)
        {
            btnAbort.Enabled = false;
            lblStatus.Text = "Переподключение прерывается...";
            abortEvent.Set();
        }
    }
}
