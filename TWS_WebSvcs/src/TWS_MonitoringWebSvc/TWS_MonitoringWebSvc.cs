using System;
using System.Collections.Generic;
using System.Linq;
using DorsaLix;
using RaldaNo;
using TWS_Context;
using TWS_Factory;
using TWS_Interfaces;
using TWS_Logger;

namespace TWS_MonitoringWebSvc
{
    /// <summary>
    /// Monitoring web service. Test lets a client see that the service answers; the presence
    /// statistics count the users of a domain (or one user) over the presence history that the
    /// event server keeps (CPresenceHistory, one entry per client connection).
    /// </summary>
    public class TWS_MonitoringWebSvc : IMonitoringService
    {
        public TWS_MonitoringWebSvc()
        {
            CFactory.Init();
        }

        public string Test()
        {
            return "test";
        }

        public CPresenceHistoryResult[] TWS_GetStatsPresenceHistoryByDomain(string domainGuid, DateTime dateStart, DateTime dateEnd, EStatsPeriode periode)
        {
            return history(usersOf(domainGuid), dateStart, dateEnd, periode);
        }

        public CPresenceHistoryResult[] TWS_GetStatsPresenceHistoryByUser(string userGuid, DateTime dateStart, DateTime dateEnd, EStatsPeriode periode)
        {
            return history(new[] { userGuid }, dateStart, dateEnd, periode);
        }

        /// <summary>
        /// The users of the domain with a connection open now, those connected before only, and
        /// those never connected.
        /// </summary>
        public CPresenceRealTime TWS_GetStatsPresence(string domainGuid)
        {
            try
            {
                string[] users = usersOf(domainGuid);
                List<CPresenceHistory> histories = historiesOf(users);
                int connected = users.Count(u => histories.Any(h => h.UserGuid == u && h.Connected));
                int never = users.Count(u => !histories.Any(h => h.UserGuid == u));
                return new CPresenceRealTime { Connected = connected, Disconnected = users.Length - connected - never, NeverConnected = never, Total = users.Length };
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Whether the user has a connection open now, with the times of his latest connection.
        /// </summary>
        public CPresenceRealTimeUser TWS_GetStatsPresenceUser(string domainGuid, string userGuid)
        {
            try
            {
                List<CPresenceHistory> histories = historiesOf(new[] { userGuid });
                CPresenceHistory latest = histories.OrderByDescending(h => h.ConnectedTime).FirstOrDefault();
                return new CPresenceRealTimeUser
                {
                    UserGuid = userGuid,
                    Connected = histories.Any(h => h.Connected),
                    ConnectedTime = latest != null ? latest.ConnectedTime.ToLocalTime() : DateTime.MinValue,
                    DisconnectedTime = latest != null && !latest.Connected ? latest.DisconnectedTime.ToLocalTime() : DateTime.MinValue
                };
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        #region Helpers

        private static string[] usersOf(string domainGuid)
        {
            return CContext.Database.Queryable<CContact>().Where(c => c.DomainGuid == domainGuid && c.IsUser).Select(c => c.Guid).ToArray();
        }

        private static List<CPresenceHistory> historiesOf(string[] userGuids)
        {
            return CContext.Database.Queryable<CPresenceHistory>().Where(h => userGuids.Contains(h.UserGuid)).ToList();
        }

        /// <summary>
        /// One result per period from dateStart to dateEnd: of the users, those with a connection
        /// open during the period, those connected before it only, and those never connected by
        /// its end. DAY_OF_WEEK periods are days, added up by day of the week.
        /// </summary>
        private static CPresenceHistoryResult[] history(string[] userGuids, DateTime dateStart, DateTime dateEnd, EStatsPeriode periode)
        {
            try
            {
                List<CPresenceHistory> histories = historiesOf(userGuids);
                List<CPresenceHistoryResult> results = new List<CPresenceHistoryResult>();
                for (DateTime start = dateStart; start < dateEnd; start = next(start, periode))
                {
                    DateTime end = next(start, periode);
                    int connected = userGuids.Count(u => histories.Any(h => h.UserGuid == u && h.ConnectedTime.ToLocalTime() < end && (h.Connected || h.DisconnectedTime.ToLocalTime() >= start)));
                    int never = userGuids.Count(u => !histories.Any(h => h.UserGuid == u && h.ConnectedTime.ToLocalTime() < end));
                    results.Add(new CPresenceHistoryResult { DateStart = start, DateEnd = end, Periode = periode, DayOfWeek = start.DayOfWeek, Connected = connected, Disconnected = userGuids.Length - connected - never, NeverConnected = never, Total = userGuids.Length });
                }
                if (periode == EStatsPeriode.DAY_OF_WEEK)
                {
                    results = results.GroupBy(r => r.DayOfWeek).Select(g => new CPresenceHistoryResult
                    {
                        DateStart = g.First().DateStart, DateEnd = g.Last().DateEnd, Periode = periode, DayOfWeek = g.Key,
                        Connected = g.Sum(r => r.Connected), Disconnected = g.Sum(r => r.Disconnected), NeverConnected = g.Sum(r => r.NeverConnected), Total = g.Sum(r => r.Total)
                    }).ToList();
                }
                return results.ToArray();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        private static DateTime next(DateTime date, EStatsPeriode periode)
        {
            switch (periode)
            {
                case EStatsPeriode.HOURS:
                    return date.AddHours(1);
                case EStatsPeriode.MONTHS:
                    return date.AddMonths(1);
                case EStatsPeriode.YEARS:
                    return date.AddYears(1);
                default:
                    return date.AddDays(1);
            }
        }

        #endregion
    }
}
