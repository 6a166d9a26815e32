/*
 * Checks that BlockedClientsForm's check boxes write block flags into the DataSyncBlockedClnt2
 * table it edits, and that the flags survive a save and reload. The form's private members are
 * reached by reflection. InitDialog gives the form the table, and Click imitates a user by setting
 * Checked and then invoking the box's _Click handler.
 */
using System;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using QuaneRen.MP2003.DataServer;
using QuaneRen.MP2003.Globals;
using Xunit;

namespace DataServer.Tests
{
    public class BlockedClientsTests
    {
        private static void AddRow(DataTable table, int clientID, int sAreaID, string blockType)
        {
            DataRow row = table.NewRow();
            row[SyncConst.DataSyncBlockedClnt2.ClientID] = clientID;
            row[SyncConst.DataSyncBlockedClnt2.SAreaID] = sAreaID;
            row[SyncConst.DataSyncBlockedClnt2.BlockType] = blockType;
            table.Rows.Add(row);
        }

        private static void Call(object form, string method, params object[] args)
        {
            // GetMethod returns null for a wrong name, so a renamed member fails the test with a
            // NullReferenceException.
            form.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);
        }

        /// <summary>
        /// Ticks or clears one of the dialog's boxes the way a user click does: Checked, then Click.
        /// </summary>
        private static void Click(BlockedClientsForm form, string box, bool isChecked)
        {
            ((CheckBox)form.GetType().GetField(box, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form)).Checked = isChecked;
            // Checked is set before the handler runs, so the handler sees the new state.
            Call(form, box + "_Click", null, EventArgs.Empty);
        }

        [Fact]
        public void BlockBoxesOfTheDialogGiveTheFlagsTheMainFormReads()
        {
            using (TestBase b = new TestBase())
            {
                DataTable table = b.Db.GetDir(SyncConst.DataSyncBlockedClnt2.TableName);
                AddRow(table, 4, 1, ParamParser.BlockTypeToString(BlockType.Work));
                using (BlockedClientsForm form = new BlockedClientsForm())
                {
                    Call(form, "InitDialog", table);
                    Click(form, "ctlClientSyncBlocked", true);
                    // The row starts as Work, and ticking the sync box adds Sync to it.
                    Assert.Equal(BlockType.Work | BlockType.Sync, ParamParser.StringToBlockType((string)table.Rows[0][SyncConst.DataSyncBlockedClnt2.BlockType]));
                    // Clearing the work box should leave only Sync, which is checked after
                    // storing.
                    Click(form, "ctlClientWorkBlocked", false);
                }
                // The table is saved the way the dialog's data is: stored rows are cleared, then
                // the whole table is written back.
                b.Db.ClearDir(SyncConst.DataSyncBlockedClnt2.TableName, true);
                b.Db.UpdateDir(table);

                // As MainForm's clients list reads it: the row by its key, then each flag.
                DataRow stored = b.Db.GetDir(SyncConst.DataSyncBlockedClnt2.TableName).Rows.Find(new object[] { 4, 1 });
                BlockType blockType = ParamParser.StringToBlockType((string)stored[SyncConst.DataSyncBlockedClnt2.BlockType]);
                Assert.False((blockType & BlockType.WORK) == BlockType.WORK);
                Assert.True((blockType & BlockType.SYNC) == BlockType.SYNC);
            }
        }
    }
}
