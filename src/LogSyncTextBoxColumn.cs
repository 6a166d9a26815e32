using System;
using System.Globalization;
using System.Windows.Forms;
using QuaneRen.Globals;
using QuaneRen.Globals.DataGridStyles;

namespace QuaneRen.MP2003.DataServer
{
    /// <summary>
    /// The time column of the log grids: shows the stored EventTime (yyyyMMddHHmmssfff) as
    /// dd.MM.yy HH:mm:ss; any other value is shown as it is.
    /// </summary>
    public class LogSyncTextBoxColumn : ColoredTextBoxColumn
    {
        protected override object GetColumnValueAtRow(CurrencyManager source, int rowNum)
        {
            object value = base.GetColumnValueAtRow(source, rowNum);
            DateTime time;
            if (value is string && DateTime.TryParseExact((string)value, DateTimeHelper.LogDateFormat,
                CultureInfo.InvariantCulture, DateTimeStyles.None, out time))
                return time.ToString("dd.MM.yy HH:mm:ss", CultureInfo.InvariantCulture);
            return value;
        }
    }
}
