/*
 * Appends pushed events to daily text files in a Loggers folder beside the entry assembly.
 * LogEvent uses global flags, read once from parameters and kept for the process lifetime, to
 * decide whether user or PO events are logged. It then builds a file name from event type, id and
 * day and hands the data to LogInFile as a tuple on a thread-pool task. LogInFile applies a per-id
 * filter, cached in MemoryCache.Default for TIMERINTERVALL ms. It then serialises writes to each
 * file through a lock object kept per path in a static dictionary.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Reflection;
using System.Runtime.Caching;
using System.Threading.Tasks;
using TWS_Context;
using TWS_Logger;

namespace Telvirex.TWS.Server.TWS_EventServer.Helpers
{
  public class CEventLog
  {
    private static string FOLDERNAME = "Loggers";
    private static string sFilePath = "";
    private static ObjectCache _cache = MemoryCache.Default;
    /// <summary>
    /// Lifetime in ms of each cached per-id filter result in CanWriteLog.
    /// </summary>
    public static int TIMERINTERVALL = 10000;
    /// <summary>
    /// One lock object per full file path; entries are never removed, so there is one per distinct
    /// file written.
    /// </summary>
    private static ConcurrentDictionary<string, object> _dicLocks = new ConcurrentDictionary<string, object>();
    private static bool? _LogEventToPO;
    private static bool? _LogEventToUser;
    private static bool? _LogEventFilter;

    /// <summary>
    /// Read from the global USERLOGPO parameter on first use and never refreshed; the other two
    /// flags work the same way with USERLOGUSER and USERLOGFILTER.
    /// </summary>
    public static bool LogEventToPO
    {
      get
      {
        if (CEventLog._LogEventToPO.HasValue)
        {
          return CEventLog._LogEventToPO == true;
        }
        CEventLog._LogEventToPO = new bool?(CContext.Controllers.Parameters.GetValue<bool>("USERLOGPO", false, null));
        return CEventLog._LogEventToPO == true;
      }
    }

    public static bool LogEventToUser
    {
      get
      {
        if (CEventLog._LogEventToUser.HasValue)
        {
          return CEventLog._LogEventToUser == true;
        }
        CEventLog._LogEventToUser = new bool?(CContext.Controllers.Parameters.GetValue<bool>("USERLOGUSER", false, null));
        return CEventLog._LogEventToUser == true;
      }
    }

    public static bool LogEventFilter
    {
      get
      {
        if (CEventLog._LogEventFilter.HasValue)
        {
          return CEventLog._LogEventFilter == true;
        }
        CEventLog._LogEventFilter = new bool?(CContext.Controllers.Parameters.GetValue<bool>("USERLOGFILTER", false, null));
        return CEventLog._LogEventFilter == true;
      }
    }

    /// <summary>
    /// When the global filter flag is off, every id may write. When it is on, an empty id may not,
    /// and any other id gets its own USERLOGFILTER value (default false), cached for TIMERINTERVALL
    /// ms. Example: with the filter on and id u1 set to true, u1 logs for the next 10000 ms without
    /// rereading the parameter.
    /// </summary>
    private static bool CanWriteLog(string domainGuid)
    {
      bool canWrite = !CEventLog.LogEventFilter;
      if (!string.IsNullOrEmpty(domainGuid) && CEventLog.LogEventFilter)
      {
        string key = "CWLGBY-" + domainGuid;
        if (CEventLog._cache.Contains(key))
        {
          canWrite = (bool) CEventLog._cache.Get(key);
        }
        else
        {
          canWrite = CContext.Controllers.Parameters.GetValue<bool>("USERLOGFILTER", false, domainGuid);
          CEventLog._cache.Add(key, canWrite, DateTime.Now.AddMilliseconds(CEventLog.TIMERINTERVALL));
        }
      }
      return canWrite;
    }

    /// <summary>
    /// Logs the same event once per id as a user event, wrapping the text in DST=[...]; a null or
    /// empty array logs nothing.
    /// </summary>
    public static void LogEvent(string[] ids, string eventType, string eventString)
    {
      if (ids == null || ids.Length <= 0)
        return;
      foreach (string id in ids)
        CEventLog.LogEvent(true, id, eventType, "DST=[" + eventString + "]");
    }

    public static void LogEvent(bool isUserNotPo, string id, string eventType, string eventString)
    {
      try
      {
        if (string.IsNullOrEmpty(eventString))
          return;
        // A user event passes only when LogEventToUser is on; a non-user event passes only when
        // LogEventToPO is on.
        if (!isUserNotPo || !CEventLog.LogEventToUser)
        {
          if (isUserNotPo)
            return;
          if (!CEventLog.LogEventToPO)
            return;
        }
        if (string.IsNullOrEmpty(CEventLog.sFilePath))
        {
          // Turns the entry assembly's CodeBase URI into a path by stripping the file scheme and
          // swapping slashes for backslashes; computed once and kept in sFilePath.
          CEventLog.sFilePath = Path.GetDirectoryName(Assembly.GetEntryAssembly().GetName().CodeBase.Replace("file:///", "").Replace("/", "\\"));
        CEventLog.sFilePath = Path.Combine(CEventLog.sFilePath, CEventLog.FOLDERNAME);
        }
        if (!Directory.Exists(CEventLog.sFilePath))
          Directory.CreateDirectory(CEventLog.sFilePath);

        DateTime now = DateTime.Now;
        // Month and day are padded to two digits (March gives 03), so there is one file per event
        // type, id and day.
        string fileName = eventType + "_" + id + "_" + now.Year.ToString() + now.Month.ToString("00") + now.Day.ToString("00") + ".txt";
        string filePath = Path.Combine(CEventLog.sFilePath, fileName);
        Tuple<bool, string, DateTime, string, string> logData = new Tuple<bool, string, DateTime, string, string>(isUserNotPo, filePath, now, id, eventString);
        // The write runs without waiting; errors inside LogInFile are logged there. The time
        // captured above is the time written, not the moment the task runs.
        Task.Factory.StartNew(() => CEventLog.LogInFile(logData));
      }
      catch (Exception ex)
      {
        CLogger.Error(ex);
      }
    }

    public static void LogInFile(object state)
    {
      Tuple<bool, string, DateTime, string, string> logData = (Tuple<bool, string, DateTime, string, string>) state;
      string filePath = logData.Item2;
      DateTime now = logData.Item3;
      string id = logData.Item4;
      string eventString = logData.Item5;
      bool lockReady = true;
      try
      {
        // The filter is looked up with the event id.
        if (!CEventLog.CanWriteLog(id) || string.IsNullOrEmpty(filePath))
        {
            return;
        }
        if (!CEventLog._dicLocks.ContainsKey(filePath))
        {
          // If TryAdd returns false, this call returns without writing.
          lockReady = CEventLog._dicLocks.TryAdd(filePath, new object());
        }
        if (!lockReady)
        {
            return;
        }
        // Appends to the same file from different tasks are serialised here; different files are
        // written independently.
        lock (CEventLog._dicLocks[filePath])
        {
          using (StreamWriter sw = new StreamWriter(filePath, true))
          {
            // Each line starts with the capture time, including milliseconds, followed by the
            // event text.
            sw.WriteLine("[{0} {1} : {2}] : event pushed -------PUSH------- {3}", now.ToShortDateString(), now.ToLongTimeString(), now.Millisecond.ToString(), eventString);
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
