namespace Telvirex.Script
{
    /// <summary>
    /// Stand-in for the mail server (voicemail) script, which stands nowhere in the repository: the
    /// rules script hands it a call on a media session (the session id ends the parameters) for
    /// the message to be recorded. No voicemail engine is in this build: it only traces the
    /// hand-over and leaves the session as it is.
    /// </summary>
    public class TWS_MailServer : System.MarshalByRefObject
    {
        public void StartScript(string parameters, IMediaService media)
        {
            TWS_Logger.ClTrace.WriteLine("TWS_MailServer (stand-in): no voicemail engine in this build, call left on the media session: {0}", new object[] { parameters });
        }
    }
}
