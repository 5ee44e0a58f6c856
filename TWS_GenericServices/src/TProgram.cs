using System;
using System.ServiceProcess;
using System.Threading;

using RaldaNo;
using Telvirex.TWS.Server.TWS_GenericServices.Lib;
using TWS_CleaningController;
using TWS_Factory;
using TWS_Logger;

namespace Telvirex.TWS.Server.TWS_GenericServices
{
    /// <summary>
    /// The cleaning / polling service: runs the scheduled cleaning jobs and the service watchdog
    /// (CPollingManager) and the polling loop that purges expired documents (CPollingManagerSvc,
    /// on its own thread). Runs as a console program when interactive, else as a Windows service.
    /// </summary>
    public class TProgram : ServiceBase
    {
        private CPollingManager _pollingManager;
        private CPollingManagerSvc _pollingManagerSvc;
        private Thread _pollingManagerThread;

        public TProgram()
        {
            ServiceName = CTwsWindowsServices.GenericServices;
        }

        public static void Main(string[] args)
        {
            AppDomain.CurrentDomain.UnhandledException += UnhandledExceptionHandler;
            TProgram service = new TProgram();
            if (Environment.UserInteractive)
            {
                service.OnStart(null);
                Console.WriteLine("Waiting...");
                Console.ReadLine();
                service.OnStop();
            }
            else
                ServiceBase.Run(service);
        }

        public static void UnhandledExceptionHandler(object sender, UnhandledExceptionEventArgs args)
        {
            Exception ex = (Exception)args.ExceptionObject;

            CLogger.Info("UnhandledExceptionEvent() -> Exception - {0}", ex.Message);
            CLogger.ErrorLog("", ex, "UnhandledExceptionEvent() -> Exception - {0}", true, ex.Message);
        }

        protected override void OnStart(string[] args)
        {
            CLogger.Info("--------------------------------------------------------------------------------------");
            CLogger.Info("Start()");

            CFactory.Init();

            // The cleaning jobs and, when autocheck is on, the service watchdog, each on its
            // one-minute timer.
            _pollingManager = new CPollingManager();
            _pollingManager.Start();

            // The polling loop blocks in Start until Stop, so it gets a background thread.
            try
            {
                _pollingManagerSvc = new CPollingManagerSvc();
                _pollingManagerThread = new Thread(_pollingManagerSvc.Start);
                _pollingManagerThread.IsBackground = true;
                _pollingManagerThread.Start();
                CLogger.Info("PollingManager thread started");
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        protected override void OnStop()
        {
            CLogger.Info("Stop()");
            try
            {
                _pollingManagerSvc.Stop();
            }
            catch
            {
            }
            _pollingManagerSvc = null;
        }

        /// <summary>
        /// Makes sure the TWS service of that name runs: starts it when stopped, installing it
        /// once when it is not there yet (CServiceManager.Start).
        /// </summary>
        public static void CallSvc(string name)
        {
            CServiceManager.Start(name);
        }

        /// <summary>
        /// Stops the TWS service of that name when it is there and running.
        /// </summary>
        public static void StopSvc(string name)
        {
            CServiceManager.Stop(name);
        }
    }
}
