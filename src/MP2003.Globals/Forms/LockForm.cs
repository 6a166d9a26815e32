/*
 * Lock stores the password, fits a borderless window over the owner and shows it, and handlers on
 * the owner keep it over the owner's bounds and in front while locked. A correct password clears
 * the lock, hides the form and raises Unlocked. The same instance can be locked again later.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuaneRen.MP2003.Globals.Forms
{
    /// <summary>
    /// Covers the owner window until the lock password is typed. It follows the owner's bounds
    /// and cannot be closed by the user while locked.
    /// </summary>
    public class LockForm : Form
    {
        private Panel panel;
        private Label lblAppName;
        private Label lblInfo;
        private TextBox txtPassword;
        private Button btnUnlock;
        private Label lblError;
        private string password;
        private bool isLocked;

        public event EventHandler Unlocked;

        public LockForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            panel = new Panel();
            lblAppName = new Label();
            lblInfo = new Label();
            txtPassword = new TextBox();
            btnUnlock = new Button();
            lblError = new Label();
            panel.SuspendLayout();
            SuspendLayout();

            lblAppName.Font = new Font(Font.FontFamily, 12F, FontStyle.Bold);
            lblAppName.Location = new Point(10, 10);
            lblAppName.Size = new Size(340, 25);
            lblAppName.TextAlign = ContentAlignment.MiddleCenter;

            lblInfo.Location = new Point(10, 42);
            lblInfo.Size = new Size(340, 32);
            lblInfo.Text = "Программа заблокирована. Для продолжения работы введите пароль:";

            txtPassword.Location = new Point(10, 80);
            txtPassword.Size = new Size(216, 20);
            txtPassword.PasswordChar = '*';

            btnUnlock.Location = new Point(232, 78);
            btnUnlock.Size = new Size(118, 25);
            btnUnlock.Text = "Разблокировать";
            btnUnlock.Click += new EventHandler(btnUnlock_Click);

            lblError.ForeColor = Color.Red;
            lblError.Location = new Point(10, 110);
            lblError.Size = new Size(340, 20);

            // With no anchor the panel keeps to the middle of the window as it is resized.
            panel.Anchor = AnchorStyles.None;
            panel.BackColor = SystemColors.Control;
            panel.BorderStyle = BorderStyle.FixedSingle;
            panel.Controls.AddRange(new Control[] { lblAppName, lblInfo, txtPassword, btnUnlock, lblError });
            panel.Location = new Point(120, 105);
            panel.Size = new Size(360, 140);

            AcceptButton = btnUnlock;
            BackColor = SystemColors.AppWorkspace;
            ClientSize = new Size(600, 350);
            Controls.Add(panel);
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            panel.ResumeLayout(false);
            panel.PerformLayout();
            ResumeLayout(false);
        }

        public bool IsLocked
        {
            get { return isLocked; }
        }

        public void Lock(Form owner, string appName, string password)
        {
            this.password = password;
            lblAppName.Text = appName;
            lblError.Text = "";
            txtPassword.Text = "";
            // Handlers are attached only when the owner changes, so locking the same owner again
            // does not add a second set.
            if (Owner != owner)
            {
                Owner = owner;
                owner.LocationChanged += new EventHandler(OnOwnerMoved);
                owner.SizeChanged += new EventHandler(OnOwnerMoved);
                owner.Activated += new EventHandler(OnOwnerActivated);
            }
            Bounds = owner.Bounds;
            isLocked = true;
            Show();
            Activate();
            txtPassword.Focus();
        }

        private void OnOwnerMoved(object sender, EventArgs e)
        {
            // The bounds of a minimized owner are skipped; restoring it fires SizeChanged, which
            // copies the restored bounds.
            if (isLocked && Owner.WindowState != FormWindowState.Minimized)
                Bounds = Owner.Bounds;
        }

        /// <summary>
        /// Where no window manager keeps an owned window above its owner, the cover is raised
        /// again whenever the owner comes to the front.
        /// </summary>
        private void OnOwnerActivated(object sender, EventArgs e)
        {
            // BeginInvoke defers Activate until the owner's Activated handling has returned.
            if (isLocked && Visible)
                BeginInvoke(new MethodInvoker(Activate));
        }

        private void btnUnlock_Click(object sender, EventArgs e)
        {
            if (!PasswordForm.CheckPassword(txtPassword, lblError, password))
                return;
            // isLocked is cleared before Hide, so the owner's handlers stop resizing and
            // reactivating the cover.
            isLocked = false;
            txtPassword.Text = "";
            Hide();
            if (Unlocked != null) Unlocked(this, EventArgs.Empty);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Only closes started by the user are refused; closing from code, or by the
            // application or Windows shutting down, goes ahead.
            if (isLocked && e.CloseReason == CloseReason.UserClosing) e.Cancel = true;
            base.OnFormClosing(e);
        }
    }
}
