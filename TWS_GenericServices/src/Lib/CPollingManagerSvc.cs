/*
 * Runs a blocking polling loop that, once a minute, deletes the expired media files of completed
 * documents and then removes those document records in one batch. Start first resolves the domain
 * names configured for this application instance to domain GUIDs and reads the integrity-check
 * setting. It then holds the calling thread in the loop until Stop clears the shared Started flag
 * and interrupts that thread. Most state lives in static fields, so every instance shares the
 * flag, the thread reference and the domain list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using TWS_Context;
using TWS_Logger;
using RaldaNo;
using DorsaLix;
using System.Configuration;
using System.IO;

using System.Threading;

namespace Telvirex.TWS.Server.TWS_GenericServices.Lib
{
    /// <summary>
    /// Derives from MarshalByRefObject, so a caller in another application domain works with this
    /// instance through a proxy.
    /// </summary>
    [Obsolete]
    public class CPollingManagerSvc : MarshalByRefObject
    {
        static Boolean g_bIsFinished = false;
        /// <summary>
        /// Shared by all instances. Start sets it before the loop, and Stop clears it to end the
        /// loop.
        /// </summary>
        static Boolean Started = false;
        /// <summary>
        /// GUIDs of the domains named in this instance's cleaning parameter. The list is static and
        /// is not cleared here, so each Start call appends its matches again.
        /// </summary>
        static List<String> m_Domains = new List<String>();
        static Int32 g_nNumEmailCleaning = 0;
        static Boolean g_bIsEnding = false;
        static Boolean g_bIsCheckingIntegrity = true;
        private Dictionary<String, Int32> m_lastsTriggers = new Dictionary<String, Int32>();
        static DateTime g_dLastCheckingIntegrity = DateTime.Now.AddDays(-1);
        static DateTime g_dLastCheckingCleaning = DateTime.Now;
        /// <summary>
        /// Volatile so that Stop, running on another thread, reads the thread reference that Start
        /// last stored.
        /// </summary>
        static volatile Thread g_oPollingThread = null;

        public CPollingManagerSvc()
        {
            
        }

        public void Start()
        {
            try
            {
                String sDomains = ConfigurationManager.AppSettings["ApplicationInstance"];
                if (sDomains != null)
                {
                    // The key is the instance value appended to ControllerCleaning. For an
                    // instance value X it reads ControllerCleaningX, whose value lists domain
                    // names separated by '*'.
                    String sPartition = CContext.Controllers.Parameters.GetValue("ControllerCleaning" + sDomains, string.Empty);

                    if (!String.IsNullOrEmpty(sPartition) && sPartition.Length > 0)
                    {
                        String[] DomainNames = sPartition.Split("*".ToCharArray());

                        var arrAllDomains = CContext.Database.Queryable<CDomain>().ToArray();
                        // A domain is kept only when its Name exactly matches one of the split
                        // names, and names with no matching domain are ignored. Any failure in
                        // this block is logged, and Start still goes on to the loop.
                        for (int i = 0; arrAllDomains != null && DomainNames != null && arrAllDomains.Length > 0 && DomainNames.Length > 0 && i < arrAllDomains.Length; i++)
                        {
                            if (DomainNames.Contains(arrAllDomains[i].Name))
                            {
                                m_Domains.Add(arrAllDomains[i].Guid);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                ClTrace.WriteLine("Error CPollingManager.Start at initialization: {0}", e.Message);
            }

            try
            {
                // Start blocks: the calling thread becomes the polling thread and is stored so
                // that Stop can interrupt it.
                g_oPollingThread = Thread.CurrentThread;
                Started = true;

                ClTrace.WriteLine("POLLING: Polling thread started");

                try
                {
                    String bIsCheckingIntegrity = ConfigurationManager.AppSettings["IsCheckingIntegrity"];
                    // A missing or empty setting means true. A value that Convert.ToBoolean cannot
                    // parse throws, and the catch below also falls back to true.
                    g_bIsCheckingIntegrity = String.IsNullOrEmpty(bIsCheckingIntegrity) || Convert.ToBoolean(bIsCheckingIntegrity);
                }
                catch
                {
                    g_bIsCheckingIntegrity = true;
                }

                ClTrace.WriteLine("POLLING: Checking Integrity when started = {0}", g_bIsCheckingIntegrity);

                SetupFilesWithController();
                while (Started)
                {
                    // Each cycle waits first, so the first cleaning runs about 60 seconds after
                    // Start. An interrupt during this sleep raises ThreadInterruptedException,
                    // which the outer catch logs before Start returns.
                    Thread.Sleep(60000);
                    DateTime dNow = DateTime.Now;
                    PollingTrace();
                    PollingProcessTimer(dNow);
                    PollingChecking(dNow);
                    //To clean the media and downloadfiles every regular time
                    PollingCleaningFiles();
                    PollingCleanerTrashedFiles();
                }
            }
            catch (Exception oException)
            {
                CLogger.Error(oException, true);
            }

        }

        private static void SetupFilesWithController()
        {
            var timerFilesWithController = CContext.Controllers.Parameters.GetValue("ACTIONS.POLLING.TIMERFILESWITHCONTROLLERPOLLING", "60S");
            var filesWithControllerTTLValue = CContext.Controllers.Parameters.GetValue("ACTIONS.POLLING.FILESWITHCONTROLLERTTL", 1095);
        }

        public void Stop()
        {
            try
            {
                ClTrace.WriteLine("POLLING: Polling thread stopped");
                // Clearing the flag alone would let the loop run until its current sleep ends. The
                // interrupt below wakes it at once.
                Started = false;
                // This interrupts the thread running Start's polling loop.
                Thread oPollingThread = g_oPollingThread;
                if (oPollingThread != null)
                {
                    oPollingThread.Interrupt();
                }
            }
            catch (Exception oException)
            {
                CLogger.Error(oException, true);
            }
        }

        private void PollingCleanerTrashedFiles()
        {
        }

        /// <summary>
        /// To clean Media and Downloads files
        /// </summary>
        private void PollingCleaningFiles()
        {
            try
            {
                DateTime date = DateTime.Now;
                var lstGuid = new List<string>();
                // Número de horas que tarda en caladucar.
                var hoursToCleaningDocument = CContext.Controllers.Parameters.GetValue("CLEANINGCONTROLLER.HOURSTOCLEANINGDOCUMENTS", 17520);

                ClTrace.WriteLine(string.Format("POLLING: Trying to delete downloadfiles.{0}", "Done."));
                var allDocuments = CContext.Database.Queryable<CDocument>().Where(o => o.MediaFile != null && o.MediaFile.State == EMailMessageState.Completed.ToString());

                if (allDocuments != null && allDocuments.Count() > 0)
                {
                    foreach (var item in allDocuments.ToArray())
                    {
                        try
                        {
                            DateTime dtEnd = item.MediaFile != null ? item.MediaFile.DateEnd : DateTime.MinValue;
                            // A document expires once the configured number of hours has passed
                            // since its media end date. With the default of 17520, a file that
                            // ended 100 hours ago stays, and one that ended 17521 hours ago goes.
                            DateTime dateEnd = dtEnd.AddHours(hoursToCleaningDocument);
                            if (date > dateEnd)
                            {
                                String fileDonwload = item.MediaFile != null ? item.MediaFile.Path : "";
                                String donwloadOrig = item.MediaFile != null ? item.MediaFile.Directory : "";
                                // The disk file is removed only when both its directory and its
                                // path exist. The Guid is collected either way, so records whose
                                // file is already gone are still deleted.
                                if (Directory.Exists(donwloadOrig) && File.Exists(fileDonwload))
                                {
                                    File.Delete(fileDonwload);
                                }

                                lstGuid.Add(item.Guid);
                            }
                        }
                        catch (Exception e)
                        {
                            // A failure on one document is logged and the loop moves on. That
                            // document's Guid is not collected if the failure came before the Add.
                            CLogger.Error(e);
                        }
                    }
                }

                if (lstGuid.Count > 0)
                {
                    // All expired records are removed in one batch call. The outcome is only
                    // traced.
                    CResult oResult = CContext.Database.Delete<CDocument>(lstGuid, 10000);
                    ClTrace.WriteLine(string.Format("DeleteLote Documents:{1},Result:{0}", oResult.Ok ? "Done" : oResult.ErrorMessage, lstGuid.Count));
                }

                ClTrace.WriteLine(string.Format("POLLING: Ended to delete downloadfiles{0}", "Done."));
            }
            catch (Exception oException)
            {
                CLogger.Error(oException, true);
            }
        }

        private void PollingProcessTimer(DateTime datetimeNow)
        {

        }

        /// <summary>
        /// True when both values fall on the same calendar day, ignoring the time. For example,
        /// 10:00 and 23:59 of one day give true, while 23:59 and 00:01 of the next day give false.
        /// </summary>
        private bool IsMinutesToPoller(DateTime datetimeNow, DateTime lastDate)
        {
            DateTime initNow = new DateTime(datetimeNow.Year, datetimeNow.Month, datetimeNow.Day);
            DateTime lastNow = new DateTime(lastDate.Year, lastDate.Month, lastDate.Day);
            if (initNow == lastNow)
            {
                return true;
            }

            return false;
        }


        private void PollingChecking(DateTime datetimeNow)
        {

        }
       
        #region "Private methods"

      
        /// <summary>
        /// Establish when an event is processed again
        /// </summary>
        /// <param name="sKey"></param>
        /// <param name="nValue"></param>
        private void SetRunTrigger(String sKey, Int32 nValue)
        {
            // Inserts the key or overwrites its value, so a repeated key keeps only the latest
            // value.
            if (m_lastsTriggers.ContainsKey(sKey))
            {
                m_lastsTriggers[sKey] = nValue;
            }
            else
            {
                m_lastsTriggers.Add(sKey, nValue);
            }
        }

        private void PollingTrace()
        {

        }

       
        #endregion
    }
}
