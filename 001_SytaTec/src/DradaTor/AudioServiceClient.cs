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
        
        public DorsaLix.CResult<string> SELDAREX_GetNewMediaFileName(string domainGuid, string appShortName, string tokenGuid) {
            return base.Channel.SELDAREX_GetNewMediaFileName(domainGuid, appShortName, tokenGuid);
        }

        public System.IAsyncResult BeginSELDAREX_GetNewMediaFileName(string domainGuid, string appShortName, string tokenGuid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_GetNewMediaFileName(domainGuid, appShortName, tokenGuid, callback, asyncState);
        }

        public DorsaLix.CResult<string> EndSELDAREX_GetNewMediaFileName(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_GetNewMediaFileName(result);
        }

        public DorsaLix.CResult<DorsaLix.CMediaFile> SELDAREX_AddMediaWithDate(string domainGuid, string appShortName, string tokenGuid, string name, string filePath, string url, int duration, System.DateTime dateStart, System.DateTime dateEnd) {
            return base.Channel.SELDAREX_AddMediaWithDate(domainGuid, appShortName, tokenGuid, name, filePath, url, duration, dateStart, dateEnd);
        }

        public System.IAsyncResult BeginSELDAREX_AddMediaWithDate(string domainGuid, string appShortName, string tokenGuid, string name, string filePath, string url, int duration, System.DateTime dateStart, System.DateTime dateEnd, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_AddMediaWithDate(domainGuid, appShortName, tokenGuid, name, filePath, url, duration, dateStart, dateEnd, callback, asyncState);
        }

        public DorsaLix.CResult<DorsaLix.CMediaFile> EndSELDAREX_AddMediaWithDate(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_AddMediaWithDate(result);
        }

        public DorsaLix.CResult<DorsaLix.CMediaFile> SELDAREX_AddMedia(string domainGuid, string appShortName, string tokenGuid, string name, string filePath, string url, int duration) {
            return base.Channel.SELDAREX_AddMedia(domainGuid, appShortName, tokenGuid, name, filePath, url, duration);
        }

        public System.IAsyncResult BeginSELDAREX_AddMedia(string domainGuid, string appShortName, string tokenGuid, string name, string filePath, string url, int duration, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_AddMedia(domainGuid, appShortName, tokenGuid, name, filePath, url, duration, callback, asyncState);
        }

        public DorsaLix.CResult<DorsaLix.CMediaFile> EndSELDAREX_AddMedia(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_AddMedia(result);
        }

        public DorsaLix.CResult<DorsaLix.CMediaFile> SELDAREX_SaveMedia(string guidToken, string soundName, byte[] soundData) {
            return base.Channel.SELDAREX_SaveMedia(guidToken, soundName, soundData);
        }

        public System.IAsyncResult BeginSELDAREX_SaveMedia(string guidToken, string soundName, byte[] soundData, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_SaveMedia(guidToken, soundName, soundData, callback, asyncState);
        }

        public DorsaLix.CResult<DorsaLix.CMediaFile> EndSELDAREX_SaveMedia(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_SaveMedia(result);
        }

        public DorsaLix.CResult<DorsaLix.CMediaFile> SELDAREX_SaveAnnouncement(string guidToken, string domainGuid, DorsaLix.CMediaFile mediaFile, byte[] mediaData) {
            return base.Channel.SELDAREX_SaveAnnouncement(guidToken, domainGuid, mediaFile, mediaData);
        }

        public System.IAsyncResult BeginSELDAREX_SaveAnnouncement(string guidToken, string domainGuid, DorsaLix.CMediaFile mediaFile, byte[] mediaData, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_SaveAnnouncement(guidToken, domainGuid, mediaFile, mediaData, callback, asyncState);
        }

        public DorsaLix.CResult<DorsaLix.CMediaFile> EndSELDAREX_SaveAnnouncement(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_SaveAnnouncement(result);
        }

        public DorsaLix.CResult<DorsaLix.CMediaFile> SELDAREX_CreateIncomingCallMediaFile(string guidToken, string mediaGuid) {
            return base.Channel.SELDAREX_CreateIncomingCallMediaFile(guidToken, mediaGuid);
        }

        public System.IAsyncResult BeginSELDAREX_CreateIncomingCallMediaFile(string guidToken, string mediaGuid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_CreateIncomingCallMediaFile(guidToken, mediaGuid, callback, asyncState);
        }

        public DorsaLix.CResult<DorsaLix.CMediaFile> EndSELDAREX_CreateIncomingCallMediaFile(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_CreateIncomingCallMediaFile(result);
        }

        public DorsaLix.CResult<DorsaLix.CMediaFile> SELDAREX_GetIncomingCallMediaFile(string guidToken) {
            return base.Channel.SELDAREX_GetIncomingCallMediaFile(guidToken);
        }

        public System.IAsyncResult BeginSELDAREX_GetIncomingCallMediaFile(string guidToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_GetIncomingCallMediaFile(guidToken, callback, asyncState);
        }

        public DorsaLix.CResult<DorsaLix.CMediaFile> EndSELDAREX_GetIncomingCallMediaFile(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_GetIncomingCallMediaFile(result);
        }

        public DorsaLix.CResult<DorsaLix.CMediaFile> SELDAREX_SaveMediaInfoName(string mediaGuid, string name) {
            return base.Channel.SELDAREX_SaveMediaInfoName(mediaGuid, name);
        }

        public System.IAsyncResult BeginSELDAREX_SaveMediaInfoName(string mediaGuid, string name, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_SaveMediaInfoName(mediaGuid, name, callback, asyncState);
        }

        public DorsaLix.CResult<DorsaLix.CMediaFile> EndSELDAREX_SaveMediaInfoName(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_SaveMediaInfoName(result);
        }

        public DorsaLix.CResult SELDAREX_DeleteMediaFile(DorsaLix.CMediaFile mediaFile) {
            return base.Channel.SELDAREX_DeleteMediaFile(mediaFile);
        }

        public System.IAsyncResult BeginSELDAREX_DeleteMediaFile(DorsaLix.CMediaFile mediaFile, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_DeleteMediaFile(mediaFile, callback, asyncState);
        }

        public DorsaLix.CResult EndSELDAREX_DeleteMediaFile(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_DeleteMediaFile(result);
        }

        public DorsaLix.CResult<DorsaLix.CMediaFile[]> SELDAREX_GetUserMediaInfoByApp(string appShortName, string tokenGuid) {
            return base.Channel.SELDAREX_GetUserMediaInfoByApp(appShortName, tokenGuid);
        }

        public System.IAsyncResult BeginSELDAREX_GetUserMediaInfoByApp(string appShortName, string tokenGuid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_GetUserMediaInfoByApp(appShortName, tokenGuid, callback, asyncState);
        }

        public DorsaLix.CResult<DorsaLix.CMediaFile[]> EndSELDAREX_GetUserMediaInfoByApp(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_GetUserMediaInfoByApp(result);
        }

        public DorsaLix.CResult<DorsaLix.CMediaFile[]> SELDAREX_GetUserMediaInfo(string tokenGuid) {
            return base.Channel.SELDAREX_GetUserMediaInfo(tokenGuid);
        }

        public System.IAsyncResult BeginSELDAREX_GetUserMediaInfo(string tokenGuid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_GetUserMediaInfo(tokenGuid, callback, asyncState);
        }

        public DorsaLix.CResult<DorsaLix.CMediaFile[]> EndSELDAREX_GetUserMediaInfo(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_GetUserMediaInfo(result);
        }

        public DorsaLix.CResult<DorsaLix.CMediaFile> SELDAREX_GetMediaInfo(string mediaGuid) {
            return base.Channel.SELDAREX_GetMediaInfo(mediaGuid);
        }

        public System.IAsyncResult BeginSELDAREX_GetMediaInfo(string mediaGuid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_GetMediaInfo(mediaGuid, callback, asyncState);
        }

        public DorsaLix.CResult<DorsaLix.CMediaFile> EndSELDAREX_GetMediaInfo(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_GetMediaInfo(result);
        }

        public DorsaLix.CResult<DorsaLix.CMediaFile> SELDAREX_MailGetDefaultAnnouncement(string tokenGuid) {
            return base.Channel.SELDAREX_MailGetDefaultAnnouncement(tokenGuid);
        }

        public System.IAsyncResult BeginSELDAREX_MailGetDefaultAnnouncement(string tokenGuid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_MailGetDefaultAnnouncement(tokenGuid, callback, asyncState);
        }

        public DorsaLix.CResult<DorsaLix.CMediaFile> EndSELDAREX_MailGetDefaultAnnouncement(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_MailGetDefaultAnnouncement(result);
        }

        public DorsaLix.CResult<DorsaLix.CMediaFile> SELDAREX_MailGetOnlineAnnouncementByUser(string tokenGuid) {
            return base.Channel.SELDAREX_MailGetOnlineAnnouncementByUser(tokenGuid);
        }

        public System.IAsyncResult BeginSELDAREX_MailGetOnlineAnnouncementByUser(string tokenGuid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_MailGetOnlineAnnouncementByUser(tokenGuid, callback, asyncState);
        }

        public DorsaLix.CResult<DorsaLix.CMediaFile> EndSELDAREX_MailGetOnlineAnnouncementByUser(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_MailGetOnlineAnnouncementByUser(result);
        }

        public DorsaLix.CResult<DorsaLix.CMediaFile> SELDAREX_MailSetOnlineAnnouncementByGuid(string tokenGuid, string mediaGuid) {
            return base.Channel.SELDAREX_MailSetOnlineAnnouncementByGuid(tokenGuid, mediaGuid);
        }

        public System.IAsyncResult BeginSELDAREX_MailSetOnlineAnnouncementByGuid(string tokenGuid, string mediaGuid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_MailSetOnlineAnnouncementByGuid(tokenGuid, mediaGuid, callback, asyncState);
        }

        public DorsaLix.CResult<DorsaLix.CMediaFile> EndSELDAREX_MailSetOnlineAnnouncementByGuid(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_MailSetOnlineAnnouncementByGuid(result);
        }

        public DorsaLix.CResult<DorsaLix.CMediaFile> SELDAREX_MailGetSimpleAnnouncementByUser(string tokenGuid) {
            return base.Channel.SELDAREX_MailGetSimpleAnnouncementByUser(tokenGuid);
        }

        public System.IAsyncResult BeginSELDAREX_MailGetSimpleAnnouncementByUser(string tokenGuid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_MailGetSimpleAnnouncementByUser(tokenGuid, callback, asyncState);
        }

        public DorsaLix.CResult<DorsaLix.CMediaFile> EndSELDAREX_MailGetSimpleAnnouncementByUser(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_MailGetSimpleAnnouncementByUser(result);
        }

        public DorsaLix.CResult<DorsaLix.CMediaFile> SELDAREX_MailSetSimpleAnnouncementByGuid(string tokenGuid, string mediaGuid) {
            return base.Channel.SELDAREX_MailSetSimpleAnnouncementByGuid(tokenGuid, mediaGuid);
        }

        public System.IAsyncResult BeginSELDAREX_MailSetSimpleAnnouncementByGuid(string tokenGuid, string mediaGuid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_MailSetSimpleAnnouncementByGuid(tokenGuid, mediaGuid, callback, asyncState);
        }

        public DorsaLix.CResult<DorsaLix.CMediaFile> EndSELDAREX_MailSetSimpleAnnouncementByGuid(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_MailSetSimpleAnnouncementByGuid(result);
        }

        public DorsaLix.CResult<DorsaLix.CMediaFile> SELDAREX_MailGetPresetAnnouncementByUser(string tokenGuid) {
            return base.Channel.SELDAREX_MailGetPresetAnnouncementByUser(tokenGuid);
        }

        public System.IAsyncResult BeginSELDAREX_MailGetPresetAnnouncementByUser(string tokenGuid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_MailGetPresetAnnouncementByUser(tokenGuid, callback, asyncState);
        }

        public DorsaLix.CResult<DorsaLix.CMediaFile> EndSELDAREX_MailGetPresetAnnouncementByUser(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_MailGetPresetAnnouncementByUser(result);
        }

        public DorsaLix.CResult<DorsaLix.CMediaFile> SELDAREX_MailSetPresetAnnouncementByGuid(string tokenGuid, string mediaGuid) {
            return base.Channel.SELDAREX_MailSetPresetAnnouncementByGuid(tokenGuid, mediaGuid);
        }

        public System.IAsyncResult BeginSELDAREX_MailSetPresetAnnouncementByGuid(string tokenGuid, string mediaGuid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_MailSetPresetAnnouncementByGuid(tokenGuid, mediaGuid, callback, asyncState);
        }

        public DorsaLix.CResult<DorsaLix.CMediaFile> EndSELDAREX_MailSetPresetAnnouncementByGuid(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_MailSetPresetAnnouncementByGuid(result);
        }

        public DorsaLix.CResult SELDAREX_MailChangeMessageStateAndSendEvent(string tokenGuid, string docGuid, RaldaNo.EMailMessageState state) {
            return base.Channel.SELDAREX_MailChangeMessageStateAndSendEvent(tokenGuid, docGuid, state);
        }

        public System.IAsyncResult BeginSELDAREX_MailChangeMessageStateAndSendEvent(string tokenGuid, string docGuid, RaldaNo.EMailMessageState state, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_MailChangeMessageStateAndSendEvent(tokenGuid, docGuid, state, callback, asyncState);
        }

        public DorsaLix.CResult EndSELDAREX_MailChangeMessageStateAndSendEvent(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_MailChangeMessageStateAndSendEvent(result);
        }

        public DorsaLix.CResult<DorsaLix.CMediaFile> SELDAREX_ConvertAnnouncementFile(string mediaFileId, string mediaFileType) {
            return base.Channel.SELDAREX_ConvertAnnouncementFile(mediaFileId, mediaFileType);
        }

        public System.IAsyncResult BeginSELDAREX_ConvertAnnouncementFile(string mediaFileId, string mediaFileType, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_ConvertAnnouncementFile(mediaFileId, mediaFileType, callback, asyncState);
        }

        public DorsaLix.CResult<DorsaLix.CMediaFile> EndSELDAREX_ConvertAnnouncementFile(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_ConvertAnnouncementFile(result);
        }

        public DorsaLix.CResult<DorsaLix.CDocument> SELDAREX_ConvertMessageFile(string docId, string mediaFileType) {
            return base.Channel.SELDAREX_ConvertMessageFile(docId, mediaFileType);
        }

        public System.IAsyncResult BeginSELDAREX_ConvertMessageFile(string docId, string mediaFileType, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_ConvertMessageFile(docId, mediaFileType, callback, asyncState);
        }

        public DorsaLix.CResult<DorsaLix.CDocument> EndSELDAREX_ConvertMessageFile(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_ConvertMessageFile(result);
        }

        public DorsaLix.CResult<DorsaLix.CRecord> SELDAREX_ConvertRecordFile(string recordFileId, string recordFileType) {
            return base.Channel.SELDAREX_ConvertRecordFile(recordFileId, recordFileType);
        }

        public System.IAsyncResult BeginSELDAREX_ConvertRecordFile(string recordFileId, string recordFileType, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_ConvertRecordFile(recordFileId, recordFileType, callback, asyncState);
        }

        public DorsaLix.CResult<DorsaLix.CRecord> EndSELDAREX_ConvertRecordFile(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_ConvertRecordFile(result);
        }
    }
}
#pragma warning restore 1591
