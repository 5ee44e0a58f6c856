using Daltatia.SipAPI.Sip.Header;
using Daltatia.SipAPI.Util;

namespace Daltatia.SipAPI.Sip.Parser
{
    /// <summary> 
    /// WWWAuthenticateHeader parser. This parses the following header.
    /// <code>
    /// WWW-Authenticate: Digest realm="realm", nonce="&lt;nonce-value&gt;",opaque="&lt;opaque-value&gt;",stale="[true|false]",algorithm="[MD5|token]"
    /// </code>
    /// 
    /// This will parse the current while WWW-Authenticate header value cointained
    /// in a SIP Message. If you want to parse a individual WWW-Authenticate header
    /// then you can pass it to its constructor (in the inherited ChallengeParser class).
    /// Please note that  the WWW-Authenticte header does not contain a contact field.
    /// </summary>
    public class WWWAuthenticateParser : ChallengeParser
    {

        /// <summary>  constructor.
        /// 
        /// </summary>
        public WWWAuthenticateParser(string wwwAuthenticate)
            : base(wwwAuthenticate)
        {
        }

        /// <summary> Constructor when we are given a lexer
        /// </summary>
        protected WWWAuthenticateParser(Lexer lexer)
            : base(lexer)
        {
        }

        /// <summary> Get the WWW-Authenticate field
        /// 
        /// </summary>
        public override SIPHeader parse()
        {
            try
            {
                // The header name and colon are consumed here, and ChallengeParser reads the
                // scheme and its parameters into wwwAuthenticate.
                headerName(TokenTypes.WWW_AUTHENTICATE);
                var wwwAuthenticate = new WWWAuthenticate();
                this.parse(wwwAuthenticate);
                return wwwAuthenticate;
            }
            finally
            {
            }
        }
    }
}
