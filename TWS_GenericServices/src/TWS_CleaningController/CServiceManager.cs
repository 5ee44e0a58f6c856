/*
 * Finds, installs, uninstalls, starts and stops Windows services, using ServiceController and
 * launching installer processes. The public entry points Start, StartAll, Stop and Uninstall look
 * services up by service name or display name through FindService or FindServices. Each match is
 * wrapped in a CServiceManager that holds its name and controller. When Start cannot find a
 * service, FindService may make one install attempt through InstallOrUninstall, which picks an
 * installer for each service and runs it through RunProcess or RunSetupScript. The static
 * installAttempts counter is shared across calls and reset by Start, so each Start call allows at
 * most one install. Starting the search service when it was not already running can lead to a full
 * reindex of documents.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.ServiceProcess;
using System.Threading;
using Telvirex.TWS.Server.TWS_GenericServices.Helpers;
namespace TWS_CleaningController
{
    class CServiceManager
    {
        /// <summary>
        /// Holds the last full service list. GetServices overwrites it on every call, so each
        /// lookup works on a fresh snapshot.
        /// </summary>
        private static ServiceController[] services;
        /// <summary>
        /// Set, together with serviceController, only by the object initializers in FindService and
        /// FindServices.
        /// </summary>
        private string serviceName;
        private ServiceController serviceController;
        /// <summary>
        /// Counts install attempts made by FindService. It is static, so all callers share it until
        /// Start resets it to 0.
        /// </summary>
        private static int installAttempts;
        public static ServiceController[] GetServices()
        {
            services = ServiceController.GetServices();
            return services;
        }
        /// <summary>
        /// Returns the computed installer path when no exception occurs, whether or not anything
        /// ran. It returns null if an exception was caught and logged. Nothing runs unless
        /// StopIfExists reports the service as stopped.
        /// </summary>
        public static string Uninstall(string name)
        {
            return InstallOrUninstall(name, true);
        }
        private static string Install(string name)
        {
            return InstallOrUninstall(name, false);
        }
        private static string InstallOrUninstall(string name, bool uninstall = false)
        {
            string path = string.Empty;
            string serviceName = name;
            // Takes the text after the first underscore, for example "TWS_Foo" gives "Foo". With
            // no underscore, IndexOf returns -1, the start index becomes 0, and the whole name is
            // used.
            string folder = name.Substring(name.IndexOf("_") + 1);
            try
            {
                // The search service uses an x64 installer executable, WebRTC uses an install.cmd
                // script, and every other service expects FolderName\FolderName.exe under the
                // services path.
                if (name == RaldaNo.CTwsWindowsServices.ESearch)
                {
                    path = RaldaNo.CPathManager.GetServicesPath() + "\\" + folder + "\\installer_x64.exe";
                }
                else if (name == RaldaNo.CTwsWindowsServices.WebRTC)
                {
                    path = RaldaNo.CPathManager.GetServicesPath() + "\\" + folder + "\\install.cmd";
                }
                else
                {
                    path = RaldaNo.CPathManager.GetServicesPath() + "\\" + folder + "\\" + folder + ".exe";
                }
                // An uninstall proceeds only if the service exists and is now stopped. An install
                // proceeds only if the installer file is on disk. Otherwise the path is returned
                // without running anything.
                if ((uninstall && StopIfExists(serviceName)) || (!uninstall && File.Exists(path)))
                {
                    if (name == RaldaNo.CTwsWindowsServices.ESearch)
                    {
                        // The opening quote after /v is closed by the suffix appended at each call
                        // site. Uninstall adds the no-reboot property inside that quote.
                        string arguments = (uninstall ? "/S /v\"/qn /norestart " : "/S /v\"/qn ");
                        // Uninstall runs uninst.exe first and then the installer with the service
                        // name. Install runs the same two steps in the opposite order. A 2 s pause
                        // separates the two steps in both cases.
                        if (uninstall)
                        {
                            RunProcess(RaldaNo.CPathManager.GetServicesPath() + "\\" + folder + "\\uninst.exe", arguments + (uninstall ? "REBOOT=REALLYSUPPRESS\"" : "\""), RaldaNo.CPathManager.GetServicesPath() + "\\" + folder + "\\uninst.exe", uninstall);
                            Thread.Sleep(2000);
                            RunProcess(path, arguments + " " + serviceName, path, uninstall);
                        }
                        else
                        {
                            RunProcess(path, arguments + " " + serviceName, path, uninstall);
                            Thread.Sleep(2000);
                            RunProcess(RaldaNo.CPathManager.GetServicesPath() + "\\" + folder + "\\uninst.exe", arguments + (uninstall ? "REBOOT=REALLYSUPPRESS\"" : "\""), RaldaNo.CPathManager.GetServicesPath() + "\\" + folder + "\\uninst.exe", uninstall);
                        }
                    }
                    else
                    {
                        string arguments = null;
                        string fileName = "cmd.exe";
                        // RMTAccess and WebRTC call msiexec from the base path's sbin folder
                        // directly. Other services go through cmd.exe.
                        if (name == RaldaNo.CTwsWindowsServices.RMTAccess)
                        {
                            arguments = (uninstall ? "/Uninstall /quiet " + serviceName : "/i /quiet qn /norestart " + serviceName + " SERVICE_PATH=\"" + path + "\"");
                            fileName = RaldaNo.CPathManager.GetBasePath() + "\\sbin\\msiexec.exe";
                        }
                        else if (name == RaldaNo.CTwsWindowsServices.WebRTC)
                        {
                            // Until the association flag is stored, a WebRTC call only runs its
                            // setup scripts and returns. The msiexec step happens on a later call,
                            // after the flag is true.
                            if (!TWS_Context.CContext.Controllers.Parameters.GetValue<bool>(RaldaNo.CParameters.EParametersTable.WebRTCAlreadyAssociated, false, null, null))
                            {
                                bool associated = false;
                                DirectoryInfo directoryInfo = new DirectoryInfo(RaldaNo.CPathManager.GetServicesPath() + "\\" + folder);
                                if (directoryInfo.Exists)
                                {
                                    FileInfo[] files = directoryInfo.GetFiles("*_setup.cmd");
                                    if (files.Length != 0)
                                    {
                                        // RunSetupScript throws on a non-zero exit code. That
                                        // exception reaches the catch below, so this method
                                        // returns null and the flag stays unset.
                                        associated = RunSetupScript(files[0].FullName, RaldaNo.CPathManager.GetServicesPath() + "\\" + folder);
                                    }
                                    if (associated)
                                    {
                                        // The phone script runs only after the setup script
                                        // succeeded.
                                        files = directoryInfo.GetFiles("phone_*.cmd");
                                        if (files.Length != 0)
                                        {
                                            RunSetupScript(files[0].FullName, RaldaNo.CPathManager.GetServicesPath() + "\\" + folder);
                                        }
                                    }
                                }
                                if (associated)
                                {
                                    TWS_Context.CContext.Controllers.Parameters.SetValueForInstall<bool>(RaldaNo.CParameters.EParametersTable.WebRTCAlreadyAssociated, true);
                                }
                                // The empty string tells this call apart from an install that ran
                                // an installer, which returns the path.
                                return "";
                            }
                            arguments = (uninstall ? "/Uninstall /quiet " + serviceName : "/i /quiet qn /norestart " + serviceName + " SERVICE_PATH=\"" + path + "\"");
                            fileName = RaldaNo.CPathManager.GetBasePath() + "\\sbin\\msiexec.exe";
                        }
                        else
                        {
                            // "/c" makes cmd.exe run the msiexec command line and then exit.
                            arguments = (uninstall ? "/c msiexec /Uninstall /quiet " + serviceName : "/c msiexec /i /quiet qn /norestart " + serviceName + " SERVICE_PATH=\"" + path + "\"");
                        }
                        RunProcess(fileName, arguments, path, uninstall);
                    }
                }
                return path;
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
            }
            return null;
        }
        /// <summary>
        /// Starts the process with no shell or window and with stderr redirected. It logs the
        /// target together with whatever stderr produced. An exception is logged and its message
        /// copied into the returned result's ErrorMessage.
        /// </summary>
        private static DorsaLix.CResult RunProcess(string fileName, string arguments, string target, bool uninstall)
        {
            DorsaLix.CResult cResult = new DorsaLix.CResult();
            try
            {
                using (Process process = new Process())
                {
                    process.StartInfo.UseShellExecute = false;
                    process.StartInfo.ErrorDialog = false;
                    process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    process.StartInfo.RedirectStandardError = true;
                    process.StartInfo.FileName = fileName;
                    process.StartInfo.Arguments = arguments;
                    process.StartInfo.CreateNoWindow = true;
                    process.Start();
                    StreamReader standardError = process.StandardError;
                    // Waits at most 2 s for the process to exit before reading stderr.
                    process.WaitForExit(2000);
                    string output = standardError.ReadToEnd();
                    TWS_Logger.CLogger.Info((uninstall ? "Uninstall " : "Installation of ") + " service: stopped {0} {1}", new object[]
                    {
                        target,
                        output
                    });
                }
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
                cResult.ErrorMessage = ex.Message;
            }
            return cResult;
        }
        /// <summary>
        /// Returns true only when the service exists and is stopped, either already or after Stop.
        /// A missing service gives false.
        /// </summary>
        private static bool StopIfExists(string name)
        {
            bool result = false;
            // noInstall is true, so a missing service is not installed just to be stopped.
            CServiceManager service = FindService(name, true);
            if (service != null)
            {
                result = service.serviceController.Status == ServiceControllerStatus.Stopped;
                if (!result)
                {
                    Stop(service);
                    result = service.serviceController.Status == ServiceControllerStatus.Stopped;
                }
            }
            return result;
        }
        public static void Stop(string name)
        {
            CServiceManager service = FindService(name, true);
            if (service != null)
            {
                Stop(service);
            }
        }
        /// <summary>
        /// Acts only on a running service that accepts stop requests. Exceptions are logged and not
        /// rethrown, so callers must check the status themselves.
        /// </summary>
        private static void Stop(CServiceManager service)
        {
            try
            {
                TWS_Logger.CLogger.Info("Try to stop service " + service.serviceName, new object[0]);
                if (service.serviceController.Status != ServiceControllerStatus.Stopped && service.serviceController.CanStop)
                {
                    service.serviceController.Stop();
                    // Waits up to one minute for the Stopped state.
                    service.serviceController.WaitForStatus(ServiceControllerStatus.Stopped, new TimeSpan(0, 1, 0));
                    if (service.serviceController.Status != ServiceControllerStatus.Stopped)
                    {
                        // Kills every process whose name equals the service name.
                        Process[] processesByName = Process.GetProcessesByName(service.serviceName);
                        if (processesByName != null)
                        {
                            Process[] array = processesByName;
                            for (int i = 0; i < array.Length; i++)
                            {
                                Process process = array[i];
                                process.Kill();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
            }
        }
        /// <summary>
        /// Matches services whose service name or display name starts with the prefix. StartsWith
        /// uses the default culture-sensitive comparison. Returns an empty array when nothing
        /// matches.
        /// </summary>
        private static CServiceManager[] FindServices(string prefix)
        {
            ServiceController[] matchingControllers = GetServices().Where((ServiceController u) => u.ServiceName.StartsWith(prefix) || u.DisplayName.StartsWith(prefix)).ToArray<ServiceController>();
            List<CServiceManager> managers = new List<CServiceManager>();
            if (matchingControllers != null)
            {
                ServiceController[] array2 = matchingControllers;
                for (int i = 0; i < array2.Length; i++)
                {
                    ServiceController srv = array2[i];
                    CServiceManager manager = new CServiceManager
                    {
                        serviceName = srv.ServiceName,
                        serviceController = srv
                    };
                    managers.Add(manager);
                }
            }
            return managers.ToArray();
        }
        /// <summary>
        /// Returns a manager when the service exists. Otherwise it returns null. When noInstall is
        /// false, it may first try one install.
        /// </summary>
        private static CServiceManager FindService(string name, bool noInstall = false)
        {
            // SingleOrDefault throws if more than one service matches by either name. That
            // exception is not caught here.
            ServiceController serviceController = GetServices().SingleOrDefault((ServiceController u) => u.ServiceName == name || u.DisplayName == name);
            if (serviceController != null)
            {
                return new CServiceManager
                {
                    serviceName = serviceController.ServiceName,
                    serviceController = serviceController
                };
            }
            if (!noInstall)
            {
                string version = RaldaNo.CPathManager.GetVersion();
                const int maxInstallAttempts = 1;
                // The post-increment compares before counting. The first miss compares 0 < 1,
                // installs, and sets the counter to 1. The nested FindService then compares 1 < 1
                // and stops, so it cannot recurse again.
                if (installAttempts++ < maxInstallAttempts)
                {
                    // Flash is installed only when the version string starts with one of the two
                    // listed prefixes. Toolkit is installed only when StartToolkitWebSvc is set.
                    // Cloud is never installed here.
                    if (name != RaldaNo.CTwsWindowsServices.Flash || version.IndexOf("Telvirex's") == 0 || version.IndexOf("Obrefen") == 0)
                    {
                        if (name != RaldaNo.CTwsWindowsServices.Toolkit || Telvirex.TWS.Server.TWS_GenericServices.Lib.CCheck_Services.StartToolkitWebSvc)
                        {
                            if (name != RaldaNo.CTwsWindowsServices.Cloud)
                            {
                                string installPath = Install(name);
                                // Waits half a second, then looks the service up again. That
                                // result only feeds the log line. This call still returns null, so
                                // the caller sees the new service on its next lookup.
                                Thread.Sleep(500);
                                CServiceManager installed = FindService(name, false);
                                TWS_Logger.CLogger.Info("Only one time => try to install {0} service -> {1} => {2}", new object[]
                                {
                                    name,
                                    installPath,
                                    (installed != null) ? "" : "Fail"
                                });
                            }
                        }
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Tries to start every service matching the prefix and logs whether each one reached
        /// Running. Unlike Start, it never installs and ignores the start type.
        /// </summary>
        public static void StartAll(string prefix)
        {
            CServiceManager[] managers = FindServices(prefix);
            if (managers != null)
            {
                CServiceManager[] array2 = managers;
                for (int i = 0; i < array2.Length; i++)
                {
                    CServiceManager service = array2[i];
                    TWS_Logger.CLogger.Info(service.serviceName + " service: try to start", new object[0]);
                    int triesLeft = 5;
                    // Makes up to 5 tries 2 s apart, about 10 s per service. Start is skipped
                    // while a start is already pending.
                    while (service.serviceController.Status != ServiceControllerStatus.Running && triesLeft > 0)
                    {
                        try
                        {
                            if (service.serviceController.Status != ServiceControllerStatus.StartPending)
                            {
                                service.serviceController.Start();
                            }
                        }
                        catch
                        {
                        }
                        // Refresh re-reads the status so the loop condition sees the current
                        // state.
                        service.serviceController.Refresh();
                        Thread.Sleep(2000);
                        triesLeft--;
                    }
                    if (service.serviceController.Status != ServiceControllerStatus.Running)
                    {
                        TWS_Logger.CLogger.Info(service.serviceName + " service: not started", new object[0]);
                    }
                    else
                    {
                        TWS_Logger.CLogger.Info(service.serviceName + " service: started", new object[0]);
                    }
                }
            }
        }
        /// <summary>
        /// Finds the service, installing it once if it is missing, and starts it unless it is
        /// disabled. It logs the outcome and may reindex documents after the search service starts.
        /// </summary>
        public static void Start(string name)
        {
            bool reindex = false;
            // The reset gives each Start call one fresh install attempt in FindService.
            installAttempts = 0;
            CServiceManager service = FindService(name);
            if (service != null)
            {
                if (service.serviceController.StartType != ServiceStartMode.Disabled)
                {
                    if (service.serviceController.Status != ServiceControllerStatus.Running)
                    {
                        TWS_Logger.CLogger.Info(service.serviceName + " service: try to start", new object[0]);
                        // A reindex is considered only when the search service was not running on
                        // entry.
                        reindex = (name == RaldaNo.CTwsWindowsServices.ESearch);
                    }
                    // A running WebRTC service is probed over HTTPS on localhost at the configured
                    // http port. The probe happens only while CountStartSvc is below 10.
                    if (name == RaldaNo.CTwsWindowsServices.WebRTC && service.serviceController.Status == ServiceControllerStatus.Running
                        && Telvirex.TWS.Server.TWS_GenericServices.Lib.CCheck_Services.CountStartSvc < 10)
                    {
                        bool reachable = false;
                        try
                        {
                            reachable = TWS_Context.CHelps.HTTPGET("https://localhost", string.Format("{0}/", TWS_Context.CContext.Ports[TWS_Context.EPortsName.http.ToString()]), "").Result.StatusCode == HttpStatusCode.OK;
                        }
                        catch (Exception ex)
                        {
                            reachable = false;
                            TWS_Logger.CLogger.Error(ex, "Cant ping toolkit on port 8884", new string[0]);
                        }
                        if (!reachable)
                        {
                            // Stopping an unresponsive service makes the retry loop below start it
                            // again.
                            Stop(service);
                        }
                    }
                    // Uses the same 5-try, 2 s retry pattern as StartAll. It is skipped entirely
                    // for disabled services.
                    int triesLeft = 5;
                    while (service.serviceController.Status != ServiceControllerStatus.Running && triesLeft > 0)
                    {
                        try
                        {
                            if (service.serviceController.Status != ServiceControllerStatus.StartPending)
                            {
                                service.serviceController.Start();
                            }
                        }
                        catch
                        {
                        }
                        service.serviceController.Refresh();
                        Thread.Sleep(2000);
                        triesLeft--;
                    }
                }
                if (service.serviceController.StartType == ServiceStartMode.Disabled)
                {
                    TWS_Logger.CLogger.Info(service.serviceName + " service: service is disabled", new object[0]);
                    return;
                }
                if (service.serviceController.Status != ServiceControllerStatus.Running)
                {
                    TWS_Logger.CLogger.Info(service.serviceName + " service: not started", new object[0]);
                    return;
                }
                TWS_Logger.CLogger.Info(service.serviceName + " service: started", new object[0]);
                // Runs only after a successful start and only while the stored indexed flag is
                // false. It waits 60 s before indexing.
                if (reindex && !TWS_Context.CContext.Controllers.Parameters.GetValue<bool>(RaldaNo.CParameters.EParametersTable.EsearchAlreadyIndexed, false, null, null))
                {
                    Thread.Sleep(60000);
                    IndexDocuments();
                }
            }
        }
        /// <summary>
        /// Rebuilds the document index from scratch and logs progress through the two handlers. It
        /// sets the indexed flag only when IndexAll returns without throwing. Errors go to both the
        /// console and the log.
        /// </summary>
        private static void IndexDocuments()
        {
            try
            {
                TWS_Factory.CFactory.Init();
                // The existing index is deleted, and then the index is created if it is missing,
                // so IndexAll always starts from an empty index.
                TWS_Context.CContext.Controllers.IndexerController.GetIndexerOf<DorsaLix.CDocument>().DeleteIndex();
                if (!TWS_Context.CContext.Controllers.IndexerController.GetIndexerOf<DorsaLix.CDocument>().ExistsIndex())
                {
                    TWS_Context.CContext.Controllers.IndexerController.GetIndexerOf<DorsaLix.CDocument>().CreateIndex();
                }
                // The handlers are attached before IndexAll so that every progress and completion
                // event is logged.
                TWS_Context.CContext.Controllers.IndexerController.GetIndexerOf<DorsaLix.CDocument>().IndexationProgress += OnIndexationProgress;
                TWS_Context.CContext.Controllers.IndexerController.GetIndexerOf<DorsaLix.CDocument>().IndexationCompleted += OnIndexationCompleted;
                TWS_Logger.CLogger.Info("Indexing...", new object[0]);
                TWS_Context.CContext.Controllers.IndexerController.GetIndexerOf<DorsaLix.CDocument>().IndexAll();
                // Storing the flag makes later Start calls skip the reindex.
                TWS_Context.CContext.Controllers.Parameters.SetValueForInstall<bool>(RaldaNo.CParameters.EParametersTable.EsearchAlreadyIndexed, true);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error exception : " + ex.Message);
                TWS_Logger.CLogger.Info("Error exception : " + ex.Message, new object[0]);
            }
            Console.ReadKey();
        }
        private static void OnIndexationCompleted(object sender, EventArgs e)
        {
            TWS_Logger.CLogger.Info("A-Indexing Completed.");
        }
        private static void OnIndexationProgress(object sender, RaldaNo.IndexationEventArgs e)
        {
            // Draws a 25-character bar with one ">" per 4 percent. For example, 50% gives 12 ">"
            // and 13 "-", and 100% gives 25 ">" and no "-".
            TWS_Logger.CLogger.Info(string.Format("B-Indexing In Progress {0}% [{1}]", e.Percentage, string.Join("", Enumerable.Repeat(">", e.Percentage / 4)) + string.Join("", Enumerable.Repeat("-", 25 - e.Percentage / 4))), new object[0]);
        }
        /// <summary>
        /// Runs a setup script through cmd.exe, passing the data\install_parameters.json path under
        /// the service folder as FILE. Returns true only when the script exits with code 0. Any
        /// failure is logged and rethrown.
        /// </summary>
        public static bool RunSetupScript(string scriptPath, string serviceFolder)
        {
            try
            {
                TWS_Logger.CLogger.Info("Replacing ...", new object[0]);
                string path = Path.Combine(serviceFolder, "data", "install_parameters.json");
                // The script is wrapped in a nested cmd.exe /c. The quiet flag and the FILE
                // argument are appended after it.
                string arguments = " /c cmd.exe /c  " + scriptPath + " /quiet";
                if (!string.IsNullOrEmpty(path))
                {
                    string directoryName = Path.GetDirectoryName(path);
                    // The data folder is created first so the script has a place for the
                    // parameters file.
                    if (!Directory.Exists(directoryName))
                    {
                        Directory.CreateDirectory(directoryName);
                    }
                    arguments = arguments + " FILE=\"" + path + "\"";
                }
                Process process = new Process();
                process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                process.StartInfo.FileName = "cmd.exe";
                process.StartInfo.Arguments = arguments;
                using (process)
                {
                    TWS_Logger.CLogger.Info("Starting {0} ...", new object[]
                    {
                        process.StartInfo.FileName
                    });
                    process.Start();
                    // Waits with no timeout, so a script that never exits blocks the caller.
                    process.WaitForExit();
                    // The exit code is mapped to its MsiExitCode description for the log and for
                    // the exception message.
                    string enumDescription = ((MsiExitCode)process.ExitCode).GetEnumDescription();
                    TWS_Logger.CLogger.Info("ExitCode={0} => {1}", new object[]
                    {
                        process.ExitCode,
                        enumDescription
                    });
                    if (process.ExitCode != 0)
                    {
                        throw new Exception(enumDescription);
                    }
                }
                TWS_Logger.CLogger.Info("Replace success.", new object[0]);
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex, "Replace error!", new string[0]);
                throw;
            }
            return true;
        }

    }
}
