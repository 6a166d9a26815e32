namespace QuaneRen.MP2003.DataServer
{
    partial class MainForm
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.MainTabsImgList = new System.Windows.Forms.ImageList(this.components);
            this.panel2 = new System.Windows.Forms.Panel();
            this.ctlSAreaMgrInfo = new System.Windows.Forms.Label();
            this.ctlPumpInfo = new System.Windows.Forms.Label();
            this.ctlSyncInfo = new System.Windows.Forms.Label();
            this.statusIcon = new System.Windows.Forms.PictureBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.tabControlMain = new System.Windows.Forms.TabControl();
            this.tabClient = new System.Windows.Forms.TabPage();
            this.panel5 = new System.Windows.Forms.Panel();
            this.ctlCurClients = new System.Windows.Forms.DataGrid();
            this.dataGridTableStyleClients = new System.Windows.Forms.DataGridTableStyle();
            this.panel4 = new System.Windows.Forms.Panel();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.ctlNumClientsConnected = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ctlClientSyncBlocked = new System.Windows.Forms.CheckBox();
            this.ctlClientWorkBlocked = new System.Windows.Forms.CheckBox();
            this.ctlClient2ServerBlocked = new System.Windows.Forms.CheckBox();
            this.ctlServer2ClientBlocked = new System.Windows.Forms.CheckBox();
            this.tabSyncLog = new System.Windows.Forms.TabPage();
            this.panel7 = new System.Windows.Forms.Panel();
            this.ctlSyncLog = new System.Windows.Forms.DataGrid();
            this.dataGridTableStyleSync = new System.Windows.Forms.DataGridTableStyle();
            this.panel6 = new System.Windows.Forms.Panel();
            this.ctlSyncLogMsg = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.ctlSyncLogFilterType = new System.Windows.Forms.ComboBox();
            this.ctlSyncSystemID = new System.Windows.Forms.TextBox();
            this.lblDataSyncSysID = new System.Windows.Forms.Label();
            this.ctlSyncSArea = new System.Windows.Forms.TextBox();
            this.lblDataSyncSArea = new System.Windows.Forms.Label();
            this.lblDataSyncMin = new System.Windows.Forms.Label();
            this.ctlSyncLogPeriod = new System.Windows.Forms.TextBox();
            this.lblDataSyncLogFrom = new System.Windows.Forms.Label();
            this.btnUpdateLogSync = new System.Windows.Forms.Button();
            this.tabPumpLog = new System.Windows.Forms.TabPage();
            this.panel9 = new System.Windows.Forms.Panel();
            this.ctlPumpLog = new System.Windows.Forms.DataGrid();
            this.dataGridTableStylePump = new System.Windows.Forms.DataGridTableStyle();
            this.panel8 = new System.Windows.Forms.Panel();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.btnUpdateLogPump = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.ctlPumpLogPeriod = new System.Windows.Forms.TextBox();
            this.ctlPumpSendOnlySales = new System.Windows.Forms.CheckBox();
            this.ctlPumpLogMsg = new System.Windows.Forms.TextBox();
            this.tabSAMgrPumpLog = new System.Windows.Forms.TabPage();
            this.panel13 = new System.Windows.Forms.Panel();
            this.ctlSAMgrPumpLog = new System.Windows.Forms.DataGrid();
            this.dataGridTableStyleSAMgrPump = new System.Windows.Forms.DataGridTableStyle();
            this.panel12 = new System.Windows.Forms.Panel();
            this.ctlSAMgrPumpLogMsg = new System.Windows.Forms.TextBox();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.label7 = new System.Windows.Forms.Label();
            this.ctSAMgrPumpLogPeriod = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.btnUpdateLogSAMgrPump = new System.Windows.Forms.Button();
            this.tabServerLog = new System.Windows.Forms.TabPage();
            this.panel11 = new System.Windows.Forms.Panel();
            this.ctlDataServerLog = new System.Windows.Forms.DataGrid();
            this.dataGridTableStyleServer = new System.Windows.Forms.DataGridTableStyle();
            this.panel10 = new System.Windows.Forms.Panel();
            this.ctlServerLogMsg = new System.Windows.Forms.TextBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.label6 = new System.Windows.Forms.Label();
            this.ctlServerLogPeriod = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.btnUpdateLogServer = new System.Windows.Forms.Button();
            this.trayImageList = new System.Windows.Forms.ImageList(this.components);
            this.infoImageList = new System.Windows.Forms.ImageList(this.components);
            this.logInfoToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.trayMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.trayMenuItemMaximize = new System.Windows.Forms.ToolStripMenuItem();
            this.trayMenuItemMinimize = new System.Windows.Forms.ToolStripMenuItem();
            this.mainMenuStrip = new System.Windows.Forms.MenuStrip();
            this.menuItemFile = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemBeginNewLog = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemExit = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemView = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemClientsLog = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemDataSyncLog = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemDataPumpLog = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemSAreaMgrPumpLog = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemDataSrvLog = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemUpdateCurLog = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemService = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemStart = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemStop = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemBlockedClients = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemClearOldRec = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemLock = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemSyncClients = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemLicense = new System.Windows.Forms.ToolStripMenuItem();
            this.mainToolStrip = new System.Windows.Forms.ToolStrip();
            this.btnStart = new System.Windows.Forms.ToolStripButton();
            this.btnStop = new System.Windows.Forms.ToolStripButton();
            this.btnSyncClients = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.btnSettings = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.btnNewLog = new System.Windows.Forms.ToolStripButton();
            this.btnLock = new System.Windows.Forms.ToolStripButton();
            this.btnClearOldRec = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.btnAbout = new System.Windows.Forms.ToolStripButton();
            this.logInfoMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.logInfoMenuItemClearMsg = new System.Windows.Forms.ToolStripMenuItem();
            this.logInfoMenuItemCopyMsg = new System.Windows.Forms.ToolStripMenuItem();
            this.notifyIconMain = new System.Windows.Forms.NotifyIcon(this.components);
            // Mono's NotifyIcon(IContainer) does not add itself, and an undisposed icon spins the finalizer at exit.
            this.components.Add(this.notifyIconMain);
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.ctlSyncDescription = new System.Windows.Forms.TextBox();
            this.lblDataSyncDescription = new System.Windows.Forms.Label();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.statusIcon)).BeginInit();
            this.panel3.SuspendLayout();
            this.tabControlMain.SuspendLayout();
            this.tabClient.SuspendLayout();
            this.panel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ctlCurClients)).BeginInit();
            this.panel4.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tabSyncLog.SuspendLayout();
            this.panel7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ctlSyncLog)).BeginInit();
            this.panel6.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tabPumpLog.SuspendLayout();
            this.panel9.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ctlPumpLog)).BeginInit();
            this.panel8.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.tabSAMgrPumpLog.SuspendLayout();
            this.panel13.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ctlSAMgrPumpLog)).BeginInit();
            this.panel12.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.tabServerLog.SuspendLayout();
            this.panel11.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ctlDataServerLog)).BeginInit();
            this.panel10.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.trayMenuStrip.SuspendLayout();
            this.mainMenuStrip.SuspendLayout();
            this.mainToolStrip.SuspendLayout();
            this.logInfoMenuStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            this.SuspendLayout();
            // 
            // MainTabsImgList
            // 
            this.MainTabsImgList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("MainTabsImgList.ImageStream")));
            this.MainTabsImgList.TransparentColor = System.Drawing.Color.Black;
            this.MainTabsImgList.Images.SetKeyName(0, "");
            this.MainTabsImgList.Images.SetKeyName(1, "paste.bmp");
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.ctlSAreaMgrInfo);
            this.panel2.Controls.Add(this.ctlPumpInfo);
            this.panel2.Controls.Add(this.ctlSyncInfo);
            this.panel2.Controls.Add(this.statusIcon);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // ctlSAreaMgrInfo
            // 
            resources.ApplyResources(this.ctlSAreaMgrInfo, "ctlSAreaMgrInfo");
            this.ctlSAreaMgrInfo.BackColor = System.Drawing.SystemColors.Info;
            this.ctlSAreaMgrInfo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ctlSAreaMgrInfo.ForeColor = System.Drawing.Color.DarkBlue;
            this.ctlSAreaMgrInfo.Name = "ctlSAreaMgrInfo";
            // 
            // ctlPumpInfo
            // 
            resources.ApplyResources(this.ctlPumpInfo, "ctlPumpInfo");
            this.ctlPumpInfo.BackColor = System.Drawing.SystemColors.Info;
            this.ctlPumpInfo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ctlPumpInfo.ForeColor = System.Drawing.Color.DarkBlue;
            this.ctlPumpInfo.Name = "ctlPumpInfo";
            // 
            // ctlSyncInfo
            // 
            resources.ApplyResources(this.ctlSyncInfo, "ctlSyncInfo");
            this.ctlSyncInfo.BackColor = System.Drawing.SystemColors.Info;
            this.ctlSyncInfo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ctlSyncInfo.ForeColor = System.Drawing.Color.DarkBlue;
            this.ctlSyncInfo.Name = "ctlSyncInfo";
            // 
            // statusIcon
            // 
            this.statusIcon.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.statusIcon.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.statusIcon, "statusIcon");
            this.statusIcon.Name = "statusIcon";
            this.statusIcon.TabStop = false;
            this.statusIcon.DoubleClick += new System.EventHandler(this.statusIcon_DoubleClick);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.tabControlMain);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // tabControlMain
            // 
            resources.ApplyResources(this.tabControlMain, "tabControlMain");
            this.tabControlMain.Controls.Add(this.tabClient);
            this.tabControlMain.Controls.Add(this.tabSyncLog);
            this.tabControlMain.Controls.Add(this.tabPumpLog);
            this.tabControlMain.Controls.Add(this.tabSAMgrPumpLog);
            this.tabControlMain.Controls.Add(this.tabServerLog);
            this.tabControlMain.HotTrack = true;
            this.tabControlMain.ImageList = this.MainTabsImgList;
            this.tabControlMain.Name = "tabControlMain";
            this.tabControlMain.SelectedIndex = 0;
            this.tabControlMain.SelectedIndexChanged += new System.EventHandler(this.tabControlMain_SelectedIndexChanged);
            // 
            // tabClient
            // 
            resources.ApplyResources(this.tabClient, "tabClient");
            this.tabClient.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tabClient.Controls.Add(this.panel5);
            this.tabClient.Controls.Add(this.panel4);
            this.tabClient.Name = "tabClient";
            this.tabClient.UseVisualStyleBackColor = true;
            // 
            // panel5
            // 
            resources.ApplyResources(this.panel5, "panel5");
            this.panel5.Controls.Add(this.ctlCurClients);
            this.panel5.Name = "panel5";
            // 
            // ctlCurClients
            // 
            this.ctlCurClients.CaptionVisible = false;
            this.ctlCurClients.DataMember = "";
            resources.ApplyResources(this.ctlCurClients, "ctlCurClients");
            this.ctlCurClients.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.ctlCurClients.Name = "ctlCurClients";
            this.ctlCurClients.ReadOnly = true;
            this.ctlCurClients.RowHeadersVisible = false;
            this.ctlCurClients.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
            this.dataGridTableStyleClients});
            this.ctlCurClients.Tag = "ctlCurClients";
            this.ctlCurClients.SizeChanged += new System.EventHandler(this.LogGridSizeChanged);
            // 
            // dataGridTableStyleClients
            // 
            this.dataGridTableStyleClients.DataGrid = this.ctlCurClients;
            this.dataGridTableStyleClients.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridTableStyleClients.MappingName = "ClientsList";
            resources.ApplyResources(this.dataGridTableStyleClients, "dataGridTableStyleClients");
            this.dataGridTableStyleClients.ReadOnly = true;
            this.dataGridTableStyleClients.RowHeadersVisible = false;
            this.dataGridTableStyleClients.SelectionForeColor = System.Drawing.Color.Black;
            // 
            // panel4
            // 
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.Controls.Add(this.groupBox5);
            this.panel4.Controls.Add(this.groupBox1);
            this.panel4.Name = "panel4";
            // 
            // groupBox5
            // 
            resources.ApplyResources(this.groupBox5, "groupBox5");
            this.groupBox5.Controls.Add(this.ctlNumClientsConnected);
            this.groupBox5.Controls.Add(this.label9);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.TabStop = false;
            // 
            // ctlNumClientsConnected
            // 
            resources.ApplyResources(this.ctlNumClientsConnected, "ctlNumClientsConnected");
            this.ctlNumClientsConnected.Name = "ctlNumClientsConnected";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.ctlClientSyncBlocked);
            this.groupBox1.Controls.Add(this.ctlClientWorkBlocked);
            this.groupBox1.Controls.Add(this.ctlClient2ServerBlocked);
            this.groupBox1.Controls.Add(this.ctlServer2ClientBlocked);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // ctlClientSyncBlocked
            // 
            resources.ApplyResources(this.ctlClientSyncBlocked, "ctlClientSyncBlocked");
            this.ctlClientSyncBlocked.Name = "ctlClientSyncBlocked";
            this.ctlClientSyncBlocked.Click += new System.EventHandler(this.ctlClientSyncBlocked_Click);
            // 
            // ctlClientWorkBlocked
            // 
            resources.ApplyResources(this.ctlClientWorkBlocked, "ctlClientWorkBlocked");
            this.ctlClientWorkBlocked.Name = "ctlClientWorkBlocked";
            this.ctlClientWorkBlocked.Click += new System.EventHandler(this.ctlClientWorkBlocked_Click);
            // 
            // ctlClient2ServerBlocked
            // 
            resources.ApplyResources(this.ctlClient2ServerBlocked, "ctlClient2ServerBlocked");
            this.ctlClient2ServerBlocked.Name = "ctlClient2ServerBlocked";
            this.ctlClient2ServerBlocked.CheckStateChanged += new System.EventHandler(this.ctlClient2ServerBlocked_CheckStateChanged);
            // 
            // ctlServer2ClientBlocked
            // 
            resources.ApplyResources(this.ctlServer2ClientBlocked, "ctlServer2ClientBlocked");
            this.ctlServer2ClientBlocked.Name = "ctlServer2ClientBlocked";
            this.ctlServer2ClientBlocked.CheckStateChanged += new System.EventHandler(this.ctlServer2ClientBlocked_CheckStateChanged);
            // 
            // tabSyncLog
            // 
            resources.ApplyResources(this.tabSyncLog, "tabSyncLog");
            this.tabSyncLog.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tabSyncLog.Controls.Add(this.panel7);
            this.tabSyncLog.Controls.Add(this.panel6);
            this.tabSyncLog.Name = "tabSyncLog";
            this.tabSyncLog.UseVisualStyleBackColor = true;
            // 
            // panel7
            // 
            resources.ApplyResources(this.panel7, "panel7");
            this.panel7.Controls.Add(this.ctlSyncLog);
            this.panel7.Name = "panel7";
            // 
            // ctlSyncLog
            // 
            this.ctlSyncLog.CaptionVisible = false;
            this.ctlSyncLog.DataMember = "";
            resources.ApplyResources(this.ctlSyncLog, "ctlSyncLog");
            this.ctlSyncLog.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.ctlSyncLog.Name = "ctlSyncLog";
            this.ctlSyncLog.ReadOnly = true;
            this.ctlSyncLog.SelectionForeColor = System.Drawing.Color.Black;
            this.ctlSyncLog.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
            this.dataGridTableStyleSync});
            this.ctlSyncLog.Tag = "ctlSyncLog";
            this.ctlSyncLog.CurrentCellChanged += new System.EventHandler(this.ctlSyncLog_CurrentCellChanged);
            this.ctlSyncLog.SizeChanged += new System.EventHandler(this.LogGridSizeChanged);
            // 
            // dataGridTableStyleSync
            // 
            this.dataGridTableStyleSync.AllowSorting = false;
            this.dataGridTableStyleSync.DataGrid = this.ctlSyncLog;
            this.dataGridTableStyleSync.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridTableStyleSync.MappingName = "syslog";
            resources.ApplyResources(this.dataGridTableStyleSync, "dataGridTableStyleSync");
            this.dataGridTableStyleSync.ReadOnly = true;
            this.dataGridTableStyleSync.RowHeadersVisible = false;
            this.dataGridTableStyleSync.SelectionForeColor = System.Drawing.Color.Black;
            // 
            // panel6
            // 
            resources.ApplyResources(this.panel6, "panel6");
            this.panel6.Controls.Add(this.ctlSyncLogMsg);
            this.panel6.Controls.Add(this.groupBox2);
            this.panel6.Name = "panel6";
            // 
            // ctlSyncLogMsg
            // 
            resources.ApplyResources(this.ctlSyncLogMsg, "ctlSyncLogMsg");
            this.ctlSyncLogMsg.Name = "ctlSyncLogMsg";
            this.ctlSyncLogMsg.ReadOnly = true;
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Controls.Add(this.ctlSyncDescription);
            this.groupBox2.Controls.Add(this.lblDataSyncDescription);
            this.groupBox2.Controls.Add(this.ctlSyncLogFilterType);
            this.groupBox2.Controls.Add(this.ctlSyncSystemID);
            this.groupBox2.Controls.Add(this.lblDataSyncSysID);
            this.groupBox2.Controls.Add(this.ctlSyncSArea);
            this.groupBox2.Controls.Add(this.lblDataSyncSArea);
            this.groupBox2.Controls.Add(this.lblDataSyncMin);
            this.groupBox2.Controls.Add(this.ctlSyncLogPeriod);
            this.groupBox2.Controls.Add(this.lblDataSyncLogFrom);
            this.groupBox2.Controls.Add(this.btnUpdateLogSync);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // ctlSyncLogFilterType
            // 
            this.ctlSyncLogFilterType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ctlSyncLogFilterType.FormattingEnabled = true;
            this.ctlSyncLogFilterType.Items.AddRange(new object[] {
            resources.GetString("ctlSyncLogFilterType.Items"),
            resources.GetString("ctlSyncLogFilterType.Items1"),
            resources.GetString("ctlSyncLogFilterType.Items2")});
            resources.ApplyResources(this.ctlSyncLogFilterType, "ctlSyncLogFilterType");
            this.ctlSyncLogFilterType.Name = "ctlSyncLogFilterType";
            this.ctlSyncLogFilterType.SelectionChangeCommitted += new System.EventHandler(this.ctlSyncLogFilterType_SelectionChangeCommitted);
            // 
            // ctlSyncSystemID
            // 
            resources.ApplyResources(this.ctlSyncSystemID, "ctlSyncSystemID");
            this.ctlSyncSystemID.Name = "ctlSyncSystemID";
            // 
            // lblDataSyncSysID
            // 
            resources.ApplyResources(this.lblDataSyncSysID, "lblDataSyncSysID");
            this.lblDataSyncSysID.Name = "lblDataSyncSysID";
            // 
            // ctlSyncSArea
            // 
            resources.ApplyResources(this.ctlSyncSArea, "ctlSyncSArea");
            this.ctlSyncSArea.Name = "ctlSyncSArea";
            // 
            // lblDataSyncSArea
            // 
            resources.ApplyResources(this.lblDataSyncSArea, "lblDataSyncSArea");
            this.lblDataSyncSArea.Name = "lblDataSyncSArea";
            // 
            // lblDataSyncMin
            // 
            resources.ApplyResources(this.lblDataSyncMin, "lblDataSyncMin");
            this.lblDataSyncMin.Name = "lblDataSyncMin";
            // 
            // ctlSyncLogPeriod
            // 
            resources.ApplyResources(this.ctlSyncLogPeriod, "ctlSyncLogPeriod");
            this.ctlSyncLogPeriod.Name = "ctlSyncLogPeriod";
            // 
            // lblDataSyncLogFrom
            // 
            resources.ApplyResources(this.lblDataSyncLogFrom, "lblDataSyncLogFrom");
            this.lblDataSyncLogFrom.Name = "lblDataSyncLogFrom";
            // 
            // btnUpdateLogSync
            // 
            resources.ApplyResources(this.btnUpdateLogSync, "btnUpdateLogSync");
            this.btnUpdateLogSync.Name = "btnUpdateLogSync";
            this.btnUpdateLogSync.Click += new System.EventHandler(this.btnUpdateLogSync_Click);
            // 
            // tabPumpLog
            // 
            resources.ApplyResources(this.tabPumpLog, "tabPumpLog");
            this.tabPumpLog.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tabPumpLog.Controls.Add(this.panel9);
            this.tabPumpLog.Controls.Add(this.panel8);
            this.tabPumpLog.Name = "tabPumpLog";
            this.tabPumpLog.UseVisualStyleBackColor = true;
            // 
            // panel9
            // 
            resources.ApplyResources(this.panel9, "panel9");
            this.panel9.Controls.Add(this.ctlPumpLog);
            this.panel9.Name = "panel9";
            // 
            // ctlPumpLog
            // 
            this.ctlPumpLog.CaptionVisible = false;
            this.ctlPumpLog.DataMember = "";
            resources.ApplyResources(this.ctlPumpLog, "ctlPumpLog");
            this.ctlPumpLog.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.ctlPumpLog.Name = "ctlPumpLog";
            this.ctlPumpLog.ReadOnly = true;
            this.ctlPumpLog.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
            this.dataGridTableStylePump});
            this.ctlPumpLog.Tag = "ctlPumpLog";
            this.ctlPumpLog.CurrentCellChanged += new System.EventHandler(this.ctlPumpLog_CurrentCellChanged);
            this.ctlPumpLog.SizeChanged += new System.EventHandler(this.LogGridSizeChanged);
            // 
            // dataGridTableStylePump
            // 
            this.dataGridTableStylePump.AllowSorting = false;
            this.dataGridTableStylePump.DataGrid = this.ctlPumpLog;
            this.dataGridTableStylePump.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridTableStylePump.MappingName = "SysLog";
            resources.ApplyResources(this.dataGridTableStylePump, "dataGridTableStylePump");
            this.dataGridTableStylePump.ReadOnly = true;
            this.dataGridTableStylePump.RowHeadersVisible = false;
            this.dataGridTableStylePump.SelectionForeColor = System.Drawing.Color.Black;
            // 
            // panel8
            // 
            resources.ApplyResources(this.panel8, "panel8");
            this.panel8.Controls.Add(this.groupBox3);
            this.panel8.Controls.Add(this.ctlPumpSendOnlySales);
            this.panel8.Controls.Add(this.ctlPumpLogMsg);
            this.panel8.Name = "panel8";
            // 
            // groupBox3
            // 
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Controls.Add(this.label3);
            this.groupBox3.Controls.Add(this.btnUpdateLogPump);
            this.groupBox3.Controls.Add(this.label4);
            this.groupBox3.Controls.Add(this.ctlPumpLogPeriod);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // btnUpdateLogPump
            // 
            resources.ApplyResources(this.btnUpdateLogPump, "btnUpdateLogPump");
            this.btnUpdateLogPump.Name = "btnUpdateLogPump";
            this.btnUpdateLogPump.Click += new System.EventHandler(this.btnUpdateLogPump_Click);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // ctlPumpLogPeriod
            // 
            resources.ApplyResources(this.ctlPumpLogPeriod, "ctlPumpLogPeriod");
            this.ctlPumpLogPeriod.Name = "ctlPumpLogPeriod";
            // 
            // ctlPumpSendOnlySales
            // 
            resources.ApplyResources(this.ctlPumpSendOnlySales, "ctlPumpSendOnlySales");
            this.ctlPumpSendOnlySales.Name = "ctlPumpSendOnlySales";
            this.ctlPumpSendOnlySales.CheckedChanged += new System.EventHandler(this.ctlPumpSendOnlySales_CheckedChanged);
            // 
            // ctlPumpLogMsg
            // 
            resources.ApplyResources(this.ctlPumpLogMsg, "ctlPumpLogMsg");
            this.ctlPumpLogMsg.Name = "ctlPumpLogMsg";
            this.ctlPumpLogMsg.ReadOnly = true;
            // 
            // tabSAMgrPumpLog
            // 
            resources.ApplyResources(this.tabSAMgrPumpLog, "tabSAMgrPumpLog");
            this.tabSAMgrPumpLog.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tabSAMgrPumpLog.Controls.Add(this.panel13);
            this.tabSAMgrPumpLog.Controls.Add(this.panel12);
            this.tabSAMgrPumpLog.Name = "tabSAMgrPumpLog";
            this.tabSAMgrPumpLog.UseVisualStyleBackColor = true;
            // 
            // panel13
            // 
            resources.ApplyResources(this.panel13, "panel13");
            this.panel13.Controls.Add(this.ctlSAMgrPumpLog);
            this.panel13.Name = "panel13";
            // 
            // ctlSAMgrPumpLog
            // 
            this.ctlSAMgrPumpLog.CaptionVisible = false;
            this.ctlSAMgrPumpLog.DataMember = "";
            resources.ApplyResources(this.ctlSAMgrPumpLog, "ctlSAMgrPumpLog");
            this.ctlSAMgrPumpLog.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.ctlSAMgrPumpLog.Name = "ctlSAMgrPumpLog";
            this.ctlSAMgrPumpLog.ReadOnly = true;
            this.ctlSAMgrPumpLog.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
            this.dataGridTableStyleSAMgrPump});
            this.ctlSAMgrPumpLog.Tag = "ctlSAMgrPumpLog";
            this.ctlSAMgrPumpLog.CurrentCellChanged += new System.EventHandler(this.ctlSAMgrPumpLog_CurrentCellChanged);
            this.ctlSAMgrPumpLog.SizeChanged += new System.EventHandler(this.LogGridSizeChanged);
            // 
            // dataGridTableStyleSAMgrPump
            // 
            this.dataGridTableStyleSAMgrPump.AllowSorting = false;
            this.dataGridTableStyleSAMgrPump.DataGrid = this.ctlSAMgrPumpLog;
            this.dataGridTableStyleSAMgrPump.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridTableStyleSAMgrPump.MappingName = "SYSLOG";
            resources.ApplyResources(this.dataGridTableStyleSAMgrPump, "dataGridTableStyleSAMgrPump");
            this.dataGridTableStyleSAMgrPump.ReadOnly = true;
            this.dataGridTableStyleSAMgrPump.RowHeadersVisible = false;
            this.dataGridTableStyleSAMgrPump.SelectionForeColor = System.Drawing.Color.Black;
            // 
            // panel12
            // 
            resources.ApplyResources(this.panel12, "panel12");
            this.panel12.Controls.Add(this.ctlSAMgrPumpLogMsg);
            this.panel12.Controls.Add(this.groupBox6);
            this.panel12.Name = "panel12";
            // 
            // ctlSAMgrPumpLogMsg
            // 
            resources.ApplyResources(this.ctlSAMgrPumpLogMsg, "ctlSAMgrPumpLogMsg");
            this.ctlSAMgrPumpLogMsg.Name = "ctlSAMgrPumpLogMsg";
            this.ctlSAMgrPumpLogMsg.ReadOnly = true;
            // 
            // groupBox6
            // 
            resources.ApplyResources(this.groupBox6, "groupBox6");
            this.groupBox6.Controls.Add(this.label7);
            this.groupBox6.Controls.Add(this.ctSAMgrPumpLogPeriod);
            this.groupBox6.Controls.Add(this.label8);
            this.groupBox6.Controls.Add(this.btnUpdateLogSAMgrPump);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.TabStop = false;
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // ctSAMgrPumpLogPeriod
            // 
            resources.ApplyResources(this.ctSAMgrPumpLogPeriod, "ctSAMgrPumpLogPeriod");
            this.ctSAMgrPumpLogPeriod.Name = "ctSAMgrPumpLogPeriod";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // btnUpdateLogSAMgrPump
            // 
            resources.ApplyResources(this.btnUpdateLogSAMgrPump, "btnUpdateLogSAMgrPump");
            this.btnUpdateLogSAMgrPump.Name = "btnUpdateLogSAMgrPump";
            this.btnUpdateLogSAMgrPump.Click += new System.EventHandler(this.btnUpdateLogSAMgrPump_Click);
            // 
            // tabServerLog
            // 
            resources.ApplyResources(this.tabServerLog, "tabServerLog");
            this.tabServerLog.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tabServerLog.Controls.Add(this.panel11);
            this.tabServerLog.Controls.Add(this.panel10);
            this.tabServerLog.Name = "tabServerLog";
            this.tabServerLog.UseVisualStyleBackColor = true;
            // 
            // panel11
            // 
            resources.ApplyResources(this.panel11, "panel11");
            this.panel11.Controls.Add(this.ctlDataServerLog);
            this.panel11.Name = "panel11";
            // 
            // ctlDataServerLog
            // 
            this.ctlDataServerLog.CaptionVisible = false;
            this.ctlDataServerLog.DataMember = "";
            resources.ApplyResources(this.ctlDataServerLog, "ctlDataServerLog");
            this.ctlDataServerLog.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.ctlDataServerLog.Name = "ctlDataServerLog";
            this.ctlDataServerLog.ReadOnly = true;
            this.ctlDataServerLog.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
            this.dataGridTableStyleServer});
            this.ctlDataServerLog.Tag = "ctlDataServerLog";
            this.ctlDataServerLog.CurrentCellChanged += new System.EventHandler(this.ctlDataServerLog_CurrentCellChanged);
            this.ctlDataServerLog.SizeChanged += new System.EventHandler(this.LogGridSizeChanged);
            // 
            // dataGridTableStyleServer
            // 
            this.dataGridTableStyleServer.AllowSorting = false;
            this.dataGridTableStyleServer.DataGrid = this.ctlDataServerLog;
            this.dataGridTableStyleServer.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridTableStyleServer.MappingName = "syslog";
            resources.ApplyResources(this.dataGridTableStyleServer, "dataGridTableStyleServer");
            this.dataGridTableStyleServer.ReadOnly = true;
            this.dataGridTableStyleServer.RowHeadersVisible = false;
            this.dataGridTableStyleServer.SelectionForeColor = System.Drawing.Color.Black;
            // 
            // panel10
            // 
            resources.ApplyResources(this.panel10, "panel10");
            this.panel10.Controls.Add(this.ctlServerLogMsg);
            this.panel10.Controls.Add(this.groupBox4);
            this.panel10.Name = "panel10";
            // 
            // ctlServerLogMsg
            // 
            resources.ApplyResources(this.ctlServerLogMsg, "ctlServerLogMsg");
            this.ctlServerLogMsg.Name = "ctlServerLogMsg";
            this.ctlServerLogMsg.ReadOnly = true;
            // 
            // groupBox4
            // 
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.Controls.Add(this.label6);
            this.groupBox4.Controls.Add(this.ctlServerLogPeriod);
            this.groupBox4.Controls.Add(this.label5);
            this.groupBox4.Controls.Add(this.btnUpdateLogServer);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // ctlServerLogPeriod
            // 
            resources.ApplyResources(this.ctlServerLogPeriod, "ctlServerLogPeriod");
            this.ctlServerLogPeriod.Name = "ctlServerLogPeriod";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // btnUpdateLogServer
            // 
            resources.ApplyResources(this.btnUpdateLogServer, "btnUpdateLogServer");
            this.btnUpdateLogServer.Name = "btnUpdateLogServer";
            this.btnUpdateLogServer.Click += new System.EventHandler(this.btnUpdateLogServer_Click);
            // 
            // trayImageList
            // 
            this.trayImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("trayImageList.ImageStream")));
            this.trayImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.trayImageList.Images.SetKeyName(0, "");
            this.trayImageList.Images.SetKeyName(1, "");
            this.trayImageList.Images.SetKeyName(2, "");
            // 
            // infoImageList
            // 
            this.infoImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("infoImageList.ImageStream")));
            this.infoImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.infoImageList.Images.SetKeyName(0, "");
            this.infoImageList.Images.SetKeyName(1, "");
            this.infoImageList.Images.SetKeyName(2, "");
            // 
            // trayMenuStrip
            // 
            this.trayMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.trayMenuItemMaximize,
            this.trayMenuItemMinimize});
            this.trayMenuStrip.Name = "trayMenuStrip";
            resources.ApplyResources(this.trayMenuStrip, "trayMenuStrip");
            // 
            // trayMenuItemMaximize
            // 
            this.trayMenuItemMaximize.Name = "trayMenuItemMaximize";
            resources.ApplyResources(this.trayMenuItemMaximize, "trayMenuItemMaximize");
            this.trayMenuItemMaximize.Click += new System.EventHandler(this.trayMenuItemMaximize_Click);
            // 
            // trayMenuItemMinimize
            // 
            this.trayMenuItemMinimize.Name = "trayMenuItemMinimize";
            resources.ApplyResources(this.trayMenuItemMinimize, "trayMenuItemMinimize");
            this.trayMenuItemMinimize.Click += new System.EventHandler(this.trayMenuItemMinimize_Click);
            // 
            // mainMenuStrip
            // 
            this.mainMenuStrip.BackColor = System.Drawing.SystemColors.Control;
            this.mainMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemFile,
            this.menuItemView,
            this.menuItemService,
            this.menuItemHelp});
            resources.ApplyResources(this.mainMenuStrip, "mainMenuStrip");
            this.mainMenuStrip.Name = "mainMenuStrip";
            this.mainMenuStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            // 
            // menuItemFile
            // 
            this.menuItemFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemBeginNewLog,
            this.toolStripMenuItem5,
            this.menuItemExit});
            this.menuItemFile.Name = "menuItemFile";
            resources.ApplyResources(this.menuItemFile, "menuItemFile");
            // 
            // menuItemBeginNewLog
            // 
            this.menuItemBeginNewLog.Name = "menuItemBeginNewLog";
            resources.ApplyResources(this.menuItemBeginNewLog, "menuItemBeginNewLog");
            this.menuItemBeginNewLog.Click += new System.EventHandler(this.menuItemBeginNewLog_Click);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            resources.ApplyResources(this.toolStripMenuItem5, "toolStripMenuItem5");
            // 
            // menuItemExit
            // 
            this.menuItemExit.Name = "menuItemExit";
            resources.ApplyResources(this.menuItemExit, "menuItemExit");
            this.menuItemExit.Click += new System.EventHandler(this.menuExit_Click);
            // 
            // menuItemView
            // 
            this.menuItemView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemClientsLog,
            this.menuItemDataSyncLog,
            this.menuItemDataPumpLog,
            this.menuItemSAreaMgrPumpLog,
            this.menuItemDataSrvLog,
            this.toolStripMenuItem1,
            this.menuItemUpdateCurLog});
            this.menuItemView.Name = "menuItemView";
            resources.ApplyResources(this.menuItemView, "menuItemView");
            // 
            // menuItemClientsLog
            // 
            this.menuItemClientsLog.Name = "menuItemClientsLog";
            resources.ApplyResources(this.menuItemClientsLog, "menuItemClientsLog");
            this.menuItemClientsLog.Click += new System.EventHandler(this.menuClientsLog_Click);
            // 
            // menuItemDataSyncLog
            // 
            this.menuItemDataSyncLog.Name = "menuItemDataSyncLog";
            resources.ApplyResources(this.menuItemDataSyncLog, "menuItemDataSyncLog");
            this.menuItemDataSyncLog.Click += new System.EventHandler(this.menuDataSyncLog_Click);
            // 
            // menuItemDataPumpLog
            // 
            this.menuItemDataPumpLog.Name = "menuItemDataPumpLog";
            resources.ApplyResources(this.menuItemDataPumpLog, "menuItemDataPumpLog");
            this.menuItemDataPumpLog.Click += new System.EventHandler(this.menuDataPumpLog_Click);
            // 
            // menuItemSAreaMgrPumpLog
            // 
            this.menuItemSAreaMgrPumpLog.Name = "menuItemSAreaMgrPumpLog";
            resources.ApplyResources(this.menuItemSAreaMgrPumpLog, "menuItemSAreaMgrPumpLog");
            this.menuItemSAreaMgrPumpLog.Click += new System.EventHandler(this.menuSAreaMgrPumpLog_Click);
            // 
            // menuItemDataSrvLog
            // 
            this.menuItemDataSrvLog.Name = "menuItemDataSrvLog";
            resources.ApplyResources(this.menuItemDataSrvLog, "menuItemDataSrvLog");
            this.menuItemDataSrvLog.Click += new System.EventHandler(this.menuDataSrvLog_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            // 
            // menuItemUpdateCurLog
            // 
            this.menuItemUpdateCurLog.Name = "menuItemUpdateCurLog";
            resources.ApplyResources(this.menuItemUpdateCurLog, "menuItemUpdateCurLog");
            this.menuItemUpdateCurLog.Click += new System.EventHandler(this.menuUpdateCurLog_Click);
            // 
            // menuItemService
            // 
            this.menuItemService.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemStart,
            this.menuItemStop,
            this.toolStripMenuItem2,
            this.menuItemBlockedClients,
            this.menuItemClearOldRec,
            this.menuItemLock,
            this.toolStripMenuItem3,
            this.menuItemSyncClients,
            this.toolStripMenuItem4,
            this.menuItemSettings});
            this.menuItemService.Name = "menuItemService";
            resources.ApplyResources(this.menuItemService, "menuItemService");
            // 
            // menuItemStart
            // 
            this.menuItemStart.Name = "menuItemStart";
            resources.ApplyResources(this.menuItemStart, "menuItemStart");
            this.menuItemStart.Click += new System.EventHandler(this.menuStart_Click);
            // 
            // menuItemStop
            // 
            this.menuItemStop.Name = "menuItemStop";
            resources.ApplyResources(this.menuItemStop, "menuItemStop");
            this.menuItemStop.Click += new System.EventHandler(this.menuStop_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
            // 
            // menuItemBlockedClients
            // 
            this.menuItemBlockedClients.Name = "menuItemBlockedClients";
            resources.ApplyResources(this.menuItemBlockedClients, "menuItemBlockedClients");
            this.menuItemBlockedClients.Click += new System.EventHandler(this.menuBlockedClients_Click);
            // 
            // menuItemClearOldRec
            // 
            resources.ApplyResources(this.menuItemClearOldRec, "menuItemClearOldRec");
            this.menuItemClearOldRec.Name = "menuItemClearOldRec";
            this.menuItemClearOldRec.Click += new System.EventHandler(this.menuClearOldRec_Click);
            // 
            // menuItemLock
            // 
            resources.ApplyResources(this.menuItemLock, "menuItemLock");
            this.menuItemLock.Name = "menuItemLock";
            this.menuItemLock.Click += new System.EventHandler(this.menuItemLock_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            resources.ApplyResources(this.toolStripMenuItem3, "toolStripMenuItem3");
            // 
            // menuItemSyncClients
            // 
            this.menuItemSyncClients.Name = "menuItemSyncClients";
            resources.ApplyResources(this.menuItemSyncClients, "menuItemSyncClients");
            this.menuItemSyncClients.Click += new System.EventHandler(this.menuItemSyncClients_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            resources.ApplyResources(this.toolStripMenuItem4, "toolStripMenuItem4");
            // 
            // menuItemSettings
            // 
            this.menuItemSettings.Name = "menuItemSettings";
            resources.ApplyResources(this.menuItemSettings, "menuItemSettings");
            this.menuItemSettings.Click += new System.EventHandler(this.menuSettings_Click);
            // 
            // menuItemHelp
            // 
            this.menuItemHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemAbout,
            this.menuItemLicense});
            this.menuItemHelp.Name = "menuItemHelp";
            resources.ApplyResources(this.menuItemHelp, "menuItemHelp");
            // 
            // menuItemAbout
            // 
            this.menuItemAbout.Name = "menuItemAbout";
            resources.ApplyResources(this.menuItemAbout, "menuItemAbout");
            this.menuItemAbout.Click += new System.EventHandler(this.menuAbout_Click);
            // 
            // menuItemLicense
            // 
            this.menuItemLicense.Name = "menuItemLicense";
            resources.ApplyResources(this.menuItemLicense, "menuItemLicense");
            this.menuItemLicense.Click += new System.EventHandler(this.menuLicense_Click);
            // 
            // mainToolStrip
            // 
            this.mainToolStrip.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.mainToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnStart,
            this.btnStop,
            this.btnSyncClients,
            this.toolStripSeparator5,
            this.btnSettings,
            this.toolStripSeparator3,
            this.btnNewLog,
            this.btnLock,
            this.btnClearOldRec,
            this.toolStripSeparator6,
            this.btnAbout});
            resources.ApplyResources(this.mainToolStrip, "mainToolStrip");
            this.mainToolStrip.Name = "mainToolStrip";
            this.mainToolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            // 
            // btnStart
            // 
            this.btnStart.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.btnStart, "btnStart");
            this.btnStart.Name = "btnStart";
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // btnStop
            // 
            this.btnStop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.btnStop, "btnStop");
            this.btnStop.Name = "btnStop";
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // btnSyncClients
            // 
            this.btnSyncClients.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.btnSyncClients, "btnSyncClients");
            this.btnSyncClients.Name = "btnSyncClients";
            this.btnSyncClients.Click += new System.EventHandler(this.btnSyncClients_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            // 
            // btnSettings
            // 
            this.btnSettings.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.btnSettings, "btnSettings");
            this.btnSettings.Name = "btnSettings";
            this.btnSettings.Click += new System.EventHandler(this.btnSettings_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // btnNewLog
            // 
            this.btnNewLog.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.btnNewLog, "btnNewLog");
            this.btnNewLog.Name = "btnNewLog";
            this.btnNewLog.Click += new System.EventHandler(this.btnNewLog_Click);
            // 
            // btnLock
            // 
            this.btnLock.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.btnLock, "btnLock");
            this.btnLock.Name = "btnLock";
            this.btnLock.Click += new System.EventHandler(this.btnLock_Click);
            // 
            // btnClearOldRec
            // 
            this.btnClearOldRec.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.btnClearOldRec, "btnClearOldRec");
            this.btnClearOldRec.Name = "btnClearOldRec";
            this.btnClearOldRec.Click += new System.EventHandler(this.btnClearOldRec_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
            // 
            // btnAbout
            // 
            this.btnAbout.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.btnAbout, "btnAbout");
            this.btnAbout.Name = "btnAbout";
            this.btnAbout.Click += new System.EventHandler(this.btnAbout_Click);
            // 
            // logInfoMenuStrip
            // 
            this.logInfoMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.logInfoMenuItemClearMsg,
            this.logInfoMenuItemCopyMsg});
            this.logInfoMenuStrip.Name = "logInfoMenuStrip";
            resources.ApplyResources(this.logInfoMenuStrip, "logInfoMenuStrip");
            // 
            // logInfoMenuItemClearMsg
            // 
            this.logInfoMenuItemClearMsg.Name = "logInfoMenuItemClearMsg";
            resources.ApplyResources(this.logInfoMenuItemClearMsg, "logInfoMenuItemClearMsg");
            this.logInfoMenuItemClearMsg.Click += new System.EventHandler(this.logInfoMenuClearMsg_Click);
            // 
            // logInfoMenuItemCopyMsg
            // 
            this.logInfoMenuItemCopyMsg.Name = "logInfoMenuItemCopyMsg";
            resources.ApplyResources(this.logInfoMenuItemCopyMsg, "logInfoMenuItemCopyMsg");
            this.logInfoMenuItemCopyMsg.Click += new System.EventHandler(this.logInfoMenuCopyMsg_Click);
            // 
            // notifyIconMain
            // 
            this.notifyIconMain.ContextMenuStrip = this.trayMenuStrip;
            resources.ApplyResources(this.notifyIconMain, "notifyIconMain");
            this.notifyIconMain.DoubleClick += new System.EventHandler(this.notifyIconMain_DoubleClick);
            // 
            // ctlSyncDescription
            // 
            resources.ApplyResources(this.ctlSyncDescription, "ctlSyncDescription");
            this.ctlSyncDescription.Name = "ctlSyncDescription";
            // 
            // lblDataSyncDescription
            // 
            resources.ApplyResources(this.lblDataSyncDescription, "lblDataSyncDescription");
            this.lblDataSyncDescription.Name = "lblDataSyncDescription";
            // 
            // MainForm
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.mainToolStrip);
            this.Controls.Add(this.mainMenuStrip);
            this.MainMenuStrip = this.mainMenuStrip;
            this.Name = "MainForm";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Activated += new System.EventHandler(this.MainForm_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            this.Move += new System.EventHandler(this.MainForm_Move);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.statusIcon)).EndInit();
            this.panel3.ResumeLayout(false);
            this.tabControlMain.ResumeLayout(false);
            this.tabClient.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ctlCurClients)).EndInit();
            this.panel4.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.tabSyncLog.ResumeLayout(false);
            this.panel7.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ctlSyncLog)).EndInit();
            this.panel6.ResumeLayout(false);
            this.panel6.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.tabPumpLog.ResumeLayout(false);
            this.panel9.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ctlPumpLog)).EndInit();
            this.panel8.ResumeLayout(false);
            this.panel8.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.tabSAMgrPumpLog.ResumeLayout(false);
            this.panel13.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ctlSAMgrPumpLog)).EndInit();
            this.panel12.ResumeLayout(false);
            this.panel12.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.tabServerLog.ResumeLayout(false);
            this.panel11.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ctlDataServerLog)).EndInit();
            this.panel10.ResumeLayout(false);
            this.panel10.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.trayMenuStrip.ResumeLayout(false);
            this.mainMenuStrip.ResumeLayout(false);
            this.mainMenuStrip.PerformLayout();
            this.mainToolStrip.ResumeLayout(false);
            this.mainToolStrip.PerformLayout();
            this.logInfoMenuStrip.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
