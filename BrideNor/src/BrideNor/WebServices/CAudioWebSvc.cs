using System.Threading.Tasks;

namespace BrideNor.WebServices
{
    /// <summary>
    /// Wraps the audio SOAP service, whose endpoint sits under the TWS_MediaWebSvc path. The
    /// constructor opens the channel at once. Each method runs the blocking channel call through
    /// Task.Run, so a service fault surfaces as an exception when the returned task is awaited.
    /// </summary>
    public class CAudioWebSvc : CBaseWebSvc<DradaTor.IAudioService>, ZenvoTec.Interfaces.WebServices.IAudio
    {
        public CAudioWebSvc(RaldaNo.WEBSERVICES_CONNECTION_TYPE connectionType, string servername, int port)
            : base(connectionType, servername, port)
        {
            remoteAddress = "{0}://{1}:{2}/tws/TWS_MediaWebSvc/TWS_AudioWebSvc.svc";
            SetRemoteAddress();
        }

        public async Task<DorsaLix.CResult<DorsaLix.CMediaFile>> TWS_GetMediaInfoAsync(string mediaGuid)
            => await Task.Run(() => Channel.TWS_GetMediaInfo(mediaGuid));

        public async Task<DorsaLix.CResult<DorsaLix.CMediaFile[]>> TWS_GetUserMediaInfoAsync(string tokenGuid)
            => await Task.Run(() => Channel.TWS_GetUserMediaInfo(tokenGuid));

        public async Task<DorsaLix.CResult<DorsaLix.CMediaFile[]>> TWS_GetUserMediaInfoByAppAsync(string appShortName, string tokenGuid) 
            => await Task.Run(() => Channel.TWS_GetUserMediaInfoByApp(appShortName,tokenGuid));

        /// <summary>
        /// The whole mediaData array goes out in a single message. The base bindings accept
        /// messages up to int.MaxValue bytes.
        /// </summary>
        public async Task<DorsaLix.CResult<DorsaLix.CMediaFile>> TWS_SaveAnnouncementAsync(string guidToken, string guidDomain, DorsaLix.CMediaFile mediaFile, byte[] mediaData)
            => await Task.Run(() => Channel.TWS_SaveAnnouncement(guidToken, guidDomain, mediaFile, mediaData));

        public async Task<DorsaLix.CResult> TWS_DeleteMediaFileAsync(DorsaLix.CMediaFile mediaFile)
            => await Task.Run(() => Channel.TWS_DeleteMediaFile(mediaFile));

        /// <summary>
        /// The token and the media GUID are passed to the service unchanged.
        /// </summary>
        public async Task<DorsaLix.CResult<DorsaLix.CMediaFile>> TWS_MailSetOnlineAnnouncementByGuidAsync(string token, string mediaGuid)
            => await Task.Run(()=> Channel.TWS_MailSetOnlineAnnouncementByGuid(token, mediaGuid));

        public async Task<DorsaLix.CResult<DorsaLix.CMediaFile>> TWS_MailGetOnlineAnnouncementByUserAsync(string token)
            => await Task.Run(() => Channel.TWS_MailGetOnlineAnnouncementByUser(token));
    }
}
