/*
 * Keeps one table of monitors keyed by domain string and relays commands to each registered
 * monitor. The table is static, so every instance, including the per-protocol subclasses that call
 * this constructor, shares the same set of monitors. The first constructed instance creates the
 * table, and later instances reuse it. Add, Remove and ContainsKey change or query the table.
 * Shutdown, the syslog calls and the trace calls are passed on to each monitor in turn. The state
 * queries join every monitor's array into one result.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ServiceModel;

using RaldaNo;
using DorsaLix;
using TWS_Logger;

namespace Telvirex.TWS.GenericClass
{
    public class CGenericMonitors : MarshalByRefObject, IGenericMonitors
    {
        /// <summary>
        /// Only incremented inside the first-construction branch of the constructor.
        /// </summary>
        protected static int m_Count;
        /// <summary>
        /// Set once by the first constructor call so later instances don't replace the shared table
        /// and drop monitors already registered.
        /// </summary>
        protected static bool m_started;
        /// <summary>
        /// Null until the first instance is constructed; every member below reads it without a null
        /// check.
        /// </summary>
        public static Hashtable m_Monitors;

        public CGenericMonitors()
        {
            if (!m_started)
            {
                m_started = true;
                ClTrace.WriteLine("CGenericMonitors ()");
                base.InitializeLifetimeService();
                m_Monitors = new Hashtable();
                m_Count ++;
            }
        }


        /// <summary>
        /// Returning null gives this remoted object an infinite lease, so it is not disconnected
        /// when a lease would expire.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        public string ARemotingTest(string mess)
        {
            ClTrace.WriteLine("ARemotingTest Start  mess <{0}>m_Monitors.Count{1}", mess, m_Monitors.Count);
            return mess + ">>>>>>>>>>>Hello  This an ARemoting Test from Monitors<<<<<<<<<";

        }

        /// <summary>
        /// Lets WCF serialize a CGenericMonitor where the declared return type is the interface.
        /// </summary>
        [ServiceKnownType(typeof(CGenericMonitor))]
        public IGenericMonitor getControl(String szDomain)
        {
            ClTrace.WriteLine("CGenericMonitors.getControl ({0})", szDomain);
            // The Hashtable indexer yields null for an unknown domain, so a missing domain returns
            // null rather than throwing.
            if ((IGenericMonitor)m_Monitors[szDomain] != null)
                return (IGenericMonitor)m_Monitors[szDomain];
            return null;
        }

        #region Shutdown
        /// <summary>
        /// Remoting Shutdown member
        /// </summary>
        public void Shutdown()
        {
            ClTrace.WriteLine("Monitors::Shutdown ()");
            // The lock only excludes other callers that lock on this same instance; each monitor's
            // own Shutdown runs while it is held.
            lock (this)
            {
                foreach (System.Collections.DictionaryEntry entry in m_Monitors)
                {
                    IGenericMonitor gen = (IGenericMonitor)entry.Value;
                    gen.Shutdown();
                }
            }
        }
        #endregion

        #region Save the state
        /// <summary>
        /// Save the monitored devices of each monitor
        /// </summary>
        public void SaveMonitoredDevice()
        {
            ClTrace.WriteLine("Monitors::SaveState ()");

            foreach (DictionaryEntry entry in m_Monitors)
            {
                IGenericMonitor gen = (IGenericMonitor)entry.Value;
                gen.SaveMonitoredDevice();
            }
        }
        #endregion

        #region Add / Remove / Contains
        public void Add(String szDomain, IGenericMonitor monitor)
        {
            ClTrace.WriteLine("CGenericMonitors.Add ()<{0}>", szDomain);
            // A domain that is already registered keeps its first monitor; the new one is ignored
            // without an error.
            if (!m_Monitors.Contains(szDomain))
            {
                m_Monitors.Add(szDomain, monitor);
            }
        }

        public void Remove(String szDomain)
        {
            ClTrace.WriteLine("CGenericMonitors.RemoveMonitor ()<{0}>", szDomain);
            // Removing an unknown domain does nothing.
            if (m_Monitors.Contains(szDomain))
                m_Monitors.Remove(szDomain);
        }

        public Boolean ContainsKey(String szDomain)
        {
            ClTrace.WriteLine("CGenericMonitors.ContainsMonitor ({0})", szDomain);
            return m_Monitors.ContainsKey(szDomain);
        }
        #endregion

        #region StartSysLog
        public void StartSysLog(String Ip)
        {
            foreach (DictionaryEntry entry in m_Monitors)
            {
                IGenericMonitor gen = (IGenericMonitor)entry.Value;
                gen.StartSysLog(Ip);
            }
        }
        #endregion

        #region StopSysLog
        public void StopSysLog()
        {
            foreach (DictionaryEntry entry in m_Monitors)
            {
                IGenericMonitor gen = (IGenericMonitor)entry.Value;
                gen.StopSysLog();
            }
        }
        #endregion

        #region TWS_StartPduTrace
        /// <summary>
        /// Every registered monitor receives the same device argument, whichever domain it serves.
        /// </summary>
        public void StartPduTrace(String device)
        {
            foreach (DictionaryEntry entry in m_Monitors)
            {
                IGenericMonitor gen = (IGenericMonitor)entry.Value;
                gen.TWS_StartPduTrace(device);
            }
        }
        #endregion

        #region TWS_StartPduTrace
        /// <summary>
        /// Forwards to the same per-monitor TWS_StartPduTrace call as StartPduTrace, with the
        /// device passed unchanged.
        /// </summary>
        public void StartPduTraceFiltered(String szDevice)
        {
            foreach (DictionaryEntry entry in m_Monitors)
            {
                IGenericMonitor gen = (IGenericMonitor)entry.Value;
                gen.TWS_StartPduTrace(szDevice);
            }
        }
        #endregion

        #region TWS_StartRawPduTrace
        public void StartRawPduTrace()
        {
            foreach (DictionaryEntry entry in m_Monitors)
            {
                IGenericMonitor gen = (IGenericMonitor)entry.Value;
                gen.TWS_StartRawPduTrace();
            }
        }
        #endregion

        #region TWS_StopRawPduTrace
        public void StopRawPduTrace()
        {
            foreach (DictionaryEntry entry in m_Monitors)
            {
                IGenericMonitor gen = (IGenericMonitor)entry.Value;
                gen.TWS_StopRawPduTrace();
            }
        }
        #endregion

        #region TWS_StopPduTrace
        public void StopPduTrace()
        {
            foreach (DictionaryEntry entry in m_Monitors)
            {
                IGenericMonitor gen = (IGenericMonitor)entry.Value;
                gen.TWS_StopPduTrace();
            }
        }
        #endregion

        #region Get the providers list state or from client
        /// <summary>
        /// With no monitors registered, the result is an empty array rather than null.
        /// </summary>
        public CProviderInfos[] GetProvidersState()
        {
            ClTrace.WriteLine("CGenericMonitors.GetProvidersState Counter <{0}>", m_Monitors.Count);
            List<CProviderInfos> list = new List<CProviderInfos>();
            foreach (DictionaryEntry entry in m_Monitors)
            {
                IGenericMonitor gen = (IGenericMonitor)entry.Value;
                // AddRange throws ArgumentNullException on a null array, so each monitor must
                // return an array, even an empty one.
                CProviderInfos[] res = gen.GetProvidersState();
                // Results are appended in Hashtable enumeration order, which does not follow the
                // order in which domains were added.
                list.AddRange(res);
            }
            CProviderInfos[] arr = list.ToArray();
            return arr;
        }
        #endregion

        #region Get the devices list state or from client
        public CDeviceInfos[] GetDevicesState(String firstNumber, String lastNumber)
        {
            List<CDeviceInfos> list = new List<CDeviceInfos>();
            foreach (DictionaryEntry entry in m_Monitors)
            {
                IGenericMonitor gen = (IGenericMonitor)entry.Value;
                // The number range is passed unchanged to each monitor, and each monitor applies
                // its own filtering.
                CDeviceInfos[] res = gen.GetDevicesState(firstNumber, lastNumber);
                list.AddRange(res);
            }
            // For example, if two monitors return 3 and 2 entries, the joined array holds 5
            // entries: first those of the monitor enumerated first.
            CDeviceInfos[] arr = list.ToArray();
            return arr;
        }
        #endregion

        #region GetCallList
        public CGenericConnection GetActiveConnection(String szDevice)
        {
            lock (this)
            {
                foreach (DictionaryEntry entry in m_Monitors)
                {
                }
            }
            return null;
        }
        #endregion
    }
}
