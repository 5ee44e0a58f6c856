/*
 * Web service calls for media files. They read one file's info by guid or list a user's files,
 * either all or for one application. They save an announcement with its raw bytes, delete a file,
 * and set or read the user's online mail announcement. Every call returns a CResult.
 */
using System.Threading.Tasks;
using DorsaLix;

namespace ZenvoTec.Interfaces.WebServices
{
    public interface IAudio
    {
        Task<CResult<CMediaFile>> TWS_GetMediaInfoAsync(string mediaGuid);

        Task<CResult<CMediaFile[]>> TWS_GetUserMediaInfoAsync(string tokenGuid);

        Task<CResult<CMediaFile[]>> TWS_GetUserMediaInfoByAppAsync(string appShortName, string tokenGuid);

        Task<CResult<CMediaFile>> TWS_SaveAnnouncementAsync(string guidToken, string guidDomain, CMediaFile mediaFile, byte[] mediaData);

        Task<CResult> TWS_DeleteMediaFileAsync(CMediaFile mediaFile);

        Task<CResult<CMediaFile>> TWS_MailSetOnlineAnnouncementByGuidAsync(string token, string mediaGuid);

        Task<CResult<CMediaFile>> TWS_MailGetOnlineAnnouncementByUserAsync(string token);
    }
}
