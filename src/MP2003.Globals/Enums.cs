using System;

namespace QuaneRen.MP2003.Globals
{
    /// <summary>
    /// Database engines. Names that differ only in spelling stand for one engine.
    /// </summary>
    public enum DBType
    {
        MsSql,
        MSSql = MsSql,
        MSSQL = MsSql,
        MSSQLNative = MsSql,
        MsSqlMdf,
        MsSql_2005,
        MsSqlSQLConnection,
        SqlLite,
        Oracle,
        Firebird,
        Postgre,
        MsAccess,
        OleDb,
        Text,
        FILE,
        Microvista,
        DataSync,
        DBFPOS
    }

    /// <summary>
    /// The kind of system a database belongs to. Server and DataSrv name the data server's base.
    /// </summary>
    public enum SystemType
    {
        DataSrv,
        Server = DataSrv,
        SrvLocal
    }

    public enum ChannelType
    {
        Tcp,
        TCP = Tcp,
        Udp,
        RAS,
        Shares,
        Multimap
    }

    public enum RoleType
    {
        MASTER,
        DataClient,
        SalesPump,
        SalesAreaManager,
        BaseDataExchangeSAreaServer,
        SAreaMgrDataExchange
    }

    /// <summary>
    /// What is blocked for a client: flags, so Work | Sync blocks both.
    /// </summary>
    [Flags]
    public enum BlockType
    {
        Unblock = 0,
        UNDEFINED = Unblock,
        Work = 1,
        WORK = Work,
        Sync = 2,
        SYNC = Sync
    }

    public enum ClientsSyncType
    {
        FromServer,
        Online,
        Scheduled,
        SelectedClientsSync = Scheduled
    }

    public enum SyncStartType
    {
        Reset,
        Resetted,
        PartialSync,
        RecoverTransmit
    }

    public enum SysLogSendType
    {
        Dump,
        Manual,
        WholeLogToReceiver,
        TodayLogToReceiver,
        Files
    }

    public enum PumpUpdateType
    {
        Reset,
        RealTime,
        DuplicateAll,
        PutIntoDifferent
    }

    public enum PumpExportType
    {
        Reset,
        All,
        ImitateDifferentProvider,
        EmulateTDC
    }

    /// <summary>
    /// The unit of the archive schedule's period (stored as its number).
    /// </summary>
    public enum PeriodType
    {
        Day,
        Week,
        Month
    }
}
