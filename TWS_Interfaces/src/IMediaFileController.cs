/*
 * Declares media-file and voice message operations: storing, converting, looking up and deleting
 * media, handling default and per-user announcements, and tracking messages by EMailMessageState.
 * Most operations return a CResult wrapper, while the counters return plain ints and ConvertFile
 * returns a string path or name.
 */
using System;
using RaldaNo;
using DorsaLix;

namespace TWS_Interfaces
{
    public interface IMediaFileController
    {
        CResult<CMediaFile> GetTelvirexMediaByName(string name, string userGuid = "", string appGuid = "");
        CResult AddTelvirexMedia(string appGUid, string name, string filePath, string url, int duration);
        /// <summary>
        /// The per-user default announcement getter on the next line takes the same arguments, with
        /// replace defaulting to true in both.
        /// </summary>
        CResult<CMediaFile> GetDefaultTELVIREXAnnouncement(string userGuid, string culture2letter = "", bool replace = true);
        CResult<CMediaFile> GetDefaultUserTELVIREXAnnouncement(string userGuid, string culture2letter = "", bool replace = true);
        int CountDefaultTELVIREXAnnouncements();
        int CountDefaultUserTELVIREXAnnouncements();
        CResult DeleteMedia(string guidMedia);
        CResult DeleteDefaultTELVIREXAnnouncement();
        CResult DeleteDefaultUserTELVIREXAnnouncement();
        CResult<CDocument> GetMailMessage(string msgGuid);
        CResult<CMediaFile> GetMediaInfo(string mediaGuid);
        CResult<CMediaFile> GetMediaInfoFromDoc(string mediaGuid);
        /// <summary>
        /// SaveMedia receives the raw bytes in memory together with an EMediaFileType, whereas
        /// AddMedia registers an existing file path and url with a duration and start and end
        /// dates.
        /// </summary>
        CResult<CMediaFile> SaveMedia(string domainGuid, string userGuid, string mediaName, byte[] mediaData, EMediaFileType mediaFileType);
        CResult<CMediaFile> SaveAnnouncement(string domainGuid, string userGuid, CMediaFile mediaFile, byte[] mediaData);
        CResult<CMediaFile> CreateIncomingCallMediaFile(string domainGuid, string userGuid, string mediaGuid);
        CResult<CMediaFile> GetIncomingCallMediaFile(string userGuid);
        CResult DeleteMediaFile(CMediaFile mediaFile);
        /// <summary>
        /// AddMedia and both GetUserMediaInfo methods default returnType to EMediaFileType.VM, so
        /// callers omitting it get VM media.
        /// </summary>
        CResult<CMediaFile> AddMedia(string domainGuid, string appGuid, string userguid, string name, string filePath, int duration, string url, DateTime dateStart, DateTime dateEnd, EMediaFileType returnType = EMediaFileType.VM);
        CResult<CMediaFile[]> GetUserMediaInfo(string userGuid, EMediaFileType returnType = EMediaFileType.VM);
        CResult<CMediaFile[]> GetUserMediaInfoByApp(string appGuid, string userGuid, EMediaFileType returnType = EMediaFileType.VM);
        /// <summary>
        /// Online, simple-announcement and preset-announcement media each come as a getter by user
        /// guid paired with a setter that also takes a media or media reference guid.
        /// </summary>
        CResult<CMediaFile> GetUserOnlineMedia(string userGuid);
        CResult<CMediaFile> SetUserOnlineMedia(string userGuid, string mediaGuid);
        CResult<CMediaFile> GetMediaForSimpleAnnouncement(string userGuid);
        CResult<CMediaFile> SetMediaSimpleAnnouncementOption(string userGuid, string mediaGuid);
        CResult<CMediaFile> GetMediaForPresetAnnouncement(string userGuid);
        CResult<CMediaFile> SetMediaForPresetAnnouncement(string userGuid, string mediaReferenceGuid);
        CResult<string> GetNewMediaFileName(string domainGuid, string appGuid, string userGuid);
        CResult<string> GetNewMessageFileName(string userGuid);
        /// <summary>
        /// AddMessage records a message with start and end times, a long duration and an initial
        /// EMailMessageState; the following calls count, list and change messages by that state.
        /// </summary>
        CResult<CDocument> AddMessage(string domainGuid, string userGuid, string filePath, string remoteContact, string contactGuid, string url, DateTime timeStart, DateTime timeEnd, long duration, EMailMessageState state);
        int CountAllUserMessagesByState(string userGuid, EMailMessageState state);
        CResult<CDocument[]> GetAllUserMessagesByState(string userGuid, EMailMessageState state);
        CResult ChangeMessageState(string docGuid, EMailMessageState state);
        int SendCountNewVMMessageEvent(string userGuid);
        /// <summary>
        /// The second ConvertFile overload also returns an int through its out duration parameter.
        /// </summary>
        string ConvertFile(string srcFile, EMediaFileType mediaFileType);
        string ConvertFile(string srcFile, EMediaFileType mediaFileType, out int duration);
        /// <summary>
        /// The three boolean options of ConvertMediaFile all default to false.
        /// </summary>
        CResult<CMediaFile> ConvertMediaFile(CMediaFile mediaFile, EMediaFileType mediaFileType, bool replaceExistingFile = false, bool deleteOldFile = false, bool forceToConvertSameType = false);
        CResult TWS_DeleteFile(string fileName);
    }
}
