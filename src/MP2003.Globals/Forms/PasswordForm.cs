/*
 * Holds the password check shared by the program's dialogs: PasswordForm asks once at a modal
 * prompt, and LockForm also uses its CheckPassword. OK has no DialogResult of its own, so every
 * click runs the check and only a match closes the dialog, while Cancel closes at once.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuaneRen.MP2003.Globals.Forms
{
    /// <summary>
    /// Asks for the program's password. Execute returns OK once the typed text equals the password
    /// (an empty password is typed as nothing), Cancel when the user gives up.
    /// </summary>
    public class PasswordForm : Form
    {
        private Label lblPassword;
        private TextBox txtPassword;
        private Label lblError;
        private Button btnOK;
        private Button btnCancel;
        private string password;

        public PasswordForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            lblPassword = new Label();
            txtPassword = new TextBox();
            lblError = new Label();
            btnOK = new Button();
            btnCancel = new Button();
            SuspendLayout();

            lblPassword.AutoSize = true;
            lblPassword.Location = new Point(12, 15);
            lblPassword.Text = "Введите пароль:";

            txtPassword.Location = new Point(12, 35);
            txtPassword.Size = new Size(296, 20);
            txtPassword.PasswordChar = '*';

            lblError.ForeColor = Color.Red;
            lblError.Location = new Point(12, 62);
            lblError.Size = new Size(296, 20);

            btnOK.Location = new Point(152, 90);
            btnOK.Size = new Size(75, 25);
            btnOK.Text = "ОК";
            btnOK.Click += new EventHandler(btnOK_Click);

            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(233, 90);
            btnCancel.Size = new Size(75, 25);
            btnCancel.Text = "Отмена";

            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(320, 127);
            Controls.AddRange(new Control[] { lblPassword, txtPassword, lblError, btnOK, btnCancel });
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ResumeLayout(false);
            PerformLayout();
        }

        public DialogResult Execute(string caption, string password)
        {
            Text = caption;
            this.password = password;
            return ShowDialog();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (CheckPassword(txtPassword, lblError, password))
                DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// True when the typed text equals the password; otherwise shows the error and selects the
        /// text for another try.
        /// </summary>
        internal static bool CheckPassword(TextBox txtPassword, Label lblError, string password)
        {
            // Plain string equality: case counts and nothing is trimmed, so a trailing space makes
            // the check fail.
            if (txtPassword.Text == password)
                return true;
            lblError.Text = "Неверный пароль. Повторите ввод.";
            // Selecting the text lets the next typing replace the wrong attempt.
            txtPassword.SelectAll();
            txtPassword.Focus();
            return false;
        }
    }
}
