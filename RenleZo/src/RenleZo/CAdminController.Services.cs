/*
 * Handles admin operations for directory servers, RCC connections, email configurations, Windows
 * services and local admin credentials. Stored records are read, saved and deleted through
 * CContext.Database, while service operations scan ServiceController.GetServices and match
 * services by name. Most methods catch any exception, log it with CLogger and return a CResult
 * holding the message, a null, or a negative int code, so callers must check the returned value
 * rather than expect exceptions. StartService may first switch one specific service from disabled
 * to automatic start through WMI before starting it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.ServiceProcess;
using RaldaNo;
using TWS_Context;
using DorsaLix;
using TWS_Interfaces;
using TWS_Logger;
using Microsoft.Win32;
using System.Net;
using Impersonation;

namespace RenleZo
{
    public partial class CAdminController : IAdminController
    {

        #region Public methods


        //Directories Servers Intelligate


        /// <summary>
        ///     Delete some directorys servers
        /// </summary>
        /// <param name="guidsDirectoryServersIntelligate">Guid of the directories to delete</param>
        /// <returns>The result ok / ko </returns>
        public CResult DeleteDirectoryServersIntelligate(string[] guidsDirectoryServersIntelligate)
        {
            // Created first so that if Delete throws, the catch block still has a CResult to put
            // the error message in.
            var result = new CResult();
            try
            {
                // The database's own result replaces the initial one, so a failure it reports
                // without throwing reaches the caller unchanged.
                result = CContext.Database.Delete<CDirectoryServerIntelligate>(guidsDirectoryServersIntelligate);
            }
            catch (Exception e)
            {
                result.ErrorMessage = e.Message;
                CLogger.Error(e);
            }
            return result;
        }


        //Rcc connection


        /// <summary>
        ///     Get RCC connections by domain
        /// </summary>
        /// <param name="guidDomain">Domain guid</param>
        /// <returns>The connections rcc</returns>
        public CRccConnection[] GetRccConnectionsByDomain(string guidDomain)
        {
            // Stays null if the query throws, which lets callers tell a failure (null) from a
            // domain with no connections (empty array).
            CRccConnection[] connections = null;
            try
            {
                var rcc = CContext.Database.Queryable<CRccConnection>();
                // Exact match on DomainGuid; a guid with no connections yields an empty array, not
                // null.
                connections = rcc.Where(rc => rc.DomainGuid == guidDomain).ToArray();
            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }
            return connections;
        }

        /// <summary>
        ///     Save a rcc connection
        /// </summary>
        /// <param name="rccConnection">The rcc connection</param>
        /// <returns>The resul of saving</returns>
        public CResult<CRccConnection> SaveRccConnection(CRccConnection rccConnection)
        {
            CResult<CRccConnection> result = new CResult<CRccConnection>();
            try
            {
                // The thrown exception is caught below, so a missing domain guid comes back as
                // ErrorMessage on an empty result and nothing is saved.
                if (String.IsNullOrEmpty(rccConnection.DomainGuid)) { throw new CTwsException("Cannot save an rcc connection without guid domain"); }
                result = CContext.Database.Save(rccConnection);
            }
            catch (Exception e)
            {
                result.ErrorMessage = e.Message;
                CLogger.Error(e);
            }
            return result;
        }

        /// <summary>
        ///     Delete many rcc connections
        /// </summary>
        /// <param name="guidsRccConnections">array of guids to delete</param>
        public CResult DeleteRccConnections(string[] guidsRccConnections)
        {
            var result = new CResult();

            try
            {
                result = CContext.Database.Delete<CRccConnection>(guidsRccConnections);
            }
            catch (Exception e)
            {
                result.ErrorMessage = e.Message;
                CLogger.Error(e);
            }

            return result;
        }

        //Email configuration


        /// <summary>
        ///     Get email configuration
        /// </summary>
        /// <param name="guidDomain">Domain guid</param>
        /// <param name="applicationShortName">Application short name</param>
        /// <returns>Email configuration</returns>
        public CEmailConfiguration GetEmailConfigurationByApplicationShortName(string applicationShortName, string guidDomain)
        {
            CEmailConfiguration emailConfiguration = null;

            try
            {
                // If no application is found and this returns null, reading its Guid below throws,
                // and the method returns null after logging.
                var application = GetApplicationByShortName(applicationShortName);
                var ec = CContext.Database.Queryable<CEmailConfiguration>();
                // Takes the first configuration matching both domain and application; returns null
                // when none matches.
                emailConfiguration = ec.Where(em => em.DomainGuid == guidDomain && em.ApplicationGuid == application.Guid).FirstOrDefault();
            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }
            return emailConfiguration;
        }


        /// <summary>
        ///     Save an Email configuration
        /// </summary>
        /// <param name="emailConfiguration">The email configuration to save</param>
        /// <returns>The result of saving</returns>
        public CResult<CEmailConfiguration> SaveEmailConfiguration(CEmailConfiguration emailConfiguration)
        {
            var result = new CResult<CEmailConfiguration>();
            try
            {
                result = CContext.Database.Save(emailConfiguration);
            }
            catch (Exception e)
            {
                result.ErrorMessage = e.Message;
                CLogger.Error(e);
            }
            return result;
        }



        /// <summary>
        ///     Delete an Email configuration
        /// </summary>
        /// <param name="guidsEmailConfigurations">Guids of the email configurations to delete</param>
        /// <returns>The result of the action</returns>
        public CResult DeleteEmailConfigurations(string[] guidsEmailConfigurations)
        {
            var result = new CResult();
            try
            {
                result = CContext.Database.Delete<CEmailConfiguration>(guidsEmailConfigurations);
                // Runs inside the try so that an error raised here is caught below and its message
                // is stored in the result.
                result.ThrowIfError();
            }
            catch (Exception e)
            {
                // This handler only stores the message; unlike the other methods it writes nothing
                // to the log.
                result.ErrorMessage = e.Message;
            }
            return result;
        }


        /// <summary>
        ///     Get the global status for services
        /// </summary>
        /// <returns>Services and there status</returns>
        public CTwsService[] GetServicesStatus()
        {
            try
            {
                // Lists every service installed on the local machine, running or not.
                var services = ServiceController.GetServices();
                List<CTwsService> twsServices = new List<CTwsService>();
                foreach (ServiceController service in services)
                {
                    // ServiceName is tested first; a service is added at most once, and when only
                    // its display name matches, the display name becomes its Name, so callers can
                    // receive either form.
                    if (service.ServiceName.StartsWith(CTwsWindowsServices.SearchServiceNamePrefix))
                    {
                        twsServices.Add(new CTwsService()
                        {
                            Name = service.ServiceName,
                            Status = service.Status
                        });
                    }
                    else if (service.DisplayName.StartsWith(CTwsWindowsServices.SearchServiceNamePrefix))
                    {
                        twsServices.Add(new CTwsService()
                        {
                            Name = service.DisplayName,
                            Status = service.Status
                        });
                    }
                }
                // An empty array means no service matched the prefix; null (below) means the scan
                // failed.
                return twsServices.ToArray();
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }


        /// <summary>
        ///     Start a service
        /// </summary>
        /// <returns>The result ok / ko</returns>
        public int StartService(string serviceName)
        {
            try
            {
                // Builds a full registry key name such as
                // HKEY_LOCAL_MACHINE\SYSTEM\CurrentControlSet\Services\<serviceName>, the form
                // Registry.GetValue expects.
                var regStart = Registry.LocalMachine?.ToString() + @"\SYSTEM\CurrentControlSet\Services\" + serviceName;
                if (serviceName == "OmniPCX Record CTI Link")// for the Startup Type "Disable"
                {
                    // Defaults to 2 when the Start value is absent; if the key itself is missing,
                    // GetValue returns null, the cast throws, and the method returns -10.
                    var check = (int)Registry.GetValue(regStart, @"Start", 2);
                    // A Start value of 4 means the service is disabled and cannot be started until
                    // its start mode is changed.
                    if (check == 4)
                    {
                        // Uses WMI's Win32_Service ChangeStartMode to set the start mode to
                        // automatic, so the Start call below can succeed.
                        using (var ctlsrv = new ManagementObject(new ManagementPath($"Win32_Service.Name='{serviceName}'")))
                        {
                            // obtain in-parameters for the method
                            ManagementBaseObject inParams = ctlsrv.GetMethodParameters("ChangeStartMode");
                            // Add the input parameters.
                            inParams["StartMode"] = ServiceStartMode.Automatic;
                            // Execute the method and obtain the return values.
                            ctlsrv.InvokeMethod("ChangeStartMode", inParams, null);
                        }
                    }
                }
                // Return codes: -404 no service matched, -1 a match was found but was not stopped,
                // 0 a start was issued, -10 an exception occurred.
                int result = -404;
                var services = ServiceController.GetServices();
                foreach (var service in services)
                {
                    // Matches on either service name or display name, the same two forms
                    // GetServicesStatus can report; the loop does not stop at the first match.
                    if (service.ServiceName == serviceName || service.DisplayName == serviceName)
                    {
                        result = -1;
                        if (service.Status == ServiceControllerStatus.Stopped)
                        {
                            // Start and Refresh both run within the using block, so the scope is
                            // disposed as soon as the start request is made.
                            using (new ImpersonationScope())
                            {
                                service.Start();
                                // Start only sends the request and does not wait, so 0 means the
                                // start was issued, not that the service is already running.
                                service.Refresh();
                                result = 0;
                            }
                        }
                    }
                }
                return result;
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return -10;
            }
        }


        /// <summary>
        ///     Stop a service
        /// </summary>
        /// <returns>The result ok / ko</returns>
        public int StopService(string serviceName)
        {
            try
            {
                // Same codes as StartService: -404 not found, -1 found but not running, 0 stop
                // issued, -10 exception.
                var result = -404;
                var services = ServiceController.GetServices();
                foreach (ServiceController service in services)
                {
                    if (service.ServiceName == serviceName || service.DisplayName == serviceName)
                    {
                        result = -1;
                        // Only a Running service is stopped; services that are paused or in a
                        // pending state return -1.
                        if (service.Status == ServiceControllerStatus.Running)
                        {
                            using (new ImpersonationScope())
                            {
                                service.Stop();
                                service.Refresh();
                                result = 0;
                            }

                        }
                    }
                }
                return result;
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return -10;
            }
        }


        /// <summary>
        ///     Memorize a local admin user credentials
        /// </summary>
        /// <param name="username">Username of the user</param>
        /// <param name="domain">The local domain</param>
        /// <param name="password">Password of the user</param>
        public void SetLocalAdminUser(string username, string domain, string password)
        {
            try
            {
                // Each value is stored by its own call, so if a later call throws, the earlier
                // values stay stored; the exception is only logged and the caller gets no result.
                CContext.Controllers.Parameters.SetValueForInstall(KParameterNames.LocalAdminUser, username);
                // An empty or null domain falls back to the local host name, so domain "" on a
                // machine named SRV01 stores SRV01.
                CContext.Controllers.Parameters.SetValueForInstall(KParameterNames.LocalAdminDomain,  string.IsNullOrEmpty(domain) ? Dns.GetHostName() : domain);
                CContext.Controllers.Parameters.SetValueForInstall(KParameterNames.LocalAdminPassword, password);
            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }
        }


        #endregion
    }
}
