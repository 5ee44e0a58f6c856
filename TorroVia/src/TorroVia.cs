/*
 * Hosts UCCServices as a Windows service named TorroVia, either under the service control manager
 * or, when run interactively, from a console that waits for Enter. Main registers a process-wide
 * unhandled-exception handler that writes the message to the logger, and the message and stack
 * trace to the event log. OnStart creates the UCCServices object that OnStop later stops and
 * releases, so a clean stop depends on a successful start.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceProcess;
using TWS_Logger;

namespace TorroVia
{
    internal class TorroVia : ServiceBase
    {
        private UCCServices _cs;
        private IContainer components = null;

        public static void Main(string[] args)
        {
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(UnhandledExceptionHandler);
            var ServicesToRun = new TorroVia();
            if (Environment.UserInteractive)
            {
                // Interactive mode runs the same OnStart and OnStop the service controller would,
                // with null arguments, and blocks on ReadLine until Enter is pressed.
                ServicesToRun.OnStart(null);
                Console.WriteLine("Waiting...");
                Console.ReadLine();
                ServicesToRun.OnStop();
            }
            else
            {
                Run(ServicesToRun);
            }
        }

        public static void UnhandledExceptionHandler(object sender, UnhandledExceptionEventArgs args)
        {
            Exception e = (Exception)args.ExceptionObject;
            // The handler only logs; it does not stop the process from terminating.
            CLogger.Info("UnhandledExceptionEvent() -> Exception - {0}", e.Message);
            ClTraceEvt.WriteEvt("UnhandledExceptionEvent() -> Exception - {0}", EventLogEntryType.Error, e.Message);
            ClTraceEvt.WriteEvt("UnhandledExceptionEvent() -> ExceptionStack - {0}", EventLogEntryType.Error, e.StackTrace);
        }

        public TorroVia()
        {
            InitializeComponent();
        }

        protected override void OnStart(string[] args)
        {
            try
            {
                CLogger.Info("CServiceStarter TorroVia started");
                ClTraceEvt.WriteEvt("CServiceStarter TorroVia started", EventLogEntryType.Information);
                _cs = new UCCServices();
                _cs.OnStart(null);
            }
            catch (Exception e)
            {
                // The exception is logged and rethrown, so the service does not count as started.
                CLogger.Error(e);
                throw;
            }
        }

        protected override void OnStop()
        {
            try
            {
                CLogger.Info("CServiceStarter TorroVia stopping");
                // If OnStart failed or never ran, _cs is null and the resulting exception is
                // caught and only logged, so stopping still completes.
                _cs.OnStop();
                _cs = null;
            }
            catch (Exception e)
            {
                CLogger.Info("CServiceStarter TorroVia Exception: {0}", e.Message);
            }
            CLogger.Info("CServiceStarter TorroVia stopped");
        }

        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on explicit disposal, while base disposal always
            // runs.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            ServiceName = "TorroVia";
        }
    }
}
