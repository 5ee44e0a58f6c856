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
        #region TWS_MediaFile功能
        #region 新建MediaFile檔名
        /// <summary>
        /// 取得其​​中一個新的文檔名稱。
        /// </summary>
        /// <param name="domainGuid"></param>
        /// <returns></returns>
        [OperationContract(Action = "http://tempuri.org/IAudioService/TWS_GetNewMediaFileName", ReplyAction = "http://tempuri.org/IAudioService/TWS_GetNewMediaFileNameResponse")]
        CResult<string> TWS_GetNewMediaFileName(string domainGuid, string appShortName, string tokenGuid);
        [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/IAudioService/TWS_GetNewMediaFileName", ReplyAction = "http://tempuri.org/IAudioService/TWS_GetNewMediaFileNameResponse")]
        IAsyncResult BeginTWS_GetNewMediaFileName(string domainGuid, string appShortName, string tokenGuid, AsyncCallback callback, object asyncState);
        CResult<string> EndTWS_GetNewMediaFileName(IAsyncResult result);
        #endregion
        #region 新增媒體檔案
        /// <summary>
        /// 新增媒體檔，自訂時間範圍
        /// </summary>
        [OperationContract(Action = "http://tempuri.org/IAudioService/TWS_AddMediaWithDate", ReplyAction = "http://tempuri.org/IAudioService/TWS_AddMediaWithDateResponse")]
        CResult<CMediaFile> TWS_AddMediaWithDate(string domainGuid, string appShortName,
            string tokenGuid, string name, string filePath, string url, int duration, DateTime dateStart, DateTime dateEnd);
        [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/IAudioService/TWS_AddMediaWithDate", ReplyAction = "http://tempuri.org/IAudioService/TWS_AddMediaWithDateResponse")]
        IAsyncResult BeginTWS_AddMediaWithDate(string domainGuid, string appShortName,
            string tokenGuid, string name, string filePath, string url, int duration, DateTime dateStart, DateTime dateEnd, AsyncCallback callback, object asyncState);
        CResult<CMediaFile> EndTWS_AddMediaWithDate(IAsyncResult result);
        /// <summary>
        /// 新增媒體檔
        /// </summary>
        [OperationContract(Action = "http://tempuri.org/IAudioService/TWS_AddMedia", ReplyAction = "http://tempuri.org/IAudioService/TWS_AddMediaResponse")]
        CResult<CMediaFile> TWS_AddMedia(string domainGuid, string appShortName, string tokenGuid, string name, string filePath, string url, int duration);
        [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/IAudioService/TWS_AddMedia", ReplyAction = "http://tempuri.org/IAudioService/TWS_AddMediaResponse")]
        IAsyncResult BeginTWS_AddMedia(string domainGuid, string appShortName, string tokenGuid, string name, string filePath, string url, int duration, AsyncCallback callback, object asyncState);
        CResult<CMediaFile> EndTWS_AddMedia(IAsyncResult result);
        /// <summary>
        /// 儲存媒體檔
        /// </summary>
        [OperationContract(Action = "http://tempuri.org/IAudioService/TWS_SaveMedia", ReplyAction = "http://tempuri.org/IAudioService/TWS_SaveMediaResponse")]
        CResult<CMediaFile> TWS_SaveMedia(string guidToken, string soundName, byte[] soundData);
        [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/IAudioService/TWS_SaveMedia", ReplyAction = "http://tempuri.org/IAudioService/TWS_SaveMediaResponse")]
        IAsyncResult BeginTWS_SaveMedia(string guidToken, string soundName, byte[] soundData, AsyncCallback callback, object asyncState);
        CResult<CMediaFile> EndTWS_SaveMedia(IAsyncResult result);

        /// <summary>
        /// 建立mail報讀
        /// </summary>
        /// <param name="guidToken"></param>
        /// <param name="domainGuid"></param>
        /// <param name="mediaFile"></param>
        /// <param name="mediaData"></param>
        /// <returns></returns>
        [OperationContract(Action = "http://tempuri.org/IAudioService/TWS_SaveAnnouncement", ReplyAction = "http://tempuri.org/IAudioService/TWS_SaveAnnouncementResponse")]
        CResult<CMediaFile> TWS_SaveAnnouncement(string guidToken, string domainGuid, CMediaFile mediaFile, byte[] mediaData);
        [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/IAudioService/TWS_SaveAnnouncement", ReplyAction = "http://tempuri.org/IAudioService/TWS_SaveAnnouncementResponse")]
        IAsyncResult BeginTWS_SaveAnnouncement(string guidToken, string domainGuid, CMediaFile mediaFile, byte[] mediaData, AsyncCallback callback, object asyncState);
        CResult<CMediaFile> EndTWS_SaveAnnouncement(IAsyncResult result);

        [OperationContract(Action = "http://tempuri.org/IAudioService/TWS_CreateIncomingCallMediaFile", ReplyAction = "http://tempuri.org/IAudioService/TWS_CreateIncomingCallMediaFileResponse")]
        CResult<CMediaFile> TWS_CreateIncomingCallMediaFile(string guidToken, string mediaGuid);
        [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/IAudioService/TWS_CreateIncomingCallMediaFile", ReplyAction = "http://tempuri.org/IAudioService/TWS_CreateIncomingCallMediaFileResponse")]
        IAsyncResult BeginTWS_CreateIncomingCallMediaFile(string guidToken, string mediaGuid, AsyncCallback callback, object asyncState);
        CResult<CMediaFile> EndTWS_CreateIncomingCallMediaFile(IAsyncResult result);

        [OperationContract(Action = "http://tempuri.org/IAudioService/TWS_GetIncomingCallMediaFile", ReplyAction = "http://tempuri.org/IAudioService/TWS_GetIncomingCallMediaFileResponse")]
        CResult<CMediaFile> TWS_GetIncomingCallMediaFile(string guidToken);
        [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/IAudioService/TWS_GetIncomingCallMediaFile", ReplyAction = "http://tempuri.org/IAudioService/TWS_GetIncomingCallMediaFileResponse")]
        IAsyncResult BeginTWS_GetIncomingCallMediaFile(string guidToken, AsyncCallback callback, object asyncState);
        CResult<CMediaFile> EndTWS_GetIncomingCallMediaFile(IAsyncResult result);
        #endregion


        #region 修改媒體檔
        [OperationContract(Action = "http://tempuri.org/IAudioService/TWS_SaveMediaInfoName", ReplyAction = "http://tempuri.org/IAudioService/TWS_SaveMediaInfoNameResponse")]
        CResult<CMediaFile> TWS_SaveMediaInfoName(string mediaGuid, string name);
        [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/IAudioService/TWS_SaveMediaInfoName", ReplyAction = "http://tempuri.org/IAudioService/TWS_SaveMediaInfoNameResponse")]
        IAsyncResult BeginTWS_SaveMediaInfoName(string mediaGuid, string name, AsyncCallback callback, object asyncState);
        CResult<CMediaFile> EndTWS_SaveMediaInfoName(IAsyncResult result);
        #endregion

        #region 刪除媒體檔
        [OperationContract(Action = "http://tempuri.org/IAudioService/TWS_DeleteMediaFile", ReplyAction = "http://tempuri.org/IAudioService/TWS_DeleteMediaFileResponse")]
        [ServiceKnownType(typeof(CResult<CMediaFile>))]
        [ServiceKnownType(typeof(CResult<CMediaFile[]>))]
        [ServiceKnownType(typeof(CResult<CDocument>))]
        [ServiceKnownType(typeof(CResult<CRecord>))]
        [ServiceKnownType(typeof(CResult<string>))]
        CResult TWS_DeleteMediaFile(CMediaFile mediaFile);
        [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/IAudioService/TWS_DeleteMediaFile", ReplyAction = "http://tempuri.org/IAudioService/TWS_DeleteMediaFileResponse")]
        IAsyncResult BeginTWS_DeleteMediaFile(CMediaFile mediaFile, AsyncCallback callback, object asyncState);
        CResult EndTWS_DeleteMediaFile(IAsyncResult result);
        #endregion
        #region 取得媒體檔
        [OperationContract(Action = "http://tempuri.org/IAudioService/TWS_GetUserMediaInfoByApp", ReplyAction = "http://tempuri.org/IAudioService/TWS_GetUserMediaInfoByAppResponse")]
        CResult<CMediaFile[]> TWS_GetUserMediaInfoByApp(string appShortName, string tokenGuid);
        [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/IAudioService/TWS_GetUserMediaInfoByApp", ReplyAction = "http://tempuri.org/IAudioService/TWS_GetUserMediaInfoByAppResponse")]
        IAsyncResult BeginTWS_GetUserMediaInfoByApp(string appShortName, string tokenGuid, AsyncCallback callback, object asyncState);
        CResult<CMediaFile[]> EndTWS_GetUserMediaInfoByApp(IAsyncResult result);
        [OperationContract(Action = "http://tempuri.org/IAudioService/TWS_GetUserMediaInfo", ReplyAction = "http://tempuri.org/IAudioService/TWS_GetUserMediaInfoResponse")]
        CResult<CMediaFile[]> TWS_GetUserMediaInfo(string tokenGuid);
        [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/IAudioService/TWS_GetUserMediaInfo", ReplyAction = "http://tempuri.org/IAudioService/TWS_GetUserMediaInfoResponse")]
        IAsyncResult BeginTWS_GetUserMediaInfo(string tokenGuid, AsyncCallback callback, object asyncState);
        CResult<CMediaFile[]> EndTWS_GetUserMediaInfo(IAsyncResult result);
        [OperationContract(Action = "http://tempuri.org/IAudioService/TWS_GetMediaInfo", ReplyAction = "http://tempuri.org/IAudioService/TWS_GetMediaInfoResponse")]
        CResult<CMediaFile> TWS_GetMediaInfo(string mediaGuid);
        [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/IAudioService/TWS_GetMediaInfo", ReplyAction = "http://tempuri.org/IAudioService/TWS_GetMediaInfoResponse")]
        IAsyncResult BeginTWS_GetMediaInfo(string mediaGuid, AsyncCallback callback, object asyncState);
        CResult<CMediaFile> EndTWS_GetMediaInfo(IAsyncResult result);
        #region Mail
        #region 取得Mail媒體檔
        //Announcement為音檔服務對應到的說明類型
        //
        //Default是系統預設語音檔
        //Preset是使用者自訂語音檔
        //Simple是柔性化讀取語音
        //Online是線上讀取媒體檔
        [OperationContract(Action = "http://tempuri.org/IAudioService/TWS_MailGetDefaultAnnouncement", ReplyAction = "http://tempuri.org/IAudioService/TWS_MailGetDefaultAnnouncementResponse")]
        CResult<CMediaFile> TWS_MailGetDefaultAnnouncement(string tokenGuid);
        [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/IAudioService/TWS_MailGetDefaultAnnouncement", ReplyAction = "http://tempuri.org/IAudioService/TWS_MailGetDefaultAnnouncementResponse")]
        IAsyncResult BeginTWS_MailGetDefaultAnnouncement(string tokenGuid, AsyncCallback callback, object asyncState);
        CResult<CMediaFile> EndTWS_MailGetDefaultAnnouncement(IAsyncResult result);
        [OperationContract(Action = "http://tempuri.org/IAudioService/TWS_MailGetOnlineAnnouncementByUser", ReplyAction = "http://tempuri.org/IAudioService/TWS_MailGetOnlineAnnouncementByUserResponse")]
        CResult<CMediaFile> TWS_MailGetOnlineAnnouncementByUser(string tokenGuid);
        [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/IAudioService/TWS_MailGetOnlineAnnouncementByUser", ReplyAction = "http://tempuri.org/IAudioService/TWS_MailGetOnlineAnnouncementByUserResponse")]
        IAsyncResult BeginTWS_MailGetOnlineAnnouncementByUser(string tokenGuid, AsyncCallback callback, object asyncState);
        CResult<CMediaFile> EndTWS_MailGetOnlineAnnouncementByUser(IAsyncResult result);
        #endregion
        #region 修改Mail媒體檔(關聯表)
        /// <summary>
        /// 修改"線上報讀"
        /// </summary>
        /// <param name="mediaGuid"></param>
        /// <returns></returns>
        [OperationContract(Action = "http://tempuri.org/IAudioService/TWS_MailSetOnlineAnnouncementByGuid", ReplyAction = "http://tempuri.org/IAudioService/TWS_MailSetOnlineAnnouncementByGuidResponse")]
        CResult<CMediaFile> TWS_MailSetOnlineAnnouncementByGuid(string tokenGuid, string mediaGuid);
        [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/IAudioService/TWS_MailSetOnlineAnnouncementByGuid", ReplyAction = "http://tempuri.org/IAudioService/TWS_MailSetOnlineAnnouncementByGuidResponse")]
        IAsyncResult BeginTWS_MailSetOnlineAnnouncementByGuid(string tokenGuid, string mediaGuid, AsyncCallback callback, object asyncState);
        CResult<CMediaFile> EndTWS_MailSetOnlineAnnouncementByGuid(IAsyncResult result);
        #endregion

        [OperationContract(Action = "http://tempuri.org/IAudioService/TWS_MailGetSimpleAnnouncementByUser", ReplyAction = "http://tempuri.org/IAudioService/TWS_MailGetSimpleAnnouncementByUserResponse")]
        CResult<CMediaFile> TWS_MailGetSimpleAnnouncementByUser(string tokenGuid);
        [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/IAudioService/TWS_MailGetSimpleAnnouncementByUser", ReplyAction = "http://tempuri.org/IAudioService/TWS_MailGetSimpleAnnouncementByUserResponse")]
        IAsyncResult BeginTWS_MailGetSimpleAnnouncementByUser(string tokenGuid, AsyncCallback callback, object asyncState);
        CResult<CMediaFile> EndTWS_MailGetSimpleAnnouncementByUser(IAsyncResult result);
        /// <summary>
        /// 修改"簡易報讀"
        /// </summary>
        /// <param name="mediaGuid"></param>
        /// <returns></returns>
        [OperationContract(Action = "http://tempuri.org/IAudioService/TWS_MailSetSimpleAnnouncementByGuid", ReplyAction = "http://tempuri.org/IAudioService/TWS_MailSetSimpleAnnouncementByGuidResponse")]
        CResult<CMediaFile> TWS_MailSetSimpleAnnouncementByGuid(string tokenGuid, string mediaGuid);
        [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/IAudioService/TWS_MailSetSimpleAnnouncementByGuid", ReplyAction = "http://tempuri.org/IAudioService/TWS_MailSetSimpleAnnouncementByGuidResponse")]
        IAsyncResult BeginTWS_MailSetSimpleAnnouncementByGuid(string tokenGuid, string mediaGuid, AsyncCallback callback, object asyncState);
        CResult<CMediaFile> EndTWS_MailSetSimpleAnnouncementByGuid(IAsyncResult result);

        [OperationContract(Action = "http://tempuri.org/IAudioService/TWS_MailGetPresetAnnouncementByUser", ReplyAction = "http://tempuri.org/IAudioService/TWS_MailGetPresetAnnouncementByUserResponse")]
        CResult<CMediaFile> TWS_MailGetPresetAnnouncementByUser(string tokenGuid);
        [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/IAudioService/TWS_MailGetPresetAnnouncementByUser", ReplyAction = "http://tempuri.org/IAudioService/TWS_MailGetPresetAnnouncementByUserResponse")]
        IAsyncResult BeginTWS_MailGetPresetAnnouncementByUser(string tokenGuid, AsyncCallback callback, object asyncState);
        CResult<CMediaFile> EndTWS_MailGetPresetAnnouncementByUser(IAsyncResult result);

        /// <summary>
        /// 修改"標準報讀"
        /// </summary>
        /// <param name="mediaGuid"></param>
        /// <returns></returns>
        [OperationContract(Action = "http://tempuri.org/IAudioService/TWS_MailSetPresetAnnouncementByGuid", ReplyAction = "http://tempuri.org/IAudioService/TWS_MailSetPresetAnnouncementByGuidResponse")]
        CResult<CMediaFile> TWS_MailSetPresetAnnouncementByGuid(string tokenGuid, string mediaGuid);
        [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/IAudioService/TWS_MailSetPresetAnnouncementByGuid", ReplyAction = "http://tempuri.org/IAudioService/TWS_MailSetPresetAnnouncementByGuidResponse")]
        IAsyncResult BeginTWS_MailSetPresetAnnouncementByGuid(string tokenGuid, string mediaGuid, AsyncCallback callback, object asyncState);
        CResult<CMediaFile> EndTWS_MailSetPresetAnnouncementByGuid(IAsyncResult result);
        [OperationContract(Action = "http://tempuri.org/IAudioService/TWS_MailChangeMessageStateAndSendEvent", ReplyAction = "http://tempuri.org/IAudioService/TWS_MailChangeMessageStateAndSendEventResponse")]
        [ServiceKnownType(typeof(CResult<CMediaFile>))]
        [ServiceKnownType(typeof(CResult<CMediaFile[]>))]
        [ServiceKnownType(typeof(CResult<CDocument>))]
        [ServiceKnownType(typeof(CResult<CRecord>))]
        [ServiceKnownType(typeof(CResult<string>))]
        CResult TWS_MailChangeMessageStateAndSendEvent(string tokenGuid, string docGuid, EMailMessageState state);
        [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/IAudioService/TWS_MailChangeMessageStateAndSendEvent", ReplyAction = "http://tempuri.org/IAudioService/TWS_MailChangeMessageStateAndSendEventResponse")]
        IAsyncResult BeginTWS_MailChangeMessageStateAndSendEvent(string tokenGuid, string docGuid, EMailMessageState state, AsyncCallback callback, object asyncState);
        CResult EndTWS_MailChangeMessageStateAndSendEvent(IAsyncResult result);
        #endregion


        #endregion

        #region 轉換媒體檔
        [OperationContract(Action = "http://tempuri.org/IAudioService/TWS_ConvertAnnouncementFile", ReplyAction = "http://tempuri.org/IAudioService/TWS_ConvertAnnouncementFileResponse")]
        CResult<CMediaFile> TWS_ConvertAnnouncementFile(string mediaFileId, string mediaFileType);
        [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/IAudioService/TWS_ConvertAnnouncementFile", ReplyAction = "http://tempuri.org/IAudioService/TWS_ConvertAnnouncementFileResponse")]
        IAsyncResult BeginTWS_ConvertAnnouncementFile(string mediaFileId, string mediaFileType, AsyncCallback callback, object asyncState);
        CResult<CMediaFile> EndTWS_ConvertAnnouncementFile(IAsyncResult result);

        [OperationContract(Action = "http://tempuri.org/IAudioService/TWS_ConvertMessageFile", ReplyAction = "http://tempuri.org/IAudioService/TWS_ConvertMessageFileResponse")]
        CResult<CDocument> TWS_ConvertMessageFile(string docId, string mediaFileType);
        [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/IAudioService/TWS_ConvertMessageFile", ReplyAction = "http://tempuri.org/IAudioService/TWS_ConvertMessageFileResponse")]
        IAsyncResult BeginTWS_ConvertMessageFile(string docId, string mediaFileType, AsyncCallback callback, object asyncState);
        CResult<CDocument> EndTWS_ConvertMessageFile(IAsyncResult result);

        [OperationContract(Action = "http://tempuri.org/IAudioService/TWS_ConvertRecordFile", ReplyAction = "http://tempuri.org/IAudioService/TWS_ConvertRecordFileResponse")]
        CResult<CRecord> TWS_ConvertRecordFile(string recordFileId, string recordFileType);
        [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/IAudioService/TWS_ConvertRecordFile", ReplyAction = "http://tempuri.org/IAudioService/TWS_ConvertRecordFileResponse")]
        IAsyncResult BeginTWS_ConvertRecordFile(string recordFileId, string recordFileType, AsyncCallback callback, object asyncState);
        CResult<CRecord> EndTWS_ConvertRecordFile(IAsyncResult result);
        #endregion

        #endregion

    }
}
