using System;
using System.ServiceProcess;
using RaldaNo;
using TWS_Factory;
using TWS_Logger;

namespace Telvirex.TWS.Server.TWS_EventServer
{
    /// <summary>
    /// The event server's Windows service (RaldaNo.CTwsWindowsServices.Event): sets up the
    /// context, then creates and starts CEventAppPool2, which listens on the event ports of
    /// CContext.Ports. Under Mono: mono-service --no-daemon -l:LOCK TWS_EventServer.exe.
    /// </summary>
    public class TWS_EventServerService : ServiceBase
    {
        private CEventAppPool2 _eventAppPool;

        public TWS_EventServerService()
        {
            this.ServiceName = CTwsWindowsServices.Event;
        }

        public static void Main(string[] args)
        {
            AppDomain.CurrentDomain.UnhandledException += UnhandledExceptionHandler;
            TWS_EventServerService service = new TWS_EventServerService();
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
            this.StartEventServer();
        }

        protected override void OnStop()
        {
            this.StopEventServer();
        }

        /// <summary>
        /// What OnStart does: the factory (and the database connection string of the
        /// configuration), then the event server. Returns the server started.
        /// </summary>
        public CEventAppPool2 StartEventServer()
        {
            CLogger.Info("--------------------------------------------------------------------------------------");
            CLogger.Info("Start()");

            CFactory.Init();

            _eventAppPool = new CEventAppPool2();
            _eventAppPool.Start();
            return _eventAppPool;
        }

        /// <summary>
        /// What OnStop does: stops the event server's listeners and connections.
        /// </summary>
        public void StopEventServer()
        {
            CLogger.Info("Stop()");
            if (_eventAppPool != null)
            {
                _eventAppPool.Shutdown();
            }
        }
    }
}
