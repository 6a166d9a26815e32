/*
 * Checks, against a fresh base from TestBase, that MPSettings values survive a save: every
 * readable non-public property, the sync parameter table with its unit change, the sync start
 * type, SAMgrAction rows with their update numbers, and the mail values written to the settings
 * file. Each test loads settings through Load, changes them and saves. It then reads them back
 * through a second Load, through the base's tables via GetDir, or through FileSettings opened on
 * the test's own settings path.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Reflection;
using QuaneRen.Globals;
using QuaneRen.MP2003.DataServer;
using QuaneRen.MP2003.Globals;
using Xunit;

namespace DataServer.Tests
{
    public class SettingsTests
    {
        /// <summary>
        /// Each call builds a new instance and runs LoadSettings, so it sees only what was saved
        /// before the call.
        /// </summary>
        private static MPSettings Load()
        {
            MPSettings settings = new MPSettings();
            settings.LoadSettings();
            return settings;
        }

        [Fact]
        public void EveryPropertyWrittenBackWithItsOwnValueReadsTheSameAfterAReload()
        {
            using (new TestBase())
            {
                MPSettings settings = Load();
                // Only non-public instance properties are read here; public ones are left out of
                // this round trip.
                PropertyInfo[] properties = typeof(MPSettings).GetProperties(BindingFlags.Instance | BindingFlags.NonPublic);
                Hashtable values = new Hashtable();
                foreach (PropertyInfo property in properties)
                {
                    if (!property.CanRead) continue;
                    object value = property.GetValue(settings, null);
                    // Writing each value back through its setter sends the save through that
                    // setter's own handling. A setter that changes units or format then shows up
                    // as a mismatch after the reload.
                    if (property.CanWrite) property.SetValue(settings, value, null);
                    // Only value types and strings are recorded. Other reference types would be
                    // compared by reference in Equals, so a reloaded object could never match.
                    if (property.PropertyType.IsValueType || value is string) values[property.Name] = value;
                }
                settings.SaveSettings();

                settings = Load();
                foreach (PropertyInfo property in properties)
                    if (values.ContainsKey(property.Name))
                        Assert.True(Equals(values[property.Name], property.GetValue(settings, null)), property.Name);
            }
        }

        [Fact]
        public void SyncParamShowsSecondsAndWritesMillisecondsForTheUserProfileOnly()
        {
            using (TestBase b = new TestBase())
            {
                MPSettings settings = Load();
                DataTable param = settings.SyncParam;
                // Rows are found by the table's two-part key, parameter name then profile. The row
                // with profile 1 is the contrast to the user profile.
                DataRow user = param.Rows.Find(new object[] { SyncConst.DataSyncServerConfig.PingTime, SyncConst.UserSyncProfileID });
                DataRow other = param.Rows.Find(new object[] { SyncConst.DataSyncServerConfig.PingTime, 1 });
                // SyncParam shows the user profile's ping time in seconds, here 30.
                Assert.Equal("30", user[SyncConst.DataSyncServerConfig.Value]);
                user[SyncConst.DataSyncServerConfig.Value] = "45";
                other[SyncConst.DataSyncServerConfig.Value] = "99";
                settings.SyncParam = param;
                settings.SaveSettings();

                DataTable stored = b.Db.GetDir(SyncConst.DataSyncServerConfig.TableName);
                // The saved value is multiplied by 1000, so 45 seconds is stored as 45000.
                Assert.Equal("45000", stored.Rows.Find(new object[] { SyncConst.DataSyncServerConfig.PingTime, SyncConst.UserSyncProfileID })[SyncConst.DataSyncServerConfig.Value]);
                // The edit of profile 1 to 99 is not written, and its stored value stays 30000.
                Assert.Equal("30000", stored.Rows.Find(new object[] { SyncConst.DataSyncServerConfig.PingTime, 1 })[SyncConst.DataSyncServerConfig.Value]);
            }
        }

        [Fact]
        public void SavedSyncStartTypeIsReadBack()
        {
            using (new TestBase())
            {
                MPSettings settings = Load();
                // The value is checked on the same instance and again after a fresh load, so it
                // must be kept both in memory and in the base.
                settings.SaveSyncStartType(SyncStartType.RecoverTransmit);
                Assert.Equal(SyncStartType.RecoverTransmit, settings.SyncStartType);
                Assert.Equal(SyncStartType.RecoverTransmit, Load().SyncStartType);
            }
        }

        [Fact]
        public void SAreaMgrActionsAreStoredWithTheirNextUpdateNumber()
        {
            using (TestBase b = new TestBase())
            {
                MPSettings settings = Load();
                DataTable actions = settings.SAMgrAction;
                DataRow action = actions.NewRow();
                action[SyncConst.SAMgrAction.ActionID] = 1;
                action[SyncConst.SAMgrAction.ActionName] = "Цены";
                action[SyncConst.SAMgrAction.IsActive] = 1;
                action[SyncConst.DelFlagField] = 0;
                actions.Rows.Add(action);
                // Saving twice must not add a second row. After the two saves, both the row and
                // the table's entry in DataSyncDirs carry update number 2.
                settings.SaveSAreaMgrActions();
                settings.SaveSAreaMgrActions();

                DataRow stored = Assert.Single(b.Db.GetDir(SyncConst.SAMgrAction.TableName).Select());
                Assert.Equal("Цены", stored[SyncConst.SAMgrAction.ActionName]);
                Assert.Equal(0, Convert.ToInt32(stored[SyncConst.DelFlagField]));
                Assert.Equal(2, Convert.ToInt32(stored[SyncConst.UpdateNumField]));
                DataRow dir = b.Db.GetDir(SyncConst.DataSyncDirs.TableName).Rows.Find(SyncConst.SAMgrAction.TableName);
                Assert.Equal(2, Convert.ToInt32(dir[SyncConst.DataSyncDirs.UpdateNum]));
            }
        }

        [Fact]
        public void MailSettingsReachTheSettingsFile()
        {
            using (TestBase b = new TestBase())
            {
                MPSettings settings = Load();
                settings.SMTPSrv = "localhost:2525";
                settings.EMailAddressFrom = "server@example.org";
                settings.EMailAddressTo = "admin@example.org";
                settings.EMailMessageRepeatTime = 15;
                settings.SaveSettings();

                // Opening FileSettings on the test's path reads back what SaveSettings wrote to
                // that file.
                FileSettings.Init(b.SettingsPath);
                Assert.Equal("localhost:2525", FileSettings.GetString("SMTPServer"));
                Assert.Equal("server@example.org", FileSettings.GetString("EMailFrom"));
                Assert.Equal("admin@example.org", FileSettings.GetString("EMailTo"));
                // Values are stored as text, so the integer 15 reads back as the string "15".
                Assert.Equal("15", FileSettings.GetString("EMailMessageRepeatTime"));
            }
        }
    }
}
