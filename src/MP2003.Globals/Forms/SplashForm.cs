using System.Drawing;
using System.Windows.Forms;

namespace QuaneRen.MP2003.Globals.Forms
{
    /// <summary>
    /// The start-up window: the program's name and the current stage. Execute shows it without
    /// waiting; the caller keeps working and closes it when done.
    /// </summary>
    public class SplashForm : Form
    {
        private Panel panel;
        private Label lblAppName;
        private Label lblStatus;

        public SplashForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            panel = new Panel();
            lblAppName = new Label();
            lblStatus = new Label();
            panel.SuspendLayout();
            SuspendLayout();

            lblAppName.Font = new Font(Font.FontFamily, 16F, FontStyle.Bold);
            lblAppName.Location = new Point(10, 30);
            lblAppName.Size = new Size(398, 40);
            lblAppName.TextAlign = ContentAlignment.MiddleCenter;

            lblStatus.Location = new Point(10, 100);
            lblStatus.Size = new Size(398, 40);
            lblStatus.TextAlign = ContentAlignment.MiddleCenter;

            panel.BorderStyle = BorderStyle.FixedSingle;
            panel.Dock = DockStyle.Fill;
            panel.Controls.Add(lblAppName);
            panel.Controls.Add(lblStatus);

            ClientSize = new Size(420, 170);
            Controls.Add(panel);
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            panel.ResumeLayout(false);
            ResumeLayout(false);
        }

        public void Execute(string appName)
        {
            Text = appName;
            lblAppName.Text = appName;
            Show();
            Refresh();
        }

        /// <summary>
        /// The stage shown under the name; painted at once, since the caller may block next.
        /// </summary>
        public string StatusText
        {
            set
            {
                lblStatus.Text = value;
                lblStatus.Refresh();
            }
        }
    }
}
