namespace ValtaLor {
    using System;
    using System.ServiceModel;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class DirectoryServiceClient : System.ServiceModel.ClientBase<IDirectoryService>, IDirectoryService {
        
        public DirectoryServiceClient() {
        }
        
        public DirectoryServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public DirectoryServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public DirectoryServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public DirectoryServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// -------------------------- SYNC --------------------------
        public DorsaLix.CResult SELDAREX_SyncDirectory(string guidDirectory) {
            return base.Channel.SELDAREX_SyncDirectory(guidDirectory);
        }
        
        public System.IAsyncResult BeginSELDAREX_SyncDirectory(string guidDirectory, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_SyncDirectory(guidDirectory, callback, asyncState);
        }
        
        public DorsaLix.CResult EndSELDAREX_SyncDirectory(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_SyncDirectory(result);
        }
        
        public DorsaLix.CResult SELDAREX_SyncDirectoryByUser(DorsaLix.CCollaborationInfos collaborationInfos) {
            return base.Channel.SELDAREX_SyncDirectoryByUser(collaborationInfos);
        }
        
        public System.IAsyncResult BeginSELDAREX_SyncDirectoryByUser(DorsaLix.CCollaborationInfos collaborationInfos, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_SyncDirectoryByUser(collaborationInfos, callback, asyncState);
        }
        
        public DorsaLix.CResult EndSELDAREX_SyncDirectoryByUser(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_SyncDirectoryByUser(result);
        }
        
        public DorsaLix.CSyncResult[] SELDAREX_GetSyncsResults() {
            return base.Channel.SELDAREX_GetSyncsResults();
        }
        
        public System.IAsyncResult BeginSELDAREX_GetSyncsResults(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_GetSyncsResults(callback, asyncState);
        }
        
        public DorsaLix.CSyncResult[] EndSELDAREX_GetSyncsResults(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_GetSyncsResults(result);
        }
        
        public DorsaLix.CSyncResult[] SELDAREX_GetSyncsByUserResults(DorsaLix.CCollaborationInfos collaborationInfos) {
            return base.Channel.SELDAREX_GetSyncsByUserResults(collaborationInfos);
        }
        
        public System.IAsyncResult BeginSELDAREX_GetSyncsByUserResults(DorsaLix.CCollaborationInfos collaborationInfos, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_GetSyncsByUserResults(collaborationInfos, callback, asyncState);
        }
        
        public DorsaLix.CSyncResult[] EndSELDAREX_GetSyncsByUserResults(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_GetSyncsByUserResults(result);
        }
        
        /// -------------------------- CONTACTS --------------------------
        public DorsaLix.CResult SELDAREX_ImportContacts(string guidDirectory, string guidUser, object[] contacts, bool isFirstCall, bool isLastCall) {
            return base.Channel.SELDAREX_ImportContacts(guidDirectory, guidUser, contacts, isFirstCall, isLastCall);
        }
        
        public System.IAsyncResult BeginSELDAREX_ImportContacts(string guidDirectory, string guidUser, object[] contacts, bool isFirstCall, bool isLastCall, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_ImportContacts(guidDirectory, guidUser, contacts, isFirstCall, isLastCall, callback, asyncState);
        }
        
        public DorsaLix.CResult EndSELDAREX_ImportContacts(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_ImportContacts(result);
        }
        
        public DorsaLix.CResult SELDAREX_ImportContactsOutlook(string guidUser, DorsaLix.CContactOutlook[] contacts, bool isFirstCall, bool isLastCall) {
            return base.Channel.SELDAREX_ImportContactsOutlook(guidUser, contacts, isFirstCall, isLastCall);
        }
        
        public System.IAsyncResult BeginSELDAREX_ImportContactsOutlook(string guidUser, DorsaLix.CContactOutlook[] contacts, bool isFirstCall, bool isLastCall, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_ImportContactsOutlook(guidUser, contacts, isFirstCall, isLastCall, callback, asyncState);
        }
        
        public DorsaLix.CResult EndSELDAREX_ImportContactsOutlook(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_ImportContactsOutlook(result);
        }
        
        public DorsaLix.CResult SELDAREX_IndexDirectory(string guidDirectory) {
            return base.Channel.SELDAREX_IndexDirectory(guidDirectory);
        }
        
        public System.IAsyncResult BeginSELDAREX_IndexDirectory(string guidDirectory, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_IndexDirectory(guidDirectory, callback, asyncState);
        }
        
        public DorsaLix.CResult EndSELDAREX_IndexDirectory(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_IndexDirectory(result);
        }
        
        public DorsaLix.CResult SELDAREX_IndexContact(string guidContact) {
            return base.Channel.SELDAREX_IndexContact(guidContact);
        }
        
        public System.IAsyncResult BeginSELDAREX_IndexContact(string guidContact, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_IndexContact(guidContact, callback, asyncState);
        }
        
        public DorsaLix.CResult EndSELDAREX_IndexContact(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_IndexContact(result);
        }
        
        /// -------------------------- DIRECTORY --------------------------
        public DorsaLix.CResult<DorsaLix.CSyncResult> SELDAREX_GetLastSyncCollaboration(DorsaLix.CCollaborationInfos collaborationInfos) {
            return base.Channel.SELDAREX_GetLastSyncCollaboration(collaborationInfos);
        }
        
        public System.IAsyncResult BeginSELDAREX_GetLastSyncCollaboration(DorsaLix.CCollaborationInfos collaborationInfos, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_GetLastSyncCollaboration(collaborationInfos, callback, asyncState);
        }
        
        public DorsaLix.CResult<DorsaLix.CSyncResult> EndSELDAREX_GetLastSyncCollaboration(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_GetLastSyncCollaboration(result);
        }
        
        public DorsaLix.CResult<DorsaLix.CSyncResult> SELDAREX_GetSyncsByDirectoryResults(string guidToken, string collaborationInfosGuid) {
            return base.Channel.SELDAREX_GetSyncsByDirectoryResults(guidToken, collaborationInfosGuid);
        }
        
        public System.IAsyncResult BeginSELDAREX_GetSyncsByDirectoryResults(string guidToken, string collaborationInfosGuid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_GetSyncsByDirectoryResults(guidToken, collaborationInfosGuid, callback, asyncState);
        }
        
        public DorsaLix.CResult<DorsaLix.CSyncResult> EndSELDAREX_GetSyncsByDirectoryResults(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_GetSyncsByDirectoryResults(result);
        }
        
        public DorsaLix.CResult<DorsaLix.CSyncResult> SELDAREX_GetLastSyncsByDirectoryResults(string guidToken, string collaborationInfosGuid) {
            return base.Channel.SELDAREX_GetLastSyncsByDirectoryResults(guidToken, collaborationInfosGuid);
        }
        
        public System.IAsyncResult BeginSELDAREX_GetLastSyncsByDirectoryResults(string guidToken, string collaborationInfosGuid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_GetLastSyncsByDirectoryResults(guidToken, collaborationInfosGuid, callback, asyncState);
        }
        
        public DorsaLix.CResult<DorsaLix.CSyncResult> EndSELDAREX_GetLastSyncsByDirectoryResults(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_GetLastSyncsByDirectoryResults(result);
        }
    }
}
