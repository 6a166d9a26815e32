using System.Drawing;
using System.Windows.Forms;

namespace QuaneRen.MP2003.Globals.Forms
{
    /// <summary>
    /// A modeless "please wait" window. Init sets its text and marks it in use; the owner shows
    /// and hides it with its own window state; UnInit hides it for good.
    /// </summary>
    public class InfoForm : Form
    {
        private Label lblText;
        private bool initialized;

        public InfoForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            lblText = new Label();
            SuspendLayout();

            lblText.Dock = DockStyle.Fill;
            lblText.TextAlign = ContentAlignment.MiddleCenter;

            // Caption, control box and border come before ClientSize: without a control box the title bar
            // exists only with a text, and Mono keeps the outer size when it appears.
            Text = "Подождите...";
            ControlBox = false;
            FormBorderStyle = FormBorderStyle.FixedSingle;
            ClientSize = new Size(360, 80);
            Controls.Add(lblText);
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            ResumeLayout(false);
        }

        public bool Initialized
        {
            get { return initialized; }
        }

        public void Init(string text)
        {
            lblText.Text = text;
            initialized = true;
        }

        public void UnInit()
        {
            initialized = false;
            Hide();
        }

        /// <summary>
        /// Shows the window in the middle of the owner; does nothing while it is shown already.
        /// </summary>
        public new void Show(IWin32Window owner)
        {
            if (Visible) return;
            Form ownerForm = owner as Form;
            if (ownerForm != null)
            {
                Rectangle bounds = ownerForm.Bounds;
                Location = new Point(bounds.Left + (bounds.Width - Width) / 2,
                    bounds.Top + (bounds.Height - Height) / 2);
            }
            base.Show(owner);
            Refresh();
        }
    }
}
