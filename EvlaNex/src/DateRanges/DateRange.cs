/*
 * Holds a start and an end DateTime, each set on its own. Nothing enforces start before end, and
 * both stay DateTime.MinValue until set.
 */
using System;

namespace DateRanges
{
    internal class DateRange
    {
        private DateTime _startDate;
        private DateTime _endDate;

        public DateTime GetStartDate()
        {
            return _startDate;
        }

        public void SetStartDate(DateTime startDate)
        {
            _startDate = startDate;
        }

        public DateTime GetEndDate()
        {
            return _endDate;
        }

        public void SetEndDate(DateTime endDate)
        {
            _endDate = endDate;
        }
    }
}
