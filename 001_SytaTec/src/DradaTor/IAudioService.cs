using System;
using System.CodeDom.Compiler;
using System.ServiceModel;
using RaldaNo;
using DorsaLix;

namespace DradaTor
{
    // 注意: 您可以使用 [重構] 功能表上的 [重新命名] 命令同時變更程式碼和設定檔中的介面名稱 "IAudioService"。
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [ServiceContract(ConfigurationName = "DradaTor.IAudioService")]
    public interface IAudioService
    {
        #region SELDAREX_MediaFile功能
        #region 新建MediaFile檔名
        /// <summary>
        /// 取得其​​中一個新的文檔名稱。
        /// </summary>
        /// <param name="domainGuid"></param>
        /// <returns></returns>
        [OperationContract(Action = "http://tempuri.org/IAudioService/SELDAREX_GetNewMediaFileName", ReplyAction = "http://tempuri.org/IAudioService/SELDAREX_GetNewMediaFileNameResponse")]
        CResult<string> SELDAREX_GetNewMediaFileName(string domainGuid, string appShortName, string tokenGuid);
        [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/IAudioService/SELDAREX_GetNewMediaFileName", ReplyAction = "http://tempuri.org/IAudioService/SELDAREX_GetNewMediaFileNameResponse")]
        IAsyncResult BeginSELDAREX_GetNewMediaFileName(string domainGuid, string appShortName, string tokenGuid, AsyncCallback callback, object asyncState);
        CResult<string> EndSELDAREX_GetNewMediaFileName(IAsyncResult result);
        #endregion
        #region 新增媒體檔案
        /// <summary>
        /// 新增媒體檔，自訂時間範圍
        /// </summary>
        [OperationContract(Action = "http://tempuri.org/IAudioService/SELDAREX_AddMediaWithDate", ReplyAction = "http://tempuri.org/IAudioService/SELDAREX_AddMediaWithDateResponse")]
        CResult<CMediaFile> SELDAREX_AddMediaWithDate(string domainGuid, string appShortName,
            string tokenGuid, string name, string filePath, string url, int duration, DateTime dateStart, DateTime dateEnd);
        [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/IAudioService/SELDAREX_AddMediaWithDate", ReplyAction = "http://tempuri.org/IAudioService/SELDAREX_AddMediaWithDateResponse")]
        IAsyncResult BeginSELDAREX_AddMediaWithDate(string domainGuid, string appShortName,
            string tokenGuid, string name, string filePath, string url, int duration, DateTime dateStart, DateTime dateEnd, AsyncCallback callback, object asyncState);
        CResult<CMediaFile> EndSELDAREX_AddMediaWithDate(IAsyncResult result);
        /// <summary>
        /// 新增媒體檔
        /// </summary>
        [OperationContract(Action = "http://tempuri.org/IAudioService/SELDAREX_AddMedia", ReplyAction = "http://tempuri.org/IAudioService/SELDAREX_AddMediaResponse")]
        CResult<CMediaFile> SELDAREX_AddMedia(string domainGuid, string appShortName, string tokenGuid, string name, string filePath, string url, int duration);
        [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/IAudioService/SELDAREX_AddMedia", ReplyAction = "http://tempuri.org/IAudioService/SELDAREX_AddMediaResponse")]
        IAsyncResult BeginSELDAREX_AddMedia(string domainGuid, string appShortName, string tokenGuid, string name, string filePath, string url, int duration, AsyncCallback callback, object asyncState);
        CResult<CMediaFile> EndSELDAREX_AddMedia(IAsyncResult result);
        /// <summary>
        /// 儲存媒體檔
        /// </summary>
        [OperationContract(Action = "http://tempuri.org/IAudioService/SELDAREX_SaveMedia", ReplyAction = "http://tempuri.org/IAudioService/SELDAREX_SaveMediaResponse")]
        CResult<CMediaFile> SELDAREX_SaveMedia(string guidToken, string soundName, byte[] soundData);
        [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/IAudioService/SELDAREX_SaveMedia", ReplyAction = "http://tempuri.org/IAudioService/SELDAREX_SaveMediaResponse")]
        IAsyncResult BeginSELDAREX_SaveMedia(string guidToken, string soundName, byte[] soundData, AsyncCallback callback, object asyncState);
        CResult<CMediaFile> EndSELDAREX_SaveMedia(IAsyncResult result);

        /// <summary>
        /// 建立mail報讀
        /// </summary>
        /// <param name="guidToken"></param>
        /// <param name="domainGuid"></param>
        /// <param name="mediaFile"></param>
        /// <param name="mediaData"></param>
        /// <returns></returns>
        [OperationContract(Action = "http://tempuri.org/IAudioService/SELDAREX_SaveAnnouncement", ReplyAction = "http://tempuri.org/IAudioService/SELDAREX_SaveAnnouncementResponse")]
        CResult<CMediaFile> SELDAREX_SaveAnnouncement(string guidToken, string domainGuid, CMediaFile mediaFile, byte[] mediaData);
        [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/IAudioService/SELDAREX_SaveAnnouncement", ReplyAction = "http://tempuri.org/IAudioService/SELDAREX_SaveAnnouncementResponse")]
        IAsyncResult BeginSELDAREX_SaveAnnouncement(string guidToken, string domainGuid, CMediaFile mediaFile, byte[] mediaData, AsyncCallback callback, object asyncState);
        CResult<CMediaFile> EndSELDAREX_SaveAnnouncement(IAsyncResult result);

        [OperationContract(Action = "http://tempuri.org/IAudioService/SELDAREX_CreateIncomingCallMediaFile", ReplyAction = "http://tempuri.org/IAudioService/SELDAREX_CreateIncomingCallMediaFileResponse")]
        CResult<CMediaFile> SELDAREX_CreateIncomingCallMediaFile(string guidToken, string mediaGuid);
        [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/IAudioService/SELDAREX_CreateIncomingCallMediaFile", ReplyAction = "http://tempuri.org/IAudioService/SELDAREX_CreateIncomingCallMediaFileResponse")]
        IAsyncResult BeginSELDAREX_CreateIncomingCallMediaFile(string guidToken, string mediaGuid, AsyncCallback callback, object asyncState);
        CResult<CMediaFile> EndSELDAREX_CreateIncomingCallMediaFile(IAsyncResult result);

        [OperationContract(Action = "http://tempuri.org/IAudioService/SELDAREX_GetIncomingCallMediaFile", ReplyAction = "http://tempuri.org/IAudioService/SELDAREX_GetIncomingCallMediaFileResponse")]
        CResult<CMediaFile> SELDAREX_GetIncomingCallMediaFile(string guidToken);
        [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/IAudioService/SELDAREX_GetIncomingCallMediaFile", ReplyAction = "http://tempuri.org/IAudioService/SELDAREX_GetIncomingCallMediaFileResponse")]
        IAsyncResult BeginSELDAREX_GetIncomingCallMediaFile(string guidToken, AsyncCallback callback, object asyncState);
        CResult<CMediaFile> EndSELDAREX_GetIncomingCallMediaFile(IAsyncResult result);
        #endregion


        #region 修改媒體檔
        [OperationContract(Action = "http://tempuri.org/IAudioService/SELDAREX_SaveMediaInfoName", ReplyAction = "http://tempuri.org/IAudioService/SELDAREX_SaveMediaInfoNameResponse")]
        CResult<CMediaFile> SELDAREX_SaveMediaInfoName(string mediaGuid, string name);
        [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/IAudioService/SELDAREX_SaveMediaInfoName", ReplyAction = "http://tempuri.org/IAudioService/SELDAREX_SaveMediaInfoNameResponse")]
        IAsyncResult BeginSELDAREX_SaveMediaInfoName(string mediaGuid, string name, AsyncCallback callback, object asyncState);
        CResult<CMediaFile> EndSELDAREX_SaveMediaInfoName(IAsyncResult result);
        #endregion

        #region 刪除媒體檔
        [OperationContract(Action = "http://tempuri.org/IAudioService/SELDAREX_DeleteMediaFile", ReplyAction = "http://tempuri.org/IAudioService/SELDAREX_DeleteMediaFileResponse")]
        [ServiceKnownType(typeof(CResult<CMediaFile>))]
        [ServiceKnownType(typeof(CResult<CMediaFile[]>))]
        [ServiceKnownType(typeof(CResult<CDocument>))]
        [ServiceKnownType(typeof(CResult<CRecord>))]
        [ServiceKnownType(typeof(CResult<string>))]
        CResult SELDAREX_DeleteMediaFile(CMediaFile mediaFile);
        [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/IAudioService/SELDAREX_DeleteMediaFile", ReplyAction = "http://tempuri.org/IAudioService/SELDAREX_DeleteMediaFileResponse")]
        IAsyncResult BeginSELDAREX_DeleteMediaFile(CMediaFile mediaFile, AsyncCallback callback, object asyncState);
        CResult EndSELDAREX_DeleteMediaFile(IAsyncResult result);
        #endregion
        #region 取得媒體檔
        [OperationContract(Action = "http://tempuri.org/IAudioService/SELDAREX_GetUserMediaInfoByApp", ReplyAction = "http://tempuri.org/IAudioService/SELDAREX_GetUserMediaInfoByAppResponse")]
        CResult<CMediaFile[]> SELDAREX_GetUserMediaInfoByApp(string appShortName, string tokenGuid);
        [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/IAudioService/SELDAREX_GetUserMediaInfoByApp", ReplyAction = "http://tempuri.org/IAudioService/SELDAREX_GetUserMediaInfoByAppResponse")]
        IAsyncResult BeginSELDAREX_GetUserMediaInfoByApp(string appShortName, string tokenGuid, AsyncCallback callback, object asyncState);
        CResult<CMediaFile[]> EndSELDAREX_GetUserMediaInfoByApp(IAsyncResult result);
        [OperationContract(Action = "http://tempuri.org/IAudioService/SELDAREX_GetUserMediaInfo", ReplyAction = "http://tempuri.org/IAudioService/SELDAREX_GetUserMediaInfoResponse")]
        CResult<CMediaFile[]> SELDAREX_GetUserMediaInfo(string tokenGuid);
        [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/IAudioService/SELDAREX_GetUserMediaInfo", ReplyAction = "http://tempuri.org/IAudioService/SELDAREX_GetUserMediaInfoResponse")]
        IAsyncResult BeginSELDAREX_GetUserMediaInfo(string tokenGuid, AsyncCallback callback, object asyncState);
        CResult<CMediaFile[]> EndSELDAREX_GetUserMediaInfo(IAsyncResult result);
        [OperationContract(Action = "http://tempuri.org/IAudioService/SELDAREX_GetMediaInfo", ReplyAction = "http://tempuri.org/IAudioService/SELDAREX_GetMediaInfoResponse")]
        CResult<CMediaFile> SELDAREX_GetMediaInfo(string mediaGuid);
        [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/IAudioService/SELDAREX_GetMediaInfo", ReplyAction = "http://tempuri.org/IAudioService/SELDAREX_GetMediaInfoResponse")]
        IAsyncResult BeginSELDAREX_GetMediaInfo(string mediaGuid, AsyncCallback callback, object asyncState);
        CResult<CMediaFile> EndSELDAREX_GetMediaInfo(IAsyncResult result);
        #region Mail
        #region 取得Mail媒體檔
        //Announcement為音檔服務對應到的說明類型
        //
        //Default是系統預設語音檔
        //Preset是使用者自訂語音檔
        //Simple是柔性化讀取語音
        //Online是線上讀取媒體檔
        [OperationContract(Action = "http://tempuri.org/IAudioService/SELDAREX_MailGetDefaultAnnouncement", ReplyAction = "http://tempuri.org/IAudioService/SELDAREX_MailGetDefaultAnnouncementResponse")]
        CResult<CMediaFile> SELDAREX_MailGetDefaultAnnouncement(string tokenGuid);
        [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/IAudioService/SELDAREX_MailGetDefaultAnnouncement", ReplyAction = "http://tempuri.org/IAudioService/SELDAREX_MailGetDefaultAnnouncementResponse")]
        IAsyncResult BeginSELDAREX_MailGetDefaultAnnouncement(string tokenGuid, AsyncCallback callback, object asyncState);
        CResult<CMediaFile> EndSELDAREX_MailGetDefaultAnnouncement(IAsyncResult result);
        [OperationContract(Action = "http://tempuri.org/IAudioService/SELDAREX_MailGetOnlineAnnouncementByUser", ReplyAction = "http://tempuri.org/IAudioService/SELDAREX_MailGetOnlineAnnouncementByUserResponse")]
        CResult<CMediaFile> SELDAREX_MailGetOnlineAnnouncementByUser(string tokenGuid);
        [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/IAudioService/SELDAREX_MailGetOnlineAnnouncementByUser", ReplyAction = "http://tempuri.org/IAudioService/SELDAREX_MailGetOnlineAnnouncementByUserResponse")]
        IAsyncResult BeginSELDAREX_MailGetOnlineAnnouncementByUser(string tokenGuid, AsyncCallback callback, object asyncState);
        CResult<CMediaFile> EndSELDAREX_MailGetOnlineAnnouncementByUser(IAsyncResult result);
        #endregion
        #region 修改Mail媒體檔(關聯表)
        /// <summary>
        /// 修改"線上報讀"
        /// </summary>
        /// <param name="mediaGuid"></param>
        /// <returns></returns>
        [OperationContract(Action = "http://tempuri.org/IAudioService/SELDAREX_MailSetOnlineAnnouncementByGuid", ReplyAction = "http://tempuri.org/IAudioService/SELDAREX_MailSetOnlineAnnouncementByGuidResponse")]
        CResult<CMediaFile> SELDAREX_MailSetOnlineAnnouncementByGuid(string tokenGuid, string mediaGuid);
        [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/IAudioService/SELDAREX_MailSetOnlineAnnouncementByGuid", ReplyAction = "http://tempuri.org/IAudioService/SELDAREX_MailSetOnlineAnnouncementByGuidResponse")]
        IAsyncResult BeginSELDAREX_MailSetOnlineAnnouncementByGuid(string tokenGuid, string mediaGuid, AsyncCallback callback, object asyncState);
        CResult<CMediaFile> EndSELDAREX_MailSetOnlineAnnouncementByGuid(IAsyncResult result);
        #endregion

        [OperationContract(Action = "http://tempuri.org/IAudioService/SELDAREX_MailGetSimpleAnnouncementByUser", ReplyAction = "http://tempuri.org/IAudioService/SELDAREX_MailGetSimpleAnnouncementByUserResponse")]
        CResult<CMediaFile> SELDAREX_MailGetSimpleAnnouncementByUser(string tokenGuid);
        [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/IAudioService/SELDAREX_MailGetSimpleAnnouncementByUser", ReplyAction = "http://tempuri.org/IAudioService/SELDAREX_MailGetSimpleAnnouncementByUserResponse")]
        IAsyncResult BeginSELDAREX_MailGetSimpleAnnouncementByUser(string tokenGuid, AsyncCallback callback, object asyncState);
        CResult<CMediaFile> EndSELDAREX_MailGetSimpleAnnouncementByUser(IAsyncResult result);
        /// <summary>
        /// 修改"簡易報讀"
        /// </summary>
        /// <param name="mediaGuid"></param>
        /// <returns></returns>
        [OperationContract(Action = "http://tempuri.org/IAudioService/SELDAREX_MailSetSimpleAnnouncementByGuid", ReplyAction = "http://tempuri.org/IAudioService/SELDAREX_MailSetSimpleAnnouncementByGuidResponse")]
        CResult<CMediaFile> SELDAREX_MailSetSimpleAnnouncementByGuid(string tokenGuid, string mediaGuid);
        [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/IAudioService/SELDAREX_MailSetSimpleAnnouncementByGuid", ReplyAction = "http://tempuri.org/IAudioService/SELDAREX_MailSetSimpleAnnouncementByGuidResponse")]
        IAsyncResult BeginSELDAREX_MailSetSimpleAnnouncementByGuid(string tokenGuid, string mediaGuid, AsyncCallback callback, object asyncState);
        CResult<CMediaFile> EndSELDAREX_MailSetSimpleAnnouncementByGuid(IAsyncResult result);

        [OperationContract(Action = "http://tempuri.org/IAudioService/SELDAREX_MailGetPresetAnnouncementByUser", ReplyAction = "http://tempuri.org/IAudioService/SELDAREX_MailGetPresetAnnouncementByUserResponse")]
        CResult<CMediaFile> SELDAREX_MailGetPresetAnnouncementByUser(string tokenGuid);
        [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/IAudioService/SELDAREX_MailGetPresetAnnouncementByUser", ReplyAction = "http://tempuri.org/IAudioService/SELDAREX_MailGetPresetAnnouncementByUserResponse")]
        IAsyncResult BeginSELDAREX_MailGetPresetAnnouncementByUser(string tokenGuid, AsyncCallback callback, object asyncState);
        CResult<CMediaFile> EndSELDAREX_MailGetPresetAnnouncementByUser(IAsyncResult result);

        /// <summary>
        /// 修改"標準報讀"
        /// </summary>
        /// <param name="mediaGuid"></param>
        /// <returns></returns>
        [OperationContract(Action = "http://tempuri.org/IAudioService/SELDAREX_MailSetPresetAnnouncementByGuid", ReplyAction = "http://tempuri.org/IAudioService/SELDAREX_MailSetPresetAnnouncementByGuidResponse")]
        CResult<CMediaFile> SELDAREX_MailSetPresetAnnouncementByGuid(string tokenGuid, string mediaGuid);
        [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/IAudioService/SELDAREX_MailSetPresetAnnouncementByGuid", ReplyAction = "http://tempuri.org/IAudioService/SELDAREX_MailSetPresetAnnouncementByGuidResponse")]
        IAsyncResult BeginSELDAREX_MailSetPresetAnnouncementByGuid(string tokenGuid, string mediaGuid, AsyncCallback callback, object asyncState);
        CResult<CMediaFile> EndSELDAREX_MailSetPresetAnnouncementByGuid(IAsyncResult result);
        [OperationContract(Action = "http://tempuri.org/IAudioService/SELDAREX_MailChangeMessageStateAndSendEvent", ReplyAction = "http://tempuri.org/IAudioService/SELDAREX_MailChangeMessageStateAndSendEventResponse")]
        [ServiceKnownType(typeof(CResult<CMediaFile>))]
        [ServiceKnownType(typeof(CResult<CMediaFile[]>))]
        [ServiceKnownType(typeof(CResult<CDocument>))]
        [ServiceKnownType(typeof(CResult<CRecord>))]
        [ServiceKnownType(typeof(CResult<string>))]
        CResult SELDAREX_MailChangeMessageStateAndSendEvent(string tokenGuid, string docGuid, EMailMessageState state);
        [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/IAudioService/SELDAREX_MailChangeMessageStateAndSendEvent", ReplyAction = "http://tempuri.org/IAudioService/SELDAREX_MailChangeMessageStateAndSendEventResponse")]
        IAsyncResult BeginSELDAREX_MailChangeMessageStateAndSendEvent(string tokenGuid, string docGuid, EMailMessageState state, AsyncCallback callback, object asyncState);
        CResult EndSELDAREX_MailChangeMessageStateAndSendEvent(IAsyncResult result);
        #endregion


        #endregion

        #region 轉換媒體檔
        [OperationContract(Action = "http://tempuri.org/IAudioService/SELDAREX_ConvertAnnouncementFile", ReplyAction = "http://tempuri.org/IAudioService/SELDAREX_ConvertAnnouncementFileResponse")]
        CResult<CMediaFile> SELDAREX_ConvertAnnouncementFile(string mediaFileId, string mediaFileType);
        [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/IAudioService/SELDAREX_ConvertAnnouncementFile", ReplyAction = "http://tempuri.org/IAudioService/SELDAREX_ConvertAnnouncementFileResponse")]
        IAsyncResult BeginSELDAREX_ConvertAnnouncementFile(string mediaFileId, string mediaFileType, AsyncCallback callback, object asyncState);
        CResult<CMediaFile> EndSELDAREX_ConvertAnnouncementFile(IAsyncResult result);

        [OperationContract(Action = "http://tempuri.org/IAudioService/SELDAREX_ConvertMessageFile", ReplyAction = "http://tempuri.org/IAudioService/SELDAREX_ConvertMessageFileResponse")]
        CResult<CDocument> SELDAREX_ConvertMessageFile(string docId, string mediaFileType);
        [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/IAudioService/SELDAREX_ConvertMessageFile", ReplyAction = "http://tempuri.org/IAudioService/SELDAREX_ConvertMessageFileResponse")]
        IAsyncResult BeginSELDAREX_ConvertMessageFile(string docId, string mediaFileType, AsyncCallback callback, object asyncState);
        CResult<CDocument> EndSELDAREX_ConvertMessageFile(IAsyncResult result);

        [OperationContract(Action = "http://tempuri.org/IAudioService/SELDAREX_ConvertRecordFile", ReplyAction = "http://tempuri.org/IAudioService/SELDAREX_ConvertRecordFileResponse")]
        CResult<CRecord> SELDAREX_ConvertRecordFile(string recordFileId, string recordFileType);
        [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/IAudioService/SELDAREX_ConvertRecordFile", ReplyAction = "http://tempuri.org/IAudioService/SELDAREX_ConvertRecordFileResponse")]
        IAsyncResult BeginSELDAREX_ConvertRecordFile(string recordFileId, string recordFileType, AsyncCallback callback, object asyncState);
        CResult<CRecord> EndSELDAREX_ConvertRecordFile(IAsyncResult result);
        #endregion

        #endregion

    }
}
