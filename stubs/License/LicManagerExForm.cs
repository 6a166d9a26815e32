// Stand-in for a licence server that always refuses: the licence manager lists no licence and
// offers no way to enter or make one.

using System.Drawing;
using System.Windows.Forms;
using QuaneRen.MP2003.DataServer;

namespace QuaneRen.Globals.Forms
{
    public class LicManagerExForm : Form
    {
        private ListView lvLicenses;
        private Label lblInfo;

        public LicManagerExForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            lvLicenses = new ListView();
            lblInfo = new Label();
            SuspendLayout();

            lvLicenses.Columns.Add("Продукт", 200);
            lvLicenses.Columns.Add("Действует до", 150);
            lvLicenses.Location = new Point(12, 12);
            lvLicenses.Size = new Size(376, 120);
            lvLicenses.View = View.Details;

            lblInfo.Location = new Point(12, 140);
            lblInfo.Size = new Size(376, 20);
            lblInfo.Text = "Лицензии не установлены.";

            Controls.AddRange(new Control[] { lvLicenses, lblInfo });
            DialogLayout.Setup(this, "Менеджер лицензий", 400, 205, null);
            ResumeLayout(false);
        }

        public void Execute()
        {
            ShowDialog();
        }
    }
}
