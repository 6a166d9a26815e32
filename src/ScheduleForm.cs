/*
 * Edits a ScheduleParam, the archive schedule. The Param setter loads the controls and the getter
 * reads them back, with Execute showing the dialog in between. The period-type combo's index is
 * cast to PeriodType, and choosing a type rebuilds the day list. The day is kept in startAtDay
 * instead of the day combo, so it survives a switch between weeks and months.
 */
using System;
using System.Windows.Forms;
using QuaneRen.MP2003.Globals;

namespace QuaneRen.MP2003.DataServer
{
    /// <summary>
    /// The archive schedule: from a date on, every N days, weeks or months at a time of day; for
    /// weeks on a day of the week (1 = Monday .. 7 = Sunday), for months on a day of the month.
    /// </summary>
    internal class ScheduleForm : Form
    {
        private static readonly string[] WeekDays = { "Понедельник", "Вторник", "Среда", "Четверг", "Пятница", "Суббота", "Воскресенье" };
        private static readonly string[] Units = { "дн.", "нед.", "мес." };
        private static readonly string[] DayLabels = { "День:", "День недели:", "День месяца:" };

        private DateTimePicker ctlStartFrom;
        private DateTimePicker ctlStartTime;
        private ComboBox ctlPeriodType;
        private NumericUpDown ctlPeriodVal;
        private Label lblUnit;
        private Label lblDay;
        private ComboBox ctlDay;
        /// <summary>
        /// A 1-based day: 1..7 for weeks or 1..31 for months. It changes only when the user picks
        /// an item in ctlDay.
        /// </summary>
        private byte startAtDay = 1;

        internal ScheduleForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            DialogLayout.AddLabel(this, "Начиная с даты:", 10, 12);
            ctlStartFrom = DialogLayout.Add(this, new DateTimePicker(), 160, 12, 160, 0);
            ctlStartFrom.Format = DateTimePickerFormat.Short;
            DialogLayout.AddLabel(this, "Время запуска:", 10, 42);
            ctlStartTime = DialogLayout.Add(this, new DateTimePicker(), 160, 42, 80, 0);
            ctlStartTime.Format = DateTimePickerFormat.Custom;
            ctlStartTime.CustomFormat = "HH:mm";
            ctlStartTime.ShowUpDown = true;
            DialogLayout.AddLabel(this, "Периодичность:", 10, 72);
            ctlPeriodType = DialogLayout.Add(this, new ComboBox(), 160, 72, 160, 0);
            ctlPeriodType.DropDownStyle = ComboBoxStyle.DropDownList;
            ctlPeriodType.Items.AddRange(new object[] { "Ежедневно", "Еженедельно", "Ежемесячно" });
            ctlPeriodType.SelectedIndexChanged += ctlPeriodType_SelectedIndexChanged;
            DialogLayout.AddLabel(this, "Повторять каждые:", 10, 102);
            ctlPeriodVal = DialogLayout.Add(this, new NumericUpDown(), 160, 102, 60, 0);
            ctlPeriodVal.Minimum = 1;
            ctlPeriodVal.Maximum = byte.MaxValue;
            lblUnit = DialogLayout.AddLabel(this, "", 226, 102);
            lblDay = DialogLayout.AddLabel(this, "", 10, 132);
            ctlDay = DialogLayout.Add(this, new ComboBox(), 160, 132, 160, 0);
            ctlDay.DropDownStyle = ComboBoxStyle.DropDownList;
            ctlDay.SelectedIndexChanged += delegate { if (ctlDay.SelectedIndex >= 0) startAtDay = (byte)(ctlDay.SelectedIndex + 1); };
            DialogLayout.Setup(this, "Расписание архивирования", 330, 206, null);
        }

        internal ScheduleParam Param
        {
            get
            {
                ScheduleParam param;
                param.DayStartFrom = ctlStartFrom.Value.Date;
                // The time of day is carried on the start date, so a start date with 14:30 picked
                // gives that date at 14:30.
                param.StartAtTime = ctlStartFrom.Value.Date + new TimeSpan(ctlStartTime.Value.Hour, ctlStartTime.Value.Minute, 0);
                param.StartAtDay = startAtDay;
                param.PeriodTp = (PeriodType)ctlPeriodType.SelectedIndex;
                param.PeriodVal = (byte)ctlPeriodVal.Value;
                return param;
            }
            set
            {
                // DateTimePicker rejects values below its minimum, so a DayStartFrom like
                // default(DateTime) shows as today instead.
                ctlStartFrom.Value = value.DayStartFrom < DateTimePicker.MinimumDateTime ? DateTime.Today : value.DayStartFrom;
                ctlStartTime.Value = DateTime.Today + value.StartAtTime.TimeOfDay;
                ctlPeriodVal.Value = Math.Max((byte)1, value.PeriodVal);
                startAtDay = Math.Max((byte)1, value.StartAtDay);
                // Going through -1 makes SelectedIndexChanged fire even when the type is
                // unchanged, so ctlDay is rebuilt for the new startAtDay.
                ctlPeriodType.SelectedIndex = -1;
                ctlPeriodType.SelectedIndex = (int)value.PeriodTp;
            }
        }

        internal DialogResult Execute()
        {
            return ShowDialog();
        }

        /// <summary>
        /// Offers the days of the week or of the month, as the period type asks, keeping the day.
        /// </summary>
        private void ctlPeriodType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ctlPeriodType.SelectedIndex < 0)
                return;
            PeriodType type = (PeriodType)ctlPeriodType.SelectedIndex;
            // The day is taken before the list is rebuilt; ctlDay's handler ignores index -1, so
            // clearing the list does not change it.
            byte day = startAtDay;
            // Units and DayLabels are indexed by the PeriodType value, in the same order as the
            // combo's items.
            lblUnit.Text = Units[(int)type];
            ctlDay.Items.Clear();
            if (type == PeriodType.Week)
                ctlDay.Items.AddRange(WeekDays);
            else if (type == PeriodType.Month)
            {
                for (int i = 1; i <= 31; i++)
                    ctlDay.Items.Add(i.ToString());
            }
            lblDay.Text = DayLabels[(int)type];
            lblDay.Enabled = ctlDay.Enabled = type != PeriodType.Day;
            if (ctlDay.Enabled)
                ctlDay.SelectedIndex = Math.Min(day, ctlDay.Items.Count) - 1;
        }
    }
}
