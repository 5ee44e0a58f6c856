/*
 * A ParseException that can carry a SIPHeader and a SIPMessage, both set after construction
 * through setters, since the constructor takes only a message and passes 0 to the base.
 */
using System;
using Daltatia.SipAPI.Sip.Header;
using Daltatia.SipAPI.Util;

namespace Daltatia.SipAPI.Sip.Message
{
	public class SIPDuplicateHeaderException : ParseException
	{
		protected SIPHeader sipHeader;
		
		protected SIPMessage sipMessage;
		
		public SIPDuplicateHeaderException(String msg):base(msg, 0)
		{
		}
		
		public SIPMessage getSIPMessage()
		{
			return sipMessage;
		}
		
		public SIPHeader getSIPHeader()
		{
			return sipHeader;
		}
		
		public void  setSIPHeader(SIPHeader sipHeader)
		{
			this.sipHeader = sipHeader;
		}
		
		public void  setSIPMessage(SIPMessage sipMessage)
		{
			this.sipMessage = sipMessage;
		}
	}
}
