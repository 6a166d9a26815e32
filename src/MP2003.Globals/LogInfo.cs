namespace QuaneRen.MP2003.Globals
{
    /// <summary>
    /// The event codes of the data server's own log entries (server range 1300-1899: errors
    /// 1500-1699).
    /// </summary>
    public static class LogEventCodes
    {
        public enum DataServer
        {
            Custom = 1300,
            Info = 1301,
            MESSAGE_DATA_SERVER_START = 1302,
            StartStopService = 1303,
            StopApp = 1304,
            Operation_UserSettings = 1305,
            Error = 1500,
            INTERNAL_ERROR = 1501,
            errStartWebGate = 1502
        }
    }

    /// <summary>
    /// Who logs an entry and its event code: what the database log stores with the text.
    /// </summary>
    public class MPLogInfo
    {
        public int SystemID;
        public int SAreaID;
        public int CashierID;
        public int EventCode;
        public SystemType SysType;
    }

    /// <summary>
    /// Holds the program's own log identity (LogParam) and hands out copies with an event code.
    /// </summary>
    public static class MPLogInfoHolder
    {
        private static MPLogInfo logParam = new MPLogInfo();

        public static MPLogInfo LogParam
        {
            get { return logParam; }
            set { logParam = value; }
        }

        public static MPLogInfo GetLogInfo(LogEventCodes.DataServer eventCode)
        {
            MPLogInfo source = logParam;
            MPLogInfo info = new MPLogInfo();
            info.SystemID = source.SystemID;
            info.SAreaID = source.SAreaID;
            info.CashierID = source.CashierID;
            info.SysType = source.SysType;
            info.EventCode = (int)eventCode;
            return info;
        }
    }

    /// <summary>
    /// Keys of the commands the program sends to the sync service.
    /// </summary>
    public static class SyncCommands
    {
        public const string SyncDataBlockedClnt2 = "SyncDataBlockedClients";
        public const string DATA_BLOCKED_CLIENTS = SyncDataBlockedClnt2;
        public const string SendOnlySales = "SendOnlySales";
        public const string SubCommand = "SubCommand";
    }
}
