/*
 * Collects the string names the program uses in its own database: one nested class per table, with
 * its TableName and columns, and, for the key/value configuration tables, the key strings that
 * rows are stored under. These strings are data in existing databases, so changing one makes rows
 * written under the old name unreachable, while renaming a C# constant alone is harmless.
 */
namespace QuaneRen.MP2003.Globals
{
    /// <summary>
    /// Table and column names of the local database, and the configuration keys stored in it.
    /// </summary>
    public static class SyncConst
    {
        /// <summary>
        /// Column names defined outside any table class; UpdateNumField and DataSyncDirs.UpdateNum
        /// hold the same string, so either constant names that column.
        /// </summary>
        public const string DelFlagField = "DelFlag";
        public const string UpdateNumField = "UpdateNum";

        /// <summary>The profile the user may edit (sync and pump).</summary>
        public const int UserSyncProfileID = 2;

        public static class DataSrvConfig
        {
            /// <summary>
            /// Key and Value name the table's two columns; every constant from AppName down is a
            /// key string equal to its own identifier, not a column.
            /// </summary>
            public const string TableName = "DataSrvCfg";
            public const string Key = "CfgKey";
            public const string Value = "CfgValue";

            public const string AppName = "AppName";
            public const string SysID = "SysID";
            public const string Server2ClientBlocked = "Server2ClientBlocked";
            public const string Client2ServerBlocked = "Client2ServerBlocked";
            public const string FileLogSize = "FileLogSize";
            public const string ArcPartitionSize = "ArcPartitionSize";
            public const string DataSyncUseStat = "DataSyncUseStat";
            public const string ArcLastOperTime = "ArcLastOperTime";
            public const string ArcDayStartFrom = "ArcDayStartFrom";
            public const string ArcStartAtTime = "ArcStartAtTime";
            public const string ArcStartAtDay = "ArcStartAtDay";
            public const string ArcPeriodType = "ArcPeriodType";
            public const string ArcPeriodVal = "ArcPeriodVal";
            public const string ArcBeforeDel = "ArcBeforeDel";
            public const string ArcPath = "ArcPath";
            public const string ArcName = "ArcName";
            /// <summary>
            /// These two keys carry names that end like the ProfileID column of the sync and pump
            /// configuration tables.
            /// </summary>
            public const string DataPumpProfileID = "DataPumpProfileID";
            public const string DataSyncProfileID = "DataSyncProfileID";
            public const string SyncStartType = "SyncStartType";
            public const string ClientsSyncType = "ClientsSyncType";
            public const string ClientsSyncSchedule = "ClientsSyncSchedule";
            public const string ClientUseSyncPeriod = "ClientUseSyncPeriod";
            public const string ClientSyncPeriod = "ClientSyncPeriod";
            public const string SyncPort = "SyncPort";
            public const string ScheduleSyncPort = "ScheduleSyncPort";
            public const string SysLogSendType = "SysLogSendType";
            public const string NotifyPort = "NotifyPort";
            public const string PumpSourceType = "PumpSourceType";
            public const string PumpChannelType = "PumpChannelType";
            public const string PumpDSLocation = "PumpDSLocation";
            public const string PumpDBServerLocation = "PumpDBServerLocation";
            public const string PumpDBName = "PumpDBName";
            public const string PumpDBLogin = "PumpDBLogin";
            public const string PumpDBPsw = "PumpDBPsw";
            public const string PumpDBConnectionString = "PumpDBConnectionString";
            public const string PumpMask = "PumpMask";
            public const string PumpDirUpdateType = "PumpDirUpdateType";
            public const string PumpExportType = "PumpExportType";
            public const string LockPassword = "LockPassword";
            public const string MaxDBConn = "MaxDBConn";
            public const string SyncFlags = "SyncFlags";
            public const string ClearIgnoredDirs = "ClearIgnoredDirs";
            public const string LogClearDays = "LogClearDays";
            public const string PostPonedRecClearDays = "PostPonedRecClearDays";
            public const string SalesClearDays = "SalesClearDays";
            public const string SmtpSrv = "SmtpSrv";
            public const string EmailTo = "EmailTo";
            public const string EmailFrom = "EmailFrom";
            public const string EmailMessageRepeatTime = "EmailMessageRepeatTime";
            public const string SAreaMgrSourceType = "SAreaMgrSourceType";
            public const string SAreaMgrDBServerLocation = "SAreaMgrDBServerLocation";
            public const string SAreaMgrDBName = "SAreaMgrDBName";
            public const string SAreaMgrDBLogin = "SAreaMgrDBLogin";
            public const string SAreaMgrDBPsw = "SAreaMgrDBPsw";
            public const string UseWebGate = "UseWebGate";
            public const string WebGatePort = "WebGatePort";
            public const string UsePumpChannelCompress = "UsePumpChannelCompress";
            public const string IsLockSendRealization = "IsLockSendRealization";
            public const string IsLockSendNewData = "IsLockSendNewData";
            public const string UseLoyaltyIntegration = "UseLoyaltyIntegration";
            public const string GoodsRefundPeriod = "GoodsRefundPeriod";
        }

        /// <summary>
        /// Uses the same CfgKey and CfgValue column names as DataSrvCfg, so a routine that reads
        /// key and value by these names fits both tables; Description and ProfileID are extra
        /// columns.
        /// </summary>
        public static class DataSyncServerConfig
        {
            public const string TableName = "DataSyncServerCfg";
            public const string Key = "CfgKey";
            public const string Value = "CfgValue";
            public const string Description = "Description";
            /// <summary>
            /// The same column name as in SyncProfile and PumpProfile; UserSyncProfileID above is a
            /// ProfileID value.
            /// </summary>
            public const string ProfileID = "ProfileID";

            /// <summary>
            /// PingTime, ReplyTimeout, ErrorBlockingTime and DataQuant are also keys of DataPumpCfg
            /// under the same strings, and each table's rows hold their own values for them.
            /// </summary>
            public const string PingTime = "PingTime";
            public const string ReplyTimeout = "ReplyTimeout";
            public const string ErrorBlockingTime = "ErrorBlockingTime";
            public const string TimeDelta = "TimeDelta";
            public const string DataQuant = "DataQuant";
            public const string DataQuantBinary = "DataQuantBinary";
        }

        /// <summary>
        /// Has the same five columns as DataSyncServerCfg; NumReconnect and PacketsInterval are
        /// keys found only here, and DirMaxPackets also appears in ProcessingPumpCfg.
        /// </summary>
        public static class DataPumpConfig
        {
            public const string TableName = "DataPumpCfg";
            public const string Key = "CfgKey";
            public const string Value = "CfgValue";
            public const string Description = "Description";
            public const string ProfileID = "ProfileID";

            public const string PingTime = "PingTime";
            public const string DataQuant = "DataQuant";
            public const string DataQuantBinary = "DataQuantBinary";
            public const string ReplyTimeout = "ReplyTimeout";
            public const string ErrorBlockingTime = "ErrorBlockingTime";
            public const string NumReconnect = "NumReconnect";
            public const string PacketsInterval = "PacketsInterval";
            public const string DirMaxPackets = "DirMaxPackets";
        }

        /// <summary>
        /// Carries no ProfileID column, unlike the sync and pump configuration tables.
        /// </summary>
        public static class SAreaMgrPumpConfig
        {
            public const string TableName = "SAreaMgrPumpCfg";
            public const string Key = "CfgKey";
            public const string Value = "CfgValue";
            public const string Description = "Description";

            public const string PingTime = "PingTime";
            public const string DataQuant = "DataQuant";
            public const string DataQuantBinary = "DataQuantBinary";
            public const string ErrorBlockingTime = "ErrorBlockingTime";
        }

        /// <summary>
        /// Also has no ProfileID column; DataQuant and DirMaxPackets reuse the key strings of the
        /// pump tables.
        /// </summary>
        public static class ProcessingPumpConfig
        {
            public const string TableName = "ProcessingPumpCfg";
            public const string Key = "CfgKey";
            public const string Value = "CfgValue";
            public const string Description = "Description";

            public const string DataProcessPeriod = "DataProcessPeriod";
            public const string DataQuant = "DataQuant";
            public const string DirMaxPackets = "DirMaxPackets";
        }

        /// <summary>
        /// Only TableName and Value are named here, with no key column constant; WaitUpdates is the
        /// one key string given.
        /// </summary>
        public static class DataSyncClients
        {
            public const string TableName = "DataSyncClientsCfg";
            public const string Value = "CfgValue";

            public const string WaitUpdates = "WaitUpdates";
        }

        /// <summary>
        /// Shaped like DataSyncClientsCfg; its one key string, SAreaID, equals the SAreaID column
        /// name of SysLog and DataSyncBlockedClients2.
        /// </summary>
        public static class SAreaClientConfig
        {
            public const string TableName = "SAreaClientCfg";
            public const string Value = "CfgValue";

            public const string SAreaID = "SAreaID";
        }

        /// <summary>
        /// The table that SyncClientsForm shows: EntryName, ConnParam and ChannelType fill its
        /// three columns, and IsActive gets 1 or 0 from the ticks.
        /// </summary>
        public static class ScheduledClients
        {
            public const string TableName = "ScheduledClients";
            /// <summary>
            /// Written as int 1 or 0 by SyncClientsForm and read back there with Convert.ToBoolean,
            /// so any non-zero value counts as ticked.
            /// </summary>
            public const string IsActive = "IsActive";
            public const string EntryName = "EntryName";
            public const string ConnParam = "ConnParam";
            public const string ChannelType = "ChannelType";
            public const string Priority = "Priority";
        }

        /// <summary>
        /// SyncProfile and PumpProfile have the same two columns, an ID and a name, with the ID
        /// under ProfileID, the column name that the sync and pump configuration tables also use.
        /// </summary>
        public static class SyncProfile
        {
            public const string TableName = "SyncProfile";
            public const string ProfileID = "ProfileID";
            public const string ProfileName = "ProfileName";
        }

        public static class PumpProfile
        {
            public const string TableName = "PumpProfile";
            public const string ProfileID = "ProfileID";
            public const string ProfileName = "ProfileName";
        }

        /// <summary>
        /// IsActive here repeats the string of ScheduledClients.IsActive but names a column of
        /// SAMgrAction.
        /// </summary>
        public static class SAMgrAction
        {
            public const string TableName = "SAMgrAction";
            public const string ActionID = "ActionID";
            public const string ActionName = "ActionName";
            public const string IsActive = "IsActive";
        }

        /// <summary>
        /// Shares the ActionID column name with SAMgrAction; DirName is the same string as the
        /// DirName columns of DataSyncDirs and DataPumpDirs.
        /// </summary>
        public static class SAMgrActionFields
        {
            public const string TableName = "SAMgrActionFields";
            public const string ActionID = "ActionID";
            public const string FieldName = "FieldName";
            public const string DirName = "DirName";
        }

        /// <summary>
        /// Pairs DirName with UpdateNum, the same string as UpdateNumField.
        /// </summary>
        public static class DataSyncDirs
        {
            public const string TableName = "DataSyncDirs";
            public const string DirName = "DirName";
            public const string UpdateNum = "UpdateNum";
        }

        /// <summary>
        /// Uses PumpUpdateNum instead of UpdateNum, so code that reads DataPumpDirs must name this
        /// column and not UpdateNumField.
        /// </summary>
        public static class DataPumpDirs
        {
            public const string TableName = "DataPumpDirs";
            public const string DirName = "DirName";
            public const string PumpUpdateNum = "PumpUpdateNum";
        }

        /// <summary>
        /// SystemID is the same string as ClientInfo.SystemID, and SAreaID matches the column of
        /// DataSyncBlockedClients2.
        /// </summary>
        public static class SysLog
        {
            public const string TableName = "SysLog";
            public const string EventTime = "EventTime";
            public const string EventCode = "EventCode";
            public const string SystemID = "SystemID";
            public const string SAreaID = "SAreaID";
            public const string EventData = "EventData";
            public const string Seq = "Seq";
        }

        /// <summary>
        /// The class is named DataSyncBlockedClnt2 while its TableName is DataSyncBlockedClients2;
        /// SQL must use the TableName string.
        /// </summary>
        public static class DataSyncBlockedClnt2
        {
            public const string TableName = "DataSyncBlockedClients2";
            public const string ClientID = "ClientID";
            public const string SAreaID = "SAreaID";
            public const string ClientName = "ClientName";
            public const string BlockType = "BlockType";
        }

        /// <summary>Columns of the in-memory list of connected clients.</summary>
        public static class ClientInfo
        {
            /// <summary>
            /// The class has no TableName; SystemID is the same string as SysLog.SystemID.
            /// </summary>
            public const string SystemID = "SystemID";
            public const string SalesArea = "SalesArea";
            public const string SalesAreaRequest = "SalesAreaRequest";
            public const string SystemName = "SystemName";
            public const string CashierName = "CashierName";
            public const string StatusText = "StatusText";
            public const string Locked = "Locked";
            public const string SyncBlocked = "SyncBlocked";
        }

        /// <summary>
        /// AvansRec and SalesBonus give only table names; no columns of theirs are named in this
        /// class.
        /// </summary>
        public static class AvansRec
        {
            public const string TableName = "AvansRec";
        }

        public static class SalesBonus
        {
            public const string TableName = "SalesBonus";
        }
    }
}
