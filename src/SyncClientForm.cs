/*
 * A modal dialog that edits one scheduled sync client. InitializeComponent lays out the labelled
 * fields through DialogLayout and hands it btnOk_Click as the OK handler. Callers set the four
 * properties, call Excecute, and read the properties back when it returns OK. The text getters
 * trim their values, and the channel property maps between the combo's index and
 * ScheduledClientsColumn.Channels, so the combo's items, filled from ChannelNames, must stay in
 * the same order as that array.
 */
using System;
using System.Windows.Forms;
using QuaneRen.Globals.Forms;
using QuaneRen.MP2003.Globals;

namespace QuaneRen.MP2003.DataServer
{
    /// <summary>
    /// One client of the scheduled sync: its name, channel, connection parameter and the flag
    /// that it takes part in the sync.
    /// </summary>
    internal class SyncClientForm : Form
    {
        private TextBox ctlEntryName;
        private ComboBox ctlChannelType;
        private TextBox ctlConnParam;
        private CheckBox ctlActive;

        internal SyncClientForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            DialogLayout.AddLabel(this, "Имя клиента:", 10, 12);
            ctlEntryName = DialogLayout.Add(this, new TextBox(), 170, 12, 220, 0);
            ctlEntryName.MaxLength = 100;
            DialogLayout.AddLabel(this, "Тип соединения:", 10, 42);
            ctlChannelType = DialogLayout.Add(this, new ComboBox(), 170, 42, 150, 0);
            ctlChannelType.DropDownStyle = ComboBoxStyle.DropDownList;
            ctlChannelType.Items.AddRange(ScheduledClientsColumn.ChannelNames);
            ctlChannelType.SelectedIndex = 0;
            DialogLayout.AddLabel(this, "Параметры соединения:", 10, 72);
            ctlConnParam = DialogLayout.Add(this, new TextBox(), 170, 72, 220, 0);
            ctlConnParam.MaxLength = 255;
            ctlActive = DialogLayout.Add(this, new CheckBox(), 170, 102, 220, 0);
            ctlActive.Text = "Синхронизировать клиента";
            ctlActive.Checked = true;
            DialogLayout.Setup(this, "Клиент синхронизации", 400, 176, btnOk_Click);
        }

        internal string EntryName
        {
            get { return ctlEntryName.Text.Trim(); }
            set { ctlEntryName.Text = value; }
        }

        internal string ConnParam
        {
            get { return ctlConnParam.Text.Trim(); }
            set { ctlConnParam.Text = value; }
        }

        internal ChannelType ClientChannelType
        {
            get { return ScheduledClientsColumn.Channels[ctlChannelType.SelectedIndex]; }
            // A value missing from Channels gives an index of -1, and setting SelectedIndex to -1
            // leaves the combo with nothing selected.
            set { ctlChannelType.SelectedIndex = Array.IndexOf(ScheduledClientsColumn.Channels, value); }
        }

        internal bool Active
        {
            get { return ctlActive.Checked; }
            set { ctlActive.Checked = value; }
        }

        internal DialogResult Excecute()
        {
            return ShowDialog();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // The name is checked after trimming, so a name of only spaces counts as empty.
            // Returning before DialogResult is set to OK leaves the modal dialog open so the user
            // can correct the name.
            if (EntryName.Length == 0)
            {
                MPMessage.ShowWarning("Введите имя клиента.");
                ctlEntryName.Focus();
                return;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
