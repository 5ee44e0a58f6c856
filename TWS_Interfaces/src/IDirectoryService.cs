/*
 * Declares a WCF web contract, with ServiceContract on the interface and OperationContract on each
 * member, for directory synchronisation, contact import, indexing and sync-result queries over
 * HTTP. The GET operations take only strings or nothing, while every POST operation carries a
 * CCollaborationInfos or a contacts list, so these complex arguments are sent in the request body.
 */
using System.Collections.Generic;
using RaldaNo;
using DorsaLix;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace TWS_Interfaces
{
    [ServiceContract]
    public interface IDirectoryService
    {
        [OperationContract]
        [WebInvoke(Method = "GET")]
        CResult TWS_SyncDirectory(string guidDirectory);

        [OperationContract]
        [WebInvoke(Method = "POST")]
        CResult TWS_SyncDirectoryByUser(CCollaborationInfos collaborationInfos);

        [OperationContract]
        [WebInvoke(Method = "GET")]
        CSyncResult[] TWS_GetSyncsResults();

        [OperationContract]
        [WebInvoke(Method = "POST")]
        CSyncResult[] TWS_GetSyncsByUserResults(CCollaborationInfos collaborationInfos);

        [OperationContract]
        [WebInvoke(Method = "POST")]
        CResult TWS_ImportContacts(string guidDirectory, string guidUser, List<object> contacts, bool isFirstCall, bool isLastCall);

        /// <summary>
        /// The Outlook import takes typed CContactOutlook items instead of a List&lt;object&gt;,
        /// and no directory guid.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST")]
        CResult TWS_ImportContactsOutlook(string guidUser, List<CContactOutlook> contacts, bool isFirstCall, bool isLastCall);

        [OperationContract]
        [WebInvoke(Method = "GET")]
        CResult TWS_IndexDirectory(string guidDirectory);

        [OperationContract]
        [WebInvoke(Method = "GET")]
        CResult TWS_IndexContact(string guidContact);

        [OperationContract]
        [WebInvoke(Method = "POST")]
        CResult<CSyncResult> TWS_GetLastSyncCollaboration(CCollaborationInfos collaborationInfos);

        /// <summary>
        /// These two GET lookups take a token guid and a collaboration infos guid rather than a
        /// CCollaborationInfos body.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET")]
        CResult<CSyncResult> TWS_GetSyncsByDirectoryResults(string guidToken, string collaborationInfosGuid);

        [OperationContract]
        [WebInvoke(Method = "GET")]
        CResult<CSyncResult> TWS_GetLastSyncsByDirectoryResults(string guidToken, string collaborationInfosGuid);
    }
}
