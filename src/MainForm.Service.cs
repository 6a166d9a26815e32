/*
 * Runs the data server's single-instance desktop host and its start/stop control of the sync
 * manager. Main holds both a named mutex and a lock file, loads the XML settings file, runs the
 * form and, once the form closes with RestartApplication set, launches a fresh copy with the same
 * command-line flags. StartService and StopService drive syncManager and a background thread that
 * refreshes the clients table every 1.5 seconds through Invoke. syncManager is locked by every
 * thread that starts, stops or polls it. OnSettings and Shutdown end in a restart whenever
 * settings change, and the Prepare methods build the DataTables bound to the grids.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Diagnostics;
using System.Data;
using System.Collections;

using QuaneRen.Globals;
using QuaneRen.Globals.Forms;
using QuaneRen.MP2003.SyncService.MPSyncManager;
using QuaneRen.MP2003.Globals;
using QuaneRen.MP2003.MPLog;

namespace QuaneRen.MP2003.DataServer
{
	/// <summary>
	/// Summary description for MainForm.
	/// </summary>
	public partial class MainForm : System.Windows.Forms.Form
	{
		[STAThread]
		static void Main() 
		{
			// appMutex stays null if the Mutex constructor throws; createdNew is still false then,
			// so the finally block never touches it.
			Mutex appMutex = null;
			bool createdNew = false;

			MainForm mainForm = null;

			string filePath = System.Windows.Forms.Application.StartupPath;

			// StartupPath may or may not end with a separator, so one is appended only when
			// missing, keeping the path to DataServer.xml well formed either way.
			if (!filePath.EndsWith(Path.DirectorySeparatorChar.ToString())) 
			{
				filePath += Path.DirectorySeparatorChar.ToString();
			}

			filePath += "DataServer.xml";

			try 
			{
				appMutex = new System.Threading.Mutex(true, "2310751D-2DF8-4caa-994F-E86C1A6AC5FF", out createdNew);
				// On Mono a named mutex does not reach other processes; a lock file does.
				createdNew = InstanceLock.Acquire("2310751D-2DF8-4caa-994F-E86C1A6AC5FF") && createdNew;
				// A second copy is let through only with the unlock command-line flag; without it
				// the user is warned and Main returns before any settings are read.
				if (!createdNew && !MPSettings.GetCommandLineUnlock()) 
				{
					MPMessage.ShowWarning(CultureStrings.DataServerAlreadyRunning);
					return;
				}

				try 
				{
					FileSettings.Init(filePath);
				}
				catch (Exception initException) 
				{
					MPMessage.ShowErrorEx(CultureStrings.ErrParamInit, initException);
					return;
				}

				try 
				{
					// Registered before the form is created so unhandled UI-thread exceptions are
					// logged and shown instead of ending the process.
					Application.ThreadException += new ThreadExceptionEventHandler(AppThreadException);

					mainForm = new MainForm();
					Application.Run(mainForm);
				}
				catch (AppExitException) 
				{
				}
				catch (Exception exc) 
				{
					Log.Write(exc);
					MPMessage.ShowErrorEx(CultureStrings.UnknownError, exc);
					throw;
				}	
			}
			finally 
			{
				// Only the instance that actually took both locks releases them, so a copy started
				// with the unlock flag leaves the owner's mutex and lock file alone.
				if (createdNew) 
				{
					appMutex.ReleaseMutex();
					appMutex.Close();
					InstanceLock.Release();
				}
			}

			// Runs after the locks are released, so the new process can take them; mainForm is
			// null when startup failed before the form was built.
			if (mainForm != null && mainForm.RestartApplication)
			{
				Process restartProcess = null;
				try
				{
					string appPath = Application.StartupPath + Path.DirectorySeparatorChar.ToString() + AppDomain.CurrentDomain.FriendlyName;
					string appArgs = "";
					if (MPSettings.GetCommandLineSmallEditionMode())
					{
						// Flags are appended each with a leading space; with both flags set the
						// arguments read " <small edition flag> <unlock flag>".
						appArgs = appArgs + " " + Autorun.ParamSmallEditionMode;
					}
					if (MPSettings.GetCommandLineUnlock())
					{
						appArgs = appArgs + " " + Autorun.ParamUnlockApp;
					}
					restartProcess = Process.Start(appPath, appArgs);
				}
				finally
				{
					// Close frees only this process's handle to the started copy, which keeps
					// running on its own.
					if (restartProcess != null)
					{
						restartProcess.Close();
					}
				}
			}
		}
		
		/// <summary>
		/// Handler for UI-thread exceptions: the exception is logged and reported, and the message
		/// loop keeps running.
		/// </summary>
		public static void AppThreadException(object sender, ThreadExceptionEventArgs e)
		{
			Log.Write(e.Exception);
			MPMessage.ShowErrorEx(CultureStrings.DataServerUnknownError, e.Exception);
		}

		private void UpdateLogWriters()
		{
			// The writer list is rebuilt from scratch, so calling this again after a settings
			// change never duplicates writers.
			Log.ClearWritersList();

			FileLog fileLog = new FileLog(mpSettings.FileLogSizeInBytes);
			fileLog.LogSavePeriodDays = mpSettings.LogClearPeriod;
			Log.AddWriterToList(fileLog);
			Log.AddWriterToList(new MPDatabaseLog());
			
			// SendMail is read under the mpSettings lock, the same object other threads may lock
			// while using the settings.
			lock (mpSettings) 
			{
				if (mpSettings.SendMail)
				{
					Log.AddWriterToList(new MailErrorMessenger());
				}
			}
		}

		private void UpdateLogParam()
		{
			MPLogInfoHolder.LogParam = GetLogParam();
		}

		private void FillDataServerIcons()
		{
			// Builds one Icon per image-list entry, with white made transparent; the image-list
			// order must be started, stopped, error to match the indexes used below.
			trayIcons = new Icon[trayImageList.Images.Count];
			Bitmap bmpIcon;
			for (int i = 0; i < trayImageList.Images.Count; i++)
			{
				bmpIcon = (Bitmap)(trayImageList.Images[i]);
				bmpIcon.MakeTransparent(Color.White);
				trayIcons[i] = Icon.FromHandle(bmpIcon.GetHicon());
			}
		}

		private Icon GetDataServerIcon(DataServerIcon icoType)
		{
			// Any value not listed keeps index 0, the started icon.
			byte icoIndex = 0;
			switch (icoType)
			{
				case DataServerIcon.icoStarted:
					icoIndex = 0;
					break;
				case DataServerIcon.icoStopped:
					icoIndex = 1;
					break;
				case DataServerIcon.icoErr:
					icoIndex = 2;
					break;
			}
			return trayIcons[icoIndex];
		}

		private Image GetDataServerImage(DataServerIcon icoType)
		{
			// Same mapping as GetDataServerIcon, but returns the status-bar image from
			// infoImageList.
			byte icoIndex = 0;
			switch (icoType)
			{
				case DataServerIcon.icoStarted:
					icoIndex = 0;
					break;
				case DataServerIcon.icoStopped:
					icoIndex = 1;
					break;
				case DataServerIcon.icoErr:
					icoIndex = 2;
					break;
			}
			return infoImageList.Images[icoIndex];
		}

		#region Управление запуском/остановкой

		private void StartService()
		{
			// A second start while running is a no-op.
			if (syncManager.IsRunning)
			{
				return;
			}

			ClearLastLogMessage();
			// Refuses to start with both the pump and sync disabled, and refuses partial sync
			// without the pump, since that start type depends on it.
			if (!mpSettings.UsePump && !mpSettings.UseSync) 
			{
				MPMessage.ShowWarning(CultureStrings.SyncTurnedOff);
				return;
			}

			if (!mpSettings.UsePump && (mpSettings.SyncStartType == SyncStartType.PartialSync)) 
			{
				MPMessage.ShowWarning(CultureStrings.NeedDataPump);
				return;
			}

			try 
			{
				Cursor.Current = Cursors.WaitCursor;
				
				// The lock keeps Start from overlapping a stop thread or the clients updater
				// reading IsRunning.
				lock (syncManager) 
				{
					syncManager.Start(GetSyncParam(), GetPumpParam(), GetSAMgrPumpParam(), GetProcessingPumpParam(), GetSAMRequestParam(), mpSettings.SyncStartType);
				}
				
				// The updater thread is started only after Start succeeds; it is a background
				// thread so it cannot keep the process alive on exit.
				clientsUpdaterThread = new Thread(new ThreadStart(ClientsListUpdater));
				clientsUpdaterThread.IsBackground = true;
				clientsUpdaterThread.Start();
				
				SetGUILikeRunning(true);
				return;
			}
			catch (Exception exc)
			{
				Log.Write(exc);
				// A failed Start may leave the manager partly running, so it is stopped before the
				// error is shown.
				if (syncManager.IsRunning)
				{
					syncManager.Stop();
				}

				MPMessage.ShowErrorEx(CultureStrings.ErrSyncStart, exc);

				// A database exception may leave the local connection broken, so it is reconnected
				// without prompting.
				if (exc is MPDbException)
				{
					SilentReconnectToLocalDB();
				}
				ClearLastLogMessage();
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Runs on its own thread so a slow Stop does not block the UI thread, which keeps pumping
		/// messages in StopService.
		/// </summary>
		private void StopServiceThreadFunc()
		{
			try
			{
				if (!syncManager.IsRunning)
				{
					return;
				}

				lock (syncManager)
				{
					syncManager.Stop();
				}
			}
			catch (ThreadAbortException)
			{	//ThreadAbort - происходит когда слишком большой таймаут и приходится прибивать поток, чтобы не было лока
			}
			catch (Exception exc)
			{
				Log.Write(exc);
				MPMessage.ShowErrorEx(CultureStrings.ErrSyncStop, exc);
			}
		}

		private void StopService()
		{
			// When already stopped, only the controls are reset to the stopped state.
			if (!syncManager.IsRunning)
			{
				SetGUILikeRunning(false);
				return;
			}

			ClearLastLogMessage();
			btnStop.Enabled = false;
			menuItemStop.Enabled = false;
			// The whole form is disabled while stopping so no other command can start during the
			// wait.
			Enabled = false;
			try
			{
				infoForm.Init(CultureStrings.SyncStopping);
				UpdateInfoWindowsState();

				Thread stopThread = new Thread(new ThreadStart(StopServiceThreadFunc));
				// A foreground thread, so the process cannot end while the manager is still
				// stopping.
				stopThread.IsBackground = false;
				stopThread.Start();

				// The updater calls Invoke, which waits for the UI thread; a plain Join here could
				// deadlock, so messages are pumped between 100 ms joins until the updater sees
				// IsRunning false and exits.
				while (clientsUpdaterThread.IsAlive)
				{
					Application.DoEvents();
					clientsUpdaterThread.Join(100);
				}
				// Rows are cleared only after the updater has exited, so no refresh can refill the
				// table afterwards.
				tblClients.Rows.Clear();
			}
			catch (Exception exc)
			{
				Log.Write(exc);
				MPMessage.ShowErrorEx(CultureStrings.ErrSyncStop, exc);
			}
			finally 
			{
				// Re-enabling runs even if an error occurred, so the form never stays locked.
				infoForm.UnInit();
				Activate();
				Enabled = true;
			}
			SetGUILikeRunning(false);
			ctlNumClientsConnected.Text = "0";
		}

		private void SetGUILikeRunning(bool isRunning)
		{
			btnStart.Enabled = !isRunning;
			menuItemStart.Enabled = !isRunning;
			menuItemSettings.Enabled = !isRunning;
			btnSettings.Enabled = !isRunning;
			menuItemClearOldRec.Enabled = !isRunning;
			btnClearOldRec.Enabled = !isRunning;
			
			btnStop.Enabled = isRunning;
			menuItemStop.Enabled = isRunning;
			// The block controls are editable only while stopped; manual client sync is offered
			// only while running in selected-clients mode.
			ctlServer2ClientBlocked.Enabled = !isRunning;
			ctlClient2ServerBlocked.Enabled = !isRunning;

			menuItemSyncClients.Enabled = isRunning && mpSettings.ClntSyncType == ClientsSyncType.SelectedClientsSync;
			btnSyncClients.Enabled = menuItemSyncClients.Enabled;
			
			if (isRunning)
			{
				notifyIconMain.Text = CultureStrings.DataServerRunning;
				notifyIconMain.Icon = GetDataServerIcon(DataServerIcon.icoStarted);
				statusIcon.Image = GetDataServerImage(DataServerIcon.icoStarted);
			}
			else
			{
				ctlClientWorkBlocked.Enabled = false;
				ctlClientSyncBlocked.Enabled = false;

				notifyIconMain.Text = CultureStrings.DataServerStopped;
				notifyIconMain.Icon = GetDataServerIcon(DataServerIcon.icoStopped);
				statusIcon.Image = GetDataServerImage(DataServerIcon.icoStopped);
			}
		}
		
		#endregion

		#region События меню

		#region Файл
		private void menuExit_Click(object sender, System.EventArgs e)
		{
			OnExit();
		}
		#endregion

		#region Настройка
		private void menuStart_Click(object sender, System.EventArgs e)
		{
			StartService();
		}

		private void menuStop_Click(object sender, System.EventArgs e)
		{
			StopService();
		}

		private void menuSettings_Click(object sender, System.EventArgs e)
		{
			OnSettings();
		}

		private void OnSettings()
		{
			// Settings can be changed only while stopped, matching the disabled menu items in
			// SetGUILikeRunning.
			if (syncManager.IsRunning)
			{
				return;
			}

			try
			{
				// The current local database settings are saved first so they can be compared
				// with, or written back over, what SelectLocalDB stores.
				DBType localDBType = mpSettings.LocalDBType;
				string serverLocation = mpSettings.LocalDBServerLocation;
				string dbName = mpSettings.LocalDBName;
				string DBLogin = mpSettings.LocalDBLogin;
				string DBPassword = mpSettings.LocalDBPassword;
				ushort waitConnect = mpSettings.LocalDBWaitConnect;
				int MaxPoolSize = mpSettings.LocalDBMaxPoolSize;
				string prevSalesArea;

				SettingsForm settingsForm = new SettingsForm();
				DialogResult dr;
				do
				{
					prevSalesArea = mpSettings.SalesArea;
					dr = settingsForm.Execute(mpSettings);

					if (dr == DialogResult.Cancel)
					{
						ClearLastLogMessage();
						return;
					}
					else if (dr == DialogResult.Retry)
					{
						while (true)
						{
							try
							{
								if (SelectLocalDB())
								{
									// If the connection saved by SelectLocalDB differs in any
									// compared field from the saved copy, the app must restart to
									// use it; the wait-before-connect value is not compared and is
									// restored to the old value instead.
									if (localDBType.ToString()	!= FileSettings.GetString(DBConst.dbType)
										|| serverLocation			!= FileSettings.GetString(DBConst.srvLocation)
										|| dbName					!= FileSettings.GetString(DBConst.dbName)
										|| DBLogin					!= FileSettings.GetString(DBConst.login)
										|| DBPassword				!= FileSettings.GetString(DBConst.psw)
										|| MaxPoolSize				!= FileSettings.GetInt(DBConst.maxPoolSize, 100)
										)
									{
										MPMessage.ShowInfo(CultureStrings.NeedReboot);
										RestartApplication = true;
										Shutdown();
										return;
									}
									FileSettings.SetParameter(DBConst.waitBeforeConnect,	waitConnect.ToString(), false, "");
									break;
								}
								// SelectLocalDB returned false (cancelled), so the previous
								// connection values are written back over anything stored.
								FileSettings.SetParameter(DBConst.dbType,				localDBType.ToString(), false, "");
								FileSettings.SetParameter(DBConst.srvLocation,		serverLocation, false, "");
								FileSettings.SetParameter(DBConst.dbName,				dbName, false, "");
								FileSettings.SetParameter(DBConst.login,				DBLogin, false, "");
								FileSettings.SetParameter(DBConst.psw,					DBPassword, true, "");
								FileSettings.SetParameter(DBConst.maxPoolSize,		MaxPoolSize.ToString(), false, "");
								break;
							}
							catch (MPDbException exc)
							{
								MPMessage.ShowErrorEx(CultureStrings.SelectedDBConnectionError, exc);
							}
							catch (Exception exc)
							{
								Log.Write(exc, this);
								MPMessage.ShowErrorEx(CultureStrings.UnknownError, exc);
							}
						}
					}
				} 
				while (dr != DialogResult.OK);

				// Saving with OK always ends in a restart so the new settings take effect.
				MPMessage.ShowInfo(CultureStrings.SettingsSavedNeedReboot);
				RestartApplication = true;
				Shutdown();

			}
			catch (Exception exc)
			{
				Log.Write(exc, MPLogInfoHolder.GetLogInfo(LogEventCodes.DataServer.Custom));
				MPMessage.ShowErrorEx(CultureStrings.UnknownError, exc);
			}
		}

		private void Shutdown()
		{
			Log.Write(CultureStrings.Rebooting, Log.MessageType.Info, MPLogInfoHolder.GetLogInfo(LogEventCodes.DataServer.StopApp));

			// The flag is set before Close so the form's closing logic can tell a restart from an
			// ordinary exit.
			closedForRestart = true;
			
			// Not disabled before closing: Mono ignores Close on a disabled form.
			Close();
		}

		private void menuBlockedClients_Click(object sender, System.EventArgs e)
		{
			BlockedClientsForm blockForm = new BlockedClientsForm();
			DataTable tblClientsList = null;
			try
			{
				// The table is read under the DBAccessor lock, the same lock used below for the
				// write.
				lock (mpSettings.DBAccessor)
				{
					tblClientsList = mpSettings.DBAccessor.GetDir(SyncConst.DataSyncBlockedClnt2.TableName);
				}
				// Nothing is saved unless the dialog returns OK.
				if (blockForm.Execute(tblClientsList) != DialogResult.OK)
				{
					return;
				}
			}
			catch (Exception exc)
			{
				Log.Write(exc.Message, Log.MessageType.Error, MPLogInfoHolder.GetLogInfo(LogEventCodes.DataServer.Custom));
				if (exc is MPDbException)
				{
					SilentReconnectToLocalDB();
				}
				MPMessage.ShowErrorEx(CultureStrings.ErrBlockedClients, exc);
				return;
			}

			lock (mpSettings.DBAccessor)
			{
				try
				{
					// The old list is cleared and replaced inside one transaction, so a failure
					// rolls back to the previous list instead of leaving it empty.
					mpSettings.DBAccessor.BeginTransaction();
					mpSettings.DBAccessor.ClearDir(SyncConst.DataSyncBlockedClnt2.TableName, true);
					mpSettings.DBAccessor.UpdateDir(blockForm.BlockedClientsList);
					mpSettings.DBAccessor.EndTransaction(true);

					// A running sync manager gets the new list as a background command, so the
					// change applies without a restart.
					if (syncManager.IsRunning)
					{
						Hashtable tParams = new Hashtable();
						tParams[SyncCommands.SyncDataBlockedClnt2] = GetBlockedClientsList();
						syncManager.PostCommand(SyncManager.SyncCommandType.Background, tParams);
					}
				}
				catch (Exception exc)
				{
					Log.Write(exc.Message, Log.MessageType.Error, MPLogInfoHolder.GetLogInfo(LogEventCodes.DataServer.Custom));
					if (exc is MPDbException)
					{
						SilentReconnectToLocalDB();
					}
					mpSettings.DBAccessor.EndTransaction(false);
					MPMessage.ShowErrorEx(CultureStrings.ErrBlockedClientsUpdate, exc);
				}
			}
		}

		private bool SelectLocalDB()
		{
			// The current wait-before-connect value is read first and written back unchanged,
			// since the connection dialog does not edit it.
			int waitBeforeConnect = FileSettings.GetInt(DBConst.waitBeforeConnect, 0); 

			DBConnectionForm dbConnForm = new DBConnectionForm();
			DBParamMaxPool dbParam;
			dbParam.DBType = (DBType)Enum.Parse(typeof(DBType), FileSettings.GetString(DBConst.dbType, DBType.MSSQLNative.ToString()), true);
			dbParam.ServerLocation = FileSettings.GetString(DBConst.srvLocation, "127.0.0.1");
			dbParam.DBName = FileSettings.GetString(DBConst.dbName, "DataServer");
			dbParam.Login = FileSettings.GetString(DBConst.login, "sa");
			dbParam.Password = FileSettings.GetString(DBConst.psw, "");
			dbParam.MaxPoolSize = FileSettings.GetInt(DBConst.maxPoolSize, 100);
			// A cancelled dialog returns false and stores nothing; OnSettings then restores the
			// old values.
			if (dbConnForm.Execute(dbParam) == DialogResult.Cancel)
			{
				return false;
			}
			FileSettings.SetParameter(DBConst.dbType, dbConnForm.DBParam.DBType.ToString(), false, "");
			FileSettings.SetParameter(DBConst.srvLocation, dbConnForm.DBParam.ServerLocation, false, "");
			FileSettings.SetParameter(DBConst.dbName, dbConnForm.DBParam.DBName, false, "");
			FileSettings.SetParameter(DBConst.login, dbConnForm.DBParam.Login, false, "");
			FileSettings.SetParameter(DBConst.psw, dbConnForm.DBParam.Password, true, "");
			FileSettings.SetParameter(DBConst.waitBeforeConnect, waitBeforeConnect.ToString(), false, "");
			FileSettings.SetParameter(DBConst.maxPoolSize, dbConnForm.DBParam.MaxPoolSize.ToString(), false, "");

			return true;
		}

		#endregion
		
		#region Обновление списка клиентов

		private delegate void ClientsListUpdateMessage();
		private void ClientsListUpdater()
		{
			ClientsListUpdateMessage cm;
			while (true)
			{
				try
				{
					//wait 1,5 second
					Thread.Sleep(1500);

					// The IsRunning check is made under the syncManager lock, so it never runs in
					// the middle of a Start or Stop.
					lock (syncManager)
					{
						if (!syncManager.IsRunning)
						{
							break;
						}
					}

					cm = new ClientsListUpdateMessage(OnClientsListUpdate);
					// Invoke runs the refresh on the UI thread and blocks until it finishes, which
					// is why StopService pumps messages while waiting.
					this.Invoke(cm);
				}
				catch (ThreadAbortException)
				{
					break;
				}
				catch (Exception exc)
				{
					// Other errors are logged and the loop goes on, so one failed refresh does not
					// end updates; while the reconnect form is running, the error is logged with
					// this form as its source instead.
					if (reconnectForm.IsRunning)
					{
						Log.Write(exc, this);
					}
					else
					{
						Log.Write(exc, MPLogInfoHolder.GetLogInfo(LogEventCodes.DataServer.Custom));
					}
				}
			}
		}

		#endregion

		#region Подготовка отчетов

		private void PrepareDataSyncReport()
		{
			tblSyncLog = new DataTable(SyncConst.SysLog.TableName);
			tblSyncLog.Columns.Add(SyncConst.SysLog.EventTime, typeof(string));
			tblSyncLog.Columns.Add(SyncConst.SysLog.EventCode, typeof(int));
			tblSyncLog.Columns.Add(SyncConst.SysLog.SystemID, typeof(int));
			tblSyncLog.Columns.Add(SyncConst.SysLog.SAreaID, typeof(int));
			tblSyncLog.Columns.Add(SyncConst.SysLog.EventData, typeof(string));
			tblSyncLog.Columns.Add(SyncConst.SysLog.Seq, typeof(string));
			
			ctlSyncLog.DataSource = tblSyncLog;			

			// The filter is the default log filter chosen before the first refresh.
			ctlSyncLogFilterType.SelectedIndex = (int)SyncLogFilterType.Filter;
			UpdateDataSyncLogControls();
		}

		private void PrepareClientsListReport()
		{
			tblClients = new DataTable("ClientsList");

			tblClients.Columns.Add(SyncConst.ClientInfo.SystemID, typeof(int));
			tblClients.Columns.Add(SyncConst.ClientInfo.SalesArea, typeof(string));
			tblClients.Columns.Add(SyncConst.ClientInfo.SalesAreaRequest, typeof(string));
			tblClients.Columns.Add(SyncConst.ClientInfo.SystemName, typeof(string));
			tblClients.Columns.Add(SyncConst.ClientInfo.CashierName, typeof(string));
			tblClients.Columns.Add(SyncConst.ClientInfo.StatusText, typeof(string));
			// The two bool columns back the block checkboxes bound below, which follow the current
			// grid row.
			tblClients.Columns.Add(SyncConst.ClientInfo.Locked, typeof(bool));
			tblClients.Columns.Add(SyncConst.ClientInfo.SyncBlocked, typeof(bool));
			// Rows are keyed by system ID and sales area together, so one system working in two
			// sales areas gives two rows.
			tblClients.PrimaryKey = new DataColumn[]
				{
					tblClients.Columns[SyncConst.ClientInfo.SystemID],
					tblClients.Columns[SyncConst.ClientInfo.SalesArea]
				};
			ctlCurClients.DataSource = tblClients;
			ctlClientWorkBlocked.DataBindings.Add("Checked", ctlCurClients.DataSource, SyncConst.ClientInfo.Locked);
			ctlClientSyncBlocked.DataBindings.Add("Checked", ctlCurClients.DataSource, SyncConst.ClientInfo.SyncBlocked);
		}

		private void PreparePumpSyncReport()
		{
			// The pump, area-manager pump and server logs share one layout of time, code, data and
			// sequence; only the sync log also has system and sales-area ID columns.
			tblPumpLog = new DataTable(SyncConst.SysLog.TableName);
			tblPumpLog.Columns.Add(SyncConst.SysLog.EventTime, typeof(string));
			tblPumpLog.Columns.Add(SyncConst.SysLog.EventCode, typeof(int));
			tblPumpLog.Columns.Add(SyncConst.SysLog.EventData, typeof(string));
			tblPumpLog.Columns.Add(SyncConst.SysLog.Seq, typeof(string));
			
			ctlPumpLog.DataSource = tblPumpLog;
		}

		private void PrepareSAMgrPumpSyncReport()
		{
			tblSAMgrPumpLog = new DataTable(SyncConst.SysLog.TableName);
			tblSAMgrPumpLog.Columns.Add(SyncConst.SysLog.EventTime, typeof(string));
			tblSAMgrPumpLog.Columns.Add(SyncConst.SysLog.EventCode, typeof(int));
			tblSAMgrPumpLog.Columns.Add(SyncConst.SysLog.EventData, typeof(string));
			tblSAMgrPumpLog.Columns.Add(SyncConst.SysLog.Seq, typeof(string));
			
			ctlSAMgrPumpLog.DataSource = tblSAMgrPumpLog;
		}

		private void PrepareServerSyncReport()
		{
			tblSrvLog = new DataTable(SyncConst.SysLog.TableName);
			tblSrvLog.Columns.Add(SyncConst.SysLog.EventTime, typeof(string));
			tblSrvLog.Columns.Add(SyncConst.SysLog.EventCode, typeof(int));
			tblSrvLog.Columns.Add(SyncConst.SysLog.EventData, typeof(string));
			tblSrvLog.Columns.Add(SyncConst.SysLog.Seq, typeof(string));

			ctlDataServerLog.DataSource = tblSrvLog;

		}
		#endregion
		
		#region О программе

		private void menuAbout_Click(object sender, System.EventArgs e)
		{
			OnAbout();
		}
		#endregion
		
		#endregion

		#region Формирование параметров синхронизации
		private Hashtable GetSyncParam()
		{
			// With sync turned off no server parameters are built; StartService passes the null on
			// to syncManager.Start.
			if (!mpSettings.UseSync) 
			{
				return null;
			}

			Hashtable svrParams = new Hashtable();

			svrParams[DBConst.SyncPort] = mpSettings.ClientsPort;
			svrParams[DBConst.ScheduledSyncPort] = mpSettings.ScheduledClientsPort;
			svrParams[DBConst.SyncChannelType] = ChannelType.TCP;

			// The blocked-clients list is sent at start, and menuBlockedClients_Click sends it
			// again under the same key while running.
			svrParams[SyncCommands.SyncDataBlockedClnt2] = GetBlockedClientsList();

			svrParams[DBConst.ClientsSyncType] = mpSettings.ClntSyncType;
			svrParams[DBConst.SyncScheduleClients] = mpSettings.ScheduledClientsList;

			// Sync methods
			svrParams[DBConst.SyncUsePeriod] = mpSettings.ClntUseSyncPeriod;
			svrParams[DBConst.SyncPeriod] = mpSettings.ClntSyncPeriod;
			svrParams[DBConst.SyncSchedule] = mpSettings.ClntSyncSchedule;

			// Sync statistical info
			svrParams[DBConst.SyncUseStat] = mpSettings.DataSyncUseStat;

			svrParams[DBConst.SyncMaxConn] = mpSettings.MaxDBConnection;
			svrParams[DBConst.IsSmallEditionMode] = MPSettings.GetCommandLineSmallEditionMode();

			// The flag is set only in selected-clients mode; in other modes the key is absent from
			// the table.
			if (mpSettings.ClntSyncType == ClientsSyncType.SelectedClientsSync)
			{
				svrParams[DBConst.IgnoreChannelCreation] = true;
			}

			return svrParams;
		}

		#endregion
	}
}
