/*
 * Integration tests of the MPBaseMediator table API against a fresh TestBase database that each
 * test disposes. They cover DBUpdater on a base that is already current, the name, columns and key
 * that GetDir gives, UpdateDir after ClearDir, ModifyDir limited by a condition, nested
 * transactions rolled back, and opening an engine that has no provider.
 */
using System;
using System.Collections;
using System.Data;
using QuaneRen.Globals;
using QuaneRen.MP2003.DataProviders;
using QuaneRen.MP2003.DBManager.Updater;
using QuaneRen.MP2003.Globals;
using Xunit;

namespace DataServer.Tests
{
    public class DataLayerTests
    {
        [Fact]
        public void UpdateOfAnUpToDateBaseChangesNothing()
        {
            using (TestBase b = new TestBase())
            {
                int rows = b.Db.GetDir(SyncConst.DataSrvConfig.TableName).Rows.Count;
                // The base is already at version 4.25, so the update must leave both the version
                // and the config row count unchanged.
                DBUpdater.UpdateBase(b.Db, SystemType.DataSrv, 5, TestBase.ScriptPath);
                Assert.Equal(new BaseVersion(4, 25), DBUpdater.GetBaseVersion(b.Db));
                Assert.Equal(rows, b.Db.GetDir(SyncConst.DataSrvConfig.TableName).Rows.Count);
            }
        }

        [Fact]
        public void GetDirGivesTheTableNameColumnsAndPrimaryKey()
        {
            using (TestBase b = new TestBase())
            {
                DataTable config = b.Db.GetDir(SyncConst.DataSrvConfig.TableName);
                Assert.Equal(SyncConst.DataSrvConfig.TableName, config.TableName);
                Assert.Equal(SyncConst.DataSrvConfig.Key, config.Columns[0].ColumnName);
                // Rows.Find works only because GetDir sets the primary key, here the first column,
                // Key. The test base holds "7300" for SyncPort.
                Assert.Equal("7300", (string)config.Rows.Find(SyncConst.DataSrvConfig.SyncPort)[SyncConst.DataSrvConfig.Value]);

                DataTable blocked = b.Db.GetDir(SyncConst.DataSyncBlockedClnt2.TableName);
                Assert.Equal(new[] { SyncConst.DataSyncBlockedClnt2.ClientID, SyncConst.DataSyncBlockedClnt2.SAreaID },
                    Array.ConvertAll(blocked.PrimaryKey, c => c.ColumnName));
            }
        }

        /// <summary>
        /// The rows get names a, b, c with priorities 0, 1, 2. The tests later find rows by
        /// EntryName, which means it is the key of the table that GetDir returns.
        /// </summary>
        private static DataTable ScheduledClients(IMPDataBase db, params string[] names)
        {
            DataTable table = db.GetDir(SyncConst.ScheduledClients.TableName);
            for (int i = 0; i < names.Length; i++)
            {
                DataRow row = table.NewRow();
                row[SyncConst.ScheduledClients.EntryName] = names[i];
                row[SyncConst.ScheduledClients.ConnParam] = "host" + i;
                row[SyncConst.ScheduledClients.ChannelType] = ChannelType.Tcp.ToString();
                row[SyncConst.ScheduledClients.IsActive] = 1;
                row[SyncConst.ScheduledClients.Priority] = i;
                table.Rows.Add(row);
            }
            return table;
        }

        [Fact]
        public void UpdateDirAfterClearDirKeepsEveryRowAndDeletesDeletedOnes()
        {
            using (TestBase b = new TestBase())
            {
                DataTable table = ScheduledClients(b.Db, "a", "b", "c");
                b.Db.UpdateDir(table);
                // After a save, UpdateDir leaves the rows Unchanged, which is how accepted
                // DataRows end up.
                Assert.Equal(DataRowState.Unchanged, table.Rows[0].RowState);

                // The stored rows are deleted while the in-memory table still holds them as
                // Unchanged. UpdateDir must then write every remaining row again, not only changed
                // ones: the expected result is a and b, with b's new value, and no c.
                b.Db.ClearDir(SyncConst.ScheduledClients.TableName, true);
                table.Rows[2].Delete();
                table.Rows[1][SyncConst.ScheduledClients.ConnParam] = "changed";
                b.Db.UpdateDir(table);

                // This overload orders by Priority. The asserts do not depend on that order.
                DataTable stored = b.Db.GetDir(SyncConst.ScheduledClients.TableName, "", SyncConst.ScheduledClients.Priority, "", false);
                Assert.Equal(2, stored.Rows.Count);
                Assert.Equal("changed", stored.Rows.Find("b")[SyncConst.ScheduledClients.ConnParam]);
            }
        }

        [Fact]
        public void ModifyDirChangesOnlyTheRowsItsConditionNames()
        {
            using (TestBase b = new TestBase())
            {
                b.Db.UpdateDir(ScheduledClients(b.Db, "a", "b"));
                Hashtable values = new Hashtable();
                values[SyncConst.ScheduledClients.IsActive] = "0";
                // Only the row the condition names changes. The string "0" is written into the
                // IsActive column of row b.
                b.Db.ModifyDir(SyncConst.ScheduledClients.TableName, values, SyncConst.ScheduledClients.EntryName + "='b'");

                DataTable stored = b.Db.GetDir(SyncConst.ScheduledClients.TableName);
                Assert.Equal(1, Convert.ToInt32(stored.Rows.Find("a")[SyncConst.ScheduledClients.IsActive]));
                Assert.Equal(0, Convert.ToInt32(stored.Rows.Find("b")[SyncConst.ScheduledClients.IsActive]));
                // No row holds any other value, so the update neither changed row a nor wrote some
                // other value.
                Assert.Equal(0, Convert.ToInt32(((IMPDbCommandExecuter)b.Db).GetScalar("select count(*) from ScheduledClients where IsActive=2")));
            }
        }

        [Fact]
        public void RolledBackTransactionLeavesNoChange()
        {
            using (TestBase b = new TestBase())
            {
                b.Db.BeginTransaction();
                b.Db.BeginTransaction();
                b.Db.UpdateDir(ScheduledClients(b.Db, "a"));
                b.Db.ClearDir(SyncConst.DataSrvConfig.TableName, true);
                // Ending the inner level with true still leaves the outer transaction open. The
                // outer End(false) then undoes both the insert and the ClearDir, and the third
                // call comes with no transaction open.
                b.Db.EndTransaction(true);
                Assert.True(b.Db.InTransaction());
                b.Db.EndTransaction(false);
                Assert.False(b.Db.InTransaction());
                b.Db.EndTransaction(false);

                Assert.Equal(0, b.Db.GetDir(SyncConst.ScheduledClients.TableName).Rows.Count);
                Assert.NotEqual(0, b.Db.GetDir(SyncConst.DataSrvConfig.TableName).Rows.Count);
            }
        }

        [Fact]
        public void OpenOnEngineWithoutProviderThrowsMPDbException()
        {
            Hashtable param = new Hashtable();
            param[DBConst.dbType] = DBType.Microvista.ToString();
            // The Microvista engine type has no provider, so Open must fail with MPDbException and
            // name the engine in its message.
            MPDbException e = Assert.Throws<MPDbException>(() => new MPBaseMediator().Open(param, false, false));
            Assert.Contains("Microvista", e.Message);
        }
    }
}
