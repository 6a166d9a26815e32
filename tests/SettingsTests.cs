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
        private static MPSettings Load()
        {
            MPSettings settings = new MPSettings();
            settings.LoadSettings();
            return settings;
        }

        [Fact]
        public void EveryPropertyReadsAndWritesOnANewBase()
        {
            using (new TestBase())
            {
                MPSettings settings = Load();
                foreach (PropertyInfo property in typeof(MPSettings).GetProperties(BindingFlags.Instance | BindingFlags.NonPublic))
                {
                    if (!property.CanRead) continue;
                    object value = property.GetValue(settings, null);
                    if (property.CanWrite) property.SetValue(settings, value, null);
                }
                settings.SaveSettings();
                Load();
            }
        }

        [Fact]
        public void SavedSettingsSurviveANewLoad()
        {
            using (TestBase b = new TestBase())
            {
                MPSettings settings = Load();
                settings.LocalSystemName = "Склад 2";
                settings.ClientsPort = 7400;
                settings.UsePump = true;
                settings.LockPassword = "тайна";
                ScheduleParam schedule = settings.ArcScheduleParam;
                schedule.PeriodTp = PeriodType.Month;
                schedule.StartAtDay = 15;
                schedule.StartAtTime = new DateTime(2026, 1, 1, 3, 30, 0);
                settings.ArcScheduleParam = schedule;
                DataTable clients = settings.ScheduledClients;
                DataRow client = clients.NewRow();
                client[SyncConst.ScheduledClients.EntryName] = "Касса 1";
                client[SyncConst.ScheduledClients.ConnParam] = "kassa1:7300";
                client[SyncConst.ScheduledClients.ChannelType] = "Tcp";
                client[SyncConst.ScheduledClients.IsActive] = 1;
                client[SyncConst.ScheduledClients.Priority] = 0;
                clients.Rows.Add(client);
                settings.ScheduledClients = clients;
                settings.SaveSettings();

                settings = Load();
                Assert.Equal("Склад 2", settings.LocalSystemName);
                Assert.Equal(7400, settings.ClientsPort);
                Assert.True(settings.UsePump);
                Assert.True(settings.UseSync);
                Assert.Equal("тайна", settings.LockPassword);
                DataRow stored = b.Db.GetDir(SyncConst.DataSrvConfig.TableName).Rows.Find(SyncConst.DataSrvConfig.LockPassword);
                Assert.NotEqual("тайна", stored[SyncConst.DataSrvConfig.Value]);
                Assert.Equal(PeriodType.Month, settings.ArcScheduleParam.PeriodTp);
                Assert.Equal(15, settings.ArcScheduleParam.StartAtDay);
                Assert.Equal(new TimeSpan(3, 30, 0), settings.ArcScheduleParam.StartAtTime.TimeOfDay);
                RemoteClient remote = (RemoteClient)Assert.Single(settings.ScheduledClientsList);
                Assert.Equal("Касса 1", remote.entryName);
                Assert.Equal(ChannelType.Tcp, remote.channelType);
            }
        }

        [Fact]
        public void SyncParamShowsSecondsAndWritesMillisecondsForTheUserProfileOnly()
        {
            using (TestBase b = new TestBase())
            {
                MPSettings settings = Load();
                DataTable param = settings.SyncParam;
                DataRow user = param.Rows.Find(new object[] { SyncConst.DataSyncServerConfig.PingTime, SyncConst.UserSyncProfileID });
                DataRow other = param.Rows.Find(new object[] { SyncConst.DataSyncServerConfig.PingTime, 1 });
                Assert.Equal("30", user[SyncConst.DataSyncServerConfig.Value]);
                user[SyncConst.DataSyncServerConfig.Value] = "45";
                other[SyncConst.DataSyncServerConfig.Value] = "99";
                settings.SyncParam = param;
                settings.SaveSettings();

                DataTable stored = b.Db.GetDir(SyncConst.DataSyncServerConfig.TableName);
                Assert.Equal("45000", stored.Rows.Find(new object[] { SyncConst.DataSyncServerConfig.PingTime, SyncConst.UserSyncProfileID })[SyncConst.DataSyncServerConfig.Value]);
                Assert.Equal("30000", stored.Rows.Find(new object[] { SyncConst.DataSyncServerConfig.PingTime, 1 })[SyncConst.DataSyncServerConfig.Value]);
            }
        }

        [Fact]
        public void SavedSyncStartTypeIsReadBack()
        {
            using (new TestBase())
            {
                MPSettings settings = Load();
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

                FileSettings.Init(b.SettingsPath);
                Assert.Equal("localhost:2525", FileSettings.GetString("SMTPServer"));
                Assert.Equal("server@example.org", FileSettings.GetString("EMailFrom"));
                Assert.Equal("admin@example.org", FileSettings.GetString("EMailTo"));
                Assert.Equal("15", FileSettings.GetString("EMailMessageRepeatTime"));
            }
        }
    }
}
