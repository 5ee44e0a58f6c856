using System;
using System.Collections.Generic;
using RaldaNo;
using TWS_Context;

namespace TWS_RulesController
{
    public class CRuleRangeDate
    {
        /// <summary>
        /// get DateMax to UTC
        /// </summary>
        /// <returns></returns>
        public static DateTime DateMax
        {
            get
            {
                DateTime dtMax = DateTime.MaxValue;
                dtMax = dtMax.ToUniversalTime();
                // Truncates to whole milliseconds: there are 10000 ticks per millisecond, so
                // 12345678 ticks becomes 12340000.
                return new DateTime(Convert.ToInt64(Math.Floor(Convert.ToDecimal(dtMax.Ticks / 10000)) * 10000), DateTimeKind.Utc);
            }
        }

        /// <summary>
        /// get DateMin to UTC
        /// </summary>
        /// <returns></returns>
        public static DateTime DateMin
        {
            get
            {
                // 1901-01-01 local time converted to UTC, then truncated to whole milliseconds
                // like DateMax.
                DateTime dtMin = new DateTime(1901, 1, 1, 0, 0, 0);
                dtMin = dtMin.ToUniversalTime();
                return new DateTime(Convert.ToInt64(Math.Floor(Convert.ToDecimal(dtMin.Ticks / 10000)) * 10000), DateTimeKind.Utc);
            }
        }

        /// <summary>
        /// Get TimeMax - Seconds Per Day - 1
        /// </summary>
        /// <returns></returns>
        public static int TimeMaxInMSecond
        {
            get
            {
                // Despite the name, this value is in seconds: 86399 is 23:59:59.
                return 86399;
            }
        }

        /// <summary>
        /// get TimeMin
        /// </summary>
        /// <returns></returns>
        public static int TimeMinInMSecond
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// return an array of type contain all the type who priority is equal or superior
        /// </summary>
        /// <returns></returns>
        public static EPresenceType[] GetPresencesTopAndSamePriorityThan(int instant)
        {
            EPresenceType[] presences = null;
            // An instant encodes its presence class in the tens digit and its state in the units
            // digit. For example, 23 gives class 2 and state 3.
            int presenceType = Convert.ToInt32(instant / 10);

            switch (presenceType)
            {
                case 0: //unconditionally
                    presences = new EPresenceType[1];
                    presences[0] = EPresenceType.None;
                    break;
                case 1: //calendar
                    presences = new EPresenceType[3];
                    presences[0] = EPresenceType.None;
                    presences[1] = EPresenceType.TwsStatus;
                    presences[2] = EPresenceType.CalendarState;
                    break;
                case 2: //twsapp
                    // For the Ready state, calendar rules are also ranked alongside TwsStatus. Any
                    // other TwsStatus state yields only None and TwsStatus.
                    if (instant == CRuleInstant.GetInstantInt(EPresenceType.TwsStatus, (object)ETWSState.Ready)) //if Ready => top (None, Presence)
                    {
                        presences = new EPresenceType[3];
                        presences[0] = EPresenceType.None;
                        presences[1] = EPresenceType.TwsStatus;
                        presences[2] = EPresenceType.CalendarState;
                    }
                    else
                    {
                        presences = new EPresenceType[2];
                        presences[0] = EPresenceType.None;
                        presences[1] = EPresenceType.TwsStatus;
                    }
                    break;
                case 3://aucune
                    // Class 3, or any other class, returns null.
                    break;
            }
            return presences;
        }

        /// <summary>
        /// return an array of type contain all the type who priority is superior
        /// </summary>
        /// <returns></returns>
        public static EPresenceType[] GetPresencesTopPriorityThan(int instant)
        {
            EPresenceType[] presences = null;
            int presenceType = Convert.ToInt32(instant / 10);

            switch (presenceType)
            {
                case 1: //calendar => (toutes, status)
                    presences = new EPresenceType[2];
                    presences[0] = EPresenceType.None;
                    presences[1] = EPresenceType.TwsStatus;
                    break;
                case 2: //twsapp
                    if (instant == CRuleInstant.GetInstantInt(EPresenceType.TwsStatus, (object)ETWSState.Ready))  //if Ready => top (None, Calendar)
                    {
                        presences = new EPresenceType[2];
                        presences[0] = EPresenceType.None;
                        presences[1] = EPresenceType.CalendarState;
                    }
                    else
                    {
                        presences = new EPresenceType[1];
                        presences[0] = EPresenceType.None;
                    }
                    break;
                // Unconditional rules have nothing of higher priority, so the result is null.
                case 0: //unconditionally
                    break;
                case 3://aucune
                    break;
            }
            return presences;
        }

        /// <summary>
        /// getInstantEnumObj converts the instant enum value to index (enum - 1)
        /// </summary>
        /// <param name="instant"></param>
        /// <returns></returns>
        public static int GetInstantEnumObj(int instant)
        {
            int instantType = 0;
            int instantPresence;
            // Returns the units digit minus one as the index. For example, 13 gives 2. Instants
            // outside classes 1 and 2 give 0.
            int instantTypeDiv = Convert.ToInt32(instant / 10);
            switch (instantTypeDiv)
            {
                case 1://calendar
                    instantPresence = Convert.ToInt32(instant % 10);
                    try
                    {
                        instantType = instantPresence - 1; //(int)ECalendarState valCalendar => -1
                    }
                    catch
                    {
                        instantType = 0;
                    }
                    break;
                case 2: //twsapp
                    instantPresence = Convert.ToInt32(instant % 10);
                    try
                    {
                        instantType = instantPresence - 1; //(int)ETWSState valEnum => -1
                    }
                    catch
                    {
                        instantType = 0;
                    }
                    break;   // case 2 valTWSApp
            }//switch valTypeDiv

            return instantType;
        }

        public static bool IsInsideDate(DateTime dt, DateTime dtStartDay, DateTime dtEndDay)
        {
            // Only the call time is converted to UTC. The rule's start and end ticks are compared
            // as stored, with both bounds inclusive.
            long dtUtc = dt.ToUniversalTime().Ticks;
            long ruleStartDay = dtStartDay.Ticks;
            long ruleEndDay = dtEndDay.Ticks;
            if (ruleStartDay <= dtUtc && dtUtc <= ruleEndDay)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The seven days, Sunday first: a rule filtered on all of them is not day filtered.
        /// </summary>
        public static List<ERuleDaysOfWeek> GetAllDaysOfWeek()
        {
            return new List<ERuleDaysOfWeek> { ERuleDaysOfWeek.sun, ERuleDaysOfWeek.mon, ERuleDaysOfWeek.tue, ERuleDaysOfWeek.wed, ERuleDaysOfWeek.thur, ERuleDaysOfWeek.fri, ERuleDaysOfWeek.sat };
        }

        public static bool IsInsideDay(DateTime dt, List<ERuleDaysOfWeek> ruleDays)
        {
            // A null day list means every day applies. The weekday is taken in UTC and cast by its
            // numeric value to ERuleDaysOfWeek.
            DayOfWeek enCurrDay = dt.ToUniversalTime().DayOfWeek;
            return ruleDays == null || ruleDays.Contains((ERuleDaysOfWeek)enCurrDay);
        }

        public static bool IsInsideHour(DateTime dt, int timeStart, int timeEnd)
        {
            // Seconds since local midnight, in the range 0 to 86399, to compare against the rule's
            // start and end in seconds.
            int curTime = Convert.ToInt32(dt.ToLocalTime().TimeOfDay.TotalSeconds);

            //No time spcecify
            if (timeStart != -1 && timeEnd != -1)
            {
                //If normal Start is before End (for example from 8AM to 5PM)
                if (timeStart <= curTime && curTime <= timeEnd)
                {
                    return true;
                }
                //If reverse Start is after End (for example from 8PM to 5AM)
                if (timeStart > timeEnd && ((timeStart <= curTime && curTime < TimeMaxInMSecond) || (TimeMinInMSecond <= curTime && curTime <= timeEnd)))
                {
                    return true;
                }
            }
            else
            {
                // A value of -1 for either bound means no hour limit.
                return true;
            }
            return false;
        }
    }
}
