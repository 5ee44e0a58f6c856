/*
 * Web service calls for documents, call logs and call relations. Document lists are paged by page
 * and length and filtered either by a search string or by EActionType. Both the My variants and
 * the person variants take a user guid and a person guid. Single documents are read, deleted or
 * saved, call logs are deleted by ECallLogType, and call relations are listed or saved.
 */
using System.Threading.Tasks;
using RaldaNo;
using DorsaLix;

namespace ZenvoTec.Interfaces.WebServices
{
    public interface ISocialCollaboration
    {
        Task<CDocument[]> TWS_GetMyDocumentsByTypeWithAclsAsync(string userGuid, string personGuid, int page, int length, EActionType actionType);

        Task<CDocument[]> TWS_GetMyDocumentsWithAclsAsync(string userGuid, string personGuid, int page, int length, string search);

        Task<CDocument[]> TWS_GetMyPersonDocumentsWithAcls(string userGuid, string personGuid, int page, int length, string search);

        Task<string[]> TWS_DeleteCallLog(string userGuid, ECallLogType call);

        Task<CDocument[]> TWS_GetPersonDocumentsWithAcls(string userGuid, string personGuid, int page, int length, string search);

        Task<CDocument[]> TWS_GetPersonDocumentsByTypeWithAcls(string userGuid, string personGuid, int page, int length, EActionType actionType);

        Task<CDocument> TWS_GetDocument(string userGuid, string documentGuid);

        Task<string> TWS_DeleteDocument(string userGuid, string documentGuid);

        /// <summary>
        /// Save returns the document inside a CResult, while delete returns a plain string.
        /// </summary>
        Task<CResult<CDocument>> TWS_SaveDocument(CDocument document);

        Task<CResult<CRelationCall[]>> TWS_GetAllRelationsCallsAsync();

        Task<CResult<string>> TWS_SaveRelationCallAsync(CRelationCall relationCall);
    }
}
