/*
 * Integration tests of DBCleaner, run through CleanerProgressForm against the TestBase database.
 * Helpers insert rows into SysLog, AvansRec and SAMgrAction, dated relative to one shared Now.
 * Clean runs the cleaner on its own MPBaseMediator and pumps messages until the form stops
 * running. The tests then count the rows that remain to check what the log, sales and postponed
 * periods removed, what an abort while blocked on a lock leaves behind, and how an error in a
 * forced table ends the run.
 */
using System;
using System.Collections;
using System.Threading;
using System.Windows.Forms;
using QuaneRen.Globals;
using QuaneRen.MP2003.DataProviders;
using QuaneRen.MP2003.DBManager.Cleaner;
using QuaneRen.MP2003.DBManager.Cleaner.Forms;
using QuaneRen.MP2003.Globals;
using Xunit;

namespace DataServer.Tests
{
    public class CleanerTests
    {
        /// <summary>
        /// A single value shared by the inserted rows and the thresholds in the count queries, so
        /// the two cannot drift apart during a test.
        /// </summary>
        private static readonly DateTime Now = DateTime.Now;

        private static void AddLog(MPBaseMediator db, int daysAgo)
        {
            Hashtable row = new Hashtable();
            // SysLog stores its time as a log-date string, while the other tables are aged by
            // their LastModified DateTime.
            row[SyncConst.SysLog.EventTime] = DateTimeHelper.ToLogDate(Now.AddDays(-daysAgo));
            row[SyncConst.SysLog.EventCode] = 1301;
            db.Insert(SyncConst.SysLog.TableName, row);
        }

        private static void AddAvans(MPBaseMediator db, int daysAgo)
        {
            Hashtable row = new Hashtable();
            // RecTime is always now, so only LastModified makes this row old.
            row["RecTime"] = DateTimeHelper.ToLogDate(Now);
            row["LastModified"] = Now.AddDays(-daysAgo);
            db.Insert(SyncConst.AvansRec.TableName, row);
        }

        private static void AddAction(MPBaseMediator db, int id, int daysAgo, int delFlag)
        {
            Hashtable row = new Hashtable();
            row[SyncConst.SAMgrAction.ActionID] = id;
            row[SyncConst.SAMgrAction.ActionName] = "a" + id;
            row[SyncConst.DelFlagField] = delFlag;
            row["LastModified"] = Now.AddDays(-daysAgo);
            db.Insert(SyncConst.SAMgrAction.TableName, row);
        }

        private static int Count(MPBaseMediator db, string sql)
        {
            return Convert.ToInt32(db.GetScalar(sql));
        }

        /// <summary>Cleans the test base (log 5 days, sales 30, postponed 1) as MainForm does.</summary>
        private static void Clean(CleanerProgressForm form, params string[] forcedDirs)
        {
            MPBaseMediator db = new MPBaseMediator();
            db.Open(null);
            form.Execute(5, 30, 1, db, new ArrayList(forcedDirs));
            // The test goes on polling IsRunning after Execute, so the cleaning is expected to
            // finish after Execute returns.
            Wait(delegate { return !form.IsRunning; });
            db.Close();
        }

        private static void Wait(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(30);
            while (!done() && DateTime.Now < end)
            {
                // A test has no message loop, so DoEvents processes the form's pending messages
                // while waiting.
                Application.DoEvents();
                Thread.Sleep(20);
            }
            // After 30 seconds the wait gives up and this assert fails the test.
            Assert.True(done());
        }

        [Fact]
        public void CleaningDeletesExactlyTheRowsOlderThanTheirPeriods()
        {
            using (TestBase b = new TestBase())
            using (CleanerProgressForm form = new CleanerProgressForm(new DBCleaner(RoleType.MASTER)))
            {
                AddLog(b.Db, 10);
                AddLog(b.Db, 2);
                AddAvans(b.Db, 40);
                AddAvans(b.Db, 10);
                // Action 1 is 3 days old and flagged deleted, so with a postponed period of 1 day
                // it should go. Action 2 is flagged but new, and action 3 is not flagged, so both
                // should stay.
                AddAction(b.Db, 1, 3, 1);
                AddAction(b.Db, 2, 0, 1);
                AddAction(b.Db, 3, 3, 0);
                form.Show();

                Clean(form, SyncConst.AvansRec.TableName);

                Assert.False(form.HadError);
                // The log rows are 10 and 2 days old against a 5-day period, so only the 2-day row
                // stays. The sales rows are 40 and 10 days old against 30, so only the 10-day row
                // stays.
                Assert.Equal(1, Count(b.Db, "select count(*) from SysLog where EventTime > '" + DateTimeHelper.ToLogDate(Now.AddDays(-3)) + "'"));
                Assert.Equal(1, Count(b.Db, "select count(*) from AvansRec where LastModified > now() - interval '11 days'"));
                Assert.Equal(2, Count(b.Db, "select count(*) from SAMgrAction where ActionID in (2, 3)"));
                // 1 + 1 + 2 = 4 confirms that nothing else survived in these tables.
                Assert.Equal(4, Count(b.Db, "select (select count(*) from SysLog) + (select count(*) from AvansRec) + (select count(*) from SAMgrAction)"));
            }
        }

        [Fact]
        public void AbortStopsTheCleaningBeforeItsNextStatement()
        {
            using (TestBase b = new TestBase())
            {
                DBCleaner cleaner = new DBCleaner(RoleType.MASTER);
                using (CleanerProgressForm form = new CleanerProgressForm(cleaner))
                {
                    AddAvans(b.Db, 40);
                    AddAction(b.Db, 1, 3, 1);
                    // The cleaner's delete from AvansRec waits for this lock.
                    b.Db.BeginTransaction();
                    // The lock is held in a transaction on the test's own connection, so the
                    // cleaner's statement on AvansRec blocks until that transaction ends.
                    b.Db.GetScalar("lock table AvansRec in exclusive mode");
                    MPBaseMediator db = new MPBaseMediator();
                    db.Open(null);
                    form.Execute(5, 30, 1, db, new ArrayList(new[] { SyncConst.AvansRec.TableName }));
                    Wait(delegate { return cleaner.CurrentTable == SyncConst.AvansRec.TableName; });

                    // Abort is called while the cleaner is blocked on AvansRec. Ending the
                    // transaction afterwards releases the lock.
                    form.Abort();
                    b.Db.EndTransaction(false);
                    Wait(delegate { return !form.IsRunning; });
                    db.Close();

                    Assert.True(form.HadError);
                    // The waiting delete still completes, but the old flagged action survives, so
                    // nothing after that delete ran.
                    Assert.Equal(0, Count(b.Db, "select count(*) from AvansRec"));
                    Assert.Equal(1, Count(b.Db, "select count(*) from SAMgrAction"));
                }
            }
        }

        [Fact]
        public void AnErrorRaisesCleaningErrorAndStopsTheRun()
        {
            using (TestBase b = new TestBase())
            using (CleanerProgressForm form = new CleanerProgressForm(new DBCleaner(RoleType.MASTER)))
            {
                AddAction(b.Db, 1, 3, 1);
                string message = null;
                form.CleaningError += delegate(object sender, CleanerErrorEventArgs args) { message = args.ErrorMsg; };

                // The forced table name does not exist, so the cleaning should fail on it.
                Clean(form, "NoSuchDir");

                Assert.True(form.HadError);
                // Contains is case-sensitive, so the message must carry the table name in lower
                // case.
                Assert.Contains("nosuchdir", message);
                // The old flagged action, which a full run would delete, is still there, showing
                // the run stopped at the error.
                Assert.Equal(1, Count(b.Db, "select count(*) from SAMgrAction"));
            }
        }
    }
}
