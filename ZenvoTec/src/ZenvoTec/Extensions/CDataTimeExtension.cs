namespace ZenvoTec.Extensions
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using ZenvoTec.Enums;

    /// <summary>
    /// CDataTimeExtension class
    /// </summary>
    public static class CDataTimeExtension
    {
        /// <summary>
        /// Gets the ISO 8601 week of year.
        /// </summary>
        /// <param name="time">The time.</param>
        /// <returns></returns>
        public static int GetIso8601WeekOfYear(this DateTime time)
        {
            // Seuls les jeudi, vendredi et samedi déterminer le numéro de semaine.
            DayOfWeek day = CultureInfo.InvariantCulture.Calendar.GetDayOfWeek(time);
            // Monday to Wednesday move forward to Thursday of the same week. Thursday decides
            // which year owns the week under ISO 8601, so the week number then follows the
            // FirstFourDayWeek rule. For example, Monday 2007-12-31 moves to 2008-01-03 and
            // returns week 1.
            if (day >= DayOfWeek.Monday && day <= DayOfWeek.Wednesday)
            {
                time = time.AddDays(3);
            }

            // Renvoie du numéro de semaine.
            return CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(time, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
        }

        /// <summary>
        /// Gets the name of the current date.
        /// </summary>
        /// <param name="dateTime">The date time.</param>
        /// <returns></returns>
        public static EDateNames GetCurrentDateName(this DateTime dateTime)
        {
            // Uses local time, so a UTC dateTime can fall on the wrong day near midnight.
            var now = DateTime.Now;
            if (now.Date == dateTime.Date)
            {
                return EDateNames.TODAY;
            }
            if (now.AddDays(-1).Date == dateTime.Date)
            {
                return EDateNames.YESTERDAY;
            }
            return EDateNames.BEFORE;
        }

        /// <summary>
        /// Both dates are accepted in either order. The walk starts at the first day of the earlier
        /// month and stops before the later date. For 15 Jan and 1 Mar it yields (1, y) and (2, y);
        /// equal dates yield nothing.
        /// </summary>
        public static IEnumerable<(int Month, int Year)> GetMonthsBetween(this DateTime startDate, DateTime endDate)
        {
            DateTime iterator;
            DateTime limit;

            if (endDate > startDate)
            {
                iterator = new DateTime(startDate.Year, startDate.Month, 1);
                limit = endDate;
            }
            else
            {
                iterator = new DateTime(endDate.Year, endDate.Month, 1);
                limit = startDate;
            }

            while (iterator < limit)
            {
                yield return (iterator.Month, iterator.Year);

                iterator = iterator.AddMonths(1);
            }
        }

        /// <summary>
        /// Determines whether the specified datetime is first day of month.
        /// </summary>
        /// <param name="datetime">The datetime.</param>
        /// <returns>
        ///   <c>true</c> if the specified datetime is first day of month; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsFirstDayOfMonth(this DateTime datetime)
        {
            if (datetime.Day == 1)
                return true;
            return false;
        }

        /// <summary>
        /// Determines whether the specified datetime is last day of month.
        /// </summary>
        /// <param name="datetime">The datetime.</param>
        /// <returns>
        ///   <c>true</c> if the specified datetime is last day of month; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsLastDayOfMonth(this DateTime datetime)
        {
            var lastDay = DateTime.DaysInMonth(datetime.Year, datetime.Month);
            if (datetime.Day == lastDay)
                return true;
            return false;
        }

        /// <summary>
        /// Gets the days in year.
        /// </summary>
        /// <param name="datetime">The datetime.</param>
        /// <returns></returns>
        public static int GetDaysInYear(this DateTime datetime)
        {
            // Subtracting the two New Year dates gives 366 in leap years and 365 otherwise.
            var firstDayOfYear = new DateTime(datetime.Year, 1, 1);
            var firstDayOfNext = new DateTime(datetime.Year + 1, 1, 1);
            var days = firstDayOfNext - firstDayOfYear;
            return days.Days;
        }
    }
}
