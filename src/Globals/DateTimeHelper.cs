using System;
using System.Globalization;

namespace QuaneRen.Globals
{
    /// <summary>
    /// The time format of the log and the settings tables: yyyyMMddHHmmssfff, which sorts as a
    /// string in the order of the times.
    /// </summary>
    public static class DateTimeHelper
    {
        public const string LogDateFormat = "yyyyMMddHHmmssfff";

        public static string ToLogDate(DateTime time)
        {
            return time.ToString(LogDateFormat, CultureInfo.InvariantCulture);
        }

        public static DateTime LogToDate(string value)
        {
            return DateTime.ParseExact(value, LogDateFormat, CultureInfo.InvariantCulture);
        }
    }
}
