using System;
using System.Linq;
using DorsaLix;
using RaldaNo;
using TWS_Context;
using TWS_Logger;

namespace ObbeLia
{
    /// <summary>
    /// Presence history of the event server: one CPresenceHistory per client connection of a user,
    /// opened when the client is identified and closed when it disconnects (read by the
    /// monitoring statistics, cleaned by the polling service).
    /// </summary>
    public static class CStatsManager
    {
        /// <summary>
        /// Closes every connection still open in the history, at the server's start: no client is
        /// connected yet.
        /// </summary>
        public static void ResetStatsPresenceHistory()
        {
            try
            {
                DateTime now = DateTime.Now;
                foreach (CPresenceHistory history in CContext.Database.Queryable<CPresenceHistory>().Where(h => h.Connected).ToList())
                {
                    history.Connected = false;
                    history.DisconnectedTime = now;
                    CContext.Database.Save(history);
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// connected: opens a history entry for the user's client of this application; else
        /// closes the latest open one of that user and application.
        /// </summary>
        public static void SetStatsPresenceHistory(string userGuid, bool connected, EApplication application, string appVersion)
        {
            try
            {
                if (string.IsNullOrEmpty(userGuid))
                {
                    return;
                }
                DateTime now = DateTime.Now;
                if (connected)
                {
                    CContact contact = CContext.Database.Queryable<CContact>().FirstOrDefault(c => c.Guid == userGuid);
                    CContext.Database.Save(new CPresenceHistory
                    {
                        Guid = Guid.NewGuid().ToString(),
                        UserGuid = userGuid,
                        DomainGuid = (contact != null) ? contact.DomainGuid : null,
                        ConnectedTime = now,
                        Application = application,
                        AppVersion = appVersion,
                        Connected = true
                    });
                }
                else
                {
                    CPresenceHistory history = CContext.Database.Queryable<CPresenceHistory>()
                        .Where(h => h.UserGuid == userGuid && h.Application == application && h.Connected)
                        .OrderByDescending(h => h.ConnectedTime)
                        .FirstOrDefault();
                    if (history != null)
                    {
                        history.Connected = false;
                        history.DisconnectedTime = now;
                        CContext.Database.Save(history);
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }
    }
}
