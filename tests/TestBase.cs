/*
 * Gives each test its own PostgreSQL base and settings file, then removes both. The constructor
 * writes the connection values into a new settings file, creates the base, opens it and, unless
 * told otherwise, runs the update script. Dispose closes the mediator, clears the connection pools
 * and force-drops the base through the postgres database, then deletes the file. Server, login and
 * password come from environment variables, with local defaults.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using Npgsql;
using QuaneRen.Globals;
using QuaneRen.MP2003.DataProviders;
using QuaneRen.MP2003.DataProviders.PostgreDataProvider;
using QuaneRen.MP2003.DBManager.Updater;
using QuaneRen.MP2003.Globals;
using Xunit;

// The settings file and the log are process-wide: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DataServer.Tests
{
    /// <summary>
    /// A new local base on the test PostgreSQL server (PGHOST, PGPORT, PGUSER, PGPASSWORD), made by
    /// CreateDb and brought to the current version by the update script, with a settings file that
    /// names it, so Open(null) opens it. Dispose drops it.
    /// </summary>
    public sealed class TestBase : IDisposable
    {
        /// <summary>
        /// The prefix plus the first 12 hex digits of a new GUID gives a name unique to each
        /// instance, and it also names the settings file.
        /// </summary>
        public readonly string Name = "dstest_" + Guid.NewGuid().ToString("N").Substring(0, 12);
        public readonly string SettingsPath;
        public readonly MPBaseMediator Db = new MPBaseMediator();

        public static string Server
        {
            get { return Env("PGHOST", "localhost") + ":" + Env("PGPORT", "5432"); }
        }

        public static string Login
        {
            get { return Env("PGUSER", "postgres"); }
        }

        public static string Password
        {
            get { return Env("PGPASSWORD", "postgres"); }
        }

        public TestBase() : this(true)
        {
        }

        public TestBase(bool update)
        {
            // FileSettings is pointed at the new file before any value is set, so the values land
            // in this test's file.
            SettingsPath = Path.Combine(Path.GetTempPath(), Name + ".xml");
            FileSettings.Init(SettingsPath);
            FileSettings.SetParameter(DBConst.dbType, DBType.Postgre.ToString(), false, "");
            FileSettings.SetParameter(DBConst.srvLocation, Server, false, "");
            FileSettings.SetParameter(DBConst.dbName, Name, false, "");
            FileSettings.SetParameter(DBConst.login, Login, false, "");
            FileSettings.SetParameter(DBConst.psw, Password, true, "");
            DBParam param;
            param.DBType = DBType.Postgre;
            param.ServerLocation = Server;
            param.DBName = Name;
            param.Login = Login;
            param.Password = Password;
            PostgrePublicHelper.CreateDb(param, SystemType.Server);
            try
            {
                Db.Open(null);
                // With update false, the base is left as CreateDb made it.
                if (update) DBUpdater.UpdateBase(Db, SystemType.DataSrv, 5, DBConst.UpdateScriptFileName);
            }
            catch
            {
                // If the open or the update fails, the new base and file are removed before
                // rethrowing, because the caller never gets an instance to dispose.
                Dispose();
                throw;
            }
        }

        public static string ScriptPath
        {
            get { return DBConst.UpdateScriptFileName; }
        }

        public void Dispose()
        {
            Db.Close();
            // Pooled connections to the test base would keep it busy. Clearing the pools and
            // connecting without pooling stops Dispose from leaving a connection of its own
            // behind.
            NpgsqlConnection.ClearAllPools();
            NpgsqlConnectionStringBuilder builder = MPBaseMediator.PostgreConnection(Server, "postgres", Login, Password);
            builder.Pooling = false;
            using (NpgsqlConnection server = new NpgsqlConnection(builder.ConnectionString))
            {
                server.Open();
                // The force option ends any remaining sessions on the base so the drop can go
                // ahead. The name is quoted as an identifier.
                new NpgsqlCommand("drop database if exists \"" + Name + "\" with (force)", server).ExecuteNonQuery();
            }
            File.Delete(SettingsPath);
        }

        private static string Env(string name, string defaultValue)
        {
            // The default is used only when the variable is not set.
            return Environment.GetEnvironmentVariable(name) ?? defaultValue;
        }
    }
}
