/*
 * Handles the main window's commands, tray menu and lifecycle. Buttons and tray items forward to
 * shared handlers, so each action behaves the same from either place. Closing only shuts the
 * server down for a user exit, a restart or Windows shutdown; any other close hides the window to
 * the tray. On first show the form either hides itself and starts the service at once, or asks for
 * the login password. Setting logonProceeded at that point lets a later restore from the tray lock
 * the window.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Threading;
using System.Collections;

using QuaneRen.Globals;
using QuaneRen.Globals.Forms;
using QuaneRen.MP2003.Globals;
using QuaneRen.MP2003.Globals.Forms;
using QuaneRen.MP2003.SyncService.MPSyncManager;
using QuaneRen.MP2003.WebGate;

/* PostgreDB_CatalogBegin */
/* PostgreDB_CatalogEnd */

namespace QuaneRen.MP2003.DataServer
{
    #region Internal
    
    public partial class MainForm : System.Windows.Forms.Form
    {
        private void OnSyncClients ()
        {
            // Manual client selection only exists for the scheduled sync type; with any other type
            // the command silently does nothing.
            if (mpSettings.ClntSyncType != ClientsSyncType.Scheduled)
                return;

            SyncClientsForm frm = new SyncClientsForm();
            DataTable clntList = mpSettings.ScheduledClients;
            // An empty client list only shows a warning and never opens the dialog.
            if (clntList.Rows.Count == 0)
            {
                MPMessage.ShowWarning(CultureStrings.SyncClientsListEmpty);
                return;
            }

            // Every row starts unselected, so the dialog opens with no client checked. After OK
            // the same rows are read back, and only rows whose IsActive was set during the dialog
            // become clients.
            foreach (DataRow row in clntList.Rows)
                row[SyncConst.ScheduledClients.IsActive] = 0;

            frm.ClientsList = clntList;
            if (frm.Execute() != DialogResult.OK)
                return;

            ArrayList clients = new ArrayList();
            foreach (DataRow row in clntList.Rows)
            {
                // Convert.ToBoolean accepts the numeric flag written above, so 0 gives false and 1
                // gives true.
                bool active = Convert.ToBoolean(row[SyncConst.ScheduledClients.IsActive]);
                if (active)
                {
                    RemoteClient client = new RemoteClient();

                    client.entryName = (string)row[SyncConst.ScheduledClients.EntryName];
                    client.connParam = (string)row[SyncConst.ScheduledClients.ConnParam];
                    // The channel name is matched case-insensitively. Text that matches no
                    // ChannelType member throws out of this method before any command is posted.
                    client.channelType = (ChannelType) Enum.Parse(typeof(ChannelType), (string)row[SyncConst.ScheduledClients.ChannelType], true);

                    clients.Add(client);
                }
            }

            // The client list travels in the hashtable under the SubCommand key. If the user
            // confirms with nothing checked, an empty list is still posted.
            Hashtable args = new Hashtable();
            args[SyncCommands.SubCommand] = clients;
            syncManager.PostCommand (SyncManager.SyncCommandType.SyncClientList, args);
        }

        private void OnRestoreForm ()
        {
            // The visibility is captured before showing the form, so the lock is applied only when
            // the window returns from the hidden tray state after logon. Restoring a window that
            // is already visible does not lock it.
            bool prevVisible = this.Visible;

            this.Visible = true;
            this.WindowState = FormWindowState.Maximized;
            this.Activate();

            if (logonProceeded && !prevVisible)
                OnLock(); 

            // Both restore and Minimize refresh the info windows, so they follow the main window's
            // state.
            UpdateInfoWindowsState();
        }

        private void btnStart_Click(object sender, System.EventArgs e)
        {
            StartService();
        }

        private void btnStop_Click(object sender, System.EventArgs e)
        {
            StopService();
        }

        private void btnSettings_Click(object sender, System.EventArgs e)
        {
            OnSettings();
        }

        private void btnNewLog_Click(object sender, System.EventArgs e)
        {
            OnNewLog();
        }

        private void btnSyncClients_Click(object sender, System.EventArgs e)
        {
            OnSyncClients();
        }

        private void trayMenuItemMaximize_Click(object sender, System.EventArgs e)
        {
            OnRestoreForm();
        }

        private void notifyIconMain_DoubleClick(object sender, System.EventArgs e)
        {
            OnRestoreForm();
        }

        private void trayMenuItemStart_Click(object sender, System.EventArgs e)
        {
            StartService();
        }

        private void trayMenuItemStop_Click(object sender, System.EventArgs e)
        {
            StopService();
        }

        private void trayMenuItemExit_Click(object sender, System.EventArgs e)
        {
            OnExit();
        }

        private void OnExit()
        {
            // appClosedByUser lets FormClosing run the real shutdown instead of hiding. The form
            // is not disabled first: Mono ignores Close on a disabled form.
            appClosedByUser = true;
            Close();
        }

        private void btnAbout_Click(object sender, System.EventArgs e)
        {
            OnAbout();
        }

        private void OnAbout()
        {
            try
            {
                AboutForm about = new AboutForm();
                // Any failure while showing the about box is reported to the user with the
                // exception details rather than propagated.
                about.Execute(AppInfo.GetAppName(MPSettings.LocalSystemType));
            }
            catch(Exception ex)
            {
                MPMessage.ShowErrorEx(CultureStrings.UnknownError, ex);
            }
        }

        private void btnClearOldRec_Click(object sender, System.EventArgs e)
        {
            if (MPMessage.YesNoQuestion(CultureStrings.ClearRecordsConfirm) != DialogResult.Yes)
                return;

            ClearOldRecords();
        }

        private void trayMenuItemSyncClients_Click(object sender, System.EventArgs e)
        {
            OnSyncClients();
        }

        private void menuItemBeginNewLog_Click(object sender, System.EventArgs e)
        {
            OnNewLog();
        }

        public bool RestartApplication
        {
            get { return restartApplication; }
            private set { restartApplication = value; }
        }

        /// <summary>
        /// Only a user exit, a restart or Windows shutdown really closes the form; any
        /// other close request is cancelled and the window hides to the tray instead.
        /// </summary>
        private void MainForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            if (appClosedByUser || closedForRestart || e.CloseReason == CloseReason.WindowsShutDown)
            {
                // The shutdown is bracketed by stopping and stopped log entries. The cleaner, the
                // service, the web gate and the notify observer are stopped in between.
                Log.Write(CultureStrings.DataServerStopping, Log.MessageType.Information24, MPLogInfoHolder.GetLogInfo(LogEventCodes.DataServer.StartStopService));

                StopBaseCleaner();
                StopService();
                baseCleaner.Exit();
                StopWebGate();
                /* PostgreDB_CatalogBegin */ 
                StopNotifyObserver();
                /* PostgreDB_CatalogEnd */
                
                Log.Write(CultureStrings.DataServerStopped, Log.MessageType.Information24, MPLogInfoHolder.GetLogInfo(LogEventCodes.DataServer.StartStopService));
            }
            else
            {
                // Cancelling the event after hiding keeps the process and the tray icon alive.
                Minimize();
                e.Cancel = true;
            }
        }
      
        private void trayMenuItemMinimize_Click(object sender, System.EventArgs e)
        {
            Minimize();
        }

        private void Minimize()
        {
            // Hiding and minimizing leaves the tray icon as the way back, through OnRestoreForm.
            this.Visible = false;
            this.WindowState = FormWindowState.Minimized;
            UpdateInfoWindowsState();
        }

        private void menuItemLock_Click(object sender, EventArgs e)
        {
            OnLock();
        }

        private void OnLock()
        {
            try
            {
                // The lock uses the same password as the login prompt. A failure to lock is only
                // written to the log and is not shown to the user.
                lockForm.Lock(this, AppInfo.GetAppName(MPSettings.LocalSystemType), mpSettings.LockPassword);
            }
            catch(Exception ex)
            {
                Log.Write(ex, null);
            }
        }

        private void OnUnlocked(object sender, EventArgs args)
        {
            // Brings the form back to the foreground once the lock screen reports that it is
            // unlocked.
            this.Activate();
        }

        private void btnLock_Click(object sender, EventArgs e)
        {
            OnLock();
        }

        private void MainForm_Shown(object sender, System.EventArgs e)
        {
            // With autorun the login prompt is skipped entirely, and the service starts with the
            // window already hidden.
            if (autorunService)
            {
                // Hidden as the tray's Minimize does: on Mono, ShowInTaskbar recreates the window,
                // which a window manager then maps again as an unpainted frame.
                Minimize();
                logonProceeded = true;
                StartService();
            }
            else
            {
                PasswordForm loginForm = new PasswordForm();
                // The prompt gets its own taskbar entry because the main window may not be visible
                // to the user yet.
                loginForm.ShowInTaskbar = true;
                // A cancelled or wrong login closes the application through OnExit.
                if (loginForm.Execute(CultureStrings.SystemLogin, mpSettings.LockPassword) != DialogResult.OK)
                    OnExit();

                logonProceeded = true;
            }
        }

        /// <summary>
        /// Returns false both when the web gate is disabled in the settings and when starting it
        /// fails. A failure is logged and handed to NotifyService instead of raising a message box.
        /// </summary>
        private bool StartWebGateSilent()
        {
            try
            {
                if (!mpSettings.UseWebGate)
                    return false;

                Log.Write(CultureStrings.WebGateStarting, Log.MessageType.Information24, MPLogInfoHolder.GetLogInfo(LogEventCodes.DataServer.StartStopService));
                // Each start receives a fresh ServiceContainer.
                webGateService.Start(mpSettings.WebGateSettings, new ServiceContainer());
                Log.Write(CultureStrings.WebGateStarted, Log.MessageType.Information24, MPLogInfoHolder.GetLogInfo(LogEventCodes.DataServer.StartStopService));
                return true;
            }
            catch(Exception e)
            {
                Log.Write(e, MPLogInfoHolder.GetLogInfo(LogEventCodes.DataServer.errStartWebGate));
                NotifyService.AddMessage(e);
                return false;
            }
        }

        private void StopWebGate()  
        {
            // The IsRunning guard makes this a no-op when the gate was never started, for example
            // when it is disabled and the form closes.
            if (!webGateService.IsRunning)
                return;

            Log.Write(CultureStrings.WebGateStopping, Log.MessageType.Information24, MPLogInfoHolder.GetLogInfo(LogEventCodes.DataServer.StartStopService));
            webGateService.Stop();
            Log.Write(CultureStrings.WebGateStopped, Log.MessageType.Information24, MPLogInfoHolder.GetLogInfo(LogEventCodes.DataServer.StartStopService));
        }

        private DataTable LoadSysLog(string cond, string orderBy)
        {
            bool isTransBegin = false;
            try
            {
                // A ReadUncommitted transaction is opened only if none is active. The finally
                // block ends only a transaction this method began, so a caller's own transaction
                // is left open.
                if (!mpSettings.DBAccessor.InTransaction())
                {
                    mpSettings.DBAccessor.BeginTransaction(IsolationLevel.ReadUncommitted);
                    isTransBegin = true;
                }

                return mpSettings.DBAccessor.GetDir(SyncConst.SysLog.TableName, cond, orderBy, "", false);
            }                
            finally
            {
                if (isTransBegin)
                    mpSettings.DBAccessor.EndTransaction(false);
            }
        }
        
        /// <summary>
        /// The values start at 1, so the default value 0 matches no icon.
        /// </summary>
        private enum DataServerIcon
        {
            icoStarted = 1,
            icoStopped = 2,
            icoErr = 3
        }

        private delegate void InfoMessage(string msg);
        private delegate void ReconnectAbortedMessage();
        private delegate void BlinkMessage(bool isErrorBlinkStep);
        private delegate void StartCleaningMessage();
    }

    #endregion  
}
