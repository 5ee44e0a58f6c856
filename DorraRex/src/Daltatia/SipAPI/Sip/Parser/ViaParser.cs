using System.Text;
using Daltatia.SipAPI.Sip.Header;
using Daltatia.SipAPI.Util;

namespace Daltatia.SipAPI.Sip.Parser
{
	/// <summary>
	/// Via header parser.
	/// </summary>
	public class ViaParser:HeaderParser
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="via">Header text to parse.</param>
		public ViaParser(string via):base(via)
		{
		}

		/// <summary> Constructor.
		/// @since v1.1
		/// </summary>
		/// <param name="lexer">Lexer to set.</param>
		protected internal ViaParser(Lexer lexer):base(lexer)
		{
		}
	    /// <summary>
		/// parse the Via header
		/// 
		/// @since v1.1
		/// </summary>
		/// <param name="v">
		/// Via header being filled
		/// </param>      
		/// <exception cref="ParseException">when the message does not conform to the sip specifications</exception>
		private void parseVia(Via v)
		{
			//		 sentProtocol
			lexer.match((int) TokenTypes.ID);
			// The token just matched is read back here, so protocol name, version and transport
			// each come from the ID matched right before them.
			Token protocolName = lexer.getNextToken();
			
			lexer.SPorHT();
			lexer.match('/');
			lexer.SPorHT();
			lexer.match((int) TokenTypes.ID);
			lexer.SPorHT();
			Token protocolVersion = lexer.getNextToken();
			
			lexer.SPorHT();
			lexer.match('/');
			lexer.SPorHT();
			lexer.match((int) TokenTypes.ID);
			lexer.SPorHT();
			Token transport = lexer.getNextToken();
			lexer.SPorHT();
			
			var protocol = new Protocol();
			protocol.setProtocolName(protocolName.getTokenValue());
			protocol.setProtocolVersion(protocolVersion.getTokenValue());
			protocol.setTransport(transport.getTokenValue());
			
			// Sent-protocol is stored before sent-by, so a failure in the host parser still leaves
			// the protocol set on v.
			v.setSentProtocol((Protocol) protocol);
			
			// set the host name and port
		    var hp = new Util.HostNameParser((LexerCore) getLexer());
		    HostPort hostPort = hp.hostPort();
			
			v.setSentBy(hostPort);
			lexer.SPorHT();
			while (lexer.lookAhead(0) == ';')
			{
				lexer.match(';');
				lexer.SPorHT();
				NameValue nameValue = this.nameValue();
				string name = nameValue.getName();
				// various servers send via-parameters in non-lowercase.
				nameValue.setName(name.ToLower());
				v.setParameter(nameValue);
				lexer.SPorHT();
			}
			if (lexer.lookAhead(0) == '(')
			{
				// The comment is read character by character, so spaces and separators inside the
				// parentheses are kept as written.
				lexer.selectLexer("charLexer");
				lexer.consume(1);
				var tok = new StringBuilder();
				while (true)
				{
					char next = lexer.lookAhead(0);
					if (next == ')')
					{
						lexer.consume(1);
						break;
					}
					else if (next == '\\')
					{
						Token nextTok = lexer.getNextToken();
						tok.Append(nextTok.getTokenValue());
						lexer.consume(1);
						nextTok = lexer.getNextToken();
						tok.Append(nextTok.getTokenValue());
						lexer.consume(1);
					}
					else
					{
						// A line end before ')' stops the loop and keeps the text gathered so far
						// as the comment.
						if (next == '\n')
							break;
						tok.Append(next);
						lexer.consume(1);
					}
				}
				v.setComment(tok.ToString());
			}
		}

		/// <summary> Creates a new nameValue container. The value of the nameValue is supposed to
		/// be the concatenation of all of the input until we hit SEMICOLON or
		/// end of line.
		/// </summary>
		/// <returns>   
		/// a new {@link NameValue} object.
		/// @since v1.0 
		/// </returns>
		protected internal override NameValue nameValue()
		{
			try
			{
				lexer.match((int) TokenTypes.ID);
				Token name = lexer.getNextToken();
				bool quoted = false;
				
				lexer.SPorHT();
				try
				{
					if (lexer.lookAhead(0) == '=')
					{
						lexer.consume(1);
						lexer.SPorHT();
						string value = null;

					    // A "received" value is read as raw bytes up to a semicolon or comma, so
					    // an address holding characters that are not in an ID token still parses.
					    if (name.getTokenValue().ToUpper().Equals("received".ToUpper()))
					        value = lexer.byteStringNoSemicolonNoComma();
					    else if (lexer.lookAhead(0) == '\"')
					    {
					        value = lexer.quotedString();
					        quoted = true;
					    }
					    else
					    {
					        lexer.match((int) TokenTypes.ID);
					        value = lexer.getNextToken().getTokenValue();
					    }
					    var retval=new NameValue(name.getTokenValue(), value);
						if (quoted)
							retval.setQuotedValue();
						return retval;
					}
					else
					{
						var retval=new NameValue(name.getTokenValue(), null);
						return retval; 
					}
				}
				catch (ParseException)
				{
					return new NameValue(name.getTokenValue(), null);
				}
			}
			finally
			{
			}
		}

	    /// <summary>
		/// Parse the Via sip header.
		/// 
		/// @since v1.1
		/// </summary>
		/// <exception cref="ParseException">
		/// when the message parameter is not a well formed Via header.
		/// </exception>
		public override SIPHeader parse()
		{
			try
			{
				var viaHeader = new ViaList();
				lexer.match((int) TokenTypes.VIA);
				lexer.SPorHT();
				lexer.match(':');
				lexer.SPorHT();
				// One Via line may carry several comma-separated entries, each added to the same
				// ViaList in order.
				do
				{
					var via = new Via();
                    this.parseVia(via);
                    viaHeader.add((SIPHeader) via);
					lexer.SPorHT();
					if (lexer.lookAhead(0) == ',')
					{
						lexer.consume(1);
						lexer.SPorHT();
					}
				}
				while (lexer.lookAhead(0) != '\n');

				lexer.match('\n');
				return viaHeader;
			}
			finally
			{
			}
		}
	}
}
