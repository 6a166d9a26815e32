/*
 * Refreshes the main form's log tabs (sync, pump, pump workstation and data server) from the
 * system log table, maintains the grid of connected clients with their work and sync blocks, and
 * keeps grid columns sized to their grids. Each log refresh reads a period in minutes from a text
 * box and checks it is numeric. It then builds a filter string on delete flag, event code range,
 * cutoff time and, in some modes, system ID, and loads rows through LoadSysLog while holding the
 * lock on mpSettings.DBAccessor and then on the grid. Finally it binds the rows and selects the
 * first row. Tab changes, refresh buttons and the sync filter combo all lead into these refresh
 * methods. Block changes are written to the blocked-clients table under the same accessor lock and
 * the whole block list is then broadcast through syncManager; OnClientsListUpdate merges the live
 * client list with that table into tblClients.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Data;
using QuaneRen.MP2003.Globals;
using QuaneRen.MP2003.SyncService.DataSync;
using QuaneRen.Globals;
using QuaneRen.Globals.Forms;

namespace QuaneRen.MP2003.DataServer
{
    public partial class MainForm : System.Windows.Forms.Form
    {
        // Обновить содержимое журнала ТРК
        private void UpdatePumpLog()
        {
            // Any failure below, including a database error from LoadSysLog, ends in the catch at
            // the bottom instead of propagating to the UI event that called this method.
            try
            {
                // Проверить корректность времени
                ctlPumpLogPeriod.Text = ctlPumpLogPeriod.Text.Trim();
                // The period is how many minutes back from now to show; text that fails the check
                // aborts the refresh with a warning and leaves the grid as it was. If accepted
                // text is too large for an int, the conversion below throws and the catch shows
                // the generic error.
                if (!StringHelper.IsNumeric(ctlPumpLogPeriod.Text))
                {
                    // Selecting the whole text lets the user retype the period straight away.
                    ctlPumpLogPeriod.Select(0, ctlPumpLogPeriod.Text.Length);
                    MPMessage.ShowWarning(CultureStrings.PeriodMustBeNumeric);
                    return;
                }

                // Получить время отборки записей 
                int period = Convert.ToInt32(ctlPumpLogPeriod.Text, 10);

                // Locking mpSettings.DBAccessor serialises this query with the other uses of the
                // shared accessor in this form, including the blocking and client-list code below;
                // the grid lock is taken inside it, so the order is accessor first, then grid.
                lock (mpSettings.DBAccessor)
                {
                    // Запросить журнал из базы данных
                    TimeSpan ts = new TimeSpan(DateTime.Now.Ticks) - TimeSpan.FromMinutes(period);
                    // The cutoff is now minus the period, e.g. period 30 at 14:00 gives 13:30;
                    // ToLogDate formats it and it goes into the filter as a quoted literal.
                    string dtstr = DateTimeHelper.ToLogDate(new DateTime(ts.Ticks));
                    // Keeps rows with delete flag 0, event code within 700–1299 inclusive, time at
                    // or after the cutoff, and the local system ID.
                    string filter = String.Format("{0}=0 and {1}>={2} and {1}<={3} and {4}>='{5}' and {6}={7}",
                        SyncConst.DelFlagField,
                        SyncConst.SysLog.EventCode, 700, 1299,
                        SyncConst.SysLog.EventTime, dtstr,
                        SyncConst.SysLog.SystemID, mpSettings.LocalSystemID);
                    // Newest first; rows with the same time are ordered by system ID and then by
                    // descending Seq.
                    string sort = SyncConst.SysLog.EventTime + " DESC," +
                        SyncConst.SysLog.SystemID + "," +
                        SyncConst.SysLog.Seq + " DESC";
                    // The grid lock is held while the table is replaced and the first row
                    // selected, so both steps happen together.
                    lock (ctlPumpLog)
                    {
                        // A new DataTable replaces the field on every refresh, so the grid is
                        // rebound to fresh data rather than merged.
                        tblPumpLog = LoadSysLog(filter, sort);
                        ctlPumpLog.DataSource = tblPumpLog;
                        // With an empty result nothing is focused or selected; otherwise row 0 is
                        // the newest event because of the sort.
                        if (tblPumpLog.Rows.Count > 0)
                        {
                            ctlPumpLog.Focus();
                            ctlPumpLog.CurrentRowIndex = 0;
                            ctlPumpLog.Select(ctlPumpLog.CurrentRowIndex);
                            // Setting CurrentCell as well as CurrentRowIndex moves the cell cursor
                            // to column 0 of that row.
                            ctlPumpLog.CurrentCell = new DataGridCell(0, 0);
                        }
                    }
                }

                // Отобразить сообщения для текущего исходного элемента
                UpdatePumpLogSelectedMessage();

            }
            catch (Exception ex)
            {
                // Logged under the data server internal error code in both branches below.
                Log.Write(ex, MPLogInfoHolder.GetLogInfo(LogEventCodes.DataServer.INTERNAL_ERROR));
                // A database exception triggers a silent reconnect instead of a dialog; any other
                // exception is shown to the user with its details.
                if (ex is MPDbException)
                {
                    SilentReconnectToLocalDB();
                }
                else
                {
                    MPMessage.ShowErrorEx(CultureStrings.UnknownError, ex);
                }
            }
        }

        // Обновить содержимое журнала арм ТРК
        private void UpdateSAMgrPumpLog()
        {
            // Same flow as UpdatePumpLog, for the pump workstation tab with its own period box,
            // table field and grid.
            try
            {
                // Проверить корректность времени
                ctSAMgrPumpLogPeriod.Text = ctSAMgrPumpLogPeriod.Text.Trim();
                if (!StringHelper.IsNumeric(ctSAMgrPumpLogPeriod.Text))
                {
                    ctSAMgrPumpLogPeriod.Select(0, ctSAMgrPumpLogPeriod.Text.Length);
                    MPMessage.ShowWarning(CultureStrings.PeriodMustBeNumeric);
                    return;
                }

                // Получить время отборки записей 
                int period = Convert.ToInt32(ctSAMgrPumpLogPeriod.Text, 10);

                lock (mpSettings.DBAccessor)
                {
                    // Запросить журнал из базы данных
                    TimeSpan ts = new TimeSpan(DateTime.Now.Ticks) - TimeSpan.FromMinutes(period);
                    string dtstr = DateTimeHelper.ToLogDate(new DateTime(ts.Ticks));
                    // Event codes 1900–2499 inclusive select this tab's entries; the other
                    // conditions match the pump log.
                    string filter = String.Format("{0}=0 and {1}>={2} and {1}<={3} and {4}>='{5}' and {6}={7}",
                        SyncConst.DelFlagField,
                        SyncConst.SysLog.EventCode, 1900, 2499,
                        SyncConst.SysLog.EventTime, dtstr,
                        SyncConst.SysLog.SystemID, mpSettings.LocalSystemID);
                    string sort = SyncConst.SysLog.EventTime + " DESC," +
                        SyncConst.SysLog.SystemID + "," +
                        SyncConst.SysLog.Seq + " DESC";
                    lock (ctlSAMgrPumpLog)
                    {
                        tblSAMgrPumpLog = LoadSysLog(filter, sort);
                        ctlSAMgrPumpLog.DataSource = tblSAMgrPumpLog;
                        if (tblSAMgrPumpLog.Rows.Count > 0)
                        {
                            ctlSAMgrPumpLog.Focus();
                            ctlSAMgrPumpLog.CurrentRowIndex = 0;
                            ctlSAMgrPumpLog.Select(ctlSAMgrPumpLog.CurrentRowIndex);
                            ctlSAMgrPumpLog.CurrentCell = new DataGridCell(0, 0);
                        }
                    }
                }

                // Отобразить сообщения для текущего исходного элемента
                UpdateSAMgrPumpLogSelectedMessage();
            }
            catch (Exception ex)
            {
                Log.Write(ex, MPLogInfoHolder.GetLogInfo(LogEventCodes.DataServer.INTERNAL_ERROR));
                // A database error leads to a silent reconnect; anything else is shown as the
                // generic error.
                if (ex is MPDbException)
                {
                    SilentReconnectToLocalDB();
                }
                else
                {
                    MPMessage.ShowErrorEx(CultureStrings.UnknownError, ex);
                }
            }
        }

        // Обновить содержимое журнала сервера данных
        private void UpdateServerLog()
        {
            // Same flow as UpdatePumpLog, for the data server tab.
            try
            {
                // Проверить корректность времени
                ctlServerLogPeriod.Text = ctlServerLogPeriod.Text.Trim();
                if (!StringHelper.IsNumeric(ctlServerLogPeriod.Text))
                {
                    ctlServerLogPeriod.Select(0, ctlServerLogPeriod.Text.Length);
                    MPMessage.ShowWarning(CultureStrings.PeriodMustBeNumeric);
                    return;
                }

                // Получить время отборки записей 
                int period = Convert.ToInt32(ctlServerLogPeriod.Text, 10);

                lock (mpSettings.DBAccessor)
                {
                    // Запросить журнал из базы данных
                    TimeSpan ts = new TimeSpan(DateTime.Now.Ticks) - TimeSpan.FromMinutes(period);
                    string dtstr = DateTimeHelper.ToLogDate(new DateTime(ts.Ticks));
                    // Event codes 1300–1899; the conditions are written in a different order but
                    // are the same kinds: not deleted, local system, at or after the cutoff.
                    string filter = String.Format("{0}=0 and {1}>={2} and {1}<={3} and {4}={5} and {6}>='{7}'",
                        SyncConst.DelFlagField,
                        SyncConst.SysLog.EventCode, 1300, 1899,
                        SyncConst.SysLog.SystemID, mpSettings.LocalSystemID,
                        SyncConst.SysLog.EventTime, dtstr);
                    // SystemID is left out of the sort because the filter already limits every row
                    // to the local system; ties fall to descending Seq.
                    string sort = SyncConst.SysLog.EventTime + " DESC," +
                        SyncConst.SysLog.Seq + " DESC";
                    lock (ctlDataServerLog)
                    {
                        tblSrvLog = LoadSysLog(filter, sort);
                        ctlDataServerLog.DataSource = tblSrvLog;
                        if (tblSrvLog.Rows.Count > 0)
                        {
                            ctlDataServerLog.Focus();
                            ctlDataServerLog.CurrentRowIndex = 0;
                            ctlDataServerLog.Select(ctlDataServerLog.CurrentRowIndex);
                            ctlDataServerLog.CurrentCell = new DataGridCell(0, 0);
                        }
                    }
                }

                // Отобразить сообщения для текущего исходного элемента
                UpdateServerLogSelectedMessage();

            }
            catch (Exception ex)
            {
                Log.Write(ex, MPLogInfoHolder.GetLogInfo(LogEventCodes.DataServer.INTERNAL_ERROR));
                if (ex is MPDbException)
                {
                    SilentReconnectToLocalDB();
                }
                else
                {
                    MPMessage.ShowErrorEx(CultureStrings.UnknownError, ex);
                }
            }
        }

        #region Журнал синхронизации

        // Тип журнала
        enum SyncLogFilterType
        {
            /// <summary>
            /// Values are cast from the combo box's SelectedIndex, so member order must match the
            /// combo items: 0 data server, 1 filter, 2 all.
            /// </summary>
            DataServer,  // Действия сервера
            Filter,      // Фильтр
            All          // Все записи
        };

        // Запись, выбранная в списке
        private SyncLogFilterType CurrentSyncLogFilterType
        {
            get
            {
                // No range check: with no selection SelectedIndex is -1, which casts to an unnamed
                // value; UpdateSyncLog then takes its all-records branch and
                // UpdateDataSyncLogControls hides the filter fields.
                return (SyncLogFilterType)ctlSyncLogFilterType.SelectedIndex;
            }
        }

        // Обновить состояние элементов интерфейса для журнала синхронизации (в зависимости от типа журнала)
        private void UpdateDataSyncLogControls()
        {
            // Read once so that every visibility line below uses the same value; the filter fields
            // show only in Filter mode.
            SyncLogFilterType selSyncLogType = CurrentSyncLogFilterType;
            // Элементы фильтра
            lblDataSyncSArea.Visible = (selSyncLogType == SyncLogFilterType.Filter);
            ctlSyncSArea.Visible = (selSyncLogType == SyncLogFilterType.Filter);
            lblDataSyncSysID.Visible = (selSyncLogType == SyncLogFilterType.Filter);
            ctlSyncSystemID.Visible = (selSyncLogType == SyncLogFilterType.Filter);
            lblDataSyncDescription.Visible = (selSyncLogType == SyncLogFilterType.Filter);
            ctlSyncDescription.Visible = (selSyncLogType == SyncLogFilterType.Filter);
        }

        // Изменилось содержимое журнала синхронизации
        private void ctlSyncLogFilterType_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            // Обновить состояние элементов интерфейса для журнала синхронизации
            UpdateDataSyncLogControls();

            // Обновить журнал
            UpdateSyncLog();
        }

        // Обновить содержимое журнала синхронизации
        private void UpdateSyncLog()
        {
            // Same validation, locking and binding flow as UpdatePumpLog; only the filter string
            // depends on CurrentSyncLogFilterType.
            try
            {
                // Проверить корректность времени
                ctlSyncLogPeriod.Text = ctlSyncLogPeriod.Text.Trim();
                if (!StringHelper.IsNumeric(ctlSyncLogPeriod.Text))
                {
                    ctlSyncLogPeriod.Select(0, ctlSyncLogPeriod.Text.Length);
                    MPMessage.ShowWarning(CultureStrings.PeriodMustBeNumeric);
                    return;
                }

                // Получить время отборки записей 
                int period = Convert.ToInt32(ctlSyncLogPeriod.Text, 10);

                lock (mpSettings.DBAccessor)
                {
                    // Запросить журнал из базы данных
                    TimeSpan ts = new TimeSpan(DateTime.Now.Ticks) - TimeSpan.FromMinutes(period);
                    string dtstr = DateTimeHelper.ToLogDate(new DateTime(ts.Ticks));
                    // The empty starting value is replaced by one of the three branches below
                    // before it is used.
                    string filter = "";
                    if (CurrentSyncLogFilterType == SyncLogFilterType.DataServer)
                    {
                        // Data server mode: event codes 300–699 logged by the local system since
                        // the cutoff.
                        filter = String.Format("{0}=0 and {1}>={2} and {1}<={3} and {4}>='{5}' and {6}={7}",
                            SyncConst.DelFlagField,
                            SyncConst.SysLog.EventCode, 300, 699,
                            SyncConst.SysLog.EventTime, dtstr,
                            SyncConst.SysLog.SystemID, mpSettings.LocalSystemID);
                    }
                    else
                    {
                      // Filter mode requires numeric sales area and system ID boxes; if either
                      // fails, it warns and returns without touching the grid, even though the
                      // period check already passed.
                      if (CurrentSyncLogFilterType == SyncLogFilterType.Filter)
                      {
                        ctlSyncSArea.Text = ctlSyncSArea.Text.Trim();
                        ctlSyncSystemID.Text = ctlSyncSystemID.Text.Trim();
                        if (!StringHelper.IsNumeric(ctlSyncSArea.Text))
                        {
                          MPMessage.ShowWarning(CultureStrings.InvalidSyncLogSArea);
                          return;
                        }
                        if (!StringHelper.IsNumeric(ctlSyncSystemID.Text))
                        {
                          MPMessage.ShowWarning(CultureStrings.InvalidSyncLogSystemID);
                          return;
                        }
                        int sArea      = Convert.ToInt32(ctlSyncSArea.Text);
                        int systemID   = Convert.ToInt32(ctlSyncSystemID.Text);
                        string desc    = ctlSyncDescription.Text;
                        // An empty description becomes the LIKE wildcard %, which matches any
                        // event text; non-empty text is used as the pattern exactly as typed, so
                        // the user can add their own % wildcards.
                        if (desc == string.Empty)
                        {
                          desc = "%";
                        }
                        // Doubling single quotes keeps the text inside the N'...' literal: it's
                        // becomes it''s.
                        desc = desc.Replace("'", "''");
                        // Filter mode: same code range and cutoff, restricted to the typed system
                        // ID and sales area, with EventData matched by LIKE against a Unicode
                        // literal.
                        filter = String.Format("{0}=0 and {1}>={2} and {1}<={3} and {4}>='{5}' and {6}={7} and {8}={9} and {10} like N'{11}'",
                            SyncConst.DelFlagField,
                            SyncConst.SysLog.EventCode, 300, 699,
                            SyncConst.SysLog.EventTime, dtstr,
                            SyncConst.SysLog.SystemID, systemID,
                            SyncConst.SysLog.SAreaID, sArea,
                            SyncConst.SysLog.EventData, desc);
                      }
                      else
                      {
                        // All mode: code range 300–699 and the cutoff only, from every system and
                        // sales area.
                        filter = String.Format("{0}=0 and {1}>={2} and {1}<={3} and {4}>='{5}'",
                            SyncConst.DelFlagField,
                            SyncConst.SysLog.EventCode, 300, 699,
                            SyncConst.SysLog.EventTime, dtstr);
                      }
                    }
                    string sort = SyncConst.SysLog.EventTime + " DESC," +
                        SyncConst.SysLog.SystemID + "," +
                        SyncConst.SysLog.Seq + " DESC";
                    lock (ctlSyncLog)
                    {
                        tblSyncLog = LoadSysLog(filter, sort);
                        ctlSyncLog.DataSource = tblSyncLog;
                        if (tblSyncLog.Rows.Count > 0)
                        {
                            ctlSyncLog.Focus();
                            ctlSyncLog.CurrentRowIndex = 0;
                            ctlSyncLog.Select(ctlSyncLog.CurrentRowIndex);
                            ctlSyncLog.CurrentCell = new DataGridCell(0, 0);
                        }
                    }
                }

                // Отобразить сообщения для текущего исходного элемента
                UpdateSyncLogSelectedMessage();

            }
            catch (Exception ex)
            {
                // Same error handling as the other log refreshes.
                Log.Write(ex, MPLogInfoHolder.GetLogInfo(LogEventCodes.DataServer.INTERNAL_ERROR));
                if (ex is MPDbException)
                {
                    SilentReconnectToLocalDB();
                }
                else
                {
                    MPMessage.ShowErrorEx(CultureStrings.UnknownError, ex);
                }
            }
        }

        #endregion


        // Смена закладки
        private void tabControlMain_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Only acts when raised by a TabControl; it then refreshes whichever tab of
            // tabControlMain is selected.
            TabControl tabctl = sender as TabControl;
            if (tabctl == null) return;

            // The finally restores the default cursor even if the refresh throws; the refresh
            // methods catch their own exceptions, so normally it just ends the wait.
            try
            {
                // Установить курсор мыши
                Cursor.Current = Cursors.WaitCursor;

                // Обновить содержимое закладки
                RefreshLog();
            }
            finally
            {
                // Восстановить курсор
                Cursor.Current = Cursors.Default;
            }
        }

        // Обновить содержимое закладки с информацией
        private void RefreshLog()
        {
            // Tab indices are hard-coded: 0 is not refreshed here, and 1–4 map to the sync, pump,
            // pump workstation and server logs, so reordering the tabs means changing these cases.
            switch (tabControlMain.SelectedIndex)
            {
                case 1: // Sync
                    UpdateSyncLog();
                    break;
                case 2: // Pump
                    UpdatePumpLog();
                    break;
                case 3: // SAMgr Pump
                    UpdateSAMgrPumpLog();
                    break;
                case 4: // Server
                    UpdateServerLog();
                    break;
            }
        }
        // Изменился размер ячейки текстовой таблицей лога
        private void LogGridSizeChanged(object sender, System.EventArgs e)
        {
            // Скорректировать размер последней колонки DataGrid, так чтобы занять все отведённое под грид пространство
            DataGrid grid = (DataGrid)sender;
            // Dispatch is by the grid's Tag, which must hold the grid's name as a string; a Tag
            // that is not a string makes the cast throw, and a null or unknown Tag does nothing.
            if ((string)grid.Tag == "ctlCurClients") {
                LogClientsGridResize();
            }
            else if ((string)grid.Tag == "ctlSyncLog") {
                LogSyncGridResize();
            } else if ((string)grid.Tag == "ctlPumpLog") {
                LogPumpGridResize();
            } else if ((string)grid.Tag == "ctlSAMgrPumpLog") {
                LogSAMgrPumpGridResize();
            } else if ((string)grid.Tag == "ctlDataServerLog") {
                LogServerGridResize();
            }
        }

        // Изменилось размер грида журнала синхронизации
        private void LogSyncGridResize() {
            // Sums the widths of all column styles in the first table style, then grows or shrinks
            // column 3 by the gap so that the columns total the grid width minus 20. Example: grid
            // 900 and columns 850 give column 3 an extra 30, for a total of 880.
            int w = 0;
            foreach (DataGridColumnStyle cs in ctlSyncLog.TableStyles[0].GridColumnStyles) {
                w += cs.Width;
            }
            // Needs TableStyles[0] with at least four columns; a smaller grid gives a negative gap
            // and narrows the column.
            ctlSyncLog.TableStyles[0].GridColumnStyles[3].Width += ctlSyncLog.Width - w - 20;
        }

        // Изменился размер грида журнала пост-контроллеров
        private void LogPumpGridResize() {
            // Same as LogSyncGridResize, but column 1 absorbs the difference.
            int w = 0;
            foreach (DataGridColumnStyle cs in ctlPumpLog.TableStyles[0].GridColumnStyles) {
                w += cs.Width;
            }
            ctlPumpLog.TableStyles[0].GridColumnStyles[1].Width += ctlPumpLog.Width - w - 20;
        }

        // Изменился размер грида журнала арм пост-контроллеров
        private void LogSAMgrPumpGridResize() {
            // Same pattern as the pump grid, with column 1 absorbing the difference.
            int w = 0;
            foreach (DataGridColumnStyle cs in ctlSAMgrPumpLog.TableStyles[0].GridColumnStyles) {
                w += cs.Width;
            }
            ctlSAMgrPumpLog.TableStyles[0].GridColumnStyles[1].Width += ctlSAMgrPumpLog.Width - w - 20;
        }

        // Изменился размер грида серверного журнала
        private void LogServerGridResize() {
            // Same pattern again; column 1 of the server log grid absorbs the difference.
            int w = 0;
            foreach (DataGridColumnStyle cs in ctlDataServerLog.TableStyles[0].GridColumnStyles) {
                w += cs.Width;
            }
            ctlDataServerLog.TableStyles[0].GridColumnStyles[1].Width += ctlDataServerLog.Width - w - 20;
        }

        // Изменился размер грида подключенных касс
        private void LogClientsGridResize() {
            // Same pattern; column 4 of the connected-clients grid absorbs the difference, so that
            // grid needs at least five column styles.
            int w = 0;
            foreach (DataGridColumnStyle cs in ctlCurClients.TableStyles[0].GridColumnStyles) {
                w += cs.Width;
            }
            ctlCurClients.TableStyles[0].GridColumnStyles[4].Width += ctlCurClients.Width - w - 20;
        }

        // Обновить журнал синхронизации
        private void btnUpdateLogSync_Click(object sender, System.EventArgs e)
        {
            // The wait cursor shows while the sync log is queried, and the finally restores it.
            try
            {
                // Установить курсор мыши
                Cursor.Current = Cursors.WaitCursor;

                UpdateSyncLog();
            }
            finally
            {
                // Восстановить курсор
                Cursor.Current = Cursors.Default;
            }
        }

        // Обновить журнал ТРК
        private void btnUpdateLogPump_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Установить курсор мыши
                Cursor.Current = Cursors.WaitCursor;

                UpdatePumpLog();
            }
            finally
            {
                // Восстановить курсор
                Cursor.Current = Cursors.Default;
            }
        }

        // Обновить журнал АРМ ТРК
        private void btnUpdateLogSAMgrPump_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Установить курсор мыши
                Cursor.Current = Cursors.WaitCursor;

                UpdateSAMgrPumpLog();
            }
            finally
            {
                // Восстановить курсор
                Cursor.Current = Cursors.Default;
            }
        }

        // Обновить журнал сервера данных
        private void btnUpdateLogServer_Click(object sender, System.EventArgs e)
        {
            // Unlike the other refresh buttons, this one calls the refresh without switching to
            // the wait cursor.
            UpdateServerLog();
        }

        // Сервер-клиент блокирован/разблокирован
        private void ctlServer2ClientBlocked_CheckStateChanged(object sender, System.EventArgs e)
        {
            // Each toggle is written to mpSettings and saved immediately, so no separate save step
            // is needed.
            mpSettings.Server2ClientSyncBlocked = ctlServer2ClientBlocked.Checked;
            mpSettings.SaveSettings();
        }

        // Клиент-сервер блокирован/разблокирован
        private void ctlClient2ServerBlocked_CheckStateChanged(object sender, System.EventArgs e)
        {
            // Same immediate save, for the client-to-server direction.
            mpSettings.Client2ServerSyncBlocked = ctlClient2ServerBlocked.Checked;
            mpSettings.SaveSettings();
        }

        // Касса заблокирована/разблокирована
        private void ctlClientWorkBlocked_Click(object sender, System.EventArgs e)
        {
            // Both block controls share OnBlockChanged, which reads both controls, so either
            // change stores the combined state.
            OnBlockChanged();
        }

        // Касса блокирована/разблокирована
        private void ctlClientSyncBlocked_Click(object sender, System.EventArgs e)
        {
            OnBlockChanged();
        }

        /// <summary>
        /// Writes the state of both block controls for the client selected in ctlCurClients to the
        /// blocked-clients table, then broadcasts the full block list.
        /// </summary>
        private void OnBlockChanged()
        {
            try
            {   
                // Проверка допустимости изменения блокировки
                if (ctlCurClients.CurrentRowIndex < 0)
                {
                    // This return comes before the wait cursor is set; the later returns are
                    // inside the try, so the finally resets the cursor for them.
                    return;
                }
                
                Cursor.Current = Cursors.WaitCursor;

                // Получить активную строк таблицы
                CurrencyManager cm;
                // The CurrencyManager for the grid's DataSource and DataMember gives the
                // DataRowView at the grid's current position, which is the row as shown in the
                // bound view.
                cm = (CurrencyManager)this.BindingContext[ctlCurClients.DataSource,
                    ctlCurClients.DataMember];
                if (cm.Position < 0)
                {
                  return;
                }
                DataRowView selRow = cm.Current as DataRowView;
                if (selRow == null)
                {
                  return;
                }
                // Получить ключ локального сервера
                int clientID    = (int)selRow[SyncConst.ClientInfo.SystemID];
                string sArea    = (string)selRow[SyncConst.ClientInfo.SalesArea];
                string clientNm = (string)selRow[SyncConst.ClientInfo.SystemName];

                // The sales area text goes into the filter without quotes, so it is compared as a
                // number. Example: client 12 in area 3 gives ClientID=12 and SAreaID=3.
                string filter = String.Format("{0}={1} and {2}={3}",
                    SyncConst.DataSyncBlockedClnt2.ClientID, clientID,
                    SyncConst.DataSyncBlockedClnt2.SAreaID, sArea);

                // Обновить
                // Запросить состояние касс (актуальное состояние из БД)
                lock (mpSettings.DBAccessor)
                {
                    // Both unchecked means no block, so the client's row is deleted rather than
                    // stored with an empty block type.
                    if (!ctlClientWorkBlocked.Checked && !ctlClientSyncBlocked.Checked)
                    {
                        // Удалить запись о блокировке
                        mpSettings.DBAccessor.ClearDir(SyncConst.DataSyncBlockedClnt2.TableName, filter);
                    }
                    else
                    {
                        // Установить блокировку для работы
                        BlockType blockType = BlockType.UNDEFINED;
                        // Flags combine: both checked gives WORK | SYNC, which BlockTypeToString
                        // turns into the stored text.
                        if (ctlClientWorkBlocked.Checked)
                        {
                            blockType |= BlockType.WORK;
                        }
                        // Установить блокировку для синхронизации
                        if (ctlClientSyncBlocked.Checked)
                        {
                            blockType |= BlockType.SYNC;
                        }

                        // Извлечь строку 
                        DataTable tbl = mpSettings.DBAccessor.GetDir(SyncConst.DataSyncBlockedClnt2.TableName, filter, "", "", false);
                        DataRow dataRow = null;
                        // NewRow does not attach the row, so Rows.Count stays 0 and the same test
                        // further down still knows to add it.
                        if (tbl.Rows.Count == 0)
                        {
                            dataRow = tbl.NewRow();
                        }
                        else
                        {
                            dataRow = tbl.Rows[0];
                        }
                        // Set the values.
                        dataRow[SyncConst.DataSyncBlockedClnt2.ClientID] = clientID;
                        // SAreaID is stored as an int; a sales area that is not numeric throws
                        // here and ends in the catch.
                        dataRow[SyncConst.DataSyncBlockedClnt2.SAreaID] = Convert.ToInt32(sArea);
                        dataRow[SyncConst.DataSyncBlockedClnt2.ClientName] = clientNm;
                        dataRow[SyncConst.DataSyncBlockedClnt2.BlockType] = ParamParser.BlockTypeToString(blockType);

                        // Update the database.
                        if (tbl.Rows.Count == 0)
                        {
                          tbl.Rows.Add(dataRow);
                        }
                        // UpdateDir writes the edited or added row back to the database table.
                        mpSettings.DBAccessor.UpdateDir(tbl);
                    }
                    
                    // Разослать всем
                    Hashtable pars = new Hashtable();
                    // The broadcast carries every blocked client, not only this one, read back
                    // from the table just written. GetBlockedClientsList takes the accessor lock
                    // again, and Monitor locks can be re-entered by the same thread, so this
                    // nesting does not block.
                    pars[SyncCommands.DATA_BLOCKED_CLIENTS] = GetBlockedClientsList();
                    // The broadcast is also posted after a delete, so receivers get a list that no
                    // longer contains the client.
                    syncManager.PostCommand(QuaneRen.MP2003.SyncService.MPSyncManager.SyncManager.SyncCommandType.SERVER_BROADCAST, pars);
                }

            }
            catch (Exception ex)
            {
                // The error is logged, and a database error triggers a reconnect; other errors
                // show no message.
                Log.Write(ex, MPLogInfoHolder.GetLogInfo(LogEventCodes.DataServer.INTERNAL_ERROR));
                if (ex is MPDbException)
                {
                    SilentReconnectToLocalDB();
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Builds one ClientBlockType for each row of the blocked-clients table; an empty table
        /// gives an empty list.
        /// </summary>
        private ArrayList GetBlockedClientsList()
        {
            // Получить список блокировок касс из базы
            ArrayList res = new ArrayList();
            lock (mpSettings.DBAccessor)
            {
                DataTable tblBlocked = mpSettings.DBAccessor.GetDir(SyncConst.DataSyncBlockedClnt2.TableName);
                foreach (DataRow blRow in tblBlocked.Rows)
                {
                    // This is a value type whose two fields are assigned before Add boxes a copy
                    // of it into the list.
                    ClientBlockType cBlockType;
                    // Client ID is converted to int and sales area to string, the forms used to
                    // build the ClientKey.
                    int clientID     = Convert.ToInt32(blRow[SyncConst.DataSyncBlockedClnt2.ClientID]);
                    string sArea     = Convert.ToString(blRow[SyncConst.DataSyncBlockedClnt2.SAreaID]);
                    cBlockType.clientKey = new ClientKey(clientID, sArea);
                    // Block type text is parsed back into BlockType flags; the cast requires the
                    // column value to be a string.
                    cBlockType.blockType = ParamParser.StringToBlockType((string)blRow[SyncConst.DataSyncBlockedClnt2.BlockType]);
                    res.Add(cBlockType);
                }
            }
            return res;
        }

        // Список клиентов обновлён
        private void OnClientsListUpdate()
        {
            try
            {
			    // The client grid is only maintained while syncManager is running; otherwise
			    // tblClients is left unchanged.
			    if (!syncManager.IsRunning)
				{
					// Обработка только для основного сервера данных
					return;
				}
                // During a reconnect the list is left as it is.
                if (reconnectForm.IsRunning)
                {
                  // Не обновлять список клиентов, если переключаемся
                  return;
                }
                // Получить список подключённых клиентов
                // Обновить данные о подключённых клиентах
                IMPClientsList srvClientsList = syncManager.ClientsList;
                // The casts below expect a Hashtable keyed by ClientKey with MPClientsInfo values.
                Hashtable clientsList = srvClientsList.ClientsList;

                // Получить список блокировок касс из базы
                DataTable tblBlocked;
                lock (mpSettings.DBAccessor)
                {
                    // The block table is read once under the accessor lock; rows are looked up in
                    // it later without the lock.
                    tblBlocked = mpSettings.DBAccessor.GetDir(SyncConst.DataSyncBlockedClnt2.TableName);
                }

                // Удалить клиентов, которых больше нет
                {
                    // Rows whose client is no longer in the live list are deleted. Rows from
                    // earlier runs were accepted by AcceptChanges, so Delete only marks them and
                    // the loop index stays valid; AcceptChanges at the end removes them.
                    for (int i = 0; i < tblClients.Rows.Count; ++i)
                    {
                        DataRow dr = tblClients.Rows[i];

                        ClientKey clientKey = new ClientKey(
                            (int)dr[SyncConst.ClientInfo.SystemID],
                            (string)dr[SyncConst.ClientInfo.SalesArea]);

                        // ContainsKey compares a newly built key with the table's keys, so
                        // matching depends on how ClientKey defines equality and hashing.
                        if (!clientsList.ContainsKey(clientKey))
                        {
                            dr.Delete();
                        }
                    }
                }

                // Mono's DataGrid stops taking clicks if its list gets a first row while it is bound.
                bool rebindGrid = tblClients.DefaultView.Count == 0;
                // The grid is detached while its view is empty and rebound once rows are added,
                // which applies the workaround described above; rows marked deleted do not count
                // in DefaultView.
                if (rebindGrid) ctlCurClients.DataSource = null;
                // Добавить новых клиентов
                {
                    foreach (DictionaryEntry de in clientsList)
                    {
                        ClientKey clientKey = (ClientKey)de.Key;
                        // Lookup by primary key (client ID, sales area as int) decides whether an
                        // existing row is updated or a new one is created.
                        DataRow dr = tblClients.Rows.Find(new object[] { clientKey.ClientID, Convert.ToInt32(clientKey.SAreaID) });
                        bool rowExits = (dr != null);
                        if (dr == null)
                        {
                            dr = tblClients.NewRow();
                        }

                        MPClientsInfo rec = (MPClientsInfo)de.Value;

                        // The field changes are grouped between BeginEdit and EndEdit so that the
                        // row commits them as one edit.
                        dr.BeginEdit();

                        dr[SyncConst.ClientInfo.SalesArea] = (string)rec.clientInfo[SyncConst.ClientInfo.SalesArea];
                        dr[SyncConst.ClientInfo.SalesAreaRequest] = (string)rec.clientInfo[SyncConst.ClientInfo.SalesAreaRequest];
                        dr[SyncConst.ClientInfo.SystemID] = rec.clientID;
                        dr[SyncConst.ClientInfo.SystemName] = (string)rec.clientInfo[SyncConst.ClientInfo.SystemName];
                        dr[SyncConst.ClientInfo.CashierName] = (string)rec.clientInfo[SyncConst.ClientInfo.CashierName];
                        dr[SyncConst.ClientInfo.StatusText] = (string)rec.clientInfo[SyncConst.ClientInfo.StatusText];
                        // Both block flags are reset first, so a block removed from the table is
                        // cleared on the next update.
                        dr[SyncConst.ClientInfo.Locked] = false;
                        dr[SyncConst.ClientInfo.SyncBlocked] = false;

                        // Заблокировать клиента, если необходимо
                        DataRow blockRow = tblBlocked.Rows.Find(new object[] { clientKey.ClientID, Convert.ToInt32(clientKey.SAreaID) });
                        if (blockRow != null)
                        {
                            // Example: a block type parsed as WORK only sets Locked and leaves
                            // SyncBlocked false; WORK | SYNC sets both.
                            BlockType blockType = ParamParser.StringToBlockType((string)blockRow[SyncConst.DataSyncBlockedClnt2.BlockType]);
                            if ((blockType & BlockType.WORK) == BlockType.WORK)
                            {
                                dr[SyncConst.ClientInfo.Locked] = true;
                            }
                            if ((blockType & BlockType.SYNC) == BlockType.SYNC)
                            {
                                dr[SyncConst.ClientInfo.SyncBlocked] = true;
                            }
                        }
                        dr.EndEdit();

                        // New rows are attached only after all their fields are set.
                        if (!rowExits)
                        {
                          tblClients.Rows.Add(dr);
                        }
                    }
                }
                if (rebindGrid) ctlCurClients.DataSource = tblClients;
                // The block controls are enabled only while the grid has at least one visible
                // client.
                if (tblClients.DefaultView.Count == 0)
                {
                    ctlClientWorkBlocked.Enabled = false;
                    ctlClientSyncBlocked.Enabled = false;
                }
                else
                {
                    ctlClientWorkBlocked.Enabled = true;
                    ctlClientSyncBlocked.Enabled = true;
                }

                // Committing the changes removes the rows marked deleted, so the count shown below
                // covers only the live clients.
                tblClients.AcceptChanges();
                ctlNumClientsConnected.Text = tblClients.Rows.Count.ToString();

            }
            catch (Exception ex)
            {
                // While reconnecting, the error is logged without an event code; otherwise it is
                // logged as an internal error.
                if (reconnectForm.IsRunning)
                {
                    // Записать ошибку без кода события
                    Log.Write(ex, this);
                }
                else
                {
                    Log.Write(ex, MPLogInfoHolder.GetLogInfo(LogEventCodes.DataServer.INTERNAL_ERROR));
                }
                // A database error triggers a silent reconnect; any other error is passed to
                // NotifyService.
                if (ex is MPDbException)
                {
                    SilentReconnectToLocalDB();
                }
                else
                {
                    NotifyService.AddMessage(ex);
                }
                // The exception is rethrown after handling, so the caller of OnClientsListUpdate
                // also sees it.
                throw;
            }
        }

    }
}
