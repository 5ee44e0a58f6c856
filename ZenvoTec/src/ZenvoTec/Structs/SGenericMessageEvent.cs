namespace ZenvoTec.Structs
{
    #region SGenericMessageEvent

    /// <summary>
    /// Use this struct to send from Application_MessageEvent(messenger, message )
    /// </summary>
    public struct SGenericMessageEvent
    {
        /// <summary>
        /// These constants are message names, so the sending code and every handler must use the
        /// same string.
        /// </summary>
        public const string PictureChanged = "PictureChanged";
        public const string IPAddress = "IPAddress";
        public const string PlugIn = "PlugIn";
        public const string SyncMyUI = "SyncMyUI";
    }
    #endregion
}
