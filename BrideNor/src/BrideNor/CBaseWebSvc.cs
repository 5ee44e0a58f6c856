/*
 * Provides the shared client base for the SOAP services, which are reached through a channel built
 * from a connection type, server name and port. A derived constructor first stores an address
 * template in remoteAddress and then calls SetRemoteAddress or SetAuthRemoteAddress. Either method
 * picks a protocol and a binding for the connection type, fills the template with protocol, server
 * and port, builds a ChannelFactory and exposes the created channel as Channel.
 * getBindingForEndpoint builds a fresh binding with maximum size limits on each call.
 */
using System.ServiceModel;

namespace BrideNor
{
    public class CBaseWebSvc<T>
    {
        // Used to create the client of webservice
        private ChannelFactory<T> _factory;

        // Contains the server name
        private string _servername;

        // Contains the port
        private int _port;

        // Contains the connection type : http or https or net.tcp
        private RaldaNo.WEBSERVICES_CONNECTION_TYPE _connectionType;

        // Contains the remote address template : protocol://servername:port/myapi/myfile.svc
        protected string remoteAddress;

        protected static readonly object _locker = new object();

        /// <summary>
        /// Create the object
        /// </summary>
        public CBaseWebSvc(RaldaNo.WEBSERVICES_CONNECTION_TYPE connectionType, string servername, int port)
        {
            // Only stores the settings. No channel exists until the derived class calls one of the
            // Set methods, so Channel is null until then.
            _connectionType = connectionType;
            _servername = servername;
            _port = port;
        }

        /// <summary>
        /// Replaced on each call to SetRemoteAddress or SetAuthRemoteAddress, together with the
        /// factory that made it.
        /// </summary>
        public T Channel { get; protected set; }
        
        /// <summary>
        /// Calculate the remote webservice path and create the socket
        /// </summary>
        protected void SetRemoteAddress()
        {
            string protocol = string.Empty;
            
            System.ServiceModel.Channels.Binding binding;
            // Each connection type maps to a URL scheme and a matching binding. The scheme fills
            // slot {0} of the template.
            if (_connectionType == RaldaNo.WEBSERVICES_CONNECTION_TYPE.HTTP)
            {
                protocol = "http";
                binding = CBaseWebSvc<T>.getBindingForEndpoint(EndpointConfiguration.BasicHttpBinding_HttpService);
            }
            else if (_connectionType == RaldaNo.WEBSERVICES_CONNECTION_TYPE.HTTPS)
            {
                protocol = "https";
                binding = CBaseWebSvc<T>.getBindingForEndpoint(EndpointConfiguration.BasicHttpBinding_HttpsService);
            }
            else if (_connectionType == RaldaNo.WEBSERVICES_CONNECTION_TYPE.TCPIP)
            {
                protocol = "net.tcp";
                binding = CBaseWebSvc<T>.getBindingForEndpoint(EndpointConfiguration.NetTcpBinding_TcpService);
            }
            else
            {
                // Thrown before any address is built, so Channel keeps its previous value.
                throw new System.Exception("ConnectionType Error");
            }
            
            string adr = string.Format(remoteAddress, protocol, _servername, _port);
            // Overwrites _factory with a new factory on every call.
            _factory = new ChannelFactory<T>(binding, new System.ServiceModel.EndpointAddress(adr));
            Channel = _factory.CreateChannel();
        }

        /// <summary>
        /// Calculate the remote webservice path and create the socket (with authentification)
        /// </summary>
        protected void SetAuthRemoteAddress()
        {
            string protocol = string.Empty;

            System.ServiceModel.Channels.Binding binding;
            if (_connectionType == RaldaNo.WEBSERVICES_CONNECTION_TYPE.HTTP)
            {
                protocol = "http";
                binding = CBaseWebSvc<T>
                    .getBindingForEndpoint(EndpointConfiguration.BasicHttpBinding_HttpService);

                // The cast holds because getBindingForEndpoint returns a BasicHttpBinding for this
                // endpoint value.
                var newBinding = (System.ServiceModel.BasicHttpBinding)binding;

                // TransportCredentialOnly sends NTLM client credentials over plain HTTP and adds
                // no transport encryption.
                newBinding.Security.Mode = BasicHttpSecurityMode.TransportCredentialOnly;
                newBinding.Security.Transport = new HttpTransportSecurity()
                {
                    ClientCredentialType = HttpClientCredentialType.Ntlm
                };

                binding = newBinding;
            }
            else if (_connectionType == RaldaNo.WEBSERVICES_CONNECTION_TYPE.HTTPS)
            {
                protocol = "https";
                binding = CBaseWebSvc<T>
                    .getBindingForEndpoint(EndpointConfiguration.BasicHttpBinding_HttpsService);

                // The cast holds because the helper builds a BasicHttpsBinding for this endpoint
                // value.
                var newBinding = (System.ServiceModel.BasicHttpsBinding)binding;

                newBinding.Security.Mode = BasicHttpsSecurityMode.Transport;
                newBinding.Security.Message.ClientCredentialType = BasicHttpMessageCredentialType.UserName;
                newBinding.Security.Transport = new HttpTransportSecurity()
                {
                    ClientCredentialType = HttpClientCredentialType.Ntlm
                };

                binding = newBinding;
            }
            else if (_connectionType == RaldaNo.WEBSERVICES_CONNECTION_TYPE.TCPIP)
            {
                protocol = "net.tcp";
                // The TCP path adds no credential settings, so it ends up the same as in
                // SetRemoteAddress.
                binding = CBaseWebSvc<T>
                    .getBindingForEndpoint(EndpointConfiguration.NetTcpBinding_TcpService);
            }
            else
            {
                throw new System.Exception("ConnectionType Error");
            }

            string adr = string.Format(remoteAddress, protocol, _servername, _port);
            _factory = new ChannelFactory<T>(binding, new System.ServiceModel.EndpointAddress(adr));
            Channel = _factory.CreateChannel();
        }

        /// <summary>
        /// Returns a new binding on each call, so the changes SetAuthRemoteAddress makes affect
        /// only that caller's binding. The raised buffer, reader-quota and message-size limits let
        /// large payloads such as audio data pass through.
        /// </summary>
        private static System.ServiceModel.Channels.Binding getBindingForEndpoint(EndpointConfiguration endpointConfiguration)
        {
            if (endpointConfiguration == EndpointConfiguration.BasicHttpBinding_HttpService)
            {
                var result = new System.ServiceModel.BasicHttpBinding();
                result.MaxBufferSize = int.MaxValue;
                result.ReaderQuotas = System.Xml.XmlDictionaryReaderQuotas.Max;
                // 2147483647 is int.MaxValue, the same value as MaxBufferSize.
                result.MaxReceivedMessageSize = 2147483647;
                result.AllowCookies = true;
                return result;
            }
            if (endpointConfiguration == EndpointConfiguration.BasicHttpBinding_HttpsService)
            {
                var result = new System.ServiceModel.BasicHttpsBinding();
                result.MaxBufferSize = int.MaxValue;
                result.ReaderQuotas = System.Xml.XmlDictionaryReaderQuotas.Max;
                result.MaxReceivedMessageSize = 2147483647;
                result.AllowCookies = true;
                result.Security.Mode = BasicHttpsSecurityMode.Transport;
                return result;
            }
            if (endpointConfiguration == EndpointConfiguration.NetTcpBinding_TcpService)
            {
                var result = new System.ServiceModel.NetTcpBinding();
                result.MaxBufferSize = int.MaxValue;
                result.ReaderQuotas = System.Xml.XmlDictionaryReaderQuotas.Max; 
                result.MaxReceivedMessageSize = 2147483647;
                // The TCP binding runs with no transport or message security.
                result.Security.Mode = System.ServiceModel.SecurityMode.None;
                return result;
            }
            // Only reached for an endpoint value other than the three above. The two Set methods
            // in this class pass only those three.
            throw new System.InvalidOperationException(string.Format("Could not find endpoint with name '{0}'.", endpointConfiguration));
        }
    }
}
