/*
 * Computes the next run of a schedule that repeats every PeriodVal months, weeks or days from
 * DayStartFrom, at the time of day in StartAtTime; any period type other than month or week steps
 * by days, and a PeriodVal below 1 counts as 1.
 */
using System;

namespace QuaneRen.MP2003.Globals
{
    public static class SchedulerCalculator
    {
        /// <summary>
        /// The first session of the archive schedule at or after now.
        /// </summary>
        public static DateTime CalculateNextArcSession(ScheduleParam param)
        {
            return CalculateNextArcSession(param, DateTime.Now);
        }

        public static DateTime CalculateNextArcSession(ScheduleParam param, DateTime now)
        {
            int step = Math.Max(1, (int)param.PeriodVal);
            TimeSpan time = param.StartAtTime.TimeOfDay;
            DateTime start = param.DayStartFrom.Date;

            if (param.PeriodTp == PeriodType.Month)
            {
                DateTime month = new DateTime(start.Year, start.Month, 1);
                DateTime session = DayOfMonth(month, param.StartAtDay) + time;
                // Months are tried in steps from DayStartFrom's month until the session is neither
                // before now nor before the start; DayOfMonth clamps day 31 to the 30th in a
                // 30-day month and turns day 0 into the 1st.
                while (session < now || session < start)
                {
                    month = month.AddMonths(step);
                    session = DayOfMonth(month, param.StartAtDay) + time;
                }
                return session;
            }

            int stepDays = step;
            // The start moves forward to weekday StartAtDay % 7, with DayOfWeek counting Sunday as
            // 0, so 0 and 7 both mean Sunday.
            if (param.PeriodTp == PeriodType.Week)
            {
                stepDays = 7 * step;
                while ((int)start.DayOfWeek != param.StartAtDay % 7) start = start.AddDays(1);
            }
            DateTime next = start + time;
            // Only whole periods are added: with stepDays 3 and next 4.5 days before now,
            // Ceiling(1.5) = 2, so next moves 6 days ahead; a session exactly at now is returned
            // as is.
            if (next < now)
                next = next.AddDays(stepDays * Math.Ceiling((now - next).TotalDays / stepDays));
            return next;
        }

        private static DateTime DayOfMonth(DateTime month, byte day)
        {
            int last = DateTime.DaysInMonth(month.Year, month.Month);
            return month.AddDays(Math.Min(Math.Max(1, (int)day), last) - 1);
        }
    }
}
