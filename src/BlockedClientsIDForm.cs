/*
 * A modal dialog that edits one blocked-client entry: a system code, a sales-area code and the
 * block type. The two block boxes are borrowed from a hidden BlockedClientsAllForm, so
 * ClientBlockType is read and written through that form while the boxes sit in this dialog's
 * group. Callers set the three properties, call Execute and read them back only after it returns
 * OK, because only then have both codes passed validation.
 */
using System;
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
        /// <summary>
        /// Not shown by this class; it supplies the two block-type boxes and the ClientBlockType
        /// logic that reads and sets them.
        /// </summary>
        private readonly BlockedClientsAllForm blockTypeForm = new BlockedClientsAllForm();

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
            // The boxes of BlockedClientsAllForm, whose ClientBlockType reads and sets them.
            Control ctlClientWorkBlocked = blockTypeForm.Controls["ctlClientWorkBlocked"];
            ctlClientWorkBlocked.SetBounds(12, 18, 260, 20);
            Control ctlClientSyncBlocked = blockTypeForm.Controls["ctlClientSyncBlocked"];
            ctlClientSyncBlocked.SetBounds(12, 42, 260, 20);
            // Adding a control to another parent removes it from blockTypeForm's collection, so
            // the boxes show only here.
            groupBox.Controls.Add(ctlClientWorkBlocked);
            groupBox.Controls.Add(ctlClientSyncBlocked);

            Controls.AddRange(new Control[] { lblClientID, ctlClientID, lblSAreaID, ctlSAreaID, groupBox });
            DialogLayout.Setup(this, "", 304, 183, btnOk_Click);
        }

        public int ClientID
        {
            // int.Parse throws FormatException on text that is not a whole number, so read this
            // only after Execute returned OK.
            get { return int.Parse(ctlClientID.Text); }
            set { ctlClientID.Text = value.ToString(); }
        }

        public int SAreaID
        {
            // Same rule as ClientID: valid only after the dialog closed with OK.
            get { return int.Parse(ctlSAreaID.Text); }
            set { ctlSAreaID.Text = value.ToString(); }
        }

        public BlockType ClientBlockType
        {
            get { return blockTypeForm.ClientBlockType; }
            set { blockTypeForm.ClientBlockType = value; }
        }

        public DialogResult Execute(string caption)
        {
            Text = caption;
            // Blocks until the dialog closes and returns the result it closed with.
            return ShowDialog();
        }

        /// <summary>
        /// Closes with OK only when both codes are numbers.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            int value;
            // The parsed value is thrown away; parsing only checks the text. The first bad box
            // gets the warning and the focus, and the dialog stays open.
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
            // Setting DialogResult on a modal form closes it, so Execute returns OK.
            DialogResult = DialogResult.OK;
        }
    }
}
