/*
 * Builds and updates the NLog configuration in code. InitializeNLog records the file name and
 * folder, makes sure the folder ends in a traces directory and exists, then adds a file target
 * under the name "init". AddFileTarget and AddNetworkTarget extend the current LogManager
 * configuration instead of replacing it. A target found by name is reused and updated, otherwise a
 * new one is created, and a rule from the given level up to Fatal is added only when no rule
 * already points at it. FileName and PathFile are shared static state, so file targets added later
 * use the values set here.
 */
using NLog;
using NLog.Config;
using NLog.Fluent;
using NLog.Layouts;
using NLog.Targets;
using NLog.Targets.Wrappers;
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace TWS_Logger
{
    public class CNLog
    {
        public static string FileName { get; private set; } = "Log_Caller_V5.txt";
        /// <summary>
        /// The default folder is a traces directory under the roaming application data folder;
        /// InitializeNLog replaces both values.
        /// </summary>
        public static string PathFile { get; private set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Welvonia", "tws", "traces");

        /// <summary>
        /// Errors such as a folder that cannot be created are only written to the console, and the
        /// init target is then not added.
        /// </summary>
        public static void InitializeNLog(string filename = "Log_Caller_V5.txt", string path = null, bool canDebug = true)
        {
            try
            {
                FileName = filename;
                if (path != null)
                {
                    PathFile = path;
                }
                createTWSLogFolder();

                AddFileTarget("init", PathFile, LogLevel.Trace);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        // Créer un répertoire TWS partagé par les process sur la machine
        // %AppData%\Akio\tws
        private static void createTWSLogFolder()
        {
            // Appends "traces" unless the path already contains it in any case, so "D:\logs"
            // becomes "D:\logs\traces" while "D:\Traces\app" is kept as is.
            if (PathFile?.ToLower().Contains("traces") == false)
            {
                PathFile = Path.Combine(PathFile, "traces");
            }
            if (!Directory.Exists(PathFile))
            {
                Directory.CreateDirectory(PathFile);
            }
        }

        /// <summary>
        /// guid names the asynchronous wrapper, and "FileTarget" + guid names the wrapped file
        /// target, which writes CSV rows of time, level and message to FileName inside path.
        /// </summary>
        public static void AddFileTarget(string guid, string path, LogLevel level)
        {
            string fullFileName = Path.Combine(path, FileName);
            // The current configuration is extended, so earlier targets, network ones included,
            // are kept and the lookup branch below can reuse them.
            LoggingConfiguration config = LogManager.Configuration;
            if (config == null)
            {
                config = new LoggingConfiguration();
            }
            // Regarde si la target existe déjà
            Target target = null;
            Target targetInit = null;
            if (config.AllTargets != null && config.AllTargets.Count > 0)
            {

                // Every target whose name contains "init" in any case is renamed after the given
                // guid, so the first later call takes over the target made by InitializeNLog
                // instead of creating a second file target. The lookup below then finds it under
                // its new name and only points it at the new file.
                var valuesInit = config.AllTargets.Where(u => u.Name.ToLower().Contains("init"));
                if (valuesInit != null && valuesInit.Count() > 0)
                {
                    foreach (var value in valuesInit)
                    {
                        if (value is AsyncTargetWrapper asyncTarget)
                        {
                            asyncTarget.Name = guid;
                            asyncTarget.WrappedTarget.Name = "FileTarget" + guid;
                        }
                        if (value is FileTarget fileTarget)
                        {
                            fileTarget.Name = "FileTarget" + guid;
                        }
                    }
                }
                if (target == null)
                {
                    target = config.AllTargets.FirstOrDefault(u => u.Name == "FileTarget" + guid);
                }
                if (target != null)
                {
                    if (target is FileTarget fileTar)
                    {
                        fileTar.FileName = fullFileName;
                    }
                }

                // The wrapper is reused when one already carries this guid, so no second wrapper
                // is built around the same file target.
                targetInit = config.AllTargets.FirstOrDefault(u => u.Name == guid);
            }
            // Sinon on l'ajoute
            if (target == null)
            {
                var fileTarget = new FileTarget()
                {
                    Name = "FileTarget" + guid,
                    FileName = fullFileName
                };
                fileTarget.Layout = new CsvLayout
                {
                    Columns =
                    {
                        new CsvColumn("Time", "${longdate}"),
                        new CsvColumn("Level", "${level}"),
                        new CsvColumn("Message", "${message}")
                    }
                };
                // Rolling archives keep at most 15 files and rotate once the log exceeds 10 * 1024
                // * 1024 = 10,485,760 bytes.
                fileTarget.ArchiveNumbering = ArchiveNumberingMode.Rolling;
                fileTarget.MaxArchiveFiles = 15;
                fileTarget.ArchiveAboveSize = 10 * 1024 * 1024;
                target = fileTarget;
            }

            if (targetInit == null)
            {
                targetInit = new AsyncTargetWrapper(guid, target);
                config.AddTarget(targetInit);
            }
            if (targetInit != null)
            {
                // The level argument only applies to a new rule; when a rule already targets this
                // guid its levels stay as they were, and ChangeLogLevel is what changes them.
                var rule = config.LoggingRules.FirstOrDefault(u => u.Targets.FirstOrDefault(t => t.Name == guid) != null);
                // Log tous niveau
                if (rule == null)
                {
                    config.AddRule(level, LogLevel.Fatal, targetInit);
                }
            }
            // Assigning the configuration back makes NLog apply the added targets and rules.
            LogManager.Configuration = config;
        }

        /// <summary>
        /// Sends each entry as a log4j XML event over UDP to ip:port. A target already named guid
        /// has only its address updated, and only when it is a NetworkTarget.
        /// </summary>
        public static void AddNetworkTarget(string guid, string ip, string port, LogLevel level)
        {
            LoggingConfiguration config = LogManager.Configuration;
            if (config == null)
            {
                config = new LoggingConfiguration();
            }

            // Regarde si la target existe déjà
            Target target = null;
            if (config.AllTargets != null && config.AllTargets.Count > 0)
            {
                target = config.AllTargets.FirstOrDefault(u => u.Name == guid);
                if (target != null)
                {
                    var networkTarget = target as NetworkTarget;
                    if (networkTarget != null)
                    {
                        networkTarget.Address = "udp://" + ip + ":" + port;
                    }
                }
            }
            // Sinon on l'ajoute
            if (target == null)
            {
                var networkTarget = new NetworkTarget();
                networkTarget.Layout = @"${log4jxmlevent: includeSourceInfo = true:includeCallSite = true:includeMdc = true:appInfo = LogEmiter:includeNdc = true:includeNLogData = true:callsite: className = true:fileName = Boolean:includeSourcePath = true:methodName = true}";

                networkTarget.Address = "udp://" + ip + ":" + port;
                networkTarget.Encoding = Encoding.UTF8;
                // No line break is appended after each event.
                networkTarget.NewLine = false;
                networkTarget.Name = guid;
                target = networkTarget;
                config.AddTarget(target);
            }
            var rule = config.LoggingRules.FirstOrDefault(u => u.Targets.FirstOrDefault(t => t.Name == guid) != null);
            // Log tous niveau
            if (rule == null)
            {
                config.AddRule(level, LogLevel.Fatal, target);
            }
            LogManager.Configuration = config;
        }

        /// <summary>
        /// Retire la target de la Logmanager Config
        /// </summary>
        /// <param name="guid"></param>
        public static void RemoveTarget(string guid)
        {
            try
            {
                // Failures, including a missing configuration, are logged through CLogger instead
                // of being thrown.
                LogManager.Configuration.RemoveTarget(guid);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Change le niveau de Log généré
        /// </summary>
        public static void ChangeLogLevel(LogLevel logLevel)
        {
            var config = LogManager.Configuration;
            if (config != null)
            {
                foreach (var rule in config.LoggingRules)
                {
                    // Every rule, file and network alike, gets the same range from logLevel to
                    // Fatal.
                    rule.SetLoggingLevels(logLevel, LogLevel.Fatal);
                }
                LogManager.Configuration = config;
            }
            // Updates loggers that already exist, including those cached by CLogger, so the new
            // levels take effect without recreating them.
            LogManager.ReconfigExistingLoggers();
        }
    }
}
