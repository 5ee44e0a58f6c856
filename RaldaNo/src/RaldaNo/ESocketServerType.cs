namespace RaldaNo
{
    /// <summary>
    /// Socket server kinds; STApp is the zero default.
    /// </summary>
    public enum ESocketServerType
    {
        STApp,
        STAll,
        STSup,
        STAllRmt,
        STAllRmtC,
        STMediaSIP,
        STAppZIP,
        // Other spellings used by callers
        MulticastSocketsEvtServeur = STSup,
        SocketsEvtAllServeur = STAll,
        SocketEvtAllRmtClientConnection = STAllRmtC,
        SocketMessageOnlySvrAnyRmt = STAllRmt,
        SocketsEvtServeur = STApp,

        // Used by callers; values follow the existing ones
        generic_call_data = 7,
        WebSocketServer = 8,
        ProfitLoss = 9,
        Trading = 10,
        EVENT = 11,
        GENERICSERVERTYPE = 12,
        L_EVENT_SERVER = 13,
        MarketData = 14,
        PJS_LISTENER_JSON = 15,
        ProfitLoss_Proxy = 16,
        Proxy_Compressed = 17,
        SOCKET_STREAM = 18,
        // The two server types whose connections 036 hands to its client connection manager.
        Server_General = SocketsEvtServeur,
        Server_Originante = WebSocketsEvtServeur,
        SetRuleStates = 21,
        WebSocketsEvtServeur = 22,
    }
}
