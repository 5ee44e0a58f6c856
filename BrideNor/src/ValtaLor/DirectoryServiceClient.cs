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
        public DorsaLix.CResult TWS_SyncDirectory(string guidDirectory) {
            return base.Channel.TWS_SyncDirectory(guidDirectory);
        }
        
        public System.IAsyncResult BeginTWS_SyncDirectory(string guidDirectory, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SyncDirectory(guidDirectory, callback, asyncState);
        }
        
        public DorsaLix.CResult EndTWS_SyncDirectory(System.IAsyncResult result) {
            return base.Channel.EndTWS_SyncDirectory(result);
        }
        
        public DorsaLix.CResult TWS_SyncDirectoryByUser(DorsaLix.CCollaborationInfos collaborationInfos) {
            return base.Channel.TWS_SyncDirectoryByUser(collaborationInfos);
        }
        
        public System.IAsyncResult BeginTWS_SyncDirectoryByUser(DorsaLix.CCollaborationInfos collaborationInfos, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SyncDirectoryByUser(collaborationInfos, callback, asyncState);
        }
        
        public DorsaLix.CResult EndTWS_SyncDirectoryByUser(System.IAsyncResult result) {
            return base.Channel.EndTWS_SyncDirectoryByUser(result);
        }
        
        public DorsaLix.CSyncResult[] TWS_GetSyncsResults() {
            return base.Channel.TWS_GetSyncsResults();
        }
        
        public System.IAsyncResult BeginTWS_GetSyncsResults(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetSyncsResults(callback, asyncState);
        }
        
        public DorsaLix.CSyncResult[] EndTWS_GetSyncsResults(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetSyncsResults(result);
        }
        
        public DorsaLix.CSyncResult[] TWS_GetSyncsByUserResults(DorsaLix.CCollaborationInfos collaborationInfos) {
            return base.Channel.TWS_GetSyncsByUserResults(collaborationInfos);
        }
        
        public System.IAsyncResult BeginTWS_GetSyncsByUserResults(DorsaLix.CCollaborationInfos collaborationInfos, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetSyncsByUserResults(collaborationInfos, callback, asyncState);
        }
        
        public DorsaLix.CSyncResult[] EndTWS_GetSyncsByUserResults(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetSyncsByUserResults(result);
        }
        
        /// -------------------------- CONTACTS --------------------------
        public DorsaLix.CResult TWS_ImportContacts(string guidDirectory, string guidUser, object[] contacts, bool isFirstCall, bool isLastCall) {
            return base.Channel.TWS_ImportContacts(guidDirectory, guidUser, contacts, isFirstCall, isLastCall);
        }
        
        public System.IAsyncResult BeginTWS_ImportContacts(string guidDirectory, string guidUser, object[] contacts, bool isFirstCall, bool isLastCall, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_ImportContacts(guidDirectory, guidUser, contacts, isFirstCall, isLastCall, callback, asyncState);
        }
        
        public DorsaLix.CResult EndTWS_ImportContacts(System.IAsyncResult result) {
            return base.Channel.EndTWS_ImportContacts(result);
        }
        
        public DorsaLix.CResult TWS_ImportContactsOutlook(string guidUser, DorsaLix.CContactOutlook[] contacts, bool isFirstCall, bool isLastCall) {
            return base.Channel.TWS_ImportContactsOutlook(guidUser, contacts, isFirstCall, isLastCall);
        }
        
        public System.IAsyncResult BeginTWS_ImportContactsOutlook(string guidUser, DorsaLix.CContactOutlook[] contacts, bool isFirstCall, bool isLastCall, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_ImportContactsOutlook(guidUser, contacts, isFirstCall, isLastCall, callback, asyncState);
        }
        
        public DorsaLix.CResult EndTWS_ImportContactsOutlook(System.IAsyncResult result) {
            return base.Channel.EndTWS_ImportContactsOutlook(result);
        }
        
        public DorsaLix.CResult TWS_IndexDirectory(string guidDirectory) {
            return base.Channel.TWS_IndexDirectory(guidDirectory);
        }
        
        public System.IAsyncResult BeginTWS_IndexDirectory(string guidDirectory, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_IndexDirectory(guidDirectory, callback, asyncState);
        }
        
        public DorsaLix.CResult EndTWS_IndexDirectory(System.IAsyncResult result) {
            return base.Channel.EndTWS_IndexDirectory(result);
        }
        
        public DorsaLix.CResult TWS_IndexContact(string guidContact) {
            return base.Channel.TWS_IndexContact(guidContact);
        }
        
        public System.IAsyncResult BeginTWS_IndexContact(string guidContact, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_IndexContact(guidContact, callback, asyncState);
        }
        
        public DorsaLix.CResult EndTWS_IndexContact(System.IAsyncResult result) {
            return base.Channel.EndTWS_IndexContact(result);
        }
        
        /// -------------------------- DIRECTORY --------------------------
        public DorsaLix.CResult<DorsaLix.CSyncResult> TWS_GetLastSyncCollaboration(DorsaLix.CCollaborationInfos collaborationInfos) {
            return base.Channel.TWS_GetLastSyncCollaboration(collaborationInfos);
        }
        
        public System.IAsyncResult BeginTWS_GetLastSyncCollaboration(DorsaLix.CCollaborationInfos collaborationInfos, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetLastSyncCollaboration(collaborationInfos, callback, asyncState);
        }
        
        public DorsaLix.CResult<DorsaLix.CSyncResult> EndTWS_GetLastSyncCollaboration(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetLastSyncCollaboration(result);
        }
        
        public DorsaLix.CResult<DorsaLix.CSyncResult> TWS_GetSyncsByDirectoryResults(string guidToken, string collaborationInfosGuid) {
            return base.Channel.TWS_GetSyncsByDirectoryResults(guidToken, collaborationInfosGuid);
        }
        
        public System.IAsyncResult BeginTWS_GetSyncsByDirectoryResults(string guidToken, string collaborationInfosGuid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetSyncsByDirectoryResults(guidToken, collaborationInfosGuid, callback, asyncState);
        }
        
        public DorsaLix.CResult<DorsaLix.CSyncResult> EndTWS_GetSyncsByDirectoryResults(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetSyncsByDirectoryResults(result);
        }
        
        public DorsaLix.CResult<DorsaLix.CSyncResult> TWS_GetLastSyncsByDirectoryResults(string guidToken, string collaborationInfosGuid) {
            return base.Channel.TWS_GetLastSyncsByDirectoryResults(guidToken, collaborationInfosGuid);
        }
        
        public System.IAsyncResult BeginTWS_GetLastSyncsByDirectoryResults(string guidToken, string collaborationInfosGuid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetLastSyncsByDirectoryResults(guidToken, collaborationInfosGuid, callback, asyncState);
        }
        
        public DorsaLix.CResult<DorsaLix.CSyncResult> EndTWS_GetLastSyncsByDirectoryResults(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetLastSyncsByDirectoryResults(result);
        }
    }
}
