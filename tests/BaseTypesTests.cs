/*
 * xUnit tests of shared base types: FileSettings keeping plain and encrypted parameters,
 * ParamParser's block-type strings, SchedulerCalculator's next session, DateTimeHelper's log-date
 * strings, and BaseVersion comparison. Only the first test touches disk, through a temp file with
 * a unique name that it always deletes. FileSettings is used through static calls, and Init points
 * it at a file, so the test re-reads the settings by calling Init a second time.
 */
using System;
using System.IO;
using QuaneRen.Globals;
using QuaneRen.MP2003.Globals;
using Xunit;

namespace DataServer.Tests
{
    public class BaseTypesTests
    {
        [Fact]
        public void FileSettingsKeepsPlainAndEncryptedValuesAcrossInit()
        {
            string path = Path.Combine(Path.GetTempPath(), "fs_" + Guid.NewGuid().ToString("N") + ".xml");
            try
            {
                // The file does not exist yet, so IsSettingsExist stays false until the first
                // SetParameter writes it.
                FileSettings.Init(path);
                Assert.False(FileSettings.IsSettingsExist());
                FileSettings.SetParameter("login", "postgres", false, "");
                FileSettings.SetParameter("psw", "секрет", true, "");
                Assert.True(FileSettings.IsSettingsExist());
                // The value set with the encryption flag must not appear as plain text in the
                // file.
                Assert.DoesNotContain("секрет", File.ReadAllText(path));

                // Calling Init again reloads from the file, so the asserts below check what was
                // written to disk, including the decrypted password and the defaults returned for
                // missing keys.
                FileSettings.Init(path);
                Assert.Equal("postgres", FileSettings.GetString("login"));
                Assert.Equal("секрет", FileSettings.GetString("psw"));
                Assert.Equal("x", FileSettings.GetString("absent", "x"));
                Assert.Equal(7, FileSettings.GetInt("absent", 7));
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void ParamParserRoundTripsBlockTypes()
        {
            BlockType both = BlockType.Work | BlockType.Sync;
            Assert.Equal("Work|Sync", ParamParser.BlockTypeToString(both));
            Assert.Equal(both, ParamParser.StringToBlockType(ParamParser.BlockTypeToString(both)));
            // This passes only if SYNC and Sync have the same value, since the string made from
            // Sync is parsed and compared with SYNC.
            Assert.Equal(BlockType.SYNC, ParamParser.StringToBlockType(ParamParser.BlockTypeToString(BlockType.Sync)));
            Assert.Equal(BlockType.Unblock, ParamParser.StringToBlockType(""));
            Assert.Equal("", ParamParser.BlockTypeToString(BlockType.UNDEFINED));
        }

        /// <summary>
        /// ScheduleParam is a value type. Declaring it without new compiles only because every
        /// field is assigned before it is returned. The expected results below carry only the hour
        /// of StartAtTime, not its date.
        /// </summary>
        private static ScheduleParam Schedule(PeriodType type, byte day, byte period, DateTime from, int hour)
        {
            ScheduleParam param;
            param.DayStartFrom = from;
            param.StartAtTime = new DateTime(2000, 1, 1, hour, 0, 0);
            param.StartAtDay = day;
            param.PeriodTp = type;
            param.PeriodVal = period;
            return param;
        }

        [Fact]
        public void SchedulerGivesNextDailyAndMonthlySession()
        {
            DateTime now = new DateTime(2026, 12, 14, 10, 30, 0);
            DateTime from = new DateTime(2026, 12, 1);

            // Daily at 12:00: still ahead today. Daily at 02:00: passed today, so tomorrow.
            Assert.Equal(new DateTime(2026, 12, 14, 12, 0, 0),
                SchedulerCalculator.CalculateNextArcSession(Schedule(PeriodType.Day, 1, 1, from, 12), now));
            Assert.Equal(new DateTime(2026, 12, 15, 2, 0, 0),
                SchedulerCalculator.CalculateNextArcSession(Schedule(PeriodType.Day, 1, 1, from, 2), now));
            // Every third day from the 1st: the 1st, 4th, ..., 13th, 16th.
            Assert.Equal(new DateTime(2026, 12, 16, 2, 0, 0),
                SchedulerCalculator.CalculateNextArcSession(Schedule(PeriodType.Day, 1, 3, from, 2), now));

            // Monthly on the 20th, and on the 10th (passed this month: next month).
            Assert.Equal(new DateTime(2026, 12, 20, 3, 0, 0),
                SchedulerCalculator.CalculateNextArcSession(Schedule(PeriodType.Month, 20, 1, from, 3), now));
            Assert.Equal(new DateTime(2027, 1, 10, 3, 0, 0),
                SchedulerCalculator.CalculateNextArcSession(Schedule(PeriodType.Month, 10, 1, from, 3), now));
            // The 31st in a shorter month is its last day.
            Assert.Equal(new DateTime(2027, 2, 28, 3, 0, 0),
                SchedulerCalculator.CalculateNextArcSession(Schedule(PeriodType.Month, 31, 1, new DateTime(2027, 2, 1), 3), now));
        }

        [Fact]
        public void LogDatesSortAsTheirTimes()
        {
            DateTime[] times =
            {
                new DateTime(2026, 1, 2, 3, 4, 5, 6), new DateTime(2026, 1, 2, 3, 4, 5, 60),
                new DateTime(2026, 10, 1, 0, 0, 0), new DateTime(2027, 2, 1, 23, 59, 59, 999)
            };
            // Ordinal order has to match time order. The 6 ms and 60 ms pair needs padded
            // milliseconds, and January against October needs padded months.
            for (int i = 1; i < times.Length; i++)
                Assert.True(string.CompareOrdinal(DateTimeHelper.ToLogDate(times[i - 1]), DateTimeHelper.ToLogDate(times[i])) < 0);
            // The value round-trips with its milliseconds intact.
            Assert.Equal(times[1], DateTimeHelper.LogToDate(DateTimeHelper.ToLogDate(times[1])));
        }

        [Fact]
        public void BaseVersionComparesHighThenLowPart()
        {
            // The parts are compared as whole numbers: 4.3 is less than 4.25 because 3 < 25, the
            // opposite of decimal order.
            Assert.True(new BaseVersion(4, 3) < new BaseVersion(4, 25));
            Assert.True(new BaseVersion(5, 0) > new BaseVersion(4, 25));
            Assert.True(new BaseVersion(4, 25) == new BaseVersion(4, 25));
            Assert.False(new BaseVersion(0, 0) != new BaseVersion(0, 0));
            Assert.Equal("4.25", new BaseVersion(4, 25).ToString());
        }
    }
}
