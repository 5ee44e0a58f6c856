/*
 * Builds, opens and closes the WCF hosts for the web services. The constructor loads five port
 * numbers from CContext into shared static fields. Each Start call then joins a list of
 * scheme-and-port prefixes with each service's relative path and opens one ServiceHost per
 * service. Every host gets debug and metadata behaviors, plus SOAP and REST endpoints over HTTP
 * and HTTPS in XML, JSON and gzip variants; net.tcp endpoints are added only for the second
 * address set. The cross-domain policy service is hosted separately at the root of the same ports.
 * Each opened host goes into a list that Stop walks, and the admin service's path gets an IP-based
 * authorization manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Web;
using System.ServiceModel.Channels;
using System.Xml;
using System.Configuration;
using Microsoft.Samples.GZipEncoder;
using TWS_Context;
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
    public class CWcfServicesController
    {
        /// <summary>
        /// Defaults only: the constructor replaces all five ports from CContext.Ports. Because the
        /// fields are static, the values are shared by every instance and read by both Start
        /// methods.
        /// </summary>
        public static int HttpPortV4 = 8000;
        public static int HttpsPortV4 = 8001;
        public static int TcpPort = 4502;
        public static int HttpPort = 9001;
        public static int HttpsPort = 9011;
        /// <summary>
        /// Maps each service implementation type to the path appended to every base address, such
        /// as "/tws/BelmeRa/BelmeRa.svc".
        /// </summary>
        private Dictionary<Type, string> _services;
        /// <summary>
        /// Every host that opened successfully, kept so that Stop can close them.
        /// </summary>
        private List<ServiceHost> _hosts;

        /// <summary>
        /// Ports are read here, so the static fields keep their defaults until the first controller
        /// is built; the keys are the enum member names as strings.
        /// </summary>
        public CWcfServicesController(Dictionary<Type, string> services)
        {
            HttpPortV4 = CContext.Ports[EPortsName.TWS_UnSecured.ToString()];
            HttpsPortV4 = CContext.Ports[EPortsName.TWS_Secured.ToString()];
            TcpPort = CContext.Ports[EPortsName.TWS_Tcp.ToString()];
            HttpPort = CContext.Ports[EPortsName.TWS_Admin_UnSecured.ToString()];
            HttpsPort = CContext.Ports[EPortsName.TWS_Admin_Secured.ToString()];
            _hosts = new List<ServiceHost>();
            _services = services;
        }

        public void StartCrossDomainService(Type crossDomainServiceType)
        {
            Uri[] baseAddressesV5 = new Uri[] { new Uri("http://" + Environment.MachineName + ":" + HttpPort + "/"), new Uri("https://" + Environment.MachineName + ":" + HttpsPort + "/") };
            Uri[] baseAddressesV4 = new Uri[] { new Uri("http://" + Environment.MachineName + ":" + HttpPortV4 + "/"), new Uri("https://" + Environment.MachineName + ":" + HttpsPortV4 + "/") , new Uri("net.tcp://" + Environment.MachineName + ":" + TcpPort + "/") };

            StartCrossDomainService(baseAddressesV5, crossDomainServiceType);
            StartCrossDomainService(baseAddressesV4, crossDomainServiceType);
        }
        public void StartCrossDomainService(Uri[] baseAddresses, Type crossDomainServiceType)
        {
            ServiceHost host = new ServiceHost(crossDomainServiceType, baseAddresses);
            addServiceBehaviors(host);
            // Both endpoints use the empty relative address, and WCF pairs each with the base
            // address whose scheme matches its binding, so one lands on http and the other on
            // https. The net.tcp base address of the second set gets no endpoint here.
            host.AddServiceEndpoint(getServiceContract(crossDomainServiceType), getWebHttpBinding(), "").Behaviors.Add(new WebHttpBehavior());
            host.AddServiceEndpoint(getServiceContract(crossDomainServiceType), getWebHttpsBinding(), "").Behaviors.Add(new WebHttpBehavior());
            // An exception from Open is not caught here, so it reaches the caller and the host is
            // never added to _hosts.
            host.Open();
            _hosts.Add(host);

            foreach (Uri baseAddress in host.BaseAddresses)
            {
                Console.WriteLine(baseAddress.ToString());
                CLogger.Info(baseAddress.ToString());
            }
            Console.WriteLine();
        }

        public void Start()
        {
            string[] addressesV5 = new string[] { "http://" + Environment.MachineName + ":" + HttpPort, "https://" + Environment.MachineName + ":" + HttpsPort };
            string[] addressesV4 = new string[] { "http://" + Environment.MachineName + ":" + HttpPortV4, "https://" + Environment.MachineName + ":" + HttpsPortV4 , "net.tcp://" + Environment.MachineName + ":" + TcpPort };

            Start(addressesV5);
            // The second set is started with v5 false, so its hosts also get net.tcp service and
            // metadata endpoints on the tcp prefix.
            Start(addressesV4,false);
        }

        public void Start(string[] addresses,bool v5 = true)
        {
            // Each service gets its own host. An exception for one service is logged and the loop
            // moves on, so the remaining services still start and the failed one stays out of
            // _hosts.
            foreach (KeyValuePair<Type, string> service in _services)
            {
                try
                {
                    Type serviceType = service.Key;
                    string relativeAddress = service.Value;
                    // Case-insensitive check. For example, "/tws_auth/SytaTec/SytaTec.svc" turns
                    // on NTLM for the HTTP bindings and transport security for net.tcp, while
                    // "/tws/SytaTec/SytaTec.svc" gets neither.
                    bool withWindowsSecurity = relativeAddress.ToLower().Contains("tws_auth");

                    List<Uri> baseAddresses = new List<Uri>();
                    foreach (string address in addresses)
                        baseAddresses.Add(new Uri(address + relativeAddress));

                    ServiceHost host = new ServiceHost(serviceType, baseAddresses.ToArray());
                    addServiceBehaviors(host);
                    addServiceEndpoints(host, serviceType, withWindowsSecurity, v5);
                    // Must run after addServiceEndpoints, because it only reaches the operations
                    // of endpoints already in the description.
                    addOperationBehaviors(host);
                    // This check is case-sensitive, unlike the tws_auth one. The authorization
                    // manager has to be set before Open to apply to the host.
                    if (relativeAddress.IndexOf("TWS_AdminWebSvc") >= 0)
                        host.Authorization.ServiceAuthorizationManager = new AdminServiceAuthorizationManager();
                    host.Open();
                    _hosts.Add(host);

                    foreach (Uri baseAddress in host.BaseAddresses)
                    {
                        Console.WriteLine(baseAddress.ToString());
                        CLogger.Info(baseAddress.ToString());
                    }
                    Console.WriteLine();
                }
                catch (Exception ex)
                {
                    CLogger.Error(ex);
                }
            }
        }


        public void Stop()
        {
            // Each close is attempted separately, so one failing host does not keep the others
            // open. The list is not cleared afterwards.
            foreach (ServiceHost host in _hosts)
            {
                try
                {
                    host.Close();
                }
                catch (Exception ex)
                {
                    CLogger.Error(ex);
                }
            }
        }


        private void addServiceBehaviors(ServiceHost host)
        {
            // An existing behavior of the same type is reused and only its flag is set, because
            // the behavior collection is keyed by type and rejects a second entry. The flag puts
            // exception details into faults sent to clients.
            if (!host.Description.Behaviors.Contains(typeof(ServiceDebugBehavior)))
                host.Description.Behaviors.Add(new ServiceDebugBehavior());
            (host.Description.Behaviors[typeof(ServiceDebugBehavior)] as ServiceDebugBehavior).IncludeExceptionDetailInFaults = true;

            // The "mex" endpoints added later name the metadata exchange contract, which WCF only
            // resolves when this behavior is present, so this must run first.
            if (!host.Description.Behaviors.Contains(typeof(ServiceMetadataBehavior)))
                host.Description.Behaviors.Add(new ServiceMetadataBehavior());
            (host.Description.Behaviors[typeof(ServiceMetadataBehavior)] as ServiceMetadataBehavior).HttpGetEnabled = true;
            (host.Description.Behaviors[typeof(ServiceMetadataBehavior)] as ServiceMetadataBehavior).HttpsGetEnabled = true;
        }
        /// <summary>
        /// Lays out the endpoints of one host: metadata exchange at "mex" and SOAP at the base
        /// address. REST endpoints sit at "Xml", "ZXml", "Json" and "ZJson", each once over HTTP
        /// and once over HTTPS. Net.tcp endpoints are added only when v5 is false.
        /// </summary>
        private void addServiceEndpoints(ServiceHost host, Type service, bool withWindowsSecurity , bool v5=true)
        {
            Type serviceContract = getServiceContract(service);

            // The metadata bindings are built without NTLM even on tws_auth paths.
            host.AddServiceEndpoint("IMetadataExchange", getBasicHttpBinding(), "mex");
            host.AddServiceEndpoint("IMetadataExchange", getBasicHttpsBinding(), "mex");
            if (!v5)
                host.AddServiceEndpoint("IMetadataExchange", getTcpBinding(), "mex");

            // The same empty address is used twice; the binding's scheme picks the http or https
            // base address, so the two do not clash.
            host.AddServiceEndpoint(serviceContract, getBasicHttpBinding(withWindowsSecurity), "");
            host.AddServiceEndpoint(serviceContract, getBasicHttpsBinding(withWindowsSecurity), "");

            ServiceEndpoint xmlEndpoint = host.AddServiceEndpoint(serviceContract, getWebHttpBinding(withWindowsSecurity), "Xml");
            ServiceEndpoint xmlEndpointHttps = host.AddServiceEndpoint(serviceContract, getWebHttpsBinding(withWindowsSecurity), "Xml");
            // The Z variants wrap the same web binding in a gzip message encoder, so they differ
            // from Xml and Json only in compression.
            ServiceEndpoint zipXmlEndpoint = host.AddServiceEndpoint(serviceContract, applyGZipBinding(getWebHttpBinding(withWindowsSecurity)), "ZXml");
            ServiceEndpoint zipXmlEndpointHttps = host.AddServiceEndpoint(serviceContract, applyGZipBinding(getWebHttpsBinding(withWindowsSecurity)), "ZXml");
            ServiceEndpoint jsonEndpoint = host.AddServiceEndpoint(serviceContract, getWebHttpBinding(withWindowsSecurity), "Json");
            ServiceEndpoint jsonEndpointHttps = host.AddServiceEndpoint(serviceContract, getWebHttpsBinding(withWindowsSecurity), "Json");
            ServiceEndpoint zipJsonEndpoint = host.AddServiceEndpoint(serviceContract, applyGZipBinding(getWebHttpBinding(withWindowsSecurity)), "ZJson");
            ServiceEndpoint zipJsonEndpointHttps = host.AddServiceEndpoint(serviceContract, applyGZipBinding(getWebHttpsBinding(withWindowsSecurity)), "ZJson");

            // Xml and Json endpoints share identical bindings and differ only in the default
            // response format set by these behaviors.
            addXmlWebHttpBehavior(xmlEndpoint, xmlEndpointHttps, zipXmlEndpoint, zipXmlEndpointHttps);
            addJsonWebHttpBehavior(jsonEndpoint, jsonEndpointHttps, zipJsonEndpoint, zipJsonEndpointHttps);

            // CORS support is added only to the four uncompressed REST endpoints.
            addCorsSupportBehavior(xmlEndpoint, xmlEndpointHttps, jsonEndpoint, jsonEndpointHttps);

            if (!v5)
                host.AddServiceEndpoint(serviceContract, getTcpBinding(withWindowsSecurity), "");
        }
        /// <summary>
        /// Raises the serializer's object-graph item limit to Int32.MaxValue on every operation of
        /// every endpoint, so large result graphs are not rejected. Operations without a
        /// data-contract serializer behavior are left alone.
        /// </summary>
        private void addOperationBehaviors(ServiceHost host)
        {
            foreach (ServiceEndpoint endpoint in host.Description.Endpoints)
            {
                foreach (OperationDescription operation in endpoint.Contract.Operations)
                {
                    DataContractSerializerOperationBehavior dataContractBehavior = operation.Behaviors.Find<DataContractSerializerOperationBehavior>() as DataContractSerializerOperationBehavior;
                    if (dataContractBehavior != null)
                        dataContractBehavior.MaxItemsInObjectGraph = Int32.MaxValue;
                }
            }
        }
        /// <summary>
        /// The wrapped body style wraps request and response bodies in an element named after the
        /// operation. HelpEnabled serves a help page under the endpoint's "help" path.
        /// </summary>
        private void addXmlWebHttpBehavior(params ServiceEndpoint[] endpoints)
        {
            foreach (ServiceEndpoint endpoint in endpoints)
            {
                endpoint.Behaviors.Add(new WebHttpBehavior()
                {
                    DefaultOutgoingResponseFormat = WebMessageFormat.Xml,
                    HelpEnabled = true,
                    DefaultBodyStyle = WebMessageBodyStyle.Wrapped
                });
            }
        }
        private void addJsonWebHttpBehavior(params ServiceEndpoint[] endpoints)
        {
            foreach (ServiceEndpoint endpoint in endpoints)
            {
                endpoint.Behaviors.Add(new WebHttpBehavior()
                {
                    DefaultOutgoingResponseFormat = WebMessageFormat.Json,
                    HelpEnabled = true,
                    DefaultBodyStyle = WebMessageBodyStyle.Wrapped
                });
            }
        }

        private void addCorsSupportBehavior(params ServiceEndpoint[] endpoints)
        {
            // A missing, empty or blank setting falls back to "*", which allows any origin.
            string domain = ConfigurationManager.AppSettings["Access-Control-Allow-Origin"];
            if (string.IsNullOrWhiteSpace(domain))
                domain = "*";
            foreach (ServiceEndpoint endpoint in endpoints)
            {
                endpoint.Behaviors.Add(new WebHttpCors.CorsSupportBehavior(domain));
            }
        }

        /// <summary>
        /// Returns the first interface of the type that carries [ServiceContract], or the type
        /// itself when none does; for CClientAccessPolicy it yields IClientAccessPolicy.
        /// GetInterfaces returns interfaces in no set order, so a type with two contract interfaces
        /// may get either.
        /// </summary>
        private Type getServiceContract(Type service)
        {
            return service.GetInterfaces().Where(i =>
                i.GetCustomAttributes(true).Where(ca => ca is ServiceContractAttribute).FirstOrDefault() != null
            ).FirstOrDefault() ?? service;
        }

        /// <summary>
        /// Every reader quota and buffer size is raised to int.MaxValue so that large messages are
        /// accepted. With withNtlm, the binding asks for NTLM credentials over plain HTTP.
        /// </summary>
        private BasicHttpBinding getBasicHttpBinding(bool withNtlm = false)
        {
            BasicHttpBinding binding = new BasicHttpBinding();
            binding.ReaderQuotas.MaxArrayLength = int.MaxValue;
            binding.ReaderQuotas.MaxBytesPerRead = int.MaxValue;
            binding.ReaderQuotas.MaxDepth = int.MaxValue;
            binding.ReaderQuotas.MaxNameTableCharCount = int.MaxValue;
            binding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
            binding.MaxBufferPoolSize = 0x7fffffff;
            binding.MaxBufferSize = int.MaxValue;
            binding.MaxReceivedMessageSize = 0x7fffffff;
            if (withNtlm)
            {
                binding.Security.Mode = BasicHttpSecurityMode.TransportCredentialOnly;
                binding.Security.Transport.ClientCredentialType = HttpClientCredentialType.Ntlm;
            }
            return binding;
        }
        private BasicHttpBinding getBasicHttpsBinding(bool withNtlm = false)
        {
            // The base builder may have set TransportCredentialOnly for NTLM. Switching to
            // Transport keeps the NTLM credential type but requires HTTPS.
            BasicHttpBinding binding = getBasicHttpBinding(withNtlm);
            binding.Security.Mode = BasicHttpSecurityMode.Transport;
            if (withNtlm)
            {
                binding.Security.Transport.ClientCredentialType = HttpClientCredentialType.Ntlm;
            }
            return binding;
        }

        /// <summary>
        /// Pulls the encoder and the HTTP transport out of the binding's element list, wraps the
        /// encoder in a gzip encoder, and appends both again. This keeps the transport last, as a
        /// custom binding requires.
        /// </summary>
        private CustomBinding applyGZipBinding(Binding bindingBase)
        {
            GZipMessageEncodingBindingElement zipEncoding = null;

            BindingElementCollection bindingElements = bindingBase.CreateBindingElements();

            WebMessageEncodingBindingElement webMessageEncodingBindingElement = bindingElements.Remove<WebMessageEncodingBindingElement>();
            HttpTransportBindingElement transport = bindingElements.Remove<HttpTransportBindingElement>();
            TextMessageEncodingBindingElement TextEncodingBindingElement = bindingElements.Remove<TextMessageEncodingBindingElement>();

            // WebHttpBinding supplies a web message encoder; the text encoder is the fallback for
            // bindings that only carry that.
            if (webMessageEncodingBindingElement != null)
                zipEncoding = new GZipMessageEncodingBindingElement(webMessageEncodingBindingElement);
            else
                zipEncoding = new GZipMessageEncodingBindingElement(TextEncodingBindingElement);

            bindingElements.Add(zipEncoding);
            bindingElements.Add(transport);
            return new CustomBinding(bindingElements);
        }

        /// <summary>
        /// Does the same for net.tcp: the binary encoder is reused, or created if absent, with gzip
        /// compression switched on. It is then re-added ahead of the transaction-flow element and
        /// the TCP transport.
        /// </summary>
        private CustomBinding applyNetTCPGZipBinding(Binding bindingBase)
        {
            BindingElementCollection bindingElements = bindingBase.CreateBindingElements();

            BinaryMessageEncodingBindingElement binaryEncodingBindingElement = bindingElements.Remove<BinaryMessageEncodingBindingElement>();
            TransactionFlowBindingElement transactionFlowBindingElement = bindingElements.Remove<TransactionFlowBindingElement>();
            TcpTransportBindingElement tcpTransport = bindingElements.Remove<TcpTransportBindingElement>();


            if (binaryEncodingBindingElement == null)
                binaryEncodingBindingElement = new BinaryMessageEncodingBindingElement();
            binaryEncodingBindingElement.CompressionFormat = CompressionFormat.GZip;

            bindingElements.Add(binaryEncodingBindingElement);
            bindingElements.Add(transactionFlowBindingElement);
            bindingElements.Add(tcpTransport);
            return new CustomBinding(bindingElements);
        }

        /// <summary>
        /// The mode argument sets the initial security; withWindowsSecurity overrides it to NTLM
        /// over plain HTTP.
        /// </summary>
        private WebHttpBinding getWebHttpBinding(bool withWindowsSecurity = false, WebHttpSecurityMode mode = WebHttpSecurityMode.None)
        {
            WebHttpBinding binding = new WebHttpBinding(mode);
            binding.ReaderQuotas.MaxArrayLength = int.MaxValue;
            binding.ReaderQuotas.MaxBytesPerRead = int.MaxValue;
            binding.ReaderQuotas.MaxDepth = int.MaxValue;
            binding.ReaderQuotas.MaxNameTableCharCount = int.MaxValue;
            binding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
            binding.MaxBufferPoolSize = 0x7fffffff;
            binding.MaxBufferSize = int.MaxValue;
            binding.MaxReceivedMessageSize = 0x7fffffff;
            if (withWindowsSecurity)
            {
                binding.Security.Mode = WebHttpSecurityMode.TransportCredentialOnly;
                binding.Security.Transport.ClientCredentialType = HttpClientCredentialType.Ntlm;
            }
            return binding;
        }
        private WebHttpBinding getWebHttpsBinding(bool withWindowsSecurity = false)
        {
            // With withWindowsSecurity, the base call leaves the mode at TransportCredentialOnly,
            // so the next line sets it back to Transport. The result is Transport with NTLM, or
            // Transport with the default credential type when the flag is false.
            WebHttpBinding binding = getWebHttpBinding(withWindowsSecurity, WebHttpSecurityMode.Transport);
            binding.Security.Mode = WebHttpSecurityMode.Transport;
            if (withWindowsSecurity)
            {
                binding.Security.Transport.ClientCredentialType = HttpClientCredentialType.Ntlm;
            }
            return binding;
        }

        /// <summary>
        /// No security by default, while withWindowsSecurity turns on transport security with the
        /// binding's default credential type. ReceiveTimeout drops a connection after 60 seconds
        /// without an incoming message.
        /// </summary>
        private NetTcpBinding getTcpBinding(bool withWindowsSecurity = false)
        {
            NetTcpBinding binding = new NetTcpBinding();
            binding.Security.Mode = SecurityMode.None;
            binding.ReceiveTimeout = TimeSpan.FromSeconds(60);
            if (withWindowsSecurity)
            {
                binding.Security.Mode = SecurityMode.Transport;
            }
            return binding;
        }
        /// <summary>
        /// Always uses transport security; withWindowsSecurity switches to transport with message
        /// credentials and a Windows transport credential.
        /// </summary>
        private NetTcpBinding getTcpsBinding(bool withWindowsSecurity = false)
        {
            NetTcpBinding binding = getTcpBinding(withWindowsSecurity);
            binding.Security.Mode = SecurityMode.Transport;
            if (withWindowsSecurity)
            {
                binding.Security.Mode = SecurityMode.TransportWithMessageCredential;
                binding.Security.Transport.ClientCredentialType = TcpClientCredentialType.Windows;
            }
            return binding;
        }
    }
    /// <summary>
    /// Reports every incoming content type as XML, whatever the request declares.
    /// </summary>
    public class MyMapper : WebContentTypeMapper
    {
        public override WebContentFormat GetMessageFormatForContentType(string contentType)
        {
            return WebContentFormat.Xml;
        }
    }

    /// <summary>
    /// Restricts admin-service requests to the client addresses read from the
    /// TWS_AdminWebSvc_AuthIPAddresses parameter, a semicolon-separated list.
    /// </summary>
    public class AdminServiceAuthorizationManager : ServiceAuthorizationManager
    {
        private List<System.Net.IPAddress> _authorizedIPAddress = new List<System.Net.IPAddress>();

        public AdminServiceAuthorizationManager()
        {
            string ipAddressesSetting = CContext.Controllers.Parameters.GetParameterValueByDomain("", "", "TWS_AdminWebSvc_AuthIPAddresses", "::1;127.0.0.1");
            if (!string.IsNullOrEmpty(ipAddressesSetting))
            {
                System.Net.IPAddress ipAddress = null;
                foreach (string ip in ipAddressesSetting.Split(';'))
                {
                    System.Net.IPAddress.TryParse(ip, out ipAddress);
                    _authorizedIPAddress.Add(ipAddress);
                }
            }
        }

        protected override bool CheckAccessCore(OperationContext operationContext)
        {
            System.Net.IPAddress remoteEndpoint = null;
            var remote = (RemoteEndpointMessageProperty)OperationContext.Current.IncomingMessageProperties[RemoteEndpointMessageProperty.Name];
            System.Net.IPAddress.TryParse(remote.Address, out remoteEndpoint);

            // With an empty list, every request is allowed.
            if (_authorizedIPAddress.Count() > 0)
            {
                string resource = operationContext.RequestContext.RequestMessage.Headers.To.AbsolutePath;
                // The path is lowercased, so both this test and isOpenOperation compare lowercase
                // text. Only admin-service paths outside the open operations are checked against
                // the list; every other request passes.
                if (resource.ToLower().IndexOf("tws_adminwebsvc") >= 0 && !isOpenOperation(resource.ToLower()))
                {
                    foreach (System.Net.IPAddress ipAddress in _authorizedIPAddress)
                    {
                        if (ipAddress != null && ipAddress.AddressFamily == remoteEndpoint.AddressFamily && ipAddress.Equals(remoteEndpoint))
                            return true;
                    }
                    CLogger.Debug("TWS_Admin access unauthorized to {0}", remoteEndpoint.ToString());
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Takes the segment two places after the ".svc" segment, skipping the endpoint address.
        /// For example, "/tws/tws_adminwebsvc/tws_adminwebsvc.svc/json/tws_getversion" gives
        /// svcIndex 2 and the operation "tws_getversion", which is open. A SOAP path ending at
        /// ".svc" has too few segments and returns false.
        /// </summary>
        private static bool isOpenOperation(string resource)
        {
            string[] segments = resource.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            int svcIndex = Array.FindIndex(segments, s => s.EndsWith(".svc"));
            if (svcIndex < 0 || segments.Length < svcIndex + 3)
                return false;
            string operation = Uri.UnescapeDataString(segments[svcIndex + 2]);
            return operation == "tws_getversion" || operation == "tws_getdialingplanbydomain";
        }
    }
}
