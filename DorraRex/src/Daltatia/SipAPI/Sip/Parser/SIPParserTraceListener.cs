namespace Daltatia.SipAPI.Sip.Parser
{

    /// <summary>
    /// A simple interface to log trace messages
    /// </summary>
    public interface SIPParserTraceListener
    {

	    /// <summary>
	    /// handle a trace message, ie. write it to the console, a gui, a logfile. </summary>
	    /// <param name="messageText">
	    ///            the detailed error message </param>
	    void handleTrace(string messageText);

    }

}
