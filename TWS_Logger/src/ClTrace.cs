using System;

namespace TWS_Logger
{
    //Ancienne classe de Log
    //On le garde pour ne pas tout casser
    //Elle remonte toute sur base CLogger
    //Fonctionne comme avant
    [Obsolete("Utiliser à la place CLogger.Info|Warn|Error")]
    public class ClTrace
    {
        /// <summary>
        /// Syslog and mail entry points are kept as no-ops so that existing callers still compile.
        /// </summary>
        public static void StartSysLog(string Ip, string Name)
        {
            return;
        }
        public static void StopSysLog()
        {
            return;
        }
        public static void WriteSyslog(string text)
        {
            return;
        }
        public static void WriteLine(string text)
        {
            CLogger.Info(text);
        }
        public static void WriteLine(string strFormat, params Object[] args)
        {
            // A null args array would throw here, as this class does no catching of its own.
            string message = (args.Length == 0) ? strFormat : String.Format(strFormat, args);
            CLogger.Info(message);
        }
        public static void SendMail(string strFormat, params Object[] args)
        {
            return;
        }
    }
}
