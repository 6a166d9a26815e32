using System.Globalization;

namespace QuaneRen.Globals
{
    public static class StringHelper
    {
        /// <summary>
        /// True for a whole number with an optional sign that fits an int; false for "" and text.
        /// </summary>
        public static bool IsNumeric(string value)
        {
            int number;
            return int.TryParse(value, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out number);
        }
    }
}
