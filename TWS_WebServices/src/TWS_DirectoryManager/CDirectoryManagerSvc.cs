using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using DorsaLix;
using TWS_Context;
using TWS_Logger;

namespace Telvirex.TWS.Server.TWS_GenericServices.TWS_DirectoryManager
{
    /// <summary>
    /// Directory manager of the web-services host, run on its own thread by OnStart: once a
    /// minute it starts the sync of every syncable directory whose last sync (the one stored with
    /// the directory, or the last one started here) is older than the install parameter
    /// DIRECTORY.SYNC.INTERVALMINUTES (1440 minutes by default). Stop ends
    /// the loop.
    /// </summary>
    public class CDirectoryManagerSvc
    {
        public const string SyncIntervalParameter = "DIRECTORY.SYNC.INTERVALMINUTES";

        private volatile bool _started;
        private readonly ManualResetEvent _stopEvent = new ManualResetEvent(false);
        private readonly Dictionary<string, DateTime> _lastStarts = new Dictionary<string, DateTime>();

        public void Start()
        {
            _started = true;
            _stopEvent.Reset();
            CLogger.Info("DirectoryManager: started");
            while (_started)
            {
                try
                {
                    SyncDueDirectories(DateTime.Now);
                }
                catch (Exception ex)
                {
                    CLogger.Error(ex);
                }
                if (_stopEvent.WaitOne(60000))
                    break;
            }
            CLogger.Info("DirectoryManager: stopped");
        }

        public void Stop()
        {
            _started = false;
            _stopEvent.Set();
        }

        /// <summary>
        /// Starts the sync of the syncable directories that are due; returns how many.
        /// </summary>
        public int SyncDueDirectories(DateTime now)
        {
            int intervalMinutes = CContext.Controllers.Parameters.GetValue<int>(SyncIntervalParameter, 1440);
            int started = 0;
            foreach (CDirectory directory in CContext.Database.Queryable<CDirectory>().Where(d => d.Syncable).ToList())
            {
                DateTime last = directory.LastSync != null ? directory.LastSync.DateEnd : DateTime.MinValue;
                DateTime lastStart;
                if (_lastStarts.TryGetValue(directory.Guid, out lastStart) && lastStart > last)
                    last = lastStart;
                if (last > now.AddMinutes(-intervalMinutes))
                    continue;
                _lastStarts[directory.Guid] = now;
                CResult result = CContext.Controllers.Contacts.SyncDirectory(directory.Guid);
                if (result.Ok)
                    started++;
                else
                    CLogger.Error("DirectoryManager: sync of {0} failed: {1}", directory.Name, result.ErrorMessage);
            }
            return started;
        }
    }
}
