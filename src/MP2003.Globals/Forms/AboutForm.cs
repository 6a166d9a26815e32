/*
 * Shows a fixed dialog with the name passed to Execute and the version of the assembly that
 * contains AboutForm; OK closes it by a click, Enter or Esc.
 */
using System.Drawing;
using System.Windows.Forms;

namespace QuaneRen.MP2003.Globals.Forms
{
    /// <summary>
    /// The program's name and the version of its assembly.
    /// </summary>
    public class AboutForm : Form
    {
        private Label lblAppName;
        private Label lblVersion;
        private Button btnOK;

        public AboutForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            lblAppName = new Label();
            lblVersion = new Label();
            btnOK = new Button();
            SuspendLayout();

            lblAppName.Font = new Font(Font.FontFamily, 12F, FontStyle.Bold);
            lblAppName.Location = new Point(12, 15);
            lblAppName.Size = new Size(296, 25);
            lblAppName.TextAlign = ContentAlignment.MiddleCenter;

            lblVersion.Location = new Point(12, 45);
            lblVersion.Size = new Size(296, 20);
            lblVersion.TextAlign = ContentAlignment.MiddleCenter;

            btnOK.DialogResult = DialogResult.OK;
            btnOK.Location = new Point(122, 80);
            btnOK.Size = new Size(75, 25);
            btnOK.Text = "ОК";

            AcceptButton = btnOK;
            CancelButton = btnOK;
            ClientSize = new Size(320, 117);
            Controls.AddRange(new Control[] { lblAppName, lblVersion, btnOK });
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "О программе";
            ResumeLayout(false);
        }

        public void Execute(string appName)
        {
            lblAppName.Text = appName;
            lblVersion.Text = "Версия " + typeof(AboutForm).Assembly.GetName().Version;
            ShowDialog();
        }
    }
}
