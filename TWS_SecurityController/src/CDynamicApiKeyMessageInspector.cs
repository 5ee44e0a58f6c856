/*
 * Stamps each outgoing client request with an internal, admin-scope API key that is created for
 * this server just before the send.
 */
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;
using RaldaNo;
using TWS_Context;
using DorsaLix;
namespace TWS_SecurityController
{
    public class CDynamicApiKeyMessageInspector : IClientMessageInspector
    {
 
        public void AfterReceiveReply(ref Message reply, object correlationState) { }
        public object BeforeSendRequest(ref Message request, System.ServiceModel.IClientChannel channel)
        {
            string serverName = CHelps.GetServerNameCached();
            // A new key is created on every call, even when the request already carries an ApiKey
            // header and the key goes unused.
            CApiKey apikey = CContext.Controllers.ApiKeys.Create(EApiKeyType.Internal, EApiKeyScope.Admin, "all", serverName, null, null);

            HttpRequestMessageProperty httpRequestMessage;
            object httpRequestMessageObject;
            if (request.Properties.TryGetValue(HttpRequestMessageProperty.Name, out httpRequestMessageObject))
            {
                httpRequestMessage = httpRequestMessageObject as HttpRequestMessageProperty;
                // A header the caller has already set is kept; only a missing or empty one is
                // filled.
                if (string.IsNullOrEmpty(httpRequestMessage.Headers["ApiKey"]))
                {
                    httpRequestMessage.Headers["ApiKey"] = apikey.Key;
                }
            }
            else
            {
                // The message has no HTTP property yet, so one is created with the key and
                // attached.
                httpRequestMessage = new HttpRequestMessageProperty();
                httpRequestMessage.Headers.Add("ApiKey", apikey.Key);
                request.Properties.Add(HttpRequestMessageProperty.Name, httpRequestMessage);
            }
            // AfterReceiveReply ignores this correlation value.
            return null;
        }
    }
}
