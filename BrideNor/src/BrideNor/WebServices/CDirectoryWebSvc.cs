using System.Threading.Tasks;

namespace BrideNor.WebServices
{
    /// <summary>
    /// Wraps the directory SOAP service for contact import and directory synchronisation. The
    /// constructor builds the endpoint from its template and opens the channel. Each method wraps
    /// one blocking channel call in Task.Run.
    /// </summary>
    public class CDirectoryWebSvc : CBaseWebSvc<ValtaLor.IDirectoryService>, ZenvoTec.Interfaces.WebServices.IDirectory
    {
        public CDirectoryWebSvc Client
        {
            get
            {
                return this;
            }
        }

        public CDirectoryWebSvc(RaldaNo.WEBSERVICES_CONNECTION_TYPE connectionType, string servername, int port)
            : base(connectionType, servername, port)
        {
            // Assigned before SetRemoteAddress, which reads it to build the endpoint address.
            remoteAddress = "{0}://{1}:{2}/tws/TWS_DirectoryWebSvc/TWS_DirectoryWebSvc.svc";
            SetRemoteAddress();
        }

        /// <summary>
        /// Passes the contacts and both batch flags through unchanged. This method does no
        /// splitting of contacts.
        /// </summary>
        public async Task<DorsaLix.CResult> TWS_ImportContactsOutlook(string guidUser, DorsaLix.CContactOutlook[] contacts, bool isFirstCall, bool isLastCall)
            => await Task.Run(() => Channel.TWS_ImportContactsOutlook(guidUser, contacts, isFirstCall, isLastCall));

        public async Task<DorsaLix.CResult> TWS_SyncDirectoryByUserAsync(DorsaLix.CCollaborationInfos collaborationInfos)
            => await Task.Run(() => Channel.TWS_SyncDirectoryByUser(collaborationInfos));

        /// <summary>
        /// The token and directory GUIDs go to the service as given, and its CResult is returned
        /// unchanged.
        /// </summary>
        public async Task<DorsaLix.CResult<DorsaLix.CSyncResult>> TWS_GetSyncsByDirectoryResultsAsync(string tokenGuid, string directoryGuid)
            => await Task.Run(() => Channel.TWS_GetSyncsByDirectoryResults(tokenGuid, directoryGuid));
        
        public async Task<DorsaLix.CResult<DorsaLix.CSyncResult>> TWS_GetLastSyncsByDirectoryResultsAsync(string tokenGuid, string directoryGuid)
            => await Task.Run(() => Channel.TWS_GetLastSyncsByDirectoryResults(tokenGuid, directoryGuid));
    }
}
