namespace ValnoVia {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ValnoVia.ISocialCollaborationWebSvc")]
    public interface ISocialCollaborationWebSvc {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISocialCollaborationWebSvc/TWS_ConnectToSocialNetwork", ReplyAction="http://tempuri.org/ISocialCollaborationWebSvc/TWS_ConnectToSocialNetworkResponse")]
        bool TWS_ConnectToSocialNetwork(string guidToken, string infoGuid, RaldaNo.ETWSState state, string status);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISocialCollaborationWebSvc/TWS_ConnectToSocialNetwork", ReplyAction="http://tempuri.org/ISocialCollaborationWebSvc/TWS_ConnectToSocialNetworkResponse")]
        System.Threading.Tasks.Task<bool> TWS_ConnectToSocialNetworkAsync(string guidToken, string infoGuid, RaldaNo.ETWSState state, string status);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISocialCollaborationWebSvc/TWS_DisconnectFromSocialNetwork", ReplyAction="http://tempuri.org/ISocialCollaborationWebSvc/TWS_DisconnectFromSocialNetworkResponse")]
        void TWS_DisconnectFromSocialNetwork(string guidToken, string infoGuid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISocialCollaborationWebSvc/TWS_DisconnectFromSocialNetwork", ReplyAction="http://tempuri.org/ISocialCollaborationWebSvc/TWS_DisconnectFromSocialNetworkResponse")]
        System.Threading.Tasks.Task TWS_DisconnectFromSocialNetworkAsync(string guidToken, string infoGuid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISocialCollaborationWebSvc/TWS_StartSocialChat", ReplyAction="http://tempuri.org/ISocialCollaborationWebSvc/TWS_StartSocialChatResponse")]
        void TWS_StartSocialChat(string guidToken, string roomId, string rtmpUrl, string email);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISocialCollaborationWebSvc/TWS_StartSocialChat", ReplyAction="http://tempuri.org/ISocialCollaborationWebSvc/TWS_StartSocialChatResponse")]
        System.Threading.Tasks.Task TWS_StartSocialChatAsync(string guidToken, string roomId, string rtmpUrl, string email);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISocialCollaborationWebSvc/TWS_SetSocialPresence", ReplyAction="http://tempuri.org/ISocialCollaborationWebSvc/TWS_SetSocialPresenceResponse")]
        void TWS_SetSocialPresence(string guidToken, RaldaNo.ETWSState state, string status);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISocialCollaborationWebSvc/TWS_SetSocialPresence", ReplyAction="http://tempuri.org/ISocialCollaborationWebSvc/TWS_SetSocialPresenceResponse")]
        System.Threading.Tasks.Task TWS_SetSocialPresenceAsync(string guidToken, RaldaNo.ETWSState state, string status);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISocialCollaborationWebSvc/TWS_SendSms", ReplyAction="http://tempuri.org/ISocialCollaborationWebSvc/TWS_SendSmsResponse")]
        DorsaLix.CResult<DorsaLix.CDocument> TWS_SendSms(string guidToken, string guidContact, string documentGuid, string phoneNbr, string subject, string message, RaldaNo.EActionPublicStatus publicStatus);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISocialCollaborationWebSvc/TWS_SendSms", ReplyAction="http://tempuri.org/ISocialCollaborationWebSvc/TWS_SendSmsResponse")]
        System.Threading.Tasks.Task<DorsaLix.CResult<DorsaLix.CDocument>> TWS_SendSmsAsync(string guidToken, string guidContact, string documentGuid, string phoneNbr, string subject, string message, RaldaNo.EActionPublicStatus publicStatus);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISocialCollaborationWebSvc/TWS_ReceiveSmsEagle", ReplyAction="http://tempuri.org/ISocialCollaborationWebSvc/TWS_ReceiveSmsEagleResponse")]
        void TWS_ReceiveSmsEagle(string apikey, string sender, string timestamp, string msgid, string text);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISocialCollaborationWebSvc/TWS_ReceiveSmsEagle", ReplyAction="http://tempuri.org/ISocialCollaborationWebSvc/TWS_ReceiveSmsEagleResponse")]
        System.Threading.Tasks.Task TWS_ReceiveSmsEagleAsync(string apikey, string sender, string timestamp, string msgid, string text);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISocialCollaborationWebSvc/TWS_SendSmsTest", ReplyAction="http://tempuri.org/ISocialCollaborationWebSvc/TWS_SendSmsTestResponse")]
        int TWS_SendSmsTest(string phoneNbr, string subject, string message);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISocialCollaborationWebSvc/TWS_SendSmsTest", ReplyAction="http://tempuri.org/ISocialCollaborationWebSvc/TWS_SendSmsTestResponse")]
        System.Threading.Tasks.Task<int> TWS_SendSmsTestAsync(string phoneNbr, string subject, string message);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISocialCollaborationWebSvc/TWS_GetMyDocuments", ReplyAction="http://tempuri.org/ISocialCollaborationWebSvc/TWS_GetMyDocumentsResponse")]
        DorsaLix.CDocument[] TWS_GetMyDocuments(string userGuid, string ownerGuid, int page, int lenght, string search);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISocialCollaborationWebSvc/TWS_GetMyDocuments", ReplyAction="http://tempuri.org/ISocialCollaborationWebSvc/TWS_GetMyDocumentsResponse")]
        System.Threading.Tasks.Task<DorsaLix.CDocument[]> TWS_GetMyDocumentsAsync(string userGuid, string ownerGuid, int page, int lenght, string search);
        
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
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISocialCollaborationWebSvc/TWS_ImportDocument", ReplyAction="http://tempuri.org/ISocialCollaborationWebSvc/TWS_ImportDocumentResponse")]
        DorsaLix.CDocument TWS_ImportDocument(DorsaLix.CDocument document);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISocialCollaborationWebSvc/TWS_ImportDocument", ReplyAction="http://tempuri.org/ISocialCollaborationWebSvc/TWS_ImportDocumentResponse")]
        System.Threading.Tasks.Task<DorsaLix.CDocument> TWS_ImportDocumentAsync(DorsaLix.CDocument document);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISocialCollaborationWebSvc/TWS_CreateDocument", ReplyAction="http://tempuri.org/ISocialCollaborationWebSvc/TWS_CreateDocumentResponse")]
        DorsaLix.CDocument TWS_CreateDocument(string tokenGuid, string rootGuid, string subject, string text);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISocialCollaborationWebSvc/TWS_CreateDocument", ReplyAction="http://tempuri.org/ISocialCollaborationWebSvc/TWS_CreateDocumentResponse")]
        System.Threading.Tasks.Task<DorsaLix.CDocument> TWS_CreateDocumentAsync(string tokenGuid, string rootGuid, string subject, string text);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISocialCollaborationWebSvc/TWS_CreateNewDocument", ReplyAction="http://tempuri.org/ISocialCollaborationWebSvc/TWS_CreateNewDocumentResponse")]
        DorsaLix.CDocument TWS_CreateNewDocument(string userGuid, string personGuid, string rootGuid, RaldaNo.EActionType type, string subject, string text, string[] Acls);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISocialCollaborationWebSvc/TWS_CreateNewDocument", ReplyAction="http://tempuri.org/ISocialCollaborationWebSvc/TWS_CreateNewDocumentResponse")]
        System.Threading.Tasks.Task<DorsaLix.CDocument> TWS_CreateNewDocumentAsync(string userGuid, string personGuid, string rootGuid, RaldaNo.EActionType type, string subject, string text, string[] Acls);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISocialCollaborationWebSvc/TWS_DeleteCallLog", ReplyAction="http://tempuri.org/ISocialCollaborationWebSvc/TWS_DeleteCallLogResponse")]
        string[] TWS_DeleteCallLog(string userGuid, RaldaNo.ECallLogType type);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISocialCollaborationWebSvc/TWS_DeleteCallLog", ReplyAction="http://tempuri.org/ISocialCollaborationWebSvc/TWS_DeleteCallLogResponse")]
        System.Threading.Tasks.Task<string[]> TWS_DeleteCallLogAsync(string userGuid, RaldaNo.ECallLogType type);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISocialCollaborationWebSvc/TWS_DeleteDocument", ReplyAction="http://tempuri.org/ISocialCollaborationWebSvc/TWS_DeleteDocumentResponse")]
        string TWS_DeleteDocument(string userGuid, string documentGuid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISocialCollaborationWebSvc/TWS_DeleteDocument", ReplyAction="http://tempuri.org/ISocialCollaborationWebSvc/TWS_DeleteDocumentResponse")]
        System.Threading.Tasks.Task<string> TWS_DeleteDocumentAsync(string userGuid, string documentGuid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISocialCollaborationWebSvc/TWS_DeleteChildDocument", ReplyAction="http://tempuri.org/ISocialCollaborationWebSvc/TWS_DeleteChildDocumentResponse")]
        string TWS_DeleteChildDocument(string userGuid, string documentGuid, string childDocumentGuid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISocialCollaborationWebSvc/TWS_DeleteChildDocument", ReplyAction="http://tempuri.org/ISocialCollaborationWebSvc/TWS_DeleteChildDocumentResponse")]
        System.Threading.Tasks.Task<string> TWS_DeleteChildDocumentAsync(string userGuid, string documentGuid, string childDocumentGuid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISocialCollaborationWebSvc/TWS_GetDocument", ReplyAction="http://tempuri.org/ISocialCollaborationWebSvc/TWS_GetDocumentResponse")]
        DorsaLix.CDocument TWS_GetDocument(string userGuid, string documentGuid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISocialCollaborationWebSvc/TWS_GetDocument", ReplyAction="http://tempuri.org/ISocialCollaborationWebSvc/TWS_GetDocumentResponse")]
        System.Threading.Tasks.Task<DorsaLix.CDocument> TWS_GetDocumentAsync(string userGuid, string documentGuid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISocialCollaborationWebSvc/TWS_GetCurrentConversationIdByPersonGuids", ReplyAction="http://tempuri.org/ISocialCollaborationWebSvc/TWS_GetCurrentConversationIdByPersonGuidsResponse")]
        string TWS_GetCurrentConversationIdByPersonGuids(string[] personGuids);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISocialCollaborationWebSvc/TWS_GetCurrentConversationIdByPersonGuids", ReplyAction="http://tempuri.org/ISocialCollaborationWebSvc/TWS_GetCurrentConversationIdByPersonGuidsResponse")]
        System.Threading.Tasks.Task<string> TWS_GetCurrentConversationIdByPersonGuidsAsync(string[] personGuids);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISocialCollaborationWebSvc/TWS_SaveDocument", ReplyAction="http://tempuri.org/ISocialCollaborationWebSvc/TWS_SaveDocumentResponse")]
        DorsaLix.CResult<DorsaLix.CDocument> TWS_SaveDocument(DorsaLix.CDocument doc);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISocialCollaborationWebSvc/TWS_SaveDocument", ReplyAction="http://tempuri.org/ISocialCollaborationWebSvc/TWS_SaveDocumentResponse")]
        System.Threading.Tasks.Task<DorsaLix.CResult<DorsaLix.CDocument>> TWS_SaveDocumentAsync(DorsaLix.CDocument doc);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISocialCollaborationWebSvc/TWS_GetAllRelationsCalls", ReplyAction="http://tempuri.org/ISocialCollaborationWebSvc/TWS_GetAllRelationsCallsResponse")]
        System.Threading.Tasks.Task<DorsaLix.CResult<DorsaLix.CRelationCall[]>> TWS_GetAllRelationsCalls();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISocialCollaborationWebSvc/TWS_SaveRelationCall", ReplyAction="http://tempuri.org/ISocialCollaborationWebSvc/TWS_SaveRelationCallResponse")]
        System.Threading.Tasks.Task<DorsaLix.CResult<string>> TWS_SaveRelationCall(DorsaLix.CRelationCall relationCall);
    }
}
