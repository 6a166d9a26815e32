/*
 * A dialog for the schedule of the client sync: a typed list of times and an optional period in
 * minutes. ParseTimetable turns the text into sorted, distinct times, or null on any bad entry.
 * FormatTimetable writes such a list back as "hh:mm" entries joined by commas. The Timetable
 * getter uses the two together to normalise whatever was typed, and btnOk_Click uses
 * ParseTimetable to refuse OK while the text does not parse. The period box is enabled only while
 * its check box is ticked.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using QuaneRen.Globals.Forms;

namespace QuaneRen.MP2003.DataServer
{
    /// <summary>
    /// The schedule of the scheduled client sync: the times of day it runs at, and optionally a
    /// period in minutes. The timetable is a comma-separated list of times "HH:mm", in ascending
    /// order without repeats, for example "08:00,13:30,20:00"; "" means no fixed times.
    /// </summary>
    internal class SyncTimetableForm : Form
    {
        private TextBox ctlTimetable;
        private CheckBox ctlUsePeriod;
        private NumericUpDown ctlPeriod;

        internal SyncTimetableForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            DialogLayout.AddLabel(this, "Время синхронизации (ЧЧ:ММ через запятую):", 10, 10);
            ctlTimetable = DialogLayout.Add(this, new TextBox(), 10, 34, 360, 0);
            DialogLayout.AddLabel(this, "Например: 08:00, 13:30, 20:00", 10, 60);
            ctlUsePeriod = DialogLayout.Add(this, new CheckBox(), 10, 92, 0, 0);
            ctlUsePeriod.AutoSize = true;
            ctlUsePeriod.Text = "Синхронизировать каждые";
            ctlUsePeriod.CheckedChanged += delegate { ctlPeriod.Enabled = ctlUsePeriod.Checked; };
            ctlPeriod = DialogLayout.Add(this, new NumericUpDown(), 220, 92, 70, 0);
            ctlPeriod.Minimum = 1;
            ctlPeriod.Maximum = 1440;
            ctlPeriod.Enabled = false;
            DialogLayout.AddLabel(this, "мин.", 295, 92);
            DialogLayout.Setup(this, "Расписание синхронизации клиентов", 380, 166, btnOk_Click);
        }

        internal string Timetable
        {
            get
            {
                List<TimeSpan> times = ParseTimetable(ctlTimetable.Text);
                // For example, " 13:30, 8:00,13:30" comes back as "08:00,13:30". Text that does
                // not parse is returned exactly as typed, so callers can receive an invalid
                // timetable if they read it without going through OK.
                return times == null ? ctlTimetable.Text : FormatTimetable(times);
            }
            set { ctlTimetable.Text = value; }
        }

        internal bool UsePeriod
        {
            get { return ctlUsePeriod.Checked; }
            set { ctlUsePeriod.Checked = value; }
        }

        /// <summary>The period in minutes.</summary>
        internal int Period
        {
            get { return (int)ctlPeriod.Value; }
            // Clamped because NumericUpDown.Value throws outside Minimum..Maximum. For example, 0
            // becomes 1 and 2000 becomes 1440.
            set { ctlPeriod.Value = Math.Min(ctlPeriod.Maximum, Math.Max(ctlPeriod.Minimum, value)); }
        }

        internal DialogResult Excecute()
        {
            return ShowDialog();
        }

        /// <summary>
        /// The times of a timetable, sorted and without repeats; null if an entry is not a time
        /// "H:mm" or "HH:mm". Blank entries are skipped.
        /// </summary>
        internal static List<TimeSpan> ParseTimetable(string text)
        {
            List<TimeSpan> times = new List<TimeSpan>();
            // Splitting "" gives a single empty entry, which is skipped, so an empty timetable
            // gives an empty list rather than null.
            foreach (string entry in text.Split(','))
            {
                if (entry.Trim().Length == 0)
                    continue;
                DateTime time;
                // Only the time of day of the parsed value is kept. "24:00" fails because H stops
                // at 23, and "8:5" or "08:00:00" fail because neither format matches them.
                if (!DateTime.TryParseExact(entry.Trim(), new string[] { "H:mm", "HH:mm" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out time))
                    return null;
                if (!times.Contains(time.TimeOfDay))
                    times.Add(time.TimeOfDay);
            }
            times.Sort();
            return times;
        }

        internal static string FormatTimetable(List<TimeSpan> times)
        {
            string[] entries = new string[times.Count];
            for (int i = 0; i < times.Count; i++)
                entries[i] = times[i].ToString("hh\\:mm");
            return string.Join(",", entries);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (ParseTimetable(ctlTimetable.Text) == null)
            {
                MPMessage.ShowWarning("Неверное время в расписании. Укажите время в виде ЧЧ:ММ через запятую, например 08:00, 13:30.");
                ctlTimetable.Focus();
                return;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
