using System;
using System.Linq;
using DorsaLix;
using RaldaNo;
using TWS_Context;
using TWS_Factory;
using TWS_Logger;

namespace TWS_MediaWebSvc
{
    /// <summary>
    /// Audio web service over the media-files controller: the token gives the user, the
    /// application short name the application. A token that names no user, or an unknown
    /// application, gives an error result (eINVALID_TOKEN or the tokens controller's message;
    /// eINVALID_PARAMETER).
    /// </summary>
    public class TWS_AudioWebSvc : IAudioService
    {
        public TWS_AudioWebSvc()
        {
            CFactory.Init();
        }

        #region Helpers

        private static CResult<T> run<T>(Func<CResult<T>> call)
        {
            try
            {
                return call();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return new CResult<T> { ErrorMessage = ex.Message };
            }
        }

        private static CResult<T> forUser<T>(string tokenGuid, Func<CContact, CResult<T>> call)
        {
            return run(() =>
            {
                CContact user = CContext.Controllers.Tokens.GetUserByToken(tokenGuid);
                if (user == null)
                    return new CResult<T> { ErrorMessage = EError.eINVALID_TOKEN.ToString() };
                return call(user);
            });
        }

        private static CResult<T> forUserAndApp<T>(string tokenGuid, string appShortName, Func<CContact, string, CResult<T>> call)
        {
            return forUser(tokenGuid, user =>
            {
                CApplication application = string.IsNullOrEmpty(appShortName) ? null : CContext.Controllers.Admin.GetApplicationByShortName(appShortName);
                if (application == null)
                    return new CResult<T> { ErrorMessage = EError.eINVALID_PARAMETER.ToString() };
                return call(user, application.Guid);
            });
        }

        #endregion

        public CResult<string> TWS_GetNewMediaFileName(string domainGuid, string appShortName, string tokenGuid)
        {
            return forUserAndApp(tokenGuid, appShortName, (user, appGuid) => CContext.Controllers.MediaFiles.GetNewMediaFileName(domainGuid, appGuid, user.Guid));
        }

        public CResult<CMediaFile> TWS_AddMediaWithDate(string domainGuid, string appShortName, string tokenGuid, string name, string filePath, string url, int duration, DateTime dateStart, DateTime dateEnd)
        {
            return forUserAndApp(tokenGuid, appShortName, (user, appGuid) => CContext.Controllers.MediaFiles.AddMedia(domainGuid, appGuid, user.Guid, name, filePath, duration, url, dateStart, dateEnd));
        }

        public CResult<CMediaFile> TWS_AddMedia(string domainGuid, string appShortName, string tokenGuid, string name, string filePath, string url, int duration)
        {
            return forUserAndApp(tokenGuid, appShortName, (user, appGuid) => CContext.Controllers.MediaFiles.AddMedia(domainGuid, appGuid, user.Guid, name, filePath, duration, url, DateTime.MinValue, DateTime.MaxValue));
        }

        /// <summary>
        /// A new WAV media of the user, in his domain.
        /// </summary>
        public CResult<CMediaFile> TWS_SaveMedia(string guidToken, string soundName, byte[] soundData)
        {
            return forUser(guidToken, user => CContext.Controllers.MediaFiles.SaveMedia(user.DomainGuid, user.Guid, soundName, soundData, EMediaFileType.WAV));
        }

        public CResult<CMediaFile> TWS_SaveAnnouncement(string guidToken, string domainGuid, CMediaFile mediaFile, byte[] mediaData)
        {
            return forUser(guidToken, user => CContext.Controllers.MediaFiles.SaveAnnouncement(domainGuid, user.Guid, mediaFile, mediaData));
        }

        public CResult<CMediaFile> TWS_CreateIncomingCallMediaFile(string guidToken, string mediaGuid)
        {
            return forUser(guidToken, user => CContext.Controllers.MediaFiles.CreateIncomingCallMediaFile(user.DomainGuid, user.Guid, mediaGuid));
        }

        public CResult<CMediaFile> TWS_GetIncomingCallMediaFile(string guidToken)
        {
            return forUser(guidToken, user => CContext.Controllers.MediaFiles.GetIncomingCallMediaFile(user.Guid));
        }

        public CResult<CMediaFile> TWS_SaveMediaInfoName(string mediaGuid, string name)
        {
            return run(() =>
            {
                CResult<CMediaFile> media = CContext.Controllers.MediaFiles.GetMediaInfo(mediaGuid);
                if (!media.Ok)
                    return media;
                media.Result.Name = name;
                return CContext.Database.Save(media.Result);
            });
        }

        public CResult TWS_DeleteMediaFile(CMediaFile mediaFile)
        {
            try
            {
                if (mediaFile == null)
                    return new CResult { ErrorMessage = EError.eINVALID_PARAMETER.ToString() };
                return CContext.Controllers.MediaFiles.DeleteMediaFile(mediaFile);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return new CResult { ErrorMessage = ex.Message };
            }
        }

        public CResult<CMediaFile[]> TWS_GetUserMediaInfoByApp(string appShortName, string tokenGuid)
        {
            return forUserAndApp(tokenGuid, appShortName, (user, appGuid) => CContext.Controllers.MediaFiles.GetUserMediaInfoByApp(appGuid, user.Guid));
        }

        public CResult<CMediaFile[]> TWS_GetUserMediaInfo(string tokenGuid)
        {
            return forUser(tokenGuid, user => CContext.Controllers.MediaFiles.GetUserMediaInfo(user.Guid));
        }

        public CResult<CMediaFile> TWS_GetMediaInfo(string mediaGuid)
        {
            return run(() => CContext.Controllers.MediaFiles.GetMediaInfo(mediaGuid));
        }

        public CResult<CMediaFile> TWS_MailGetDefaultAnnouncement(string tokenGuid)
        {
            return forUser(tokenGuid, user => CContext.Controllers.MediaFiles.GetDefaultTELVIREXAnnouncement(user.Guid));
        }

        public CResult<CMediaFile> TWS_MailGetOnlineAnnouncementByUser(string tokenGuid)
        {
            return forUser(tokenGuid, user => CContext.Controllers.MediaFiles.GetUserOnlineMedia(user.Guid));
        }

        public CResult<CMediaFile> TWS_MailSetOnlineAnnouncementByGuid(string tokenGuid, string mediaGuid)
        {
            return forUser(tokenGuid, user => CContext.Controllers.MediaFiles.SetUserOnlineMedia(user.Guid, mediaGuid));
        }

        public CResult<CMediaFile> TWS_MailGetSimpleAnnouncementByUser(string tokenGuid)
        {
            return forUser(tokenGuid, user => CContext.Controllers.MediaFiles.GetMediaForSimpleAnnouncement(user.Guid));
        }

        public CResult<CMediaFile> TWS_MailSetSimpleAnnouncementByGuid(string tokenGuid, string mediaGuid)
        {
            return forUser(tokenGuid, user => CContext.Controllers.MediaFiles.SetMediaSimpleAnnouncementOption(user.Guid, mediaGuid));
        }

        public CResult<CMediaFile> TWS_MailGetPresetAnnouncementByUser(string tokenGuid)
        {
            return forUser(tokenGuid, user => CContext.Controllers.MediaFiles.GetMediaForPresetAnnouncement(user.Guid));
        }

        public CResult<CMediaFile> TWS_MailSetPresetAnnouncementByGuid(string tokenGuid, string mediaGuid)
        {
            return forUser(tokenGuid, user => CContext.Controllers.MediaFiles.SetMediaForPresetAnnouncement(user.Guid, mediaGuid));
        }

        /// <summary>
        /// Changes the message's state, then tells the user's clients the new count of new
        /// voice-mail messages.
        /// </summary>
        public CResult TWS_MailChangeMessageStateAndSendEvent(string tokenGuid, string docGuid, EMailMessageState state)
        {
            try
            {
                CContact user = CContext.Controllers.Tokens.GetUserByToken(tokenGuid);
                if (user == null)
                    return new CResult { ErrorMessage = EError.eINVALID_TOKEN.ToString() };
                CResult changed = CContext.Controllers.MediaFiles.ChangeMessageState(docGuid, state);
                if (changed.Ok)
                    CContext.Controllers.MediaFiles.SendCountNewVMMessageEvent(user.Guid);
                return changed;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return new CResult { ErrorMessage = ex.Message };
            }
        }

        public CResult<CMediaFile> TWS_ConvertAnnouncementFile(string mediaFileId, string mediaFileType)
        {
            return run(() =>
            {
                EMediaFileType type;
                if (!Enum.TryParse(mediaFileType, true, out type))
                    return new CResult<CMediaFile> { ErrorMessage = EError.eINVALID_PARAMETER.ToString() };
                CResult<CMediaFile> media = CContext.Controllers.MediaFiles.GetMediaInfo(mediaFileId);
                if (!media.Ok || media.Result == null)
                    return media;
                return CContext.Controllers.MediaFiles.ConvertMediaFile(media.Result, type);
            });
        }

        /// <summary>
        /// Converts the sound of a voice-mail message and saves the message with the new file.
        /// </summary>
        public CResult<CDocument> TWS_ConvertMessageFile(string docId, string mediaFileType)
        {
            return run(() =>
            {
                EMediaFileType type;
                if (!Enum.TryParse(mediaFileType, true, out type))
                    return new CResult<CDocument> { ErrorMessage = EError.eINVALID_PARAMETER.ToString() };
                CResult<CMediaFile> media = CContext.Controllers.MediaFiles.GetMediaInfoFromDoc(docId);
                if (media.Ok)
                    media = CContext.Controllers.MediaFiles.ConvertMediaFile(media.Result, type);
                if (!media.Ok)
                    return new CResult<CDocument> { ErrorMessage = media.ErrorMessage };
                CResult<CDocument> message = CContext.Controllers.MediaFiles.GetMailMessage(docId);
                message.Result.MediaFile = media.Result;
                return CContext.Database.Save(message.Result);
            });
        }
    }
}
