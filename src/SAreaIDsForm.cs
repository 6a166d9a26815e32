/*
 * Edits a delimited string of sales-area codes as a list. Execute splits the string on
 * DBConst.SAreaDelimiter and drops blank pieces; SalesAreas joins the list back in its current
 * order. Enter and Leave on the new-code box swap AcceptButton, so pressing Enter there adds a
 * code instead of closing the dialog.
 */
using System;
using System.Windows.Forms;
using QuaneRen.Globals.Forms;
using QuaneRen.MP2003.Globals;

namespace QuaneRen.MP2003.DataServer
{
    /// <summary>
    /// The list of sales-area codes that the data server serves.
    /// </summary>
    internal class SAreaIDsForm : Form
    {
        private ListBox lstSAreas;
        private TextBox ctlNewSArea;
        private Button btnAdd;
        private Button btnOk;

        internal SAreaIDsForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            DialogLayout.AddLabel(this, "Коды торговых залов:", 10, 7);
            lstSAreas = DialogLayout.Add(this, new ListBox(), 10, 30, 180, 160);
            DialogLayout.AddLabel(this, "Новый код:", 200, 30);
            ctlNewSArea = DialogLayout.Add(this, new TextBox(), 200, 53, 100, 0);
            ctlNewSArea.MaxLength = 9;
            ctlNewSArea.Enter += delegate { AcceptButton = btnAdd; };
            ctlNewSArea.Leave += delegate { AcceptButton = btnOk; };
            btnAdd = DialogLayout.AddButton(this, "Добавить", 200, 82, 100, btnAdd_Click);
            DialogLayout.AddButton(this, "Удалить", 200, 112, 100, btnDel_Click);
            DialogLayout.Setup(this, "Торговые залы", 310, 236, null);
            btnOk = (Button)AcceptButton;
        }

        internal DialogResult Execute(string salesAreas)
        {
            lstSAreas.Items.Clear();
            foreach (string code in salesAreas.Split(DBConst.SAreaDelimiter))
            {
                if (code.Trim().Length > 0)
                    lstSAreas.Items.Add(code.Trim());
            }
            return ShowDialog();
        }

        internal string SalesAreas
        {
            get
            {
                string[] codes = new string[lstSAreas.Items.Count];
                lstSAreas.Items.CopyTo(codes, 0);
                return string.Join(DBConst.SAreaDelimiter.ToString(), codes);
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            uint code;
            // Only non-negative integers pass, and they are stored in uint's own text form, so
            // "007" becomes "7" before the duplicate check.
            if (!uint.TryParse(ctlNewSArea.Text.Trim(), out code))
            {
                MPMessage.ShowWarning("Код торгового зала должен быть целым неотрицательным числом.");
                ctlNewSArea.Focus();
                return;
            }
            if (lstSAreas.Items.Contains(code.ToString()))
            {
                MPMessage.ShowWarning("Торговый зал " + code + " уже есть в списке.");
                return;
            }
            lstSAreas.SelectedIndex = lstSAreas.Items.Add(code.ToString());
            ctlNewSArea.Clear();
            ctlNewSArea.Focus();
        }

        private void btnDel_Click(object sender, EventArgs e)
        {
            int index = lstSAreas.SelectedIndex;
            if (index < 0)
                return;
            lstSAreas.Items.RemoveAt(index);
            // The next item takes the removed one's place, or the new last item when the end was
            // removed; the index is -1 once the list is empty.
            lstSAreas.SelectedIndex = Math.Min(index, lstSAreas.Items.Count - 1);
        }
    }
}
