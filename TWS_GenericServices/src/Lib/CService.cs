/*
 * Installs, uninstalls, stops and starts Windows services for the server, and builds the search
 * index after the search service first starts. StartService and StartServices look services up
 * through AllServices, which queries the service control manager on every read. When a service is
 * missing, StartService installs it once through UnOrInstallService, then looks it up again.
 * UnOrInstallService builds the service's file path under the services folder and runs sc.exe,
 * nssm or batch scripts as hidden child processes. The static countTryInstall is shared by all
 * calls and is reset by StartService, so each StartService call gets at most one install attempt.
 */
using Telvirex.TWS.Server.TWS_GenericServices.Helpers;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using System.Threading;
using RaldaNo;
using TWS_Context;
using DorsaLix;
using TWS_Factory;
using TWS_Logger;
using static RaldaNo.CDelegates;

namespace Telvirex.TWS.Server.TWS_GenericServices.Lib
{
    /// <summary>
    /// Each instance pairs a service name with its ServiceController, and only the lookup methods
    /// below create instances.
    /// </summary>
    class CService
    {
        #region Properties

        /// <summary>
        /// Overwritten on every AllServices read, so it only holds the latest snapshot.
        /// </summary>
        static ServiceController[] allServices;
        string name;
        ServiceController controller;
        /// <summary>
        /// GetServiceByName tries an install only while this is 0, and StartService sets it back to
        /// 0; being static, it is shared by all threads and callers.
        /// </summary>
        static int countTryInstall = 0;
        public static ServiceController[] AllServices
        {
            get
            {
                // Queried again on each access, so services installed since the last call show up,
                // and each read returns new ServiceController objects.
                allServices = ServiceController.GetServices();
                return allServices;
            }
        }

        #endregion

        #region Constructor

        static CService()
        {
        }

        #endregion

        #region Method

        #region UninstallService

        /// <summary>
        /// Returns the computed service file path, or null when UnOrInstallService catches an
        /// exception.
        /// </summary>
        public static string UninstallService(string name)
        {
            return UnOrInstallService(name, true);
        }

        #endregion

        #region InstallService

        /// <summary>
        /// Called only from GetServiceByName when a lookup finds nothing.
        /// </summary>
        private static string InstallService(string name)
        {
            return UnOrInstallService(name);
        }

        #endregion

        #region UninstallOrInstallService

        /// <summary>
        /// Only the program name is given, so msiexec must be found by the process launcher rather
        /// than at a fixed path.
        /// </summary>
        const string WindowsInstallerProgramName = "msiexec";

        /// <summary>
        /// Returns the computed file path even when the precondition fails and nothing is run;
        /// returns an empty string on the WebRTC prerequisite pass, and null if an exception is
        /// caught.
        /// </summary>
        private static string UnOrInstallService(string name, bool uninstall = false)
        {
            CResult result = new CResult();
            string svcFile = "";
            string serviceName = name;
            // Takes the text after the first "$", so "ABC$Search" gives "Search"; without a "$",
            // IndexOf returns -1, the start index becomes 0 and the whole name is used.
            string serviceFolder = name.Substring(name.IndexOf("$") + 1);

            try
            {
                if (name == CTwsWindowsServices.ESearch)
                {
                    // The search service is driven by its batch script in the bin folder, not by
                    // an executable.
                    svcFile = string.Format(@"{0}{1}{2}{3}", CPathManager.GetServicesPath(), "\\", serviceFolder, @"\bin\elasticsearch-service.bat");
                }
                else if (name == CTwsWindowsServices.WebRTC)
                {
                    svcFile = string.Format(@"{0}{1}{2}{3}", CPathManager.GetServicesPath(), "\\", serviceFolder, @"\server\server.bat");
                }
                else
                {
                    // Default layout is an executable named like its folder, such as "Foo" giving
                    // servicesPath\Foo\Foo.exe.
                    svcFile = string.Format(@"{0}{1}{2}{3}{4}{5}", CPathManager.GetServicesPath(), "\\", serviceFolder, "\\", serviceFolder, ".exe");
                }
                // Uninstall goes ahead only if IsServiceStopped returns true, which also tries to
                // stop a running service; install goes ahead only if the target file exists.
                if ((uninstall && IsServiceStopped(serviceName)) || (!uninstall && File.Exists(svcFile)))
                {
                    if (name == CTwsWindowsServices.ESearch)
                    {
                        string param = uninstall ? "remove" : "install";
                        // The order differs by direction: uninstall removes the phonetic plugin
                        // before the service, and install registers the service before adding the
                        // plugin, with a two-second pause between the two steps.
                        if (uninstall)
                        {
                            // In this branch the plugin arguments resolve to "remove
                            // analysis-phonetic".
                            ProcessStart(CPathManager.GetServicesPath() + "\\" + serviceFolder + "\\bin\\elasticsearch-plugin.bat", param + (uninstall ? " analysis-phonetic" : " file:\".\\download\\analysis-phonetic.zip\""), CPathManager.GetServicesPath() + "\\" + serviceFolder + @"\bin\elasticsearch-plugin.bat", uninstall);
                            Thread.Sleep(2000);
                            ProcessStart(svcFile, param + " " + serviceName, svcFile, uninstall);
                        }
                        else
                        {
                            ProcessStart(svcFile, param + " " + serviceName, svcFile, uninstall);
                            Thread.Sleep(2000);
                            // Here the plugin arguments resolve to installing from the zip in the
                            // download folder.
                            ProcessStart(CPathManager.GetServicesPath() + "\\" + serviceFolder + "\\bin\\elasticsearch-plugin.bat", param + (uninstall ? " analysis-phonetic" : " file:\".\\download\\analysis-phonetic.zip\""), CPathManager.GetServicesPath() + "\\" + serviceFolder + @"\bin\elasticsearch-plugin.bat", uninstall);
                        }
                    }
                    else
                    {
                        string args = null;
                        // sc.exe at a fixed system path is the default tool for plain executables.
                        string program = "c:\\windows\\SYSTEM32\\sc.exe";
                        // This service is registered through nssm, which takes the file to run as
                        // its last argument.
                        if (name == CTwsWindowsServices.RMTAccess)
                        {
                            args = uninstall ? "remove " + serviceName : "install " + serviceName + " \"" + svcFile + "\"";
                            program = CPathManager.GetBasePath() + "\\TWS_Tools\\nssm\\win64\\nssm.exe";
                        }
                        else if (name == CTwsWindowsServices.WebRTC)
                        {
                            // While the parameter is false, this pass only installs the Node and
                            // Redis MSI packages and returns an empty string without registering
                            // the service. Redis is tried only after Node succeeds. The parameter
                            // is set only when Node installs, so a later call registers the
                            // service through nssm.
                            if (!CContext.Controllers.Parameters.GetValue<bool>("Install_NODEJS_REDIS"))
                            {
                                bool nodeInstalled = false;
                                DirectoryInfo dir = new DirectoryInfo(string.Format(@"{0}{1}{2}", CPathManager.GetServicesPath(), "\\", serviceFolder));

                                if (dir.Exists)
                                {
                                    // Only the first matching installer file is used.
                                    var files = dir.GetFiles("node-*.msi");
                                    if (files.Length > 0)
                                    {
                                        // InstallMSI throws when msiexec fails, so a failed
                                        // install ends in the catch below and the method returns
                                        // null.
                                        nodeInstalled = InstallMSI(files[0].FullName, string.Format(@"{0}{1}{2}", CPathManager.GetServicesPath(), "\\", serviceFolder));
                                    }

                                    if (nodeInstalled)
                                    {
                                        files = dir.GetFiles("Redis-*.msi");
                                        if (files.Length > 0)
                                        {
                                            InstallMSI(files[0].FullName, string.Format(@"{0}{1}{2}", CPathManager.GetServicesPath(), "\\", serviceFolder));
                                        }
                                    }
                                }
                                if (nodeInstalled)
                                {
                                    CContext.Controllers.Parameters.SetValueForInstall<bool>("Install_NODEJS_REDIS", true);
                                }
                                return "";
                            }

                            args = uninstall ? "remove " + serviceName : "install " + serviceName + " \"" + svcFile + "\"";
                            program = CPathManager.GetBasePath() + "\\TWS_Tools\\nssm\\win64\\nssm.exe";
                        }
                        else
                        {
                            // The sc.exe syntax needs "binPath=" followed by a space before the
                            // quoted path.
                            args = uninstall ? "delete " + serviceName : "create " + serviceName + " binPath= \"" + svcFile + "\"";
                        }
                        // ProcessStart waits at most about two seconds for the process to exit, so
                        // the service may still be registering when this returns.
                        ProcessStart(program, args, svcFile, uninstall);
                    }
                }
                return svcFile;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            return null;
        }

        /// <summary>
        /// Runs a tool hidden, captures its standard error and logs it. Exceptions are logged and
        /// stored in the returned CResult's ErrorMessage, but the callers here ignore the result.
        /// </summary>
        private static CResult ProcessStart(string fileCMD, string args, string svcFile, bool uninstall)
        {
            CResult result = new CResult();
            bool cmd = fileCMD == "cmd.exe";
            try
            {
                string errorOutput;
                using (Process process = new Process())
                {
                    process.StartInfo.UseShellExecute = false;
                    process.StartInfo.ErrorDialog = false;
                    process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    process.StartInfo.RedirectStandardError = true;
                    process.StartInfo.FileName = fileCMD;
                    process.StartInfo.Arguments = args;
                    process.StartInfo.CreateNoWindow = true;
                    process.Start();
                    var standardError = process.StandardError;
                    // The wait is capped at two seconds, but ReadToEnd then blocks until the child
                    // closes its error stream, so the real wait can be longer.
                    process.WaitForExit(2000);
                    errorOutput = standardError.ReadToEnd();
                    CLogger.Info((uninstall ? "Uninstall" : "Install") + " service done {0} - result : {1}", svcFile, errorOutput);
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }
            return result;
        }

        #endregion

        #region IsServiceStopped

        /// <summary>
        /// Uses a lookup that never installs, and returns false when the service does not exist, so
        /// uninstalling a missing service runs nothing.
        /// </summary>
        private static bool IsServiceStopped(string name)
        {
            bool result = false;
            CService service = GetServiceByName(name, true);
            if (service != null)
            {
                result = service.controller.Status == ServiceControllerStatus.Stopped;
                if (!result)
                {
                    // A running service gets one stop attempt before its status is read again.
                    StopService(service);
                    result = service.controller.Status == ServiceControllerStatus.Stopped;
                }
            }
            return result;
        }

        #endregion

        #region StopService

        /// <summary>
        /// Only acts on a service that is not stopped and reports CanStop. It waits up to one
        /// minute, and any exception, including a WaitForStatus timeout, is logged and not
        /// rethrown.
        /// </summary>
        private static void StopService(CService service)
        {
            try
            {
                CLogger.Info("Stopping service " + service.name);
                if (service.controller.Status != ServiceControllerStatus.Stopped
                    && service.controller.CanStop)
                {
                    service.controller.Stop();

                    service.controller.WaitForStatus(ServiceControllerStatus.Stopped, new TimeSpan(0, 1, 0));
                    if (service.controller.Status != ServiceControllerStatus.Stopped)
                    {
                        // Matches processes whose name equals the service name, then kills each
                        // one.
                        var procs = Process.GetProcessesByName(service.name);
                        if (procs != null)
                            foreach (var p in procs)
                                p.Kill();

                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        #endregion

        #region GetServiceByName

        /// <summary>
        /// Prefix match on either the service name or the display name, so "Foo" also matches
        /// "FooBar", and it never installs anything.
        /// </summary>
        static CService[] GetServicesByName(string name)
        {
            var svcs = AllServices
                .Where(u => u.ServiceName.StartsWith(name) || u.DisplayName.StartsWith(name))
                .ToArray();
            List<CService> services = new List<CService>();
            if (svcs != null)
            {
                foreach (var svc in svcs)
                {
                    CService service = new CService
                    {
                        name = svc.ServiceName,
                        controller = svc,
                    };
                    services.Add(service);
                }
            }
            return services.ToArray();
        }

        /// <summary>
        /// SingleOrDefault throws InvalidOperationException when more than one service matches, and
        /// nothing here catches it. With noinstall set, a missing service simply gives null.
        /// </summary>
        static CService GetServiceByName(string name, bool noinstall = false)
        {
            var svc = AllServices
                .SingleOrDefault(u => u.ServiceName == name || u.DisplayName == name);
            if (svc != null)
            {
                return new CService
                {
                    name = svc.ServiceName,
                    controller = svc,
                };
            }
            else if (!noinstall)
            {
                // The post-increment makes the first call compare 0 < 1 and store 1, so the
                // recursive lookup below sees 1 and skips installing, which prevents an install
                // loop.
                if (countTryInstall++ < 1)
                {
                    var svcFile = InstallService(name);
                    // A short pause gives the service control manager time to register the new
                    // service before the re-query.
                    Thread.Sleep(500);
                    CService installedService = GetServiceByName(name, false);
                    CLogger.Info("Service {0} {2}installed : {1}", name, svcFile, installedService != null ? "" : "not ");
                    if (installedService != null)
                        return installedService;
                }
            }
            // Null is returned when no service was found or installed on this pass.
            return null;
        }

        #endregion

        #region StartServices
        /// <summary>
        /// Starts every service whose name starts with the argument, and never installs. A service
        /// that fails is logged and skipped, so the rest are still tried.
        /// </summary>
        public static void StartServices(string serviceName)
        {
            CService[] services = GetServicesByName(serviceName);
            if (services != null)
            {
                foreach (var service in services)
                {
                    CLogger.Info(service.name + " starting...");
                    // Up to five attempts with two-second pauses, roughly ten seconds per service.
                    // Start exceptions are swallowed, and Refresh is needed because Status is
                    // cached until refreshed.
                    for (int i = 5; service.controller.Status != ServiceControllerStatus.Running && i > 0; i--)
                    {
                        try
                        {
                            if (service.controller.Status != ServiceControllerStatus.StartPending)
                                service.controller.Start();
                        }
                        catch
                        {
                        }
                        service.controller.Refresh();
                        Thread.Sleep(2000);
                    }
                    if (service.controller.Status != ServiceControllerStatus.Running)
                    {
                        CLogger.Info(service.name + " failed to start...");
                        continue;
                    }
                    CLogger.Info(service.name + " started...");

                }
            }
        }
        #endregion

        #region StartService
        /// <summary>
        /// Resets the install counter so this call may install a missing service once, then uses
        /// the same five-attempt loop as StartServices.
        /// </summary>
        public static void StartService(string serviceName)
        {
            bool isESearchSvc = false;
            countTryInstall = 0;
            CService service = GetServiceByName(serviceName);
            if (service != null)
            {
                if (service.controller.Status != ServiceControllerStatus.Running)
                {
                    CLogger.Info(service.name + " starting...");
                    // Set only when the service was not already running, so indexing can only
                    // follow a fresh start.
                    isESearchSvc = serviceName == CTwsWindowsServices.ESearch;
                }
                for (int i = 5; service.controller.Status != ServiceControllerStatus.Running && i > 0; i--)
                {
                    try
                    {
                        if (service.controller.Status != ServiceControllerStatus.StartPending)
                            service.controller.Start();
                    }
                    catch
                    {
                    }
                    service.controller.Refresh();
                    Thread.Sleep(2000);
                }

                if (service.controller.Status != ServiceControllerStatus.Running)
                {
                    CLogger.Info(service.name + " failed to start...");
                    return;
                }
                CLogger.Info(service.name + " started...");
                // Indexing runs only when the search service was just started and the
                // "ESearchIndexed" parameter is still false. It waits sixty seconds first so the
                // service can finish starting.
                if (isESearchSvc && !CContext.Controllers.Parameters.GetValue<bool>("ESearchIndexed"))
                {
                    Thread.Sleep(60 * 1000);
                    IndexData();
                }
            }
        }

        /// <summary>
        /// Deletes and recreates the CDocument index, then indexes everything and sets
        /// "ESearchIndexed" so later starts skip this. On an exception the flag stays false, so the
        /// next fresh start tries again.
        /// </summary>
        static void IndexData()
        {
            try
            {
                CFactory.Init();

                // The index is always dropped first, so the existence check below normally finds
                // it absent and recreates it.
                CContext.Controllers.IndexerController.GetIndexerOf<CDocument>().DeleteIndex();

                if (!CContext.Controllers.IndexerController.GetIndexerOf<CDocument>().ExistsIndex())
                    CContext.Controllers.IndexerController.GetIndexerOf<CDocument>().CreateIndex();

                // Handlers are added on every call and are not removed.
                CContext.Controllers.IndexerController.GetIndexerOf<CDocument>().IndexationProgress += new IndexationProgressEventHandler(program_IndexationProgress);
                CContext.Controllers.IndexerController.GetIndexerOf<CDocument>().IndexationCompleted += new IndexationCompletedEventHandler(program_IndexationCompleted);

                CLogger.Info("Indexing...");

                CContext.Controllers.IndexerController.GetIndexerOf<CDocument>().IndexAll();

                CContext.Controllers.Parameters.SetValueForInstall<bool>("ESearchIndexed", true);

            }
            catch (Exception e)
            {
                Console.WriteLine("ERROR : " + e.Message);
                CLogger.Info("ERROR : " + e.Message);
            }
            // Blocks until a key is read from the console, after both success and failure, so
            // StartService does not return until then.
            Console.ReadKey();
        }

        static void program_IndexationCompleted(object sender, EventArgs e)
        {
            CLogger.Info("Indexing...FINISHED");
        }

        static void program_IndexationProgress(object sender, RaldaNo.IndexationEventArgs e)
        {
            // Draws a 25-character bar, one diamond per 4 percent: 50 gives 12 diamonds and 13
            // dots. Values above 103 make the dot count negative, and Enumerable.Repeat then
            // throws.
            string bar = string.Join("", Enumerable.Repeat("♦", e.Percentage / 4)) + string.Join("", Enumerable.Repeat(".", 25 - e.Percentage / 4));
            CLogger.Info($"{e.Percentage}% "
                 + $"{bar}"

                 );
        }
        #endregion

        #region Install for MSI package (.msi)
        /// <summary>
        /// Returns true on success and never returns false: any failure, including a nonzero
        /// msiexec exit code, is logged and rethrown.
        /// </summary>
        public static bool InstallMSI(string _pathInstallerFile, string _serviceDirectory)
        {

            try
            {
                CLogger.Info($"MSI package installation");

                // The verbose install log goes to server\logs\installwebrtc.log under the service
                // directory, and the folder is created if it is missing.
                string logFile = Path.Combine(_serviceDirectory, $@"server\logs", $"installwebrtc.log");
                string quiet = $"/i \"{_pathInstallerFile}\" /quiet";
                if (!string.IsNullOrEmpty(logFile))
                {
                    string logPath = Path.GetDirectoryName(logFile);

                    if (!Directory.Exists(logPath))
                    {
                        Directory.CreateDirectory(logPath);
                    }

                    // /l*vx asks msiexec for a verbose log with extra debug data.
                    quiet = $"{quiet} /l*vx \"{logFile}\"";
                }

                var installationProcess = new Process
                {
                    StartInfo =
                    {
                        WindowStyle = ProcessWindowStyle.Hidden,
                        FileName = WindowsInstallerProgramName,
                        Arguments = quiet
                    }
                };
                using (installationProcess)
                {
                    CLogger.Info("Starting process: {0}", installationProcess.StartInfo.FileName);
                    installationProcess.Start();
                    // No timeout is set, so this waits as long as the installer runs.
                    installationProcess.WaitForExit();

                    // The exit code is cast to MsiExitCode so its description can be logged and
                    // used as the exception message.
                    string message = EnumExtensions.GetEnumDescription((MsiExitCode)installationProcess.ExitCode);

                    CLogger.Info("MSI package install result: ({0}) {1}", installationProcess.ExitCode, message);
                    if (installationProcess.ExitCode != 0)
                    {
                        throw new Exception(message);
                    }
                }

                CLogger.Info($"Installation completed");
            }
            catch (Exception ex)
            {
                CLogger.Error(ex, "An exception occurred."); 
                // Rethrown so UnOrInstallService's catch logs it again and returns null.
                throw;
            }

            return true;
        }
        #endregion

        #endregion
    }
}
