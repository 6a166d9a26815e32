/*
 * Shows a modal dialog for choosing a directory. Execute pre-fills the path box, the browse button
 * replaces its text with a folder picked in a FolderBrowserDialog, and Ok closes only when the box
 * is not blank. SelectedPath reads and writes the text box itself, so paths typed by hand are
 * returned as well.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace QuaneRen.MP2003.DataServer
{
	/// <summary>
	/// Summary description for FileDir.
	/// </summary>
	public class DirPath : System.Windows.Forms.Form
	{
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnBasePath;
        private System.Windows.Forms.TextBox ctlBasePath;
        private System.Windows.Forms.FolderBrowserDialog folderBrowser;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public DirPath()
		{
			//
			// Required for Designer support
			//
			InitializeComponent();
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DirPath));
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.ctlBasePath = new System.Windows.Forms.TextBox();
			this.btnBasePath = new System.Windows.Forms.Button();
			this.folderBrowser = new System.Windows.Forms.FolderBrowserDialog();
			this.SuspendLayout();
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.Name = "btnCancel";
			// 
			// btnOk
			// 
			resources.ApplyResources(this.btnOk, "btnOk");
			this.btnOk.Name = "btnOk";
			this.btnOk.Tag = "";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// ctlBasePath
			// 
			resources.ApplyResources(this.ctlBasePath, "ctlBasePath");
			this.ctlBasePath.Name = "ctlBasePath";
			// 
			// btnBasePath
			// 
			resources.ApplyResources(this.btnBasePath, "btnBasePath");
			this.btnBasePath.Name = "btnBasePath";
			this.btnBasePath.Click += new System.EventHandler(this.btnBasePath_Click);
			// 
			// DirPath
			// 
			this.AcceptButton = this.btnOk;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.btnBasePath);
			this.Controls.Add(this.ctlBasePath);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DirPath";
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

        /// <summary>
        /// A whitespace-only path counts as empty and keeps the dialog open after the warning.
        /// </summary>
        private void btnOk_Click(object sender, System.EventArgs e)
        {
            if(ctlBasePath.Text.Trim().Length == 0)
            {
                QuaneRen.Globals.Forms.MPMessage.ShowWarning(CultureStrings.DBEmpty);
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnBasePath_Click(object sender, System.EventArgs e)
        {
           
            if (folderBrowser.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            SelectedPath = folderBrowser.SelectedPath;
        }
        /// <summary>
        /// Blocks until Ok or cancel; read SelectedPath afterwards for the chosen directory.
        /// </summary>
        public DialogResult Execute(string path)
        {
            SelectedPath = path;
            return ShowDialog();
        }
        public string SelectedPath
        {
            get
            {
                return ctlBasePath.Text;
            }
            set
            {
                ctlBasePath.Text = value;
            }
        }
	}
}
