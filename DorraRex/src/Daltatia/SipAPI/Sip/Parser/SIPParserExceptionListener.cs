using Daltatia.SipAPI.Sip.Message;
using Daltatia.SipAPI.Util;

namespace Daltatia.SipAPI.Sip.Parser
{

    /// <summary>
    /// Interface for exeption handling during the parsing.
    /// </summary>
    public interface SIPParserExceptionListener
    {

	    /// <summary>
	    /// Handles exceptions raised during parsing.
	    /// </summary>
	    /// <param name="ex"> The raised Exception </param>
	    /// <param name="sipMessage"> The SIP message including the erronous header </param>
	    /// <param name="headerClass"> The header of the exception has raised </param>
	    /// <param name="headerText"> The unparsed header text </param>
	    /// <param name="messageText"> The unpraced message text</param>
	    void handleException(System.Exception ex, SIPMessage sipMessage, System.Type headerClass, string headerText, string messageText);

    }

}
