using System.ServiceModel;
using DorsaLix;
using RaldaNo;

namespace ValnoVia
{
    /// <summary>
    /// Contract of the social collaboration web service (documents of the users and contacts,
    /// SMS, call relations), as its client contract in 001
    /// (ValnoVia.ISocialCollaborationWebSvc), with the TWS_ operation names; the document
    /// queries with ACLs keep their names without prefix, as the client calls them.
    /// </summary>
    [ServiceContract]
    public interface ISocialCollaborationWebSvc
    {
        [OperationContract]
        bool TWS_ConnectToSocialNetwork(string guidToken, string infoGuid, ETWSState state, string status);

        [OperationContract]
        void TWS_DisconnectFromSocialNetwork(string guidToken, string infoGuid);

        [OperationContract]
        void TWS_StartSocialChat(string guidToken, string roomId, string rtmpUrl, string email);

        [OperationContract]
        void TWS_SetSocialPresence(string guidToken, ETWSState state, string status);

        [OperationContract]
        CResult<CDocument> TWS_SendSms(string guidToken, string guidContact, string documentGuid, string phoneNbr, string subject, string message, EActionPublicStatus publicStatus);

        [OperationContract]
        void TWS_ReceiveSmsEagle(string apikey, string sender, string timestamp, string msgid, string text);

        [OperationContract]
        int TWS_SendSmsTest(string phoneNbr, string subject, string message);

        [OperationContract]
        CDocument[] TWS_GetMyDocuments(string userGuid, string ownerGuid, int page, int lenght, string search);

        [OperationContract]
        CDocument[] GetMyDocumentsWithAcls(string userGuid, string personGuid, int page, int lenght, string search);

        [OperationContract]
        CDocument[] GetMyDocumentsByTypeWithAcls(string userGuid, string personGuid, int page, int lenght, EActionType search);

        [OperationContract]
        CDocument[] GetPersonDocumentsWithAcls(string userGuid, string personGuid, int page, int lenght, string search);

        [OperationContract]
        CDocument[] GetMyPersonDocumentsWithAcls(string userGuid, string personGuid, int page, int lenght, string search);

        [OperationContract]
        CDocument[] GetPersonDocumentsByTypeWithAcls(string userGuid, string personGuid, int page, int lenght, EActionType search);

        [OperationContract]
        CDocument TWS_ImportDocument(CDocument document);

        [OperationContract]
        CDocument TWS_CreateDocument(string tokenGuid, string rootGuid, string subject, string text);

        [OperationContract]
        CDocument TWS_CreateNewDocument(string userGuid, string personGuid, string rootGuid, EActionType type, string subject, string text, string[] Acls);

        [OperationContract]
        string[] TWS_DeleteCallLog(string userGuid, ECallLogType type);

        [OperationContract]
        string TWS_DeleteDocument(string userGuid, string documentGuid);

        [OperationContract]
        string TWS_DeleteChildDocument(string userGuid, string documentGuid, string childDocumentGuid);

        [OperationContract]
        CDocument TWS_GetDocument(string userGuid, string documentGuid);

        [OperationContract]
        string TWS_GetCurrentConversationIdByPersonGuids(string[] personGuids);

        [OperationContract]
        CResult<CDocument> TWS_SaveDocument(CDocument doc);

        [OperationContract]
        CResult<CRelationCall[]> TWS_GetAllRelationsCalls();

        [OperationContract]
        CResult<string> TWS_SaveRelationCall(CRelationCall relationCall);
    }
}
