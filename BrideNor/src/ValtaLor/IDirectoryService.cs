namespace ValtaLor {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ValtaLor.IDirectoryService")]
    public interface IDirectoryService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDirectoryService/TWS_SyncDirectory", ReplyAction="http://tempuri.org/IDirectoryService/TWS_SyncDirectoryResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CSyncResult>))]
        DorsaLix.CResult TWS_SyncDirectory(string guidDirectory);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IDirectoryService/TWS_SyncDirectory", ReplyAction="http://tempuri.org/IDirectoryService/TWS_SyncDirectoryResponse")]
        System.IAsyncResult BeginTWS_SyncDirectory(string guidDirectory, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult EndTWS_SyncDirectory(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDirectoryService/TWS_SyncDirectoryByUser", ReplyAction="http://tempuri.org/IDirectoryService/TWS_SyncDirectoryByUserResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CSyncResult>))]
        DorsaLix.CResult TWS_SyncDirectoryByUser(DorsaLix.CCollaborationInfos collaborationInfos);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IDirectoryService/TWS_SyncDirectoryByUser", ReplyAction="http://tempuri.org/IDirectoryService/TWS_SyncDirectoryByUserResponse")]
        System.IAsyncResult BeginTWS_SyncDirectoryByUser(DorsaLix.CCollaborationInfos collaborationInfos, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult EndTWS_SyncDirectoryByUser(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDirectoryService/TWS_GetSyncsResults", ReplyAction="http://tempuri.org/IDirectoryService/TWS_GetSyncsResultsResponse")]
        DorsaLix.CSyncResult[] TWS_GetSyncsResults();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IDirectoryService/TWS_GetSyncsResults", ReplyAction="http://tempuri.org/IDirectoryService/TWS_GetSyncsResultsResponse")]
        System.IAsyncResult BeginTWS_GetSyncsResults(System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CSyncResult[] EndTWS_GetSyncsResults(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDirectoryService/TWS_GetSyncsByUserResults", ReplyAction="http://tempuri.org/IDirectoryService/TWS_GetSyncsByUserResultsResponse")]
        DorsaLix.CSyncResult[] TWS_GetSyncsByUserResults(DorsaLix.CCollaborationInfos collaborationInfos);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IDirectoryService/TWS_GetSyncsByUserResults", ReplyAction="http://tempuri.org/IDirectoryService/TWS_GetSyncsByUserResultsResponse")]
        System.IAsyncResult BeginTWS_GetSyncsByUserResults(DorsaLix.CCollaborationInfos collaborationInfos, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CSyncResult[] EndTWS_GetSyncsByUserResults(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDirectoryService/TWS_ImportContacts", ReplyAction="http://tempuri.org/IDirectoryService/TWS_ImportContactsResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CCollaborationInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CSyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CSyncResult[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CContactOutlook[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CContactOutlook))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CSyncResult>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RaldaNo.EDirectoryUpdateStatus))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RaldaNo.EServerType))]
        DorsaLix.CResult TWS_ImportContacts(string guidDirectory, string guidUser, object[] contacts, bool isFirstCall, bool isLastCall);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IDirectoryService/TWS_ImportContacts", ReplyAction="http://tempuri.org/IDirectoryService/TWS_ImportContactsResponse")]
        System.IAsyncResult BeginTWS_ImportContacts(string guidDirectory, string guidUser, object[] contacts, bool isFirstCall, bool isLastCall, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult EndTWS_ImportContacts(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDirectoryService/TWS_ImportContactsOutlook", ReplyAction="http://tempuri.org/IDirectoryService/TWS_ImportContactsOutlookResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CSyncResult>))]
        DorsaLix.CResult TWS_ImportContactsOutlook(string guidUser, DorsaLix.CContactOutlook[] contacts, bool isFirstCall, bool isLastCall);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IDirectoryService/TWS_ImportContactsOutlook", ReplyAction="http://tempuri.org/IDirectoryService/TWS_ImportContactsOutlookResponse")]
        System.IAsyncResult BeginTWS_ImportContactsOutlook(string guidUser, DorsaLix.CContactOutlook[] contacts, bool isFirstCall, bool isLastCall, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult EndTWS_ImportContactsOutlook(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDirectoryService/TWS_IndexDirectory", ReplyAction="http://tempuri.org/IDirectoryService/TWS_IndexDirectoryResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CSyncResult>))]
        DorsaLix.CResult TWS_IndexDirectory(string guidDirectory);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IDirectoryService/TWS_IndexDirectory", ReplyAction="http://tempuri.org/IDirectoryService/TWS_IndexDirectoryResponse")]
        System.IAsyncResult BeginTWS_IndexDirectory(string guidDirectory, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult EndTWS_IndexDirectory(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDirectoryService/TWS_IndexContact", ReplyAction="http://tempuri.org/IDirectoryService/TWS_IndexContactResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CSyncResult>))]
        DorsaLix.CResult TWS_IndexContact(string guidContact);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IDirectoryService/TWS_IndexContact", ReplyAction="http://tempuri.org/IDirectoryService/TWS_IndexContactResponse")]
        System.IAsyncResult BeginTWS_IndexContact(string guidContact, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult EndTWS_IndexContact(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDirectoryService/TWS_GetLastSyncCollaboration", ReplyAction="http://tempuri.org/IDirectoryService/TWS_GetLastSyncCollaborationResponse")]
        DorsaLix.CResult<DorsaLix.CSyncResult> TWS_GetLastSyncCollaboration(DorsaLix.CCollaborationInfos collaborationInfos);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IDirectoryService/TWS_GetLastSyncCollaboration", ReplyAction="http://tempuri.org/IDirectoryService/TWS_GetLastSyncCollaborationResponse")]
        System.IAsyncResult BeginTWS_GetLastSyncCollaboration(DorsaLix.CCollaborationInfos collaborationInfos, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult<DorsaLix.CSyncResult> EndTWS_GetLastSyncCollaboration(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDirectoryService/TWS_GetSyncsByDirectoryResults", ReplyAction="http://tempuri.org/IDirectoryService/TWS_GetSyncsByDirectoryResultsResponse")]
        DorsaLix.CResult<DorsaLix.CSyncResult> TWS_GetSyncsByDirectoryResults(string guidToken, string collaborationInfosGuid);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IDirectoryService/TWS_GetSyncsByDirectoryResults", ReplyAction="http://tempuri.org/IDirectoryService/TWS_GetSyncsByDirectoryResultsResponse")]
        System.IAsyncResult BeginTWS_GetSyncsByDirectoryResults(string guidToken, string collaborationInfosGuid, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult<DorsaLix.CSyncResult> EndTWS_GetSyncsByDirectoryResults(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDirectoryService/TWS_GetLastSyncsByDirectoryResults", ReplyAction="http://tempuri.org/IDirectoryService/TWS_GetLastSyncsByDirectoryResultsResponse")]
        DorsaLix.CResult<DorsaLix.CSyncResult> TWS_GetLastSyncsByDirectoryResults(string guidToken, string collaborationInfosGuid);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IDirectoryService/TWS_GetLastSyncsByDirectoryResults", ReplyAction="http://tempuri.org/IDirectoryService/TWS_GetLastSyncsByDirectoryResultsResponse")]
        System.IAsyncResult BeginTWS_GetLastSyncsByDirectoryResults(string guidToken, string collaborationInfosGuid, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult<DorsaLix.CSyncResult> EndTWS_GetLastSyncsByDirectoryResults(System.IAsyncResult result);
    }
}
