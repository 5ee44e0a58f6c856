/*
 * Hooks the API key inspector into client endpoints. On the client side, each endpoint gets a new
 * CDynamicApiKeyMessageInspector, while the binding, dispatch and validation hooks do nothing.
 */
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using TWS_Context;
using DorsaLix;
namespace TWS_SecurityController
{
    public class CDynamicApiKeyEndpointBehavior : IEndpointBehavior
    {
        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters) { }
 
        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
            // One inspector per client runtime; the inspector keeps no fields.
            CDynamicApiKeyMessageInspector inspector = new CDynamicApiKeyMessageInspector();
            clientRuntime.ClientMessageInspectors.Add(inspector);
        }
 
        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher) { }
 
        public void Validate(ServiceEndpoint endpoint) { }
    }
}
