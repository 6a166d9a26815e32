/*
 * Holds the string keys used for the settings file, for the connection parameter tables and for
 * the sync service's start parameters, plus the update script's path and the sales-area code
 * delimiter. GetSAreaQueries pairs each directory that depends on sales areas with an SQL template
 * whose {0} the caller fills with a list of area codes. Each string key's value is the same text
 * as its identifier.
 */
using System.Collections;
using System.IO;

namespace QuaneRen.MP2003.Globals
{
    /// <summary>
    /// Names of the settings-file parameters, of the connection parameters and of the start
    /// parameters handed to the sync service.
    /// </summary>
    public static class DBConst
    {
        // The local base in the settings file, and the keys of a connection's parameter table.
        public const string dbType = "dbType";
        /// <summary>
        /// These keys, with dbType, name the entries of the table passed to IMPDataBase.Open; a
        /// null table there opens the local base of the settings file instead.
        /// </summary>
        public const string srvLocation = "srvLocation";
        public const string dbName = "dbName";
        public const string login = "login";
        public const string psw = "psw";
        public const string waitBeforeConnect = "waitBeforeConnect";
        public const string maxPoolSize = "maxPoolSize";
        public const string fullConnection = "fullConnection";

        /// <summary>The update script beside the program's assembly.</summary>
        public static readonly string UpdateScriptFileName =
            Path.Combine(Path.GetDirectoryName(typeof(DBConst).Assembly.Location), "DataServer.upd");

        /// <summary>Separates the codes of a list of sales areas.</summary>
        public const char SAreaDelimiter = ',';

        // The sync service.
        public const string SyncPort = "SyncPort";
        /// <summary>
        /// The keys are plain strings, and a default Hashtable compares them case-sensitively, so a
        /// lookup must use this exact spelling.
        /// </summary>
        public const string ScheduledSyncPort = "ScheduledSyncPort";
        public const string SyncChannelType = "SyncChannelType";
        public const string ClientsSyncType = "ClientsSyncType";
        public const string SyncScheduleClients = "SyncScheduleClients";
        public const string SyncUsePeriod = "SyncUsePeriod";
        public const string SyncPeriod = "SyncPeriod";
        public const string SyncSchedule = "SyncSchedule";
        public const string SyncUseStat = "SyncUseStat";
        public const string SyncMaxConn = "SyncMaxConn";
        public const string IsSmallEditionMode = "IsSmallEditionMode";
        public const string IgnoreChannelCreation = "IgnoreChannelCreation";

        // The pump, the sales-area manager, processing and its requests.
        public const string MaskFileName = "MaskFileName";
        public const string PumpUpdateType = "PumpUpdateType";
        public const string PumpPingTime = "PumpPingTime";
        public const string PacketSize = "PacketSize";
        public const string BinaryPacketSize = "BinaryPacketSize";
        public const string PumpErrorTime = "PumpErrorTime";
        public const string PumpExportType = "PumpExportType";
        public const string PumpChannelType = "PumpChannelType";
        public const string SystemName = "SystemName";
        public const string PumpReplyTimeout = "PumpReplyTimeout";
        public const string PumpServerLocation = "PumpServerLocation";
        public const string SalesArea = "SalesArea";
        public const string PumpNumReconnect = "PumpNumReconnect";
        public const string PumpPacketsInterval = "PumpPacketsInterval";
        public const string PumpDirMaxPackets = "PumpDirMaxPackets";
        public const string PumpSendOnlySales = "PumpSendOnlySales";
        public const string PumpIsScheduled = "PumpIsScheduled";
        /// <summary>
        /// Inside DBConst the simple names RoleType and SystemType resolve to these constants, so
        /// code in this class that means the types of those names must qualify them.
        /// </summary>
        public const string RoleType = "RoleType";
        public const string SystemType = "SystemType";
        public const string PumpCycleSrvDisconnect = "PumpCycleSrvDisconnect";
        public const string NotifyPort = "NotifyPort";
        public const string UseSAreaMgr = "UseSAreaMgr";
        public const string PumpLicConnections = "PumpLicConnections";
        public const string UseLoyaltyIntegration = "UseLoyaltyIntegration";
        public const string IsSyncLockRealization = "IsSyncLockRealization";
        public const string IsSyncLockNewData = "IsSyncLockNewData";
        public const string PumpCompressProviderID = "PumpCompressProviderID";
        public const string PumpSysLogSendType = "PumpSysLogSendType";
        public const string PumpSuspendAtStart = "PumpSuspendAtStart";
        public const string PumpCycleSuspend = "PumpCycleSuspend";
        public const string ProcessingDataProcessPeriod = "ProcessingDataProcessPeriod";
        public const string ProcessingDirMaxPackets = "ProcessingDirMaxPackets";
        public const string ProcessingGoodsRefundPeriod = "ProcessingGoodsRefundPeriod";
        public const string SAMRequestDataProcessPeriod = "SAMRequestDataProcessPeriod";

        /// <summary>
        /// The directories whose content depends on the sales areas served, each with the query
        /// that selects its rows for a list of sales areas ({0}).
        /// </summary>
        public static Hashtable GetSAreaQueries()
        {
            // A new table is built on each call, so a caller may change the returned one without
            // affecting later calls.
            Hashtable queries = new Hashtable();
            // The template is meant for string.Format, for example: with codes 3 and 7 joined by
            // SAreaDelimiter into "3,7", the text becomes "select * from Sales where SAreaID in
            // (3,7)".
            queries["Sales"] = "select * from Sales where SAreaID in ({0})";
            // The key comes from the SyncConst table name, but the table named in the query is
            // literal text, so changing one does not change the other.
            queries[SyncConst.SalesBonus.TableName] = "select * from SalesBonus where SAreaID in ({0})";
            queries[SyncConst.AvansRec.TableName] = "select * from AvansRec where SAreaID in ({0})";
            return queries;
        }
    }
}
