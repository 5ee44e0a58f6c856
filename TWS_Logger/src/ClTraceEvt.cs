/*
 * Keeps the event-writing entry points callable, but the static constructor and both WriteEvt
 * overloads have empty bodies, so calls write nothing.
 */
using System;
using System.Diagnostics;

namespace TWS_Logger
{
    /// <summary>
    /// Gère l'ecriture des Evenements et logs
    /// </summary>
    public class ClTraceEvt
    {
        static ClTraceEvt()
        {
        }

        public static void WriteEvt(string strFormat, EventLogEntryType type, params Object[] args)
        {
        }
        public static void WriteEvt(string strFormat, EventLogEntryType type, int id, byte[] data, params Object[] args)
        {
        }
    }
}
