using System;
using System.Collections;
using System.Data;
using QuaneRen.Globals;
using QuaneRen.MP2003.DataProviders;
using QuaneRen.MP2003.Globals;

namespace QuaneRen.MP2003.DBManager.Cleaner
{
    public class CleanerErrorEventArgs : EventArgs
    {
        private readonly string errorMsg;

        public CleanerErrorEventArgs(string errorMsg)
        {
            this.errorMsg = errorMsg;
        }

        public string ErrorMsg
        {
            get { return errorMsg; }
        }
    }

    /// <summary>
    /// Deletes the old records of the local base, one statement per table: the SysLog entries
    /// older than the log period, every row of the forced directories older than the sales period,
    /// and the rows marked deleted (DelFlag = 1) of the DataSyncDirs tables older than the
    /// postponed period. A table is dated by LastModified, or by EventTime (SysLog) without it; a
    /// table with neither is left alone. Abort stops the run before the next statement.
    /// </summary>
    public class DBCleaner
    {
        private const string LastModifiedField = "LastModified";

        private readonly RoleType role;
        private volatile bool aborted;
        private volatile string currentTable = "";
        private volatile int stepCount;
        private volatile int step;

        public DBCleaner(RoleType role)
        {
            this.role = role;
        }

        /// <summary>The table being cleaned; empty before the first.</summary>
        public string CurrentTable
        {
            get { return currentTable; }
        }

        /// <summary>The number of tables of the run (known once it has started).</summary>
        public int StepCount
        {
            get { return stepCount; }
        }

        /// <summary>The number of tables done.</summary>
        public int Step
        {
            get { return step; }
        }

        /// <summary>Clears the progress and the abort request, before a run.</summary>
        public void Reset()
        {
            aborted = false;
            currentTable = "";
            stepCount = 0;
            step = 0;
        }

        public void Abort()
        {
            aborted = true;
        }

        /// <summary>
        /// Runs the cleaning on the open base (an MPBaseMediator); false when it was aborted.
        /// </summary>
        public bool Clean(int logDays, int salesDays, int postponedDays, IMPDataBase db, ArrayList forcedDirs)
        {
            MPBaseMediator mediator = (MPBaseMediator)db;
            DateTime now = DateTime.Now;
            Log.Write(string.Format("Очистка старых записей базы начата ({0})", role), Log.MessageType.Info,
                MPLogInfoHolder.GetLogInfo(LogEventCodes.DataServer.Info));

            ArrayList steps = new ArrayList();
            steps.Add(new object[] { SyncConst.SysLog.TableName, now.AddDays(-logDays), "" });
            foreach (string dir in forcedDirs)
                steps.Add(new object[] { dir, now.AddDays(-salesDays), "" });
            foreach (DataRow row in db.GetDir(SyncConst.DataSyncDirs.TableName).Rows)
                steps.Add(new object[] { (string)row[SyncConst.DataSyncDirs.DirName], now.AddDays(-postponedDays), SyncConst.DelFlagField + " = 1" });
            stepCount = steps.Count;

            int deleted = 0;
            foreach (object[] item in steps)
            {
                if (aborted)
                {
                    Log.Write(string.Format("Очистка старых записей базы прервана, удалено записей: {0}", deleted), Log.MessageType.Info,
                        MPLogInfoHolder.GetLogInfo(LogEventCodes.DataServer.Info));
                    return false;
                }
                currentTable = (string)item[0];
                deleted += Delete(mediator, (string)item[0], (DateTime)item[1], (string)item[2]);
                step++;
            }
            Log.Write(string.Format("Очистка старых записей базы завершена, удалено записей: {0}", deleted), Log.MessageType.Info,
                MPLogInfoHolder.GetLogInfo(LogEventCodes.DataServer.Info));
            return true;
        }

        private static int Delete(MPBaseMediator db, string table, DateTime limit, string filter)
        {
            DataColumnCollection columns = db.GetDir(table, "1=0", "", "", false).Columns;
            if (filter.Length > 0 && !columns.Contains(SyncConst.DelFlagField)) return 0;
            if (columns.Contains(LastModifiedField)) return db.DeleteOlder(table, LastModifiedField, limit, filter);
            if (columns.Contains(SyncConst.SysLog.EventTime))
                return db.DeleteOlder(table, SyncConst.SysLog.EventTime, DateTimeHelper.ToLogDate(limit), filter);
            return 0;
        }
    }
}
