/*
 * Base for scheduled cleaning tasks. Start<T> creates a task, can run it at once, and then checks
 * every minute whether it should run again, either because the current minute matches a time from
 * GetTime or because the task is repeatable. Every run calls the subclass's Clean under one lock.
 * DoCleanWhilePages passes a large query to Clean(ids) one page at a time.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Security.AccessControl;
using System.Threading;
using System.Timers;
using RaldaNo;
using TWS_Context;
using DorsaLix;
using TWS_Logger;

namespace Telvirex.TWS.Server.TWS_GenericServices.Lib
{
    public abstract class CTask
    {
        protected String time;

        private static object cleanLock = new object();

        public static void Start<T>() where T : CTask
        {
            try
            {
                // T needs a public parameterless constructor. Otherwise the exception is logged
                // and no timer starts.
                var task = (CTask)Activator.CreateInstance(typeof(T));

                // If execute first time se crea uno manualmente.
                if (task.LaunchOnStarted)
                {
                    Thread thread = new Thread(task.Execute);
                    thread.Start();
                }

                // Elapsed fires every 60 seconds on a pool thread, and each tick may start a new
                // run thread.
                var timer = new System.Timers.Timer(60000);
                timer.Elapsed += task.UpTime;
                timer.Start();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        private void UpTime(object sender, ElapsedEventArgs e)
        {
            var time = GetTime();
            // A repeatable task starts a run on every tick, whatever times are configured.
            if (this.CheckGoLaunch(time) || IsRepeatable)
            {
                Thread thread = new Thread(Execute);
                thread.Start();
            }
        }

        private void Execute()
        {
            // The lock object is static in the base class, so runs of all task types are
            // serialised. A run that arrives during another run waits rather than overlapping.
            lock (cleanLock)
            {
                CLogger.Info("CleaningController Clean Execute Init.");
                this.Clean();
                CLogger.Info("CleaningController Clean Execute Finish.");
            }
        }

        public abstract bool IsRepeatable { get; }

        public abstract bool LaunchOnStarted { get; }

        public abstract void Clean();

        public abstract void Clean(string[] ids, string userGuid = "");

        public abstract string GetTime();

        /// <summary>
        /// Realiza el borrado paginando la información de la Query.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="select"></param>
        /// <param name="filter"></param>
        public void DoCleanWhilePages<T>(IQueryable<T> select, Func<IQueryable<T>, string, string[]> filter, string userGuid = "")
        {
            var take = GetLimit();
            IQueryable<T> query = null;
            try
            {
                // Index of the last page, the rounded-up page count minus one. 12000 rows with
                // take 5000 give (12000+4999)/5000-1 = 2, so pages 2, 1 and 0 are read. A null or
                // empty query gives -1 and nothing runs, and a limit of 0 throws and is logged.
                var page = ((select?.Count() ?? 0) + take - 1) / take - 1;
                int count = 0;

                while (page >= 0)
                {
                    string[] Ids = null;
                    // Paging uses Skip over the same query, from the last page back to the first,
                    // so rows that Clean removes never shift the pages still to be processed.
                    query = select?.Skip(take * page).Take(take);
                    count = query?.Count() ?? 0;

                    if (count > 0)
                    {
                        if (filter != null)
                        {
                            Ids = filter(query, userGuid);
                        }

                        // Without a filter, Clean receives null ids. An exception on any page is
                        // logged and stops the remaining pages.
                        Clean(Ids, userGuid);
                    }

                    page--;
                }

            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }
        }

        /// <summary>
        /// Obtiene el número de registro que se recuperará desde base de datos por cada llamada.
        /// </summary>
        /// <returns></returns>
        public int GetLimit()
        {
            // Page size comes from CLEANING.PERPAGE, or 5000 when that parameter is absent.
            return CContext.Controllers.Parameters.GetValue("CLEANING.PERPAGE", 5000);
        }

        private bool CheckGoLaunch(string time)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(time))
                {
                    return false;
                }

                // Separar las horas
                var times = time.Split(';');

                // Each ';'-separated entry is parsed on its own. A time-only entry such as 03:00
                // parses to today at that time, and entries that fail to parse are skipped.
                foreach (var hourText in times)
                {
                    DateTime hour;
                    if (DateTime.TryParse(hourText, out hour))
                    {
                        var strHour = hour.ToString("yyyy/MM/dd HH:mm");
                        var strNow = DateTime.Now.ToString("yyyy/MM/dd HH:mm");


                        // Both values are formatted to the minute, so seconds are ignored when
                        // matching.
                        if (strHour == strNow)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return false;
            }
        }
    }
}
