/*
 * Shows a modal dialog that collects server, database name, login and password for one database
 * type. Execute stores the type, ShowSettings adapts the layout to it, and ShowDialog blocks until
 * Ok passes VerifySettings or the user cancels. Callers pre-fill or read the fields through the
 * string properties, which go straight to the text boxes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace QuaneRen.MP2003.DataServer
{
    /// <summary>
    /// Summary description for DBSettingsForm.
    /// </summary>
    internal class DBSettingsForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnBasePath;
        private System.Windows.Forms.TextBox ctlSrvLocation;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox ctlPsw1;
        private System.Windows.Forms.TextBox ctlLogin;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label dbLabel1;
        private System.Windows.Forms.TextBox ctlBaseName;
        private System.Windows.Forms.OpenFileDialog fileBrowser;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Drives both the layout in ShowSettings and the server check in VerifySettings; it stays
        /// MsSql until Execute replaces it.
        /// </summary>
        private Globals.DBType dbType = Globals.DBType.MsSql;
        
        internal DBSettingsForm()
        {
            //
            // Required for Designer support
            //
            InitializeComponent();
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DBSettingsForm));
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnBasePath = new System.Windows.Forms.Button();
            this.ctlBaseName = new System.Windows.Forms.TextBox();
            this.ctlSrvLocation = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.dbLabel1 = new System.Windows.Forms.Label();
            this.ctlPsw1 = new System.Windows.Forms.TextBox();
            this.ctlLogin = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.fileBrowser = new System.Windows.Forms.OpenFileDialog();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleDescription = null;
            this.btnCancel.AccessibleName = null;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.BackgroundImage = null;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Font = null;
            this.btnCancel.Name = "btnCancel";
            // 
            // btnOk
            // 
            this.btnOk.AccessibleDescription = null;
            this.btnOk.AccessibleName = null;
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.BackgroundImage = null;
            this.btnOk.Font = null;
            this.btnOk.Name = "btnOk";
            this.btnOk.Tag = "";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnBasePath
            // 
            this.btnBasePath.AccessibleDescription = null;
            this.btnBasePath.AccessibleName = null;
            resources.ApplyResources(this.btnBasePath, "btnBasePath");
            this.btnBasePath.BackgroundImage = null;
            this.btnBasePath.Font = null;
            this.btnBasePath.Name = "btnBasePath";
            this.btnBasePath.Click += new System.EventHandler(this.btnBasePath_Click);
            // 
            // ctlBaseName
            // 
            this.ctlBaseName.AccessibleDescription = null;
            this.ctlBaseName.AccessibleName = null;
            resources.ApplyResources(this.ctlBaseName, "ctlBaseName");
            this.ctlBaseName.BackgroundImage = null;
            this.ctlBaseName.Font = null;
            this.ctlBaseName.Name = "ctlBaseName";
            // 
            // ctlSrvLocation
            // 
            this.ctlSrvLocation.AccessibleDescription = null;
            this.ctlSrvLocation.AccessibleName = null;
            resources.ApplyResources(this.ctlSrvLocation, "ctlSrvLocation");
            this.ctlSrvLocation.BackgroundImage = null;
            this.ctlSrvLocation.Font = null;
            this.ctlSrvLocation.Name = "ctlSrvLocation";
            // 
            // label5
            // 
            this.label5.AccessibleDescription = null;
            this.label5.AccessibleName = null;
            resources.ApplyResources(this.label5, "label5");
            this.label5.Font = null;
            this.label5.Name = "label5";
            // 
            // dbLabel1
            // 
            this.dbLabel1.AccessibleDescription = null;
            this.dbLabel1.AccessibleName = null;
            resources.ApplyResources(this.dbLabel1, "dbLabel1");
            this.dbLabel1.Font = null;
            this.dbLabel1.Name = "dbLabel1";
            // 
            // ctlPsw1
            // 
            this.ctlPsw1.AccessibleDescription = null;
            this.ctlPsw1.AccessibleName = null;
            resources.ApplyResources(this.ctlPsw1, "ctlPsw1");
            this.ctlPsw1.BackgroundImage = null;
            this.ctlPsw1.Font = null;
            this.ctlPsw1.Name = "ctlPsw1";
            // 
            // ctlLogin
            // 
            this.ctlLogin.AccessibleDescription = null;
            this.ctlLogin.AccessibleName = null;
            resources.ApplyResources(this.ctlLogin, "ctlLogin");
            this.ctlLogin.BackgroundImage = null;
            this.ctlLogin.Font = null;
            this.ctlLogin.Name = "ctlLogin";
            // 
            // label2
            // 
            this.label2.AccessibleDescription = null;
            this.label2.AccessibleName = null;
            resources.ApplyResources(this.label2, "label2");
            this.label2.Font = null;
            this.label2.Name = "label2";
            // 
            // label1
            // 
            this.label1.AccessibleDescription = null;
            this.label1.AccessibleName = null;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Font = null;
            this.label1.Name = "label1";
            // 
            // fileBrowser
            // 
            resources.ApplyResources(this.fileBrowser, "fileBrowser");
            this.fileBrowser.RestoreDirectory = true;
            // 
            // DBSettingsForm
            // 
            this.AcceptButton = this.btnOk;
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.BackgroundImage = null;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnBasePath);
            this.Controls.Add(this.ctlBaseName);
            this.Controls.Add(this.ctlSrvLocation);
            this.Controls.Add(this.ctlPsw1);
            this.Controls.Add(this.ctlLogin);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.dbLabel1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Font = null;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = null;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DBSettingsForm";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();

        }
#endregion

        /// <summary>
        /// Leaves the dialog open when a check fails; VerifySettings has already shown the warning.
        /// </summary>
        private void btnOk_Click(object sender, System.EventArgs e)
        {
            if(!VerifySettings())
            {
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }
        
        /// <summary>
        /// The type must be stored before ShowSettings, which reads it; to pre-fill the boxes, set
        /// the properties before calling this, since ShowDialog blocks.
        /// </summary>
        internal DialogResult Execute(Globals.DBType baseType)
        {
            dbType = baseType;
            ShowSettings();
            return ShowDialog();
        }

        /// <summary>
        /// Only hides controls and resizes the name box. MsSqlMdf keeps the browse button and a
        /// 157-pixel box, the server types get 190 pixels without the button, and SqlLite also
        /// hides the server label and box.
        /// </summary>
        private void ShowSettings()
        {
            switch (dbType)
            {
                case Globals.DBType.MsSql:
                case Globals.DBType.Oracle:
                case Globals.DBType.Firebird:
                case Globals.DBType.Postgre:
                    btnBasePath.Visible = false;
                    ctlBaseName.Width = 190;
                    break;
                case Globals.DBType.MsSqlMdf:
                    ctlBaseName.Width = 157;
                    break;
                case Globals.DBType.SqlLite:
                    dbLabel1.Visible = false;
                    ctlSrvLocation.Visible = false;
                    btnBasePath.Visible = false;
                    ctlBaseName.Width = 190;
                    break;

            }
        }

        public string SrvLocation
        {
            get
            {
                return ctlSrvLocation.Text;
            }
            set
            {
                ctlSrvLocation.Text = value;
            }
        }

        internal string BaseName
        {
            get
            {
                return ctlBaseName.Text;
            }
            set
            {
                ctlBaseName.Text = value;
            }
        }

        public string Login
        {
            get
            {
                return ctlLogin.Text;
            }
            set
            {
                ctlLogin.Text = value;
            }
        }

        public string Password
        {
            get
            {
                return ctlPsw1.Text;
            }
            set
            {
                ctlPsw1.Text = value;
            }
        }

        /// <summary>
        /// Checks in order and stops at the first failure with a single warning: server (skipped
        /// for SqlLite), then database name, then login. Whitespace-only text counts as empty, and
        /// the password is not checked.
        /// </summary>
        private Boolean VerifySettings()
        {            
            if(dbType != Globals.DBType.SqlLite && ctlSrvLocation.Text.Trim().Length == 0)
            {
                QuaneRen.Globals.Forms.MPMessage.ShowWarning(CultureStrings.DBServerEmpty);
                return false;
            }
            if(ctlBaseName.Text.Trim().Length == 0)
            {
                QuaneRen.Globals.Forms.MPMessage.ShowWarning(CultureStrings.DBNameEmpty);
                return false;
            }
            if(ctlLogin.Text.Trim().Length == 0)
            {
                QuaneRen.Globals.Forms.MPMessage.ShowWarning(CultureStrings.DBLoginEmpty);
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// Replaces the name box with the full path of the picked file; cancelling the file dialog
        /// keeps the old text.
        /// </summary>
        private void btnBasePath_Click(object sender, System.EventArgs e)
        {
            fileBrowser.RestoreDirectory = true;
            if (fileBrowser.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            ctlBaseName.Text = fileBrowser.FileName;
        }
    }
}
