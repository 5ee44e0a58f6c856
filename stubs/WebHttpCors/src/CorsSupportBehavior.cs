// Stand-in for the outside WebHttpCors library (namespace WebHttpCors), written from its caller
// (050 CWcfServicesController.addCorsSupportBehavior): an endpoint behaviour, made with the allowed
// origin, that adds the CORS headers to every reply of the endpoint. Only the members the caller uses.
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace WebHttpCors
{
    public class CorsSupportBehavior : IEndpointBehavior
    {
        private readonly string _allowOrigin;

        public CorsSupportBehavior(string allowOrigin)
        {
            _allowOrigin = allowOrigin;
        }

        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
        }

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
            endpointDispatcher.DispatchRuntime.MessageInspectors.Add(new CorsHeadersInspector(_allowOrigin));
        }

        public void Validate(ServiceEndpoint endpoint)
        {
        }

        private class CorsHeadersInspector : IDispatchMessageInspector
        {
            private readonly string _allowOrigin;

            public CorsHeadersInspector(string allowOrigin)
            {
                _allowOrigin = allowOrigin;
            }

            public object AfterReceiveRequest(ref Message request, IClientChannel channel, InstanceContext instanceContext)
            {
                return null;
            }

            public void BeforeSendReply(ref Message reply, object correlationState)
            {
                if (reply == null)
                    return;
                HttpResponseMessageProperty property;
                if (reply.Properties.ContainsKey(HttpResponseMessageProperty.Name))
                    property = (HttpResponseMessageProperty)reply.Properties[HttpResponseMessageProperty.Name];
                else
                {
                    property = new HttpResponseMessageProperty();
                    reply.Properties.Add(HttpResponseMessageProperty.Name, property);
                }
                property.Headers["Access-Control-Allow-Origin"] = _allowOrigin;
                property.Headers["Access-Control-Allow-Methods"] = "GET, POST, OPTIONS";
                property.Headers["Access-Control-Allow-Headers"] = "Content-Type, Accept";
            }
        }
    }
}
