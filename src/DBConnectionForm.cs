/*
 * Shows a modal dialog for editing one database connection. A DBParamMaxPool struct goes in
 * through Execute, SetDBParam spreads it over the controls, and the DBParam getter reads it back
 * after the dialog closes with OK. The type dropdown is the hub of the form:
 * GetLocalSelectedDbType, ShowBaseType and the SelectionChangeCommitted handler each map its index
 * to a Globals.DBType. Each choice shows or hides the server, file browse, pool size and
 * create-database controls. Switching type reloads either the parameters given to Execute or
 * defaults for the new type.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using QuaneRen.MP2003.Globals;

namespace QuaneRen.MP2003.DataServer
{
	/// <summary>
	/// Summary description for DBConnectionForm.
	/// </summary>
	public class DBConnectionForm : System.Windows.Forms.Form
	{
        private System.Windows.Forms.TextBox ctlSrvLocation;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.TextBox ctlPsw;
        private System.Windows.Forms.TextBox ctlLogin;
        private System.Windows.Forms.ComboBox ctlIntBaseType;
        private System.Windows.Forms.Label lblPump1;
        private System.Windows.Forms.Button btnBasePath;
        private System.Windows.Forms.TextBox ctlBaseName;
        private System.Windows.Forms.OpenFileDialog fileBrowser;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label ctlLabel1;
        /// <summary>
        /// Parameters given to Execute, kept so that choosing their type again in the dropdown
        /// restores them instead of loading defaults.
        /// </summary>
        private QuaneRen.MP2003.Globals.DBParamMaxPool dbParamPrev;
        private Button btnCreateDB;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
        private System.Windows.Forms.Label lblMaxPoolSize;
        private System.Windows.Forms.TextBox ctlMaxPoolSize;
		private System.ComponentModel.Container components = null;
		
		public DBConnectionForm()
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DBConnectionForm));
			this.ctlBaseName = new System.Windows.Forms.TextBox();
			this.ctlSrvLocation = new System.Windows.Forms.TextBox();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.ctlPsw = new System.Windows.Forms.TextBox();
			this.ctlLogin = new System.Windows.Forms.TextBox();
			this.ctlIntBaseType = new System.Windows.Forms.ComboBox();
			this.lblPump1 = new System.Windows.Forms.Label();
			this.btnBasePath = new System.Windows.Forms.Button();
			this.fileBrowser = new System.Windows.Forms.OpenFileDialog();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.ctlLabel1 = new System.Windows.Forms.Label();
			this.btnCreateDB = new System.Windows.Forms.Button();
            this.lblMaxPoolSize = new System.Windows.Forms.Label();
            this.ctlMaxPoolSize = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// ctlBaseName
			// 
			resources.ApplyResources(this.ctlBaseName, "ctlBaseName");
			this.ctlBaseName.Name = "ctlBaseName";
			// 
			// ctlSrvLocation
			// 
			resources.ApplyResources(this.ctlSrvLocation, "ctlSrvLocation");
			this.ctlSrvLocation.Name = "ctlSrvLocation";
			// 
			// btnCancel
			// 
			this.btnCancel.CausesValidation = false;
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
			// ctlPsw
			// 
			resources.ApplyResources(this.ctlPsw, "ctlPsw");
			this.ctlPsw.Name = "ctlPsw";
			// 
			// ctlLogin
			// 
			resources.ApplyResources(this.ctlLogin, "ctlLogin");
			this.ctlLogin.Name = "ctlLogin";
			// 
			// ctlIntBaseType
			// 
			this.ctlIntBaseType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ctlIntBaseType.Items.AddRange(new object[] {
																resources.GetString("ctlIntBaseType.Items"),
																resources.GetString("ctlIntBaseType.Items1"),
																resources.GetString("ctlIntBaseType.Items2"),
																resources.GetString("ctlIntBaseType.Items3"),
																resources.GetString("ctlIntBaseType.Items4"),
																resources.GetString("ctlIntBaseType.Items5")});
			resources.ApplyResources(this.ctlIntBaseType, "ctlIntBaseType");
			this.ctlIntBaseType.Name = "ctlIntBaseType";
			this.ctlIntBaseType.SelectionChangeCommitted += new System.EventHandler(this.ctlIntBaseType_SelectionChangeCommitted);
			// 
			// lblPump1
			// 
			resources.ApplyResources(this.lblPump1, "lblPump1");
			this.lblPump1.Name = "lblPump1";
			// 
			// btnBasePath
			// 
			resources.ApplyResources(this.btnBasePath, "btnBasePath");
			this.btnBasePath.Name = "btnBasePath";
			this.btnBasePath.Click += new System.EventHandler(this.btnBasePath_Click);
			// 
			// fileBrowser
			// 
			resources.ApplyResources(this.fileBrowser, "fileBrowser");
			this.fileBrowser.RestoreDirectory = true;
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// label5
			// 
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			// 
			// ctlLabel1
			// 
			resources.ApplyResources(this.ctlLabel1, "ctlLabel1");
			this.ctlLabel1.Name = "ctlLabel1";
			// 
			// btnCreateDB
			// 
			resources.ApplyResources(this.btnCreateDB, "btnCreateDB");
			this.btnCreateDB.Name = "btnCreateDB";
			this.btnCreateDB.Tag = "";
			this.btnCreateDB.Click += new System.EventHandler(this.btnCreateDB_Click);
			// 
			// lblMaxPoolSize
			// 
			resources.ApplyResources(this.lblMaxPoolSize, "lblMaxPoolSize");
			this.lblMaxPoolSize.Name = "lblMaxPoolSize";
			// 
			// ctlMaxPoolSize
			// 
			resources.ApplyResources(this.ctlMaxPoolSize, "ctlMaxPoolSize");
			this.ctlMaxPoolSize.Name = "ctlMaxPoolSize";
			this.ctlMaxPoolSize.Validating += new System.ComponentModel.CancelEventHandler(this.ctlMaxPoolSize_Validating);
			// 
			// DBConnectionForm
			// 
			this.AcceptButton = this.btnOk;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.lblMaxPoolSize);
			this.Controls.Add(this.ctlMaxPoolSize);
			this.Controls.Add(this.btnCreateDB);
			this.Controls.Add(this.btnBasePath);
			this.Controls.Add(this.ctlIntBaseType);
			this.Controls.Add(this.lblPump1);
			this.Controls.Add(this.ctlBaseName);
			this.Controls.Add(this.ctlSrvLocation);
			this.Controls.Add(this.ctlPsw);
			this.Controls.Add(this.ctlLogin);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.ctlLabel1);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DBConnectionForm";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

        /// <summary>
        /// Stores the incoming parameters before filling the controls so later type switches can
        /// compare against them, then blocks in ShowDialog; OK comes only from btnOk_Click.
        /// </summary>
        public DialogResult Execute(DBParamMaxPool dbParam)
        {
            dbParamPrev = dbParam;
            SetDBParam(dbParam);
            return ShowDialog();
        }

        /// <summary>
        /// Builds a fresh struct from the controls on every access, so each call, as in
        /// btnCreateDB_Click, reads and parses the controls again.
        /// </summary>
        public DBParamMaxPool DBParam
        {
            get
            {
                // Declared without construction; the compiler accepts returning it only because
                // every field is assigned below, so a field added to the struct must also be set
                // here.
                DBParamMaxPool param;

                param.DBType = GetLocalSelectedDbType();
                param.ServerLocation = ctlSrvLocation.Text;
                param.DBName = ctlBaseName.Text;
                param.Login = ctlLogin.Text;
                param.Password = ctlPsw.Text;
                // Convert.ToInt32 throws on text that is not an integer; ctlMaxPoolSize_Validating
                // is what checks the box when focus leaves it.
                param.MaxPoolSize = Convert.ToInt32(ctlMaxPoolSize.Text);
                return param;
            }
        }

        /// <summary>
        /// Setting SelectedIndex from code in ShowBaseType does not raise SelectionChangeCommitted,
        /// so filling the form here does not loop back into the type-change handler.
        /// </summary>
        private void SetDBParam(DBParamMaxPool dbParam)
        {
            this.ShowBaseType(dbParam.DBType);
            ctlSrvLocation.Text = dbParam.ServerLocation;
            ctlBaseName.Text = dbParam.DBName;
            ctlLogin.Text = dbParam.Login;
            ctlPsw.Text = dbParam.Password; 
            ctlMaxPoolSize.Text = dbParam.MaxPoolSize.ToString();
        }

        private void btnOk_Click(object sender, System.EventArgs e)
        {
            // The server is optional only for SqlLite, whose server controls are hidden; for
            // example an all-space server with MsSql selected shows a warning and keeps the dialog
            // open. The password is never checked.
            if(ctlSrvLocation.Text.Trim().Length == 0 && GetLocalSelectedDbType() != Globals.DBType.SqlLite)
            {
                QuaneRen.Globals.Forms.MPMessage.ShowWarning(CultureStrings.DBServerEmpty);
                return;
            }
            if(ctlLogin.Text.Trim().Length == 0)
            {
                QuaneRen.Globals.Forms.MPMessage.ShowWarning(CultureStrings.DBLoginEmpty);
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnBasePath_Click(object sender, System.EventArgs e)
        {
            fileBrowser.RestoreDirectory = true;
            if (fileBrowser.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            ctlBaseName.Text = fileBrowser.FileName;
        }
        
        /// <summary>
        /// The name box shrinks when the browse button is shown: 153 pixels with it, 189 without,
        /// leaving 36 pixels for the button.
        /// </summary>
        private void ShowFilePath(Boolean show)
        {            
            btnBasePath.Visible = show;            
            if(show)
            {
                ctlBaseName.Width = 153;
            }
            else
            {
                ctlBaseName.Width = 189;
            }
        }

        private void ShowServerLocation(Boolean show)
        {
            this.ctlSrvLocation.Visible = show;
            this.ctlLabel1.Visible = show;
        }

        private void ShowMaxPoolSize(Boolean show)
        {
            this.ctlMaxPoolSize.Visible = show;
            this.lblMaxPoolSize.Visible = show;
        }

        /// <summary>
        /// Runs only for selection changes made by the user. The cases must match the item order in
        /// the resources and the mapping in GetLocalSelectedDbType and ShowBaseType; only index 5
        /// shows the create-database button and the pool size.
        /// </summary>
        private void ctlIntBaseType_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            switch (ctlIntBaseType.SelectedIndex)
            {
                case 0:
                    btnCreateDB.Visible = false;
                    ShowServerLocation(true);
                    ShowFilePath(false);
                    ShowMaxPoolSize(false);
                    break;
                case 1:
                    btnCreateDB.Visible = false;
                    ShowServerLocation(true);
                    ShowFilePath(true);
                    ShowMaxPoolSize(false);
                    break;
                case 2:
                    btnCreateDB.Visible = false;
                    ShowServerLocation(false);
                    ShowFilePath(false);
                    ShowMaxPoolSize(false);
                    break;
                case 3:
                    btnCreateDB.Visible = false;
                    ShowServerLocation(true);
                    ShowFilePath(false);
                    ShowMaxPoolSize(false);
                    break;
                case 4:
                    btnCreateDB.Visible = false;
                    ShowServerLocation(true);
                    ShowFilePath(false);
                    ShowMaxPoolSize(false);
                    break;
                case 5:
                    btnCreateDB.Visible = true;
                    ShowServerLocation(true);
                    ShowFilePath(false);
                    ShowMaxPoolSize(true);
                    break;
            }

            // Going back to the type given to Execute restores those values; any other type loads
            // defaults for it and the local system type, dropping what was typed. For example,
            // opening with MsSql, switching to Oracle and back brings the original server and
            // login back.
            if (GetLocalSelectedDbType() == dbParamPrev.DBType)
            {
                SetDBParam(dbParamPrev);
            }
            else
            {
                DBParamMaxPool param = Globals.AppInfo.GetDefaultDBParamMaxPool(MPSettings.LocalSystemType, GetLocalSelectedDbType());
                SetDBParam(param);
            }
        }

        /// <summary>
        /// A type outside these six cases leaves the selection and visibility unchanged.
        /// </summary>
        private void ShowBaseType(Globals.DBType dbType)
        {
            switch (dbType)
            {
                case Globals.DBType.MsSql:
                    ctlIntBaseType.SelectedIndex = 0;
                    ShowServerLocation(true);
                    ShowFilePath(false);
                    ShowMaxPoolSize(false);
                    break;
                case Globals.DBType.MsSqlMdf:
                    ctlIntBaseType.SelectedIndex = 1;
                    ShowServerLocation(true);
                    ShowFilePath(true);
                    ShowMaxPoolSize(false);
                    break;
                case Globals.DBType.SqlLite:
                    ctlIntBaseType.SelectedIndex = 2;
                    ShowServerLocation(false);
                    ShowFilePath(false);
                    ShowMaxPoolSize(false);
                    break;
                case Globals.DBType.Oracle:
                    ctlIntBaseType.SelectedIndex = 3;
                    ShowServerLocation(true);
                    ShowFilePath(false);
                    ShowMaxPoolSize(false);
                    break;
                case Globals.DBType.Firebird:
                    ctlIntBaseType.SelectedIndex = 4;
                    ShowServerLocation(true);
                    ShowFilePath(false);
                    ShowMaxPoolSize(false);
                    break;
                case Globals.DBType.Postgre:
                    ctlIntBaseType.SelectedIndex = 5;
                    ShowServerLocation(true);
                    ShowFilePath(false);
                    btnCreateDB.Visible = true;
                    ShowMaxPoolSize(true);
                    break;
            }
        }

        /// <summary>
        /// With no selection (index -1) this throws MPException, so it needs a type to have been
        /// selected first.
        /// </summary>
        private Globals.DBType GetLocalSelectedDbType()
        {
            switch (ctlIntBaseType.SelectedIndex)
            {
                case 0:
                    return Globals.DBType.MsSql;
                case 1:
                    return Globals.DBType.MsSqlMdf;
                case 2:
                    return Globals.DBType.SqlLite;
                case 3:
                    return Globals.DBType.Oracle;
                case 4:
                    return Globals.DBType.Firebird;
                case 5:
                    return Globals.DBType.Postgre;
                default:
                    throw new Globals.MPException(CultureStrings.UnknownDBType);
            }
        }

        /// <summary>
        /// Copies the connection fields into a Globals.DBParam, leaving out the pool size, and asks
        /// the Postgre helper to create the database as SystemType.Server. Reading DBParam still
        /// parses the pool size box.
        /// </summary>
        private void btnCreateDB_Click(object sender, EventArgs e)
        {
            DataProviders.PostgreDataProvider.PostgrePublicHelper.CreateDb(
                new Globals.DBParam()
                {
                    DBName = this.DBParam.DBName,
                    DBType = this.DBParam.DBType,
                    Login = this.DBParam.Login,
                    Password = this.DBParam.Password,
                    ServerLocation = this.DBParam.ServerLocation
                },
                Globals.SystemType.Server);
        }

        /// <summary>
        /// Runs when focus leaves the pool size box; the cancel button has CausesValidation off, so
        /// cancelling skips it. The text is trimmed and written back, so " 20 " becomes "20".
        /// Non-numeric text or a value below zero sets Cancel and keeps focus in the box, while
        /// zero is accepted.
        /// </summary>
        private void ctlMaxPoolSize_Validating(object sender, CancelEventArgs e)
        {
            ctlMaxPoolSize.Text = ctlMaxPoolSize.Text.Trim();
            if (!QuaneRen.Globals.StringHelper.IsNumeric(ctlMaxPoolSize.Text))
            {
                e.Cancel = true;
                QuaneRen.Globals.Forms.MPMessage.ShowError("Значение количества подключений должно быть числовым");
            }
            else
            {
                int val = Convert.ToInt32(ctlMaxPoolSize.Text);

                if (val < 0)
                {
                    e.Cancel = true;
                    QuaneRen.Globals.Forms.MPMessage.ShowError("Значение количества подключений не может быть меньше 0!");
                }
            }
        }

    }
}
