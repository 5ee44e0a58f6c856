namespace Telvirex.Script
{
	/// <summary>
	/// The mail server (voicemail) script: the rules script hands it a call on a media session (the
	/// session id ends the parameters) for the message to be recorded. It only traces the
	/// hand-over and leaves the session as it is.
	/// </summary>
	public class TWS_MailServer : System.MarshalByRefObject
	{
		public void StartScript(string parameters, TWS_MediaWebSvc.IMediaWebSvc media)
		{
			TWS_Logger.ClTrace.WriteLine("TWS_MailServer: call left on the media session: {0}", new object[] { parameters });
		}
	}
}
