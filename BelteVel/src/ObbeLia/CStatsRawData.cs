/*
 * Declares two small name-and-number records, one with an extra inout value, and a raw call
 * record.
 */
using System;

namespace ObbeLia
{
    public class CStatsTest
    {
        public string name;
        public int number;
    }

    public class CStatsTestInOut
    {
        public string name;
        public int number;
        public int inout;
    }

    /// <summary>
    /// The fields are private and there are no constructors or other members, so every instance
    /// keeps defaults: null strings, zero integers and DateTime.MinValue.
    /// </summary>
    public class CStatsRawData
    {
        private string _userGuid;
        private int _uccess;
        private int _incommingCall;
        private int _internalCall;

        private DateTime _timeStart;
        private DateTime _timeStart1;
        private DateTime _timeEnd;

        private int _pickupTime;
        private int _totalCallTime;
        private int _speakingTime;

        private int _callYear;
        private int _callMonth;
        private int _callDay;
        private int _callDayofWeek;
        private int _callHour;

        private string _userName;
        private string _groupName;
        private string _contactName;
    }
}
