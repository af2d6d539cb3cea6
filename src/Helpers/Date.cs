using System;
using System.Globalization;

namespace VL1.Helpers
{
    /// <summary>
    /// Times are kept as doubles counting days, as OLE Automation dates do, so the whole part is
    /// the day and the fraction the time of day.
    /// </summary>
    public class Date
    {
        public double time;

        /// <summary>
        /// A Date for now.
        /// </summary>
        public Date()
        {
            time = DateTime.Now.ToOADate();
        }

        /// <summary>
        /// One second after the midnight that starts the day of t.
        /// </summary>
        public static double justAfterMidnight(double t)
        {
            return Math.Floor(t) + 1.0 / (24 * 60 * 60);
        }

        /// <summary>
        /// Reads Amazon's dates: "2004-06-15", "2004-06" or "2004". Anything else gives 0.
        /// </summary>
        public static double parse(string s)
        {
            string[] formats = { "yyyy-MM-dd", "yyyy-MM", "yyyy" };
            DateTime d;
            if (DateTime.TryParseExact(s, formats, CultureInfo.InvariantCulture, DateTimeStyles.None, out d))
                return d.ToOADate();
            return 0;
        }

        public static string toString(double t)
        {
            return DateTime.FromOADate(t).ToShortDateString();
        }
    }
}
