/*
 * Only log entries that carry an MPLogInfo are stored: each becomes one SysLog row, built as a
 * Hashtable keyed by column name, and any other entry is dropped without a trace. All writes go
 * through one mediator. It is opened lazily by the first write and closed after any failed write,
 * so the next write opens it again.
 */
using System;
using System.Collections;
using QuaneRen.Globals;
using QuaneRen.MP2003.DataProviders;
using QuaneRen.MP2003.Globals;

namespace QuaneRen.MP2003.MPLog
{
    /// <summary>
    /// Stores the log entries that carry an MPLogInfo as SysLog rows of the local base, on a
    /// connection of its own.
    /// </summary>
    public class MPDatabaseLog : ILogWriter
    {
        private readonly MPBaseMediator db = new MPBaseMediator();

        public void Write(DateTime time, Log.MessageType type, string text, MPLogInfo info)
        {
            if (info == null) return;
            Hashtable row = new Hashtable();
            row[SyncConst.SysLog.EventTime] = DateTimeHelper.ToLogDate(time);
            row[SyncConst.SysLog.EventCode] = info.EventCode;
            row[SyncConst.SysLog.SystemID] = info.SystemID;
            row[SyncConst.SysLog.SAreaID] = info.SAreaID;
            row[SyncConst.SysLog.EventData] = text;
            row["SysType"] = (int)info.SysType;
            row[SyncConst.DelFlagField] = 0;
            // The lock keeps the open check and the insert together, because all callers share one
            // connection.
            lock (db)
            {
                try
                {
                    if (!db.IsOpened()) db.Open(null);
                    db.Insert(SyncConst.SysLog.TableName, row);
                }
                catch (Exception)
                {
                    db.Close();
                    throw;
                }
            }
        }
    }
}
