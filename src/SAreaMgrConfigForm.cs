/*
 * Edits the actions of the sales-area manager and each action's fields. Execute copies both tables
 * and loads the actions into a checked list, where the check mark mirrors IsActive. The selected
 * action decides which fields ShowFields lists. Every edit changes only the copies, which replace
 * the SAMgrAction and SAMgrActionFields tables only on OK; Cancel discards them. Fields belong to
 * an action by ActionID, so deleting an action also deletes its fields, and removed rows leave
 * their table instead of being marked deleted.
 */
using System;
using System.Data;
using System.Windows.Forms;
using QuaneRen.Globals.Forms;
using QuaneRen.MP2003.Globals;

namespace QuaneRen.MP2003.DataServer
{
    /// <summary>
    /// The actions of the sales-area manager and the fields of each action. The dialog edits
    /// copies of the two tables and hands them back on OK; a removed row leaves the table.
    /// </summary>
    internal class SAreaMgrConfigForm : Form
    {
        private CheckedListBox lstActions;
        private TextBox ctlActionName;
        private GroupBox groupFields;
        private ListView lstFields;
        private TextBox ctlFieldName;
        private TextBox ctlDirName;

        /// <summary>
        /// The tables handed in and handed back; they are replaced only when the dialog closes with
        /// OK.
        /// </summary>
        private DataTable actions;
        private DataTable fields;
        /// <summary>
        /// Working copies, valid only while Execute runs; every handler edits these.
        /// </summary>
        private DataTable editActions;
        private DataTable editFields;

        /// <summary>
        /// An action row in the list; the list shows its name.
        /// </summary>
        private class ActionItem
        {
            /// <summary>
            /// The row lives in editActions, so a rename or a change of the check mark goes
            /// straight into the working copy.
            /// </summary>
            internal readonly DataRow Row;

            internal ActionItem(DataRow row)
            {
                Row = row;
            }

            public override string ToString()
            {
                return (string)Row[SyncConst.SAMgrAction.ActionName];
            }
        }

        internal SAreaMgrConfigForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            GroupBox groupActions = DialogLayout.Add(this, new GroupBox(), 10, 8, 290, 272);
            groupActions.Text = "Действия (флажок - действие включено)";
            lstActions = DialogLayout.Add(groupActions, new CheckedListBox(), 10, 22, 270, 150);
            lstActions.CheckOnClick = true;
            lstActions.SelectedIndexChanged += lstActions_SelectedIndexChanged;
            lstActions.ItemCheck += lstActions_ItemCheck;
            DialogLayout.AddLabel(groupActions, "Название:", 10, 182);
            ctlActionName = DialogLayout.Add(groupActions, new TextBox(), 90, 182, 190, 0);
            ctlActionName.MaxLength = 100;
            DialogLayout.AddButton(groupActions, "Добавить", 10, 236, 80, btnAddAction_Click);
            DialogLayout.AddButton(groupActions, "Переименовать", 95, 236, 105, btnRenameAction_Click);
            DialogLayout.AddButton(groupActions, "Удалить", 205, 236, 75, btnDelAction_Click);

            groupFields = DialogLayout.Add(this, new GroupBox(), 310, 8, 320, 272);
            groupFields.Text = "Поля действия";
            lstFields = DialogLayout.Add(groupFields, new ListView(), 10, 22, 300, 150);
            lstFields.View = View.Details;
            lstFields.FullRowSelect = true;
            lstFields.HideSelection = false;
            lstFields.MultiSelect = false;
            lstFields.Columns.Add("Поле", 150, HorizontalAlignment.Left);
            lstFields.Columns.Add("Справочник", 125, HorizontalAlignment.Left);
            DialogLayout.AddLabel(groupFields, "Поле:", 10, 182);
            ctlFieldName = DialogLayout.Add(groupFields, new TextBox(), 100, 182, 210, 0);
            ctlFieldName.MaxLength = 100;
            DialogLayout.AddLabel(groupFields, "Справочник:", 10, 208);
            ctlDirName = DialogLayout.Add(groupFields, new TextBox(), 100, 208, 210, 0);
            ctlDirName.MaxLength = 50;
            DialogLayout.AddButton(groupFields, "Добавить", 100, 236, 100, btnAddField_Click);
            DialogLayout.AddButton(groupFields, "Удалить", 210, 236, 100, btnDelField_Click);

            DialogLayout.Setup(this, "Действия менеджера торговых залов", 640, 324, null);
        }

        internal DataTable SAMgrAction
        {
            get { return actions; }
            set { actions = value; }
        }

        internal DataTable SAMgrActionFields
        {
            get { return fields; }
            set { fields = value; }
        }

        internal DialogResult Execute()
        {
            // Both tables must be set before Execute; copying them means Cancel leaves the
            // caller's tables untouched.
            editActions = actions.Copy();
            editFields = fields.Copy();
            lstActions.Items.Clear();
            foreach (DataRow row in editActions.Rows)
                lstActions.Items.Add(new ActionItem(row), Convert.ToInt32(row[SyncConst.SAMgrAction.IsActive]) != 0);
            // Selecting the first action raises SelectedIndexChanged, which fills the fields. The
            // explicit ShowFields call also covers an empty list, where the index does not change.
            lstActions.SelectedIndex = lstActions.Items.Count > 0 ? 0 : -1;
            ShowFields();

            DialogResult res = ShowDialog();
            if (res == DialogResult.OK)
            {
                actions = editActions;
                fields = editFields;
            }
            return res;
        }

        private DataRow CurrentAction
        {
            get
            {
                ActionItem item = (ActionItem)lstActions.SelectedItem;
                return item == null ? null : item.Row;
            }
        }

        private void ShowFields()
        {
            DataRow action = CurrentAction;
            lstFields.Items.Clear();
            // With no action selected the fields group is disabled, so the field handlers always
            // see a non-null CurrentAction.
            groupFields.Enabled = action != null;
            ctlActionName.Text = action == null ? "" : (string)action[SyncConst.SAMgrAction.ActionName];
            if (action == null)
                return;
            foreach (DataRow row in editFields.Rows)
            {
                if (SameAction(row, action))
                {
                    ListViewItem item = lstFields.Items.Add((string)row[SyncConst.SAMgrActionFields.FieldName]);
                    item.SubItems.Add((string)row[SyncConst.SAMgrActionFields.DirName]);
                    item.Tag = row;
                }
            }
        }

        private static bool SameAction(DataRow field, DataRow action)
        {
            // Both IDs go through Convert.ToInt32, so the two tables may store ActionID in
            // different numeric types.
            return Convert.ToInt32(field[SyncConst.SAMgrActionFields.ActionID]) == Convert.ToInt32(action[SyncConst.SAMgrAction.ActionID]);
        }

        /// <summary>
        /// Gives the columns a new row leaves empty a value, so that no column holds DBNull.
        /// </summary>
        private static void FillEmpty(DataRow row)
        {
            // Executing only on new rows, this fills whatever the handlers did not set. Strings
            // get "", dates get the current time, and other types get 0 converted to the column
            // type, which is false for a bool.
            foreach (DataColumn column in row.Table.Columns)
            {
                if (row[column] != DBNull.Value)
                    continue;
                if (column.DataType == typeof(string))
                    row[column] = "";
                else if (column.DataType == typeof(DateTime))
                    row[column] = DateTime.Now;
                else
                    row[column] = Convert.ChangeType(0, column.DataType);
            }
        }

        /// <summary>
        /// On empty input the user has already been warned, and the returned "" tells the caller to
        /// stop.
        /// </summary>
        private string ReadText(TextBox box, string what)
        {
            string text = box.Text.Trim();
            if (text.Length == 0)
            {
                MPMessage.ShowWarning("Введите " + what + ".");
                box.Focus();
            }
            return text;
        }

        private void lstActions_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowFields();
        }

        /// <summary>
        /// ItemCheck fires before the check state changes, so the value written is taken from
        /// e.NewValue.
        /// </summary>
        private void lstActions_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            ((ActionItem)lstActions.Items[e.Index]).Row[SyncConst.SAMgrAction.IsActive] = e.NewValue == CheckState.Checked ? 1 : 0;
        }

        private void btnAddAction_Click(object sender, EventArgs e)
        {
            string name = ReadText(ctlActionName, "название действия");
            if (name.Length == 0)
                return;
            // The new ID is the largest one in the working table plus one: IDs 3 and 7 give 8, and
            // an empty table gives 1. Because deleting a row removes it, deleting the highest
            // action lets its ID be given out again.
            int id = 0;
            foreach (DataRow action in editActions.Rows)
                id = Math.Max(id, Convert.ToInt32(action[SyncConst.SAMgrAction.ActionID]));

            DataRow row = editActions.NewRow();
            row[SyncConst.SAMgrAction.ActionID] = id + 1;
            row[SyncConst.SAMgrAction.ActionName] = name;
            row[SyncConst.SAMgrAction.IsActive] = 1;
            row[SyncConst.DelFlagField] = 0;
            FillEmpty(row);
            editActions.Rows.Add(row);
            // Items.Add returns the new index. Selecting it raises SelectedIndexChanged, which
            // shows the new action's (empty) field list.
            lstActions.SelectedIndex = lstActions.Items.Add(new ActionItem(row), true);
        }

        private void btnRenameAction_Click(object sender, EventArgs e)
        {
            int index = lstActions.SelectedIndex;
            if (index < 0)
                return;
            string name = ReadText(ctlActionName, "название действия");
            if (name.Length == 0)
                return;
            ActionItem item = (ActionItem)lstActions.Items[index];
            item.Row[SyncConst.SAMgrAction.ActionName] = name;
            // Put the item in again, so the list shows the new name.
            bool active = lstActions.GetItemChecked(index);
            lstActions.Items.RemoveAt(index);
            lstActions.Items.Insert(index, item);
            lstActions.SetItemChecked(index, active);
            lstActions.SelectedIndex = index;
        }

        private void btnDelAction_Click(object sender, EventArgs e)
        {
            int index = lstActions.SelectedIndex;
            if (index < 0)
                return;
            DataRow action = CurrentAction;
            // Select() returns an array, which can be walked while rows are removed; removing rows
            // while enumerating Rows would throw.
            foreach (DataRow row in editFields.Select())
            {
                if (SameAction(row, action))
                    editFields.Rows.Remove(row);
            }
            editActions.Rows.Remove(action);
            lstActions.Items.RemoveAt(index);
            lstActions.SelectedIndex = Math.Min(index, lstActions.Items.Count - 1);
            ShowFields();
        }

        private void btnAddField_Click(object sender, EventArgs e)
        {
            // This cannot be null: the group that holds this button is disabled when no action is
            // selected.
            DataRow action = CurrentAction;
            string field = ReadText(ctlFieldName, "имя поля");
            if (field.Length == 0)
                return;
            string dir = ReadText(ctlDirName, "имя справочника");
            if (dir.Length == 0)
                return;
            foreach (DataRow row in editFields.Rows)
            {
                // The table's key ignores case, as a DataTable does by default.
                if (SameAction(row, action)
                    && string.Equals((string)row[SyncConst.SAMgrActionFields.FieldName], field, StringComparison.OrdinalIgnoreCase)
                    && string.Equals((string)row[SyncConst.SAMgrActionFields.DirName], dir, StringComparison.OrdinalIgnoreCase))
                {
                    MPMessage.ShowWarning("Это поле уже есть в действии.");
                    return;
                }
            }

            DataRow newRow = editFields.NewRow();
            // Linking the field by ActionID is what lets SameAction find it and lets a deleted
            // action take it along.
            newRow[SyncConst.SAMgrActionFields.ActionID] = action[SyncConst.SAMgrAction.ActionID];
            newRow[SyncConst.SAMgrActionFields.FieldName] = field;
            newRow[SyncConst.SAMgrActionFields.DirName] = dir;
            newRow[SyncConst.DelFlagField] = 0;
            FillEmpty(newRow);
            editFields.Rows.Add(newRow);
            ShowFields();
            ctlFieldName.Clear();
            ctlFieldName.Focus();
        }

        private void btnDelField_Click(object sender, EventArgs e)
        {
            if (lstFields.SelectedItems.Count == 0)
                return;
            // The Tag of each list item holds its row in editFields, set by ShowFields.
            editFields.Rows.Remove((DataRow)lstFields.SelectedItems[0].Tag);
            ShowFields();
        }
    }
}
