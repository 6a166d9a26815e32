/*
 * The main window of the data server; its constructor does the whole startup before the form is
 * shown. It first creates a required directory and subscribes to events from the sync manager,
 * cleaner, reconnect and lock helpers, and builds the grid styles and empty reports. It then loops
 * on a splash screen until the local database is usable. Each pass waits a configured delay, opens
 * the database and checks its system type and version, runs update scripts, loads settings and
 * checks the pump mask. Any database failure sends the user back to choose a local database, while
 * an AppExitException leaves the constructor. After a good pass it sets up logging, shows every
 * sync status as stopped, starts the base cleaner and web gate, and shows the tray icon.
 */
#region usings

using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using QuaneRen.Globals;
using QuaneRen.Globals.Forms;
using QuaneRen.MP2003.DBManager.Cleaner;
using QuaneRen.MP2003.DBManager.Cleaner.Forms;
using QuaneRen.MP2003.DBManager.Updater;
using QuaneRen.MP2003.Globals;
using QuaneRen.MP2003.Globals.Forms;
using QuaneRen.MP2003.Mask;
using QuaneRen.MP2003.SyncService.MPSyncManager;

#endregion

namespace QuaneRen.MP2003.DataServer
{
public partial class MainForm : Form
    {

#region Fields

    #region private

    private bool logonProceeded;
    private bool restartApplication;
    private bool autorunService;
    private Icon[] trayIcons;
    private bool appClosedByUser;
    private bool closedForRestart;
    private DataTable tblClients;
    private DataTable tblSyncLog;
    private DataTable tblPumpLog;
    private DataTable tblSAMgrPumpLog;
    private DataTable tblSrvLog;
    /// <summary>
    /// The thread and terminate-flag fields below are declared here, but the constructor shown
    /// never sets them.
    /// </summary>
    private Thread clientsUpdaterThread;
    private Thread baseCleanerThread;
    private Thread notifyObserverThread;
    private bool isCleanerTerminated;
    private bool isNotifyTerminated;

    /// <summary>
    /// These helpers are created by field initializers, which run before the constructor body, so
    /// the constructor can subscribe to their events straight away.
    /// </summary>
    private LockForm lockForm = new LockForm();
    private MPSettings mpSettings = new MPSettings();
    private SyncManager syncManager = new SyncManager();
    private ReconnectForm reconnectForm = new ReconnectForm();
    private InfoForm infoForm = new InfoForm();
    /// <summary>
    /// The cleaner runs against the MASTER role, and its CleaningError event is routed to
    /// OnBaseCleaningError in the constructor.
    /// </summary>
    private CleanerProgressForm baseCleaner = 
        new CleanerProgressForm(new DBCleaner(RoleType.MASTER));
    private WebGate.WebGateCoreManager webGateService = new WebGate.WebGateCoreManager();
    private ImageList MainTabsImgList;
    /// <summary>
    /// Starts at DateTime.MinValue, so any real time compares later than it.
    /// </summary>
    private DateTime nextCleaningTime = DateTime.MinValue;

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Panel panel2;
    private System.Windows.Forms.Panel panel3;
    private System.Windows.Forms.TabPage tabClient;
    private System.Windows.Forms.TabPage tabSyncLog;
    private System.Windows.Forms.TabPage tabPumpLog;
    private System.Windows.Forms.TabPage tabServerLog;
    private System.Windows.Forms.Panel panel4;
    private System.Windows.Forms.Panel panel5;
    private System.Windows.Forms.DataGrid ctlCurClients;
    private System.Windows.Forms.Panel panel6;
    private System.Windows.Forms.Panel panel7;
    private System.Windows.Forms.DataGrid ctlSyncLog;
    private System.Windows.Forms.Panel panel8;
    private System.Windows.Forms.Panel panel9;
    private System.Windows.Forms.DataGrid ctlPumpLog;
    private System.Windows.Forms.Panel panel10;
    private System.Windows.Forms.Panel panel11;
    private System.Windows.Forms.DataGrid ctlDataServerLog;
    private System.Windows.Forms.DataGridTableStyle dataGridTableStyleClients;
    private System.Windows.Forms.DataGridTableStyle dataGridTableStyleSync;
    private System.Windows.Forms.DataGridTableStyle dataGridTableStyleServer;
    private System.Windows.Forms.TabControl tabControlMain;
    private System.Windows.Forms.ImageList trayImageList;
    private System.Windows.Forms.DataGridTableStyle dataGridTableStylePump;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.CheckBox ctlClient2ServerBlocked;
    private System.Windows.Forms.CheckBox ctlServer2ClientBlocked;
    private System.Windows.Forms.GroupBox groupBox2;
    private System.Windows.Forms.TextBox ctlSyncLogPeriod;
    private System.Windows.Forms.Label lblDataSyncLogFrom;
    private System.Windows.Forms.Button btnUpdateLogSync;
    private System.Windows.Forms.Button btnUpdateLogPump;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.TextBox ctlPumpLogPeriod;
    private System.Windows.Forms.GroupBox groupBox4;
    private System.Windows.Forms.TextBox ctlServerLogPeriod;
    private System.Windows.Forms.Label label5;
    private System.Windows.Forms.Button btnUpdateLogServer;
    private System.Windows.Forms.TextBox ctlSyncLogMsg;
    private System.Windows.Forms.TextBox ctlPumpLogMsg;
    private System.Windows.Forms.TextBox ctlServerLogMsg;
    private System.Windows.Forms.Label ctlSyncInfo;
    private System.Windows.Forms.Label ctlPumpInfo;
    private System.Windows.Forms.PictureBox statusIcon;
    private System.Windows.Forms.ImageList infoImageList;
    private System.Windows.Forms.ToolTip logInfoToolTip;
    private System.Windows.Forms.GroupBox groupBox3;
    private System.Windows.Forms.GroupBox groupBox5;
    private System.Windows.Forms.Label label9;
    private System.Windows.Forms.Label ctlNumClientsConnected;
    private System.Windows.Forms.CheckBox ctlPumpSendOnlySales;
    private System.Windows.Forms.CheckBox ctlClientWorkBlocked;
    private System.Windows.Forms.CheckBox ctlClientSyncBlocked;
    private System.Windows.Forms.TabPage tabSAMgrPumpLog;
    private System.Windows.Forms.Panel panel12;
    private System.Windows.Forms.GroupBox groupBox6;
    private System.Windows.Forms.Label label8;
    private System.Windows.Forms.Panel panel13;
    private System.Windows.Forms.DataGrid ctlSAMgrPumpLog;
    private System.Windows.Forms.DataGridTableStyle dataGridTableStyleSAMgrPump;
    private System.Windows.Forms.TextBox ctlSAMgrPumpLogMsg;
    private System.Windows.Forms.Button btnUpdateLogSAMgrPump;
    private System.Windows.Forms.TextBox ctSAMgrPumpLogPeriod;
    private System.Windows.Forms.Label ctlSAreaMgrInfo;
    private System.Windows.Forms.BindingSource bindingSource1;
    private System.Windows.Forms.MenuStrip mainMenuStrip;
    private System.Windows.Forms.ToolStripMenuItem menuItemFile;
    private System.Windows.Forms.ToolStripMenuItem menuItemExit;
    private System.Windows.Forms.ToolStripMenuItem menuItemView;
    private System.Windows.Forms.ToolStripMenuItem menuItemClientsLog;
    private System.Windows.Forms.ToolStripMenuItem menuItemDataSyncLog;
    private System.Windows.Forms.ToolStripMenuItem menuItemDataPumpLog;
    private System.Windows.Forms.ToolStripMenuItem menuItemSAreaMgrPumpLog;
    private System.Windows.Forms.ToolStripMenuItem menuItemDataSrvLog;
    private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
    private System.Windows.Forms.ToolStripMenuItem menuItemUpdateCurLog;
    private System.Windows.Forms.ToolStripMenuItem menuItemService;
    private System.Windows.Forms.ToolStripMenuItem menuItemStart;
    private System.Windows.Forms.ToolStripMenuItem menuItemStop;
    private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
    private System.Windows.Forms.ToolStripMenuItem menuItemBlockedClients;
    private System.Windows.Forms.ToolStripMenuItem menuItemClearOldRec;
    private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
    private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
    private System.Windows.Forms.ToolStripMenuItem menuItemSettings;
    private System.Windows.Forms.ToolStripMenuItem menuItemHelp;
    private System.Windows.Forms.ToolStripMenuItem menuItemAbout;
    private System.Windows.Forms.ToolStripMenuItem menuItemLicense;
    private System.Windows.Forms.ToolStripMenuItem menuItemSyncClients;
    private System.Windows.Forms.ToolStrip mainToolStrip;
    private System.Windows.Forms.ToolStripButton btnStart;
    private System.Windows.Forms.ToolStripButton btnStop;
    private System.Windows.Forms.ToolStripButton btnSettings;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
    private System.Windows.Forms.ToolStripButton btnNewLog;
    private System.Windows.Forms.ToolStripButton btnSyncClients;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
    private System.Windows.Forms.ContextMenuStrip logInfoMenuStrip;
    private System.Windows.Forms.ToolStripMenuItem logInfoMenuItemClearMsg;
    private System.Windows.Forms.ToolStripMenuItem logInfoMenuItemCopyMsg;
    private System.Windows.Forms.ContextMenuStrip trayMenuStrip;
    private System.Windows.Forms.ToolStripMenuItem trayMenuItemMaximize;
    private System.Windows.Forms.Label lblDataSyncMin;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.Label label7;
    private System.Windows.Forms.Label label6;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
    private System.Windows.Forms.ToolStripButton btnAbout;
    private System.Windows.Forms.ToolStripButton btnClearOldRec;
    private System.Windows.Forms.ToolStripMenuItem menuItemBeginNewLog;
    private System.Windows.Forms.ToolStripSeparator toolStripMenuItem5;
    private System.Windows.Forms.ToolStripMenuItem trayMenuItemMinimize;
    private ToolStripMenuItem menuItemLock;
    private ToolStripButton btnLock;
    private Label lblDataSyncSArea;
    private TextBox ctlSyncSArea;
    private TextBox ctlSyncSystemID;
    private Label lblDataSyncSysID;
    private ComboBox ctlSyncLogFilterType;
    private TextBox ctlSyncDescription;
    private Label lblDataSyncDescription;
    private NotifyIcon notifyIconMain;

    #endregion

        #region constants

    #region private

    /// <summary>
    /// These are readonly instance fields rather than const because Color values are not
    /// compile-time constants; the error shade is a custom RGB value, the warning shade a named
    /// color.
    /// </summary>
    private readonly Color ColorError = Color.FromArgb(254, 129, 141);
    private readonly Color ColorWarning = Color.LightGoldenrodYellow;

    #endregion

        #endregion
#endregion

#region Constructors

    public MainForm()
        {
        // Must run first, because every later step touches designer-created controls such as the
        // grids, check boxes and tray icon.
        InitializeComponent();


        // CreateSubdirs has already logged and shown the error, so the constructor only aborts
        // here.
        if(!CreateSubdirs())
            throw new AppErrorExitException();

        // Handlers are wired before the startup loop, so sync manager info and actions raised
        // during startup already reach this form.
        baseCleaner.CleaningError += 
            new CleanerProgressForm.CleaningErrorEventHandler(OnBaseCleaningError);
        syncManager.InfoChanged += new InfoChangedEventHandler(OnInfoChanged);
        syncManager.SyncAction += new SyncActionEventHandler(OnSyncAction);

        reconnectForm.ReconnectAborted += 
            new ReconnectForm.ReconnectAbortedEventHandler(OnReconnectAborted);

        lockForm.Unlocked += new EventHandler(OnUnlocked);

        // Icons, grid styles and empty reports are built before the database loop, which needs
        // none of them.
        FillDataServerIcons();
        InitClientsListGridStyle();
        InitSyncLogGridStyle();
        InitPumpLogGridStyle();
        InitSAMgrPumpLogGridStyle();
        InitServerLogGridStyle();
        PrepareClientsListReport();
        PrepareDataSyncReport();
        PreparePumpSyncReport();
        PrepareSAMgrPumpSyncReport();
        PrepareServerSyncReport();

        // False on the first pass, so the database picker appears only when no settings file
        // exists; every failed pass sets it to true to force a new choice.
        bool needSelectDB = false;
        // The autorun flag comes from the command line and is cleared again by any database or
        // unknown error during startup.
        if(MPSettings.GetCommandLineAutorun())
            autorunService = true;

        // Declared outside the loop because they are used after it; the only way out by break is
        // after both were assigned from the database.
        BaseVersion curVer;
        BaseVersion afterUpdVer;
        // Each pass is one full attempt to connect and validate; continue starts a new attempt
        // with a new splash, and break is reached only when the whole try block succeeds.
        while(true)
            {
            SplashForm splash = new SplashForm();
            try
                {
                // If the user cancels the selection, SelectLocalDB returns false and the empty
                // AppExitException is caught below, cleaned up and rethrown, so the form is never
                // built.
                if((!FileSettings.IsSettingsExist() || needSelectDB) && !SelectLocalDB())
                    throw new AppExitException("");

                splash.Execute(AppInfo.GetAppName(MPSettings.LocalSystemType));
                splash.StatusText = CultureStrings.DBConnWaitStarted;
                // The delay is read as text with a default of "0"; a value that is not numeric or
                // falls outside 0..65535 makes Convert throw, which the general catch treats as an
                // error and forces a new database choice.
                ushort secCount = 
                    Convert.ToUInt16(FileSettings.GetString(DBConst.waitBeforeConnect, "0"));
                DateTime waitEndTime = DateTime.Now + TimeSpan.FromSeconds(secCount);
                // Example: a delay of 90 seconds polls every 100 ms and shows the remaining
                // minutes and seconds, such as 1 and 29, while DoEvents keeps the splash painting.
                while(DateTime.Now < waitEndTime)
                    {
                    System.Threading.Thread.Sleep(100);
                    TimeSpan waitPeriod = waitEndTime - DateTime.Now;
                    splash.StatusText = string.Format
                        (CultureStrings.DBConnWaiting, waitPeriod.Minutes, waitPeriod.Seconds);
                    Application.DoEvents();
                    }

                splash.StatusText = CultureStrings.DBConnecting;
                // A previous pass may have left the accessor open, so it is closed before
                // reopening.
                if(mpSettings.DBAccessor.IsOpened()) mpSettings.DBAccessor.Close();
                mpSettings.DBAccessor.Open(null, false, false);
                SystemType localDBType = mpSettings.LocalDBSystemType;
                // A database made for another system type cannot be used; the pass closes
                // everything, warns and loops to force a new selection.
                if(localDBType != MPSettings.LocalSystemType)
                    {
                    mpSettings.DBAccessor.Close();
                    splash.Close();
                    needSelectDB = true;
                    MPMessage.ShowWarning(CultureStrings.DBTypeInvalid);
                    continue;
                    }
                // Both versions start equal, so a later difference shows that the update scripts
                // changed the database.
                curVer = afterUpdVer = mpSettings.LocalDBVersion;
                // Only the high part of the version is compared. With a minimum of 3.x, a database
                // at 4.0 is rejected as too new, while 3.9 passes this check.
                if(afterUpdVer.HiVer > MPSettings.LocalDBMinVersion.HiVer)
                    {
                    //Database version is hire minimal for the 
                    //    given executable file!
                    string message = string.Format(CultureStrings.DBLocalVersionMore, 
                        afterUpdVer.ToString(), MPSettings.LocalDBMinVersion.ToString());
                    mpSettings.DBAccessor.Close();
                    splash.Close();
                    needSelectDB = true;
                    MPMessage.ShowWarning(message);
                    continue;
                    }
                splash.StatusText = CultureStrings.DBUpdateing;
                Log.Write(CultureStrings.DBUpdateChecking, Log.MessageType.INFO);
                // The version limit passed is the minimum's high part plus one, so a minimum of
                // 3.x gives 4; the scripts come from the update script file.
                DBUpdater.UpdateBase
                    (
                    mpSettings.DBAccessor,
                    MPSettings.LocalSystemType,
                    (ushort)(MPSettings.LocalDBMinVersion.HiVer + 1), 
                    DBConst.UpdateScriptFileName
                    );

                // The version is read again so the result of the update can be compared with the
                // version before it.
                afterUpdVer = mpSettings.LocalDBVersion;

                mpSettings.DBAccessor.Close();
                // The user is told about the upgrade at once; it is logged a second time after the
                // loop with the data server start log info.
                if(afterUpdVer != curVer)
                    {
                    //Database is successfully updated!
                    string message = string.Format
                        (CultureStrings.DBUpdated, curVer.ToString(), afterUpdVer.ToString());
                    Log.Write(message, Log.MessageType.INFO);
                    MPMessage.ShowInfo(message);
                    }

                // Still below the minimum after updating means the scripts could not bring the
                // database up far enough; the accessor is already closed above, so only the splash
                // is closed before retrying.
                if(afterUpdVer < MPSettings.LocalDBMinVersion)
                    {
                    //Database version is low for the given executable file!
                    string message = string.Format(CultureStrings.DBLocalVersionLess, 
                        afterUpdVer.ToString(), MPSettings.LocalDBMinVersion.ToString());
                    splash.Close();
                    needSelectDB = true;
                    MPMessage.ShowWarning(message);
                    continue;
                    }

                splash.StatusText = CultureStrings.ParamLoading;
                mpSettings.LoadSettings();

                splash.Close();

                // The mask is checked only when the pump is used, its source type is not FILE and
                // the mask file exists; a mismatch only shows a notice, and startup goes on.
                if(mpSettings.UsePump)
                    {
                    if(DBType.FILE !=
                        mpSettings.PumpSourceType)
                        if(File.Exists(mpSettings.PumpMask))
                            if(!IsMaskEquals(mpSettings.PumpMask))
                                MPMessage.ShowInfo(CultureStrings.MaskNeedUpdate);
                    }
                }
            catch(MPDbException errEx)
                {
                // A database error closes the splash and accessor, shows the error, forces a new
                // database choice and turns off autorun for the rest of startup.
                splash.Close();
                mpSettings.DBAccessor.Close();
                MPMessage.ShowErrorEx(CultureStrings.DBError, errEx);
                needSelectDB = true;
                autorunService = false;
                continue;
                }
            catch(AppExitException)
                {
                // Cleans up, then rethrows so the caller that creates the form sees the exit
                // request.
                mpSettings.DBAccessor.Close();
                splash.Close();
                throw;
                }
            catch(Exception globEx)
                {
                // Any other error is logged as well as shown, then handled like a database error.
                mpSettings.DBAccessor.Close();
                splash.Close();
                Log.Write(globEx, this);
                MPMessage.ShowErrorEx(CultureStrings.UnknownError, globEx);
                needSelectDB = true;
                autorunService = false;
                continue;
                }
            // Reached only when the try block finished without any continue.
            break;
            }

        // From here on the settings loaded in the loop are in place, so caption, log writers and
        // log parameters can use them.
        UpdateCaption();
        ClearLastLogMessage();
        UpdateLogWriters();
        UpdateLogParam();

        // The two blocking check boxes start from the loaded settings.
        ctlServer2ClientBlocked.Checked = mpSettings.Server2ClientSyncBlocked;
        ctlClient2ServerBlocked.Checked = mpSettings.Client2ServerSyncBlocked;

        Log.Write(CultureStrings.DataServerStarting, Log.MessageType.INFO, 
            MPLogInfoHolder.GetLogInfo(LogEventCodes.DataServer.MESSAGE_DATA_SERVER_START));

        // The upgrade is logged again, this time with the data server start log info attached.
        if(afterUpdVer != curVer)
            {
            //Database is successfully updated!
            string message = string.Format
                (CultureStrings.DBUpdated, curVer.ToString(), afterUpdVer.ToString());
            Log.Write(message, Log.MessageType.INFO, MPLogInfoHolder.GetLogInfo
                (LogEventCodes.DataServer.MESSAGE_DATA_SERVER_START));
            }

        // No sync is running yet, so all three status areas show stopped; only the base cleaner
        // and the web gate start during construction.
        ShowDataSyncStatus(CultureStrings.SyncStopped);
        ShowDataPumpStatus(CultureStrings.SyncStopped);
        ShowSaMgrStatus(CultureStrings.SyncStopped);
        StartBaseCleaner();
        StartWebGateSilent();

        // The tray icon becomes visible only after startup succeeded, so a failed or cancelled
        // start never leaves an icon behind.
        notifyIconMain.Visible = true;
        }

    /// <summary>
    /// Opens the update script file and compares its mask with the given file through MaskParser.
    /// When the script holds no mask, the result is true, so no update notice is shown.
    /// </summary>
    private static bool IsMaskEquals(string maskFileName)
        {
        ScriptFile scriptFile = new ScriptFile();
        scriptFile.Open(DBConst.UpdateScriptFileName, true);
        if(!scriptFile.IsMaskExists)
            return true;
        return MaskParser.IsMaskEquals(scriptFile.GetMask(), maskFileName);
        }

    /// <summary>
    /// Waits about time milliseconds in 50 ms steps, so it may overrun by up to one step; zero or a
    /// negative time returns at once. With doEvents set, window messages are pumped each step so
    /// the UI stays responsive.
    /// </summary>
    private void Sleep(int time, bool doEvents)
        {
        DateTime waitEndTime = (DateTime.Now + TimeSpan.FromMilliseconds(time));
        while(DateTime.Now < waitEndTime)
            {
            Thread.Sleep(50);
            if(doEvents) Application.DoEvents();
            }
        }

    /// <summary>
    /// Creates the directory named by SAProfDirName when it is missing. Any failure is logged and
    /// shown, and false is returned so the constructor can abort with AppErrorExitException.
    /// </summary>
    private bool CreateSubdirs()
        {
        try
            {
            if(!Directory.Exists(MPSettings.SAProfDirName))
                Directory.CreateDirectory(MPSettings.SAProfDirName);
            return true;
            }
        catch(Exception globEx)
            {
            Log.Write(globEx, this);
            MPMessage.ShowErrorEx(CultureStrings.SysDirCreatingError, globEx);
            return false;
            }
        }
#endregion

#region Methods

    #region protected

    /// <summary>
    /// Designer-generated components are disposed only on explicit disposal, when disposing is
    /// true, and never from the finalizer path; the base Form cleanup runs in both cases.
    /// </summary>
    protected override void Dispose( bool disposing )
        {
        if( disposing )
            {
            if(components != null)
                {
                components.Dispose();
                }
            }
        base.Dispose( disposing );
        }
    #endregion

#endregion

}
}
