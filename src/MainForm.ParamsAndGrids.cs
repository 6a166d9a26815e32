/*
 * Builds the settings tables for the form's data-exchange services and sets up its log and status
 * grids. Each Get...Param method reads mpSettings and returns a Hashtable keyed by DBConst names,
 * or null when the settings switch that service off. The Init...GridStyle methods rebuild a grid's
 * column styles, hook a NeedBackground handler to every column and then call the matching resize
 * method. The handlers read the EventCode of the row being drawn through the grid's
 * CurrencyManager and pick a background colour for warnings, errors or anything else, each grid
 * using its own code ranges.
 */
using System;
using System.Runtime.Serialization;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Resources;
using System.Security;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Lifetime;
using System.Windows.Forms;
using System.Drawing;

using System.Data.Common;
using System.Data;
using System.Data.SqlClient;

using QuaneRen.MP2003.Globals;

namespace QuaneRen.MP2003.DataServer
{
	/// <summary>
	/// Главная форма приложения
	/// </summary>
	public partial class MainForm : System.Windows.Forms.Form
	{
        #region DataServer
        /// <summary>Формирует параметры сервиса обмена с кассами.</summary>
		private Hashtable GetPumpParam()
		{
			// When the cash-register exchange is off, the caller gets null instead of a table, so
			// no keys below are written.
			if (!mpSettings.UsePump) return null;
        
			// The keys below are written into the Hashtable that PumpDBParam returns, adding new
			// entries or overwriting existing ones with the same key, and that same object is
			// returned.
			Hashtable usedSettings = mpSettings.PumpDBParam;
			usedSettings[DBConst.MaskFileName] = mpSettings.PumpMask;
			usedSettings[DBConst.PumpUpdateType] = mpSettings.PumpDirUpdateType;
			usedSettings[DBConst.PumpPingTime] = mpSettings.PumpPingTime;
			usedSettings[DBConst.PacketSize] = mpSettings.PumpPacketSize;
			usedSettings[DBConst.BinaryPacketSize] = mpSettings.PumpBinaryPacketSize;
			usedSettings[DBConst.PumpErrorTime] = mpSettings.PumpErrorBlockingTime;
			usedSettings[DBConst.PumpExportType] = mpSettings.PumpDataExportType;
			usedSettings[DBConst.PumpChannelType] = mpSettings.PumpChannelType;
			usedSettings[DBConst.SystemName] = mpSettings.LocalSystemName;
            usedSettings[DBConst.PumpReplyTimeout] = mpSettings.PumpReplyTimeout;
			usedSettings[DBConst.PumpServerLocation] = mpSettings.PumpDSLocation;
			usedSettings[DBConst.SalesArea] = mpSettings.SalesArea;
			usedSettings[DBConst.PumpNumReconnect] = mpSettings.PumpNumReconnect;
			usedSettings[DBConst.PumpPacketsInterval] = mpSettings.PumpPacketsInterval;
			usedSettings[DBConst.PumpDirMaxPackets] = mpSettings.PumpDirMaxPackets;
			// This is the checkbox's state at the moment of the call, not a stored setting, so
			// ticking or clearing it later does not change a table that was already built.
			usedSettings[DBConst.PumpSendOnlySales] = ctlPumpSendOnlySales.Checked;
			// Both scheduling flags start as false and are switched to true only in the RAS plus
			// MSSQL branch further down.
			usedSettings[DBConst.PumpIsScheduled] = false;
			usedSettings[DBConst.RoleType] = RoleType.BaseDataExchangeSAreaServer;
			usedSettings[DBConst.SystemType] =  MPSettings.LocalSystemType;
			usedSettings[DBConst.PumpCycleSrvDisconnect] = false;
			usedSettings[DBConst.NotifyPort] = mpSettings.NotifyPort;
			usedSettings[DBConst.UseSAreaMgr] = mpSettings.UseSAreaMgr;
			// An empty dictionary is stored here unless the command line selects small edition
			// mode.
			usedSettings[DBConst.PumpLicConnections] = GetLicConnections();
			usedSettings[DBConst.UseLoyaltyIntegration] = mpSettings.UseLoyaltyIntegration;
			// Read from the command line on every call rather than from mpSettings.
			usedSettings[DBConst.IsSmallEditionMode] = MPSettings.GetCommandLineSmallEditionMode();
			usedSettings[DBConst.IsSyncLockRealization] = mpSettings.IsLockSendRealization;
			usedSettings[DBConst.IsSyncLockNewData] = mpSettings.IsLockSendNewData;

			// The compression provider key is set only when channel compression is enabled;
			// otherwise this method leaves it untouched.
			if (mpSettings.UsePumpChannelCompress) usedSettings[DBConst.PumpCompressProviderID] = mpSettings.GZipProviderID;

			// Example: channel RAS with source MSSQL sets both flags to true; channel RAS with any
			// other source type, or MSSQL over another channel, keeps both flags false.
			if ((mpSettings.PumpChannelType == ChannelType.RAS) && (mpSettings.PumpSourceType == DBType.MSSQL))
			{
				usedSettings[DBConst.PumpCycleSrvDisconnect] = true;
				usedSettings[DBConst.PumpIsScheduled] = true;    // Отключаем отсылку данных по расписанию (по интервалу)
			}
			// The SysLog packer type is added only for an MSSQL source, whatever the channel type.
			if (mpSettings.PumpSourceType == DBType.MSSQL)
			{
				usedSettings[DBConst.PumpSysLogSendType] = mpSettings.SysLogSendType; // Тип упаковщика для SysLog'а
			}
			return usedSettings;
		}

		
		/// <summary>
		/// Returns a map from an int key to a connection count; outside small edition mode it stays
		/// empty, and in that mode it holds exactly one entry.
		/// </summary>
		private Dictionary<int, int> GetLicConnections()
		{
			Dictionary<int, int> connections = new Dictionary<int, int>();

			if (MPSettings.GetCommandLineSmallEditionMode())
			{
				connections[11] = 1; // Устанавливаем кол-во подключений для менеджера торговых залов к одному
			}

			return connections;
		}


		/// <summary>
		/// Формирует параметры процесса обработки данных интеграции с системой лояльности.
		/// </summary>
		/// <returns>Параметры для процесса обработки БД</returns>
		private Hashtable GetProcessingPumpParam()
		{
			// Returns null when loyalty integration is off and also whenever the source is MSSQL,
			// so an MSSQL source never gets this processing service even with loyalty enabled.
			if ((!mpSettings.UseLoyaltyIntegration) || (mpSettings.PumpSourceType == DBType.MSSQL))
			{
				return null;
			}

			// A new table is created here, unlike the pump methods, so it holds only the four keys
			// set below and nothing from the database parameters.
			Hashtable usedSettings = new Hashtable();

			usedSettings[DBConst.ProcessingDataProcessPeriod] = mpSettings.ProcessingDataProcessPeriod;
			usedSettings[DBConst.PacketSize] = mpSettings.ProcessingPacketSize;
			usedSettings[DBConst.ProcessingDirMaxPackets] = mpSettings.ProcessingDirMaxPackets;
			usedSettings[DBConst.ProcessingGoodsRefundPeriod] = mpSettings.GoodsRefundPeriod;

			return usedSettings;
		}

		/// <summary>
        /// Формирует параметры процесса шаблонных запросов к БД на стороне сервера менеджера торговых залов.
		/// </summary>
		/// <returns>Настройки процесса шаблонных запросов к БД на стороне сервера менеджера торговых залов.</returns>
		private Hashtable GetSAMRequestParam()
		{
			// All three conditions must pass: the sales-area manager and its exchange must both be
			// on, and the source must not be MSSQL.
			if (!mpSettings.UseSAreaMgr || !mpSettings.UseSAreaMgrPump || (mpSettings.PumpSourceType == DBType.MSSQL))
			{
				return null;
			}

			Hashtable usedSettings = new Hashtable();

			// These two values are fixed here and do not come from mpSettings.
			usedSettings[DBConst.PacketSize] = 5000;
			usedSettings[DBConst.SAMRequestDataProcessPeriod] = 20000;

			return usedSettings;
		}

		/// <summary> Формирует параметры сервиса обмена с менеджером торговых залов. </summary>
		private Hashtable GetSAMgrPumpParam()
		{
			// Unlike GetSAMRequestParam, an MSSQL source does not stop this service; only the two
			// sales-area manager switches matter.
			if (!mpSettings.UseSAreaMgr || !mpSettings.UseSAreaMgrPump)
			{
				return null;
			}

			// As with the cash-register exchange, the keys are written into the table that
			// SAreaMgrDBParam returns, and that object is returned.
			Hashtable usedSettings = mpSettings.SAreaMgrDBParam;
			// The mask file is always SAreaMgr.msk in the application start folder, for example
			// C:\App\SAreaMgr.msk when the program starts from C:\App.
			usedSettings[DBConst.MaskFileName] = Application.StartupPath + System.IO.Path.DirectorySeparatorChar + "SAreaMgr.msk";
			usedSettings[DBConst.PumpUpdateType] = PumpUpdateType.RealTime; // Обмен с менеджером всегда в online
			usedSettings[DBConst.PumpPingTime] = mpSettings.SAreaMgrPumpPingTime;
			usedSettings[DBConst.PacketSize] = mpSettings.SAreaMgrPumpPacketSize;
			usedSettings[DBConst.BinaryPacketSize] = mpSettings.SAreaMgrPumpBinaryPacketSize;
			usedSettings[DBConst.PumpErrorTime] = mpSettings.SAreaMgrPumpErrorBlockingTime;
			usedSettings[DBConst.PumpExportType] = PumpExportType.All; // Считаем нужным передавать ДФ целиком (в рамках новой структуры Каталога ТМЦ нам нужно все - и сам перечень ТМЦ, и цены, и ТМЦ на зал)
			usedSettings[DBConst.SystemName] = mpSettings.LocalSystemName;
			// The sales area, packet interval and directory packet limit are set to zero for this
			// exchange, whatever the cash-register settings hold.
			usedSettings[DBConst.SalesArea] = 0;
			usedSettings[DBConst.PumpPacketsInterval] = 0;
			usedSettings[DBConst.PumpDirMaxPackets] = 0;
			usedSettings[DBConst.PumpSendOnlySales] = false;
			usedSettings[DBConst.RoleType] = RoleType.SAreaMgrDataExchange;
			usedSettings[DBConst.UseSAreaMgr] = true;
			usedSettings[DBConst.UseLoyaltyIntegration] = false;
            // Both suspend flags default to false and are switched to true only in the branch
            // below.
            usedSettings[DBConst.PumpSuspendAtStart] = false;
            usedSettings[DBConst.PumpCycleSuspend] = false;

            // Если определенно явно, что Касса не работает в FreeRide, то суспендируем обмен по умолчанию
            // до подключения фронтальных систем
            if (mpSettings.UsePump && mpSettings.PumpChannelType != ChannelType.RAS)
            {
                // Example: UsePump true over a non-RAS channel sets both flags to true; UsePump
                // false, or a RAS channel, leaves them false.
                usedSettings[DBConst.PumpSuspendAtStart] = true;
                usedSettings[DBConst.PumpCycleSuspend] = true;
            }

			return usedSettings;
		}

		/// <summary>
		/// Формирует параметры лога синхронизации
		/// </summary>
		private MPLogInfo GetLogParam()
		{
			// A new MPLogInfo is built on each call, filled from the local system and primary
			// sales area, with the cashier and event code set to zero.
			MPLogInfo param;

			param = new MPLogInfo();

			param.SystemID = mpSettings.LocalSystemID;
			param.SAreaID = mpSettings.PrimarySaleAreaID;
			param.CashierID = 0;
			param.EventCode = 0;
			param.SysType = MPSettings.LocalSystemType;

			return param;
		}

		/// <summary>
		/// Инициализация таблицы состояний для подключенных клиентов
		/// </summary>
		private void InitClientsListGridStyle()
		{
			// Clearing first lets this method run more than once without adding a second set of
			// columns.
			dataGridTableStyleClients.GridColumnStyles.Clear();

			QuaneRen.Globals.DataGridStyles.ColoredTextBoxColumn columnSAreaName = new QuaneRen.Globals.DataGridStyles.ColoredTextBoxColumn();
			QuaneRen.Globals.DataGridStyles.ColoredTextBoxColumn columnSystemID   = new QuaneRen.Globals.DataGridStyles.ColoredTextBoxColumn();
			QuaneRen.Globals.DataGridStyles.ColoredTextBoxColumn columnSystemName = new QuaneRen.Globals.DataGridStyles.ColoredTextBoxColumn();           
			QuaneRen.Globals.DataGridStyles.ColoredTextBoxColumn columnCashierName = new QuaneRen.Globals.DataGridStyles.ColoredTextBoxColumn();
			QuaneRen.Globals.DataGridStyles.ColoredTextBoxColumn columnState       = new QuaneRen.Globals.DataGridStyles.ColoredTextBoxColumn();          

			// An empty Format and a null FormatInfo leave each value to the column's default text
			// conversion.
			columnSAreaName.Format = "";
			columnSAreaName.FormatInfo = null;
			columnSAreaName.HeaderText  = CultureStrings.SAreaColumnName;
			// Each MappingName must match a column name in the table bound to the grid, or that
			// column shows nothing.
			columnSAreaName.MappingName = SyncConst.ClientInfo.SalesAreaRequest;
			columnSAreaName.Width = 80;
			columnSAreaName.ShowSelect = true;
			// The clients handler has an empty body, so this grid gets no row colours from it.
			columnSAreaName.NeedBackground += new QuaneRen.Globals.DataGridStyles.ColoredTextBoxColumn.NeedBackgroundEventHandler(OnGridNeedBackroundForClientsListLog);

			columnSystemID.Format = "";
			columnSystemID.FormatInfo = null;
			columnSystemID.HeaderText  = CultureStrings.IDColumnName;
			columnSystemID.MappingName = SyncConst.ClientInfo.SystemID;
			columnSystemID.Width = 80;
			columnSystemID.ShowSelect = true;
			columnSystemID.NeedBackground += new QuaneRen.Globals.DataGridStyles.ColoredTextBoxColumn.NeedBackgroundEventHandler(OnGridNeedBackroundForClientsListLog);

			columnSystemName.Format = "";
			columnSystemName.FormatInfo = null;
			columnSystemName.HeaderText  = CultureStrings.ClientColumnName;
			// NullText set to an empty string shows DBNull values as blank cells.
			columnSystemName.NullText = "";
			columnSystemName.MappingName = SyncConst.ClientInfo.SystemName;
			columnSystemName.Width = 150;
			columnSystemName.ShowSelect = true;
			columnSystemName.NeedBackground += new QuaneRen.Globals.DataGridStyles.ColoredTextBoxColumn.NeedBackgroundEventHandler(OnGridNeedBackroundForClientsListLog);

			columnCashierName.Format = "";
			columnCashierName.FormatInfo = null;
			columnCashierName.HeaderText  = CultureStrings.UserColumnName;
			columnCashierName.NullText = "";
			columnCashierName.MappingName = SyncConst.ClientInfo.CashierName;
			columnCashierName.Width = 150;
			columnCashierName.ShowSelect = true;
			columnCashierName.NeedBackground += new QuaneRen.Globals.DataGridStyles.ColoredTextBoxColumn.NeedBackgroundEventHandler(OnGridNeedBackroundForClientsListLog);
			
			columnState.Format = "";
			columnState.FormatInfo = null;
			columnState.HeaderText  = CultureStrings.StateColumnName;
			columnState.NullText = "";
			columnState.MappingName = SyncConst.ClientInfo.StatusText;
			columnState.Width = 180;
			columnState.ShowSelect = true;
			columnState.NeedBackground += new QuaneRen.Globals.DataGridStyles.ColoredTextBoxColumn.NeedBackgroundEventHandler(OnGridNeedBackroundForClientsListLog);

			// Добавление колонок в DataGridTableStyle.
			dataGridTableStyleClients.GridColumnStyles.AddRange(new DataGridColumnStyle[] {
																								  columnSAreaName,
																								  columnSystemID,
																								  columnSystemName,
																								  columnCashierName,
																								  columnState});

			// Resizing runs after AddRange, so the columns it adjusts already exist.
			LogClientsGridResize();
		}

		/// <summary>
		/// Инициализация окна логов внутренней синхронизации
		/// </summary>
		private void InitSyncLogGridStyle()
		{
			// Cleared first so that repeated calls replace the columns instead of adding to them.
			dataGridTableStyleSync.GridColumnStyles.Clear();

			// The date column uses LogSyncTextBoxColumn while the others use ColoredTextBoxColumn;
			// all four raise NeedBackground to the same sync-log handler.
			LogSyncTextBoxColumn columnDateTime   = new LogSyncTextBoxColumn();
			QuaneRen.Globals.DataGridStyles.ColoredTextBoxColumn columnSystemID   = new QuaneRen.Globals.DataGridStyles.ColoredTextBoxColumn();
			QuaneRen.Globals.DataGridStyles.ColoredTextBoxColumn columnSalesArea  = new QuaneRen.Globals.DataGridStyles.ColoredTextBoxColumn();
			QuaneRen.Globals.DataGridStyles.ColoredTextBoxColumn columnText       = new QuaneRen.Globals.DataGridStyles.ColoredTextBoxColumn();           

			columnDateTime.Format = "";
			columnDateTime.FormatInfo = null;
			columnDateTime.HeaderText  = CultureStrings.DateTimeColumnName;
			// The column names come from SyncConst.SysLog, so the bound log table must use these
			// names.
			columnDateTime.MappingName = SyncConst.SysLog.EventTime;
			columnDateTime.Width = 115;
			columnDateTime.ShowSelect = true;
			columnDateTime.NeedBackground += new QuaneRen.Globals.DataGridStyles.ColoredTextBoxColumn.NeedBackgroundEventHandler(OnGridNeedBackroundForSyncLog);

			columnSystemID.Format = "";
			columnSystemID.FormatInfo = null;
			columnSystemID.HeaderText  = CultureStrings.SystemIDColumnName;
			columnSystemID.MappingName = SyncConst.SysLog.SystemID;
			columnSystemID.Width = 80;
			columnSystemID.ShowSelect = true;
			columnSystemID.NeedBackground += new QuaneRen.Globals.DataGridStyles.ColoredTextBoxColumn.NeedBackgroundEventHandler(OnGridNeedBackroundForSyncLog);

			columnSalesArea.Format = "";
			columnSalesArea.FormatInfo = null;
			columnSalesArea.HeaderText  = CultureStrings.SAreaColumnName;
			columnSalesArea.MappingName = SyncConst.SysLog.SAreaID;
			columnSalesArea.Width = 50;
			columnSalesArea.ShowSelect = true;
			columnSalesArea.NeedBackground += new QuaneRen.Globals.DataGridStyles.ColoredTextBoxColumn.NeedBackgroundEventHandler(OnGridNeedBackroundForSyncLog);

			columnText.Format = "";
			columnText.FormatInfo = null;
			columnText.HeaderText  = CultureStrings.DescrColumnName;
			columnText.MappingName = SyncConst.SysLog.EventData;
			columnText.Width = 400;
			columnText.ShowSelect = true;
			columnText.NeedBackground += new QuaneRen.Globals.DataGridStyles.ColoredTextBoxColumn.NeedBackgroundEventHandler(OnGridNeedBackroundForSyncLog);

			// Добавление колонок в DataGridTableStyle.
			dataGridTableStyleSync.GridColumnStyles.AddRange(new DataGridColumnStyle[] {
																								  columnDateTime,
																								  columnSystemID,
																								  columnSalesArea,
																								  columnText});

			// Called after the columns are added so that the resize sees the full set of four.
			LogSyncGridResize();
		}

		/// <summary>
		/// Инициализация окна логов обмена с кассами
		/// </summary>
		private void InitPumpLogGridStyle()
		{
			// Same steps as the sync log grid, but with only the time and text columns, and row
			// colours come from the pump-log handler.
			dataGridTableStylePump.GridColumnStyles.Clear();

			LogSyncTextBoxColumn columnDateTime   = new LogSyncTextBoxColumn();
			QuaneRen.Globals.DataGridStyles.ColoredTextBoxColumn columnText       = new QuaneRen.Globals.DataGridStyles.ColoredTextBoxColumn();           

			columnDateTime.Format = "";
			columnDateTime.FormatInfo = null;
			columnDateTime.HeaderText  = CultureStrings.DateTimeColumnName;
			columnDateTime.MappingName = SyncConst.SysLog.EventTime;
			columnDateTime.Width = 115;
			columnDateTime.ShowSelect = true;
			columnDateTime.NeedBackground += new QuaneRen.Globals.DataGridStyles.ColoredTextBoxColumn.NeedBackgroundEventHandler(OnGridNeedBackroundForPumpLog);

			columnText.Format = "";
			columnText.FormatInfo = null;
			columnText.HeaderText  = CultureStrings.DescrColumnName;
			columnText.MappingName = SyncConst.SysLog.EventData;
			columnText.Width = 400;
			columnText.ShowSelect = true;
			columnText.NeedBackground += new QuaneRen.Globals.DataGridStyles.ColoredTextBoxColumn.NeedBackgroundEventHandler(OnGridNeedBackroundForPumpLog);

			// Добавление колонок в DataGridTableStyle.
			dataGridTableStylePump.GridColumnStyles.AddRange(new DataGridColumnStyle[] {
																								   columnDateTime,
																								   columnText});

			// Resizing runs only after both columns are in place.
			LogPumpGridResize();
		}

		/// <summary>
		/// Инициализация окна логов менеджера торговых залов.
		/// </summary>
		private void InitSAMgrPumpLogGridStyle()
		{
			// Same two-column layout as the pump log, but colours come from the sales-area manager
			// handler with its own code ranges.
			dataGridTableStyleSAMgrPump.GridColumnStyles.Clear();

			LogSyncTextBoxColumn columnDateTime   = new LogSyncTextBoxColumn();
			QuaneRen.Globals.DataGridStyles.ColoredTextBoxColumn columnText       = new QuaneRen.Globals.DataGridStyles.ColoredTextBoxColumn();           

			columnDateTime.Format = "";
			columnDateTime.FormatInfo = null;
			columnDateTime.HeaderText  = CultureStrings.DateTimeColumnName;
			columnDateTime.MappingName = SyncConst.SysLog.EventTime;
			columnDateTime.Width = 115;
			columnDateTime.ShowSelect = true;
			columnDateTime.NeedBackground += new QuaneRen.Globals.DataGridStyles.ColoredTextBoxColumn.NeedBackgroundEventHandler(OnGridNeedBackroundForSAMgrPumpLog);

			columnText.Format = "";
			columnText.FormatInfo = null;
			columnText.HeaderText  = CultureStrings.DescrColumnName;
			columnText.MappingName = SyncConst.SysLog.EventData;
			columnText.Width = 400;
			columnText.ShowSelect = true;
			columnText.NeedBackground += new QuaneRen.Globals.DataGridStyles.ColoredTextBoxColumn.NeedBackgroundEventHandler(OnGridNeedBackroundForSAMgrPumpLog);

			// Добавление колонок в DataGridTableStyle.
			dataGridTableStyleSAMgrPump.GridColumnStyles.AddRange(new DataGridColumnStyle[] {
                                                                                                columnDateTime,
																							    columnText});

			// Called last so that it works on the columns just added.
			LogSAMgrPumpGridResize();
		}

		/// <summary>
		/// Инициализация окна логов сервера
		/// </summary>
		private void InitServerLogGridStyle()
		{
			// Same two-column layout, with rows coloured by the server-log handler.
			dataGridTableStyleServer.GridColumnStyles.Clear();

			LogSyncTextBoxColumn columnDateTime   = new LogSyncTextBoxColumn();
			QuaneRen.Globals.DataGridStyles.ColoredTextBoxColumn columnText       = new QuaneRen.Globals.DataGridStyles.ColoredTextBoxColumn();           

			columnDateTime.Format = "";
			columnDateTime.FormatInfo = null;
			columnDateTime.HeaderText  = CultureStrings.DateTimeColumnName;
			columnDateTime.MappingName = SyncConst.SysLog.EventTime;
			columnDateTime.Width = 115;
			columnDateTime.ShowSelect = true;
			columnDateTime.NeedBackground += new QuaneRen.Globals.DataGridStyles.ColoredTextBoxColumn.NeedBackgroundEventHandler(OnGridNeedBackroundForServerLog);

			columnText.Format = "";
			columnText.FormatInfo = null;
			columnText.HeaderText  = CultureStrings.DescrColumnName;
			columnText.MappingName = SyncConst.SysLog.EventData;
			columnText.Width = 400;
			columnText.ShowSelect = true;
			columnText.NeedBackground += new QuaneRen.Globals.DataGridStyles.ColoredTextBoxColumn.NeedBackgroundEventHandler(OnGridNeedBackroundForServerLog);

			// Добавление колонок в DataGridTableStyle.
			dataGridTableStyleServer.GridColumnStyles.AddRange(new DataGridColumnStyle[] {
																								  columnDateTime,
																								  columnText});

			// Called after AddRange, like the other Init methods.
			LogServerGridResize();
		}
		#endregion

		#region Обработчики событий
		/// <summary>
		/// Обработчик события изменения фона строки таблицы состояний подключенных клиентов
		/// </summary>
		/// <param name="sender">Объект, спровоцировавший событие</param>
		/// <param name="e">Аргументы события</param>
		private void OnGridNeedBackroundForClientsListLog(object sender, QuaneRen.Globals.DataGridStyles.ColoredTextBoxColumn.NeedBackgroundEventArgs e) 
		{
		}

		/// <summary>
		/// Обработчик события изменения фона строки таблицы лога внутренней синхронизации
		/// </summary>
		/// <param name="sender">Объект, спровоцировавший событие</param>
		/// <param name="e">Аргументы события</param>
		private void OnGridNeedBackroundForSyncLog(object sender, QuaneRen.Globals.DataGridStyles.ColoredTextBoxColumn.NeedBackgroundEventArgs e) 
		{
			// Returns without setting e.Brush while the grid is missing or not yet bound to a data
			// member.
			if (ctlSyncLog == null || ctlSyncLog.DataMember == null)
				return;

			// The lock uses the grid control object itself, so any other code that locks the same
			// object cannot run at the same time as this lookup.
			lock(ctlSyncLog)
			{
				// The CurrencyManager for this DataSource and DataMember pair gives the list the
				// grid is showing; the cast to DataView below requires that list to be a DataView.
				CurrencyManager cm = (CurrencyManager)BindingContext[ctlSyncLog.DataSource, ctlSyncLog.DataMember];
                
				DataView dv = (DataView)cm.List; 
				// e.RowNum indexes the view, so the row's order and filter follow the DataView;
				// the row's EventCode value must convert to an int.
				int evCode = Convert.ToInt32(dv[e.RowNum][SyncConst.SysLog.EventCode]);

				// Example: code 650 gets the warning colour, 512 the error colour, and 700 or 100
				// white.
				if (evCode >= 600 && evCode <= 699) // Предупреждения
				{
					// A new SolidBrush is created each time a cell asks for a background.
					e.Brush = new SolidBrush(ColorWarning);
				}
				else if (evCode >= 500 && evCode <= 599) // Ошибки
				{
					e.Brush = new SolidBrush(ColorError);
				}
				else
				{
					e.Brush = new SolidBrush(System.Drawing.Color.White);
				}
			}
		}

		/// <summary>
		/// Обработчик события изменения фона строки таблицы лога обмена с кассами
		/// </summary>
		/// <param name="sender">Объект, спровоцировавший событие</param>
		/// <param name="e">Аргументы события</param>
		private void OnGridNeedBackroundForPumpLog(object sender, QuaneRen.Globals.DataGridStyles.ColoredTextBoxColumn.NeedBackgroundEventArgs e) 
		{
			// Skips colouring until the pump log grid exists and has a DataMember.
			if (ctlPumpLog == null || ctlPumpLog.DataMember == null)
				return;

			// Locks on the pump grid control object while the row is read.
			lock(ctlPumpLog)
			{
				// The bound list of the pump grid is looked up through BindingContext and read as
				// a DataView.
				CurrencyManager cm = (CurrencyManager)BindingContext[ctlPumpLog.DataSource, ctlPumpLog.DataMember];
                
				DataView dv = (DataView)cm.List; 
				int evCode = Convert.ToInt32(dv[e.RowNum][SyncConst.SysLog.EventCode]);

				// Pump-log ranges: 1100 to 1299 are warnings and 900 to 1099 errors; for example
				// 1000 gets the error colour and 1300 white.
				if (evCode >= 1100 && evCode <= 1299) // Предупреждения
				{
					e.Brush = new SolidBrush(ColorWarning);
				}
				else if (evCode >= 900 && evCode <= 1099) // Ошибки
				{
					e.Brush = new SolidBrush(ColorError);
				}
				else
				{
					e.Brush = new SolidBrush(System.Drawing.Color.White);
				}
			}
		}

		/// <summary>
		/// Обработчик события изменения фона строки таблицы лога обмена с менеджером торговых залов.
		/// </summary>
		/// <param name="sender">Объект, спровоцировавший событие</param>
		/// <param name="e">Аргументы события</param>
		private void OnGridNeedBackroundForSAMgrPumpLog(object sender, QuaneRen.Globals.DataGridStyles.ColoredTextBoxColumn.NeedBackgroundEventArgs e) 
		{
            // Skips colouring until the sales-area manager log grid exists and has a DataMember.
            if (ctlSAMgrPumpLog == null || ctlSAMgrPumpLog.DataMember == null)
				return;

            // Locks on this grid control object while its row is read.
            lock (ctlSAMgrPumpLog)
			{
				// The bound list of this grid is looked up through BindingContext and read as a
				// DataView.
				CurrencyManager cm = (CurrencyManager)BindingContext[ctlSAMgrPumpLog.DataSource, ctlSAMgrPumpLog.DataMember];
                
				DataView dv = (DataView)cm.List; 
				int evCode = Convert.ToInt32(dv[e.RowNum][SyncConst.SysLog.EventCode]);

				// Ranges here are 2300 to 2499 for warnings and 2100 to 2299 for errors; for
				// example 2250 gets the error colour and 2500 white.
				if (evCode >= 2300 && evCode <= 2499) // Предупреждения
				{
					e.Brush = new SolidBrush(ColorWarning);
				}
				else if (evCode >= 2100 && evCode <= 2299) // Ошибки
				{
					e.Brush = new SolidBrush(ColorError);
				}
				else
				{
					e.Brush = new SolidBrush(System.Drawing.Color.White);
				}
			}
		}


		/// <summary>
		/// Обработчик события изменения фона строки таблицы лога сервера
		/// </summary>
		/// <param name="sender">Объект, спровоцировавший событие</param>
		/// <param name="e">Аргументы события</param>
		private void OnGridNeedBackroundForServerLog(object sender, QuaneRen.Globals.DataGridStyles.ColoredTextBoxColumn.NeedBackgroundEventArgs e) 
		{
			// Skips colouring until the server log grid exists and has a DataMember.
			if (ctlDataServerLog == null || ctlDataServerLog.DataMember == null)
				return;

			// Locks on the server grid control object while the row is read.
			lock(ctlDataServerLog)
			{
				// The bound list of the server grid is looked up through BindingContext and read
				// as a DataView.
				CurrencyManager cm = (CurrencyManager)BindingContext[ctlDataServerLog.DataSource, ctlDataServerLog.DataMember];
                
				DataView dv = (DataView)cm.List; 
				int evCode = Convert.ToInt32(dv[e.RowNum][SyncConst.SysLog.EventCode]);

				// Server-log ranges: 1700 to 1899 are warnings and 1500 to 1699 errors; for
				// example 1800 gets the warning colour, 1600 the error colour and 1900 white.
				if (evCode >= 1700 && evCode <= 1899) // Предупреждения
				{
					e.Brush = new SolidBrush(ColorWarning);
				}
				else if (evCode >= 1500 && evCode <= 1699) // Ошибки
				{
					e.Brush = new SolidBrush(ColorError);
				}
				else
				{
					e.Brush = new SolidBrush(System.Drawing.Color.White);
				}
			}
		}
		#endregion
	}
}
