using System;

namespace SytaTec
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="SytaTec.IToolkitWebSvc")]
    public interface IToolkitWebSvc
    {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_InterceptCallByDefaultDevice", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_InterceptCallByDefaultDeviceResponse")]
        int TWS_InterceptCallByDefaultDevice(string tokenGuid, string szTo);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_InterceptCallByDefaultDevice", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_InterceptCallByDefaultDeviceResponse")]
        System.IAsyncResult BeginTWS_InterceptCallByDefaultDevice(string tokenGuid, string szTo, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_InterceptCallByDefaultDevice(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_MakeCall", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_MakeCallResponse")]
        int TWS_MakeCall(string tokenGuid, string szDevice, string szTo);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_MakeCall", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_MakeCallResponse")]
        System.IAsyncResult BeginTWS_MakeCall(string tokenGuid, string szDevice, string szTo, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_MakeCall(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_MakeCallByDefaultDevice", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_MakeCallByDefaultDeviceResponse")]
        int TWS_MakeCallByDefaultDevice(string tokenGuid, string szTo);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_MakeCallByDefaultDevice", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_MakeCallByDefaultDeviceResponse")]
        System.IAsyncResult BeginTWS_MakeCallByDefaultDevice(string tokenGuid, string szTo, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_MakeCallByDefaultDevice(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_MakeCallbackByDefaultDevice", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_MakeCallbackByDefaultDeviceResponse")]
        int TWS_MakeCallbackByDefaultDevice(string tokenGuid, string szNum1, string szNum2);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_MakeCallbackByDefaultDevice", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_MakeCallbackByDefaultDeviceResponse")]
        System.IAsyncResult BeginTWS_MakeCallbackByDefaultDevice(string tokenGuid, string szNum1, string szNum2, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_MakeCallbackByDefaultDevice(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_QueryDevice", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_QueryDeviceResponse")]
        int TWS_QueryDevice(string tokenGuid, string userGuid, short f);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_QueryDevice", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_QueryDeviceResponse")]
        System.IAsyncResult BeginTWS_QueryDevice(string tokenGuid, string userGuid, short f, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_QueryDevice(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_QueryDeviceForwardInfo", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_QueryDeviceForwardInfoResponse")]
        DorsaLix.CForwardInfo TWS_QueryDeviceForwardInfo(string tokenGuid, string userGuid);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_QueryDeviceForwardInfo", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_QueryDeviceForwardInfoResponse")]
        System.IAsyncResult BeginTWS_QueryDeviceForwardInfo(string tokenGuid, string userGuid, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CForwardInfo EndTWS_QueryDeviceForwardInfo(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_QueryDeviceForwardInfoByDevice", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_QueryDeviceForwardInfoByDeviceResponse")]
        DorsaLix.CForwardInfo TWS_QueryDeviceForwardInfoByDevice(string tokenGuid, string szDevice);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_QueryDeviceForwardInfoByDevice", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_QueryDeviceForwardInfoByDeviceResponse")]
        System.IAsyncResult BeginTWS_QueryDeviceForwardInfoByDevice(string tokenGuid, string szDevice, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CForwardInfo EndTWS_QueryDeviceForwardInfoByDevice(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_SetForwardOn", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_SetForwardOnResponse")]
        int TWS_SetForwardOn(string tokenGuid, string userGuid, string szTo, short intType);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_SetForwardOn", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_SetForwardOnResponse")]
        System.IAsyncResult BeginTWS_SetForwardOn(string tokenGuid, string userGuid, string szTo, short intType, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_SetForwardOn(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_SetForwardOnByDevice", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_SetForwardOnByDeviceResponse")]
        int TWS_SetForwardOnByDevice(string tokenGuid, string szDevice, string szTo, short intType);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_SetForwardOnByDevice", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_SetForwardOnByDeviceResponse")]
        System.IAsyncResult BeginTWS_SetForwardOnByDevice(string tokenGuid, string szDevice, string szTo, short intType, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_SetForwardOnByDevice(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_SetForwardOff", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_SetForwardOffResponse")]
        int TWS_SetForwardOff(string tokenGuid, string userGuid, short intType);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_SetForwardOff", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_SetForwardOffResponse")]
        System.IAsyncResult BeginTWS_SetForwardOff(string tokenGuid, string userGuid, short intType, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_SetForwardOff(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_SetForwardOffByDevice", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_SetForwardOffByDeviceResponse")]
        int TWS_SetForwardOffByDevice(string tokenGuid, string szDevice, short intType);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_SetForwardOffByDevice", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_SetForwardOffByDeviceResponse")]
        System.IAsyncResult BeginTWS_SetForwardOffByDevice(string tokenGuid, string szDevice, short intType, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_SetForwardOffByDevice(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_SetAllForwards", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_SetAllForwardsResponse")]
        DorsaLix.CForwardInfo TWS_SetAllForwards(string tokenGuid, string userGuid, DorsaLix.CForwardInfo fwdToDelete, DorsaLix.CForwardInfo fwdToSet);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_SetAllForwards", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_SetAllForwardsResponse")]
        System.IAsyncResult BeginTWS_SetAllForwards(string tokenGuid, string userGuid, DorsaLix.CForwardInfo fwdToDelete, DorsaLix.CForwardInfo fwdToSet, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CForwardInfo EndTWS_SetAllForwards(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_ForwardUpdate", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_ForwardUpdateResponse")]
        int TWS_ForwardUpdate(string tokenGuid, string userGuid);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_ForwardUpdate", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_ForwardUpdateResponse")]
        System.IAsyncResult BeginTWS_ForwardUpdate(string tokenGuid, string userGuid, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_ForwardUpdate(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_SetMessageLight", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_SetMessageLightResponse")]
        int TWS_SetMessageLight(string tokenGuid, string userGuid, bool bState);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_SetMessageLight", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_SetMessageLightResponse")]
        System.IAsyncResult BeginTWS_SetMessageLight(string tokenGuid, string userGuid, bool bState, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_SetMessageLight(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_SnapshotDevice", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_SnapshotDeviceResponse")]
        int TWS_SnapshotDevice(string tokenGuid, string szDevice);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_SnapshotDevice", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_SnapshotDeviceResponse")]
        System.IAsyncResult BeginTWS_SnapshotDevice(string tokenGuid, string szDevice, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_SnapshotDevice(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_ReconnectCall", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_ReconnectCallResponse")]
        int TWS_ReconnectCall(string tokenGuid, string szCall, string szDevice, string szHeldCall, string szHeldDevice);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_ReconnectCall", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_ReconnectCallResponse")]
        System.IAsyncResult BeginTWS_ReconnectCall(string tokenGuid, string szCall, string szDevice, string szHeldCall, string szHeldDevice, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_ReconnectCall(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_ReconnectCallActive", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_ReconnectCallActiveResponse")]
        int TWS_ReconnectCallActive(string tokenGuid, string szDevice);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_ReconnectCallActive", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_ReconnectCallActiveResponse")]
        System.IAsyncResult BeginTWS_ReconnectCallActive(string tokenGuid, string szDevice, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_ReconnectCallActive(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_ReconnectCallActiveByDefaultDevice", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_ReconnectCallActiveByDefaultDeviceResponse")]
        int TWS_ReconnectCallActiveByDefaultDevice(string tokenGuid);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_ReconnectCallActiveByDefaultDevice", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_ReconnectCallActiveByDefaultDeviceResponse")]
        System.IAsyncResult BeginTWS_ReconnectCallActiveByDefaultDevice(string tokenGuid, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_ReconnectCallActiveByDefaultDevice(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_RetrieveCall", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_RetrieveCallResponse")]
        int TWS_RetrieveCall(string tokenGuid, string szCall, string szDevice);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_RetrieveCall", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_RetrieveCallResponse")]
        System.IAsyncResult BeginTWS_RetrieveCall(string tokenGuid, string szCall, string szDevice, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_RetrieveCall(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_RetrieveCallHeld", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_RetrieveCallHeldResponse")]
        int TWS_RetrieveCallHeld(string tokenGuid, string szDevice);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_RetrieveCallHeld", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_RetrieveCallHeldResponse")]
        System.IAsyncResult BeginTWS_RetrieveCallHeld(string tokenGuid, string szDevice, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_RetrieveCallHeld(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_RetrieveCallHeldByDefaultDevice", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_RetrieveCallHeldByDefaultDeviceResponse")]
        int TWS_RetrieveCallHeldByDefaultDevice(string tokenGuid);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_RetrieveCallHeldByDefaultDevice", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_RetrieveCallHeldByDefaultDeviceResponse")]
        System.IAsyncResult BeginTWS_RetrieveCallHeldByDefaultDevice(string tokenGuid, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_RetrieveCallHeldByDefaultDevice(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_SingleStepTrans", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_SingleStepTransResponse")]
        int TWS_SingleStepTrans(string tokenGuid, string szCall, string szDevice, string szTo);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_SingleStepTrans", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_SingleStepTransResponse")]
        System.IAsyncResult BeginTWS_SingleStepTrans(string tokenGuid, string szCall, string szDevice, string szTo, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_SingleStepTrans(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_SingleStepTransActive", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_SingleStepTransActiveResponse")]
        int TWS_SingleStepTransActive(string tokenGuid, string szDevice, string szTo);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_SingleStepTransActive", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_SingleStepTransActiveResponse")]
        System.IAsyncResult BeginTWS_SingleStepTransActive(string tokenGuid, string szDevice, string szTo, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_SingleStepTransActive(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_SingleStepTransActiveByDefaultDevice", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_SingleStepTransActiveByDefaultDeviceResponse")]
        int TWS_SingleStepTransActiveByDefaultDevice(string tokenGuid, string szTo);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_SingleStepTransActiveByDefaultDevice", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_SingleStepTransActiveByDefaultDeviceResponse")]
        System.IAsyncResult BeginTWS_SingleStepTransActiveByDefaultDevice(string tokenGuid, string szTo, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_SingleStepTransActiveByDefaultDevice(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_TransferCall", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_TransferCallResponse")]
        int TWS_TransferCall(string tokenGuid, string szCall, string szDevice, string szHeldCall, string szHeldDev);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_TransferCall", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_TransferCallResponse")]
        System.IAsyncResult BeginTWS_TransferCall(string tokenGuid, string szCall, string szDevice, string szHeldCall, string szHeldDev, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_TransferCall(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_TransferCallTransActive", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_TransferCallTransActiveResponse")]
        int TWS_TransferCallTransActive(string tokenGuid, string szDevice);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_TransferCallTransActive", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_TransferCallTransActiveResponse")]
        System.IAsyncResult BeginTWS_TransferCallTransActive(string tokenGuid, string szDevice, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_TransferCallTransActive(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_TransferCallActiveByDefaultDevice", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_TransferCallActiveByDefaultDeviceResponse")]
        int TWS_TransferCallActiveByDefaultDevice(string tokenGuid);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_TransferCallActiveByDefaultDevice", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_TransferCallActiveByDefaultDeviceResponse")]
        System.IAsyncResult BeginTWS_TransferCallActiveByDefaultDevice(string tokenGuid, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_TransferCallActiveByDefaultDevice(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_ParkCall", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_ParkCallResponse")]
        int TWS_ParkCall(string tokenGuid, string szCall, string szDevice, string szTo);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_ParkCall", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_ParkCallResponse")]
        System.IAsyncResult BeginTWS_ParkCall(string tokenGuid, string szCall, string szDevice, string szTo, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_ParkCall(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_ParkCallActiveByDefaultDevice", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_ParkCallActiveByDefaultDeviceResponse")]
        int TWS_ParkCallActiveByDefaultDevice(string tokenGuid, string szTo);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_ParkCallActiveByDefaultDevice", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_ParkCallActiveByDefaultDeviceResponse")]
        System.IAsyncResult BeginTWS_ParkCallActiveByDefaultDevice(string tokenGuid, string szTo, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_ParkCallActiveByDefaultDevice(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_SendFacility", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_SendFacilityResponse")]
        int TWS_SendFacility(string tokenGuid, string szPrefix, string szArg);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_SendFacility", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_SendFacilityResponse")]
        System.IAsyncResult BeginTWS_SendFacility(string tokenGuid, string szPrefix, string szArg, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_SendFacility(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_SetAgentState", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_SetAgentStateResponse")]
        int TWS_SetAgentState(string tokenGuid, string agentId, int state);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_SetAgentState", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_SetAgentStateResponse")]
        System.IAsyncResult BeginTWS_SetAgentState(string tokenGuid, string agentId, int state, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_SetAgentState(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_AgentLogin", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_AgentLoginResponse")]
        int TWS_AgentLogin(string tokenGuid, string szDevice, string agentDevice, string agentID, string agentGroup, string password);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_AgentLogin", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_AgentLoginResponse")]
        System.IAsyncResult BeginTWS_AgentLogin(string tokenGuid, string szDevice, string agentDevice, string agentID, string agentGroup, string password, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_AgentLogin(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_AgentLogout", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_AgentLogoutResponse")]
        int TWS_AgentLogout(string tokenGuid, string szDevice, string agentID, string password);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_AgentLogout", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_AgentLogoutResponse")]
        System.IAsyncResult BeginTWS_AgentLogout(string tokenGuid, string szDevice, string agentID, string password, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_AgentLogout(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_QueryAgentState", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_QueryAgentStateResponse")]
        int TWS_QueryAgentState(string tokenGuid, string szDevice);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_QueryAgentState", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_QueryAgentStateResponse")]
        System.IAsyncResult BeginTWS_QueryAgentState(string tokenGuid, string szDevice, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_QueryAgentState(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_QueryAgentStateByDefaultDevice", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_QueryAgentStateByDefaultDeviceResponse")]
        int TWS_QueryAgentStateByDefaultDevice(string tokenGuid);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_QueryAgentStateByDefaultDevice", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_QueryAgentStateByDefaultDeviceResponse")]
        System.IAsyncResult BeginTWS_QueryAgentStateByDefaultDevice(string tokenGuid, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_QueryAgentStateByDefaultDevice(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_GetMyDeviceSetList", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_GetMyDeviceSetListResponse")]
        Telvirex.TWS.GenericClass.CGenericDeviceSet[] TWS_GetMyDeviceSetList(string tokenGuid, string szDevice);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_GetMyDeviceSetList", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_GetMyDeviceSetListResponse")]
        System.IAsyncResult BeginTWS_GetMyDeviceSetList(string tokenGuid, string szDevice, System.AsyncCallback callback, object asyncState);
        
        Telvirex.TWS.GenericClass.CGenericDeviceSet[] EndTWS_GetMyDeviceSetList(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_SetMyActiveDeviceSet", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_SetMyActiveDeviceSetResponse")]
        int TWS_SetMyActiveDeviceSet(string tokenGuid, string szDevice, string szId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_SetMyActiveDeviceSet", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_SetMyActiveDeviceSetResponse")]
        System.IAsyncResult BeginTWS_SetMyActiveDeviceSet(string tokenGuid, string szDevice, string szId, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_SetMyActiveDeviceSet(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_SetMyActiveDeviceSetByName", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_SetMyActiveDeviceSetByNameResponse")]
        int TWS_SetMyActiveDeviceSetByName(string tokenGuid, string szDevice, string szName);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_SetMyActiveDeviceSetByName", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_SetMyActiveDeviceSetByNameResponse")]
        System.IAsyncResult BeginTWS_SetMyActiveDeviceSetByName(string tokenGuid, string szDevice, string szName, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_SetMyActiveDeviceSetByName(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_SetCallData", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_SetCallDataResponse")]
        int TWS_SetCallData(string key, string data, bool add);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_SetCallData", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_SetCallDataResponse")]
        System.IAsyncResult BeginTWS_SetCallData(string key, string data, bool add, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_SetCallData(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_GetCallData", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_GetCallDataResponse")]
        string TWS_GetCallData(string key);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_GetCallData", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_GetCallDataResponse")]
        System.IAsyncResult BeginTWS_GetCallData(string key, System.AsyncCallback callback, object asyncState);
        
        string EndTWS_GetCallData(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_ChangeKeyCallData", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_ChangeKeyCallDataResponse")]
        int TWS_ChangeKeyCallData(string oldkey, string newkey);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_ChangeKeyCallData", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_ChangeKeyCallDataResponse")]
        System.IAsyncResult BeginTWS_ChangeKeyCallData(string oldkey, string newkey, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_ChangeKeyCallData(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_GetProvidersState", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_GetProvidersStateResponse")]
        DorsaLix.CProviderInfos[] TWS_GetProvidersState(string domainGuid, RaldaNo.EProtocol protocol);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_GetProvidersState", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_GetProvidersStateResponse")]
        System.IAsyncResult BeginTWS_GetProvidersState(string domainGuid, RaldaNo.EProtocol protocol, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CProviderInfos[] EndTWS_GetProvidersState(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_GetDevicesState", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_GetDevicesStateResponse")]
        DorsaLix.CDeviceInfos[] TWS_GetDevicesState(string domainGuid, RaldaNo.EProtocol protocol, string firstNumber, string lastNumber);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_GetDevicesState", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_GetDevicesStateResponse")]
        System.IAsyncResult BeginTWS_GetDevicesState(string domainGuid, RaldaNo.EProtocol protocol, string firstNumber, string lastNumber, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CDeviceInfos[] EndTWS_GetDevicesState(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_SendMessageEvent", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_SendMessageEventResponse")]
        void TWS_SendMessageEvent(string tokenGuid, string _userGuid, string _class, string _application, string _xmlEvent);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_SendMessageEvent", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_SendMessageEventResponse")]
        System.IAsyncResult BeginTWS_SendMessageEvent(string tokenGuid, string _userGuid, string _class, string _application, string _xmlEvent, System.AsyncCallback callback, object asyncState);
        
        void EndTWS_SendMessageEvent(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_OpenMakeCallByDefaultDevice", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_OpenMakeCallByDefaultDeviceResponse")]
        int TWS_OpenMakeCallByDefaultDevice(string tokenGuid, string szTo);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_OpenMakeCallByDefaultDevice", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_OpenMakeCallByDefaultDeviceResponse")]
        System.IAsyncResult BeginTWS_OpenMakeCallByDefaultDevice(string tokenGuid, string szTo, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_OpenMakeCallByDefaultDevice(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_OpenMakeCall", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_OpenMakeCallResponse")]
        int TWS_OpenMakeCall(string tokenGuid, string szDevice, string szTo);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_OpenMakeCall", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_OpenMakeCallResponse")]
        System.IAsyncResult BeginTWS_OpenMakeCall(string tokenGuid, string szDevice, string szTo, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_OpenMakeCall(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_Make2CallTransferInGroup", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_Make2CallTransferInGroupResponse")]
        int TWS_Make2CallTransferInGroup(string DomainName, string GroupName, string FirstCall, string SecondCall);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_Make2CallTransferInGroup", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_Make2CallTransferInGroupResponse")]
        System.IAsyncResult BeginTWS_Make2CallTransferInGroup(string DomainName, string GroupName, string FirstCall, string SecondCall, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_Make2CallTransferInGroup(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_ConnectToEventService", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_ConnectToEventServiceResponse")]
        string TWS_ConnectToEventService(string tokenGuid);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_ConnectToEventService", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_ConnectToEventServiceResponse")]
        System.IAsyncResult BeginTWS_ConnectToEventService(string tokenGuid, System.AsyncCallback callback, object asyncState);
        
        string EndTWS_ConnectToEventService(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_DisconnectFromEventService", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_DisconnectFromEventServiceResponse")]
        int TWS_DisconnectFromEventService(string eventId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_DisconnectFromEventService", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_DisconnectFromEventServiceResponse")]
        System.IAsyncResult BeginTWS_DisconnectFromEventService(string eventId, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_DisconnectFromEventService(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_GetEvent", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_GetEventResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Telvirex.TWS.GenericClass.CTLKConnectionSupervisionEvent))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Telvirex.TWS.GenericClass.CTLKPresenceEvent))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Telvirex.TWS.GenericClass.CTLKGenericDTMFEvent))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Telvirex.TWS.GenericClass.CTLKCallEvent))]
        Telvirex.TWS.GenericClass.CTLKGenericEvent TWS_GetEvent(string eventId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_GetEvent", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_GetEventResponse")]
        System.IAsyncResult BeginTWS_GetEvent(string eventId, System.AsyncCallback callback, object asyncState);
        
        Telvirex.TWS.GenericClass.CTLKGenericEvent EndTWS_GetEvent(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_GetUserPresence", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_GetUserPresenceResponse")]
        DorsaLix.CMiniPresence TWS_GetUserPresence(string username_or_email);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_GetUserPresence", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_GetUserPresenceResponse")]
        System.IAsyncResult BeginTWS_GetUserPresence(string username_or_email, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CMiniPresence EndTWS_GetUserPresence(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_GetApiKeys", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_GetApiKeysResponse")]
        DorsaLix.CResult<DorsaLix.CApiKey[]> TWS_GetApiKeys(string guidCompany);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_GetApiKeys", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_GetApiKeysResponse")]
        System.IAsyncResult BeginTWS_GetApiKeys(string guidCompany, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult<DorsaLix.CApiKey[]> EndTWS_GetApiKeys(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_CreateApiKey", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_CreateApiKeyResponse")]
        DorsaLix.CApiKey TWS_CreateApiKey(string servername, string guidCompany, string ownerguid);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_CreateApiKey", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_CreateApiKeyResponse")]
        System.IAsyncResult BeginTWS_CreateApiKey(string servername, string guidCompany, string ownerguid, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CApiKey EndTWS_CreateApiKey(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_DeleteApiKey", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_DeleteApiKeyResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CApiKey[]>))]
        DorsaLix.CResult TWS_DeleteApiKey(string apiKeyGuid);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_DeleteApiKey", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_DeleteApiKeyResponse")]
        System.IAsyncResult BeginTWS_DeleteApiKey(string apiKeyGuid, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult EndTWS_DeleteApiKey(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWs_WaitForGenricEvent", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWs_WaitForGenricEventResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Telvirex.TWS.GenericClass.CGenericMediaServerEvent))]
        Telvirex.TWS.GenericClass.CGenericEvent TWs_WaitForGenricEvent();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWs_WaitForGenricEvent", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWs_WaitForGenricEventResponse")]
        System.IAsyncResult BeginTWs_WaitForGenricEvent(System.AsyncCallback callback, object asyncState);
        
        Telvirex.TWS.GenericClass.CGenericEvent EndTWs_WaitForGenricEvent(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_GetCGenericConnectionTest", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_GetCGenericConnectionTestResponse")]
        Telvirex.TWS.GenericClass.CGenericConnection TWS_GetCGenericConnectionTest();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_GetCGenericConnectionTest", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_GetCGenericConnectionTestResponse")]
        System.IAsyncResult BeginTWS_GetCGenericConnectionTest(System.AsyncCallback callback, object asyncState);
        
        Telvirex.TWS.GenericClass.CGenericConnection EndTWS_GetCGenericConnectionTest(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_GetErrorMsg", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_GetErrorMsgResponse")]
        string TWS_GetErrorMsg(int error);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_GetErrorMsg", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_GetErrorMsgResponse")]
        System.IAsyncResult BeginTWS_GetErrorMsg(int error, System.AsyncCallback callback, object asyncState);
        
        string EndTWS_GetErrorMsg(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_IsMyDevice", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_IsMyDeviceResponse")]
        bool TWS_IsMyDevice(string tokenGuid, string Device);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_IsMyDevice", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_IsMyDeviceResponse")]
        System.IAsyncResult BeginTWS_IsMyDevice(string tokenGuid, string Device, System.AsyncCallback callback, object asyncState);
        
        bool EndTWS_IsMyDevice(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_Resolve", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_ResolveResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Telvirex.TWS.GenericClass.CGenericUser))]
        DorsaLix.CContact TWS_Resolve(string tokenGuid, string number);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_Resolve", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_ResolveResponse")]
        System.IAsyncResult BeginTWS_Resolve(string tokenGuid, string number, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CContact EndTWS_Resolve(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_ResolveForCall", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_ResolveForCallResponse")]
        Telvirex.TWS.GenericClass.CGenericUser TWS_ResolveForCall(string tokenGuid, string number);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_ResolveForCall", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_ResolveForCallResponse")]
        System.IAsyncResult BeginTWS_ResolveForCall(string tokenGuid, string number, System.AsyncCallback callback, object asyncState);
        
        Telvirex.TWS.GenericClass.CGenericUser EndTWS_ResolveForCall(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_ResolveForSupervistion", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_ResolveForSupervistionResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Telvirex.TWS.GenericClass.CGenericUser))]
        DorsaLix.CContact TWS_ResolveForSupervistion(string tokenGuid, string supervisedNumber, string searchNumber);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_ResolveForSupervistion", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_ResolveForSupervistionResponse")]
        System.IAsyncResult BeginTWS_ResolveForSupervistion(string tokenGuid, string supervisedNumber, string searchNumber, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CContact EndTWS_ResolveForSupervistion(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/Resolve", ReplyAction = "http://tempuri.org/IToolkitWebSvc/ResolveResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Telvirex.TWS.GenericClass.CGenericUser))]
        DorsaLix.CContact Resolve(string tokenGuid, string number);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/Resolve", ReplyAction="http://tempuri.org/IToolkitWebSvc/ResolveResponse")]
        System.IAsyncResult BeginResolve(string tokenGuid, string number, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CContact EndResolve(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_NormalizeNumber", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_NormalizeNumberResponse")]
        string TWS_NormalizeNumber(string tokenGuid, string szTo);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_NormalizeNumber", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_NormalizeNumberResponse")]
        System.IAsyncResult BeginTWS_NormalizeNumber(string tokenGuid, string szTo, System.AsyncCallback callback, object asyncState);
        
        string EndTWS_NormalizeNumber(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_NormalizeSMSNumber", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_NormalizeSMSNumberResponse")]
        string TWS_NormalizeSMSNumber(string tokenGuid, string szTo);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_NormalizeSMSNumber", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_NormalizeSMSNumberResponse")]
        System.IAsyncResult BeginTWS_NormalizeSMSNumber(string tokenGuid, string szTo, System.AsyncCallback callback, object asyncState);
        
        string EndTWS_NormalizeSMSNumber(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_ResolveNumber", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_ResolveNumberResponse")]
        string TWS_ResolveNumber(string tokenGuid, string szTo);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_ResolveNumber", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_ResolveNumberResponse")]
        System.IAsyncResult BeginTWS_ResolveNumber(string tokenGuid, string szTo, System.AsyncCallback callback, object asyncState);
        
        string EndTWS_ResolveNumber(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_ResolveNumberByUserGuid", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_ResolveNumberByUserGuidResponse")]
        string TWS_ResolveNumberByUserGuid(string tokenGuid, string userGuid, string szTo);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_ResolveNumberByUserGuid", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_ResolveNumberByUserGuidResponse")]
        System.IAsyncResult BeginTWS_ResolveNumberByUserGuid(string tokenGuid, string userGuid, string szTo, System.AsyncCallback callback, object asyncState);
        
        string EndTWS_ResolveNumberByUserGuid(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_StartSysLog", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_StartSysLogResponse")]
        void TWS_StartSysLog(string domainGuid, string protocol, string Ip);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_StartSysLog", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_StartSysLogResponse")]
        System.IAsyncResult BeginTWS_StartSysLog(string domainGuid, string protocol, string Ip, System.AsyncCallback callback, object asyncState);
        
        void EndTWS_StartSysLog(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_StopSysLog", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_StopSysLogResponse")]
        void TWS_StopSysLog(string domainGuid, string protocol);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_StopSysLog", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_StopSysLogResponse")]
        System.IAsyncResult BeginTWS_StopSysLog(string domainGuid, string protocol, System.AsyncCallback callback, object asyncState);
        
        void EndTWS_StopSysLog(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_StartPduTrace", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_StartPduTraceResponse")]
        void TWS_StartPduTrace(string domainGuid, string protocol, string device);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_StartPduTrace", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_StartPduTraceResponse")]
        System.IAsyncResult BeginTWS_StartPduTrace(string domainGuid, string protocol, string device, System.AsyncCallback callback, object asyncState);
        
        void EndTWS_StartPduTrace(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_StopPduTrace", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_StopPduTraceResponse")]
        void TWS_StopPduTrace(string domainGuid, string protocol);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_StopPduTrace", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_StopPduTraceResponse")]
        System.IAsyncResult BeginTWS_StopPduTrace(string domainGuid, string protocol, System.AsyncCallback callback, object asyncState);
        
        void EndTWS_StopPduTrace(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_StartRawPduTrace", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_StartRawPduTraceResponse")]
        void TWS_StartRawPduTrace();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_StartRawPduTrace", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_StartRawPduTraceResponse")]
        System.IAsyncResult BeginTWS_StartRawPduTrace(System.AsyncCallback callback, object asyncState);
        
        void EndTWS_StartRawPduTrace(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_StopRawPduTrace", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_StopRawPduTraceResponse")]
        void TWS_StopRawPduTrace();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_StopRawPduTrace", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_StopRawPduTraceResponse")]
        System.IAsyncResult BeginTWS_StopRawPduTrace(System.AsyncCallback callback, object asyncState);
        
        void EndTWS_StopRawPduTrace(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_QueryCCosByDevice", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_QueryCCosByDeviceResponse")]
        Telvirex.TWS.GenericClass.CGenericCCo[] TWS_QueryCCosByDevice(string tokenGuid, string szDevice);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_QueryCCosByDevice", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_QueryCCosByDeviceResponse")]
        System.IAsyncResult BeginTWS_QueryCCosByDevice(string tokenGuid, string szDevice, System.AsyncCallback callback, object asyncState);
        
        Telvirex.TWS.GenericClass.CGenericCCo[] EndTWS_QueryCCosByDevice(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_GetDevicevmNumber", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_GetDevicevmNumberResponse")]
        string TWS_GetDevicevmNumber(string tokenGuid, string szDevice);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_GetDevicevmNumber", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_GetDevicevmNumberResponse")]
        System.IAsyncResult BeginTWS_GetDevicevmNumber(string tokenGuid, string szDevice, System.AsyncCallback callback, object asyncState);
        
        string EndTWS_GetDevicevmNumber(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_SendUdpMessage", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_SendUdpMessageResponse")]
        bool TWS_SendUdpMessage(string tokenGuid, string szDevice, string szSender, string szMessage, string szApp);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_SendUdpMessage", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_SendUdpMessageResponse")]
        System.IAsyncResult BeginTWS_SendUdpMessage(string tokenGuid, string szDevice, string szSender, string szMessage, string szApp, System.AsyncCallback callback, object asyncState);
        
        bool EndTWS_SendUdpMessage(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IToolkitWebSvc/TWS_WebStartMonitor", ReplyAction = "http://tempuri.org/IToolkitWebSvc/TWS_WebStartMonitorResponse")]
        int TWS_WebStartMonitor(string tokenGuid, string szApp, string szDevice);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_WebStartMonitor", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_WebStartMonitorResponse")]
        System.IAsyncResult BeginTWS_WebStartMonitor(string tokenGuid, string szApp, string szDevice, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_WebStartMonitor(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_WebStopMonitor", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_WebStopMonitorResponse")]
        int TWS_WebStopMonitor(string tokenGuid, string szApp, string szDevice);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_WebStopMonitor", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_WebStopMonitorResponse")]
        System.IAsyncResult BeginTWS_WebStopMonitor(string tokenGuid, string szApp, string szDevice, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_WebStopMonitor(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_StopMonitor", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_StopMonitorResponse")]
        bool TWS_StopMonitor(string tokenGuid, string szDevice);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_StopMonitor", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_StopMonitorResponse")]
        System.IAsyncResult BeginTWS_StopMonitor(string tokenGuid, string szDevice, System.AsyncCallback callback, object asyncState);
        
        bool EndTWS_StopMonitor(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_WebResetDeviceMonitor", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_WebResetDeviceMonitorResponse")]
        int TWS_WebResetDeviceMonitor(string tokenGuid, string szDevice);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_WebResetDeviceMonitor", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_WebResetDeviceMonitorResponse")]
        System.IAsyncResult BeginTWS_WebResetDeviceMonitor(string tokenGuid, string szDevice, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_WebResetDeviceMonitor(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_WebRegisterVirtualSip", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_WebRegisterVirtualSipResponse")]
        int TWS_WebRegisterVirtualSip(string tokenGuid, string szApp, string szDevice);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_WebRegisterVirtualSip", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_WebRegisterVirtualSipResponse")]
        System.IAsyncResult BeginTWS_WebRegisterVirtualSip(string tokenGuid, string szApp, string szDevice, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_WebRegisterVirtualSip(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_WebUnRegisterVirtualSip", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_WebUnRegisterVirtualSipResponse")]
        int TWS_WebUnRegisterVirtualSip(string tokenGuid, string szApp, string szDevice);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_WebUnRegisterVirtualSip", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_WebUnRegisterVirtualSipResponse")]
        System.IAsyncResult BeginTWS_WebUnRegisterVirtualSip(string tokenGuid, string szApp, string szDevice, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_WebUnRegisterVirtualSip(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_ActionSendDTMFActiveCall", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_ActionSendDTMFActiveCallResponse")]
        int TWS_ActionSendDTMFActiveCall(string tokenGuid, string szDevice, string szDTMF);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_ActionSendDTMFActiveCall", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_ActionSendDTMFActiveCallResponse")]
        System.IAsyncResult BeginTWS_ActionSendDTMFActiveCall(string tokenGuid, string szDevice, string szDTMF, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_ActionSendDTMFActiveCall(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_AcceptOfferingCall", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_AcceptOfferingCallResponse")]
        int TWS_AcceptOfferingCall(string tokenGuid, string szCall, string szDevice);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_AcceptOfferingCall", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_AcceptOfferingCallResponse")]
        System.IAsyncResult BeginTWS_AcceptOfferingCall(string tokenGuid, string szCall, string szDevice, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_AcceptOfferingCall(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_AlternateCall", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_AlternateCallResponse")]
        int TWS_AlternateCall(string tokenGuid, string szActiveCall, string szActiveDev, string szHeldCall, string szHeldDev);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_AlternateCall", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_AlternateCallResponse")]
        System.IAsyncResult BeginTWS_AlternateCall(string tokenGuid, string szActiveCall, string szActiveDev, string szHeldCall, string szHeldDev, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_AlternateCall(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_AlternateCallActive", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_AlternateCallActiveResponse")]
        int TWS_AlternateCallActive(string tokenGuid, string szDevice);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_AlternateCallActive", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_AlternateCallActiveResponse")]
        System.IAsyncResult BeginTWS_AlternateCallActive(string tokenGuid, string szDevice, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_AlternateCallActive(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_AlternateCallActiveByDefaultDevice", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_AlternateCallActiveByDefaultDeviceResponse")]
        int TWS_AlternateCallActiveByDefaultDevice(string tokenGuid);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_AlternateCallActiveByDefaultDevice", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_AlternateCallActiveByDefaultDeviceResponse")]
        System.IAsyncResult BeginTWS_AlternateCallActiveByDefaultDevice(string tokenGuid, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_AlternateCallActiveByDefaultDevice(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_GetBisNumber", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_GetBisNumberResponse")]
        string TWS_GetBisNumber(string tokenGuid, string szDevice);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_GetBisNumber", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_GetBisNumberResponse")]
        System.IAsyncResult BeginTWS_GetBisNumber(string tokenGuid, string szDevice, System.AsyncCallback callback, object asyncState);
        
        string EndTWS_GetBisNumber(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_Bis", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_BisResponse")]
        int TWS_Bis(string tokenGuid, string szDevice);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_Bis", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_BisResponse")]
        System.IAsyncResult BeginTWS_Bis(string tokenGuid, string szDevice, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_Bis(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_BisByDefaultDevice", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_BisByDefaultDeviceResponse")]
        int TWS_BisByDefaultDevice(string tokenGuid);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_BisByDefaultDevice", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_BisByDefaultDeviceResponse")]
        System.IAsyncResult BeginTWS_BisByDefaultDevice(string tokenGuid, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_BisByDefaultDevice(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_AnswerCall", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_AnswerCallResponse")]
        int TWS_AnswerCall(string tokenGuid, string szCall, string szDevice);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_AnswerCall", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_AnswerCallResponse")]
        System.IAsyncResult BeginTWS_AnswerCall(string tokenGuid, string szCall, string szDevice, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_AnswerCall(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_AnswerCallQueued", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_AnswerCallQueuedResponse")]
        int TWS_AnswerCallQueued(string tokenGuid, string szDevice);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_AnswerCallQueued", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_AnswerCallQueuedResponse")]
        System.IAsyncResult BeginTWS_AnswerCallQueued(string tokenGuid, string szDevice, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_AnswerCallQueued(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_AnswerCallQueuedByDefaultDevice", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_AnswerCallQueuedByDefaultDeviceResponse")]
        int TWS_AnswerCallQueuedByDefaultDevice(string tokenGuid);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_AnswerCallQueuedByDefaultDevice", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_AnswerCallQueuedByDefaultDeviceResponse")]
        System.IAsyncResult BeginTWS_AnswerCallQueuedByDefaultDevice(string tokenGuid, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_AnswerCallQueuedByDefaultDevice(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_AutoAnswerCallFrom", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_AutoAnswerCallFromResponse")]
        int TWS_AutoAnswerCallFrom(string tokenGuid, string szDevice, string szFrom);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_AutoAnswerCallFrom", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_AutoAnswerCallFromResponse")]
        System.IAsyncResult BeginTWS_AutoAnswerCallFrom(string tokenGuid, string szDevice, string szFrom, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_AutoAnswerCallFrom(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_AutoAnswerCallFromByDefaultDevice", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_AutoAnswerCallFromByDefaultDeviceResponse")]
        int TWS_AutoAnswerCallFromByDefaultDevice(string tokenGuid, string szFrom);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_AutoAnswerCallFromByDefaultDevice", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_AutoAnswerCallFromByDefaultDeviceResponse")]
        System.IAsyncResult BeginTWS_AutoAnswerCallFromByDefaultDevice(string tokenGuid, string szFrom, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_AutoAnswerCallFromByDefaultDevice(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_CallbackConnection", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_CallbackConnectionResponse")]
        int TWS_CallbackConnection(string tokenGuid, string szCall, string szDevice);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_CallbackConnection", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_CallbackConnectionResponse")]
        System.IAsyncResult BeginTWS_CallbackConnection(string tokenGuid, string szCall, string szDevice, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_CallbackConnection(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_CallbackConnectionActive", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_CallbackConnectionActiveResponse")]
        int TWS_CallbackConnectionActive(string tokenGuid, string szDevice);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_CallbackConnectionActive", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_CallbackConnectionActiveResponse")]
        System.IAsyncResult BeginTWS_CallbackConnectionActive(string tokenGuid, string szDevice, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_CallbackConnectionActive(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_ClearConnection", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_ClearConnectionResponse")]
        int TWS_ClearConnection(string tokenGuid, string szCall, string szDevice);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_ClearConnection", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_ClearConnectionResponse")]
        System.IAsyncResult BeginTWS_ClearConnection(string tokenGuid, string szCall, string szDevice, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_ClearConnection(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_ClearConnectionActive", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_ClearConnectionActiveResponse")]
        int TWS_ClearConnectionActive(string tokenGuid, string szDevice);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_ClearConnectionActive", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_ClearConnectionActiveResponse")]
        System.IAsyncResult BeginTWS_ClearConnectionActive(string tokenGuid, string szDevice, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_ClearConnectionActive(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_ClearActiveCallByDefaultDevice", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_ClearActiveCallByDefaultDeviceResponse")]
        int TWS_ClearActiveCallByDefaultDevice(string tokenGuid);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_ClearActiveCallByDefaultDevice", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_ClearActiveCallByDefaultDeviceResponse")]
        System.IAsyncResult BeginTWS_ClearActiveCallByDefaultDevice(string tokenGuid, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_ClearActiveCallByDefaultDevice(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_ClearConnectionActiveByDefaultDevice", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_ClearConnectionActiveByDefaultDeviceResponse")]
        int TWS_ClearConnectionActiveByDefaultDevice(string tokenGuid);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_ClearConnectionActiveByDefaultDevice", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_ClearConnectionActiveByDefaultDeviceResponse")]
        System.IAsyncResult BeginTWS_ClearConnectionActiveByDefaultDevice(string tokenGuid, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_ClearConnectionActiveByDefaultDevice(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_ConferenceCall", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_ConferenceCallResponse")]
        int TWS_ConferenceCall(string tokenGuid, string szActiveCall, string szActiveDev, string szHeldCall, string szHeldDev);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_ConferenceCall", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_ConferenceCallResponse")]
        System.IAsyncResult BeginTWS_ConferenceCall(string tokenGuid, string szActiveCall, string szActiveDev, string szHeldCall, string szHeldDev, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_ConferenceCall(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_ConferenceCallActive", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_ConferenceCallActiveResponse")]
        int TWS_ConferenceCallActive(string tokenGuid, string szDevice);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_ConferenceCallActive", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_ConferenceCallActiveResponse")]
        System.IAsyncResult BeginTWS_ConferenceCallActive(string tokenGuid, string szDevice, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_ConferenceCallActive(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_ConferenceCallActiveByDefaultDevice", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_ConferenceCallActiveByDefaultDeviceResponse")]
        int TWS_ConferenceCallActiveByDefaultDevice(string tokenGuid);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_ConferenceCallActiveByDefaultDevice", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_ConferenceCallActiveByDefaultDeviceResponse")]
        System.IAsyncResult BeginTWS_ConferenceCallActiveByDefaultDevice(string tokenGuid, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_ConferenceCallActiveByDefaultDevice(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_ConsultationCall", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_ConsultationCallResponse")]
        int TWS_ConsultationCall(string tokenGuid, string szCall, string szDevice, string szTo);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_ConsultationCall", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_ConsultationCallResponse")]
        System.IAsyncResult BeginTWS_ConsultationCall(string tokenGuid, string szCall, string szDevice, string szTo, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_ConsultationCall(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_ConsultationCallActive", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_ConsultationCallActiveResponse")]
        int TWS_ConsultationCallActive(string tokenGuid, string szDevice, string szTo);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_ConsultationCallActive", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_ConsultationCallActiveResponse")]
        System.IAsyncResult BeginTWS_ConsultationCallActive(string tokenGuid, string szDevice, string szTo, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_ConsultationCallActive(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_ConsultationCallActiveByDefaultDevice", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_ConsultationCallActiveByDefaultDeviceResponse")]
        int TWS_ConsultationCallActiveByDefaultDevice(string tokenGuid, string szTo);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_ConsultationCallActiveByDefaultDevice", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_ConsultationCallActiveByDefaultDeviceResponse")]
        System.IAsyncResult BeginTWS_ConsultationCallActiveByDefaultDevice(string tokenGuid, string szTo, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_ConsultationCallActiveByDefaultDevice(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_DivertCall", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_DivertCallResponse")]
        int TWS_DivertCall(string tokenGuid, string szCall, string szDevice, string szTo);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_DivertCall", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_DivertCallResponse")]
        System.IAsyncResult BeginTWS_DivertCall(string tokenGuid, string szCall, string szDevice, string szTo, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_DivertCall(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_DivertCallFromQueue", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_DivertCallFromQueueResponse")]
        int TWS_DivertCallFromQueue(string tokenGuid, string szCall, string szDevice, string szTo);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_DivertCallFromQueue", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_DivertCallFromQueueResponse")]
        System.IAsyncResult BeginTWS_DivertCallFromQueue(string tokenGuid, string szCall, string szDevice, string szTo, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_DivertCallFromQueue(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_DivertCallFromQueue2", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_DivertCallFromQueue2Response")]
        int TWS_DivertCallFromQueue2(string tokenGuid, string szCall, string szDevice, string szTo, string szCaller);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_DivertCallFromQueue2", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_DivertCallFromQueue2Response")]
        System.IAsyncResult BeginTWS_DivertCallFromQueue2(string tokenGuid, string szCall, string szDevice, string szTo, string szCaller, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_DivertCallFromQueue2(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_DivertCallActive", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_DivertCallActiveResponse")]
        int TWS_DivertCallActive(string tokenGuid, string szDevice, string szTo);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_DivertCallActive", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_DivertCallActiveResponse")]
        System.IAsyncResult BeginTWS_DivertCallActive(string tokenGuid, string szDevice, string szTo, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_DivertCallActive(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_DivertCallQueued", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_DivertCallQueuedResponse")]
        int TWS_DivertCallQueued(string tokenGuid, string szDevice, string szTo);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_DivertCallQueued", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_DivertCallQueuedResponse")]
        System.IAsyncResult BeginTWS_DivertCallQueued(string tokenGuid, string szDevice, string szTo, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_DivertCallQueued(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_DivertCallQueuedByDefaultDevice", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_DivertCallQueuedByDefaultDeviceResponse")]
        int TWS_DivertCallQueuedByDefaultDevice(string tokenGuid, string szTo);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_DivertCallQueuedByDefaultDevice", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_DivertCallQueuedByDefaultDeviceResponse")]
        System.IAsyncResult BeginTWS_DivertCallQueuedByDefaultDevice(string tokenGuid, string szTo, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_DivertCallQueuedByDefaultDevice(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_DivertQueueCall", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_DivertQueueCallResponse")]
        int TWS_DivertQueueCall(string tokenGuid, string szCall, string szDevice, string szTo);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_DivertQueueCall", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_DivertQueueCallResponse")]
        System.IAsyncResult BeginTWS_DivertQueueCall(string tokenGuid, string szCall, string szDevice, string szTo, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_DivertQueueCall(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_HoldCall", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_HoldCallResponse")]
        int TWS_HoldCall(string tokenGuid, string szCall, string szDevice);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_HoldCall", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_HoldCallResponse")]
        System.IAsyncResult BeginTWS_HoldCall(string tokenGuid, string szCall, string szDevice, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_HoldCall(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_HoldCallActive", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_HoldCallActiveResponse")]
        int TWS_HoldCallActive(string tokenGuid, string szDevice);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_HoldCallActive", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_HoldCallActiveResponse")]
        System.IAsyncResult BeginTWS_HoldCallActive(string tokenGuid, string szDevice, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_HoldCallActive(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_HoldCallActiveByDefaultDevice", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_HoldCallActiveByDefaultDeviceResponse")]
        int TWS_HoldCallActiveByDefaultDevice(string tokenGuid);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_HoldCallActiveByDefaultDevice", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_HoldCallActiveByDefaultDeviceResponse")]
        System.IAsyncResult BeginTWS_HoldCallActiveByDefaultDevice(string tokenGuid, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_HoldCallActiveByDefaultDevice(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IToolkitWebSvc/TWS_InterceptCall", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_InterceptCallResponse")]
        int TWS_InterceptCall(string tokenGuid, string szDevice, string szTo);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IToolkitWebSvc/TWS_InterceptCall", ReplyAction="http://tempuri.org/IToolkitWebSvc/TWS_InterceptCallResponse")]
        System.IAsyncResult BeginTWS_InterceptCall(string tokenGuid, string szDevice, string szTo, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_InterceptCall(System.IAsyncResult result);
    }
}
