namespace ValnoVia {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ValnoVia.ISocialCollaborationWebSvc")]
    public interface ISocialCollaborationWebSvc {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_ConnectToSocialNetwork", ReplyAction="http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_ConnectToSocialNetworkResponse")]
        bool SELDAREX_ConnectToSocialNetwork(string guidToken, string infoGuid, RaldaNo.ETWSState state, string status);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_ConnectToSocialNetwork", ReplyAction="http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_ConnectToSocialNetworkResponse")]
        System.Threading.Tasks.Task<bool> SELDAREX_ConnectToSocialNetworkAsync(string guidToken, string infoGuid, RaldaNo.ETWSState state, string status);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_DisconnectFromSocialNetwork", ReplyAction="http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_DisconnectFromSocialNetworkResponse")]
        void SELDAREX_DisconnectFromSocialNetwork(string guidToken, string infoGuid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_DisconnectFromSocialNetwork", ReplyAction="http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_DisconnectFromSocialNetworkResponse")]
        System.Threading.Tasks.Task SELDAREX_DisconnectFromSocialNetworkAsync(string guidToken, string infoGuid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_StartSocialChat", ReplyAction="http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_StartSocialChatResponse")]
        void SELDAREX_StartSocialChat(string guidToken, string roomId, string rtmpUrl, string email);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_StartSocialChat", ReplyAction="http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_StartSocialChatResponse")]
        System.Threading.Tasks.Task SELDAREX_StartSocialChatAsync(string guidToken, string roomId, string rtmpUrl, string email);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_SetSocialPresence", ReplyAction="http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_SetSocialPresenceResponse")]
        void SELDAREX_SetSocialPresence(string guidToken, RaldaNo.ETWSState state, string status);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_SetSocialPresence", ReplyAction="http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_SetSocialPresenceResponse")]
        System.Threading.Tasks.Task SELDAREX_SetSocialPresenceAsync(string guidToken, RaldaNo.ETWSState state, string status);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_SendSms", ReplyAction="http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_SendSmsResponse")]
        DorsaLix.CResult<DorsaLix.CDocument> SELDAREX_SendSms(string guidToken, string guidContact, string documentGuid, string phoneNbr, string subject, string message, RaldaNo.EActionPublicStatus publicStatus);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_SendSms", ReplyAction="http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_SendSmsResponse")]
        System.Threading.Tasks.Task<DorsaLix.CResult<DorsaLix.CDocument>> SELDAREX_SendSmsAsync(string guidToken, string guidContact, string documentGuid, string phoneNbr, string subject, string message, RaldaNo.EActionPublicStatus publicStatus);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_ReceiveSmsEagle", ReplyAction="http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_ReceiveSmsEagleResponse")]
        void SELDAREX_ReceiveSmsEagle(string apikey, string sender, string timestamp, string msgid, string text);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_ReceiveSmsEagle", ReplyAction="http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_ReceiveSmsEagleResponse")]
        System.Threading.Tasks.Task SELDAREX_ReceiveSmsEagleAsync(string apikey, string sender, string timestamp, string msgid, string text);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_SendSmsTest", ReplyAction="http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_SendSmsTestResponse")]
        int SELDAREX_SendSmsTest(string phoneNbr, string subject, string message);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_SendSmsTest", ReplyAction="http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_SendSmsTestResponse")]
        System.Threading.Tasks.Task<int> SELDAREX_SendSmsTestAsync(string phoneNbr, string subject, string message);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_GetMyDocuments", ReplyAction="http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_GetMyDocumentsResponse")]
        DorsaLix.CDocument[] SELDAREX_GetMyDocuments(string userGuid, string ownerGuid, int page, int lenght, string search);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_GetMyDocuments", ReplyAction="http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_GetMyDocumentsResponse")]
        System.Threading.Tasks.Task<DorsaLix.CDocument[]> SELDAREX_GetMyDocumentsAsync(string userGuid, string ownerGuid, int page, int lenght, string search);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISocialCollaborationWebSvc/GetMyDocumentsWithAcls", ReplyAction="http://tempuri.org/ISocialCollaborationWebSvc/GetMyDocumentsWithAclsResponse")]
        DorsaLix.CDocument[] GetMyDocumentsWithAcls(string userGuid, string personGuid, int page, int lenght, string search);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISocialCollaborationWebSvc/GetMyDocumentsWithAcls", ReplyAction="http://tempuri.org/ISocialCollaborationWebSvc/GetMyDocumentsWithAclsResponse")]
        System.Threading.Tasks.Task<DorsaLix.CDocument[]> GetMyDocumentsWithAclsAsync(string userGuid, string personGuid, int page, int lenght, string search);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISocialCollaborationWebSvc/GetMyDocumentsByTypeWithAcls", ReplyAction="http://tempuri.org/ISocialCollaborationWebSvc/GetMyDocumentsByTypeWithAclsResponse")]
        DorsaLix.CDocument[] GetMyDocumentsByTypeWithAcls(string userGuid, string personGuid, int page, int lenght, RaldaNo.EActionType search);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISocialCollaborationWebSvc/GetMyDocumentsByTypeWithAcls", ReplyAction="http://tempuri.org/ISocialCollaborationWebSvc/GetMyDocumentsByTypeWithAclsResponse")]
        System.Threading.Tasks.Task<DorsaLix.CDocument[]> GetMyDocumentsByTypeWithAclsAsync(string userGuid, string personGuid, int page, int lenght, RaldaNo.EActionType search);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISocialCollaborationWebSvc/GetPersonDocumentsWithAcls", ReplyAction="http://tempuri.org/ISocialCollaborationWebSvc/GetPersonDocumentsWithAclsResponse")]
        DorsaLix.CDocument[] GetPersonDocumentsWithAcls(string userGuid, string personGuid, int page, int lenght, string search);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISocialCollaborationWebSvc/GetMyPersonDocumentsWithAcls", ReplyAction="http://tempuri.org/ISocialCollaborationWebSvc/GetMyPersonDocumentsWithAclsResponse")]
        DorsaLix.CDocument[] GetMyPersonDocumentsWithAcls(string userGuid, string personGuid, int page, int lenght, string search);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISocialCollaborationWebSvc/GetPersonDocumentsWithAcls", ReplyAction="http://tempuri.org/ISocialCollaborationWebSvc/GetPersonDocumentsWithAclsResponse")]
        System.Threading.Tasks.Task<DorsaLix.CDocument[]> GetPersonDocumentsWithAclsAsync(string userGuid, string personGuid, int page, int lenght, string search);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISocialCollaborationWebSvc/GetPersonDocumentsByTypeWithAcls", ReplyAction="http://tempuri.org/ISocialCollaborationWebSvc/GetPersonDocumentsByTypeWithAclsResponse")]
        DorsaLix.CDocument[] GetPersonDocumentsByTypeWithAcls(string userGuid, string personGuid, int page, int lenght, RaldaNo.EActionType search);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISocialCollaborationWebSvc/GetPersonDocumentsByTypeWithAcls", ReplyAction="http://tempuri.org/ISocialCollaborationWebSvc/GetPersonDocumentsByTypeWithAclsResponse")]
        System.Threading.Tasks.Task<DorsaLix.CDocument[]> GetPersonDocumentsByTypeWithAclsAsync(string userGuid, string personGuid, int page, int lenght, RaldaNo.EActionType search);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_ImportDocument", ReplyAction="http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_ImportDocumentResponse")]
        DorsaLix.CDocument SELDAREX_ImportDocument(DorsaLix.CDocument document);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_ImportDocument", ReplyAction="http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_ImportDocumentResponse")]
        System.Threading.Tasks.Task<DorsaLix.CDocument> SELDAREX_ImportDocumentAsync(DorsaLix.CDocument document);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_CreateDocument", ReplyAction="http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_CreateDocumentResponse")]
        DorsaLix.CDocument SELDAREX_CreateDocument(string tokenGuid, string rootGuid, string subject, string text);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_CreateDocument", ReplyAction="http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_CreateDocumentResponse")]
        System.Threading.Tasks.Task<DorsaLix.CDocument> SELDAREX_CreateDocumentAsync(string tokenGuid, string rootGuid, string subject, string text);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_CreateNewDocument", ReplyAction="http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_CreateNewDocumentResponse")]
        DorsaLix.CDocument SELDAREX_CreateNewDocument(string userGuid, string personGuid, string rootGuid, RaldaNo.EActionType type, string subject, string text, string[] Acls);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_CreateNewDocument", ReplyAction="http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_CreateNewDocumentResponse")]
        System.Threading.Tasks.Task<DorsaLix.CDocument> SELDAREX_CreateNewDocumentAsync(string userGuid, string personGuid, string rootGuid, RaldaNo.EActionType type, string subject, string text, string[] Acls);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_DeleteCallLog", ReplyAction="http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_DeleteCallLogResponse")]
        string[] SELDAREX_DeleteCallLog(string userGuid, RaldaNo.ECallLogType type);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_DeleteCallLog", ReplyAction="http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_DeleteCallLogResponse")]
        System.Threading.Tasks.Task<string[]> SELDAREX_DeleteCallLogAsync(string userGuid, RaldaNo.ECallLogType type);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_DeleteDocument", ReplyAction="http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_DeleteDocumentResponse")]
        string SELDAREX_DeleteDocument(string userGuid, string documentGuid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_DeleteDocument", ReplyAction="http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_DeleteDocumentResponse")]
        System.Threading.Tasks.Task<string> SELDAREX_DeleteDocumentAsync(string userGuid, string documentGuid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_DeleteChildDocument", ReplyAction="http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_DeleteChildDocumentResponse")]
        string SELDAREX_DeleteChildDocument(string userGuid, string documentGuid, string childDocumentGuid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_DeleteChildDocument", ReplyAction="http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_DeleteChildDocumentResponse")]
        System.Threading.Tasks.Task<string> SELDAREX_DeleteChildDocumentAsync(string userGuid, string documentGuid, string childDocumentGuid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_GetDocument", ReplyAction="http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_GetDocumentResponse")]
        DorsaLix.CDocument SELDAREX_GetDocument(string userGuid, string documentGuid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_GetDocument", ReplyAction="http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_GetDocumentResponse")]
        System.Threading.Tasks.Task<DorsaLix.CDocument> SELDAREX_GetDocumentAsync(string userGuid, string documentGuid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_GetCurrentConversationIdByPersonGuids", ReplyAction="http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_GetCurrentConversationIdByPersonGuidsResponse")]
        string SELDAREX_GetCurrentConversationIdByPersonGuids(string[] personGuids);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_GetCurrentConversationIdByPersonGuids", ReplyAction="http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_GetCurrentConversationIdByPersonGuidsResponse")]
        System.Threading.Tasks.Task<string> SELDAREX_GetCurrentConversationIdByPersonGuidsAsync(string[] personGuids);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_SaveDocument", ReplyAction="http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_SaveDocumentResponse")]
        DorsaLix.CResult<DorsaLix.CDocument> SELDAREX_SaveDocument(DorsaLix.CDocument doc);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_SaveDocument", ReplyAction="http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_SaveDocumentResponse")]
        System.Threading.Tasks.Task<DorsaLix.CResult<DorsaLix.CDocument>> SELDAREX_SaveDocumentAsync(DorsaLix.CDocument doc);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_GetAllRelationsCalls", ReplyAction="http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_GetAllRelationsCallsResponse")]
        System.Threading.Tasks.Task<DorsaLix.CResult<DorsaLix.CRelationCall[]>> SELDAREX_GetAllRelationsCalls();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_SaveRelationCall", ReplyAction="http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_SaveRelationCallResponse")]
        System.Threading.Tasks.Task<DorsaLix.CResult<string>> SELDAREX_SaveRelationCall(DorsaLix.CRelationCall relationCall);
    }
}
