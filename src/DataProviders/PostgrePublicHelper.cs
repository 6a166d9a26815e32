/*
 * Prepares a PostgreSQL database for the program over two connections. The first goes to the
 * server's postgres maintenance database, looks the name up in pg_database and creates the
 * database when it is absent. The second goes to the named database, creates the version table and
 * seeds its single row. Every step checks before it acts, so calling this on a ready database
 * changes nothing. Npgsql errors leave as MPDbException, with the original as the inner exception.
 */
using System;
using Npgsql;
using QuaneRen.MP2003.DBManager.Updater;
using QuaneRen.MP2003.Globals;

namespace QuaneRen.MP2003.DataProviders.PostgreDataProvider
{
    public static class PostgrePublicHelper
    {
        /// <summary>
        /// Makes a PostgreSQL database and its version record (the system type, version 0.0). Of a
        /// database that exists only what is missing is made.
        /// </summary>
        public static void CreateDb(DBParam param, SystemType systemType)
        {
            try
            {
                NpgsqlConnectionStringBuilder builder = MPBaseMediator.PostgreConnection(param.ServerLocation, "postgres", param.Login, param.Password);
                // Pooling is off, so disposing each connection closes its server session instead
                // of keeping it for reuse.
                builder.Pooling = false;
                using (NpgsqlConnection server = new NpgsqlConnection(builder.ConnectionString))
                {
                    server.Open();
                    NpgsqlCommand exists = new NpgsqlCommand("select count(*) from pg_database where datname = @name", server);
                    exists.Parameters.AddWithValue("name", param.DBName);
                    // The lookup passes the name as a parameter because there it is a value;
                    // create database takes an identifier, so the name is quoted with each double
                    // quote doubled.
                    if (Convert.ToInt32(exists.ExecuteScalar()) == 0)
                        new NpgsqlCommand("create database \"" + param.DBName.Replace("\"", "\"\"") + "\"", server).ExecuteNonQuery();
                }
                // The same builder, with the same server and credentials, now targets the new
                // database.
                builder.Database = param.DBName;
                using (NpgsqlConnection db = new NpgsqlConnection(builder.ConnectionString))
                {
                    db.Open();
                    new NpgsqlCommand("create table if not exists " + DBUpdater.VersionTable +
                        " (SysType int not null, HiVer int not null, LoVer int not null)", db).ExecuteNonQuery();
                    // The insert adds the 0.0 row only while the table is empty, so a second call,
                    // or a database that already has a version row, keeps the row it has.
                    NpgsqlCommand version = new NpgsqlCommand("insert into " + DBUpdater.VersionTable +
                        " (SysType, HiVer, LoVer) select @type, 0, 0 where not exists (select 1 from " + DBUpdater.VersionTable + ")", db);
                    version.Parameters.AddWithValue("type", (int)systemType);
                    version.ExecuteNonQuery();
                }
            }
            catch (NpgsqlException e)
            {
                throw new MPDbException(e.Message, e);
            }
        }
    }
}
