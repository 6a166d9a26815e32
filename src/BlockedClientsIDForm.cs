using System;
using System.Drawing;
using System.Windows.Forms;
using QuaneRen.Globals.Forms;
using QuaneRen.MP2003.Globals;

namespace QuaneRen.MP2003.DataServer
{
    /// <summary>
    /// One blocked client: its ID, its sales area and what is blocked.
    /// </summary>
    public class BlockedClientsIDForm : Form
    {
        private readonly TextBox ctlClientID = new TextBox();
        private readonly TextBox ctlSAreaID = new TextBox();
        private readonly CheckBox ctlClientWorkBlocked = new CheckBox();
        private readonly CheckBox ctlClientSyncBlocked = new CheckBox();

        public BlockedClientsIDForm()
        {
            Label lblClientID = new Label();
            lblClientID.Text = "Код системы:";
            lblClientID.SetBounds(12, 15, 130, 20);
            ctlClientID.SetBounds(150, 12, 100, 20);

            Label lblSAreaID = new Label();
            lblSAreaID.Text = "Код торгового зала:";
            lblSAreaID.SetBounds(12, 41, 130, 20);
            ctlSAreaID.SetBounds(150, 38, 100, 20);

            GroupBox groupBox = new GroupBox();
            groupBox.Text = "Блокировка";
            groupBox.SetBounds(12, 68, 280, 68);
            ctlClientWorkBlocked.Text = "Блокировать работу";
            ctlClientWorkBlocked.SetBounds(12, 18, 260, 20);
            ctlClientSyncBlocked.Text = "Блокировать синхронизацию";
            ctlClientSyncBlocked.SetBounds(12, 42, 260, 20);
            groupBox.Controls.Add(ctlClientWorkBlocked);
            groupBox.Controls.Add(ctlClientSyncBlocked);

            Button btnOk = new Button();
            btnOk.Text = "OK";
            btnOk.SetBounds(136, 148, 75, 23);
            btnOk.Click += new EventHandler(btnOk_Click);
            Button btnCancel = new Button();
            btnCancel.Text = "Отмена";
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.SetBounds(217, 148, 75, 23);

            Controls.AddRange(new Control[] { lblClientID, ctlClientID, lblSAreaID, ctlSAreaID, groupBox, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new Size(304, 183);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
        }

        public int ClientID
        {
            get { return int.Parse(ctlClientID.Text); }
            set { ctlClientID.Text = value.ToString(); }
        }

        public int SAreaID
        {
            get { return int.Parse(ctlSAreaID.Text); }
            set { ctlSAreaID.Text = value.ToString(); }
        }

        public BlockType ClientBlockType
        {
            get
            {
                BlockType result = BlockType.Unblock;
                if (ctlClientWorkBlocked.Checked)
                    result |= BlockType.Work;
                if (ctlClientSyncBlocked.Checked)
                    result |= BlockType.Sync;
                return result;
            }
            set
            {
                ctlClientWorkBlocked.Checked = (value & BlockType.Work) == BlockType.Work;
                ctlClientSyncBlocked.Checked = (value & BlockType.Sync) == BlockType.Sync;
            }
        }

        public DialogResult Execute(string caption)
        {
            Text = caption;
            return ShowDialog();
        }

        /// <summary>
        /// Closes with OK only when both codes are numbers.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            int value;
            if (!int.TryParse(ctlClientID.Text, out value))
            {
                MPMessage.ShowWarning(CultureStrings.InvalidSyncLogSystemID);
                ctlClientID.Focus();
                return;
            }
            if (!int.TryParse(ctlSAreaID.Text, out value))
            {
                MPMessage.ShowWarning(CultureStrings.InvalidSyncLogSArea);
                ctlSAreaID.Focus();
                return;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
