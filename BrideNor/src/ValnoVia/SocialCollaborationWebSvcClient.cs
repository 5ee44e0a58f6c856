namespace ValnoVia {
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class SocialCollaborationWebSvcClient : System.ServiceModel.ClientBase<ISocialCollaborationWebSvc>, ISocialCollaborationWebSvc {
        
        public SocialCollaborationWebSvcClient() {
        }
        
        public SocialCollaborationWebSvcClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public SocialCollaborationWebSvcClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SocialCollaborationWebSvcClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SocialCollaborationWebSvcClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public bool TWS_ConnectToSocialNetwork(string guidToken, string infoGuid, RaldaNo.ETWSState state, string status) {
            return base.Channel.TWS_ConnectToSocialNetwork(guidToken, infoGuid, state, status);
        }
        
        public System.Threading.Tasks.Task<bool> TWS_ConnectToSocialNetworkAsync(string guidToken, string infoGuid, RaldaNo.ETWSState state, string status) {
            return base.Channel.TWS_ConnectToSocialNetworkAsync(guidToken, infoGuid, state, status);
        }
        
        public void TWS_DisconnectFromSocialNetwork(string guidToken, string infoGuid) {
            base.Channel.TWS_DisconnectFromSocialNetwork(guidToken, infoGuid);
        }
        
        public System.Threading.Tasks.Task TWS_DisconnectFromSocialNetworkAsync(string guidToken, string infoGuid) {
            return base.Channel.TWS_DisconnectFromSocialNetworkAsync(guidToken, infoGuid);
        }
        
        public void TWS_StartSocialChat(string guidToken, string roomId, string rtmpUrl, string email) {
            base.Channel.TWS_StartSocialChat(guidToken, roomId, rtmpUrl, email);
        }
        
        public System.Threading.Tasks.Task TWS_StartSocialChatAsync(string guidToken, string roomId, string rtmpUrl, string email) {
            return base.Channel.TWS_StartSocialChatAsync(guidToken, roomId, rtmpUrl, email);
        }
        
        public void TWS_SetSocialPresence(string guidToken, RaldaNo.ETWSState state, string status) {
            base.Channel.TWS_SetSocialPresence(guidToken, state, status);
        }
        
        public System.Threading.Tasks.Task TWS_SetSocialPresenceAsync(string guidToken, RaldaNo.ETWSState state, string status) {
            return base.Channel.TWS_SetSocialPresenceAsync(guidToken, state, status);
        }
        
        public DorsaLix.CResult<DorsaLix.CDocument> TWS_SendSms(string guidToken, string guidContact, string documentGuid, string phoneNbr, string subject, string message, RaldaNo.EActionPublicStatus publicStatus) {
            return base.Channel.TWS_SendSms(guidToken, guidContact, documentGuid, phoneNbr, subject, message, publicStatus);
        }
        
        public System.Threading.Tasks.Task<DorsaLix.CResult<DorsaLix.CDocument>> TWS_SendSmsAsync(string guidToken, string guidContact, string documentGuid, string phoneNbr, string subject, string message, RaldaNo.EActionPublicStatus publicStatus) {
            return base.Channel.TWS_SendSmsAsync(guidToken, guidContact, documentGuid, phoneNbr, subject, message, publicStatus);
        }
        
        public void TWS_ReceiveSmsEagle(string apikey, string sender, string timestamp, string msgid, string text) {
            base.Channel.TWS_ReceiveSmsEagle(apikey, sender, timestamp, msgid, text);
        }
        
        public System.Threading.Tasks.Task TWS_ReceiveSmsEagleAsync(string apikey, string sender, string timestamp, string msgid, string text) {
            return base.Channel.TWS_ReceiveSmsEagleAsync(apikey, sender, timestamp, msgid, text);
        }
        
        public int TWS_SendSmsTest(string phoneNbr, string subject, string message) {
            return base.Channel.TWS_SendSmsTest(phoneNbr, subject, message);
        }

        public System.Threading.Tasks.Task<int> TWS_SendSmsTestAsync(string phoneNbr, string subject, string message) {
            return base.Channel.TWS_SendSmsTestAsync(phoneNbr, subject, message);
        }
        
        public DorsaLix.CDocument[] TWS_GetMyDocuments(string userGuid, string ownerGuid, int page, int lenght, string search) {
            return base.Channel.TWS_GetMyDocuments(userGuid, ownerGuid, page, lenght, search);
        }
        
        public System.Threading.Tasks.Task<DorsaLix.CDocument[]> TWS_GetMyDocumentsAsync(string userGuid, string ownerGuid, int page, int lenght, string search) {
            return base.Channel.TWS_GetMyDocumentsAsync(userGuid, ownerGuid, page, lenght, search);
        }
        
        public DorsaLix.CDocument[] GetMyDocumentsWithAcls(string userGuid, string personGuid, int page, int lenght, string search) {
            return base.Channel.GetMyDocumentsWithAcls(userGuid, personGuid, page, lenght, search);
        }
        
        public System.Threading.Tasks.Task<DorsaLix.CDocument[]> GetMyDocumentsWithAclsAsync(string userGuid, string personGuid, int page, int lenght, string search) {
            return base.Channel.GetMyDocumentsWithAclsAsync(userGuid, personGuid, page, lenght, search);
        }
        
        public DorsaLix.CDocument[] GetMyDocumentsByTypeWithAcls(string userGuid, string personGuid, int page, int lenght, RaldaNo.EActionType search) {
            return base.Channel.GetMyDocumentsByTypeWithAcls(userGuid, personGuid, page, lenght, search);
        }
        
        public System.Threading.Tasks.Task<DorsaLix.CDocument[]> GetMyDocumentsByTypeWithAclsAsync(string userGuid, string personGuid, int page, int lenght, RaldaNo.EActionType search) {
            return base.Channel.GetMyDocumentsByTypeWithAclsAsync(userGuid, personGuid, page, lenght, search);
        }
        
        public DorsaLix.CDocument[] GetPersonDocumentsWithAcls(string userGuid, string personGuid, int page, int lenght, string search) {
            return base.Channel.GetPersonDocumentsWithAcls(userGuid, personGuid, page, lenght, search);
        }

        public DorsaLix.CDocument[] GetMyPersonDocumentsWithAcls(string userGuid, string personGuid, int page, int lenght, string search)
        {
            return base.Channel.GetMyPersonDocumentsWithAcls(userGuid, personGuid, page, lenght, search);
        }

        public System.Threading.Tasks.Task<DorsaLix.CDocument[]> GetPersonDocumentsWithAclsAsync(string userGuid, string personGuid, int page, int lenght, string search) {
            return base.Channel.GetPersonDocumentsWithAclsAsync(userGuid, personGuid, page, lenght, search);
        }
        
        public DorsaLix.CDocument[] GetPersonDocumentsByTypeWithAcls(string userGuid, string personGuid, int page, int lenght, RaldaNo.EActionType search) {
            return base.Channel.GetPersonDocumentsByTypeWithAcls(userGuid, personGuid, page, lenght, search);
        }
        
        public System.Threading.Tasks.Task<DorsaLix.CDocument[]> GetPersonDocumentsByTypeWithAclsAsync(string userGuid, string personGuid, int page, int lenght, RaldaNo.EActionType search) {
            return base.Channel.GetPersonDocumentsByTypeWithAclsAsync(userGuid, personGuid, page, lenght, search);
        }
        
        public DorsaLix.CDocument TWS_ImportDocument(DorsaLix.CDocument document) {
            return base.Channel.TWS_ImportDocument(document);
        }
        
        public System.Threading.Tasks.Task<DorsaLix.CDocument> TWS_ImportDocumentAsync(DorsaLix.CDocument document) {
            return base.Channel.TWS_ImportDocumentAsync(document);
        }
        
        public DorsaLix.CDocument TWS_CreateDocument(string tokenGuid, string rootGuid, string subject, string text) {
            return base.Channel.TWS_CreateDocument(tokenGuid, rootGuid, subject, text);
        }
        
        public System.Threading.Tasks.Task<DorsaLix.CDocument> TWS_CreateDocumentAsync(string tokenGuid, string rootGuid, string subject, string text) {
            return base.Channel.TWS_CreateDocumentAsync(tokenGuid, rootGuid, subject, text);
        }

        public DorsaLix.CDocument TWS_CreateNewDocument(string userGuid, string personGuid, string rootGuid, RaldaNo.EActionType type, string subject, string text, string[] Acls)
        {
            return base.Channel.TWS_CreateNewDocument(userGuid, personGuid, rootGuid, type, subject, text, Acls);
        }

        public System.Threading.Tasks.Task<DorsaLix.CDocument> TWS_CreateNewDocumentAsync(string userGuid, string personGuid, string rootGuid, RaldaNo.EActionType type, string subject, string text, string[] Acls)
        {
            return base.Channel.TWS_CreateNewDocumentAsync(userGuid, personGuid, rootGuid, type, subject, text, Acls);
        }

        public string[] TWS_DeleteCallLog(string userGuid, RaldaNo.ECallLogType type)
        {
            return base.Channel.TWS_DeleteCallLog(userGuid, type);
        }

        public System.Threading.Tasks.Task<string[]> TWS_DeleteCallLogAsync(string userGuid, RaldaNo.ECallLogType type)
        {
            return base.Channel.TWS_DeleteCallLogAsync(userGuid, type);
        }
        
        public string TWS_DeleteDocument(string userGuid, string documentGuid) {
            return base.Channel.TWS_DeleteDocument(userGuid, documentGuid);
        }
        
        public System.Threading.Tasks.Task<string> TWS_DeleteDocumentAsync(string userGuid, string documentGuid) {
            return base.Channel.TWS_DeleteDocumentAsync(userGuid, documentGuid);
        }
        
        public string TWS_DeleteChildDocument(string userGuid, string documentGuid, string childDocumentGuid) {
            return base.Channel.TWS_DeleteChildDocument(userGuid, documentGuid, childDocumentGuid);
        }
        
        public System.Threading.Tasks.Task<string> TWS_DeleteChildDocumentAsync(string userGuid, string documentGuid, string childDocumentGuid) {
            return base.Channel.TWS_DeleteChildDocumentAsync(userGuid, documentGuid, childDocumentGuid);
        }
        
        public DorsaLix.CDocument TWS_GetDocument(string userGuid, string documentGuid) {
            return base.Channel.TWS_GetDocument(userGuid, documentGuid);
        }
        
        public System.Threading.Tasks.Task<DorsaLix.CDocument> TWS_GetDocumentAsync(string userGuid, string documentGuid) {
            return base.Channel.TWS_GetDocumentAsync(userGuid, documentGuid);
        }

        public string TWS_GetCurrentConversationIdByPersonGuids(string[] personGuids)
        {
            return base.Channel.TWS_GetCurrentConversationIdByPersonGuids(personGuids);
        }

        public System.Threading.Tasks.Task<string> TWS_GetCurrentConversationIdByPersonGuidsAsync(string[] personGuids)
        {           
            return base.Channel.TWS_GetCurrentConversationIdByPersonGuidsAsync(personGuids);
        }

        public DorsaLix.CResult<DorsaLix.CDocument> TWS_SaveDocument(DorsaLix.CDocument doc) {
            return base.Channel.TWS_SaveDocument(doc);
        }
        
        public System.Threading.Tasks.Task<DorsaLix.CResult<DorsaLix.CDocument>> TWS_SaveDocumentAsync(DorsaLix.CDocument doc) {
            return base.Channel.TWS_SaveDocumentAsync(doc);
        }

        public System.Threading.Tasks.Task<DorsaLix.CResult<DorsaLix.CRelationCall[]>> TWS_GetAllRelationsCalls()
        {
            return base.Channel.TWS_GetAllRelationsCalls();
        }
        
        public System.Threading.Tasks.Task<DorsaLix.CResult<string>> TWS_SaveRelationCall(DorsaLix.CRelationCall relationCall)
        {
            return base.Channel.TWS_SaveRelationCall(relationCall);
        }
    }
}
