/*
 * Wraps one ADO.NET connection to any of several database engines behind a single API. Open picks
 * the engine from a DBType name, builds that provider's connection and keeps it with its factory.
 * GetDir loads tables for editing and UpdateDir writes them back as parameterized statements, with
 * placeholders spelled for the current engine. Transactions are counted so nested Begin/End pairs
 * share one database transaction, and every command is bound to it. All work runs through Run,
 * which turns provider errors into MPDbException.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Data.OracleClient;
using System.Data.SqlClient;
using System.Reflection;
using FirebirdSql.Data.FirebirdClient;
using Mono.Data.Sqlite;
using Npgsql;
using QuaneRen.Globals;
using QuaneRen.MP2003.DataServer;
using QuaneRen.MP2003.Globals;

namespace QuaneRen.MP2003.DataProviders
{
    /// <summary>
    /// The program's access to a database through the ADO.NET provider of its engine. Every
    /// failure of the database comes out as MPDbException.
    /// </summary>
    public class MPBaseMediator : IMPDataBase, IMPDbCommandExecuter
    {
        /// <summary>
        /// Null whenever no connection is open; the Connection property turns that state into
        /// MPDbException.
        /// </summary>
        private DbConnection connection;
        /// <summary>
        /// Taken from the open connection; used only to create data adapters for GetDir.
        /// </summary>
        private DbProviderFactory factory;
        /// <summary>
        /// The single database transaction; transactionDepth counts how many Begin calls share it.
        /// </summary>
        private DbTransaction transaction;
        private int transactionDepth;
        /// <summary>
        /// Decides the placeholder syntax and the name GetRDMSName reports; it keeps its value
        /// after Close.
        /// </summary>
        private DBType dbType;

        /// <summary>Column spellings of the program (the values of SyncConst), by lower-case name.</summary>
        private static readonly Hashtable columnNames = CollectColumnNames();

        public void Open(Hashtable dbParam)
        {
            Open(dbParam, false, false);
        }

        /// <summary>
        /// The two flags are taken as the callers pass them (always false) and change nothing here.
        /// </summary>
        public void Open(Hashtable dbParam, bool isReadOnly, bool isExclusive)
        {
            // Closing first rolls back any pending transaction and drops the previous connection
            // before a new one is made.
            Close();
            if (dbParam == null) dbParam = LocalBaseParam();
            try
            {
                // Parsing ignores case, so "postgre" and "Postgre" both work; an unknown name
                // raises ArgumentException, which becomes MPDbException below.
                dbType = (DBType)Enum.Parse(typeof(DBType), Convert.ToString(dbParam[DBConst.dbType]), true);
                connection = CreateConnection(dbType, dbParam);
                connection.Open();
                factory = DbProviderFactories.GetFactory(connection);
            }
            catch (Exception e)
            {
                connection = null;
                // An MPDbException raised while creating the connection, such as NoDBProvider,
                // passes unchanged; any other exception is wrapped with its message kept.
                throw e as MPDbException ?? new MPDbException(e.Message, e);
            }
        }

        public void Close()
        {
            if (connection == null) return;
            // False rolls back a transaction at any depth, so nothing is committed by closing.
            EndTransaction(false);
            connection.Dispose();
            connection = null;
        }

        public bool IsOpened()
        {
            return connection != null && connection.State == ConnectionState.Open;
        }

        public string GetRDMSName()
        {
            string name;
            // Every DBType not listed, including the MS SQL kinds, is reported as MS SQL Server.
            switch (dbType)
            {
                case DBType.Postgre: name = "PostgreSQL"; break;
                case DBType.SqlLite: name = "SQLite"; break;
                case DBType.Oracle: name = "Oracle"; break;
                case DBType.Firebird: name = "Firebird"; break;
                case DBType.MsAccess: name = "MS Access"; break;
                case DBType.OleDb: name = "OLE DB"; break;
                default: name = "MS SQL Server"; break;
            }
            // The server version is appended only while open; closed, only the engine name comes
            // back.
            return IsOpened() ? name + " " + connection.ServerVersion : name;
        }

        public DataTable GetDir(string table)
        {
            return GetDir(table, "", "", "", false);
        }

        public DataTable GetDir(string table, string filter, string sort, string fields, bool distinct)
        {
            // The parts are inserted as given; for example ("T", "a = 1", "b", "", true) gives
            // "select distinct * from T where a = 1 order by b".
            string sql = "select " + (distinct ? "distinct " : "") + (string.IsNullOrEmpty(fields) ? "*" : fields) + " from " + table;
            if (!string.IsNullOrEmpty(filter)) sql += " where " + filter;
            if (!string.IsNullOrEmpty(sort)) sql += " order by " + sort;
            DataTable result = new DataTable(table);
            Run(delegate
            {
                using (DbCommand command = CreateCommand(sql))
                using (DbDataAdapter adapter = factory.CreateDataAdapter())
                {
                    adapter.SelectCommand = command;
                    // AddWithKey loads the primary key as well, which UpdateDir needs to build its
                    // update and delete conditions.
                    adapter.MissingSchemaAction = MissingSchemaAction.AddWithKey;
                    adapter.Fill(result);
                }
                return null;
            });
            // Values the base fills itself (defaults) may be left empty by the program's new rows.
            foreach (DataColumn column in result.Columns)
            {
                // Engines may return names in another case; the lower-case lookup restores the
                // SyncConst spelling, and names not in the table stay as returned.
                string name = (string)columnNames[column.ColumnName.ToLowerInvariant()];
                if (name != null) column.ColumnName = name;
                // Non-key columns are made nullable and not auto-incremented so new rows can leave
                // them DBNull, which UpdateDir and Insert then skip.
                if (Array.IndexOf(result.PrimaryKey, column) < 0)
                {
                    column.AllowDBNull = true;
                    column.AutoIncrement = false;
                }
                column.ReadOnly = false;
            }
            return result;
        }

        /// <summary>
        /// Empty (DBNull) values are not written: the base keeps its own or fills its default.
        /// </summary>
        public void UpdateDir(DataTable table)
        {
            DataColumn[] key = table.PrimaryKey;
            // Every row that is not deleted is written, including unchanged ones; no transaction
            // is opened here, so a failure leaves earlier statements applied unless the caller
            // wrapped the call in BeginTransaction.
            foreach (DataRow row in table.Rows)
            {
                if (row.RowState == DataRowState.Deleted)
                {
                    ArrayList keyValues = new ArrayList();
                    // A deleted row's current values can't be read, so the key comes from its
                    // original version.
                    foreach (DataColumn column in key) keyValues.Add(row[column, DataRowVersion.Original]);
                    Execute("delete from " + table.TableName + KeyPlaceholders(key, 0), keyValues);
                    continue;
                }
                ArrayList values = new ArrayList();
                string sets = "";
                foreach (DataColumn column in table.Columns)
                {
                    // Key columns go to the where clause, not the set list, and DBNull columns are
                    // left out entirely.
                    if (Array.IndexOf(key, column) >= 0 || row[column] == DBNull.Value) continue;
                    sets += (sets.Length == 0 ? "" : ", ") + column.ColumnName + " = " + Placeholder(values.Count);
                    values.Add(row[column]);
                }
                int updated = 0;
                if (key.Length > 0 && sets.Length > 0)
                {
                    foreach (DataColumn column in key) values.Add(row[column]);
                    // Key placeholders continue after the set values; with key id and a set list
                    // of "name = @p0", values are [name, id] and the condition is " where id =
                    // @p1".
                    updated = Execute("update " + table.TableName + " set " + sets + KeyPlaceholders(key, values.Count - key.Length), values);
                }
                // Nothing updated means no matching row, no key or nothing to set, and each of
                // these falls back to an insert of the whole row.
                if (updated == 0)
                {
                    Hashtable fields = new Hashtable();
                    foreach (DataColumn column in table.Columns) fields[column.ColumnName] = row[column];
                    Insert(table.TableName, fields);
                }
            }
            // Reached only when every statement succeeded: deleted rows leave the table and the
            // rest become Unchanged.
            table.AcceptChanges();
        }

        /// <summary>
        /// Inserts one row; empty (DBNull) values are left out, so the base's defaults apply.
        /// </summary>
        internal void Insert(string table, Hashtable fields)
        {
            ArrayList values = new ArrayList();
            string names = "", places = "";
            // Names and placeholders are built in the same pass, so they stay paired whatever
            // order the Hashtable yields.
            foreach (DictionaryEntry field in fields)
            {
                if (field.Value == null || field.Value == DBNull.Value) continue;
                names += (names.Length == 0 ? "" : ", ") + field.Key;
                places += (places.Length == 0 ? "" : ", ") + Placeholder(values.Count);
                values.Add(field.Value);
            }
            Execute("insert into " + table + " (" + names + ") values (" + places + ")", values);
        }

        public void ClearDir(string table, bool deletePhysically)
        {
            // Without physical deletion, every row is kept and only its DelFlagField is set to 1.
            Execute(deletePhysically ? "delete from " + table : "update " + table + " set " + SyncConst.DelFlagField + " = 1");
        }

        public void ClearDir(string table, string filter)
        {
            // The filter goes into the SQL as written.
            Execute("delete from " + table + " where " + filter);
        }

        /// <summary>
        /// Deletes the rows whose date column is earlier than the limit (and that match the filter,
        /// when one is given); returns how many went.
        /// </summary>
        internal int DeleteOlder(string table, string dateColumn, object limit, string filter)
        {
            ArrayList values = new ArrayList();
            values.Add(limit);
            // Only the limit is a parameter; for example, a limit of a date and the filter "kind =
            // 2" give "delete from T where d < @p0 and kind = 2".
            return Execute("delete from " + table + " where " + dateColumn + " < " + Placeholder(0) + (string.IsNullOrEmpty(filter) ? "" : " and " + filter), values);
        }

        public void ModifyDir(string table, Hashtable fieldValues, string filter)
        {
            string sets = "";
            foreach (DictionaryEntry field in fieldValues)
                sets += (sets.Length == 0 ? "" : ", ") + field.Key + " = " + field.Value;
            // An empty filter updates every row of the table.
            Execute("update " + table + " set " + sets + (string.IsNullOrEmpty(filter) ? "" : " where " + filter));
        }

        public object GetScalar(string sql)
        {
            return Run(delegate
            {
                using (DbCommand command = CreateCommand(sql))
                {
                    // A query with no rows gives null from ExecuteScalar; it is mapped to DBNull,
                    // so callers test one value for both no row and a NULL value.
                    return command.ExecuteScalar() ?? DBNull.Value;
                }
            });
        }

        public void BeginTransaction()
        {
            BeginTransaction(IsolationLevel.ReadCommitted);
        }

        /// <summary>
        /// Transactions nest: only the outermost one reaches the base.
        /// </summary>
        public void BeginTransaction(IsolationLevel isolationLevel)
        {
            // Only the outermost call starts a database transaction; inner calls just count.
            // Begin, Begin, End(true) sends nothing, and the second End(true) commits.
            if (transactionDepth == 0)
                Run(delegate { transaction = Connection.BeginTransaction(isolationLevel); return null; });
            transactionDepth++;
        }

        /// <summary>
        /// Commits when the outermost transaction ends; a rollback ends every level at once.
        /// Without a transaction it does nothing.
        /// </summary>
        public void EndTransaction(bool commit)
        {
            if (transactionDepth == 0) return;
            // A commit at depth above one only lowers the count; a rollback falls through at any
            // depth.
            if (commit && --transactionDepth > 0) return;
            DbTransaction ending = transaction;
            // The fields are cleared before committing, so even a failed commit leaves the
            // mediator with no transaction; its error still comes out as MPDbException. After a
            // rollback, an outer End(true) finds depth 0 and does nothing.
            transaction = null;
            transactionDepth = 0;
            if (commit)
            {
                Run(delegate { ending.Commit(); return null; });
                return;
            }
            try
            {
                ending.Rollback();
            }
            catch (Exception)
            {
                // A broken connection has lost the transaction already.
            }
        }

        public bool InTransaction()
        {
            return transactionDepth > 0;
        }

        private DbConnection Connection
        {
            get
            {
                // Every command and transaction goes through here, so work on a closed mediator
                // fails with DBNotOpened.
                if (connection == null) throw new MPDbException(CultureStrings.DBNotOpened);
                return connection;
            }
        }

        private int Execute(string sql)
        {
            return Execute(sql, new ArrayList());
        }

        private int Execute(string sql, ArrayList values)
        {
            return (int)Run(delegate
            {
                using (DbCommand command = CreateCommand(sql))
                {
                    // Parameters are added in index order, which matches the order of the "?"
                    // placeholders that OLE DB binds by position.
                    for (int i = 0; i < values.Count; i++)
                    {
                        DbParameter parameter = command.CreateParameter();
                        parameter.ParameterName = ParameterName(i);
                        // Providers take DBNull, not null, as SQL NULL.
                        parameter.Value = values[i] ?? DBNull.Value;
                        command.Parameters.Add(parameter);
                    }
                    return command.ExecuteNonQuery();
                }
            });
        }

        private DbCommand CreateCommand(string sql)
        {
            DbCommand command = Connection.CreateCommand();
            command.CommandText = sql;
            // Binds the command to the pending transaction, or to none when the field is null.
            command.Transaction = transaction;
            return command;
        }

        private delegate object DbWork();

        private static object Run(DbWork work)
        {
            try
            {
                // Only DbException and InvalidOperationException are converted; other exceptions
                // pass through unchanged.
                return work();
            }
            catch (MPDbException)
            {
                throw;
            }
            catch (DbException e)
            {
                throw new MPDbException(e.Message, e);
            }
            catch (InvalidOperationException e)
            {
                throw new MPDbException(e.Message, e);
            }
        }

        private string KeyPlaceholders(DataColumn[] key, int firstPlaceholder)
        {
            string condition = "";
            for (int i = 0; i < key.Length; i++)
                condition += (i == 0 ? " where " : " and ") + key[i].ColumnName + " = " + Placeholder(firstPlaceholder + i);
            return condition;
        }

        private string Placeholder(int index)
        {
            // For index 2: OLE DB and MS Access use "?", Oracle ":p2", every other engine "@p2".
            switch (dbType)
            {
                case DBType.OleDb:
                case DBType.MsAccess:
                    return "?";
                case DBType.Oracle:
                    return ":" + ParameterName(index);
                default:
                    return "@" + ParameterName(index);
            }
        }

        private static string ParameterName(int index)
        {
            return "p" + index;
        }

        private static Hashtable LocalBaseParam()
        {
            Hashtable param = new Hashtable();
            // The full connection key is not read here, so with OLE DB settings the database name
            // serves as the whole connection string.
            foreach (string key in new string[] { DBConst.dbType, DBConst.srvLocation, DBConst.dbName, DBConst.login, DBConst.psw, DBConst.maxPoolSize })
                param[key] = FileSettings.GetString(key, "");
            return param;
        }

        private static DbConnection CreateConnection(DBType type, Hashtable dbParam)
        {
            // Convert.ToString turns a missing key into an empty string, so absent settings arrive
            // as empty values.
            string server = Convert.ToString(dbParam[DBConst.srvLocation]);
            string dbName = Convert.ToString(dbParam[DBConst.dbName]);
            string login = Convert.ToString(dbParam[DBConst.login]);
            string password = Convert.ToString(dbParam[DBConst.psw]);
            string poolSize = Convert.ToString(dbParam[DBConst.maxPoolSize]);
            switch (type)
            {
                case DBType.Postgre:
                    NpgsqlConnectionStringBuilder pg = PostgreConnection(server, dbName, login, password);
                    // An empty pool size keeps the provider's default; text that is not a number
                    // throws FormatException, which Open wraps.
                    if (poolSize.Length > 0) pg.MaxPoolSize = Convert.ToInt32(poolSize);
                    return new NpgsqlConnection(pg.ConnectionString);
                case DBType.MsSql:
                case DBType.MsSqlMdf:
                case DBType.MsSql_2005:
                    SqlConnectionStringBuilder sql = new SqlConnectionStringBuilder();
                    sql.DataSource = server;
                    // MsSqlMdf treats the database name as a file to attach; the other SQL Server
                    // kinds use it as the catalog name.
                    if (type == DBType.MsSqlMdf) sql.AttachDBFilename = dbName; else sql.InitialCatalog = dbName;
                    sql.UserID = login;
                    sql.Password = password;
                    if (poolSize.Length > 0) sql.MaxPoolSize = Convert.ToInt32(poolSize);
                    return new SqlConnection(sql.ConnectionString);
                case DBType.MsSqlSQLConnection:
                    return new SqlConnection(Convert.ToString(dbParam[DBConst.fullConnection]));
                case DBType.MsAccess:
                    return new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbName + ";User Id=" + login + ";Password=" + password);
                case DBType.OleDb:
                    // A full connection string, when present, wins over the database name.
                    return new OleDbConnection(dbParam.ContainsKey(DBConst.fullConnection) ? Convert.ToString(dbParam[DBConst.fullConnection]) : dbName);
                case DBType.Oracle:
                    return new OracleConnection("Data Source=" + server + ";User Id=" + login + ";Password=" + password);
                case DBType.SqlLite:
                    return new SqliteConnection("Data Source=" + dbName);
                case DBType.Firebird:
                    FbConnectionStringBuilder fb = new FbConnectionStringBuilder();
                    fb.DataSource = server;
                    fb.Database = dbName;
                    fb.UserID = login;
                    fb.Password = password;
                    // The pool size is not applied for Firebird.
                    return new FbConnection(fb.ConnectionString);
                default:
                    throw new MPDbException(string.Format(CultureStrings.NoDBProvider, type));
            }
        }

        /// <summary>
        /// A PostgreSQL connection; the server is a host name, optionally with ":port".
        /// </summary>
        internal static NpgsqlConnectionStringBuilder PostgreConnection(string server, string dbName, string login, string password)
        {
            NpgsqlConnectionStringBuilder builder = new NpgsqlConnectionStringBuilder();
            // "host:5433" gives host and port 5433; with no colon the provider's default port
            // stays; parts after a second colon are ignored.
            string[] hostPort = server.Split(':');
            builder.Host = hostPort[0];
            // A port that is not a number throws FormatException.
            if (hostPort.Length > 1) builder.Port = Convert.ToInt32(hostPort[1]);
            builder.Database = dbName;
            builder.Username = login;
            builder.Password = password;
            return builder;
        }

        private static Hashtable CollectColumnNames()
        {
            Hashtable names = new Hashtable();
            // Only public constant string fields of SyncConst's nested types are collected, keyed
            // by their lower-case value; if two differ only in case, the later one wins.
            foreach (Type type in typeof(SyncConst).GetNestedTypes())
                foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Static))
                    if (field.IsLiteral && field.FieldType == typeof(string))
                        names[((string)field.GetValue(null)).ToLowerInvariant()] = field.GetValue(null);
            // These two are members of SyncConst itself, which the loop over nested types does not
            // visit.
            names[SyncConst.DelFlagField.ToLowerInvariant()] = SyncConst.DelFlagField;
            names[SyncConst.UpdateNumField.ToLowerInvariant()] = SyncConst.UpdateNumField;
            return names;
        }
    }
}
