/*
 * Directory web service calls. The contact import takes isFirstCall and isLastCall flags, so one
 * import can span several calls. A sync can be started per user, and all sync results or only the
 * last can be read per directory.
 */
using System.Threading.Tasks;
using DorsaLix;

namespace ZenvoTec.Interfaces.WebServices
{
    public interface IDirectory
    {
        Task<CResult> TWS_ImportContactsOutlook(string guidUser, CContactOutlook[] contacts, bool isFirstCall, bool isLastCall);

        Task<CResult> TWS_SyncDirectoryByUserAsync(CCollaborationInfos collaborationInfos);

        Task<CResult<CSyncResult>> TWS_GetSyncsByDirectoryResultsAsync(string tokenGuid, string directoryGuid);

        Task<CResult<CSyncResult>> TWS_GetLastSyncsByDirectoryResultsAsync(string tokenGuid, string directoryGuid);
    }
}
