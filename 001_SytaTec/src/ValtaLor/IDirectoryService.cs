namespace ValtaLor {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ValtaLor.IDirectoryService")]
    public interface IDirectoryService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDirectoryService/SELDAREX_SyncDirectory", ReplyAction="http://tempuri.org/IDirectoryService/SELDAREX_SyncDirectoryResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CSyncResult>))]
        DorsaLix.CResult SELDAREX_SyncDirectory(string guidDirectory);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IDirectoryService/SELDAREX_SyncDirectory", ReplyAction="http://tempuri.org/IDirectoryService/SELDAREX_SyncDirectoryResponse")]
        System.IAsyncResult BeginSELDAREX_SyncDirectory(string guidDirectory, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult EndSELDAREX_SyncDirectory(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDirectoryService/SELDAREX_SyncDirectoryByUser", ReplyAction="http://tempuri.org/IDirectoryService/SELDAREX_SyncDirectoryByUserResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CSyncResult>))]
        DorsaLix.CResult SELDAREX_SyncDirectoryByUser(DorsaLix.CCollaborationInfos collaborationInfos);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IDirectoryService/SELDAREX_SyncDirectoryByUser", ReplyAction="http://tempuri.org/IDirectoryService/SELDAREX_SyncDirectoryByUserResponse")]
        System.IAsyncResult BeginSELDAREX_SyncDirectoryByUser(DorsaLix.CCollaborationInfos collaborationInfos, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult EndSELDAREX_SyncDirectoryByUser(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDirectoryService/SELDAREX_GetSyncsResults", ReplyAction="http://tempuri.org/IDirectoryService/SELDAREX_GetSyncsResultsResponse")]
        DorsaLix.CSyncResult[] SELDAREX_GetSyncsResults();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IDirectoryService/SELDAREX_GetSyncsResults", ReplyAction="http://tempuri.org/IDirectoryService/SELDAREX_GetSyncsResultsResponse")]
        System.IAsyncResult BeginSELDAREX_GetSyncsResults(System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CSyncResult[] EndSELDAREX_GetSyncsResults(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDirectoryService/SELDAREX_GetSyncsByUserResults", ReplyAction="http://tempuri.org/IDirectoryService/SELDAREX_GetSyncsByUserResultsResponse")]
        DorsaLix.CSyncResult[] SELDAREX_GetSyncsByUserResults(DorsaLix.CCollaborationInfos collaborationInfos);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IDirectoryService/SELDAREX_GetSyncsByUserResults", ReplyAction="http://tempuri.org/IDirectoryService/SELDAREX_GetSyncsByUserResultsResponse")]
        System.IAsyncResult BeginSELDAREX_GetSyncsByUserResults(DorsaLix.CCollaborationInfos collaborationInfos, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CSyncResult[] EndSELDAREX_GetSyncsByUserResults(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDirectoryService/SELDAREX_ImportContacts", ReplyAction="http://tempuri.org/IDirectoryService/SELDAREX_ImportContactsResponse")]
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
        DorsaLix.CResult SELDAREX_ImportContacts(string guidDirectory, string guidUser, object[] contacts, bool isFirstCall, bool isLastCall);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IDirectoryService/SELDAREX_ImportContacts", ReplyAction="http://tempuri.org/IDirectoryService/SELDAREX_ImportContactsResponse")]
        System.IAsyncResult BeginSELDAREX_ImportContacts(string guidDirectory, string guidUser, object[] contacts, bool isFirstCall, bool isLastCall, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult EndSELDAREX_ImportContacts(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDirectoryService/SELDAREX_ImportContactsOutlook", ReplyAction="http://tempuri.org/IDirectoryService/SELDAREX_ImportContactsOutlookResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CSyncResult>))]
        DorsaLix.CResult SELDAREX_ImportContactsOutlook(string guidUser, DorsaLix.CContactOutlook[] contacts, bool isFirstCall, bool isLastCall);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IDirectoryService/SELDAREX_ImportContactsOutlook", ReplyAction="http://tempuri.org/IDirectoryService/SELDAREX_ImportContactsOutlookResponse")]
        System.IAsyncResult BeginSELDAREX_ImportContactsOutlook(string guidUser, DorsaLix.CContactOutlook[] contacts, bool isFirstCall, bool isLastCall, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult EndSELDAREX_ImportContactsOutlook(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDirectoryService/SELDAREX_IndexDirectory", ReplyAction="http://tempuri.org/IDirectoryService/SELDAREX_IndexDirectoryResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CSyncResult>))]
        DorsaLix.CResult SELDAREX_IndexDirectory(string guidDirectory);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IDirectoryService/SELDAREX_IndexDirectory", ReplyAction="http://tempuri.org/IDirectoryService/SELDAREX_IndexDirectoryResponse")]
        System.IAsyncResult BeginSELDAREX_IndexDirectory(string guidDirectory, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult EndSELDAREX_IndexDirectory(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDirectoryService/SELDAREX_IndexContact", ReplyAction="http://tempuri.org/IDirectoryService/SELDAREX_IndexContactResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CSyncResult>))]
        DorsaLix.CResult SELDAREX_IndexContact(string guidContact);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IDirectoryService/SELDAREX_IndexContact", ReplyAction="http://tempuri.org/IDirectoryService/SELDAREX_IndexContactResponse")]
        System.IAsyncResult BeginSELDAREX_IndexContact(string guidContact, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult EndSELDAREX_IndexContact(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDirectoryService/SELDAREX_GetLastSyncCollaboration", ReplyAction="http://tempuri.org/IDirectoryService/SELDAREX_GetLastSyncCollaborationResponse")]
        DorsaLix.CResult<DorsaLix.CSyncResult> SELDAREX_GetLastSyncCollaboration(DorsaLix.CCollaborationInfos collaborationInfos);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IDirectoryService/SELDAREX_GetLastSyncCollaboration", ReplyAction="http://tempuri.org/IDirectoryService/SELDAREX_GetLastSyncCollaborationResponse")]
        System.IAsyncResult BeginSELDAREX_GetLastSyncCollaboration(DorsaLix.CCollaborationInfos collaborationInfos, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult<DorsaLix.CSyncResult> EndSELDAREX_GetLastSyncCollaboration(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDirectoryService/SELDAREX_GetSyncsByDirectoryResults", ReplyAction="http://tempuri.org/IDirectoryService/SELDAREX_GetSyncsByDirectoryResultsResponse")]
        DorsaLix.CResult<DorsaLix.CSyncResult> SELDAREX_GetSyncsByDirectoryResults(string guidToken, string collaborationInfosGuid);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IDirectoryService/SELDAREX_GetSyncsByDirectoryResults", ReplyAction="http://tempuri.org/IDirectoryService/SELDAREX_GetSyncsByDirectoryResultsResponse")]
        System.IAsyncResult BeginSELDAREX_GetSyncsByDirectoryResults(string guidToken, string collaborationInfosGuid, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult<DorsaLix.CSyncResult> EndSELDAREX_GetSyncsByDirectoryResults(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDirectoryService/SELDAREX_GetLastSyncsByDirectoryResults", ReplyAction="http://tempuri.org/IDirectoryService/SELDAREX_GetLastSyncsByDirectoryResultsResponse")]
        DorsaLix.CResult<DorsaLix.CSyncResult> SELDAREX_GetLastSyncsByDirectoryResults(string guidToken, string collaborationInfosGuid);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IDirectoryService/SELDAREX_GetLastSyncsByDirectoryResults", ReplyAction="http://tempuri.org/IDirectoryService/SELDAREX_GetLastSyncsByDirectoryResultsResponse")]
        System.IAsyncResult BeginSELDAREX_GetLastSyncsByDirectoryResults(string guidToken, string collaborationInfosGuid, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult<DorsaLix.CSyncResult> EndSELDAREX_GetLastSyncsByDirectoryResults(System.IAsyncResult result);
    }
}
