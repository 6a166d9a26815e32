/*
 * A modal dialog that checks the typed current password against the one passed to Execute and the
 * new password against its confirmation, closing with OK only when both match; the caller then
 * reads the result from Password.
 */
using System;
using System.Windows.Forms;
using QuaneRen.Globals.Forms;

namespace QuaneRen.MP2003.DataServer
{
    /// <summary>
    /// Sets, changes or clears the password that locks the program. A set password must be typed
    /// first; the new one is typed twice; an empty new password clears it.
    /// </summary>
    internal class LockParamForm : Form
    {
        private TextBox ctlCurrent;
        private TextBox ctlNew;
        private TextBox ctlConfirm;
        /// <summary>
        /// The password in force, compared exactly as typed, case included.
        /// </summary>
        private string currentPassword;

        internal LockParamForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            DialogLayout.AddLabel(this, "Текущий пароль:", 10, 12);
            ctlCurrent = AddPasswordBox(12);
            DialogLayout.AddLabel(this, "Новый пароль:", 10, 42);
            ctlNew = AddPasswordBox(42);
            DialogLayout.AddLabel(this, "Подтверждение:", 10, 72);
            ctlConfirm = AddPasswordBox(72);
            DialogLayout.AddLabel(this, "Пустой новый пароль снимает пароль блокировки.", 10, 100);
            DialogLayout.Setup(this, "Пароль блокировки", 340, 170, btnOk_Click);
        }

        private TextBox AddPasswordBox(int y)
        {
            TextBox box = DialogLayout.Add(this, new TextBox(), 150, y, 180, 0);
            box.PasswordChar = '*';
            return box;
        }

        internal DialogResult Execute(string currentPassword)
        {
            this.currentPassword = currentPassword;
            // With no password set, the current box is disabled and stays empty, which matches the
            // empty current password in the check; a null argument throws here.
            ctlCurrent.Enabled = currentPassword.Length > 0;
            return ShowDialog();
        }

        internal string Password
        {
            get { return ctlNew.Text; }
        }

        /// <summary>
        /// The checks run in order, current password first, and only when both pass is DialogResult
        /// set to OK, which closes the modal dialog; a failure leaves it open with focus on the box
        /// to retype.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            if (ctlCurrent.Text != currentPassword)
            {
                MPMessage.ShowWarning("Текущий пароль введён неверно.");
                ctlCurrent.Focus();
            }
            else if (ctlNew.Text != ctlConfirm.Text)
            {
                MPMessage.ShowWarning("Новый пароль и подтверждение не совпадают.");
                ctlConfirm.Focus();
            }
            else
                DialogResult = DialogResult.OK;
        }
    }
}
