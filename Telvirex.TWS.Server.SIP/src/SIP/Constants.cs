namespace Constants
{
    /// <summary>
    /// Names and texts of the media messages the SIP agent sends (MyCall's end-of-play event) and of
    /// its account acknowledgements (MyAccount.SendAck). The module is the one the media commands
    /// carry (PlayFileSendStart: Module "Audio").
    /// </summary>
    public static class Constants
    {
        public const string ModuleMedia = "Audio";
        public const string CommandPlayEofEvent = "PlayEofEvent";
        public const string RespSuccess = "0";
        public const string RespFailed = "-1";
        public const string ErrDescPlayFileFinished = "PLAY_FILE_FINISHED";
        public const string ErrDescPlayFileNotFinished = "PLAY_FILE_NOT_FINISHED";
        public const string API_INITACCOUNT = "ACCOUNT_INIT";
        public const string API_ACCOUNTLOGON = "ACCOUNT_LOGON";
    }
}
