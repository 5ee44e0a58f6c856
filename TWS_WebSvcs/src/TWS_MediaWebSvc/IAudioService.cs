using System;
using System.ServiceModel;
using DorsaLix;
using RaldaNo;

namespace TWS_MediaWebSvc
{
    /// <summary>
    /// Contract of the audio web service (media files: announcements, voice-mail messages), as its
    /// client contract in 001 (DradaTor.IAudioService), with the TWS_ operation names. Tokens name the user; application short names the application.
    /// </summary>
    [ServiceContract]
    public interface IAudioService
    {
        [OperationContract]
        CResult<string> TWS_GetNewMediaFileName(string domainGuid, string appShortName, string tokenGuid);

        [OperationContract]
        CResult<CMediaFile> TWS_AddMediaWithDate(string domainGuid, string appShortName, string tokenGuid, string name, string filePath, string url, int duration, DateTime dateStart, DateTime dateEnd);

        [OperationContract]
        CResult<CMediaFile> TWS_AddMedia(string domainGuid, string appShortName, string tokenGuid, string name, string filePath, string url, int duration);

        [OperationContract]
        CResult<CMediaFile> TWS_SaveMedia(string guidToken, string soundName, byte[] soundData);

        [OperationContract]
        CResult<CMediaFile> TWS_SaveAnnouncement(string guidToken, string domainGuid, CMediaFile mediaFile, byte[] mediaData);

        [OperationContract]
        CResult<CMediaFile> TWS_CreateIncomingCallMediaFile(string guidToken, string mediaGuid);

        [OperationContract]
        CResult<CMediaFile> TWS_GetIncomingCallMediaFile(string guidToken);

        [OperationContract]
        CResult<CMediaFile> TWS_SaveMediaInfoName(string mediaGuid, string name);

        [OperationContract]
        [ServiceKnownType(typeof(CResult<CMediaFile>))]
        [ServiceKnownType(typeof(CResult<CMediaFile[]>))]
        [ServiceKnownType(typeof(CResult<CDocument>))]
        [ServiceKnownType(typeof(CResult<string>))]
        CResult TWS_DeleteMediaFile(CMediaFile mediaFile);

        [OperationContract]
        CResult<CMediaFile[]> TWS_GetUserMediaInfoByApp(string appShortName, string tokenGuid);

        [OperationContract]
        CResult<CMediaFile[]> TWS_GetUserMediaInfo(string tokenGuid);

        [OperationContract]
        CResult<CMediaFile> TWS_GetMediaInfo(string mediaGuid);

        [OperationContract]
        CResult<CMediaFile> TWS_MailGetDefaultAnnouncement(string tokenGuid);

        [OperationContract]
        CResult<CMediaFile> TWS_MailGetOnlineAnnouncementByUser(string tokenGuid);

        [OperationContract]
        CResult<CMediaFile> TWS_MailSetOnlineAnnouncementByGuid(string tokenGuid, string mediaGuid);

        [OperationContract]
        CResult<CMediaFile> TWS_MailGetSimpleAnnouncementByUser(string tokenGuid);

        [OperationContract]
        CResult<CMediaFile> TWS_MailSetSimpleAnnouncementByGuid(string tokenGuid, string mediaGuid);

        [OperationContract]
        CResult<CMediaFile> TWS_MailGetPresetAnnouncementByUser(string tokenGuid);

        [OperationContract]
        CResult<CMediaFile> TWS_MailSetPresetAnnouncementByGuid(string tokenGuid, string mediaGuid);

        [OperationContract]
        [ServiceKnownType(typeof(CResult<CMediaFile>))]
        [ServiceKnownType(typeof(CResult<CMediaFile[]>))]
        [ServiceKnownType(typeof(CResult<CDocument>))]
        [ServiceKnownType(typeof(CResult<string>))]
        CResult TWS_MailChangeMessageStateAndSendEvent(string tokenGuid, string docGuid, EMailMessageState state);

        [OperationContract]
        CResult<CMediaFile> TWS_ConvertAnnouncementFile(string mediaFileId, string mediaFileType);

        [OperationContract]
        CResult<CDocument> TWS_ConvertMessageFile(string docId, string mediaFileType);
    }
}
