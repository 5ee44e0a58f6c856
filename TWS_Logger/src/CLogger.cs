/*
 * Static front end over NLog that writes Trace, Debug, Info, Warn, Error and Fatal entries, each
 * prefixed with the name of the method that called the logger. Each public method checks a gate
 * flag and finds the real caller by walking the stack past CLogger and the other listed helper
 * classes. It then takes a cached NLog logger, chosen by explicit name or by a name derived from
 * the process, formats the message and writes it. Loggers live in one static dictionary shared by
 * all calls under a lock. Every writing path swallows its own exceptions, so a logging failure
 * never reaches the caller.
 */
using NLog;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace TWS_Logger
{
    /// <summary>
    /// Classe statique d'ecriture des logs
    /// </summary>
    public class CLogger
    {
        /// <summary>Détermine si le prefix est ajouté ou pas au log. Mettre un prefix si le process peut avoir plusieurs instances de lancée</summary>
        private static string _prefix = null;

        /// <summary>
        /// Cache of NLog loggers keyed by logger name, filled on first use in
        /// getCurrentLogger(string) and guarded by the lock on typeof(Logger); entries are never
        /// removed.
        /// </summary>
        static Dictionary<string, NLog.Logger> _loggers = new Dictionary<string, Logger>();

        /// <summary>
        ///     Autorisation d'écrire les logs info et debug
        /// </summary>
        public static bool RightLog { get; set; } = true;

        /// <summary>
        ///     Autorisation d'écrire les logs erreur
        /// </summary>
        public static bool RightErrorLog { get; set; } = true;

        /// <summary>
        /// Returns the prefix followed by "|", or an empty string when it is unset or whitespace;
        /// with Prefix "A" an Info entry reads "A|Class.Method()|text".
        /// </summary>
        public static string Prefix { get { return string.IsNullOrWhiteSpace(_prefix) ? "" : _prefix + "|"; } set { _prefix = value; } }

        /// <summary>
        /// Log Trace
        /// </summary>
        public static void Trace()
        {
            // Empty message and empty logger name: the entry carries only the prefix and the
            // caller name, and the empty name resolves to the process-derived logger.
            TraceLog("", "");
        }
        public static void Trace(string message, string[] args)
        {
            try
            {
                TraceLog("", message, args);
            }
            catch { }
        }
        public static void Trace(string message, params object[] args)
        {
            try
            {
                // RightLog gates Trace, Debug and Info together; clearing it silences all three
                // while Warn, Error and Fatal still follow RightErrorLog.
                if (RightLog)
                {
                    string strMethode = getCurrentMethod();
                    Logger logEnCours = getCurrentLogger();
                    // Formats only when arguments are given, so a message with literal braces is
                    // written unchanged when called without arguments; with arguments a
                    // placeholder mismatch makes string.Format throw, and the catch drops the
                    // entry.
                    string msg = (args != null && args.Any()) ? string.Format(message, args) : message;
                    logEnCours.Trace(Prefix + strMethode + "|" + msg);
                }
            }
            catch { }
        }
        /// <summary>
        /// loggerName picks a specific NLog logger; a null, empty or whitespace name falls back to
        /// the logger derived from the process name.
        /// </summary>
        public static void TraceLog(string loggerName, string message, params string[] args)
        {
            try
            {
                if (RightLog)
                {
                    string strMethode = getCurrentMethod();
                    Logger logEnCours = getCurrentLogger(loggerName);
                    string msg = (args == null || !args.Any()) ? message : string.Format(message, args);
                    logEnCours.Trace(Prefix + strMethode + "|" + msg);
                }
            }
            catch { }
        }


        public static void Debug()
        {
            DebugLog("", "");
        }
        /// <summary>
        /// Takes a ready string array and forwards it to DebugLog as the format arguments, against
        /// the default logger.
        /// </summary>
        public static void Debug(string message, string[] args)
        {
            try
            {
                DebugLog("", message, args);
            }
            catch { }
        }
        public static void Debug(string message, params object[] args)
        {
            try
            {
                if (RightLog)
                {
                    string strMethode = getCurrentMethod();
                    Logger logEnCours = getCurrentLogger();
                    string msg = (args != null && args.Any()) ? string.Format(message, args) : message;
                    logEnCours.Debug(Prefix + strMethode + "|" + msg);
                }
            }
            catch { }
        }
        public static void DebugLog(string loggerName, string message, params string[] args)
        {
            try
            {
                if (RightLog)
                {
                    string strMethode = getCurrentMethod();
                    Logger logEnCours = getCurrentLogger(loggerName);
                    string msg = (args == null || !args.Any()) ? message : string.Format(message, args);
                    logEnCours.Debug(Prefix + strMethode + "|" + msg);
                }
            }
            catch { }
        }

        public static void Info()
        {
            InfoLog("", "");
        }
        public static void Info(string message, string[] args)
        {
            try
            {
                InfoLog("", message, args);
            }
            catch { }
        }
        public static void Info(string message, params object[] args)
        {
            try
            {
                if (RightLog)
                {
                    string strMethode = getCurrentMethod();
                    Logger logEnCours = getCurrentLogger();
                    string msg = (args != null && args.Any()) ? string.Format(message, args) : message;
                    logEnCours.Info(Prefix + strMethode + "|" + msg);
                }
            }
            catch { }
        }
        public static void InfoLog(string loggerName, string message, params string[] args)
        {
            try
            {
                if (RightLog)
                {
                    string strMethode = getCurrentMethod();
                    Logger logEnCours = getCurrentLogger(loggerName);
                    string msg = (args == null || !args.Any()) ? message : string.Format(message, args);
                    logEnCours.Info(Prefix + strMethode + "|" + msg);
                }
            }
            catch { }
        }
        /// <summary>
        /// Records a chain of callers: levelMethod 1 writes the direct caller and its own caller
        /// joined by "|", while levelMethod 0 behaves like the other Info overloads.
        /// </summary>
        public static void Info(int levelMethod, string message, params string[] args)
        {
            try
            {
                if (RightLog)
                {
                    string strMethode = getCurrentMethod(levelMethod);
                    Logger logEnCours = getCurrentLogger();
                    string msg = (args == null || !args.Any()) ? message : string.Format(message, args);
                    logEnCours.Info(Prefix + strMethode + "|" + msg);
                }
            }
            catch { }
        }

        public static void Warn(string message, params object[] args)
        {
            try
            {
                if (RightErrorLog)
                {
                    string strMethode = getCurrentMethod();
                    Logger logEnCours = getCurrentLogger();
                    string msg = (args != null && args.Any()) ? string.Format(message, args) : message;
                    // Warn, Error and Fatal separate the caller from the message with " : " rather
                    // than "|".
                    logEnCours.Warn(Prefix + strMethode + " : " + msg);
                }
            }
            catch { }
        }

        public static void WarnLog(string loggerName, string message, params string[] args)
        {
            try
            {
                if (RightErrorLog)
                {
                    string strMethode = getCurrentMethod();
                    Logger logEnCours = getCurrentLogger(loggerName);
                    string msg = (args == null || !args.Any()) ? message : string.Format(message, args);
                    logEnCours.Warn(Prefix + strMethode + " : " + msg);
                }
            }
            catch { }
        }

        public static void Error(Exception exception)
        {
            // Forwards with no message and no format arguments, so only the exception text is
            // written.
            ErrorLog(null, exception, null);
        }

        public static void Error(Exception exception, bool isEventLog)
        {
            ErrorLog(null, exception, null, isEventLog);
        }


        public static void ErrorLog(string loggerName, Exception exception)
        {
            ErrorLog(loggerName, exception, null);
        }

        public static void Error(string message, params string[] args)
        {
            ErrorLog(null, null, message, args);
        }

        public static void ErrorLog(string loggerName, string message, params string[] args)
        {
            ErrorLog(loggerName, null, message, args);
        }

        public static void Error(Exception exception, string message, params string[] args)
        {
            ErrorLog(null, exception, message, args);
        }

        public static void ErrorLog(string loggerName, Exception exception, string message, params string[] args)
        {
            ErrorLog(loggerName, exception, message, false, args);
        }

        /// <summary>
        /// Central error path reached by every Error and ErrorLog overload. The exception text is
        /// appended on a new line after the message, or used alone when the message is empty, and
        /// the result is formatted only when arguments are present.
        /// </summary>
        public static void ErrorLog(string loggerName, Exception exception, string message, bool isEventLog = false, params string[] args)
        {
            try
            {
                if (RightErrorLog)
                {
                    if (exception != null)
                    {
                        string exMsg = GetExceptionMessage(exception);
                        if (args != null && args.Any())
                        {
                            // The combined text will go through string.Format, so braces from the
                            // exception message or stack trace are doubled to stay literal: "bad
                            // {x}" becomes "bad {{x}}" and formats back to "bad {x}". Without
                            // arguments no formatting happens, so no escaping is needed.
                            exMsg = exMsg.Replace("{", "{{").Replace("}", "}}");
                        }
                        message = !string.IsNullOrEmpty(message) ? message + Environment.NewLine + exMsg : exMsg;
                    }
                    string strMethode = getCurrentMethod();
                    Logger logEnCours = getCurrentLogger(loggerName);
                    string msg = (args == null || !args.Any()) ? message : string.Format(message, args);
                    logEnCours.Error(Prefix + strMethode + " : " + msg);
                }
            }
            catch { }
        }

        public static void Fatal(string message, params object[] args)
        {
            try
            {
                if (RightErrorLog)
                {
                    string strMethode = getCurrentMethod();
                    Logger logEnCours = getCurrentLogger();
                    string msg = (args != null && args.Any()) ? string.Format(message, args) : message;
                    logEnCours.Fatal(Prefix + strMethode + " : " + msg);
                }
            }
            catch { }
        }

        public static void FatalLog(string loggerName, string message, params string[] args)
        {
            try
            {
                if (RightErrorLog)
                {
                    string strMethode = getCurrentMethod();
                    Logger logEnCours = getCurrentLogger(loggerName);
                    string msg = (args == null || !args.Any()) ? message : string.Format(message, args);
                    logEnCours.Fatal(Prefix + strMethode + " : " + msg);
                }
            }
            catch { }
        }

        /// <summary>
        /// Builds "Message - StackTrace" and adds the first inner exception's message on a new
        /// line; deeper inner exceptions and the inner stack trace are not included. Returns an
        /// empty string for null.
        /// </summary>
        private static string GetExceptionMessage(Exception ex)
        {
            string eMsg = "";
            if (ex != null)
            {
                eMsg += ex.Message + " - ";
                eMsg += ex.StackTrace;
                if (ex.InnerException != null && !string.IsNullOrEmpty(ex.InnerException.Message))
                {
                    eMsg += Environment.NewLine + "InnerException: " + ex.InnerException.Message;
                }
            }
            return eMsg;
        }


        /// <summary>
        /// Derives the default logger name from the application domain name. ".exe" is removed, and
        /// when the name holds a TWS_ module followed by a hyphen only that module is kept:
        /// "TWS_Core-Worker.exe" gives "TWS_Core". Otherwise the whole trimmed name is used.
        /// </summary>
        private static Logger getCurrentLogger()
        {
            // This is the same lock that getCurrentLogger(string) takes; Monitor locks are
            // re-entrant, so the nested call on the same thread does not block.
            lock (typeof(Logger))
            {
                //Nom du process
                string logName = AppDomain.CurrentDomain.FriendlyName;
                //On supprime l'extension .exe
                logName = logName.Replace(".exe", "");
                //On trouve le nom du module s'il en fait parti
                Match m = Regex.Match(logName, @"(TWS_[a-zA-Z0-9]+)-");
                if (m != null && m.Groups.Count > 1 && m.Groups[1].Captures.Count > 0)
                {
                    logName = m.Groups[1].Captures[0].Value;
                }
                return getCurrentLogger(logName);
            }
        }

        private static Logger getCurrentLogger(string loggerName)
        {
            //Si pas de nom on garde le principal sinon loggername
            if (string.IsNullOrWhiteSpace(loggerName))
            {
                // A null, empty or whitespace name means the default logger from the parameterless
                // overload.
                return getCurrentLogger();
            }
            else
            {
                lock (typeof(Logger))
                {
                    // Only the first request for a name asks LogManager for a logger; later
                    // requests reuse the cached instance.
                    if (!_loggers.ContainsKey(loggerName))
                    {
                        //Ajoute un nouveau Log FR à la liste
                        var l = LogManager.GetLogger(loggerName);
                        _loggers.Add(loggerName, l);
                    }

                    return _loggers[loggerName];
                }
            }
        }
        /// <summary>
        /// Reads the call stack from frame 2, the caller of the public CLogger method, because
        /// frame 0 is this method and frame 1 is the CLogger entry point. Returns the caller as
        /// "Type.Method()".
        /// </summary>
        private static string getCurrentMethod(int levelMethod = 0)
        {
            //On ignore les class utilitaires
            string[] ignoreClasses = new string[] { "CLogger", "ClTrace", "CExceptionManager" };
            //Trace l'appel de la methode qui a appelé ce Log
            StackFrame sf;
            MethodBase cm;
            int level = 2;
            int initLevel = level;
            string strMethode = "";
            string next = "";
            // With levelMethod 0 the loop goes on while the frame just read belongs to an ignored
            // class. Otherwise it stops after levelMethod + 1 frames, so levelMethod 2 reads
            // frames 2, 3 and 4.
            do
            {
                sf = new StackFrame(level);
                cm = sf?.GetMethod();
                // Frames from CLogger, ClTrace or CExceptionManager are skipped and next keeps the
                // last accepted name. This lets chained calls, such as Trace() through TraceLog or
                // ClTrace.WriteLine through Info, report the real caller.
                if (cm != null && !ignoreClasses.Contains(cm.DeclaringType.Name))
                {
                    next = (cm.DeclaringType.Name + "." + cm.Name + "()");
                }
                if (levelMethod > 0)
                {
                    // When levelMethod is above zero, names are accumulated in stack order with
                    // "|" between them instead of being replaced.
                    strMethode = string.IsNullOrEmpty(strMethode) ? next : string.Join("|", new string[] { strMethode, next });
                }
                else
                {
                    strMethode = next;
                }
                level++;
            }
            while ((levelMethod <= 0 && ignoreClasses.Contains(sf.GetMethod().DeclaringType.Name)) || level < (initLevel + levelMethod + 1));
            return strMethode;
        }
    }
}
