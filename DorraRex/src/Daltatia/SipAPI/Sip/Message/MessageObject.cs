using Daltatia.SipAPI.Util;

namespace Daltatia.SipAPI.Sip.Message
{
	/// <summary> Intermediate superclass for SIP protocol entities e.g. Message Responses.
	/// Created using RFC 2543 as a guideline.
	/// </summary>
	public abstract class MessageObject : GenericObject
	{
		/// <summary>
		/// Every derived entity must supply its own wire encoding.
		/// </summary>
		public abstract override string encode();
	}
}
