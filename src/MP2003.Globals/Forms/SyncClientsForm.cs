/*
 * Fills a checkbox ListView from a DataTable, one item per row, keeps the row in the item's Tag
 * and writes each tick back to that row. The table changes as the user clicks, so the edits are
 * already in it whatever Execute returns, and closing the form does not undo them.
 */
using System;
using System.Data;
using System.Windows.Forms;
using QuaneRen.MP2003.DataServer;

namespace QuaneRen.MP2003.Globals.Forms
{
    /// <summary>
    /// The choice of scheduled clients to sync now: a tick per client, written straight into the
    /// table's IsActive column as 1 or 0.
    /// </summary>
    public class SyncClientsForm : Form
    {
        private readonly ListView ctlClients = new ListView();

        public SyncClientsForm()
        {
            Label lblClients = new Label();
            lblClients.Text = "Отметьте клиентов для синхронизации:";
            lblClients.SetBounds(12, 9, 460, 20);

            ctlClients.SetBounds(12, 32, 460, 220);
            ctlClients.View = View.Details;
            ctlClients.CheckBoxes = true;
            ctlClients.FullRowSelect = true;
            ctlClients.Columns.Add("Клиент", 170);
            ctlClients.Columns.Add("Подключение", 180);
            ctlClients.Columns.Add("Канал", 85);
            ctlClients.ItemChecked += new ItemCheckedEventHandler(ctlClients_ItemChecked);

            Controls.AddRange(new Control[] { lblClients, ctlClients });
            DialogLayout.Setup(this, "Синхронизация клиентов", 484, 299, null);
        }

        /// <summary>
        /// The scheduled clients (EntryName, ConnParam, ChannelType, IsActive as int), edited in
        /// place.
        /// </summary>
        public DataTable ClientsList
        {
            set
            {
                // Setting the list replaces all items, so the same form can be filled again; a
                // null table throws.
                ctlClients.Items.Clear();
                foreach (DataRow row in value.Rows)
                {
                    // An EntryName or ConnParam holding DBNull shows as empty text, because
                    // Convert.ToString returns an empty string for it; ChannelType passes through
                    // GetChannelName first.
                    ListViewItem item = new ListViewItem(new string[] {
                        Convert.ToString(row[SyncConst.ScheduledClients.EntryName]),
                        Convert.ToString(row[SyncConst.ScheduledClients.ConnParam]),
                        Convert.ToString(ScheduledClientsColumn.GetChannelName(row[SyncConst.ScheduledClients.ChannelType])) });
                    item.Tag = row;
                    // Convert.ToBoolean reads any non-zero number as ticked; a DBNull cell throws
                    // InvalidCastException.
                    item.Checked = Convert.ToBoolean(row[SyncConst.ScheduledClients.IsActive]);
                    ctlClients.Items.Add(item);
                }
            }
        }

        public DialogResult Execute()
        {
            return ShowDialog();
        }

        /// <summary>
        /// Each tick change is stored at once as 1 or 0, the int form that the IsActive column
        /// holds.
        /// </summary>
        private void ctlClients_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            ((DataRow)e.Item.Tag)[SyncConst.ScheduledClients.IsActive] = e.Item.Checked ? 1 : 0;
        }
    }
}
