/*
 * Runs the web services as a Windows service, or as a console program when launched interactively,
 * stopping on Enter. Startup initializes the factory and opens the policy host and every service
 * host through CWcfServicesController. It then initializes default data, starts the ASP.NET state
 * service and runs the directory manager on a background thread. Finally, a background task cleans
 * licences and fetches unread SMS for every domain. Stopping closes the WCF hosts, then stops the
 * directory manager.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.ServiceProcess;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.Threading;
using System.Runtime.InteropServices;

using Microsoft.Samples.GZipEncoder;
using Telvirex.TWS.Server.TWS_GenericServices.TWS_DirectoryManager;
using TWS_Context;
using TWS_Factory;
using TWS_Logger;

using BelmeRa;
using SytaTec;
using TWS_DirectoryWebSvc;
using TWS_AdminWebSvc;
using TWS_RulesWebSvc;
using TWS_MediaWebSvc;
using TWS_TestWebSvc;
using ValnoVia;
using TWS_MonitoringWebSvc;


namespace TWS_WebServices
{
    public class TWS_WebServices : ServiceBase
    {
        private CDirectoryManagerSvc _directoryManager;
        private Thread _directoryManagerThread;
        private CWcfServicesController _wcfServicesController;

        public static void Main(string[] args)
        {
            // Registered first, so unhandled exceptions on any thread during startup get logged.
            // The handler only logs; it does not keep the process alive.
            AppDomain.CurrentDomain.UnhandledException += UnhandledExceptionHandler;
            TWS_WebServices service = new TWS_WebServices();
            // When launched from a console, the same lifecycle runs by hand: OnStart with no
            // arguments, wait for Enter, then OnStop.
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

            // Runs before the controller is built, whose constructor reads its ports from
            // CContext.
            CFactory.Init();

            // Paths under /tws_auth get NTLM endpoints, and the TWS_AdminWebSvc path gets the
            // IP-based authorization manager. A type listed twice would make this initializer
            // throw.
            _wcfServicesController = new CWcfServicesController(new Dictionary<Type, string>
            {
                { typeof(BelmeRa.BelmeRa),"/tws/BelmeRa/BelmeRa.svc"},
                 { typeof(BelmeRa.BelmeRa_Auth),"/tws_auth/BelmeRa/BelmeRa.svc"},

                { typeof(SytaTec.SytaTec),"/tws/SytaTec/SytaTec.svc"},
                { typeof(SytaTec.SytaTec_Auth),"/tws_auth/SytaTec/SytaTec.svc"},

                { typeof(TWS_DirectoryWebSvc.TWS_DirectoryWebSvc),"/tws/TWS_DirectoryWebSvc/TWS_DirectoryWebSvc.svc"},

                { typeof(TWS_AdminWebSvc.TWS_AdminWebSvc),"/tws/TWS_AdminWebSvc/TWS_AdminWebSvc.svc"},

                { typeof(TWS_RulesWebSvc.TWS_RulesWebSvc),"/tws/TWS_RulesWebSvc/TWS_RulesWebSvc.asmx"},

                { typeof(TWS_MediaWebSvc.TWS_MediaWebSvc),"/tws/TWS_MediaWebSvc/TWS_MediaWebSvc.svc"},
                { typeof(TWS_MediaWebSvc.TWS_AudioWebSvc),"/tws/TWS_MediaWebSvc/TWS_AudioWebSvc.svc"},

                { typeof(TWS_TestWebSvc.TWS_TestWebSvc),"/tws/TWS_TestWebSvc/TWS_TestWebSvc.svc"},

                { typeof(ValnoVia.ValnoVia),"/tws/ValnoVia/ValnoVia.svc"},

                { typeof(TWS_MonitoringWebSvc.TWS_MonitoringWebSvc),"/tws/TWS_MonitoringWebSvc/TWS_MonitoringWebSvc.svc"}
        });

            // The policy host opens first. An exception from it is not caught, so OnStart stops
            // before any service host starts.
            _wcfServicesController.StartCrossDomainService(typeof(CClientAccessPolicy));
            _wcfServicesController.Start();


            CLogger.Info("Init default data...");
            CContext.Controllers.Admin.InitDefaultData(CContext.Variant);
            CLogger.Info("Init default data... done");

            
            // Only three result codes are logged; any other code passes without a message.
            int res = CContext.Controllers.Admin.StartService("aspnet_state");
            if (res == (int)CWinTools.EWinToolErrorCodes.OK)
                CLogger.Info("ASP.NET State Service started");
            else if (res == (int)CWinTools.EWinToolErrorCodes.E_SERVICE_NOT_FOUND)
                CLogger.Error("ASP.NET State Service not found");
            else if (res == (int)CWinTools.EWinToolErrorCodes.E_SERVICE_ALREADY_STARTED)
                CLogger.Warn("ASP.NET State Service already started");


            try
            {
                _directoryManager = new CDirectoryManagerSvc();
                // A background thread does not keep the process alive. A failure creating or
                // starting it is logged and startup continues.
                _directoryManagerThread = new Thread(_directoryManager.Start);
                _directoryManagerThread.IsBackground = true;
                _directoryManagerThread.Start();
                CLogger.Info("DirectoryManager thread started");
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }

            #region Clean Licences, then GetUnreadSMS for each domain
            // Runs as a thread-pool task, so OnStart returns without waiting. An exception in the
            // SMS loop is logged and skips the remaining domains.
            Task.Run(() =>
            {
                CContext.Controllers.Security.CleanLicences();
                try
                {
                    DorsaLix.CCompany[] bases = CContext.Controllers.Admin.GetCompanies();
                    if (bases != null && bases.Length > 0)
                    {
                        for (int i = 0; i < bases.Length; i++)
                        {
                            DorsaLix.CDomain[] sites = CContext.Controllers.Admin.GetDomainsByCompany(bases[i].Guid);
                            if (sites != null && sites.Length > 0)
                            {
                                for (int j = 0; j < sites.Length; j++)
                                {
                                    CContext.Controllers.Actions.GetUnreadSMS(sites[j].Guid, true);
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    CLogger.Error(ex);
                }
            });
            #endregion
        }

        protected override void OnStop()
        {
            CLogger.Info("Stop()");
            _wcfServicesController.Stop();
            try
            {
                // Any exception here is ignored, including when the manager was never created, so
                // shutdown still reaches the end.
                _directoryManager.Stop();
            }
            catch
            {
            }
            _directoryManager = null;
        }

        /// <summary>
        /// Writes each base address of the host to the console and the log as an absolute URI.
        /// </summary>
        private void displayBaseAddresses(ServiceHost service)
        {
            foreach (System.Uri u in service.BaseAddresses)
            {
                Console.WriteLine(u.AbsoluteUri);
                CLogger.Info(u.AbsoluteUri);
            }
        }
    }
}
