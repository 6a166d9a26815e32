/*
 * Supplies the program's display names and the connection values that the dialog starts with for
 * each database engine.
 */
namespace QuaneRen.MP2003.Globals
{
    public static class AppInfo
    {
        public const string CaptionTrademark = "Сервер данных";

        public static string GetAppName(SystemType systemType)
        {
            // Only SrvLocal gets its own name; every other system type shares the data server
            // name, which Autorun also uses as its registry value name.
            return systemType == SystemType.SrvLocal ? "Локальный сервер" : "Сервер данных";
        }

        /// <summary>
        /// The connection values the connection dialog offers for an engine.
        /// </summary>
        public static DBParamMaxPool GetDefaultDBParamMaxPool(SystemType systemType, DBType dbType)
        {
            // DBParamMaxPool is filled field by field without a constructor, so every field needs
            // a value on every path, including Login in each branch.
            DBParamMaxPool param;
            param.DBType = dbType;
            param.ServerLocation = "localhost";
            param.DBName = "DataServer";
            param.Password = "";
            param.MaxPoolSize = 100;
            switch (dbType)
            {
                case DBType.Postgre:
                    param.Login = "postgres";
                    break;
                case DBType.Firebird:
                    param.Login = "SYSDBA";
                    break;
                // SqlLite leaves server and login empty and uses a file name as DBName.
                case DBType.SqlLite:
                    param.ServerLocation = "";
                    param.DBName = "DataServer.db";
                    param.Login = "";
                    break;
                default:
                    param.Login = "sa";
                    break;
            }
            return param;
        }
    }
}
