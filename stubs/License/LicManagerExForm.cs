// Stand-in for a licence server that always refuses: the licence manager lists no licence and
// offers no way to enter or make one.

using System.Drawing;
using System.Windows.Forms;

namespace QuaneRen.Globals.Forms
{
    public class LicManagerExForm : Form
    {
        private ListView lvLicenses;
        private Label lblInfo;
        private Button btnClose;

        public LicManagerExForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            lvLicenses = new ListView();
            lblInfo = new Label();
            btnClose = new Button();
            SuspendLayout();

            lvLicenses.Columns.Add("Продукт", 200);
            lvLicenses.Columns.Add("Действует до", 150);
            lvLicenses.Location = new Point(12, 12);
            lvLicenses.Size = new Size(376, 120);
            lvLicenses.View = View.Details;

            lblInfo.Location = new Point(12, 140);
            lblInfo.Size = new Size(376, 20);
            lblInfo.Text = "Лицензии не установлены.";

            btnClose.DialogResult = DialogResult.Cancel;
            btnClose.Location = new Point(313, 168);
            btnClose.Size = new Size(75, 25);
            btnClose.Text = "Закрыть";

            AcceptButton = btnClose;
            CancelButton = btnClose;
            ClientSize = new Size(400, 205);
            Controls.AddRange(new Control[] { lvLicenses, lblInfo, btnClose });
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Менеджер лицензий";
            ResumeLayout(false);
        }

        public void Execute()
        {
            ShowDialog();
        }
    }
}
