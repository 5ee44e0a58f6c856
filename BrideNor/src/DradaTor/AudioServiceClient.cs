#pragma warning disable 1591

namespace DradaTor {
    
    /// <summary>
    ///     The client AudioServiceClient.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class AudioServiceClient : System.ServiceModel.ClientBase<DradaTor.IAudioService>, DradaTor.IAudioService {
        
        public AudioServiceClient() {
        }
        
        public AudioServiceClient(string endpointConfigurationName) : 
            base(endpointConfigurationName) {
        }
        
        public AudioServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public AudioServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public AudioServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public DorsaLix.CResult<string> TWS_GetNewMediaFileName(string domainGuid, string appShortName, string tokenGuid) {
            return base.Channel.TWS_GetNewMediaFileName(domainGuid, appShortName, tokenGuid);
        }

        public System.IAsyncResult BeginTWS_GetNewMediaFileName(string domainGuid, string appShortName, string tokenGuid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetNewMediaFileName(domainGuid, appShortName, tokenGuid, callback, asyncState);
        }

        public DorsaLix.CResult<string> EndTWS_GetNewMediaFileName(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetNewMediaFileName(result);
        }

        public DorsaLix.CResult<DorsaLix.CMediaFile> TWS_AddMediaWithDate(string domainGuid, string appShortName, string tokenGuid, string name, string filePath, string url, int duration, System.DateTime dateStart, System.DateTime dateEnd) {
            return base.Channel.TWS_AddMediaWithDate(domainGuid, appShortName, tokenGuid, name, filePath, url, duration, dateStart, dateEnd);
        }

        public System.IAsyncResult BeginTWS_AddMediaWithDate(string domainGuid, string appShortName, string tokenGuid, string name, string filePath, string url, int duration, System.DateTime dateStart, System.DateTime dateEnd, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_AddMediaWithDate(domainGuid, appShortName, tokenGuid, name, filePath, url, duration, dateStart, dateEnd, callback, asyncState);
        }

        public DorsaLix.CResult<DorsaLix.CMediaFile> EndTWS_AddMediaWithDate(System.IAsyncResult result) {
            return base.Channel.EndTWS_AddMediaWithDate(result);
        }

        public DorsaLix.CResult<DorsaLix.CMediaFile> TWS_AddMedia(string domainGuid, string appShortName, string tokenGuid, string name, string filePath, string url, int duration) {
            return base.Channel.TWS_AddMedia(domainGuid, appShortName, tokenGuid, name, filePath, url, duration);
        }

        public System.IAsyncResult BeginTWS_AddMedia(string domainGuid, string appShortName, string tokenGuid, string name, string filePath, string url, int duration, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_AddMedia(domainGuid, appShortName, tokenGuid, name, filePath, url, duration, callback, asyncState);
        }

        public DorsaLix.CResult<DorsaLix.CMediaFile> EndTWS_AddMedia(System.IAsyncResult result) {
            return base.Channel.EndTWS_AddMedia(result);
        }

        public DorsaLix.CResult<DorsaLix.CMediaFile> TWS_SaveMedia(string guidToken, string soundName, byte[] soundData) {
            return base.Channel.TWS_SaveMedia(guidToken, soundName, soundData);
        }

        public System.IAsyncResult BeginTWS_SaveMedia(string guidToken, string soundName, byte[] soundData, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SaveMedia(guidToken, soundName, soundData, callback, asyncState);
        }

        public DorsaLix.CResult<DorsaLix.CMediaFile> EndTWS_SaveMedia(System.IAsyncResult result) {
            return base.Channel.EndTWS_SaveMedia(result);
        }

        public DorsaLix.CResult<DorsaLix.CMediaFile> TWS_SaveAnnouncement(string guidToken, string domainGuid, DorsaLix.CMediaFile mediaFile, byte[] mediaData) {
            return base.Channel.TWS_SaveAnnouncement(guidToken, domainGuid, mediaFile, mediaData);
        }

        public System.IAsyncResult BeginTWS_SaveAnnouncement(string guidToken, string domainGuid, DorsaLix.CMediaFile mediaFile, byte[] mediaData, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SaveAnnouncement(guidToken, domainGuid, mediaFile, mediaData, callback, asyncState);
        }

        public DorsaLix.CResult<DorsaLix.CMediaFile> EndTWS_SaveAnnouncement(System.IAsyncResult result) {
            return base.Channel.EndTWS_SaveAnnouncement(result);
        }

        public DorsaLix.CResult<DorsaLix.CMediaFile> TWS_CreateIncomingCallMediaFile(string guidToken, string mediaGuid) {
            return base.Channel.TWS_CreateIncomingCallMediaFile(guidToken, mediaGuid);
        }

        public System.IAsyncResult BeginTWS_CreateIncomingCallMediaFile(string guidToken, string mediaGuid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_CreateIncomingCallMediaFile(guidToken, mediaGuid, callback, asyncState);
        }

        public DorsaLix.CResult<DorsaLix.CMediaFile> EndTWS_CreateIncomingCallMediaFile(System.IAsyncResult result) {
            return base.Channel.EndTWS_CreateIncomingCallMediaFile(result);
        }

        public DorsaLix.CResult<DorsaLix.CMediaFile> TWS_GetIncomingCallMediaFile(string guidToken) {
            return base.Channel.TWS_GetIncomingCallMediaFile(guidToken);
        }

        public System.IAsyncResult BeginTWS_GetIncomingCallMediaFile(string guidToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetIncomingCallMediaFile(guidToken, callback, asyncState);
        }

        public DorsaLix.CResult<DorsaLix.CMediaFile> EndTWS_GetIncomingCallMediaFile(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetIncomingCallMediaFile(result);
        }

        public DorsaLix.CResult<DorsaLix.CMediaFile> TWS_SaveMediaInfoName(string mediaGuid, string name) {
            return base.Channel.TWS_SaveMediaInfoName(mediaGuid, name);
        }

        public System.IAsyncResult BeginTWS_SaveMediaInfoName(string mediaGuid, string name, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SaveMediaInfoName(mediaGuid, name, callback, asyncState);
        }

        public DorsaLix.CResult<DorsaLix.CMediaFile> EndTWS_SaveMediaInfoName(System.IAsyncResult result) {
            return base.Channel.EndTWS_SaveMediaInfoName(result);
        }

        public DorsaLix.CResult TWS_DeleteMediaFile(DorsaLix.CMediaFile mediaFile) {
            return base.Channel.TWS_DeleteMediaFile(mediaFile);
        }

        public System.IAsyncResult BeginTWS_DeleteMediaFile(DorsaLix.CMediaFile mediaFile, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_DeleteMediaFile(mediaFile, callback, asyncState);
        }

        public DorsaLix.CResult EndTWS_DeleteMediaFile(System.IAsyncResult result) {
            return base.Channel.EndTWS_DeleteMediaFile(result);
        }

        public DorsaLix.CResult<DorsaLix.CMediaFile[]> TWS_GetUserMediaInfoByApp(string appShortName, string tokenGuid) {
            return base.Channel.TWS_GetUserMediaInfoByApp(appShortName, tokenGuid);
        }

        public System.IAsyncResult BeginTWS_GetUserMediaInfoByApp(string appShortName, string tokenGuid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetUserMediaInfoByApp(appShortName, tokenGuid, callback, asyncState);
        }

        public DorsaLix.CResult<DorsaLix.CMediaFile[]> EndTWS_GetUserMediaInfoByApp(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetUserMediaInfoByApp(result);
        }

        public DorsaLix.CResult<DorsaLix.CMediaFile[]> TWS_GetUserMediaInfo(string tokenGuid) {
            return base.Channel.TWS_GetUserMediaInfo(tokenGuid);
        }

        public System.IAsyncResult BeginTWS_GetUserMediaInfo(string tokenGuid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetUserMediaInfo(tokenGuid, callback, asyncState);
        }

        public DorsaLix.CResult<DorsaLix.CMediaFile[]> EndTWS_GetUserMediaInfo(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetUserMediaInfo(result);
        }

        public DorsaLix.CResult<DorsaLix.CMediaFile> TWS_GetMediaInfo(string mediaGuid) {
            return base.Channel.TWS_GetMediaInfo(mediaGuid);
        }

        public System.IAsyncResult BeginTWS_GetMediaInfo(string mediaGuid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetMediaInfo(mediaGuid, callback, asyncState);
        }

        public DorsaLix.CResult<DorsaLix.CMediaFile> EndTWS_GetMediaInfo(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetMediaInfo(result);
        }

        public DorsaLix.CResult<DorsaLix.CMediaFile> TWS_MailGetDefaultAnnouncement(string tokenGuid) {
            return base.Channel.TWS_MailGetDefaultAnnouncement(tokenGuid);
        }

        public System.IAsyncResult BeginTWS_MailGetDefaultAnnouncement(string tokenGuid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_MailGetDefaultAnnouncement(tokenGuid, callback, asyncState);
        }

        public DorsaLix.CResult<DorsaLix.CMediaFile> EndTWS_MailGetDefaultAnnouncement(System.IAsyncResult result) {
            return base.Channel.EndTWS_MailGetDefaultAnnouncement(result);
        }

        public DorsaLix.CResult<DorsaLix.CMediaFile> TWS_MailGetOnlineAnnouncementByUser(string tokenGuid) {
            return base.Channel.TWS_MailGetOnlineAnnouncementByUser(tokenGuid);
        }

        public System.IAsyncResult BeginTWS_MailGetOnlineAnnouncementByUser(string tokenGuid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_MailGetOnlineAnnouncementByUser(tokenGuid, callback, asyncState);
        }

        public DorsaLix.CResult<DorsaLix.CMediaFile> EndTWS_MailGetOnlineAnnouncementByUser(System.IAsyncResult result) {
            return base.Channel.EndTWS_MailGetOnlineAnnouncementByUser(result);
        }

        public DorsaLix.CResult<DorsaLix.CMediaFile> TWS_MailSetOnlineAnnouncementByGuid(string tokenGuid, string mediaGuid) {
            return base.Channel.TWS_MailSetOnlineAnnouncementByGuid(tokenGuid, mediaGuid);
        }

        public System.IAsyncResult BeginTWS_MailSetOnlineAnnouncementByGuid(string tokenGuid, string mediaGuid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_MailSetOnlineAnnouncementByGuid(tokenGuid, mediaGuid, callback, asyncState);
        }

        public DorsaLix.CResult<DorsaLix.CMediaFile> EndTWS_MailSetOnlineAnnouncementByGuid(System.IAsyncResult result) {
            return base.Channel.EndTWS_MailSetOnlineAnnouncementByGuid(result);
        }

        public DorsaLix.CResult<DorsaLix.CMediaFile> TWS_MailGetSimpleAnnouncementByUser(string tokenGuid) {
            return base.Channel.TWS_MailGetSimpleAnnouncementByUser(tokenGuid);
        }

        public System.IAsyncResult BeginTWS_MailGetSimpleAnnouncementByUser(string tokenGuid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_MailGetSimpleAnnouncementByUser(tokenGuid, callback, asyncState);
        }

        public DorsaLix.CResult<DorsaLix.CMediaFile> EndTWS_MailGetSimpleAnnouncementByUser(System.IAsyncResult result) {
            return base.Channel.EndTWS_MailGetSimpleAnnouncementByUser(result);
        }

        public DorsaLix.CResult<DorsaLix.CMediaFile> TWS_MailSetSimpleAnnouncementByGuid(string tokenGuid, string mediaGuid) {
            return base.Channel.TWS_MailSetSimpleAnnouncementByGuid(tokenGuid, mediaGuid);
        }

        public System.IAsyncResult BeginTWS_MailSetSimpleAnnouncementByGuid(string tokenGuid, string mediaGuid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_MailSetSimpleAnnouncementByGuid(tokenGuid, mediaGuid, callback, asyncState);
        }

        public DorsaLix.CResult<DorsaLix.CMediaFile> EndTWS_MailSetSimpleAnnouncementByGuid(System.IAsyncResult result) {
            return base.Channel.EndTWS_MailSetSimpleAnnouncementByGuid(result);
        }

        public DorsaLix.CResult<DorsaLix.CMediaFile> TWS_MailGetPresetAnnouncementByUser(string tokenGuid) {
            return base.Channel.TWS_MailGetPresetAnnouncementByUser(tokenGuid);
        }

        public System.IAsyncResult BeginTWS_MailGetPresetAnnouncementByUser(string tokenGuid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_MailGetPresetAnnouncementByUser(tokenGuid, callback, asyncState);
        }

        public DorsaLix.CResult<DorsaLix.CMediaFile> EndTWS_MailGetPresetAnnouncementByUser(System.IAsyncResult result) {
            return base.Channel.EndTWS_MailGetPresetAnnouncementByUser(result);
        }

        public DorsaLix.CResult<DorsaLix.CMediaFile> TWS_MailSetPresetAnnouncementByGuid(string tokenGuid, string mediaGuid) {
            return base.Channel.TWS_MailSetPresetAnnouncementByGuid(tokenGuid, mediaGuid);
        }

        public System.IAsyncResult BeginTWS_MailSetPresetAnnouncementByGuid(string tokenGuid, string mediaGuid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_MailSetPresetAnnouncementByGuid(tokenGuid, mediaGuid, callback, asyncState);
        }

        public DorsaLix.CResult<DorsaLix.CMediaFile> EndTWS_MailSetPresetAnnouncementByGuid(System.IAsyncResult result) {
            return base.Channel.EndTWS_MailSetPresetAnnouncementByGuid(result);
        }

        public DorsaLix.CResult TWS_MailChangeMessageStateAndSendEvent(string tokenGuid, string docGuid, RaldaNo.EMailMessageState state) {
            return base.Channel.TWS_MailChangeMessageStateAndSendEvent(tokenGuid, docGuid, state);
        }

        public System.IAsyncResult BeginTWS_MailChangeMessageStateAndSendEvent(string tokenGuid, string docGuid, RaldaNo.EMailMessageState state, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_MailChangeMessageStateAndSendEvent(tokenGuid, docGuid, state, callback, asyncState);
        }

        public DorsaLix.CResult EndTWS_MailChangeMessageStateAndSendEvent(System.IAsyncResult result) {
            return base.Channel.EndTWS_MailChangeMessageStateAndSendEvent(result);
        }

        public DorsaLix.CResult<DorsaLix.CMediaFile> TWS_ConvertAnnouncementFile(string mediaFileId, string mediaFileType) {
            return base.Channel.TWS_ConvertAnnouncementFile(mediaFileId, mediaFileType);
        }

        public System.IAsyncResult BeginTWS_ConvertAnnouncementFile(string mediaFileId, string mediaFileType, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_ConvertAnnouncementFile(mediaFileId, mediaFileType, callback, asyncState);
        }

        public DorsaLix.CResult<DorsaLix.CMediaFile> EndTWS_ConvertAnnouncementFile(System.IAsyncResult result) {
            return base.Channel.EndTWS_ConvertAnnouncementFile(result);
        }

        public DorsaLix.CResult<DorsaLix.CDocument> TWS_ConvertMessageFile(string docId, string mediaFileType) {
            return base.Channel.TWS_ConvertMessageFile(docId, mediaFileType);
        }

        public System.IAsyncResult BeginTWS_ConvertMessageFile(string docId, string mediaFileType, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_ConvertMessageFile(docId, mediaFileType, callback, asyncState);
        }

        public DorsaLix.CResult<DorsaLix.CDocument> EndTWS_ConvertMessageFile(System.IAsyncResult result) {
            return base.Channel.EndTWS_ConvertMessageFile(result);
        }

        public DorsaLix.CResult<DorsaLix.CRecord> TWS_ConvertRecordFile(string recordFileId, string recordFileType) {
            return base.Channel.TWS_ConvertRecordFile(recordFileId, recordFileType);
        }

        public System.IAsyncResult BeginTWS_ConvertRecordFile(string recordFileId, string recordFileType, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_ConvertRecordFile(recordFileId, recordFileType, callback, asyncState);
        }

        public DorsaLix.CResult<DorsaLix.CRecord> EndTWS_ConvertRecordFile(System.IAsyncResult result) {
            return base.Channel.EndTWS_ConvertRecordFile(result);
        }
    }
}
#pragma warning restore 1591
