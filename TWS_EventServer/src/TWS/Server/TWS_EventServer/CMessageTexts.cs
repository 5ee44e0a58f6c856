namespace Telvirex.TWS.Server.TWS_EventServer
{
    /// <summary>
    /// Texts of the event server's messages.
    /// </summary>
    internal static class CMessageTexts
    {
        internal const string CERTIFICATE_NO_FOUNDED = "Certificate file not found: ";
    }
}
