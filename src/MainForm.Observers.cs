/*
 * Keeps a data server's main form in step with two background threads and handles the form's
 * smaller events. One thread makes the tray and status icons blink while the notify service holds
 * a message. The other polls a schedule and starts database cleaning on the UI thread. A cleaning
 * stops a running sync service, disables the form and waits for the cleaner while pumping
 * messages, then restarts the service. The thread loops run until their termination flags are set,
 * and the stop methods join them while pumping messages. State shared across threads is guarded by
 * locks on baseCleaner, statusIcon, infoForm, mpSettings and reconnectForm. The rest of the file
 * shows the selected log row's text, checks the license, switches tabs from menus and relays sync
 * status text to labels.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Threading;
using System.Data;
using System.Collections;

using QuaneRen.Globals;
using QuaneRen.Globals.License;
using Forms = QuaneRen.Globals.Forms;

using QuaneRen.MP2003.DataProviders;

using QuaneRen.MP2003.Globals;
using QuaneRen.MP2003.SyncService.MPSyncManager;
using QuaneRen.MP2003.Mask;
using QuaneRen.MP2003.Globals.License;

namespace QuaneRen.MP2003.DataServer
{
    public partial class MainForm : System.Windows.Forms.Form
    {
        #region Abort process and close membres

        /// <summary>
        /// Stores the next archive session computed from the archive schedule; CleanerObserver
        /// compares each poll against nextCleaningTime.
        /// </summary>
        void RecalculateNextCleaningTime()
        {
            this.nextCleaningTime = QuaneRen.MP2003.Globals.SchedulerCalculator.CalculateNextArcSession(this.mpSettings.ArcScheduleParam);
        }
        
		/// <summary>
		/// Runs on the UI thread, called through Invoke from NotifyObserver once per 500 ms tick;
		/// isErrorBlinkStep picks which of the two icon phases to show. Exceptions are only logged,
		/// so the blink loop keeps running.
		/// </summary>
		void OnNotifyObserver(bool isErrorBlinkStep)
		{
            try
            {
                // Shares this lock with ClearLastLogMessage, so a clear and a blink tick cannot
                // interleave their icon and tooltip changes.
                lock (statusIcon)
                {
                    if (NotifyService.LastMessage.Length == 0)
                    {
                        // The null check makes this clearing happen once, on the first tick after
                        // the message list empties; later ticks return without touching anything,
                        // and the icons are left as they were.
                        if (statusIcon.ContextMenuStrip != null) 
                        {
                            statusIcon.ContextMenuStrip = null;
                            logInfoToolTip.SetToolTip(statusIcon, "");
                        }
                        return;
                    }

                    // Comparing first avoids resetting the tooltip on every tick when the message
                    // has not changed.
                    if (logInfoToolTip.GetToolTip(statusIcon) != NotifyService.LastMessage)
                    {
                        logInfoToolTip.SetToolTip(statusIcon, NotifyService.LastMessage);
                    }

                    if (statusIcon.ContextMenuStrip == null)
                    {
                        statusIcon.ContextMenuStrip = this.logInfoMenuStrip;
                    }
                    

                    if (isErrorBlinkStep)
                    {
                        notifyIconMain.Icon = this.GetDataServerIcon(DataServerIcon.icoErr);
                        statusIcon.Image    = this.GetDataServerImage(DataServerIcon.icoErr);
                    }
                    else
                    {
                        // The enabled state of the stop button decides the normal phase, so the
                        // non-error icon matches what the Start/Stop buttons show.
                        DataServerIcon srvControlIcon = this.btnStop.Enabled  ? DataServerIcon.icoStarted : DataServerIcon.icoStopped;
                        notifyIconMain.Icon = this.GetDataServerIcon(srvControlIcon);
                        statusIcon.Image    = this.GetDataServerImage(srvControlIcon);
                    }
                }
            }
            catch(Exception e)
            {
                Log.Write(e, this);
            }
		}

		/// <summary>
		/// Background loop that ticks every 500 ms and flips the phase after each tick. Trace:
		/// ticks show false, true, false, true, so the error icon appears on every other tick, a
		/// period of about one second.
		/// </summary>
		void NotifyObserver()
		{
            // Miss first blink step because it's identical to Stopped status 
            bool isErrorBlinkStep = false; 
            while(!isNotifyTerminated)
			{
				try
				{
                    Thread.Sleep(500);

                    BlinkMessage onBlinkMessage = new BlinkMessage(OnNotifyObserver);
                    // Invoke is synchronous, so this thread waits until the UI thread has run
                    // OnNotifyObserver. That wait is why StopNotifyObserver pumps messages while
                    // joining instead of blocking.
                    this.Invoke(onBlinkMessage, new object[] { isErrorBlinkStep });
                    isErrorBlinkStep = !isErrorBlinkStep;
				}
                catch (ThreadAbortException)
                {
                    // An abort ends the loop instead of being logged like other errors.
                    break;
                }
				catch(Exception e)
				{    
                    Log.Write(e, this);
				}
			}
		}

		/// <summary>
		/// Background poll every 2 seconds. It skips while a cleaning runs or while the sync
		/// service is stopped. Once the due time has passed by less than 10 minutes, it reschedules
		/// and runs ClearOldRecords on the UI thread. Example: due 02:00, poll at 02:03 gives 3
		/// minutes, so cleaning starts; a first eligible poll at 02:15 gives 15 minutes, so it only
		/// reschedules.
		/// </summary>
		void CleanerObserver()
		{
            // Computed before the loop so the first poll already has a target time.
            RecalculateNextCleaningTime();

            while(true)
			{
				try
				{
                    // StopBaseCleaner sets this flag and then waits for the thread. Because the
                    // check sits before the sleep, exit can take up to one extra 2-second pause.
                    if (this.isCleanerTerminated)
                    {
                        break;
                    }

                    Thread.Sleep(2000);
                    
                    // The same lock guards every IsRunning read and the start of Execute in
                    // ClearOldRecords, so a poll cannot race a manual cleaning start.
                    lock(this.baseCleaner)
                    {
                        // continue inside the try goes to the next iteration, which re-checks the
                        // termination flag first.
                        if (this.baseCleaner.IsRunning)  continue;
                    }

                    // Scheduled cleaning happens only while the sync service runs; ClearOldRecords
                    // stops it and starts it again around the cleaning.
                    if (!this.syncManager.IsRunning) continue;

                    DateTime currentTime = DateTime.Now;
                    if (this.nextCleaningTime > currentTime) continue;

                    TimeSpan timeDiff = currentTime - this.nextCleaningTime;
                    // The window is 0 up to but not including 10 minutes past the due time.
                    if (timeDiff.TotalMinutes >= 0 && timeDiff.TotalMinutes < 10)
                    {
                        // Rescheduling before the call means the new target is stored even if the
                        // cleaning throws.
                        this.RecalculateNextCleaningTime();
                        StartCleaningMessage onCleaningMessage = new StartCleaningMessage(this.ClearOldRecords);
                        // Invoke blocks this thread until ClearOldRecords, including its wait
                        // loop, returns, so no polling happens during a cleaning.
                        this.Invoke(onCleaningMessage);
                    }
                    else
                    {
                        // A window missed while the service was stopped or a cleaning ran moves
                        // on to the next scheduled time.
                        this.RecalculateNextCleaningTime();
                    }
				}
                catch (ThreadAbortException)
                {
                }
				catch(Exception e)
				{
                    // Other errors are logged and queued in NotifyService, which starts the icon
                    // blinking; the loop continues.
                    Log.Write(e, MPLogInfoHolder.GetLogInfo(LogEventCodes.DataServer.Error));
                    NotifyService.AddMessage(e);
				}
			}
		}

		/// <summary>
		/// Manual cleaning after a yes/no confirmation; it runs on the UI thread through the same
		/// path as the scheduled one.
		/// </summary>
		private void menuClearOldRec_Click(object sender, System.EventArgs e)
		{
			if (Forms.MPMessage.YesNoQuestion(CultureStrings.ClearRecordsConfirm) != DialogResult.Yes) return;


			ClearOldRecords();
		}


        /// <summary>
        /// Builds the list of table names handed to the cleaner's Execute. AvansRec is added
        /// whenever the pump is on with a source other than DBFPOS. Further names are added only
        /// when ClearIgnoredDirs and UsePump are both on. Example: pump on, non-DBFPOS source,
        /// ClearIgnoredDirs on, a mask listing A and SalesBonus, loyalty on gives AvansRec and A.
        /// </summary>
        ArrayList ForceDelDirs
        {
            get
            {
                ArrayList currentIgnoredDirs = new ArrayList();

                if (this.mpSettings.UsePump && this.mpSettings.PumpSourceType != DBType.DBFPOS)
                {
                    currentIgnoredDirs.Add(SyncConst.AvansRec.TableName);
                }

                // With either setting off, the list holds at most AvansRec.
                if (!this.mpSettings.ClearIgnoredDirs || !this.mpSettings.UsePump) return currentIgnoredDirs;

                // The DBFPOS source never adds AvansRec. It adds SysLog only when syslog is sent
                // as files, and the mask is not consulted.
                if (this.mpSettings.PumpSourceType == DBType.DBFPOS)
                {
                    if (this.mpSettings.SysLogSendType == SysLogSendType.Files)
                    {
                        currentIgnoredDirs.Add(SyncConst.SysLog.TableName);
                    }
                    
                    return currentIgnoredDirs; 
                }

                // A blank or all-whitespace mask returns before any MaskParser is created.
                if (this.mpSettings.PumpMask.Trim().Length == 0) return currentIgnoredDirs;

                MaskParser maskParser = new MaskParser();
                maskParser.Open(this.mpSettings.PumpMask);

                currentIgnoredDirs.AddRange(maskParser.IgnoredSalesDirs);
                if (this.mpSettings.UseLoyaltyIntegration)
                {
                    // Case-insensitive match; only the first SalesBonus entry is removed because
                    // of the break.
                    for (int i = 0; i < currentIgnoredDirs.Count; i++)
                    {
                        if (0 == string.Compare(SyncConst.SalesBonus.TableName, (string)currentIgnoredDirs[i], true))
                        {
                            currentIgnoredDirs.RemoveAt(i);
                            break;
                        }
                    }
                }
                return currentIgnoredDirs;
            }
        }



        /// <summary>
        /// UI-thread cleaning. Order: get the table list, return if a cleaning already runs, stop
        /// the service if it runs, disable the form, open the database mediator and start the
        /// cleaner. It then waits while pumping messages, records the archive time on success and
        /// restarts the service it stopped. The finally block re-enables the form and closes the
        /// mediator on every exit.
        /// </summary>
        void ClearOldRecords()
        {
            IMPDataBase baseMgr = new MPBaseMediator();

            try
            {
                bool isRunProgress = false;
                bool isRestart = false;

                // If ForceDelDirs throws, the empty list is kept and cleaning goes ahead without
                // those names.
                ArrayList currentIgnoredDirs = new ArrayList();
                try
                {
                    currentIgnoredDirs = this.ForceDelDirs;
                }
                catch (Exception e)
                {
                    Log.Write(e, MPLogInfoHolder.GetLogInfo(LogEventCodes.DataServer.Error));
                    NotifyService.AddMessage(e);
                }

                lock(this.baseCleaner)
                {
                    // This return still runs the finally block.
                    if (this.baseCleaner.IsRunning)  return;

                    // Remembered so only a service stopped by this call is started again.
                    isRestart = this.syncManager.IsRunning;
                    if (isRestart)
                    {
                        Log.Write(CultureStrings.DSStoppingForClearing, Log.MessageType.Debug,
                            MPLogInfoHolder.GetLogInfo(LogEventCodes.DataServer.Info));

                        this.StopService();
                    }

                    this.Enabled = false;

                    baseMgr.Open(null);

                    baseCleaner.Execute(this.mpSettings.LogClearPeriod, 
                                        this.mpSettings.SalesClearPeriod, 
                                        this.mpSettings.PostPonedRecClearPeriod,  
                                        baseMgr,
                                        currentIgnoredDirs);

                    // IsRunning read right after Execute decides whether to wait; if it already
                    // reports false, the wait loop is skipped.
                    isRunProgress = baseCleaner.IsRunning;
                }

                // Shows the cleaner's window when the form is not minimized.
                this.UpdateInfoWindowsState();

                // DoEvents keeps the form and cleaner window responsive while the UI thread waits;
                // the lock is held only for the IsRunning read, so each pass sleeps 200 ms
                // unlocked.
                while(isRunProgress)
                {
                    System.Windows.Forms.Application.DoEvents();

                    lock(this.baseCleaner)
                    {
                        isRunProgress = this.baseCleaner.IsRunning;
                    }

                    Thread.Sleep(200);
                }

                lock (this.mpSettings)
                {
                    // The last archive time is saved only when the cleaner reports no error, so a
                    // failed run leaves the previous time stored.
                    if (!this.baseCleaner.HadError)
                    {
                        this.mpSettings.ArcOperLastTime = DateTime.Now;
                        this.mpSettings.SaveSettings();
                    }
                }

                // An exception earlier goes to the catch, which skips this, so the service stays
                // stopped.
                if (isRestart)  this.StartService();
            }
            catch(Exception e)
            {
                Log.Write(e, MPLogInfoHolder.GetLogInfo(LogEventCodes.DataServer.Error));
                NotifyService.AddMessage(e);
            }
            finally
            {
                this.Enabled = true;
                baseMgr.Close();
            }
		}

		/// <summary>
		/// Minimizing hides the form and its companion windows through UpdateInfoWindowsState; any
		/// other state shows the form in the taskbar again.
		/// </summary>
		private void MainForm_Move(object sender, System.EventArgs e)
		{
            if (this.WindowState == FormWindowState.Minimized)
            {
                this.Visible = false;

                this.UpdateInfoWindowsState();
            }
            else
            {
                this.Visible = true;
                this.ShowInTaskbar = true;
            }
		}

        /// <summary>
        /// Cleaner errors become queued messages that the blink loop turns into the error icon and
        /// tooltip.
        /// </summary>
        void OnBaseCleaningError(object sender, QuaneRen.MP2003.DBManager.Cleaner.CleanerErrorEventArgs args)
        {
            NotifyService.AddMessage(new MPDataServerException(args.ErrorMsg));
        }

        #endregion
        
        #region Help functions

        /// <summary>
        /// Makes the companion windows follow the main form's minimized state. The cleaner window
        /// is affected only while cleaning runs, the info form only once initialized, and the lock
        /// form only while locked after logon. Called from Activated, Move and ClearOldRecords.
        /// </summary>
        void UpdateInfoWindowsState()
        {
            lock(this.baseCleaner)
            {
                if (this.baseCleaner.IsRunning) 
                {
                    if (this.WindowState == FormWindowState.Minimized)
                    {
                        this.baseCleaner.Hide();
                    }
                    else
                    {
                        this.baseCleaner.Show(this);
                    }
                }
            }

            // infoForm is its own lock object here.
            lock (infoForm)
            {
                if (this.infoForm.Initialized)
                {
                    if (this.WindowState == FormWindowState.Minimized)
                    {
                        this.infoForm.Hide();
                    }
                    else
                    {
                        this.infoForm.Show(this);
                    }
                }
            }

            // The lock form is shown whenever the main form is not minimized, using Visible rather
            // than Show.
            if (this.lockForm.IsLocked && this.logonProceeded)
            {
                this.lockForm.Visible = this.WindowState != FormWindowState.Minimized;
            }
        }

        #endregion
        
        #region Form event handlers
        
        /// <summary>
        /// Restoring or focusing the form brings the companion windows back.
        /// </summary>
        private void MainForm_Activated(object sender, System.EventArgs e)
		{
            this.UpdateInfoWindowsState();
		}

		#endregion

        #region ctlSyncLog handlers

        /// <summary>
        /// Text that is not numeric after trimming cancels the focus change, selects the whole text
        /// and warns; the two handlers below apply the same rule to their own fields.
        /// </summary>
        private void ctlSyncLogPeriod_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!StringHelper.IsNumeric(ctlSyncLogPeriod.Text.Trim()))
            {
                e.Cancel = true;
                ctlSyncLogPeriod.Select(0, ctlSyncLogPeriod.Text.Length);

                Forms.MPMessage.ShowWarning(CultureStrings.PeriodMustBeNumeric);
            }
        }

        #endregion

        #region ctlPumpLog handlers

        /// <summary>
        /// Same numeric rule as the sync log period.
        /// </summary>
        private void ctlPumpLogPeriod_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!StringHelper.IsNumeric(ctlPumpLogPeriod.Text.Trim()))
            {
                e.Cancel = true;
                ctlPumpLogPeriod.Select(0, ctlPumpLogPeriod.Text.Length);

                Forms.MPMessage.ShowWarning(CultureStrings.PeriodMustBeNumeric);
            }
        }

        #endregion

        #region ctlServerLog handlers

        /// <summary>
        /// Same numeric rule as the sync log period.
        /// </summary>
        private void ctlServerLogPeriod_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!StringHelper.IsNumeric(ctlServerLogPeriod.Text.Trim()))
            {
                e.Cancel = true;
                ctlServerLogPeriod.Select(0, ctlServerLogPeriod.Text.Length);

                Forms.MPMessage.ShowWarning(CultureStrings.PeriodMustBeNumeric);
            }
        }

        #endregion 

        #region ctlSyncLog selected message handlers

        /// <summary>
        /// Shows the EventData text of the grid's current row. The box is cleared first, so every
        /// early return leaves it empty. Errors, such as a bound list that is not a DataView, are
        /// only logged.
        /// </summary>
        void UpdateSyncLogSelectedMessage()
        {
            try
            {
                this.ctlSyncLogMsg.Text = "";
                
                // A negative column or row number means no cell is selected.
                if (this.ctlSyncLog.CurrentCell.ColumnNumber < 0 || this.ctlSyncLog.CurrentCell.RowNumber < 0)
                {
                    return;
                }

                CurrencyManager cm = (CurrencyManager)this.BindingContext[this.ctlSyncLog.DataSource, this.ctlSyncLog.DataMember];
                DataView view = (DataView)cm.List;
                if (view == null) return;
                // Guards a stale row number; with 3 rows, RowNumber 3 exceeds 2 and returns.
                if (this.ctlSyncLog.CurrentCell.RowNumber > view.Count - 1) return;
                DataRowView curRow = view[this.ctlSyncLog.CurrentCell.RowNumber];
                if (curRow == null) return;

                // as string yields null for DBNull, which leaves the box empty.
                string msg = curRow[SyncConst.SysLog.EventData] as string;
                if (msg == null) return;

                this.ctlSyncLogMsg.Text  = msg;
            }
            catch (Exception e)
            {
                Log.Write(e, MPLogInfoHolder.GetLogInfo(LogEventCodes.DataServer.Error));
            }
        }

        /// <summary>
        /// Each change of the current cell refreshes the message box below the grid.
        /// </summary>
        private void ctlSyncLog_CurrentCellChanged(object sender, System.EventArgs e)
        {
            this.UpdateSyncLogSelectedMessage();
        }

        #endregion

        #region ctlPumpLog selected message handlers

        /// <summary>
        /// Same steps as the sync log version, reading the same SysLog EventData column from the
        /// pump grid.
        /// </summary>
        void UpdatePumpLogSelectedMessage()
        {
            try
            {
                this.ctlPumpLogMsg.Text = "";
                
                if (this.ctlPumpLog.CurrentCell.ColumnNumber < 0 || this.ctlPumpLog.CurrentCell.RowNumber < 0)
                {
                    return;
                }

                CurrencyManager cm = (CurrencyManager)this.BindingContext[this.ctlPumpLog.DataSource, this.ctlPumpLog.DataMember];
                DataView view = (DataView)cm.List;
                if (view == null) return;
                if (this.ctlPumpLog.CurrentCell.RowNumber > view.Count - 1) return;
                DataRowView curRow = view[this.ctlPumpLog.CurrentCell.RowNumber];
                if (curRow == null) return;

                string msg = curRow[SyncConst.SysLog.EventData] as string;
                if (msg == null) return;

                this.ctlPumpLogMsg.Text  = msg;
            }
            catch (Exception e)
            {
                Log.Write(e, MPLogInfoHolder.GetLogInfo(LogEventCodes.DataServer.Error));
            }
        }

        /// <summary>
        /// Same steps again for the sales area manager pump grid and its message box.
        /// </summary>
        void UpdateSAMgrPumpLogSelectedMessage()
        {
            try
            {
                this.ctlSAMgrPumpLogMsg.Text = "";
                
                if (this.ctlSAMgrPumpLog.CurrentCell.ColumnNumber < 0 || this.ctlSAMgrPumpLog.CurrentCell.RowNumber < 0)
                {
                    return;
                }

                CurrencyManager cm = (CurrencyManager)this.BindingContext[this.ctlSAMgrPumpLog.DataSource, this.ctlSAMgrPumpLog.DataMember];
                DataView view = (DataView)cm.List;
                if (view == null) return;
                if (this.ctlSAMgrPumpLog.CurrentCell.RowNumber > view.Count - 1) return;
                DataRowView curRow = view[this.ctlSAMgrPumpLog.CurrentCell.RowNumber];
                if (curRow == null) return;

                string msg = curRow[SyncConst.SysLog.EventData] as string;
                if (msg == null) return;

                this.ctlSAMgrPumpLogMsg.Text  = msg;
            }
            catch (Exception e)
            {
                Log.Write(e, MPLogInfoHolder.GetLogInfo(LogEventCodes.DataServer.Error));
            }
        }

        /// <summary>
        /// Refreshes the pump message box on each cell change.
        /// </summary>
        private void ctlPumpLog_CurrentCellChanged(object sender, System.EventArgs e)
        {
            this.UpdatePumpLogSelectedMessage();
        }

        /// <summary>
        /// Refreshes the sales area manager message box on each cell change.
        /// </summary>
        private void ctlSAMgrPumpLog_CurrentCellChanged(object sender, EventArgs e)
        {
            this.UpdateSAMgrPumpLogSelectedMessage();
        }
        #endregion

        #region ctlServerLog selected message handlers
        
        /// <summary>
        /// Same steps for the data server log grid, also reading the SysLog EventData column.
        /// </summary>
        void UpdateServerLogSelectedMessage()
        {
            try
            {
                this.ctlServerLogMsg.Text = "";
                
                if (this.ctlDataServerLog.CurrentCell.ColumnNumber < 0 || this.ctlDataServerLog.CurrentCell.RowNumber < 0)
                {
                    return;
                }

                CurrencyManager cm = (CurrencyManager)this.BindingContext[this.ctlDataServerLog.DataSource, this.ctlDataServerLog.DataMember];
                DataView view = (DataView)cm.List;
                if (view == null) return;
                if (this.ctlDataServerLog.CurrentCell.RowNumber > view.Count - 1) return;
                DataRowView curRow = view[this.ctlDataServerLog.CurrentCell.RowNumber];
                if (curRow == null) return;

                string msg = curRow[SyncConst.SysLog.EventData] as string;
                if (msg == null) return;

                this.ctlServerLogMsg.Text  = msg;
            }
            catch (Exception e)
            {
                Log.Write(e, MPLogInfoHolder.GetLogInfo(LogEventCodes.DataServer.Error));
            }
        }

        /// <summary>
        /// Refreshes the server message box on each cell change.
        /// </summary>
        private void ctlDataServerLog_CurrentCellChanged(object sender, System.EventArgs e)
        {
            this.UpdateServerLogSelectedMessage();
        }

        #endregion

        /// <summary>
        /// Returns true as soon as a valid license provider exists for the data server's system id.
        /// Otherwise it asks to install one; a No returns false, and a Yes opens the license
        /// manager and checks again. This repeats until a license is found or the user declines.
        /// </summary>
        private bool CheckLicense()
        {
            do 
            {
                MPLicenseEx mpl   = new MPLicenseEx();
                DataServerLicProvider dsp = new DataServerLicProvider();
                if (mpl.GetValidLicProviders(dsp.SystemID).Length > 0)
                {
                    return true;
                } 
                else 
                {
                    if (Forms.MPMessage.YesNoQuestion(CultureStrings.LicInstallQuestion) != DialogResult.Yes)
                    {
                        break;
                    }
                }

                // New license objects are created on the next pass, so a license installed here is
                // read afresh.
                Forms.LicManagerExForm licManager = new Forms.LicManagerExForm();
                licManager.Execute();
            } while (true);

            return false;
        }

        /// <summary>
        /// Failure to open the license manager is logged and shown to the user.
        /// </summary>
        private void menuLicense_Click(object sender, System.EventArgs e)
        {
            try
            {
                Forms.LicManagerExForm licManager = new Forms.LicManagerExForm();
                licManager.Execute();
            }
            catch (Exception exp)
            {
                Log.Write(exp, MPLogInfoHolder.GetLogInfo(LogEventCodes.DataServer.Error));
                Forms.MPMessage.ShowErrorEx(CultureStrings.LicManagerLoadError, exp);
            }
        }

        /// <summary>
        /// Each menu handler selects a fixed tab index from 0 to 4, so reordering the tab pages
        /// changes which page these items open.
        /// </summary>
        private void menuClientsLog_Click(object sender, System.EventArgs e)
        {
            this.tabControlMain.SelectedIndex = 0;
        }

        private void menuDataSyncLog_Click(object sender, System.EventArgs e)
        {
            this.tabControlMain.SelectedIndex = 1;
        }

        private void menuDataPumpLog_Click(object sender, System.EventArgs e)
        {
            this.tabControlMain.SelectedIndex = 2;
        }
        
        private void menuSAreaMgrPumpLog_Click(object sender, EventArgs e)
        {
            this.tabControlMain.SelectedIndex = 3; 
        }

        private void menuDataSrvLog_Click(object sender, System.EventArgs e)
        {
            this.tabControlMain.SelectedIndex = 4;
        }

        # region Observers

        /// <summary>
        /// Does nothing while a live thread exists. Clearing the flag before starting keeps an
        /// earlier stop from ending the new thread at once. The background thread does not keep the
        /// process alive.
        /// </summary>
        void StartNotifyObserver()
		{
			try
			{
                if (this.notifyObserverThread != null && this.notifyObserverThread.IsAlive) return;

                this.isNotifyTerminated       = false;
                this.notifyObserverThread     = new Thread(new ThreadStart(this.NotifyObserver));
                this.notifyObserverThread.IsBackground = true;
				this.notifyObserverThread.Start();
			}
			catch(Exception e)
			{
                Log.Write(e, MPLogInfoHolder.GetLogInfo(LogEventCodes.DataServer.Error));
			}
		}

        /// <summary>
        /// Disables the form, sets the flag and joins in 100 ms slices with DoEvents, because the
        /// thread may be blocked in Invoke waiting for the UI thread. A plain Join would never
        /// return in that case. The finally block nulls the field so a later start makes a new
        /// thread.
        /// </summary>
        void StopNotifyObserver()
		{
            try
            {
                if (this.notifyObserverThread == null) return;

                this.Enabled = false;

                this.isNotifyTerminated       = true;

                while(this.notifyObserverThread.IsAlive)
                {
                    System.Windows.Forms.Application.DoEvents();
                    this.notifyObserverThread.Join(100);
                }

            }
            catch (Exception e)
            {
                Log.Write(e, this);
            }
            finally
            {
                this.Enabled = true;
                this.notifyObserverThread = null;
            }
		}

		/// <summary>
		/// A live cleaner thread is left alone and a warning is logged instead of starting a second
		/// one.
		/// </summary>
		void StartBaseCleaner()
		{
			try
			{
                if (this.baseCleanerThread != null && this.baseCleanerThread.IsAlive)
                {
                    Log.Write(CultureStrings.DBCleaningAlreadyRunning, Log.MessageType.Warning, MPLogInfoHolder.GetLogInfo(LogEventCodes.DataServer.Error));
                    return;
                }

                this.isCleanerTerminated = false;
                this.baseCleanerThread = new Thread(new ThreadStart(this.CleanerObserver));
                this.baseCleanerThread.IsBackground = true;
				this.baseCleanerThread.Start();
			}
			catch(Exception e)
			{
                Log.Write(e, MPLogInfoHolder.GetLogInfo(LogEventCodes.DataServer.Error));
                NotifyService.AddMessage(e);
			}
		}

        /// <summary>
        /// Aborts a running cleaning, then stops the poll thread the same way as
        /// StopNotifyObserver, because CleanerObserver may be inside Invoke of ClearOldRecords.
        /// </summary>
        void StopBaseCleaner()
		{
			try
			{
                if (this.baseCleaner == null) return;

                lock (this.baseCleaner)
                {
                    if (this.baseCleaner.IsRunning)
                    {
                        // Once aborted, IsRunning reports false, which lets the wait loop in
                        // ClearOldRecords finish.
                        this.baseCleaner.Abort();
                    }
                }

                this.isCleanerTerminated = true;

                while(this.baseCleanerThread.IsAlive)
                {
                    System.Windows.Forms.Application.DoEvents();
                    this.baseCleanerThread.Join(100);
                }
			}
			catch(Exception e)
			{
                Log.Write(e, MPLogInfoHolder.GetLogInfo(LogEventCodes.DataServer.Error));
			}
            finally
            {
                this.isCleanerTerminated = true;
                this.baseCleanerThread = null;
            }
		}

        # endregion

        # region Info event handlers

        /// <summary>
        /// Label text is the fixed caption followed by the status text; the next two methods do the
        /// same for the pump and sales area manager labels.
        /// </summary>
        void ShowDataSyncStatus(string msg)
		{
            this.ctlSyncInfo.Text = CultureStrings.ClientInfoCaption + msg;
		}

		void ShowDataPumpStatus(string msg)
		{
            this.ctlPumpInfo.Text = CultureStrings.PumpInfoCaption + msg;
		}

        void ShowSaMgrStatus(string msg)
        {
            this.ctlSAreaMgrInfo.Text = CultureStrings.SAreaMgrInfoCaption + msg;
        }

        /// <summary>
        /// BeginInvoke queues the label update on the UI thread and returns at once, so the sender
        /// does not wait for the form. Roles other than the three shown are ignored.
        /// </summary>
        void OnInfoChanged(object sender, InfoEventArgs args)
		{
            if (args.Role == RoleType.DataClient)
            {
                InfoMessage displayMessage = new InfoMessage(this.ShowDataSyncStatus);
                this.BeginInvoke(displayMessage, new object[] {args.Info});
            }

            if (args.Role == RoleType.SalesPump)
            {
                InfoMessage displayMessage = new InfoMessage(this.ShowDataPumpStatus); 
                this.BeginInvoke(displayMessage, new object[] {args.Info});
            }

            if (args.Role == RoleType.SalesAreaManager)
            {
                InfoMessage displayMessage = new InfoMessage(this.ShowSaMgrStatus);
                this.BeginInvoke(displayMessage, new object[] { args.Info });
            }
		}

        /// <summary>
        /// After a successful table recreate, the next sync start type is saved as RecoverTransmit;
        /// a save failure is only logged.
        /// </summary>
        void OnSyncAction(object sender, SyncActionEventArgs args)
        {
            if (args.ActionType == SyncActionType.RecreateTableTx && args.IsSuccessful)
            {
                try
                {
                    mpSettings.SaveSyncStartType(SyncStartType.RecoverTransmit);
                }
                catch (Exception e)
                {
                    Log.Write(e, MPLogInfoHolder.GetLogInfo(LogEventCodes.DataServer.Error));
                }
            }
        }

        /// <summary>
        /// Double-clicking the status icon clears the queued messages.
        /// </summary>
        private void statusIcon_DoubleClick(object sender, EventArgs e)
        {
            this.ClearLastLogMessage();
        }

        private void logInfoMenuClearMsg_Click(object sender, EventArgs e)
        {    
            this.ClearLastLogMessage();
        }

        /// <summary>
        /// Passing true keeps the text on the clipboard after the application exits.
        /// </summary>
        private void logInfoMenuCopyMsg_Click(object sender, EventArgs e)
        {
            Clipboard.SetDataObject(NotifyService.LastMessage, true);
        }


        /// <summary>
        /// Empties the message list, then sets the icons from the sync manager's running state and
        /// clears the tooltip under the blink lock. The next blink tick sees no message and
        /// detaches the context menu.
        /// </summary>
        private void ClearLastLogMessage()
        {
            NotifyService.ClearErrorList();

            lock (statusIcon)
            {
                if (this.syncManager.IsRunning)
                {
                    this.notifyIconMain.Icon  = this.GetDataServerIcon(DataServerIcon.icoStarted);
                    statusIcon.Image  = this.GetDataServerImage(DataServerIcon.icoStarted);
                }
                else
                {
                    this.notifyIconMain.Icon  = this.GetDataServerIcon(DataServerIcon.icoStopped);
                    statusIcon.Image  = this.GetDataServerImage(DataServerIcon.icoStopped);
                }

                logInfoToolTip.SetToolTip(statusIcon, "");
            }
        }


        #endregion 
        #region Menu event handlers


        private void menuUpdateCurLog_Click(object sender, System.EventArgs e)
        {
            this.RefreshLog();
        }

		#endregion 

        #region UpdateCaption

		/// <summary>
		/// Placeholders run {0} {1}{3} (id:{2}), so the edition text follows the system name.
		/// Example: trademark T, name POS1, id 7, small edition gives "T POS1 Small Edition
		/// (id:7)".
		/// </summary>
		private void UpdateCaption()
        {
            string smallEdition = "";
            if (MPSettings.GetCommandLineSmallEditionMode())
            {
                smallEdition = " Small Edition ";
            }
			this.Text = string.Format("{0} {1}{3} (id:{2})", 
				AppInfo.CaptionTrademark,
				mpSettings.LocalSystemName,
				mpSettings.LocalSystemID,
                smallEdition);
		}

        #endregion

        #region Logon silent reconnect

        /// <summary>
        /// Returns early without settings or while a reconnect is already running. The lock on
        /// reconnectForm keeps two callers from starting it together.
        /// </summary>
        void SilentReconnectToLocalDB()
        {
            try
            {
                if (this.mpSettings == null) return;
                
                lock (this.reconnectForm)
                {
                    if (this.reconnectForm.IsRunning) return;
                    
                    this.reconnectForm.Execute(this.mpSettings.DBAccessor, 0, this, true);
                }
            }
            catch(Exception e)
            {
                Log.Write(e, MPLogInfoHolder.GetLogInfo(LogEventCodes.DataServer.Error));
            }
        }

        #endregion

        #region New log

        /// <summary>
        /// Splits the log, writes the first entry of the new file and reloads the view; the wait
        /// cursor is reset in finally.
        /// </summary>
        void OnNewLog()
        {
            try
            {
				this.Cursor = Cursors.WaitCursor;

                Log.SplitLog();
                
                Log.Write(CultureStrings.NewFileLogStarted, Log.MessageType.Debug, 
                    MPLogInfoHolder.GetLogInfo(LogEventCodes.DataServer.Info));
                
                this.RefreshLog();
            }
            catch (Exception e)
            {
                Forms.MPMessage.ShowErrorEx(CultureStrings.ErrLogSplit, e);
                Log.Write(e, MPLogInfoHolder.GetLogInfo(LogEventCodes.DataServer.Error));
            }
			finally
			{
				this.Cursor = Cursors.Default;
			}
        }
        
        #endregion

        /// <summary>
        /// The flag is posted to the sync manager only while it runs; a change made while it is
        /// stopped is not sent.
        /// </summary>
        private void ctlPumpSendOnlySales_CheckedChanged(object sender, System.EventArgs e)
        {
            try 
            {
                if (!this.syncManager.IsRunning) return;

                Hashtable varData = new Hashtable();
                varData[SyncCommands.SendOnlySales] = this.ctlPumpSendOnlySales.Checked;
                this.syncManager.PostCommand(SyncManager.SyncCommandType.UpdateVariable, varData);
            }
            catch (Exception exp) 
            {
                Forms.MPMessage.ShowErrorEx(CultureStrings.ErrSyncRestrictionClear, exp);
                Log.Write(exp, MPLogInfoHolder.GetLogInfo(LogEventCodes.DataServer.Error));
            }
        }

        /// <summary>
        /// Runs StopService on the UI thread through a synchronous Invoke; a failure is logged and
        /// queued for the blink icon.
        /// </summary>
        private void OnReconnectAborted(object sender, EventArgs args)
        {
            try
            {
                ReconnectAbortedMessage abortMessage = new ReconnectAbortedMessage(this.StopService);
                this.Invoke(abortMessage);
            }
            catch (Exception e)
            {
                Log.Write(e, MPLogInfoHolder.GetLogInfo(LogEventCodes.DataServer.Error));
                NotifyService.AddMessage(e);
            }
        }

        /// <summary>
        /// The blink loop starts as soon as the form loads.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            this.StartNotifyObserver();
        }

        private void menuItemSyncClients_Click(object sender, EventArgs e)
        {
            OnSyncClients();            
        }
    }
}
