/*
 * Edits the data server's settings: Execute loads MPSettings, snapshots the local database
 * connection, the sales area list and copies of the SAMgr action tables, fills the controls
 * through ShowSettings and shows the form. Handlers show or hide control groups, and the parameter
 * grids are bound to settings DataTables whose default views are filtered by the chosen profile.
 * Several handlers and sub-dialogs write straight into appSettings, so Cancel and the
 * local-database button reload the settings to drop those edits. OK validates, reopens the local
 * connection only when it changed, copies control values into appSettings and saves them in one
 * transaction.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using QuaneRen.Globals;
using QuaneRen.Globals.Forms;
using QuaneRen.Globals.DataGridStyles;

using QuaneRen.MP2003;
using QuaneRen.MP2003.Globals;
using QuaneRen.MP2003.DataProviders;

namespace QuaneRen.MP2003.DataServer
{
	/// <summary>
	/// Общие настройки
	/// </summary>
	public class SettingsForm : System.Windows.Forms.Form
	{
		#region Нступ
		/// <summary>
		/// The settings object handed to Execute. It is null until Execute runs, so ShowSettings
		/// and every handler that reads it rely on the form being opened through Execute.
		/// Sub-dialog handlers write into it before OK is pressed, which is why Cancel reloads it.
		/// </summary>
		private MPSettings appSettings;
		/// <summary>
		/// Copy of SAMgrAction taken in Execute. IsSAreaMgrProfChanged looks its rows up by
		/// ActionID with Rows.Find and compares them with the live table to decide whether
		/// SaveSAreaMgrActions runs. Execute replaces the empty table here before anything reads
		/// it.
		/// </summary>
		private System.Data.DataTable oldSAreaMgrAction   = new System.Data.DataTable();
		/// <summary>
		/// Copy of SAMgrActionFields taken in Execute. IsSAreaMgrProfChanged scans it for a row
		/// that matches each live field row on action ID, field name, directory name and delete
		/// flag.
		/// </summary>
		private System.Data.DataTable oldSAreaMgrActionFields = new System.Data.DataTable();

		/// <summary>
		/// Sales area list as loaded in Execute. HaveNewSArea splits it into codes, and btnOk_Click
		/// skips resetting the exchange directories when it is empty or "0".
		/// </summary>
		string oldSAreasList = "";

		/// <summary>
		/// Snapshot of the local database type taken in Execute. Together with the four fields
		/// below it feeds IsServerParamChanged, which decides whether OK has to reopen the local
		/// connection before saving.
		/// </summary>
		DBType oldLocalDBType = DBType.MsAccess;
		string oldLocalServerLocation = "";
		string oldLocalBaseName = "";
		string oldLocalLogin = "";
		/// <summary>
		/// Password snapshot. Like the other snapshot strings it is compared with plain ==, so a
		/// change in letter case alone counts as a change.
		/// </summary>
		string oldLocalPsw = "";
		#endregion

		#region Дизайнер по умолчанию
		private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private TabPage tabCommon;
        private TabPage tabSync;
        private TabPage tabPump;
        private TabPage tabDatabase;
        private CheckBox ctlAutoRunSrv;
        private CheckBox ctlSyncClient;
        private TabPage tabMsg;
        private CheckBox ctlSendMailMsg;
        private Button btnSendTestMail;
        /// <summary>
        /// Grid of pump parameters bound to PumpParam. Its default view shows only the rows of the
        /// selected pump profile, and its value column is editable only for the user profile.
        /// </summary>
        private System.Windows.Forms.DataGrid ctlPumpParams;
        /// <summary>
        /// Grid of synchronisation parameters bound to SyncParam. ctlSyncProfile filters it the
        /// same way ctlPumpProfile filters the pump grid, and it is shown only in online sync mode.
        /// </summary>
        private System.Windows.Forms.DataGrid ctlSyncParams;
        private GroupBox groupBox1;
        private Label lblbase2;
        private GroupBox groupBox2;
        private TextBox ctlLogClearPeriod;
        private Label label5;
        private Label label4;
        private Button btnScheduler;
        private OpenFileDialog maskFileBrowser;
        private FolderBrowserDialog folderBrowser;
        private GroupBox groupBox3;
        private TextBox ctlSystemID;
        private TextBox ctlSystemName;
        private Label label2;
        private Label label1;
        private GroupBox groupBox4;
        private Button changeSArea;
        /// <summary>
        /// Read-only text box. The sales area list changes only through changeSArea_Click, and it
        /// reaches appSettings.SalesArea on OK.
        /// </summary>
        private TextBox ctlSalesArea;
        private Label label3;
		private TextBox ctlLocalDBType;
		private Button btnChangeLocalDB;
		private TextBox ctlSrvLocation;
		private Label lblSrvLocation;
		private TextBox ctlBaseName;
		private Label label7;
		private TextBox ctlLogin;
		private Label label8;
		private TextBox ctlEMailFrom;
		private Label lblMsg3;
		private TextBox ctlEMailTo;
		private TextBox ctlSMTPServer;
		private Label lblMsg2;
		private Label lblMsg1;
		private GroupBox msgGroupBox;
		private Label ctlLocalDbVer;
		private Label label9;
		private TextBox ctlWaitBeforeConnect;
		private Label label10;
		private TextBox ctlLogMaxSize;
        private System.ComponentModel.Container components = null;
		#endregion

        private Button btnDelAll;
        private Button btnDel;
        private Button btnChange;
        private Button btnAdd;
        /// <summary>
        /// Grid of scheduled clients bound to the ScheduledClients table and sorted by priority.
        /// btnAdd, OnChangeClient, btnDel and the up/down buttons all edit that table through this
        /// grid's CurrencyManager.
        /// </summary>
        private System.Windows.Forms.DataGrid ctlSyncClients;
        private Button btnTimetable;
		/// <summary>
		/// Combo bound to DataSyncProfile. Its SelectedValue is the profile ID that filters
		/// ctlSyncParams and decides whether the value column can be edited.
		/// </summary>
		private ComboBox ctlSyncProfile;
		private TabPage tabSAreaMgr;
		private Button btnSAreaMgrParam;
		private CheckBox ctlUseSAreaMgr;
		private GroupBox groupBoxSAMgrConn;
		private Button btnTestSAreaMgrConn;
		private Button btnSAreaMgrConnMore;
		/// <summary>
		/// Four items whose order must match GetSAreaMgrSelectedDbType and SelectSAreaMgrDbType:
		/// MsAccess, MsSql, Microvista, MsSql_2005.
		/// </summary>
		private ComboBox ctlSAreaMgrBaseType;
		private Label label11;
		private CheckBox ctlUseSAreaMgrPump;
		private CheckBox ctlUseDataPump;
		private GroupBox groupBoxPump;
		private Button btnTestExtConn;
		private Button btnExtMore;
		/// <summary>
		/// Seven items whose order must match SelectPumpDbType and GetPumpSelectedDbType. Index 5
		/// is DataSync, which swaps the file-based pump controls for the DataSync group.
		/// </summary>
		private ComboBox ctlExtBaseType;
		private Label lblPump2;
		private GroupBox groupBoxPumpTypePump;
		private ComboBox ctlPumpExportType;
		private Label labelPump20;
		private ComboBox ctlPumpUpdateType;
		private Label lblPump4;
		private Button btnMaskPath;
		private TextBox ctlMaskPath;
		private Label lblPump3;
		private GroupBox groupBoxPumpTypeSync;
		private Label lblPump6;
		private TextBox ctlPumpDSConnParam;
		private Label lblPump12;
		/// <summary>
		/// GetPumpChannelType reads index 0 as Tcp and any other index as Udp. The notify port is
		/// shown only for Udp.
		/// </summary>
		private ComboBox ctlTransportTypePump;
		/// <summary>
		/// Combo bound to DataPumpProfile. PumpProfileAccessUpdate uses its SelectedValue to filter
		/// ctlPumpParams.
		/// </summary>
		private ComboBox ctlPumpProfile;
		private Label lblSync12;
		private Label lblPump13;
		/// <summary>
		/// Grid bound to SAreaMgrPumpParam with no row filter, so every row is shown and
		/// VerifySAreaMgrPumpParams checks every row.
		/// </summary>
		private System.Windows.Forms.DataGrid ctlSAreaMgrParams;
		private TextBox ctlNotifyPort;
		private Label lblNotifyPort;

		#region DataGridTableStyle для грида
		/// <summary>
		/// A table style applies only when its MappingName, set in InitializeComponent, equals the
		/// bound table's name. The Init*GridStyle methods replace its column styles after the
		/// designer code has run.
		/// </summary>
		private DataGridTableStyle gridStyleSAreaMgrPumpParam;
		private DataGridTableStyle gridStylePumpParam;
		private DataGridTableStyle gridStyleSyncParam;
		private DataGridTableStyle gridStyleClntSyncList;
		#endregion

		private CheckBox ctlSyncUseStat;
        private TextBox ctlClientsPort;
        private Label lblOnlineSyncPort;
        /// <summary>
        /// Index 0 is online synchronisation and index 1 is scheduled. ShowSyncControls,
        /// VerifySettings and btnOk_Click all branch on this index.
        /// </summary>
        private ComboBox ctlSyncType;
        private Label lblSync1;
        private GroupBox groupBoxSync1;
        private GroupBox groupBoxSync2;
        private Button btnClntDown;
        private Button btnClntUp;
        private CheckBox ctlClearIgnoredDirs;
		private Button btnLockParam;
		private TextBox ctlScheduledClientsPort;
		private Label lblScheduledClientsPort;
		/// <summary>
		/// Three items in the order used by SelectSysLogSendType and GetSysLogSelectedSendType:
		/// Manual, WholeLogToReceiver, TodayLogToReceiver.
		/// </summary>
		private ComboBox ctlSysLogSendType;
        private Label label12;
		private CheckBox ctlUseWebGate;
		private Label lblWebGatePort;
		private TextBox ctlWebGatePort;
		private GroupBox groupBox5;
		private CheckBox ctlUsePumpChannelCompress;
		private Button btnWebGateMonitorParam;
		private TextBox ctlMaxDBConn;
		private Label label6;
		private TabPage tabProcessing;
		private CheckBox ctlUseLoyalty;
		/// <summary>
		/// Grid bound to ProcessingPumpParam, with no filter. It is shown only while ctlUseLoyalty
		/// is checked and enabled only while the pump is in use.
		/// </summary>
		private System.Windows.Forms.DataGrid ctlProcessingPumpParams;
		private DataGridTableStyle gridStyleProcessingPumpParam;
		private GroupBox groupBoxProcessingParam;
		private Label label13;
		private TextBox ctlGoodsRefundPeriod;
		/// <summary>
		/// Panel holding all loyalty controls. UpdateLoyaltyControls hides it whenever the pump
		/// combo selects DataSync.
		/// </summary>
		private Panel panelLoyalty;
		private TextBox ctlEMailMessageRepeatTime;
		private Label label14;
		private TextBox ctlSalesClearPeriod;
		private Label label15;
		private Label label16;
		private CheckBox chckbxDSSyncRealisationDisable;
		private TextBox ctlPostPonedRecClearPeriod;
		private Label label17;
		private Label label18;
		private CheckBox chckbxDSSyncNewDataDisable;


		#region Дизайнер
		/// <summary>
		/// The Init*GridStyle calls need the grids and table styles that InitializeComponent
		/// creates, and InitClientsListGridStyle also reads the clients grid width. appSettings is
		/// still null here, so nothing in the constructor touches settings; they arrive through
		/// Execute.
		/// </summary>
		public SettingsForm()
		{
			InitializeComponent();

            InitClientsListGridStyle();
			InitPumpParamGridStyle();
			InitSyncParamGridStyle();
			InitSAreaMgrPumpParamGridStyle();
			InitProcessingPumpParamGridStyle();

			// Gives the pump base and transport combos a valid index before any settings are
			// shown, so helpers that read them never meet index -1.
			InitDialog();

			// Mono's DataGrid lists phantom "(null)" rows for the rows the filters set above hide, until
			// it is bound again once shown (a handle made before then would keep a hidden grid hidden).
			foreach (DataGrid grid in new DataGrid[] { ctlSyncParams, ctlPumpParams, ctlSAreaMgrParams, ctlProcessingPumpParams, ctlSyncClients })
				grid.VisibleChanged += new EventHandler(RebindShownGrid);
		}

		/// <summary>
		/// Reads the DataSource first, then acts only when the grid becomes visible; hiding a grid
		/// leaves it alone. Binding the same table again keeps the filters and sort, because they
		/// sit on the table's default view, which is the list the CurrencyManager returns.
		/// </summary>
		private void RebindShownGrid(object sender, EventArgs e)
		{
			DataGrid grid = (DataGrid)sender;
			object source = grid.DataSource;
			if (!grid.Visible)
				return;
			grid.DataSource = null;
			grid.DataSource = source;
		}

		/// <summary>
		/// Disposes the components container only on explicit disposal. The base Form disposes the
		/// child controls.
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

		#region Код, автоматически созданный конструктором форм Windows
		/// <summary>
		/// Designer-generated: builds the tab pages and their controls, applies localised layout
		/// and text from resources, and subscribes every event handler in this form. It leaves
		/// ctlSyncClient, ctlUseDataPump and ctlUseSAreaMgr checked, so ShowSettings raises their
		/// CheckedChanged handlers when it loads false. Boxes left unchecked here raise nothing
		/// when a false value is loaded.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsForm));
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabCommon = new System.Windows.Forms.TabPage();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.btnWebGateMonitorParam = new System.Windows.Forms.Button();
            this.ctlUseWebGate = new System.Windows.Forms.CheckBox();
            this.ctlWebGatePort = new System.Windows.Forms.TextBox();
            this.lblWebGatePort = new System.Windows.Forms.Label();
            this.btnLockParam = new System.Windows.Forms.Button();
            this.ctlLogMaxSize = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.ctlWaitBeforeConnect = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.changeSArea = new System.Windows.Forms.Button();
            this.ctlSalesArea = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.ctlSystemID = new System.Windows.Forms.TextBox();
            this.ctlSystemName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.ctlAutoRunSrv = new System.Windows.Forms.CheckBox();
            this.tabDatabase = new System.Windows.Forms.TabPage();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.ctlPostPonedRecClearPeriod = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.ctlSalesClearPeriod = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.ctlClearIgnoredDirs = new System.Windows.Forms.CheckBox();
            this.ctlLogClearPeriod = new System.Windows.Forms.TextBox();
            this.btnScheduler = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ctlBaseName = new System.Windows.Forms.TextBox();
            this.ctlSrvLocation = new System.Windows.Forms.TextBox();
            this.ctlLogin = new System.Windows.Forms.TextBox();
            this.ctlLocalDbVer = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.lblSrvLocation = new System.Windows.Forms.Label();
            this.ctlLocalDBType = new System.Windows.Forms.TextBox();
            this.btnChangeLocalDB = new System.Windows.Forms.Button();
            this.lblbase2 = new System.Windows.Forms.Label();
            this.tabSync = new System.Windows.Forms.TabPage();
            this.groupBoxSync2 = new System.Windows.Forms.GroupBox();
            this.btnClntUp = new System.Windows.Forms.Button();
            this.btnClntDown = new System.Windows.Forms.Button();
            this.btnTimetable = new System.Windows.Forms.Button();
            this.btnDelAll = new System.Windows.Forms.Button();
            this.btnDel = new System.Windows.Forms.Button();
            this.btnChange = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.ctlSyncClients = new System.Windows.Forms.DataGrid();
            this.gridStyleClntSyncList = new System.Windows.Forms.DataGridTableStyle();
            this.lblSync12 = new System.Windows.Forms.Label();
            this.groupBoxSync1 = new System.Windows.Forms.GroupBox();
            this.ctlMaxDBConn = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.ctlSyncType = new System.Windows.Forms.ComboBox();
            this.lblSync1 = new System.Windows.Forms.Label();
            this.lblScheduledClientsPort = new System.Windows.Forms.Label();
            this.lblOnlineSyncPort = new System.Windows.Forms.Label();
            this.ctlScheduledClientsPort = new System.Windows.Forms.TextBox();
            this.ctlClientsPort = new System.Windows.Forms.TextBox();
            this.ctlSyncUseStat = new System.Windows.Forms.CheckBox();
            this.ctlSyncClient = new System.Windows.Forms.CheckBox();
            this.ctlSyncParams = new System.Windows.Forms.DataGrid();
            this.gridStyleSyncParam = new System.Windows.Forms.DataGridTableStyle();
            this.ctlSyncProfile = new System.Windows.Forms.ComboBox();
            this.tabPump = new System.Windows.Forms.TabPage();
            this.groupBoxPumpTypeSync = new System.Windows.Forms.GroupBox();
            this.chckbxDSSyncRealisationDisable = new System.Windows.Forms.CheckBox();
            this.ctlUsePumpChannelCompress = new System.Windows.Forms.CheckBox();
            this.ctlSysLogSendType = new System.Windows.Forms.ComboBox();
            this.label12 = new System.Windows.Forms.Label();
            this.ctlNotifyPort = new System.Windows.Forms.TextBox();
            this.lblNotifyPort = new System.Windows.Forms.Label();
            this.lblPump6 = new System.Windows.Forms.Label();
            this.ctlPumpDSConnParam = new System.Windows.Forms.TextBox();
            this.lblPump12 = new System.Windows.Forms.Label();
            this.ctlTransportTypePump = new System.Windows.Forms.ComboBox();
            this.ctlPumpProfile = new System.Windows.Forms.ComboBox();
            this.lblPump13 = new System.Windows.Forms.Label();
            this.ctlUseDataPump = new System.Windows.Forms.CheckBox();
            this.groupBoxPump = new System.Windows.Forms.GroupBox();
            this.btnTestExtConn = new System.Windows.Forms.Button();
            this.btnExtMore = new System.Windows.Forms.Button();
            this.ctlExtBaseType = new System.Windows.Forms.ComboBox();
            this.lblPump2 = new System.Windows.Forms.Label();
            this.ctlPumpParams = new System.Windows.Forms.DataGrid();
            this.gridStylePumpParam = new System.Windows.Forms.DataGridTableStyle();
            this.groupBoxPumpTypePump = new System.Windows.Forms.GroupBox();
            this.ctlPumpExportType = new System.Windows.Forms.ComboBox();
            this.labelPump20 = new System.Windows.Forms.Label();
            this.ctlPumpUpdateType = new System.Windows.Forms.ComboBox();
            this.btnMaskPath = new System.Windows.Forms.Button();
            this.ctlMaskPath = new System.Windows.Forms.TextBox();
            this.lblPump3 = new System.Windows.Forms.Label();
            this.lblPump4 = new System.Windows.Forms.Label();
            this.tabSAreaMgr = new System.Windows.Forms.TabPage();
            this.ctlSAreaMgrParams = new System.Windows.Forms.DataGrid();
            this.gridStyleSAreaMgrPumpParam = new System.Windows.Forms.DataGridTableStyle();
            this.btnSAreaMgrParam = new System.Windows.Forms.Button();
            this.ctlUseSAreaMgr = new System.Windows.Forms.CheckBox();
            this.groupBoxSAMgrConn = new System.Windows.Forms.GroupBox();
            this.btnTestSAreaMgrConn = new System.Windows.Forms.Button();
            this.btnSAreaMgrConnMore = new System.Windows.Forms.Button();
            this.ctlSAreaMgrBaseType = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.ctlUseSAreaMgrPump = new System.Windows.Forms.CheckBox();
            this.tabProcessing = new System.Windows.Forms.TabPage();
            this.panelLoyalty = new System.Windows.Forms.Panel();
            this.ctlUseLoyalty = new System.Windows.Forms.CheckBox();
            this.ctlProcessingPumpParams = new System.Windows.Forms.DataGrid();
            this.gridStyleProcessingPumpParam = new System.Windows.Forms.DataGridTableStyle();
            this.groupBoxProcessingParam = new System.Windows.Forms.GroupBox();
            this.ctlGoodsRefundPeriod = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.tabMsg = new System.Windows.Forms.TabPage();
            this.msgGroupBox = new System.Windows.Forms.GroupBox();
            this.label14 = new System.Windows.Forms.Label();
            this.ctlEMailMessageRepeatTime = new System.Windows.Forms.TextBox();
            this.ctlEMailFrom = new System.Windows.Forms.TextBox();
            this.lblMsg3 = new System.Windows.Forms.Label();
            this.ctlEMailTo = new System.Windows.Forms.TextBox();
            this.ctlSMTPServer = new System.Windows.Forms.TextBox();
            this.lblMsg2 = new System.Windows.Forms.Label();
            this.lblMsg1 = new System.Windows.Forms.Label();
            this.btnSendTestMail = new System.Windows.Forms.Button();
            this.ctlSendMailMsg = new System.Windows.Forms.CheckBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.maskFileBrowser = new System.Windows.Forms.OpenFileDialog();
            this.folderBrowser = new System.Windows.Forms.FolderBrowserDialog();
            this.chckbxDSSyncNewDataDisable = new System.Windows.Forms.CheckBox();
            this.tabControl1.SuspendLayout();
            this.tabCommon.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.tabDatabase.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tabSync.SuspendLayout();
            this.groupBoxSync2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ctlSyncClients)).BeginInit();
            this.groupBoxSync1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ctlSyncParams)).BeginInit();
            this.tabPump.SuspendLayout();
            this.groupBoxPumpTypeSync.SuspendLayout();
            this.groupBoxPump.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ctlPumpParams)).BeginInit();
            this.groupBoxPumpTypePump.SuspendLayout();
            this.tabSAreaMgr.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ctlSAreaMgrParams)).BeginInit();
            this.groupBoxSAMgrConn.SuspendLayout();
            this.tabProcessing.SuspendLayout();
            this.panelLoyalty.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ctlProcessingPumpParams)).BeginInit();
            this.groupBoxProcessingParam.SuspendLayout();
            this.tabMsg.SuspendLayout();
            this.msgGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabCommon);
            this.tabControl1.Controls.Add(this.tabDatabase);
            this.tabControl1.Controls.Add(this.tabSync);
            this.tabControl1.Controls.Add(this.tabPump);
            this.tabControl1.Controls.Add(this.tabSAreaMgr);
            this.tabControl1.Controls.Add(this.tabProcessing);
            this.tabControl1.Controls.Add(this.tabMsg);
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.HotTrack = true;
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            // 
            // tabCommon
            // 
            this.tabCommon.Controls.Add(this.groupBox5);
            this.tabCommon.Controls.Add(this.btnLockParam);
            this.tabCommon.Controls.Add(this.ctlLogMaxSize);
            this.tabCommon.Controls.Add(this.label10);
            this.tabCommon.Controls.Add(this.ctlWaitBeforeConnect);
            this.tabCommon.Controls.Add(this.label9);
            this.tabCommon.Controls.Add(this.groupBox4);
            this.tabCommon.Controls.Add(this.groupBox3);
            this.tabCommon.Controls.Add(this.ctlAutoRunSrv);
            resources.ApplyResources(this.tabCommon, "tabCommon");
            this.tabCommon.Name = "tabCommon";
            this.tabCommon.UseVisualStyleBackColor = true;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.btnWebGateMonitorParam);
            this.groupBox5.Controls.Add(this.ctlUseWebGate);
            this.groupBox5.Controls.Add(this.ctlWebGatePort);
            this.groupBox5.Controls.Add(this.lblWebGatePort);
            resources.ApplyResources(this.groupBox5, "groupBox5");
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.TabStop = false;
            // 
            // btnWebGateMonitorParam
            // 
            resources.ApplyResources(this.btnWebGateMonitorParam, "btnWebGateMonitorParam");
            this.btnWebGateMonitorParam.Name = "btnWebGateMonitorParam";
            this.btnWebGateMonitorParam.Click += new System.EventHandler(this.btnWebGateMonitorParam_Click);
            // 
            // ctlUseWebGate
            // 
            resources.ApplyResources(this.ctlUseWebGate, "ctlUseWebGate");
            this.ctlUseWebGate.Name = "ctlUseWebGate";
            this.ctlUseWebGate.UseVisualStyleBackColor = true;
            this.ctlUseWebGate.CheckedChanged += new System.EventHandler(this.ctlUseWebGate_CheckedChanged);
            // 
            // ctlWebGatePort
            // 
            resources.ApplyResources(this.ctlWebGatePort, "ctlWebGatePort");
            this.ctlWebGatePort.Name = "ctlWebGatePort";
            this.ctlWebGatePort.Validating += new System.ComponentModel.CancelEventHandler(this.ctlWebGatePort_Validating);
            // 
            // lblWebGatePort
            // 
            resources.ApplyResources(this.lblWebGatePort, "lblWebGatePort");
            this.lblWebGatePort.Name = "lblWebGatePort";
            // 
            // btnLockParam
            // 
            resources.ApplyResources(this.btnLockParam, "btnLockParam");
            this.btnLockParam.Name = "btnLockParam";
            this.btnLockParam.Click += new System.EventHandler(this.btnLockParam_Click);
            // 
            // ctlLogMaxSize
            // 
            resources.ApplyResources(this.ctlLogMaxSize, "ctlLogMaxSize");
            this.ctlLogMaxSize.Name = "ctlLogMaxSize";
            this.ctlLogMaxSize.Validating += new System.ComponentModel.CancelEventHandler(this.ctlLogMaxSize_Validating);
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // ctlWaitBeforeConnect
            // 
            resources.ApplyResources(this.ctlWaitBeforeConnect, "ctlWaitBeforeConnect");
            this.ctlWaitBeforeConnect.Name = "ctlWaitBeforeConnect";
            this.ctlWaitBeforeConnect.Validating += new System.ComponentModel.CancelEventHandler(this.ctlWaitBeforeConnect_Validating);
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.changeSArea);
            this.groupBox4.Controls.Add(this.ctlSalesArea);
            this.groupBox4.Controls.Add(this.label3);
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            // 
            // changeSArea
            // 
            resources.ApplyResources(this.changeSArea, "changeSArea");
            this.changeSArea.Name = "changeSArea";
            this.changeSArea.Click += new System.EventHandler(this.changeSArea_Click);
            // 
            // ctlSalesArea
            // 
            resources.ApplyResources(this.ctlSalesArea, "ctlSalesArea");
            this.ctlSalesArea.Name = "ctlSalesArea";
            this.ctlSalesArea.ReadOnly = true;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.ctlSystemID);
            this.groupBox3.Controls.Add(this.ctlSystemName);
            this.groupBox3.Controls.Add(this.label2);
            this.groupBox3.Controls.Add(this.label1);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // ctlSystemID
            // 
            resources.ApplyResources(this.ctlSystemID, "ctlSystemID");
            this.ctlSystemID.Name = "ctlSystemID";
            this.ctlSystemID.Validating += new System.ComponentModel.CancelEventHandler(this.ctlSystemID_Validating);
            // 
            // ctlSystemName
            // 
            resources.ApplyResources(this.ctlSystemName, "ctlSystemName");
            this.ctlSystemName.Name = "ctlSystemName";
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
            // ctlAutoRunSrv
            // 
            resources.ApplyResources(this.ctlAutoRunSrv, "ctlAutoRunSrv");
            this.ctlAutoRunSrv.Name = "ctlAutoRunSrv";
            // 
            // tabDatabase
            // 
            this.tabDatabase.Controls.Add(this.groupBox2);
            this.tabDatabase.Controls.Add(this.groupBox1);
            resources.ApplyResources(this.tabDatabase, "tabDatabase");
            this.tabDatabase.Name = "tabDatabase";
            this.tabDatabase.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.ctlPostPonedRecClearPeriod);
            this.groupBox2.Controls.Add(this.label17);
            this.groupBox2.Controls.Add(this.label18);
            this.groupBox2.Controls.Add(this.ctlSalesClearPeriod);
            this.groupBox2.Controls.Add(this.label15);
            this.groupBox2.Controls.Add(this.label16);
            this.groupBox2.Controls.Add(this.ctlClearIgnoredDirs);
            this.groupBox2.Controls.Add(this.ctlLogClearPeriod);
            this.groupBox2.Controls.Add(this.btnScheduler);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.label4);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // ctlPostPonedRecClearPeriod
            // 
            resources.ApplyResources(this.ctlPostPonedRecClearPeriod, "ctlPostPonedRecClearPeriod");
            this.ctlPostPonedRecClearPeriod.Name = "ctlPostPonedRecClearPeriod";
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.Name = "label17";
            // 
            // label18
            // 
            resources.ApplyResources(this.label18, "label18");
            this.label18.Name = "label18";
            // 
            // ctlSalesClearPeriod
            // 
            resources.ApplyResources(this.ctlSalesClearPeriod, "ctlSalesClearPeriod");
            this.ctlSalesClearPeriod.Name = "ctlSalesClearPeriod";
            this.ctlSalesClearPeriod.Validating += new System.ComponentModel.CancelEventHandler(this.ctlSalesClearPeriod_Validating);
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.Name = "label16";
            // 
            // ctlClearIgnoredDirs
            // 
            resources.ApplyResources(this.ctlClearIgnoredDirs, "ctlClearIgnoredDirs");
            this.ctlClearIgnoredDirs.Name = "ctlClearIgnoredDirs";
            // 
            // ctlLogClearPeriod
            // 
            resources.ApplyResources(this.ctlLogClearPeriod, "ctlLogClearPeriod");
            this.ctlLogClearPeriod.Name = "ctlLogClearPeriod";
            this.ctlLogClearPeriod.Validating += new System.ComponentModel.CancelEventHandler(this.ctlLogClearPeriod_Validating);
            // 
            // btnScheduler
            // 
            resources.ApplyResources(this.btnScheduler, "btnScheduler");
            this.btnScheduler.Name = "btnScheduler";
            this.btnScheduler.Click += new System.EventHandler(this.btnScheduler_Click);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.ctlBaseName);
            this.groupBox1.Controls.Add(this.ctlSrvLocation);
            this.groupBox1.Controls.Add(this.ctlLogin);
            this.groupBox1.Controls.Add(this.ctlLocalDbVer);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.lblSrvLocation);
            this.groupBox1.Controls.Add(this.ctlLocalDBType);
            this.groupBox1.Controls.Add(this.btnChangeLocalDB);
            this.groupBox1.Controls.Add(this.lblbase2);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // ctlBaseName
            // 
            resources.ApplyResources(this.ctlBaseName, "ctlBaseName");
            this.ctlBaseName.Name = "ctlBaseName";
            this.ctlBaseName.ReadOnly = true;
            // 
            // ctlSrvLocation
            // 
            resources.ApplyResources(this.ctlSrvLocation, "ctlSrvLocation");
            this.ctlSrvLocation.Name = "ctlSrvLocation";
            this.ctlSrvLocation.ReadOnly = true;
            // 
            // ctlLogin
            // 
            resources.ApplyResources(this.ctlLogin, "ctlLogin");
            this.ctlLogin.Name = "ctlLogin";
            this.ctlLogin.ReadOnly = true;
            // 
            // ctlLocalDbVer
            // 
            resources.ApplyResources(this.ctlLocalDbVer, "ctlLocalDbVer");
            this.ctlLocalDbVer.Name = "ctlLocalDbVer";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // lblSrvLocation
            // 
            resources.ApplyResources(this.lblSrvLocation, "lblSrvLocation");
            this.lblSrvLocation.Name = "lblSrvLocation";
            // 
            // ctlLocalDBType
            // 
            resources.ApplyResources(this.ctlLocalDBType, "ctlLocalDBType");
            this.ctlLocalDBType.Name = "ctlLocalDBType";
            this.ctlLocalDBType.ReadOnly = true;
            // 
            // btnChangeLocalDB
            // 
            resources.ApplyResources(this.btnChangeLocalDB, "btnChangeLocalDB");
            this.btnChangeLocalDB.Name = "btnChangeLocalDB";
            this.btnChangeLocalDB.Click += new System.EventHandler(this.btnIntMore_Click);
            // 
            // lblbase2
            // 
            resources.ApplyResources(this.lblbase2, "lblbase2");
            this.lblbase2.Name = "lblbase2";
            // 
            // tabSync
            // 
            this.tabSync.Controls.Add(this.groupBoxSync2);
            this.tabSync.Controls.Add(this.lblSync12);
            this.tabSync.Controls.Add(this.groupBoxSync1);
            this.tabSync.Controls.Add(this.ctlSyncUseStat);
            this.tabSync.Controls.Add(this.ctlSyncClient);
            this.tabSync.Controls.Add(this.ctlSyncParams);
            this.tabSync.Controls.Add(this.ctlSyncProfile);
            resources.ApplyResources(this.tabSync, "tabSync");
            this.tabSync.Name = "tabSync";
            this.tabSync.UseVisualStyleBackColor = true;
            // 
            // groupBoxSync2
            // 
            this.groupBoxSync2.Controls.Add(this.btnClntUp);
            this.groupBoxSync2.Controls.Add(this.btnClntDown);
            this.groupBoxSync2.Controls.Add(this.btnTimetable);
            this.groupBoxSync2.Controls.Add(this.btnDelAll);
            this.groupBoxSync2.Controls.Add(this.btnDel);
            this.groupBoxSync2.Controls.Add(this.btnChange);
            this.groupBoxSync2.Controls.Add(this.btnAdd);
            this.groupBoxSync2.Controls.Add(this.ctlSyncClients);
            resources.ApplyResources(this.groupBoxSync2, "groupBoxSync2");
            this.groupBoxSync2.Name = "groupBoxSync2";
            this.groupBoxSync2.TabStop = false;
            // 
            // btnClntUp
            // 
            resources.ApplyResources(this.btnClntUp, "btnClntUp");
            this.btnClntUp.Name = "btnClntUp";
            this.btnClntUp.Click += new System.EventHandler(this.btnClntUp_Click);
            // 
            // btnClntDown
            // 
            resources.ApplyResources(this.btnClntDown, "btnClntDown");
            this.btnClntDown.Name = "btnClntDown";
            this.btnClntDown.Click += new System.EventHandler(this.btnClntDown_Click);
            // 
            // btnTimetable
            // 
            resources.ApplyResources(this.btnTimetable, "btnTimetable");
            this.btnTimetable.Name = "btnTimetable";
            this.btnTimetable.Click += new System.EventHandler(this.btnTimetable_Click);
            // 
            // btnDelAll
            // 
            resources.ApplyResources(this.btnDelAll, "btnDelAll");
            this.btnDelAll.Name = "btnDelAll";
            this.btnDelAll.Click += new System.EventHandler(this.btnDelAll_Click);
            // 
            // btnDel
            // 
            resources.ApplyResources(this.btnDel, "btnDel");
            this.btnDel.Name = "btnDel";
            this.btnDel.Click += new System.EventHandler(this.btnDel_Click);
            // 
            // btnChange
            // 
            resources.ApplyResources(this.btnChange, "btnChange");
            this.btnChange.Name = "btnChange";
            this.btnChange.Click += new System.EventHandler(this.btnChange_Click);
            // 
            // btnAdd
            // 
            resources.ApplyResources(this.btnAdd, "btnAdd");
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // ctlSyncClients
            // 
            resources.ApplyResources(this.ctlSyncClients, "ctlSyncClients");
            this.ctlSyncClients.DataMember = "";
            this.ctlSyncClients.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.ctlSyncClients.Name = "ctlSyncClients";
            this.ctlSyncClients.PreferredRowHeight = 20;
            this.ctlSyncClients.ReadOnly = true;
            this.ctlSyncClients.RowHeadersVisible = false;
            this.ctlSyncClients.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
            this.gridStyleClntSyncList});
            this.ctlSyncClients.DoubleClick += new System.EventHandler(this.ctlSyncClients_DoubleClick);
            // 
            // gridStyleClntSyncList
            // 
            this.gridStyleClntSyncList.AllowSorting = false;
            this.gridStyleClntSyncList.DataGrid = this.ctlSyncClients;
            this.gridStyleClntSyncList.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.gridStyleClntSyncList.MappingName = "ScheduledClients";
            resources.ApplyResources(this.gridStyleClntSyncList, "gridStyleClntSyncList");
            this.gridStyleClntSyncList.ReadOnly = true;
            this.gridStyleClntSyncList.RowHeadersVisible = false;
            this.gridStyleClntSyncList.SelectionForeColor = System.Drawing.Color.Black;
            // 
            // lblSync12
            // 
            resources.ApplyResources(this.lblSync12, "lblSync12");
            this.lblSync12.Name = "lblSync12";
            // 
            // groupBoxSync1
            // 
            this.groupBoxSync1.Controls.Add(this.ctlMaxDBConn);
            this.groupBoxSync1.Controls.Add(this.label6);
            this.groupBoxSync1.Controls.Add(this.ctlSyncType);
            this.groupBoxSync1.Controls.Add(this.lblSync1);
            this.groupBoxSync1.Controls.Add(this.lblScheduledClientsPort);
            this.groupBoxSync1.Controls.Add(this.lblOnlineSyncPort);
            this.groupBoxSync1.Controls.Add(this.ctlScheduledClientsPort);
            this.groupBoxSync1.Controls.Add(this.ctlClientsPort);
            resources.ApplyResources(this.groupBoxSync1, "groupBoxSync1");
            this.groupBoxSync1.Name = "groupBoxSync1";
            this.groupBoxSync1.TabStop = false;
            // 
            // ctlMaxDBConn
            // 
            resources.ApplyResources(this.ctlMaxDBConn, "ctlMaxDBConn");
            this.ctlMaxDBConn.Name = "ctlMaxDBConn";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // ctlSyncType
            // 
            this.ctlSyncType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ctlSyncType.Items.AddRange(new object[] {
            resources.GetString("ctlSyncType.Items"),
            resources.GetString("ctlSyncType.Items1")});
            resources.ApplyResources(this.ctlSyncType, "ctlSyncType");
            this.ctlSyncType.Name = "ctlSyncType";
            this.ctlSyncType.SelectionChangeCommitted += new System.EventHandler(this.ctlSyncType_SelectionChangeCommitted);
            // 
            // lblSync1
            // 
            resources.ApplyResources(this.lblSync1, "lblSync1");
            this.lblSync1.Name = "lblSync1";
            // 
            // lblScheduledClientsPort
            // 
            resources.ApplyResources(this.lblScheduledClientsPort, "lblScheduledClientsPort");
            this.lblScheduledClientsPort.Name = "lblScheduledClientsPort";
            // 
            // lblOnlineSyncPort
            // 
            resources.ApplyResources(this.lblOnlineSyncPort, "lblOnlineSyncPort");
            this.lblOnlineSyncPort.Name = "lblOnlineSyncPort";
            // 
            // ctlScheduledClientsPort
            // 
            resources.ApplyResources(this.ctlScheduledClientsPort, "ctlScheduledClientsPort");
            this.ctlScheduledClientsPort.Name = "ctlScheduledClientsPort";
            this.ctlScheduledClientsPort.Validating += new System.ComponentModel.CancelEventHandler(this.ctlScheduledClientsPort_Validating);
            // 
            // ctlClientsPort
            // 
            resources.ApplyResources(this.ctlClientsPort, "ctlClientsPort");
            this.ctlClientsPort.Name = "ctlClientsPort";
            this.ctlClientsPort.Validating += new System.ComponentModel.CancelEventHandler(this.ctlClientsPort_Validating);
            // 
            // ctlSyncUseStat
            // 
            resources.ApplyResources(this.ctlSyncUseStat, "ctlSyncUseStat");
            this.ctlSyncUseStat.Name = "ctlSyncUseStat";
            // 
            // ctlSyncClient
            // 
            this.ctlSyncClient.Checked = true;
            this.ctlSyncClient.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.ctlSyncClient, "ctlSyncClient");
            this.ctlSyncClient.Name = "ctlSyncClient";
            this.ctlSyncClient.CheckedChanged += new System.EventHandler(this.ctlSyncClient_CheckedChanged);
            // 
            // ctlSyncParams
            // 
            resources.ApplyResources(this.ctlSyncParams, "ctlSyncParams");
            this.ctlSyncParams.CaptionForeColor = System.Drawing.Color.White;
            this.ctlSyncParams.ColumnHeadersVisible = false;
            this.ctlSyncParams.DataMember = "";
            this.ctlSyncParams.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.ctlSyncParams.Name = "ctlSyncParams";
            this.ctlSyncParams.PreferredRowHeight = 20;
            this.ctlSyncParams.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
            this.gridStyleSyncParam});
            this.ctlSyncParams.Validating += new System.ComponentModel.CancelEventHandler(this.ctlSyncParams_Validating);
            // 
            // gridStyleSyncParam
            // 
            this.gridStyleSyncParam.AllowSorting = false;
            this.gridStyleSyncParam.ColumnHeadersVisible = false;
            this.gridStyleSyncParam.DataGrid = this.ctlSyncParams;
            this.gridStyleSyncParam.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.gridStyleSyncParam.MappingName = "DATASYNCSERVERCFG";
            resources.ApplyResources(this.gridStyleSyncParam, "gridStyleSyncParam");
            this.gridStyleSyncParam.RowHeadersVisible = false;
            this.gridStyleSyncParam.SelectionForeColor = System.Drawing.Color.Black;
            // 
            // ctlSyncProfile
            // 
            this.ctlSyncProfile.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.ctlSyncProfile, "ctlSyncProfile");
            this.ctlSyncProfile.Name = "ctlSyncProfile";
            this.ctlSyncProfile.SelectionChangeCommitted += new System.EventHandler(this.ctlSyncProfile_SelectionChangeCommitted);
            // 
            // tabPump
            // 
            this.tabPump.Controls.Add(this.groupBoxPumpTypeSync);
            this.tabPump.Controls.Add(this.ctlPumpProfile);
            this.tabPump.Controls.Add(this.lblPump13);
            this.tabPump.Controls.Add(this.ctlUseDataPump);
            this.tabPump.Controls.Add(this.groupBoxPump);
            this.tabPump.Controls.Add(this.ctlPumpParams);
            this.tabPump.Controls.Add(this.groupBoxPumpTypePump);
            resources.ApplyResources(this.tabPump, "tabPump");
            this.tabPump.Name = "tabPump";
            this.tabPump.UseVisualStyleBackColor = true;
            // 
            // groupBoxPumpTypeSync
            // 
            this.groupBoxPumpTypeSync.Controls.Add(this.chckbxDSSyncNewDataDisable);
            this.groupBoxPumpTypeSync.Controls.Add(this.chckbxDSSyncRealisationDisable);
            this.groupBoxPumpTypeSync.Controls.Add(this.ctlUsePumpChannelCompress);
            this.groupBoxPumpTypeSync.Controls.Add(this.ctlSysLogSendType);
            this.groupBoxPumpTypeSync.Controls.Add(this.label12);
            this.groupBoxPumpTypeSync.Controls.Add(this.ctlNotifyPort);
            this.groupBoxPumpTypeSync.Controls.Add(this.lblNotifyPort);
            this.groupBoxPumpTypeSync.Controls.Add(this.lblPump6);
            this.groupBoxPumpTypeSync.Controls.Add(this.ctlPumpDSConnParam);
            this.groupBoxPumpTypeSync.Controls.Add(this.lblPump12);
            this.groupBoxPumpTypeSync.Controls.Add(this.ctlTransportTypePump);
            resources.ApplyResources(this.groupBoxPumpTypeSync, "groupBoxPumpTypeSync");
            this.groupBoxPumpTypeSync.Name = "groupBoxPumpTypeSync";
            this.groupBoxPumpTypeSync.TabStop = false;
            // 
            // chckbxDSSyncRealisationDisable
            // 
            resources.ApplyResources(this.chckbxDSSyncRealisationDisable, "chckbxDSSyncRealisationDisable");
            this.chckbxDSSyncRealisationDisable.Name = "chckbxDSSyncRealisationDisable";
            this.chckbxDSSyncRealisationDisable.UseVisualStyleBackColor = true;
            // 
            // ctlUsePumpChannelCompress
            // 
            resources.ApplyResources(this.ctlUsePumpChannelCompress, "ctlUsePumpChannelCompress");
            this.ctlUsePumpChannelCompress.Name = "ctlUsePumpChannelCompress";
            this.ctlUsePumpChannelCompress.UseVisualStyleBackColor = true;
            // 
            // ctlSysLogSendType
            // 
            this.ctlSysLogSendType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ctlSysLogSendType.Items.AddRange(new object[] {
            resources.GetString("ctlSysLogSendType.Items"),
            resources.GetString("ctlSysLogSendType.Items1"),
            resources.GetString("ctlSysLogSendType.Items2")});
            resources.ApplyResources(this.ctlSysLogSendType, "ctlSysLogSendType");
            this.ctlSysLogSendType.Name = "ctlSysLogSendType";
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // ctlNotifyPort
            // 
            resources.ApplyResources(this.ctlNotifyPort, "ctlNotifyPort");
            this.ctlNotifyPort.Name = "ctlNotifyPort";
            this.ctlNotifyPort.Validating += new System.ComponentModel.CancelEventHandler(this.ctlNotifyPort_Validating);
            // 
            // lblNotifyPort
            // 
            resources.ApplyResources(this.lblNotifyPort, "lblNotifyPort");
            this.lblNotifyPort.Name = "lblNotifyPort";
            // 
            // lblPump6
            // 
            resources.ApplyResources(this.lblPump6, "lblPump6");
            this.lblPump6.Name = "lblPump6";
            // 
            // ctlPumpDSConnParam
            // 
            resources.ApplyResources(this.ctlPumpDSConnParam, "ctlPumpDSConnParam");
            this.ctlPumpDSConnParam.Name = "ctlPumpDSConnParam";
            // 
            // lblPump12
            // 
            resources.ApplyResources(this.lblPump12, "lblPump12");
            this.lblPump12.Name = "lblPump12";
            // 
            // ctlTransportTypePump
            // 
            this.ctlTransportTypePump.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ctlTransportTypePump.Items.AddRange(new object[] {
            resources.GetString("ctlTransportTypePump.Items"),
            resources.GetString("ctlTransportTypePump.Items1")});
            resources.ApplyResources(this.ctlTransportTypePump, "ctlTransportTypePump");
            this.ctlTransportTypePump.Name = "ctlTransportTypePump";
            this.ctlTransportTypePump.SelectionChangeCommitted += new System.EventHandler(this.ctlTransportTypePump_SelectionChangeCommitted);
            // 
            // ctlPumpProfile
            // 
            this.ctlPumpProfile.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.ctlPumpProfile, "ctlPumpProfile");
            this.ctlPumpProfile.Name = "ctlPumpProfile";
            this.ctlPumpProfile.SelectionChangeCommitted += new System.EventHandler(this.ctlPumpProfile_SelectionChangeCommitted);
            // 
            // lblPump13
            // 
            resources.ApplyResources(this.lblPump13, "lblPump13");
            this.lblPump13.Name = "lblPump13";
            // 
            // ctlUseDataPump
            // 
            this.ctlUseDataPump.Checked = true;
            this.ctlUseDataPump.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.ctlUseDataPump, "ctlUseDataPump");
            this.ctlUseDataPump.Name = "ctlUseDataPump";
            this.ctlUseDataPump.CheckedChanged += new System.EventHandler(this.ctlUseDataPump_CheckedChanged);
            // 
            // groupBoxPump
            // 
            this.groupBoxPump.Controls.Add(this.btnTestExtConn);
            this.groupBoxPump.Controls.Add(this.btnExtMore);
            this.groupBoxPump.Controls.Add(this.ctlExtBaseType);
            this.groupBoxPump.Controls.Add(this.lblPump2);
            resources.ApplyResources(this.groupBoxPump, "groupBoxPump");
            this.groupBoxPump.Name = "groupBoxPump";
            this.groupBoxPump.TabStop = false;
            // 
            // btnTestExtConn
            // 
            resources.ApplyResources(this.btnTestExtConn, "btnTestExtConn");
            this.btnTestExtConn.Name = "btnTestExtConn";
            this.btnTestExtConn.Click += new System.EventHandler(this.btnTestExtConn_Click);
            // 
            // btnExtMore
            // 
            resources.ApplyResources(this.btnExtMore, "btnExtMore");
            this.btnExtMore.Name = "btnExtMore";
            this.btnExtMore.Click += new System.EventHandler(this.btnExtMore_Click);
            // 
            // ctlExtBaseType
            // 
            this.ctlExtBaseType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ctlExtBaseType.Items.AddRange(new object[] {
            resources.GetString("ctlExtBaseType.Items"),
            resources.GetString("ctlExtBaseType.Items1"),
            resources.GetString("ctlExtBaseType.Items2"),
            resources.GetString("ctlExtBaseType.Items3"),
            resources.GetString("ctlExtBaseType.Items4"),
            resources.GetString("ctlExtBaseType.Items5"),
            resources.GetString("ctlExtBaseType.Items6")});
            resources.ApplyResources(this.ctlExtBaseType, "ctlExtBaseType");
            this.ctlExtBaseType.Name = "ctlExtBaseType";
            this.ctlExtBaseType.SelectionChangeCommitted += new System.EventHandler(this.ctlExtBaseType_SelectionChangeCommitted);
            // 
            // lblPump2
            // 
            resources.ApplyResources(this.lblPump2, "lblPump2");
            this.lblPump2.Name = "lblPump2";
            // 
            // ctlPumpParams
            // 
            resources.ApplyResources(this.ctlPumpParams, "ctlPumpParams");
            this.ctlPumpParams.CaptionForeColor = System.Drawing.Color.White;
            this.ctlPumpParams.ColumnHeadersVisible = false;
            this.ctlPumpParams.DataMember = "";
            this.ctlPumpParams.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.ctlPumpParams.Name = "ctlPumpParams";
            this.ctlPumpParams.PreferredRowHeight = 20;
            this.ctlPumpParams.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
            this.gridStylePumpParam});
            this.ctlPumpParams.Validating += new System.ComponentModel.CancelEventHandler(this.ctlPumpParams_Validating);
            // 
            // gridStylePumpParam
            // 
            this.gridStylePumpParam.DataGrid = this.ctlPumpParams;
            this.gridStylePumpParam.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.gridStylePumpParam.MappingName = "DATAPUMPCFG";
            resources.ApplyResources(this.gridStylePumpParam, "gridStylePumpParam");
            this.gridStylePumpParam.RowHeadersVisible = false;
            this.gridStylePumpParam.SelectionForeColor = System.Drawing.Color.Black;
            // 
            // groupBoxPumpTypePump
            // 
            this.groupBoxPumpTypePump.Controls.Add(this.ctlPumpExportType);
            this.groupBoxPumpTypePump.Controls.Add(this.labelPump20);
            this.groupBoxPumpTypePump.Controls.Add(this.ctlPumpUpdateType);
            this.groupBoxPumpTypePump.Controls.Add(this.btnMaskPath);
            this.groupBoxPumpTypePump.Controls.Add(this.ctlMaskPath);
            this.groupBoxPumpTypePump.Controls.Add(this.lblPump3);
            this.groupBoxPumpTypePump.Controls.Add(this.lblPump4);
            resources.ApplyResources(this.groupBoxPumpTypePump, "groupBoxPumpTypePump");
            this.groupBoxPumpTypePump.Name = "groupBoxPumpTypePump";
            this.groupBoxPumpTypePump.TabStop = false;
            // 
            // ctlPumpExportType
            // 
            this.ctlPumpExportType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ctlPumpExportType.Items.AddRange(new object[] {
            resources.GetString("ctlPumpExportType.Items"),
            resources.GetString("ctlPumpExportType.Items1")});
            resources.ApplyResources(this.ctlPumpExportType, "ctlPumpExportType");
            this.ctlPumpExportType.Name = "ctlPumpExportType";
            // 
            // labelPump20
            // 
            resources.ApplyResources(this.labelPump20, "labelPump20");
            this.labelPump20.Name = "labelPump20";
            // 
            // ctlPumpUpdateType
            // 
            this.ctlPumpUpdateType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.ctlPumpUpdateType, "ctlPumpUpdateType");
            this.ctlPumpUpdateType.Items.AddRange(new object[] {
            resources.GetString("ctlPumpUpdateType.Items"),
            resources.GetString("ctlPumpUpdateType.Items1")});
            this.ctlPumpUpdateType.Name = "ctlPumpUpdateType";
            // 
            // btnMaskPath
            // 
            resources.ApplyResources(this.btnMaskPath, "btnMaskPath");
            this.btnMaskPath.Name = "btnMaskPath";
            this.btnMaskPath.Click += new System.EventHandler(this.btnMaskPath_Click);
            // 
            // ctlMaskPath
            // 
            resources.ApplyResources(this.ctlMaskPath, "ctlMaskPath");
            this.ctlMaskPath.Name = "ctlMaskPath";
            // 
            // lblPump3
            // 
            resources.ApplyResources(this.lblPump3, "lblPump3");
            this.lblPump3.Name = "lblPump3";
            // 
            // lblPump4
            // 
            resources.ApplyResources(this.lblPump4, "lblPump4");
            this.lblPump4.Name = "lblPump4";
            // 
            // tabSAreaMgr
            // 
            this.tabSAreaMgr.Controls.Add(this.ctlSAreaMgrParams);
            this.tabSAreaMgr.Controls.Add(this.btnSAreaMgrParam);
            this.tabSAreaMgr.Controls.Add(this.ctlUseSAreaMgr);
            this.tabSAreaMgr.Controls.Add(this.groupBoxSAMgrConn);
            this.tabSAreaMgr.Controls.Add(this.ctlUseSAreaMgrPump);
            resources.ApplyResources(this.tabSAreaMgr, "tabSAreaMgr");
            this.tabSAreaMgr.Name = "tabSAreaMgr";
            this.tabSAreaMgr.UseVisualStyleBackColor = true;
            // 
            // ctlSAreaMgrParams
            // 
            resources.ApplyResources(this.ctlSAreaMgrParams, "ctlSAreaMgrParams");
            this.ctlSAreaMgrParams.CaptionForeColor = System.Drawing.Color.White;
            this.ctlSAreaMgrParams.ColumnHeadersVisible = false;
            this.ctlSAreaMgrParams.DataMember = "";
            this.ctlSAreaMgrParams.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.ctlSAreaMgrParams.Name = "ctlSAreaMgrParams";
            this.ctlSAreaMgrParams.PreferredRowHeight = 20;
            this.ctlSAreaMgrParams.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
            this.gridStyleSAreaMgrPumpParam});
            this.ctlSAreaMgrParams.Validating += new System.ComponentModel.CancelEventHandler(this.ctlSAreaMgrParams_Validating);
            // 
            // gridStyleSAreaMgrPumpParam
            // 
            this.gridStyleSAreaMgrPumpParam.AllowSorting = false;
            this.gridStyleSAreaMgrPumpParam.DataGrid = this.ctlSAreaMgrParams;
            this.gridStyleSAreaMgrPumpParam.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.gridStyleSAreaMgrPumpParam.MappingName = "SAREAMGRPUMPCFG";
            resources.ApplyResources(this.gridStyleSAreaMgrPumpParam, "gridStyleSAreaMgrPumpParam");
            this.gridStyleSAreaMgrPumpParam.RowHeadersVisible = false;
            this.gridStyleSAreaMgrPumpParam.SelectionForeColor = System.Drawing.Color.Black;
            // 
            // btnSAreaMgrParam
            // 
            resources.ApplyResources(this.btnSAreaMgrParam, "btnSAreaMgrParam");
            this.btnSAreaMgrParam.Name = "btnSAreaMgrParam";
            this.btnSAreaMgrParam.Click += new System.EventHandler(this.btnSAreaMgrParam_Click);
            // 
            // ctlUseSAreaMgr
            // 
            this.ctlUseSAreaMgr.Checked = true;
            this.ctlUseSAreaMgr.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.ctlUseSAreaMgr, "ctlUseSAreaMgr");
            this.ctlUseSAreaMgr.Name = "ctlUseSAreaMgr";
            this.ctlUseSAreaMgr.CheckedChanged += new System.EventHandler(this.ctlUseSAreaMgr_CheckedChanged);
            // 
            // groupBoxSAMgrConn
            // 
            this.groupBoxSAMgrConn.Controls.Add(this.btnTestSAreaMgrConn);
            this.groupBoxSAMgrConn.Controls.Add(this.btnSAreaMgrConnMore);
            this.groupBoxSAMgrConn.Controls.Add(this.ctlSAreaMgrBaseType);
            this.groupBoxSAMgrConn.Controls.Add(this.label11);
            resources.ApplyResources(this.groupBoxSAMgrConn, "groupBoxSAMgrConn");
            this.groupBoxSAMgrConn.Name = "groupBoxSAMgrConn";
            this.groupBoxSAMgrConn.TabStop = false;
            // 
            // btnTestSAreaMgrConn
            // 
            resources.ApplyResources(this.btnTestSAreaMgrConn, "btnTestSAreaMgrConn");
            this.btnTestSAreaMgrConn.Name = "btnTestSAreaMgrConn";
            this.btnTestSAreaMgrConn.Click += new System.EventHandler(this.btnTestSAreaMgrConn_Click);
            // 
            // btnSAreaMgrConnMore
            // 
            resources.ApplyResources(this.btnSAreaMgrConnMore, "btnSAreaMgrConnMore");
            this.btnSAreaMgrConnMore.Name = "btnSAreaMgrConnMore";
            this.btnSAreaMgrConnMore.Click += new System.EventHandler(this.btnSAreaMgrConnMore_Click);
            // 
            // ctlSAreaMgrBaseType
            // 
            this.ctlSAreaMgrBaseType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ctlSAreaMgrBaseType.Items.AddRange(new object[] {
            resources.GetString("ctlSAreaMgrBaseType.Items"),
            resources.GetString("ctlSAreaMgrBaseType.Items1"),
            resources.GetString("ctlSAreaMgrBaseType.Items2"),
            resources.GetString("ctlSAreaMgrBaseType.Items3")});
            resources.ApplyResources(this.ctlSAreaMgrBaseType, "ctlSAreaMgrBaseType");
            this.ctlSAreaMgrBaseType.Name = "ctlSAreaMgrBaseType";
            this.ctlSAreaMgrBaseType.SelectionChangeCommitted += new System.EventHandler(this.ctlSAreaMgrBaseType_SelectionChangeCommitted);
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // ctlUseSAreaMgrPump
            // 
            resources.ApplyResources(this.ctlUseSAreaMgrPump, "ctlUseSAreaMgrPump");
            this.ctlUseSAreaMgrPump.Name = "ctlUseSAreaMgrPump";
            this.ctlUseSAreaMgrPump.CheckedChanged += new System.EventHandler(this.ctlUseSAreaMgrPump_CheckedChanged);
            // 
            // tabProcessing
            // 
            this.tabProcessing.Controls.Add(this.panelLoyalty);
            resources.ApplyResources(this.tabProcessing, "tabProcessing");
            this.tabProcessing.Name = "tabProcessing";
            this.tabProcessing.UseVisualStyleBackColor = true;
            // 
            // panelLoyalty
            // 
            this.panelLoyalty.Controls.Add(this.ctlUseLoyalty);
            this.panelLoyalty.Controls.Add(this.ctlProcessingPumpParams);
            this.panelLoyalty.Controls.Add(this.groupBoxProcessingParam);
            resources.ApplyResources(this.panelLoyalty, "panelLoyalty");
            this.panelLoyalty.Name = "panelLoyalty";
            // 
            // ctlUseLoyalty
            // 
            resources.ApplyResources(this.ctlUseLoyalty, "ctlUseLoyalty");
            this.ctlUseLoyalty.Name = "ctlUseLoyalty";
            this.ctlUseLoyalty.UseVisualStyleBackColor = true;
            this.ctlUseLoyalty.CheckedChanged += new System.EventHandler(this.ctlUseLoyalty_CheckedChanged);
            // 
            // ctlProcessingPumpParams
            // 
            resources.ApplyResources(this.ctlProcessingPumpParams, "ctlProcessingPumpParams");
            this.ctlProcessingPumpParams.CaptionForeColor = System.Drawing.Color.White;
            this.ctlProcessingPumpParams.ColumnHeadersVisible = false;
            this.ctlProcessingPumpParams.DataMember = "";
            this.ctlProcessingPumpParams.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.ctlProcessingPumpParams.Name = "ctlProcessingPumpParams";
            this.ctlProcessingPumpParams.PreferredRowHeight = 20;
            this.ctlProcessingPumpParams.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
            this.gridStyleProcessingPumpParam});
            this.ctlProcessingPumpParams.Validating += new System.ComponentModel.CancelEventHandler(this.ctlProcessingPumpParams_Validating);
            // 
            // gridStyleProcessingPumpParam
            // 
            this.gridStyleProcessingPumpParam.AllowSorting = false;
            this.gridStyleProcessingPumpParam.DataGrid = this.ctlProcessingPumpParams;
            this.gridStyleProcessingPumpParam.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.gridStyleProcessingPumpParam.MappingName = "PROCESSINGPUMPCFG";
            resources.ApplyResources(this.gridStyleProcessingPumpParam, "gridStyleProcessingPumpParam");
            this.gridStyleProcessingPumpParam.RowHeadersVisible = false;
            this.gridStyleProcessingPumpParam.SelectionForeColor = System.Drawing.Color.Black;
            // 
            // groupBoxProcessingParam
            // 
            this.groupBoxProcessingParam.Controls.Add(this.ctlGoodsRefundPeriod);
            this.groupBoxProcessingParam.Controls.Add(this.label13);
            resources.ApplyResources(this.groupBoxProcessingParam, "groupBoxProcessingParam");
            this.groupBoxProcessingParam.Name = "groupBoxProcessingParam";
            this.groupBoxProcessingParam.TabStop = false;
            // 
            // ctlGoodsRefundPeriod
            // 
            resources.ApplyResources(this.ctlGoodsRefundPeriod, "ctlGoodsRefundPeriod");
            this.ctlGoodsRefundPeriod.Name = "ctlGoodsRefundPeriod";
            this.ctlGoodsRefundPeriod.Validating += new System.ComponentModel.CancelEventHandler(this.ctlGoodsRefundPeriod_Validating);
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // tabMsg
            // 
            this.tabMsg.Controls.Add(this.msgGroupBox);
            this.tabMsg.Controls.Add(this.btnSendTestMail);
            this.tabMsg.Controls.Add(this.ctlSendMailMsg);
            resources.ApplyResources(this.tabMsg, "tabMsg");
            this.tabMsg.Name = "tabMsg";
            this.tabMsg.UseVisualStyleBackColor = true;
            // 
            // msgGroupBox
            // 
            this.msgGroupBox.Controls.Add(this.label14);
            this.msgGroupBox.Controls.Add(this.ctlEMailMessageRepeatTime);
            this.msgGroupBox.Controls.Add(this.ctlEMailFrom);
            this.msgGroupBox.Controls.Add(this.lblMsg3);
            this.msgGroupBox.Controls.Add(this.ctlEMailTo);
            this.msgGroupBox.Controls.Add(this.ctlSMTPServer);
            this.msgGroupBox.Controls.Add(this.lblMsg2);
            this.msgGroupBox.Controls.Add(this.lblMsg1);
            resources.ApplyResources(this.msgGroupBox, "msgGroupBox");
            this.msgGroupBox.Name = "msgGroupBox";
            this.msgGroupBox.TabStop = false;
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // 
            // ctlEMailMessageRepeatTime
            // 
            resources.ApplyResources(this.ctlEMailMessageRepeatTime, "ctlEMailMessageRepeatTime");
            this.ctlEMailMessageRepeatTime.Name = "ctlEMailMessageRepeatTime";
            // 
            // ctlEMailFrom
            // 
            resources.ApplyResources(this.ctlEMailFrom, "ctlEMailFrom");
            this.ctlEMailFrom.Name = "ctlEMailFrom";
            // 
            // lblMsg3
            // 
            resources.ApplyResources(this.lblMsg3, "lblMsg3");
            this.lblMsg3.Name = "lblMsg3";
            // 
            // ctlEMailTo
            // 
            resources.ApplyResources(this.ctlEMailTo, "ctlEMailTo");
            this.ctlEMailTo.Name = "ctlEMailTo";
            // 
            // ctlSMTPServer
            // 
            resources.ApplyResources(this.ctlSMTPServer, "ctlSMTPServer");
            this.ctlSMTPServer.Name = "ctlSMTPServer";
            // 
            // lblMsg2
            // 
            resources.ApplyResources(this.lblMsg2, "lblMsg2");
            this.lblMsg2.Name = "lblMsg2";
            // 
            // lblMsg1
            // 
            resources.ApplyResources(this.lblMsg1, "lblMsg1");
            this.lblMsg1.Name = "lblMsg1";
            // 
            // btnSendTestMail
            // 
            resources.ApplyResources(this.btnSendTestMail, "btnSendTestMail");
            this.btnSendTestMail.Name = "btnSendTestMail";
            this.btnSendTestMail.Click += new System.EventHandler(this.btnSendTestMail_Click);
            // 
            // ctlSendMailMsg
            // 
            resources.ApplyResources(this.ctlSendMailMsg, "ctlSendMailMsg");
            this.ctlSendMailMsg.Name = "ctlSendMailMsg";
            this.ctlSendMailMsg.CheckedChanged += new System.EventHandler(this.ctlSendMailMsg_CheckedChanged);
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.Tag = "";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // maskFileBrowser
            // 
            this.maskFileBrowser.DefaultExt = "msk";
            resources.ApplyResources(this.maskFileBrowser, "maskFileBrowser");
            this.maskFileBrowser.RestoreDirectory = true;
            // 
            // chckbxDSSyncNewDataDisable
            // 
            resources.ApplyResources(this.chckbxDSSyncNewDataDisable, "chckbxDSSyncNewDataDisable");
            this.chckbxDSSyncNewDataDisable.Name = "chckbxDSSyncNewDataDisable";
            this.chckbxDSSyncNewDataDisable.UseVisualStyleBackColor = true;
            // 
            // SettingsForm
            // 
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.tabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingsForm";
            this.ShowInTaskbar = false;
            this.Closing += new System.ComponentModel.CancelEventHandler(this.SettingsForm_Closing);
            this.tabControl1.ResumeLayout(false);
            this.tabCommon.ResumeLayout(false);
            this.tabCommon.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.tabDatabase.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tabSync.ResumeLayout(false);
            this.groupBoxSync2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ctlSyncClients)).EndInit();
            this.groupBoxSync1.ResumeLayout(false);
            this.groupBoxSync1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ctlSyncParams)).EndInit();
            this.tabPump.ResumeLayout(false);
            this.groupBoxPumpTypeSync.ResumeLayout(false);
            this.groupBoxPumpTypeSync.PerformLayout();
            this.groupBoxPump.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ctlPumpParams)).EndInit();
            this.groupBoxPumpTypePump.ResumeLayout(false);
            this.groupBoxPumpTypePump.PerformLayout();
            this.tabSAreaMgr.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ctlSAreaMgrParams)).EndInit();
            this.groupBoxSAMgrConn.ResumeLayout(false);
            this.tabProcessing.ResumeLayout(false);
            this.panelLoyalty.ResumeLayout(false);
            this.panelLoyalty.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ctlProcessingPumpParams)).EndInit();
            this.groupBoxProcessingParam.ResumeLayout(false);
            this.groupBoxProcessingParam.PerformLayout();
            this.tabMsg.ResumeLayout(false);
            this.msgGroupBox.ResumeLayout(false);
            this.msgGroupBox.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion
		#endregion

		#region Инициализация
		/// <summary>
		/// Sets starting indices before the settings are known. ShowSettings later overwrites both,
		/// through SelectPumpDbType and through the transport branch.
		/// </summary>
		private void InitDialog() 
		{
			// Index 0 is MsAccess. Until SelectPumpDbType runs, GetPumpSelectedDbType and
			// UpdateLoyaltyControls see this value.
			ctlExtBaseType.SelectedIndex = 0;

			// Index 0 is Tcp, so GetPumpChannelType returns Tcp until ShowSettings sets the stored
			// channel.
			ctlTransportTypePump.SelectedIndex = 0;
		}


        /// <summary>
        /// Builds three read-only columns mapped to EntryName, ChannelType and ConnParam, 130, 75
        /// and 125 pixels wide. SyncClientsGridResize then stretches the first column to fill the
        /// grid.
        /// </summary>
        private void InitClientsListGridStyle()
        {
            // Clearing first drops any column styles the designer created, so AddRange leaves
            // exactly these three.
            gridStyleClntSyncList.GridColumnStyles.Clear();

            QuaneRen.Globals.DataGridStyles.ColoredTextBoxColumn colWithName = new ColoredTextBoxColumn();
            // The channel column uses ScheduledClientsColumn, while the other two columns use the
            // plain colored text column.
            ScheduledClientsColumn colWithChannel = new ScheduledClientsColumn();
            QuaneRen.Globals.DataGridStyles.ColoredTextBoxColumn colWithParams = new ColoredTextBoxColumn();

            // 
            // colWithName
            // 
            colWithName.Format = "";
            colWithName.FormatInfo = null;
            colWithName.HeaderText = CultureStrings.ClientColumnName;
            // Mapping names must equal the column names of the ScheduledClients table; a column
            // whose name does not match stays empty.
            colWithName.MappingName = "EntryName";
            colWithName.ReadOnly = true;
            colWithName.ShowSelect = true;
            colWithName.Width = 130;
            // 
            // colWithChannel
            // 
            colWithChannel.Format = "";
            colWithChannel.FormatInfo = null;
            colWithChannel.HeaderText = CultureStrings.ConnColumnName;
            colWithChannel.MappingName = "ChannelType";
            colWithChannel.ReadOnly = true;
            colWithChannel.ShowSelect = true;
            colWithChannel.Width = 75;
            // 
            // colWithParams
            // 
            colWithParams.Format = "";
            colWithParams.FormatInfo = null;
            colWithParams.HeaderText = CultureStrings.ParamsColumnName;
            colWithParams.MappingName = "ConnParam";
            colWithParams.ReadOnly = true;
            colWithParams.ShowSelect = true;
            colWithParams.Width = 125;
            // 
            // gridStyleClntSyncList
            // 
            gridStyleClntSyncList.GridColumnStyles.AddRange(
                new System.Windows.Forms.DataGridColumnStyle[] {colWithName, colWithChannel, colWithParams});
            // Must run after AddRange, because it sums the widths of the columns just added.
            SyncClientsGridResize();
        }


        /// <summary>
        /// The description column is read-only at 350 pixels and the CfgValue column is 60 pixels.
        /// The value column is a ColoredTextBoxColumnEx because PumpProfileAccessUpdate casts
        /// GridColumnStyles[1] to that type to switch its ReadOnly flag.
        /// </summary>
        private void InitPumpParamGridStyle()
        {
            gridStylePumpParam.GridColumnStyles.Clear();

            // 
            // colWithDescriptionPumpParam
            // 
            QuaneRen.Globals.DataGridStyles.ColoredTextBoxColumn colWithDescriptionPumpParam = new ColoredTextBoxColumn();
            colWithDescriptionPumpParam.Format = "";
            colWithDescriptionPumpParam.FormatInfo = null;
            colWithDescriptionPumpParam.HeaderText = CultureStrings.ParamColumnName;
            colWithDescriptionPumpParam.MappingName = "Description";
            colWithDescriptionPumpParam.ReadOnly = true;
            colWithDescriptionPumpParam.Width = 350;
            // 
            // colWithValuePumpParam
            // 
            QuaneRen.Globals.DataGridStyles.ColoredTextBoxColumnEx colWithValuePumpParam = new ColoredTextBoxColumnEx();
            colWithValuePumpParam.Format = "";
            colWithValuePumpParam.FormatInfo = null;
            colWithValuePumpParam.HeaderText = CultureStrings.ValueColumnName;
            colWithValuePumpParam.MappingName = "CfgValue";
            colWithValuePumpParam.Width = 60;

            // Order matters: index 1 must be the value column for the cast in
            // PumpProfileAccessUpdate.
            gridStylePumpParam.GridColumnStyles.AddRange(
                new System.Windows.Forms.DataGridColumnStyle[] { colWithDescriptionPumpParam, colWithValuePumpParam });
            
        }

		/// <summary>
		/// Same layout as the pump grid, but the value column is a plain DataGridTextBoxColumn.
		/// Nothing in this form changes its ReadOnly flag, so every value stays editable.
		/// </summary>
		private void InitSAreaMgrPumpParamGridStyle() 
		{
			gridStyleSAreaMgrPumpParam.GridColumnStyles.Clear();

			QuaneRen.Globals.DataGridStyles.ColoredTextBoxColumn colWithDescriptionPumpParam = new ColoredTextBoxColumn();
			System.Windows.Forms.DataGridTextBoxColumn colWithValuePumpParam = new System.Windows.Forms.DataGridTextBoxColumn();

			// 
			// colWithDescriptionPumpParam
			// 
			colWithDescriptionPumpParam.Format = "";
			colWithDescriptionPumpParam.FormatInfo = null;
			colWithDescriptionPumpParam.HeaderText = CultureStrings.ParamColumnName;
			colWithDescriptionPumpParam.MappingName = "Description";
			colWithDescriptionPumpParam.ReadOnly = true;
			colWithDescriptionPumpParam.Width = 350;
			// 
			// colWithValuePumpParam
			// 
			colWithValuePumpParam.Format = "";
			colWithValuePumpParam.FormatInfo = null;
			colWithValuePumpParam.HeaderText = CultureStrings.ValueColumnName;
			colWithValuePumpParam.MappingName = "CfgValue";
			colWithValuePumpParam.Width = 60;
			// 
			// gridStylePumpParam
			// 
			gridStyleSAreaMgrPumpParam.GridColumnStyles.AddRange(
				new System.Windows.Forms.DataGridColumnStyle[] {colWithDescriptionPumpParam, colWithValuePumpParam});
		}


		/// <summary>
		/// Same two columns as the SAreaMgr grid. The value column stays editable, and
		/// VerifyProcessingPumpParams checks what is typed into it.
		/// </summary>
		private void InitProcessingPumpParamGridStyle()
		{
			gridStyleProcessingPumpParam.GridColumnStyles.Clear();

			QuaneRen.Globals.DataGridStyles.ColoredTextBoxColumn colWithDescriptionPumpParam = new ColoredTextBoxColumn();
			System.Windows.Forms.DataGridTextBoxColumn colWithValuePumpParam = new System.Windows.Forms.DataGridTextBoxColumn();

			// 
			// colWithDescriptionPumpParam
			// 
			colWithDescriptionPumpParam.Format = "";
			colWithDescriptionPumpParam.FormatInfo = null;
			colWithDescriptionPumpParam.HeaderText = CultureStrings.ParamColumnName;
			colWithDescriptionPumpParam.MappingName = "Description";
			colWithDescriptionPumpParam.ReadOnly = true;
			colWithDescriptionPumpParam.Width = 350;
			// 
			// colWithValuePumpParam
			// 
			colWithValuePumpParam.Format = "";
			colWithValuePumpParam.FormatInfo = null;
			colWithValuePumpParam.HeaderText = CultureStrings.ValueColumnName;
			colWithValuePumpParam.MappingName = "CfgValue";
			colWithValuePumpParam.Width = 60;
			// 
			// gridStylePumpParam
			// 
			gridStyleProcessingPumpParam.GridColumnStyles.AddRange(
				new System.Windows.Forms.DataGridColumnStyle[] { colWithDescriptionPumpParam, colWithValuePumpParam });
		}


		/// <summary>
		/// Builds the description column and the CFGVALUE column. SyncProfileAccessUpdate later
		/// casts GridColumnStyles[1] to ColoredTextBoxColumnEx to lock it for profiles other than
		/// the user profile.
		/// </summary>
		private void InitSyncParamGridStyle()
		{
			gridStyleSyncParam.GridColumnStyles.Clear();

			QuaneRen.Globals.DataGridStyles.ColoredTextBoxColumn colWithDescription = new ColoredTextBoxColumn();
			QuaneRen.Globals.DataGridStyles.ColoredTextBoxColumnEx colWithValue = new ColoredTextBoxColumnEx();

			// 
			// colWithDescriptionPumpParam
			// 
			colWithDescription.Format = "";
			colWithDescription.FormatInfo = null;
			colWithDescription.HeaderText = CultureStrings.ParamColumnName;
			colWithDescription.MappingName = "Description";
			colWithDescription.ReadOnly = true;
			colWithDescription.Width = 350;
			// 
			// colWithValuePumpParam
			// 
			colWithValue.Format = "";
			colWithValue.FormatInfo = null;
			colWithValue.HeaderText = CultureStrings.ValueColumnName;
			colWithValue.MappingName = "CFGVALUE";
			colWithValue.Width = 60;
			// Editable is only the starting state; SyncProfileAccessUpdate sets this flag again on
			// every profile change.
			colWithValue.ReadOnly = false;
			// 
			// gridStylePumpParam
			// 
			gridStyleSyncParam.GridColumnStyles.AddRange(
				new System.Windows.Forms.DataGridColumnStyle[] {colWithDescription, colWithValue});
		}

        /// <summary>
        /// Влияет ли разрешемость экрана на вид колонок грида 
        /// </summary>
		private void SyncClientsGridResize()
		{
			// Widens the first column by the space left after all column widths and a 5 pixel
			// border. Example: a grid 400 wide with columns 130+75+125 = 330 grows the first
			// column by 400-330-5 = 65, to 195. A grid narrower than 335 shrinks the column
			// instead.
			const int bord_size = 5;
			int columnsWidth = 0;
			// TableStyles[0] is gridStyleClntSyncList, the only style the designer adds to this
			// grid.
			foreach( System.Windows.Forms.DataGridColumnStyle columnStyle in ctlSyncClients.TableStyles[0].GridColumnStyles)
			{
				columnsWidth += columnStyle.Width;
			}
			// Увеличим уширину первой колонки, сжав ее после инициализации
			
			ctlSyncClients.TableStyles[0].GridColumnStyles[0].Width
				+= ctlSyncClients.Width - columnsWidth - bord_size;
		}
		#endregion

		/// <summary>
		/// Fills every control from appSettings, and the order matters. The combos are bound before
		/// any filter reads their SelectedValue, and the sync type index is set before
		/// ShowSyncControls. The final Update calls run after every combo holds its stored value,
		/// because the CheckedChanged handlers raised while the checkboxes are set see partly
		/// loaded controls.
		/// </summary>
		private void ShowSettings()
		{
			ctlSystemName.Text	= appSettings.LocalSystemName;
			ctlSystemID.Text	= appSettings.LocalSystemID.ToString();
			ctlSalesArea.Text	= appSettings.SalesArea;

			ctlWaitBeforeConnect.Text = appSettings.LocalDBWaitConnect.ToString();

			// The autorun state comes from the system, not from appSettings. Autorun.SetAutorun
			// writes it back on OK.
			ctlAutoRunSrv.Checked = Autorun.IsAutorun(MPSettings.LocalSystemType);
			ctlLogMaxSize.Text = appSettings.FileLogSizeInMBytes.ToString();

			ctlUseWebGate.Checked = appSettings.UseWebGate;
			ctlWebGatePort.Text = appSettings.WebGatePort.ToString();
			// Set explicitly because ctlUseWebGate starts unchecked, so loading false raises no
			// CheckedChanged that would do it.
			lblWebGatePort.Visible = appSettings.UseWebGate;
			ctlWebGatePort.Visible = appSettings.UseWebGate;
			btnWebGateMonitorParam.Visible = appSettings.UseWebGate;

            // Online синхронизация
            ctlSyncUseStat.Checked = appSettings.DataSyncUseStat;
            ctlSyncClients.DataSource = appSettings.ScheduledClients;

            // The up/down buttons walk this view sorted by priority, so adjacent rows on screen
            // hold adjacent priorities. GetMaxClientSyncPriority and SelectClient read the same
            // view.
            CurrencyManager cm = (CurrencyManager)BindingContext[ctlSyncClients.DataSource, ctlSyncClients.DataMember];
            DataView dv = (DataView)cm.List;
            dv.Sort = SyncConst.ScheduledClients.Priority;

			// Setting this may raise ctlSyncClient_CheckedChanged while ctlSyncType still has its
			// old index. The explicit ShowSyncControls call below repeats that work once the index
			// is set.
			ctlSyncClient.Checked = appSettings.UseSync;

			// Every type other than Online maps to index 1.
			if (appSettings.ClntSyncType == ClientsSyncType.Online)
				ctlSyncType.SelectedIndex = 0;
			else
				ctlSyncType.SelectedIndex = 1;

			ShowSyncControls(ctlSyncClient.Checked);

			ctlClientsPort.Text = appSettings.ClientsPort.ToString();
			ctlScheduledClientsPort.Text = appSettings.ScheduledClientsPort.ToString();

			ctlUseDataPump.Checked		= appSettings.UsePump;
			ctlMaskPath.Text			= appSettings.PumpMask;
			ctlPumpDSConnParam.Text		= appSettings.PumpDSLocation;
			ctlUsePumpChannelCompress.Checked = appSettings.UsePumpChannelCompress;
			chckbxDSSyncRealisationDisable.Checked = appSettings.IsLockSendRealization;
			chckbxDSSyncNewDataDisable.Checked = appSettings.IsLockSendNewData;

			// Every channel other than Tcp maps to index 1, which GetPumpChannelType reads back as
			// Udp.
			if(appSettings.PumpChannelType == ChannelType.Tcp)
				ctlTransportTypePump.SelectedIndex = 0;
			else
				ctlTransportTypePump.SelectedIndex = 1;

			// ShowPumpControls decides from appSettings.PumpSourceType, which is already loaded.
			// ctlExtBaseType, however, still holds InitDialog's index, so the
			// UpdateLoyaltyControls inside this call may judge DataSync wrongly. The
			// UpdateLoyaltyControls call at the end of ShowSettings repeats it with the stored
			// type.
			ShowPumpControls(ctlUseDataPump.Checked);

			/// Интеграция с программой лояльности
			ctlUseLoyalty.Checked = appSettings.UseLoyaltyIntegration;
			ctlGoodsRefundPeriod.Text = appSettings.GoodsRefundPeriod.ToString();

			ShowProcessingPumpControls(ctlUseLoyalty.Checked);

			ctlClearIgnoredDirs.Checked = appSettings.ClearIgnoredDirs;
			ctlMaxDBConn.Text = appSettings.MaxDBConnection.ToString();
			
			// External DB

			lblSrvLocation.Visible = (appSettings.LocalDBType != DBType.Microvista);
			// The server location row is hidden only when the local database is Microvista.
			ctlSrvLocation.Visible = (appSettings.LocalDBType != DBType.Microvista);

			ctlSrvLocation.Text		= appSettings.LocalDBServerLocation;
			ctlBaseName.Text		= appSettings.LocalDBName;
			ctlLogin.Text			= appSettings.LocalDBLogin;
			// The version is appended directly after the localized prefix, with no separator added
			// here.
			ctlLocalDbVer.Text		= CultureStrings.Version + appSettings.LocalDBVersion;
			
			ctlLogClearPeriod.Text	= appSettings.LogClearPeriod.ToString();
			ctlSalesClearPeriod.Text = appSettings.SalesClearPeriod.ToString();
			ctlPostPonedRecClearPeriod.Text = appSettings.PostPonedRecClearPeriod.ToString();
			ctlLocalDBType.Text		= appSettings.DBAccessor.GetRDMSName();

			// These Select* calls throw MPException for a type they do not know. The exception
			// leaves ShowSettings and Execute before ShowDialog, so the form is never shown.
			SelectSysLogSendType(appSettings.SysLogSendType);

			SelectPumpDbType(appSettings.PumpSourceType);

			// An unknown update or export type leaves its combo unchanged. On OK,
			// GetPumpDirSelectedUpdateType and GetPumpSelectedDataExportType then fall back to
			// index 0 with a warning.
			SelectPumpDirUpdateType(appSettings.PumpDirUpdateType);

			SelectPumpDataExportType(appSettings.PumpDataExportType);

			ctlNotifyPort.Text = appSettings.NotifyPort.ToString();

			// Отправка почты
			ctlSendMailMsg.Checked = appSettings.SendMail;
			ShowMsgControls(ctlSendMailMsg.Checked);
			ctlSMTPServer.Text = appSettings.SMTPSrv;
			ctlEMailTo.Text = appSettings.EMailAddressTo;
			ctlEMailFrom.Text = appSettings.EMailAddressFrom;
			ctlEMailMessageRepeatTime.Text = appSettings.EMailMessageRepeatTime.ToString();

			// Профили синхронизации
			ctlSyncProfile.DataSource = appSettings.DataSyncProfile;
			// DisplayMember and ValueMember are set before SelectedValue, because selecting by
			// value needs ValueMember to know which column to match.
			ctlSyncProfile.DisplayMember = SyncConst.SyncProfile.ProfileName;
			ctlSyncProfile.ValueMember = SyncConst.SyncProfile.ProfileID;
			ctlSyncProfile.SelectedValue = appSettings.CurSyncProfileID;

			// Профили чтения данных с оборудования
			ctlPumpProfile.DataSource = appSettings.DataPumpProfile;
			ctlPumpProfile.DisplayMember = SyncConst.PumpProfile.ProfileName;
			ctlPumpProfile.ValueMember = SyncConst.PumpProfile.ProfileID;
			ctlPumpProfile.SelectedValue = appSettings.CurPumpProfileID;

			// Параметры синхронизация
			ctlSyncParams.DataSource = appSettings.SyncParam;
			CurrencyManager cmSyncParam = (CurrencyManager)BindingContext[ctlSyncParams.DataSource, ctlSyncParams.DataMember];
			DataView dvSyncParam = (DataView)cmSyncParam.List;
			// If no profile is selected, SelectedValue is null and Convert.ToInt32 yields 0, so
			// the filter becomes ProfileID=0. Example: selected profile 3 gives a filter of the
			// profile column equal to 3.
			dvSyncParam.RowFilter = GetSyncParamsFilter(Convert.ToInt32(ctlSyncProfile.SelectedValue));
			// Turning off delete and new keeps the grid from adding or removing parameter rows, so
			// only values can be edited.
			dvSyncParam.AllowDelete = false; 
			dvSyncParam.AllowNew = false;

			// Параметры приема данных с оборудования для сетевого соединения
			ctlPumpParams.DataSource = appSettings.PumpParam;
			CurrencyManager cmPump = (CurrencyManager)BindingContext[ctlPumpParams.DataSource, ctlPumpParams.DataMember];
			DataView dvPump = (DataView)cmPump.List;
			dvPump.RowFilter = GetPumpParamsFilter(Convert.ToInt32(ctlPumpProfile.SelectedValue));
			dvPump.AllowDelete = false;
			dvPump.AllowNew = false;

			// АСУ ТО
			ctlSAreaMgrParams.DataSource = appSettings.SAreaMgrPumpParam;
			// No row filter is set on this view, so every SAreaMgr parameter row is shown.
			CurrencyManager cmAsuto = (CurrencyManager)BindingContext[ctlSAreaMgrParams.DataSource, ctlSAreaMgrParams.DataMember];
			DataView dvAsuto = (DataView)cmAsuto.List;
			dvAsuto.AllowDelete = false;
			dvAsuto.AllowNew = false;

			ctlProcessingPumpParams.DataSource = appSettings.ProcessingPumpParam;
			// Reuses the cmPump and dvPump variables for the processing grid; the pump grid's view
			// was already configured above.
			cmPump = (CurrencyManager)BindingContext[ctlProcessingPumpParams.DataSource, ctlProcessingPumpParams.DataMember];
			dvPump = (DataView)cmPump.List;
			dvPump.AllowDelete = false;
			dvPump.AllowNew = false;

			ctlUseSAreaMgr.Checked = appSettings.UseSAreaMgr;
			// This may raise ctlUseSAreaMgrPump_CheckedChanged, which shows the connection group
			// from this box alone. The ShowSAreaMgrBaseControls call below applies the combined
			// rule.
			ctlUseSAreaMgrPump.Checked = appSettings.UseSAreaMgrPump;
			SelectSAreaMgrDbType(appSettings.SAreaMgrSourceType);
			ShowSAreaMgrControls(ctlUseSAreaMgr.Checked);
			// Runs after ShowSAreaMgrControls because both set ctlSAreaMgrParams.Visible and the
			// last call wins. The grid therefore shows only when both boxes are checked.
			ShowSAreaMgrBaseControls(ctlUseSAreaMgr.Checked && ctlUseSAreaMgrPump.Checked);

			// Re-applies the filters set above and also sets each value column's ReadOnly flag
			// from the selected profile.
			SyncProfileAccessUpdate();

			PumpProfileAccessUpdate();

			UpdateLoyaltyControls();
		}

		/// <summary>
		/// Builds a DataView filter that compares the profile column with a bare number. Example:
		/// profile 2 gives "&lt;column&gt;=2". No quoting is needed because the value is an int.
		/// </summary>
		private string GetSyncParamsFilter(int profileID)
		{
			return string.Format("{0}={1}", SyncConst.DataSyncServerConfig.ProfileID, profileID);
		}

		private string GetPumpParamsFilter(int profileID)
		{
			return string.Format("{0}={1}", SyncConst.DataPumpConfig.ProfileID, profileID);
		}

		/// <summary>
		/// Doubles single quotes so a value can sit inside a quoted DataTable.Select literal: a'b
		/// becomes a''b and matches the stored a'b. Null stays null, and string.Format then writes
		/// it as empty.
		/// </summary>
		private static string EscapeFilterValue(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}


		/// <summary>
		/// Maps the stored type onto the seven combo items. The order must stay in step with
		/// GetPumpSelectedDbType, and any other type throws MPException.
		/// </summary>
		private void SelectPumpDbType(DBType dbType)
		{
			switch(dbType)
			{
				case DBType.MsAccess:	ctlExtBaseType.SelectedIndex = 0;		break;
				case DBType.MsSql:		ctlExtBaseType.SelectedIndex = 1;		break;
				case DBType.Text:		ctlExtBaseType.SelectedIndex = 2;		break;
				case DBType.Microvista:	ctlExtBaseType.SelectedIndex = 3;		break;
                case DBType.OleDb:      ctlExtBaseType.SelectedIndex = 4;       break;
				case DBType.DataSync:	ctlExtBaseType.SelectedIndex = 5;		break;
                case DBType.MsSql_2005: ctlExtBaseType.SelectedIndex = 6;       break;
				default:				throw new MPException(CultureStrings.UnknownDBType);
			}
		}

		/// <summary>
		/// Maps the stored send type onto the three combo items; an unknown value throws
		/// MPException.
		/// </summary>
		private void SelectSysLogSendType(SysLogSendType sysLogSendType)
		{
			switch(sysLogSendType)
			{
				case SysLogSendType.Manual:					ctlSysLogSendType.SelectedIndex = 0;	break;
				case SysLogSendType.WholeLogToReceiver:		ctlSysLogSendType.SelectedIndex = 1;	break;
				case SysLogSendType.TodayLogToReceiver:		ctlSysLogSendType.SelectedIndex = 2;	break;
				default:									throw new MPException(CultureStrings.UnknownSysLogSendType);
			}
		}

		/// <summary>
		/// Has no default branch, so an unknown type leaves the current index as it is.
		/// </summary>
		private void SelectPumpDirUpdateType(PumpUpdateType updateType)
		{
			switch(updateType)
			{
				case PumpUpdateType.DuplicateAll:		ctlPumpUpdateType.SelectedIndex = 0;		break;
				case PumpUpdateType.PutIntoDifferent:	ctlPumpUpdateType.SelectedIndex = 1;		break;
			}
		}

		private void SelectPumpDataExportType(PumpExportType updateType)
		{
			switch(updateType)
			{
				case PumpExportType.ImitateDifferentProvider:	ctlPumpExportType.SelectedIndex = 0;		break;
				case PumpExportType.EmulateTDC:					ctlPumpExportType.SelectedIndex = 1;		break;
			}
		}

		/// <summary>
		/// Runs the checks in a fixed order and stops at the first failure, after one warning. The
		/// three grid checks come first and the rest read the controls. The exception is the pump
		/// database comparison, which reads the server location and name that btnExtMore_Click
		/// stored in appSettings, together with the type selected in the combo.
		/// </summary>
		private bool VerifySettings()
		{
			// Проверяем параметры синхронизации
			if (!VerifySyncParams())
				return false;
			// Проверяем параметры приема данных с оборудования
			if (!VerifyPumpParams())
				return false;
			// Проверяем параметры обработки данных с оборудования
			if (!VerifyProcessingPumpParams())
				return false;

			// Название системы
			if(ctlSystemName.Text.Trim().Length == 0) 
			{
				MPMessage.ShowWarning(CultureStrings.SystemNameEmpty);
				return false;
			}

			// Код системы
			if(ctlSystemID.Text.Trim().Length == 0) 
			{
				MPMessage.ShowWarning(CultureStrings.SystemIDEmpty);
				return false;
			}

			// Порт WebGate
			if (ctlUseWebGate.Checked && ctlWebGatePort.Text.Trim().Length == 0)
			{
				MPMessage.ShowWarning(CultureStrings.WebGatePortEmpty);
				return false;
			}

			// Проверяем, не совпадают ли БД, поскольку это может опустошить БД
			if(	ctlUseDataPump.Checked		&& 
				appSettings.LocalDBType == GetPumpSelectedDbType()			&& 
				appSettings.LocalDBServerLocation.Trim() == appSettings.PumpDBServerLocation.Trim() &&
				appSettings.LocalDBName.Trim() == appSettings.PumpDBName.Trim() ) 

			{
				MPMessage.ShowWarning(CultureStrings.PumpDBEqual);
				return false;
			}

			// Проверяем подключение DataSync
			if (ctlUseDataPump.Checked &&
				GetPumpSelectedDbType() == DBType.DataSync &&
				ctlPumpDSConnParam.Text.Trim().Length == 0)
			{
				MPMessage.ShowWarning(CultureStrings.PumpParamEmpty);
				return false;
			}

			// Проверяем, назначен ли путь для ДРУ
			if(	ctlUseDataPump.Checked				&&
				ctlMaskPath.Text.Trim().Length == 0 &&
                GetPumpSelectedDbType() != DBType.DataSync)	
			{
				MPMessage.ShowWarning(CultureStrings.MaskEmpty);
				return false;
			}

			// Проверка портов внутренних соединений
			if(ctlSyncClient.Checked) 
			{
                // Only the port of the active sync mode is checked: index 0 checks the online port
                // and index 1 checks the scheduled port.
                if (ctlSyncType.SelectedIndex == 0 && !StringHelper.IsNumeric(ctlClientsPort.Text.Trim()))
				{
					MPMessage.ShowWarning(CultureStrings.ClientsPortInvalid);
					return false;
				}
                if (ctlSyncType.SelectedIndex == 1 && !StringHelper.IsNumeric(ctlScheduledClientsPort.Text.Trim()))
                {
                    MPMessage.ShowWarning(CultureStrings.ScheduledClientsPortInvalid);
                    return false;
                }
			}

            // Порт уведомления об изменениях серверов - только для Transport типа стыковки
            if (ctlUseDataPump.Checked && GetPumpSelectedDbType() == DBType.DataSync && GetPumpChannelType() == ChannelType.Udp)
            {
                // The notify port is checked only when the pump uses DataSync over Udp, the only
                // case in which ShowPumpControls shows it.
                if (!StringHelper.IsNumeric(ctlNotifyPort.Text.Trim()))
                {
                    MPMessage.ShowWarning(CultureStrings.NotifyPortInvalid);
                    return false;
                }
                if (ctlSyncClient.Checked)
                {
                    int syncPort = Convert.ToInt32(ctlClientsPort.Text.Trim());
                    int scheduledSyncPort = Convert.ToInt32(ctlScheduledClientsPort.Text.Trim());
                    int notifyPort = Convert.ToInt32(ctlNotifyPort.Text.Trim());
                    // The notify port must differ from the online port, and in scheduled mode also
                    // from the scheduled port. Example: online 5000 and notify 5000 give
                    // SyncPortsEqual. In scheduled mode, a scheduled port of 5001 and a notify
                    // port of 5001 give the same warning.
                    if (syncPort == notifyPort || (ctlSyncType.SelectedIndex == 1 && scheduledSyncPort == notifyPort))
                    {
                        MPMessage.ShowWarning(CultureStrings.SyncPortsEqual);
                        return false;
                    }
                }
            }

			// Время возврата в каталог
			if (ctlUseLoyalty.Checked && !StringHelper.IsNumeric(ctlGoodsRefundPeriod.Text.Trim()))
			{
				MPMessage.ShowWarning(CultureStrings.GoodsRefundPeriodInvalid);
				return false;
			}

			// Проверим макс. кол-во соединений с БД
			if (!CheckMaxLocalDBConnection())
				return false;

			if(ctlSendMailMsg.Checked) 
			{
				if(ctlSMTPServer.Text.Trim().Length == 0) 
				{
					MPMessage.ShowWarning(CultureStrings.SMTPServerEmpty);
					return false;
				}
				if(ctlEMailTo.Text.Trim().Length == 0)
				{
					MPMessage.ShowWarning(CultureStrings.MailToEmpty);
					return false;
				}
				if(ctlEMailFrom.Text.Trim().Length == 0) 
				{
					MPMessage.ShowWarning(CultureStrings.MailFromEmpty);
					return false;
				}

				// Trims the box in place, so the number btnOk_Click converts later is the trimmed
				// text.
				ctlEMailMessageRepeatTime.Text = ctlEMailMessageRepeatTime.Text.Trim();
				if(!StringHelper.IsNumeric(ctlEMailMessageRepeatTime.Text))
				{
					MPMessage.ShowWarning(CultureStrings.InvalidMessageRepeatTime);
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// True when any of the five local connection values differs from the snapshot taken in
		/// Execute; btnOk_Click then reopens the connection before saving. Strings are compared
		/// with ==, so matching is exact and case-sensitive.
		/// </summary>
		public bool IsServerParamChanged
		{
			get
			{
				if(oldLocalDBType != appSettings.LocalDBType)
					return true;
				if(oldLocalServerLocation != appSettings.LocalDBServerLocation)
					return true;
				if(oldLocalBaseName != appSettings.LocalDBName)
					return true;
				if(oldLocalLogin != appSettings.LocalDBLogin)
					return true;
				if(oldLocalPsw != appSettings.LocalDBPassword)
					return true;

				return false;
			}
		}

		/// <summary>
		/// Runs VerifySettings first, then reopens the local connection only if its parameters
		/// changed. It then copies control values into appSettings, saves them inside a
		/// transaction, sets autorun and closes with OK. Any early return leaves the dialog open.
		/// An MPDataServerException shows its own message and other exceptions show a generic one;
		/// both are logged.
		/// </summary>
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Подтверждение параметров без проверки подключения, поскольку нужно еще подтвердить
				// параметры на вкладке настройки базы данных
				if(!VerifySettings())
					return;

				try
				{
					Cursor.Current	= Cursors.WaitCursor;

					// TestLocalConnection shows its own error, so a failed test simply keeps the
					// dialog open.
					if(IsServerParamChanged)
					{
						if(!TestLocalConnection())
							return;
					}
				}
				finally
				{
					// The finally restores the cursor even when the connection test returns early.
					Cursor.Current	= Cursors.Default;
				}

				// Сохраняем настройки
				appSettings.LocalSystemName	= ctlSystemName.Text.Trim();
				// ctlSystemID_Validating and VerifySettings require a non-empty numeric ID before
				// this conversion.
				appSettings.LocalSystemID	= Convert.ToInt32(ctlSystemID.Text.Trim() );
				appSettings.SalesArea		= ctlSalesArea.Text.Trim();

				// ctlWaitBeforeConnect_Validating keeps the value between 0 and 600, which fits in
				// a UInt16.
				appSettings.LocalDBWaitConnect = Convert.ToUInt16(ctlWaitBeforeConnect.Text);

				appSettings.FileLogSizeInMBytes = Convert.ToInt32( ctlLogMaxSize.Text );

				appSettings.UseWebGate = ctlUseWebGate.Checked;
				// The port is written only while WebGate is on; otherwise the stored port is kept.
				if (ctlUseWebGate.Checked)
					appSettings.WebGatePort = Convert.ToInt32(ctlWebGatePort.Text.Trim());

				// Online синхронизация
				appSettings.UseSync				= ctlSyncClient.Checked;
				appSettings.SyncBlockClients	= false;	//Нельзя подключатся к Серверу во время работы синхронизации
                // Both ports are stored whatever the sync mode, so the text of the hidden port is
                // converted too.
                appSettings.ClientsPort = Convert.ToInt32(ctlClientsPort.Text.Trim());
                appSettings.ScheduledClientsPort = Convert.ToInt32(ctlScheduledClientsPort.Text.Trim());
                appSettings.DataSyncUseStat     = ctlSyncUseStat.Checked;

				if (ctlSyncType.SelectedIndex == 0)
					appSettings.ClntSyncType = ClientsSyncType.Online;
				else
					appSettings.ClntSyncType = ClientsSyncType.Scheduled;

                // This is the same table ShowSettings took from appSettings, and adds, edits and
                // deletes have already been made on it.
                appSettings.ScheduledClients = (DataTable)ctlSyncClients.DataSource;

				appSettings.UsePump	= ctlUseDataPump.Checked;
				appSettings.PumpMask			= ctlMaskPath.Text;
				appSettings.PumpDSLocation		= ctlPumpDSConnParam.Text;
				appSettings.UsePumpChannelCompress		= ctlUsePumpChannelCompress.Checked;
				appSettings.IsLockSendRealization = chckbxDSSyncRealisationDisable.Checked;
				appSettings.IsLockSendNewData = chckbxDSSyncNewDataDisable.Checked;

                appSettings.MaxDBConnection = Convert.ToInt32(ctlMaxDBConn.Text.Trim());
                appSettings.ClearIgnoredDirs					= ctlClearIgnoredDirs.Checked;

				appSettings.LogClearPeriod						= Convert.ToInt32(ctlLogClearPeriod.Text);
				appSettings.SalesClearPeriod					= Convert.ToInt32(ctlSalesClearPeriod.Text);

				// Интеграция с программой лояльности
				appSettings.UseLoyaltyIntegration				= ctlUseLoyalty.Checked;
				appSettings.GoodsRefundPeriod					= Convert.ToInt32(ctlGoodsRefundPeriod.Text);

				// Сообщения отправляемые по почте
				appSettings.SendMail							= ctlSendMailMsg.Checked;
				// Mail fields are written only while sending is on, so turning it off keeps the
				// stored server and addresses.
				if(ctlSendMailMsg.Checked) 
				{
					appSettings.SMTPSrv						= ctlSMTPServer.Text.Trim();
					appSettings.EMailAddressTo				= ctlEMailTo.Text.Trim();
					appSettings.EMailAddressFrom			= ctlEMailFrom.Text.Trim();
					appSettings.EMailMessageRepeatTime		= Convert.ToInt32(ctlEMailMessageRepeatTime.Text);
				}

				// Способ отправки диагностических сообщений
				appSettings.SysLogSendType						= GetSysLogSelectedSendType();

				// GetPumpSelectedDbType throws MPException for index -1, and the outer catch shows
				// that as an unknown error.
				appSettings.PumpSourceType						= GetPumpSelectedDbType();
				appSettings.PumpDirUpdateType					= GetPumpDirSelectedUpdateType();
				appSettings.PumpDataExportType					= GetPumpSelectedDataExportType();
				
				// Stored even when the notify port is hidden, using the text ShowSettings loaded.
				appSettings.NotifyPort							= Convert.ToInt32(ctlNotifyPort.Text);
				// GetPumpChannelType has already stored the channel in appSettings; this
				// assignment writes the same value again.
				appSettings.PumpChannelType						= GetPumpChannelType();

				// Параметры синхронизации
				appSettings.SyncParam = (DataTable)ctlSyncParams.DataSource;

				// Параметры приема данных с оборудования
				appSettings.PumpParam = (DataTable)ctlPumpParams.DataSource;

				// АСУ ТО
				appSettings.SAreaMgrPumpParam = (DataTable)ctlSAreaMgrParams.DataSource;

				appSettings.ProcessingPumpParam = (DataTable)ctlProcessingPumpParams.DataSource;

				appSettings.UseSAreaMgr = ctlUseSAreaMgr.Checked;
				appSettings.UseSAreaMgrPump = ctlUseSAreaMgrPump.Checked;

				// Convert.ToInt32 gives 0 when no profile is selected.
				appSettings.CurSyncProfileID = Convert.ToInt32(ctlSyncProfile.SelectedValue);
				appSettings.CurPumpProfileID = Convert.ToInt32(ctlPumpProfile.SelectedValue);

				appSettings.PostPonedRecClearPeriod = Convert.ToInt32(ctlPostPonedRecClearPeriod.Text.Trim());

				// The lock keeps other code that locks the same accessor from using it between
				// BeginTransaction and EndTransaction. The transaction covers the settings save,
				// the directory reset and the SAMgr actions.
				QuaneRen.MP2003.DataProviders.IMPDataBase accessor = appSettings.DBAccessor;
				lock (accessor)
				{
					try
					{
						// Весь код вставлен в транзакцию, т.к. операции записи в базу должны быть синхронизирваны
						appSettings.DBAccessor.BeginTransaction();

						appSettings.SaveSettings(false);

						// The exchange directories are reset only when the new list has a code the
						// old list lacked and the old list was set. Example: old 1 and 2, new 1
						// and 3, so 3 is new and a reset follows; old 1 and 2, new 2 only, gives
						// no reset. DataSync pumps reset the sync directories and other pumps
						// reset the pump directories.
						if (HaveNewSArea(appSettings.SalesArea) && oldSAreasList != "0" && oldSAreasList != "") // 0 - база не настроена
						{
						//По непонятной причине группы обмена изменились на новый РМ
                            //Нужно сбросить файл DIRS.INI
                            if (appSettings.PumpSourceType == DBType.DataSync)
                                appSettings.ResetSyncDirs();
                            else
                                appSettings.ResetPumpDirs();
                        }

						// SAMgr actions are written only when they differ from the copies made in
						// Execute.
						if(IsSAreaMgrProfChanged)
							appSettings.SaveSAreaMgrActions();

						// Фиксация
						appSettings.DBAccessor.EndTransaction(true);
					}
					catch(Exception ex) 
					{
						// Rolls back, shows the error and returns, so autorun is not touched and
						// the dialog stays open. The values already copied into appSettings remain
						// in memory.
						appSettings.DBAccessor.EndTransaction(false);
						// Error warninng
						MPMessage.ShowErrorEx(CultureStrings.SettingsSaveError, ex);
						return;
					}
				}

				// АВТОЗАПУСК
				try 
				{
					// An autorun failure is reported but does not stop the dialog from closing
					// with OK, since the settings are already committed.
					Autorun.SetAutorun(MPSettings.LocalSystemType, ctlAutoRunSrv.Checked, MPSettings.GetCommandLineSmallEditionMode());
				}
				catch(Exception ex) 
				{
					MPMessage.ShowErrorEx(CultureStrings.AutorunSaveError, ex);
					// Don't return
				}

				// DialogResult is set before Close so that ShowDialog in Execute returns OK.
				DialogResult	= DialogResult.OK;
				Close();
			}
			catch(MPDataServerException ex)
			{
				// Both catch blocks log the exception with this form as context and keep the
				// dialog open.
				QuaneRen.Globals.Log.Write(ex, this);
				MPMessage.ShowErrorEx(ex.Message, ex);
				return;
			}
			catch(Exception ex) 
			{
				QuaneRen.Globals.Log.Write(ex, this);
				MPMessage.ShowErrorEx(CultureStrings.UnknownError, ex);
				return;
			}
		}

		/// <summary>
		/// Reads the transport combo and also writes the result into appSettings.PumpChannelType.
		/// So ShowPumpControls, VerifySettings and the transport handler all update the setting
		/// just by asking. Index 0 gives Tcp; every other index, including -1, gives Udp.
		/// </summary>
		private ChannelType GetPumpChannelType()
		{
			if(ctlTransportTypePump.SelectedIndex == 0)
				return (appSettings.PumpChannelType = ChannelType.Tcp);
			else
				return (appSettings.PumpChannelType = ChannelType.Udp);
		}

		/// <summary>
		/// Reopens the shared local accessor with LocalDBParam, closing it first if it is open; on
		/// success it stays open with the new parameters. Database errors and other errors are
		/// shown with different messages, and both give false.
		/// </summary>
		private bool TestLocalConnection()
		{
			// Тест подключения
			try
			{
				if(appSettings.DBAccessor.IsOpened())
					appSettings.DBAccessor.Close();

                appSettings.DBAccessor.Open(appSettings.LocalDBParam, false, false);
			}
			catch(QuaneRen.MP2003.Globals.MPDbException ex)
			{
				MPMessage.ShowErrorEx( CultureStrings.DBConnectionError, ex);
				return false;
			}
			catch(Exception ex)
			{
				MPMessage.ShowErrorEx( CultureStrings.UnknownError, ex);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Opens a separate MPBaseMediator with PumpDBParam and closes it in finally, so the test
		/// leaves the main accessor untouched. It returns false after showing an error and true
		/// when Open succeeds.
		/// </summary>
		private bool TestPumpConnection()
		{
			IMPDataBase db = null;

			// Тест подключения
			try
			{
				// Пустая база данных еще не может тестировать подключения. Проверяем его через базу данных
				db = new MPBaseMediator();

				db.Open(appSettings.PumpDBParam, false, false);
			}
			catch(QuaneRen.MP2003.Globals.MPDbException ex)
			{
				MPMessage.ShowErrorEx( CultureStrings.DBConnectionError, ex);
				return false;
			}
			catch(Exception ex)
			{
				MPMessage.ShowErrorEx( CultureStrings.UnknownError, ex);
				return false;
			}
			finally
			{
				if(db != null)
					db.Close();
			}

			return true;
		}


		/// <summary>
		/// Reloads appSettings so that values handlers wrote into it directly are dropped. This
		/// button's DialogResult is Cancel and it is the form's CancelButton, so pressing Escape
		/// runs this handler too.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			appSettings.LoadSettings();
			Close();
		}


		private void SettingsForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{}
		
		/// <summary>
		/// The entry point: stores the settings, reloads them, snapshots the values compared later,
		/// fills the controls and shows the form modally. It returns OK after a save, Cancel, or
		/// Retry when the local database button was confirmed.
		/// </summary>
		internal DialogResult Execute(MPSettings settings)
		{
			appSettings = settings;

			appSettings.LoadSettings();

			oldLocalDBType					= appSettings.LocalDBType;
			oldLocalServerLocation			= appSettings.LocalDBServerLocation;
			oldLocalBaseName				= appSettings.LocalDBName;
			oldLocalLogin					= appSettings.LocalDBLogin;
			oldLocalPsw						= appSettings.LocalDBPassword;

			oldSAreasList					= appSettings.SalesArea;

			// Copies are taken because btnSAreaMgrParam_Click hands the live tables to
			// SAreaMgrConfigForm, while IsSAreaMgrProfChanged compares against the state as
			// loaded.
			oldSAreaMgrAction				= appSettings.SAMgrAction.Copy();
			oldSAreaMgrActionFields			= appSettings.SAMgrActionFields.Copy();

			ShowSettings();

			return ShowDialog();
		}

		/// <summary>
		/// Passes the current list to SAreaIDsForm and shows the returned list only after OK.
		/// appSettings.SalesArea changes when this form's OK is pressed.
		/// </summary>
		private void changeSArea_Click(object sender, System.EventArgs e)
		{
			SAreaIDsForm dlg = new SAreaIDsForm();
			
			if( dlg.Execute(ctlSalesArea.Text) != DialogResult.OK)
				return;

			ctlSalesArea.Text = dlg.SalesAreas;
		}

		private void ctlSyncClient_CheckedChanged(object sender, System.EventArgs e)
		{
			ShowSyncControls(ctlSyncClient.Checked);
		}

		/// <summary>
		/// Online mode (index 0) shows the parameter grid with its profile combo and label.
		/// Scheduled mode (index 1) shows the client list group, with the scheduled port in place
		/// of the online port. With sync off everything is hidden.
		/// </summary>
		private void ShowSyncControls(bool showIt)
		{

            ctlSyncUseStat.Visible = showIt;
            groupBoxSync1.Visible = showIt;
			ctlSyncParams.Visible = showIt && (ctlSyncType.SelectedIndex == 0);
            groupBoxSync2.Visible = showIt && (ctlSyncType.SelectedIndex == 1);
			lblSync12.Visible = showIt && (ctlSyncType.SelectedIndex == 0);
			ctlSyncProfile.Visible = showIt && (ctlSyncType.SelectedIndex == 0);


            // With sync off this passes false, which shows the online port controls, but they sit
            // inside groupBoxSync1, which is hidden.
            ShowScheduledClientsPort(showIt && (ctlSyncType.SelectedIndex == 1));

            // UpdateClientsButtons casts the clients DataSource to DataTable, so the grid must
            // already be bound. ShowSettings binds it before it sets ctlSyncClient.
            UpdateClientsButtons();
		}

		private void ctlUseDataPump_CheckedChanged(object sender, System.EventArgs e)
		{
			ShowPumpControls(ctlUseDataPump.Checked);
		}

		/// <summary>
		/// Chooses the group from appSettings.PumpSourceType. DataSync hides the connection test,
		/// the details button and the file group and shows the DataSync group; other types do the
		/// opposite. showIt only decides whether the chosen controls are visible.
		/// </summary>
		private void ShowPumpControls(bool showIt)
		{
			lblPump2.Visible = showIt;
			ctlExtBaseType.Visible = showIt;
			groupBoxPump.Visible = showIt;

			lblPump13.Visible = showIt;
			ctlPumpProfile.Visible = showIt;
			ctlPumpParams.Visible = showIt;

			if(appSettings.PumpSourceType == DBType.DataSync) 
			{
				btnTestExtConn.Visible = false;
				btnExtMore.Visible = false;
				groupBoxPumpTypePump.Visible = false;
                groupBoxPumpTypeSync.Visible = showIt;

				// GetPumpChannelType also stores the channel in appSettings as it reads the combo.
				ShowNotifyPort(GetPumpChannelType() == ChannelType.Udp);
			}
			else
			{
				btnTestExtConn.Visible = showIt;
				btnExtMore.Visible = showIt;
				groupBoxPumpTypePump.Visible = showIt;
				groupBoxPumpTypeSync.Visible = false;
			}

			UpdateLoyaltyControls();
		}

		/// <summary>
		/// Hides the loyalty panel for a DataSync pump, judged from the combo rather than from
		/// appSettings. It enables the panel's contents only while the pump is in use.
		/// </summary>
		private void UpdateLoyaltyControls()
		{
			if (GetPumpSelectedDbType() == DBType.DataSync)
			{
				panelLoyalty.Visible = false;
			}else
			{
				panelLoyalty.Visible = true;
			}

			ctlUseLoyalty.Enabled = ctlUseDataPump.Checked;
			groupBoxProcessingParam.Enabled = ctlUseDataPump.Checked;
			ctlProcessingPumpParams.Enabled = ctlUseDataPump.Checked;
		}

		/// <summary>
		/// Shows or hides the refund period group and the processing grid together, following
		/// ctlUseLoyalty.
		/// </summary>
		private void ShowProcessingPumpControls(bool showIt)
		{
			groupBoxProcessingParam.Visible		= showIt;
			ctlProcessingPumpParams.Visible		= showIt;
		}

		/// <summary>
		/// Inverse of SelectPumpDbType; index -1, or any index past the seven items, throws
		/// MPException.
		/// </summary>
		private DBType GetPumpSelectedDbType()
		{
			switch(ctlExtBaseType.SelectedIndex)
			{
				case 0:		return DBType.MsAccess;
				case 1:		return DBType.MsSql;
				case 2:		return DBType.Text;
				case 3:		return DBType.Microvista;
                case 4:     return DBType.OleDb;
                case 5:     return DBType.DataSync;
                case 6:     return DBType.MsSql_2005;
				default:	throw new MPException(CultureStrings.UnknownDataPump);
			}
		}

		private SysLogSendType GetSysLogSelectedSendType()
		{
			switch(ctlSysLogSendType.SelectedIndex)
			{
				case 0:		return SysLogSendType.Manual;
				case 1:		return SysLogSendType.WholeLogToReceiver;
				case 2:		return SysLogSendType.TodayLogToReceiver;
				default:	throw new MPException(CultureStrings.UnknownSysLogSendType);
			}
		}

		/// <summary>
		/// Index -1 shows a warning, resets the combo to 0 and returns DuplicateAll, so OK can
		/// still save.
		/// </summary>
		private PumpUpdateType GetPumpDirSelectedUpdateType()
		{
			switch(ctlPumpUpdateType.SelectedIndex)
			{
				case 0:		return PumpUpdateType.DuplicateAll;
				case 1:		return PumpUpdateType.PutIntoDifferent;
				default:	
					MPMessage.ShowWarning(CultureStrings.ReceiveDataTypeUnknown);
					ctlPumpUpdateType.SelectedIndex = 0;
					return PumpUpdateType.DuplicateAll; 
			}
		}

		/// <summary>
		/// Same fallback as the update type: an unknown index warns, resets the combo to 0 and
		/// returns ImitateDifferentProvider.
		/// </summary>
		private PumpExportType GetPumpSelectedDataExportType()
		{
			switch(ctlPumpExportType.SelectedIndex)
			{
				case 0:		return PumpExportType.ImitateDifferentProvider;
				case 1:		return PumpExportType.EmulateTDC;
				default:	
					MPMessage.ShowWarning(CultureStrings.ExportDataTypeUnknown);
					ctlPumpExportType.SelectedIndex = 0;
					return PumpExportType.ImitateDifferentProvider; 
			}
		}

		private void ctlSendMailMsg_CheckedChanged(object sender, System.EventArgs e)
		{
			ShowMsgControls(ctlSendMailMsg.Checked);	
		}

		private void ShowMsgControls(bool showIt)
		{
			msgGroupBox.Visible = showIt;
			btnSendTestMail.Visible = showIt;
		}

		/// <summary>
		/// Wired to btnChangeLocalDB. After confirmation it reloads appSettings, dropping unsaved
		/// changes, and closes with Retry so the caller of Execute can react.
		/// </summary>
		private void btnIntMore_Click(object sender, System.EventArgs e)
		{
			if(MPMessage.YesNoQuestion(CultureStrings.ChangesCancelConfirm) != DialogResult.Yes)
				return;

			appSettings.LoadSettings();

			DialogResult	= DialogResult.Retry;
			Close();
		}

		/// <summary>
		/// Asks for the pump connection details according to the source type. Text takes a folder
		/// into PumpDBName, OleDb takes a connection string, and any other type takes server, name,
		/// login and password. The values go straight into appSettings, so only Cancel's reload
		/// undoes them.
		/// </summary>
		private void btnExtMore_Click(object sender, System.EventArgs e)
		{
			DirPath			ddlg;
			
			if(appSettings.PumpSourceType == DBType.Text) 
			{
				ddlg		= new DirPath();
				if(ddlg.Execute(appSettings.PumpDBName) != DialogResult.OK)
					return;

				appSettings.PumpDBName		= ddlg.SelectedPath;
			}
			else if(appSettings.PumpSourceType == DBType.OleDb) 
			{
				OleDbParametersDialog dlg = new OleDbParametersDialog();

				if(dlg.Execute(appSettings.PumpDBConnectionString) != DialogResult.OK)
					return;

				appSettings.PumpDBConnectionString = dlg.ConnectionString; 
			}
			else
			{
				DBSettingsForm	dlg	= new DBSettingsForm();

				dlg.SrvLocation		= appSettings.PumpDBServerLocation;
				dlg.BaseName		= appSettings.PumpDBName;
				dlg.Login			= appSettings.PumpDBLogin;
				dlg.Password		= appSettings.PumpDBPassword;

				if( dlg.Execute(appSettings.PumpSourceType) != DialogResult.OK)
					return;
			
				appSettings.PumpDBServerLocation	= dlg.SrvLocation;
				appSettings.PumpDBName	= dlg.BaseName;
				appSettings.PumpDBLogin			= dlg.Login;
				appSettings.PumpDBPassword		= dlg.Password;			
			}
		}

		/// <summary>
		/// DoEvents lets the wait cursor appear before the blocking test, and the finally restores
		/// the cursor on every path.
		/// </summary>
		private void btnTestExtConn_Click(object sender, System.EventArgs e)
		{
			try
			{
				Cursor.Current	= Cursors.WaitCursor;
				
				Application.DoEvents();

				if(!TestPumpConnection())
				{
					MPMessage.ShowWarning(CultureStrings.ConnTestFailed);
					return;
				}

				MPMessage.ShowInfo(CultureStrings.ConnTestOK);
			}
			finally
			{
				Cursor.Current	= Cursors.Default;
			}
		}

		/// <summary>
		/// Repeats the three empty-field checks from VerifySettings, then sends one message
		/// synchronously on the UI thread. Any failure, including an address the MailMessage
		/// constructor rejects, lands in the catch and is shown.
		/// </summary>
		private void btnSendTestMail_Click(object sender, System.EventArgs e)
		{
			if(ctlSMTPServer.Text.Trim().Length == 0) 
			{
				MPMessage.ShowWarning(CultureStrings.SMTPServerEmpty);
				return;
			}
			if(ctlEMailTo.Text.Trim().Length == 0)
			{
				MPMessage.ShowWarning(CultureStrings.MailToEmpty);
				return;
			}
			if(ctlEMailFrom.Text.Trim().Length == 0) 
			{
				MPMessage.ShowWarning(CultureStrings.MailFromEmpty);
				return;
			}

			try
			{
				Cursor.Current	= Cursors.WaitCursor;

                System.Net.Mail.MailMessage mMessage = new System.Net.Mail.MailMessage(ctlEMailFrom.Text, ctlEMailTo.Text);
                mMessage.Subject = CultureStrings.MailTestSubject;
                mMessage.Body = CultureStrings.MailTestSubject;

                System.Net.Mail.SmtpClient sClient = new System.Net.Mail.SmtpClient(ctlSMTPServer.Text);
                // Sends synchronously with the current Windows user's credentials. Failures are
                // shown, not thrown.
                // Mono's SmtpClient throws "Default credentials are not supported" here.
                if (Type.GetType("Mono.Runtime") == null)
                    sClient.UseDefaultCredentials = true;
                sClient.Send(mMessage);

				MPMessage.ShowInfo(CultureStrings.MailTestSent);
			}
			catch(Exception ex)
			{
				MPMessage.ShowErrorEx(CultureStrings.MailTestSentFailed, ex);
			}
			finally
			{
				Cursor.Current	= Cursors.Default;
			}
		}

		/// <summary>
		/// Edits the archive schedule in ScheduleForm and stores it straight into appSettings on
		/// OK.
		/// </summary>
		private void btnScheduler_Click(object sender, System.EventArgs e)
		{
			ScheduleForm	dlg		= new ScheduleForm();
		
			dlg.Param				= appSettings.ArcScheduleParam;
		
			if(dlg.Execute() != DialogResult.OK)
				return;
			
			appSettings.ArcScheduleParam	= dlg.Param;
		}

		/// <summary>
		/// Runs only on a user choice: the programmatic SelectedIndex in SelectPumpDbType does
		/// not fire it.
		/// PumpSourceType must be written before ShowPumpControls, which decides which group to
		/// show from appSettings rather than from the combo.
		/// </summary>
		private void ctlExtBaseType_SelectionChangeCommitted(object sender, System.EventArgs e)
		{
			appSettings.PumpSourceType	= GetPumpSelectedDbType();
			ShowPumpControls(true);
		}

		/// <summary>
		/// The chosen file path goes only into the text box; btnOk_Click copies it to PumpMask.
		/// </summary>
		private void btnMaskPath_Click(object sender, System.EventArgs e)
		{
			maskFileBrowser.RestoreDirectory	= true;
			if(maskFileBrowser.ShowDialog() != DialogResult.OK)
				return;

			ctlMaskPath.Text = maskFileBrowser.FileName;
		}

		/// <summary>
		/// Cancelling keeps focus in the box, and selecting the whole text lets the user retype it.
		/// The other numeric Validating handlers follow the same pattern.
		/// </summary>
		private void ctlSystemID_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(!StringHelper.IsNumeric( ctlSystemID.Text.Trim())) 
			{
				e.Cancel = true;
				ctlSystemID.Select(0, ctlSystemID.Text.Length);
				MPMessage.ShowWarning(CultureStrings.ValueMustBeNumeric);
			}
		}

		/// <summary>
		/// CheckMaxLocalDBConnection shows its own warning, so this handler only cancels and
		/// selects the text.
		/// </summary>
		private void ctlMaxDBConn_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (!CheckMaxLocalDBConnection())
			{
				e.Cancel = true;
				ctlMaxDBConn.Select(0, ctlMaxDBConn.Text.Length);
			}
		}

		private void ctlLogClearPeriod_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(!StringHelper.IsNumeric( ctlLogClearPeriod.Text.Trim())) 
			{
				e.Cancel = true;
				ctlLogClearPeriod.Select(0, ctlLogClearPeriod.Text.Length);
				MPMessage.ShowWarning(CultureStrings.ValueMustBeNumeric);
			}
		}

		private void ctlClientsPort_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(!StringHelper.IsNumeric(ctlClientsPort.Text.Trim() )) 
			{
				e.Cancel = true;
				ctlClientsPort.Select(0, ctlClientsPort.Text.Length);
				MPMessage.ShowWarning(CultureStrings.ValueMustBeNumeric);
			}
		}

		private void ctlScheduledClientsPort_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(!StringHelper.IsNumeric(ctlScheduledClientsPort.Text.Trim() )) 
			{
				e.Cancel = true;
                ctlScheduledClientsPort.Select(0, ctlScheduledClientsPort.Text.Length);
				MPMessage.ShowWarning(CultureStrings.ValueMustBeNumeric);
			}
		}

		/// <summary>
		/// Checks the untrimmed text: it must be numeric and at least 1. Example: "0" passes
		/// IsNumeric but gives the DBNumConnLow warning formatted with 1.
		/// </summary>
		private bool CheckMaxLocalDBConnection()
		{
			if (!StringHelper.IsNumeric(ctlMaxDBConn.Text))
			{
				MPMessage.ShowWarning(CultureStrings.DBNumConnMustBeNumeric);
				return false;
			}

			int minDBConn = 1;
			if (Convert.ToInt32(ctlMaxDBConn.Text) < minDBConn)
			{
				MPMessage.ShowWarning(string.Format(CultureStrings.DBNumConnLow, minDBConn));
				return false;
			}

			return true;
		}

		/// <summary>
		/// Cancelling keeps focus in the grid until every visible row passes VerifySyncParams.
		/// </summary>
		private void ctlSyncParams_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(!VerifySyncParams()) 
			{
				e.Cancel = true;
				return;
			}
		}

		private void ctlPumpParams_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(!VerifyPumpParams()) 
			{
				e.Cancel = true;
				return;
			}
		}

		private void ctlSAreaMgrParams_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(!VerifySAreaMgrPumpParams()) 
			{
				e.Cancel = true;
				return;
			}
		}

		/// <summary>
		/// Checks the text without trimming and allows values from 0 to 600. Example: 700 fails,
		/// and the warning is formatted with 600.
		/// </summary>
		private void ctlWaitBeforeConnect_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(!StringHelper.IsNumeric(ctlWaitBeforeConnect.Text)) 
			{
				MPMessage.ShowWarning(CultureStrings.ValueMustBeNumeric);
				e.Cancel = true;
				return;
			}

			int val = Convert.ToInt32(ctlWaitBeforeConnect.Text);

			if(val < 0 || val > 600)
			{
				string str = string.Format(CultureStrings.ValueMustBeBetween, 600);
				MPMessage.ShowWarning(str);
				e.Cancel = true;
				return;
			}		
		}

		// Обнаруживаем отсутствующий код торгового зала
		private bool HaveNewSArea(string newSAreasList) 
		{
			// Splits both lists on DBConst.SAreaDelimiter and returns true as soon as a trimmed
			// new code has no trimmed match in the old list; removed codes do not count. An empty
			// new list splits into one empty code, which counts as new unless the old list also
			// holds an empty code.
			string	[]oldListArr = oldSAreasList.Split(QuaneRen.MP2003.Globals.DBConst.SAreaDelimiter);
			string	[]newListArr = newSAreasList.Split(QuaneRen.MP2003.Globals.DBConst.SAreaDelimiter);

			foreach( string newCode in newListArr)
			{
				bool valFound = false;

				foreach( string oldCode in oldListArr)
				{
					if(newCode.Trim() == oldCode.Trim())
					{
						valFound = true;
						break;
					}
				}

				if(!valFound)
					return true;
			}

			// Новых кодов торговых залов не обнаружено
			return false;
		}

		/// <summary>
		/// Checks that the text is numeric first, then that it is above zero; ToUInt32 parses the
		/// trimmed text again.
		/// </summary>
		private void ctlLogMaxSize_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(!StringHelper.IsNumeric(ctlLogMaxSize.Text.Trim())) 
			{
				e.Cancel = true;
				ctlLogMaxSize.Select(0, ctlLogMaxSize.Text.Length);
				MPMessage.ShowWarning(CultureStrings.ValueMustBeNumeric);
				return;
			}
			
			if(Convert.ToUInt32(ctlLogMaxSize.Text.Trim() ) == 0) 
			{
				e.Cancel = true;
				ctlLogMaxSize.Select(0, ctlLogMaxSize.Text.Length);
				MPMessage.ShowWarning(CultureStrings.ValueMustBePositive);
			}
		}

		// Проверка параметров синхронизации
		private bool VerifySyncParams()
		{
			// Walks only the rows visible under the current profile filter, reading values as
			// strings. The DataQuantBinary key may be empty or 0, and every other value must be a
			// number of at least 1. Example: "0" for any other key gives the AtLeastOne warning
			// naming that row's description.
			CurrencyManager cmSyncParam = (CurrencyManager)BindingContext[ctlSyncParams.DataSource, ctlSyncParams.DataMember];
			DataView dvSyncParam = (DataView)cmSyncParam.List;
			if(dvSyncParam == null)
				throw new System.NullReferenceException(CultureStrings.DataSyncParamListEmpty);

			foreach(DataRowView row in dvSyncParam)
			{
				// Проверяем параметры
				string key = Convert.ToString(row[SyncConst.DataSyncServerConfig.Key]);
				string val = (string)row[SyncConst.DataSyncServerConfig.Value];

				// Параметр конфигурации - кол-во квантов бинарных данных 
				// - может быть пустой если не используем
				if(key == SyncConst.DataSyncServerConfig.DataQuantBinary && string.IsNullOrEmpty(val))
					continue;

				if(!StringHelper.IsNumeric(val))
				{
					string str = string.Format(CultureStrings.ParamValueMustBeNumeric, (string)row[SyncConst.DataSyncServerConfig.Description]);
					MPMessage.ShowWarning(str);
					return false;
				}
				
				int num = Convert.ToInt32(row[SyncConst.DataSyncServerConfig.Value]);

				if (num == 0 && key == SyncConst.DataSyncServerConfig.DataQuantBinary)
					continue;

				if(num <= 0)
				{
					string str = string.Format(CultureStrings.ParamValueMustBeAtLeastOne, (string)row[SyncConst.DataSyncServerConfig.Description]);
					MPMessage.ShowWarning(str);
					return false;
				}
			}

			return true;
		}

		// Проверка параметров приема данных с оборудования
		private bool VerifyPumpParams()
		{
			// Like VerifySyncParams, except that PacketsInterval and DirMaxPackets may also be 0;
			// only negative values fail for those two. Example: -1 for DirMaxPackets gives the
			// not-negative warning.
			CurrencyManager cmPump = (CurrencyManager)BindingContext[ctlPumpParams.DataSource, ctlPumpParams.DataMember];
			DataView dvPump = (DataView)cmPump.List;
			if(dvPump == null)
				throw new System.NullReferenceException(CultureStrings.DataPumpParamListEmpty);

			foreach(DataRowView row in dvPump)
			{
				// Проверяем параметры
				string key = Convert.ToString(row[SyncConst.DataPumpConfig.Key]);
				string val = (string)row[SyncConst.DataPumpConfig.Value];

				// Параметр конфигурации - кол-во квантов бинарных данных 
				// - может быть пустой если не используем
				if(key == SyncConst.DataPumpConfig.DataQuantBinary && string.IsNullOrEmpty(val))
					continue;

				if(!StringHelper.IsNumeric(val))
				{
					string str = string.Format(CultureStrings.ParamValueMustBeNumeric, (string)row[SyncConst.DataPumpConfig.Description]);
					MPMessage.ShowWarning(str);
					return false;
				}
				
				int num = Convert.ToInt32(row[SyncConst.DataPumpConfig.Value]);

				if (num == 0 && key == SyncConst.DataPumpConfig.DataQuantBinary)
					continue;

				if(key == SyncConst.DataPumpConfig.PacketsInterval || 
					key == SyncConst.DataPumpConfig.DirMaxPackets)
				{
					if(num < 0)
					{
						string str = string.Format(CultureStrings.ParamValueMustNotBeNegative, (string)row[SyncConst.DataPumpConfig.Description]);
						MPMessage.ShowWarning(str);
						return false;
					}
					continue;
				}
				if(num <= 0)
				{
					string str = string.Format(CultureStrings.ParamValueMustBeAtLeastOne, (string)row[SyncConst.DataPumpConfig.Description]);
					MPMessage.ShowWarning(str);
					return false;
				}
			}

			return true;
		}

		// Проверка параметров приема данных с оборудования
		private bool VerifySAreaMgrPumpParams()
		{
			// Same rules as VerifySyncParams, applied to every row because this view has no
			// filter.
			CurrencyManager cm = (CurrencyManager)BindingContext[ctlSAreaMgrParams.DataSource, ctlSAreaMgrParams.DataMember];
			DataView dv = (DataView)cm.List;
			if(dv == null)
				throw new System.NullReferenceException(CultureStrings.SAreaParamListEmpty);

			foreach(DataRowView row in dv)
			{
				// Проверяем параметры
				string key = Convert.ToString(row[SyncConst.SAreaMgrPumpConfig.Key]);
				string val = (string)row[SyncConst.SAreaMgrPumpConfig.Value];

				// Параметр конфигурации - кол-во квантов бинарных данных 
				// - может быть пустой если не используем
				if(key == SyncConst.SAreaMgrPumpConfig.DataQuantBinary && string.IsNullOrEmpty(val))
					continue;

				if(!StringHelper.IsNumeric(val))
				{
					string str = string.Format(CultureStrings.ParamValueMustBeNumeric, (string)row[SyncConst.SAreaMgrPumpConfig.Description]);
					MPMessage.ShowWarning(str);
					return false;
				}
				
				int num = Convert.ToInt32(row[SyncConst.SAreaMgrPumpConfig.Value]);

				if (num == 0 && key == SyncConst.SAreaMgrPumpConfig.DataQuantBinary)
					continue;

				if(num <= 0)
				{
					string str = string.Format(CultureStrings.ParamValueMustBeAtLeastOne, (string)row[SyncConst.SAreaMgrPumpConfig.Description]);
					MPMessage.ShowWarning(str);
					return false;
				}
			}

			return true;
		}

		// Проверка параметров обработки программы лояльности
		private bool VerifyProcessingPumpParams()
		{
			// No value may be empty here. DirMaxPackets may be 0 and every other value must be at
			// least 1. The key is read after the numeric check because no key is exempt from it.
			CurrencyManager cm = (CurrencyManager)BindingContext[ctlProcessingPumpParams.DataSource, ctlProcessingPumpParams.DataMember];
			DataView dv = (DataView)cm.List;
			if(dv == null)
				throw new System.NullReferenceException(CultureStrings.LoyaltyPumpParamListEmpty);

			foreach(DataRowView row in dv)
			{
				// Проверяем параметры
				string val = (string)row[SyncConst.ProcessingPumpConfig.Value];

				if(!StringHelper.IsNumeric(val))
				{
					string str = string.Format(CultureStrings.ParamValueMustBeNumeric, (string)row[SyncConst.ProcessingPumpConfig.Description]);
					MPMessage.ShowWarning(str);
					return false;
				}
				
				int num = Convert.ToInt32(row[SyncConst.ProcessingPumpConfig.Value]);
				string key = Convert.ToString(row[SyncConst.ProcessingPumpConfig.Key]);

				if(key == SyncConst.ProcessingPumpConfig.DirMaxPackets)
				{
					if(num < 0)
					{
						string str = string.Format(CultureStrings.ParamValueMustNotBeNegative, (string)row[SyncConst.ProcessingPumpConfig.Description]);
						MPMessage.ShowWarning(str);
						return false;
					}
					continue;
				}
				if(num <= 0)
				{
					string str = string.Format(CultureStrings.ParamValueMustBeAtLeastOne, (string)row[SyncConst.ProcessingPumpConfig.Description]);
					MPMessage.ShowWarning(str);
					return false;
				}
			}

			return true;
		}


		#region Синхронизация с клиентами
		/// <summary>
		/// The sync type combo is visible only while sync is on, so showIt is true here.
		/// </summary>
		private void ctlSyncType_SelectionChangeCommitted(object sender, System.EventArgs e)
		{
			ShowSyncControls(true);
		}


        #region Отдельный сервер синхронизации с обработчиком
        //+++ отдельный сервер синхронизации с обработчиком
        private void ctlSyncClients_DoubleClick(object sender, EventArgs e)
        {
            OnChangeClient();
        }

        /// <summary>
        /// Adds a client from SyncClientForm, with Multimap as the default channel, and refuses a
        /// name already in the table. The new row gets the highest priority plus one, so it sorts
        /// last. Example: priorities 1, 2 and 5 give 6, and an empty list gives 1.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            CurrencyManager cm = (CurrencyManager)BindingContext[ctlSyncClients.DataSource, ctlSyncClients.DataMember];
            DataView dv = cm.List as DataView;
            DataTable dt = (DataTable)ctlSyncClients.DataSource;

            SyncClientForm form = new SyncClientForm();
            form.ClientChannelType = ChannelType.Multimap;
            if (form.Excecute() != DialogResult.OK)
                return;

            // Проверим, нет ли клиента в списке
            string strFilter = string.Format("{0}='{1}'", SyncConst.ScheduledClients.EntryName, EscapeFilterValue(form.EntryName));
            // EscapeFilterValue keeps a quote in the name from breaking the filter literal.
            DataRow[] rows = dt.Select(strFilter);
            if (rows.Length != 0)
            {
                MPMessage.ShowWarning(string.Format(CultureStrings.ErrSyncClientAdd, form.EntryName));
                return;
            }

            DataRow newRow = dt.NewRow();
            newRow[SyncConst.ScheduledClients.EntryName] = form.EntryName;
            newRow[SyncConst.ScheduledClients.ConnParam] = form.ConnParam;
            newRow[SyncConst.ScheduledClients.ChannelType] = form.ClientChannelType;
            newRow[SyncConst.ScheduledClients.Priority] = GetMaxClientSyncPriority()+1;

            newRow[SyncConst.ScheduledClients.IsActive] = form.Active;

            // Mono's DataGrid stops taking clicks if its list gets a first row while it is bound.
            bool rebindGrid = dv.Count == 0;
            if (rebindGrid) ctlSyncClients.DataSource = null;
            dt.Rows.Add(newRow);
            if (rebindGrid) ctlSyncClients.DataSource = dt;

            // Выберем новую строку
            SelectClient(form.EntryName);

            // Enables the edit, delete and move buttons now that the table has another row.
            UpdateClientsButtons();
        }

        /// <summary>
        /// Scans the sorted view rather than the table and returns 0 when the view is empty.
        /// </summary>
        private int GetMaxClientSyncPriority()
        {
            CurrencyManager cm = (CurrencyManager)BindingContext[ctlSyncClients.DataSource, ctlSyncClients.DataMember];
            DataView dv = cm.List as DataView;
            int maxPriority = 0;
            foreach (DataRowView dv_row in dv)
            {
                int priority = Convert.ToInt32(dv_row[SyncConst.ScheduledClients.Priority]);
                if (priority > maxPriority)
                    maxPriority = priority;
            }

            return maxPriority;
        }

        /// <summary>
        /// Finds the row by name, ignoring case, in the sorted view and moves the grid cursor and
        /// highlight to it. No match leaves the selection alone.
        /// </summary>
        private void SelectClient(string entryName)
        {
            CurrencyManager cm = (CurrencyManager)BindingContext[ctlSyncClients.DataSource, ctlSyncClients.DataMember];
            DataView dv = cm.List as DataView;

            for (int i = 0; i < dv.Count; i++)
            {
                DataRowView dv_row = dv[i];
                if (string.Compare(entryName, (string)dv_row[SyncConst.ScheduledClients.EntryName], true) == 0)
                {
                    ctlSyncClients.CurrentRowIndex = i;
                    ctlSyncClients.Select(ctlSyncClients.CurrentRowIndex);
                    break;
                }
            }
        }

        private void btnChange_Click(object sender, EventArgs e)
        {
            OnChangeClient();
        }

        /// <summary>
        /// Deletes the current view row after confirmation, and AcceptChanges then drops it from
        /// the table. Other priorities are not renumbered: deleting 2 from 1, 2, 3 leaves 1 and 3,
        /// and the up/down buttons still swap neighbours.
        /// </summary>
        private void btnDel_Click(object sender, EventArgs e)
        {
            if (ctlSyncClients.CurrentRowIndex < 0)
                return;

            CurrencyManager cm = (CurrencyManager)BindingContext[ctlSyncClients.DataSource, ctlSyncClients.DataMember];
            DataView dv = cm.List as DataView;
            DataRowView dv_row = cm.Current as DataRowView;

            string message = string.Format(CultureStrings.ClearSyncClientFromListQuestion, dv_row[SyncConst.ScheduledClients.EntryName]);
            if (MPMessage.YesNoQuestion(message) != DialogResult.Yes)
                return;

            dv.Delete(ctlSyncClients.CurrentRowIndex);
            ((DataTable)ctlSyncClients.DataSource).AcceptChanges();

            UpdateClientsButtons();
        }

        /// <summary>
        /// DataTable.Clear removes all rows at once. Nothing happens on an empty list or without
        /// confirmation.
        /// </summary>
        private void btnDelAll_Click(object sender, EventArgs e)
        {
            CurrencyManager cm = (CurrencyManager)BindingContext[ctlSyncClients.DataSource, ctlSyncClients.DataMember];
            DataView dv = cm.List as DataView;
            if (dv.Count == 0)
                return;

            if (MPMessage.YesNoQuestion(CultureStrings.ClearSyncClientListQuestion) != DialogResult.Yes)
                return;

            DataTable dt = (DataTable)ctlSyncClients.DataSource;

            dt.Clear();

            UpdateClientsButtons();
        }

        /// <summary>
        /// The schedule, the period flag and the period go straight into appSettings when the
        /// timetable form's OK is pressed.
        /// </summary>
        private void btnTimetable_Click(object sender, EventArgs e)
        {
            SyncTimetableForm dl = new SyncTimetableForm();
            dl.Timetable = appSettings.ClntSyncSchedule;
            dl.UsePeriod = appSettings.ClntUseSyncPeriod;
            dl.Period = appSettings.ClntSyncPeriod;
            if (dl.Excecute() != DialogResult.OK)
                return;

            appSettings.ClntSyncSchedule = dl.Timetable;
            appSettings.ClntUseSyncPeriod = dl.UsePeriod;
            appSettings.ClntSyncPeriod = dl.Period;
        }

        /// <summary>
        /// Loads the current row into SyncClientForm and writes the edited values back into the
        /// same row. Enum.Parse reads the stored channel from its string form. The duplicate check
        /// runs only when the name changed, so saving an unchanged name never collides with itself.
        /// </summary>
        private void OnChangeClient()
        {
            if (ctlSyncClients.CurrentRowIndex < 0)
                return;

            CurrencyManager cm = (CurrencyManager)BindingContext[ctlSyncClients.DataSource, ctlSyncClients.DataMember];
            DataRowView dv_row = cm.Current as DataRowView;
            if (dv_row == null)
                return;

            SyncClientForm form = new SyncClientForm();
            string entryName = Convert.ToString(dv_row[SyncConst.ScheduledClients.EntryName]);
            form.Active = Convert.ToBoolean(dv_row[SyncConst.ScheduledClients.IsActive]);
            form.EntryName = entryName;
            form.ConnParam = Convert.ToString(dv_row[SyncConst.ScheduledClients.ConnParam]);
            form.ClientChannelType = (ChannelType)Enum.Parse(
                typeof(ChannelType),
                Convert.ToString(dv_row[SyncConst.ScheduledClients.ChannelType]));

            if (form.Excecute() != DialogResult.OK)
                return;

            DataTable dt = (DataTable)ctlSyncClients.DataSource;

            // Проверим, нет ли клиента в списке
            if (form.EntryName != entryName)
            {
                string strFilter = string.Format("{0}='{1}'", SyncConst.ScheduledClients.EntryName, EscapeFilterValue(form.EntryName));
                DataRow[] drows = dt.Select(strFilter);
                if (drows.Length != 0)
                {
                    MPMessage.ShowWarning(string.Format(CultureStrings.ErrSyncClientUpdate, form.EntryName));
                    return;
                }
            }

            dv_row.BeginEdit();
            dv_row[SyncConst.ScheduledClients.EntryName] = form.EntryName;
            dv_row[SyncConst.ScheduledClients.ConnParam] = form.ConnParam;
            dv_row[SyncConst.ScheduledClients.ChannelType] = form.ClientChannelType;
            dv_row[SyncConst.ScheduledClients.IsActive] = form.Active;
            dv_row.EndEdit();
        }

        /// <summary>
        /// Counts rows in the table, not in the view; moving needs at least two rows.
        /// </summary>
        private void UpdateClientsButtons()
        {
            btnChange.Enabled = ((DataTable)ctlSyncClients.DataSource).Rows.Count != 0;
            btnDel.Enabled = ((DataTable)ctlSyncClients.DataSource).Rows.Count != 0;
            btnDelAll.Enabled = ((DataTable)ctlSyncClients.DataSource).Rows.Count != 0;
            btnClntUp.Enabled = ((DataTable)ctlSyncClients.DataSource).Rows.Count > 1;
            btnClntDown.Enabled = ((DataTable)ctlSyncClients.DataSource).Rows.Count > 1;
        }
        #endregion

        #endregion

		#region Общие с АСУ ТО
		/// <summary>
		/// Shows the connection group only when both boxes are checked, the same rule ShowSettings
		/// uses.
		/// </summary>
		private void ctlUseSAreaMgr_CheckedChanged(object sender, System.EventArgs e)
		{
			ShowSAreaMgrControls(ctlUseSAreaMgr.Checked);
			ShowSAreaMgrBaseControls(ctlUseSAreaMgr.Checked && ctlUseSAreaMgrPump.Checked);
		}

		/// <summary>
		/// Uses only its own state. This box is visible only while ctlUseSAreaMgr is checked, and
		/// ShowSettings applies the combined rule after loading.
		/// </summary>
		private void ctlUseSAreaMgrPump_CheckedChanged(object sender, System.EventArgs e)
		{
			ShowSAreaMgrBaseControls(ctlUseSAreaMgrPump.Checked);
		}

		/// <summary>
		/// Edits the SAMgr connection in DBSettingsForm for the selected source type and stores the
		/// result straight into appSettings.
		/// </summary>
		private void btnSAreaMgrConnMore_Click(object sender, System.EventArgs e)
		{
			DBSettingsForm	dlg	= new DBSettingsForm();

			dlg.SrvLocation		= appSettings.SAreaMgrDBServerLocation;
			dlg.BaseName		= appSettings.SAreaMgrDBName;
			dlg.Login			= appSettings.SAreaMgrDBLogin;
			dlg.Password		= appSettings.SAreaMgrDBPassword;

			if( dlg.Execute(appSettings.SAreaMgrSourceType) != DialogResult.OK)
				return;
			
			appSettings.SAreaMgrDBServerLocation	= dlg.SrvLocation;
			appSettings.SAreaMgrDBName	= dlg.BaseName;
			appSettings.SAreaMgrDBLogin			= dlg.Login;
			appSettings.SAreaMgrDBPassword		= dlg.Password;			
		}

		/// <summary>
		/// Same pattern as TestPumpConnection, using SAreaMgrDBParam and a separate MPBaseMediator
		/// that is closed in finally.
		/// </summary>
		private bool TestSAreaMgrConnection()
		{
			IMPDataBase db = null;

			// Тест подключения
			try
			{
				// Пустая база данных еще не может тестировать подключения. Проверяем его через базу данных
				db = new MPBaseMediator();

				db.Open(appSettings.SAreaMgrDBParam, false, false);
			}
			catch(QuaneRen.MP2003.Globals.MPDbException ex)
			{
				MPMessage.ShowErrorEx( CultureStrings.DBConnectionError, ex);
				return false;
			}
			catch(Exception ex)
			{
				MPMessage.ShowErrorEx( CultureStrings.UnknownError, ex);
				return false;
			}
			finally
			{
				if(db != null)
					db.Close();
			}

			return true;
		}

		private void btnTestSAreaMgrConn_Click(object sender, System.EventArgs e)
		{
			try
			{
				Cursor.Current	= Cursors.WaitCursor;
				
				Application.DoEvents();

				if(!TestSAreaMgrConnection())
				{
					MPMessage.ShowWarning(CultureStrings.ConnTestFailed);
					return;
				}

				MPMessage.ShowInfo(CultureStrings.ConnTestOK);
			}
			finally
			{
				Cursor.Current	= Cursors.Default;
			}
		}

		/// <summary>
		/// Stores the type at once, so btnSAreaMgrConnMore_Click passes the new type to
		/// DBSettingsForm.
		/// </summary>
		private void ctlSAreaMgrBaseType_SelectionChangeCommitted(object sender, System.EventArgs e)
		{
			appSettings.SAreaMgrSourceType = GetSAreaMgrSelectedDbType();
		}

		/// <summary>
		/// These four items map differently from the pump combo: here index 2 is Microvista and
		/// index 3 is MsSql_2005.
		/// </summary>
		private DBType GetSAreaMgrSelectedDbType()
		{
			switch(ctlSAreaMgrBaseType.SelectedIndex)
			{
				case 0:		return DBType.MsAccess;
				case 1:		return DBType.MsSql;
				case 2:		return DBType.Microvista;
                case 3:     return DBType.MsSql_2005;
				default:	throw new MPException(CultureStrings.UnknownDataPump);
			}
		}

		private void SelectSAreaMgrDbType(DBType dbType)
		{
			switch(dbType)
			{
				case DBType.MsAccess:	ctlSAreaMgrBaseType.SelectedIndex = 0;		break;
				case DBType.MsSql:		ctlSAreaMgrBaseType.SelectedIndex = 1;		break;
				case DBType.Microvista:	ctlSAreaMgrBaseType.SelectedIndex = 2;		break;
                case DBType.MsSql_2005: ctlSAreaMgrBaseType.SelectedIndex = 3;      break;
				default:				throw new MPException(CultureStrings.UnknownDBType);
			}
		}

		/// <summary>
		/// Also sets the parameter grid's visibility, which ShowSAreaMgrBaseControls sets as well,
		/// so the later of the two calls decides.
		/// </summary>
		private void ShowSAreaMgrControls(bool showIt)
		{
			ctlUseSAreaMgrPump.Visible = showIt;
			btnSAreaMgrParam.Visible = showIt;
			ctlSAreaMgrParams.Visible = showIt;
		}

		private void ShowSAreaMgrBaseControls(bool showIt)
		{
			groupBoxSAMgrConn.Visible = showIt;
			ctlSAreaMgrParams.Visible = showIt;
		}
		#endregion


		/// <summary>
		/// Shows or hides the notify port box and its label together.
		/// </summary>
		private void ShowNotifyPort(bool showIt)
		{
			ctlNotifyPort.Visible	= showIt;
			lblNotifyPort.Visible	= showIt;
		}

        /// <summary>
        /// The scheduled port row and the online port row replace each other: showing one always
        /// hides the other.
        /// </summary>
        private void ShowScheduledClientsPort(bool showIt)
        {
            lblScheduledClientsPort.Visible = showIt;
            ctlScheduledClientsPort.Visible = showIt;
            lblOnlineSyncPort.Visible = (false == showIt);
            ctlClientsPort.Visible = (false == showIt);
        }


		#region Стыковка с оборудованием для сетевого канала передачи данных
		/// <summary>
		/// GetPumpChannelType stores the new channel in appSettings while the notify port is shown
		/// for Udp.
		/// </summary>
		private void ctlTransportTypePump_SelectionChangeCommitted(object sender, System.EventArgs e)
		{
			ShowNotifyPort(GetPumpChannelType() == ChannelType.Udp);
		}

		private void ctlNotifyPort_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(!StringHelper.IsNumeric(ctlNotifyPort.Text.Trim() )) 
			{
				e.Cancel = true;
				ctlNotifyPort.Select(0, ctlNotifyPort.Text.Length);
				MPMessage.ShowWarning(CultureStrings.ValueMustBeNumeric);
			}
		}
		#endregion


		#region Обработка профилей

		private void ctlSyncProfile_SelectionChangeCommitted(object sender, System.EventArgs e)
		{
			SyncProfileAccessUpdate();
		}

		/// <summary>
		/// Refilters the parameter rows for the selected profile and makes the value column
		/// editable only for SyncConst.UserSyncProfileID. The cast relies on InitSyncParamGridStyle
		/// putting the ColoredTextBoxColumnEx at index 1.
		/// </summary>
		private void SyncProfileAccessUpdate()
		{
			CurrencyManager cmSyncParam = (CurrencyManager)BindingContext[ctlSyncParams.DataSource, ctlSyncParams.DataMember];
			DataView dvSyncParam = (DataView)cmSyncParam.List;
			dvSyncParam.RowFilter = GetSyncParamsFilter(Convert.ToInt32(ctlSyncProfile.SelectedValue));
			dvSyncParam.AllowDelete = false; 
			dvSyncParam.AllowNew = false;

			// Параметры пользователя редактируются
			QuaneRen.Globals.DataGridStyles.ColoredTextBoxColumnEx valColumn =
				(ColoredTextBoxColumnEx)gridStyleSyncParam.GridColumnStyles[1];
			if(Convert.ToInt32(ctlSyncProfile.SelectedValue) == SyncConst.UserSyncProfileID)
				valColumn.ReadOnly = false;
			else
				valColumn.ReadOnly = true;
		}


        private void ctlPumpProfile_SelectionChangeCommitted(object sender, System.EventArgs e)
		{
			PumpProfileAccessUpdate();
		}

		/// <summary>
		/// Same steps as SyncProfileAccessUpdate for the pump grid, and it also compares with
		/// SyncConst.UserSyncProfileID.
		/// </summary>
		private void PumpProfileAccessUpdate()
		{

			CurrencyManager cmPump = (CurrencyManager)BindingContext[ctlPumpParams.DataSource, ctlPumpParams.DataMember];
			DataView dvPump = (DataView)cmPump.List;
			dvPump.RowFilter = GetPumpParamsFilter(Convert.ToInt32(ctlPumpProfile.SelectedValue));
			dvPump.AllowDelete = false;
			dvPump.AllowNew = false;

			// Параметры пользователя редактируются
			QuaneRen.Globals.DataGridStyles.ColoredTextBoxColumnEx valColumn =
				(ColoredTextBoxColumnEx)gridStylePumpParam.GridColumnStyles[1];
			if(Convert.ToInt32(ctlPumpProfile.SelectedValue) == SyncConst.UserSyncProfileID)
				valColumn.ReadOnly = false;
			else
				valColumn.ReadOnly = true;
		}
		#endregion

		/// <summary>
		/// Hands the live action tables to SAreaMgrConfigForm and stores whatever it returns on OK.
		/// IsSAreaMgrProfChanged later compares them with the copies from Execute.
		/// </summary>
		private void btnSAreaMgrParam_Click(object sender, System.EventArgs e)
		{
			SAreaMgrConfigForm dlg = new SAreaMgrConfigForm();

			dlg.SAMgrAction = appSettings.SAMgrAction;
			dlg.SAMgrActionFields = appSettings.SAMgrActionFields;

			if(dlg.Execute() != DialogResult.OK)
				return;

			appSettings.SAMgrAction = dlg.SAMgrAction;
			appSettings.SAMgrActionFields = dlg.SAMgrActionFields;
		}

        /// <summary>
        /// Swaps the priority of the current row with the row above it in the sorted view, holding
        /// the first value in t. Example: A=1 and B=2 with B current give B=1 and A=2, and the view
        /// re-sorts B above A. Nothing happens at the top row or when no row is current.
        /// </summary>
        private void btnClntUp_Click(object sender, EventArgs e)
        {
            CurrencyManager cm = (CurrencyManager)BindingContext[ctlSyncClients.DataSource, ctlSyncClients.DataMember];
            if (cm.Position <= 0)
                return;

            DataView dv = (DataView)cm.List;
            DataRowView dv_row1 = dv[cm.Position];
            DataRowView dv_row2 = dv[cm.Position - 1];
            object t = dv_row1[SyncConst.ScheduledClients.Priority];

            dv_row1.BeginEdit();
            dv_row2.BeginEdit();

            dv_row1[SyncConst.ScheduledClients.Priority] = dv_row2[SyncConst.ScheduledClients.Priority];
            dv_row2[SyncConst.ScheduledClients.Priority] = t;

            dv_row1.EndEdit();
            dv_row2.EndEdit();
            ctlSyncClients.Refresh(); // Mono's DataGrid repaints nothing when the sorted view only reorders
        }

        /// <summary>
        /// Mirror of btnClntUp_Click, using the row below. The last row and an empty position do
        /// nothing.
        /// </summary>
        private void btnClntDown_Click(object sender, EventArgs e)
        {
            CurrencyManager cm = (CurrencyManager)BindingContext[ctlSyncClients.DataSource, ctlSyncClients.DataMember];
            if (cm.Position < 0 || cm.Position == cm.List.Count - 1)
                return;

            DataView dv = (DataView)cm.List;
            DataRowView dv_row1 = dv[cm.Position];
            DataRowView dv_row2 = dv[cm.Position + 1];
            object t = dv_row1[SyncConst.ScheduledClients.Priority];

            dv_row1.BeginEdit();
            dv_row2.BeginEdit();

            dv_row1[SyncConst.ScheduledClients.Priority] = dv_row2[SyncConst.ScheduledClients.Priority];
            dv_row2[SyncConst.ScheduledClients.Priority] = t;

            dv_row1.EndEdit();
            dv_row2.EndEdit();
            ctlSyncClients.Refresh(); // Mono's DataGrid repaints nothing when the sorted view only reorders
        }

		/// <summary>
		/// True when the action or field tables differ from the copies made in Execute, and
		/// differing row counts decide at once. Otherwise each action is found by ActionID and
		/// compared on active flag, name and delete flag. Each field row must match some old row on
		/// action ID, field name, directory name and delete flag. Example: renaming one action
		/// keeps the counts equal, but its name check returns true.
		/// </summary>
		private bool IsSAreaMgrProfChanged
		{
			get
			{
				System.Data.DataTable actions = appSettings.SAMgrAction;
				System.Data.DataTable fields = appSettings.SAMgrActionFields;

				if(actions.Rows.Count != oldSAreaMgrAction.Rows.Count || fields.Rows.Count != oldSAreaMgrActionFields.Rows.Count)
					return true;

				foreach(System.Data.DataRow newRow in actions.Rows)
				{
					System.Data.DataRow oldRow = oldSAreaMgrAction.Rows.Find(newRow[SyncConst.SAMgrAction.ActionID]);
					if(oldRow == null)
						return true;

					if(Convert.ToInt32(oldRow[SyncConst.SAMgrAction.IsActive]) != Convert.ToInt32(newRow[SyncConst.SAMgrAction.IsActive]))
						return true;

					int oldDel = Convert.ToInt32(oldRow[SyncConst.DelFlagField]);
					int newDel = Convert.ToInt32(newRow[SyncConst.DelFlagField]);
					string oldName = (string)oldRow[SyncConst.SAMgrAction.ActionName];
					string newName = (string)newRow[SyncConst.SAMgrAction.ActionName];
					if(oldName != newName || oldDel != newDel)
						return true;
				}

				foreach(System.Data.DataRow newFldsRow in fields.Rows)
				{
					bool valFound = false;

					foreach(System.Data.DataRow oldFldsRow in oldSAreaMgrActionFields.Rows)
					{
						int oldActionID = Convert.ToInt32(oldFldsRow[SyncConst.SAMgrActionFields.ActionID]);
						int newActionID = Convert.ToInt32(newFldsRow[SyncConst.SAMgrActionFields.ActionID]);

						string oldFldName = (string)oldFldsRow[SyncConst.SAMgrActionFields.FieldName];
						string newFldName = (string)newFldsRow[SyncConst.SAMgrActionFields.FieldName];
						string oldDirName = (string)oldFldsRow[SyncConst.SAMgrActionFields.DirName];
						string newDirName = (string)newFldsRow[SyncConst.SAMgrActionFields.DirName];
						int oldDel = Convert.ToInt32(oldFldsRow[SyncConst.DelFlagField]);
						int newDel = Convert.ToInt32(newFldsRow[SyncConst.DelFlagField]);

						if(oldActionID == newActionID && oldFldName == newFldName && oldDirName == newDirName && oldDel == newDel)
						{
							valFound = true;
							break;
						}
					}

					// Новых полей не обнаружено
					if(!valFound)
						return true;
				}

				// Новых полей не обнаружено
				return false;
			}
		}

        /// <summary>
        /// Shows LockParamForm with the current password and stores the new one straight into
        /// appSettings on OK.
        /// </summary>
        private void btnLockParam_Click(object sender, EventArgs e)
        {
            LockParamForm dlg = new LockParamForm();
            if (DialogResult.OK != dlg.Execute(appSettings.LockPassword))
                return;

            appSettings.LockPassword = dlg.Password;
        }

		/// <summary>
		/// Applies the same visibility rule that ShowSettings applies on load.
		/// </summary>
		private void ctlUseWebGate_CheckedChanged(object sender, EventArgs e)
		{
			lblWebGatePort.Visible = ctlUseWebGate.Checked;
			ctlWebGatePort.Visible = ctlUseWebGate.Checked;
			btnWebGateMonitorParam.Visible = ctlUseWebGate.Checked;
		}

		private void ctlWebGatePort_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(!StringHelper.IsNumeric(ctlWebGatePort.Text.Trim() )) 
			{
				e.Cancel = true;
				ctlWebGatePort.Select(0, ctlWebGatePort.Text.Length);
				MPMessage.ShowWarning(CultureStrings.ValueMustBeNumeric);
			}
		}

		/// <summary>
		/// Creates the server monitor plugin and opens its own settings dialog. Any exception is
		/// logged without a form and then shown.
		/// </summary>
		private void btnWebGateMonitorParam_Click(object sender, EventArgs e)
		{
			try
			{
				QuaneRen.MP2003.WebGate.Plugin.ServerMonitorPlugin.ServerMonitorPlugin plugin = new QuaneRen.MP2003.WebGate.Plugin.ServerMonitorPlugin.ServerMonitorPlugin();
				plugin.PluginSettingsProvider.ShowSettingsDialog(false);
			}
			catch(Exception ex)
			{
				QuaneRen.Globals.Log.Write(ex, null);
				QuaneRen.Globals.Forms.MPMessage.ShowErrorEx(CultureStrings.PluginConfigError, ex);
			}
		}

		private void ctlProcessingPumpParams_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(!VerifyProcessingPumpParams()) 
			{
				e.Cancel = true;
				return;
			}
		}

		/// <summary>
		/// Warns only when the box is turned off. The designer leaves it unchecked, so loading a
		/// stored false raises no event and therefore no warning.
		/// </summary>
		private void ctlUseLoyalty_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!ctlUseLoyalty.Checked)
				MPMessage.ShowWarning(CultureStrings.LoyaltyIntegrationTurnOffWarning);

			ShowProcessingPumpControls(ctlUseLoyalty.Checked);

        }

		private void ctlGoodsRefundPeriod_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(!StringHelper.IsNumeric(ctlGoodsRefundPeriod.Text.Trim() )) 
			{
				e.Cancel = true;
				ctlGoodsRefundPeriod.Select(0, ctlGoodsRefundPeriod.Text.Length);
				MPMessage.ShowWarning(CultureStrings.ValueMustBeNumeric);
			}
		}

		private void ctlSalesClearPeriod_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(!StringHelper.IsNumeric(ctlSalesClearPeriod.Text.Trim() )) 
			{
				e.Cancel = true;
				ctlSalesClearPeriod.Select(0, ctlSalesClearPeriod.Text.Length);
				MPMessage.ShowWarning(CultureStrings.ValueMustBeNumeric);
			}
		}

		/// <summary>
		/// Copies the pump database parameters from the DBParam property into a new DBParam and
		/// asks PostgrePublicHelper to create that database for SrvLocal.
		/// </summary>
		private void btnCreateDB_Click(object sender, EventArgs e)
		{
			QuaneRen.MP2003.DataProviders.PostgreDataProvider.PostgrePublicHelper.CreateDb(
				new DBParam{ DBName = DBParam.DBName, DBType = DBParam.DBType, Login=DBParam.Login, Password = DBParam.Password, ServerLocation = DBParam.ServerLocation}, SystemType.SrvLocal);
		}

        /// <summary>
        /// res is declared without new and filled field by field, which compiles only because
        /// DBParam is a value type. Each get returns a fresh copy of the pump settings' type,
        /// location, name, login and password.
        /// </summary>
        public DBParam DBParam
        {
            get
            {
                DBParam res;
                res.DBType = appSettings.PumpSourceType;
                res.ServerLocation = appSettings.PumpDBServerLocation;
                res.DBName = appSettings.PumpDBName;
                res.Login = appSettings.PumpDBLogin;
                res.Password = appSettings.PumpDBPassword;

                return res;
            }
        }
	}

}
