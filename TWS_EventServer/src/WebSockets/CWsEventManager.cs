using System;
using Telvirex.TWS.GenericClass;
using TWS_Logger;

namespace Telvirex.TWS.Server.WebSockets
{
    /// <summary>
    /// Hands the events the event server receives from the connectors to its WebSocket clients.
    /// </summary>
    public static class CWsEventManager
    {
        private static readonly CGenericEventSerializer serializer = new CGenericEventSerializer();

        /// <summary>
        /// WaitCallback of the event server: state is the CGenericEvent received; it goes as one
        /// JSON text message to every open WebSocket client. A client that fails is closed.
        /// </summary>
        public static void OnEventDelegateMethod(object state)
        {
            CGenericEvent genericEvent = state as CGenericEvent;
            if (genericEvent == null || CWebSocketsServer.Connections.IsEmpty)
            {
                return;
            }
            byte[] json;
            try
            {
                json = serializer.serializeGenericEventToJSONBytesFromObject(genericEvent);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return;
            }
            foreach (CWebSocketConnection connection in CWebSocketsServer.Connections.Values)
            {
                try
                {
                    connection.SendText(json);
                }
                catch (Exception ex)
                {
                    CLogger.Info("WebSocket client [{0}] dropped: {1}", connection.Id, ex.Message);
                    connection.Close();
                }
            }
        }
    }
}
