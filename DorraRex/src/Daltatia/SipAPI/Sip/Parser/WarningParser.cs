/*
 * Turns a Warning header line into a WarningList. Each entry is read as a numeric code, then an
 * agent token optionally joined to a second token by a colon, then a quoted text. Entries after
 * the first on a line are separated by commas and handled in an inner loop. The outer loop starts
 * a new entry whenever the line has not yet reached its newline. Failures to convert the code are
 * rethrown as parse exceptions.
 */
using Daltatia.SipAPI.Sip.Header;
using Daltatia.SipAPI.Util;

namespace Daltatia.SipAPI.Sip.Parser
{

	/// <summary>
	/// Warning header parser. Header is
	/// <code>Warning: Code SP Agent SP Text</code>
	///
	/// @since v1.1
	/// </summary>
	public class WarningParser:HeaderParser
	{
		public WarningParser(string warning):base(warning)
		{
		}

		protected WarningParser(Lexer lexer):base(lexer)
		{
		}

	    /// <summary>Parse the warning header.</summary>
		/// <returns>  a SipWarningList structure
		/// @throws  ParseException if there was an error parsing the inputBuffer.
		/// @since v1.1
		/// </returns>
		public override SIPHeader parse()
		{
			var warningList = new WarningList();
			try
			{
				headerName(TokenTypes.WARNING);
				// The loop stops at the newline but never consumes it, so the lexer is left
				// sitting on the line end.
				while (lexer.lookAhead(0) != '\n')
				{
					var warning = new Warning();
					warning.setHeaderName("Warning");
					lexer.match((int) TokenTypes.ID);
					Token token = lexer.getNextToken();
					try
					{
						// Non-digit text, or a value past Int32.MaxValue such as 99999999999, is
						// reported as a ParseException rather than escaping as a .NET exception.
						int code = System.Int32.Parse(token.getTokenValue());
						warning.setCode(code);
					}
					catch (System.FormatException ex)
					{
						throw createParseException(ex.Message);
					}
					catch (System.OverflowException ex)
					{
						throw createParseException(ex.Message);
					}
					catch (System.ArgumentException ex)
					{
						throw createParseException(ex.Message);
					}
					lexer.SPorHT();
					lexer.match((int) TokenTypes.ID);
					token = lexer.getNextToken();
					// An agent like host:5060 arrives as two ID tokens around the colon; they are
					// rejoined here, with no whitespace allowed around the colon.
					if (lexer.lookAhead(0) == ':')
					{
						lexer.match(':');
						lexer.match((int) TokenTypes.ID);
						Token nextToken = lexer.getNextToken();
						warning.setAgent(token.getTokenValue() + ":" + nextToken.getTokenValue());
					}
					else
					{
						warning.setAgent(token.getTokenValue());
					}
					lexer.SPorHT();
                    var text = this.lexer.quotedString();
					warning.setText(text);
					lexer.SPorHT();
					warningList.add(warning);
					// Each comma introduces another entry, parsed the same way as the first.
					while (lexer.lookAhead(0) == ',')
					{
						lexer.match(',');
						lexer.SPorHT();
						warning = new Warning();
						lexer.match((int) TokenTypes.ID);
						token = lexer.getNextToken();
						try
						{
							int code = System.Int32.Parse(token.getTokenValue());
							warning.setCode(code);
						}
						catch (System.FormatException ex)
						{
							throw createParseException(ex.Message);
						}
						catch (System.OverflowException ex)
						{
							throw createParseException(ex.Message);
						}
						catch (System.ArgumentException ex)
						{
							throw createParseException(ex.Message);
						}
						lexer.SPorHT();
						lexer.match((int) TokenTypes.ID);
						token = lexer.getNextToken();
						if (lexer.lookAhead(0) == ':')
						{
							lexer.match(':');
							lexer.match((int) TokenTypes.ID);
							Token nextToken = lexer.getNextToken();
							warning.setAgent(token.getTokenValue() + ":" + nextToken.getTokenValue());
						}
						else
						{
							warning.setAgent(token.getTokenValue());
						}
						lexer.SPorHT();
						text = this.lexer.quotedString();
						warning.setText(text);
						lexer.SPorHT();
						warningList.add(warning);
					}
				}
			}
			finally
			{
			}
			return warningList;
		}
	}
}
