/*
 * Serializable message holding a class, application and text, which are either set together by the
 * constructor or left null.
 */
using System;

namespace Telvirex.TWS.GenericClass
{
	[Serializable]
	public class CGenericMessageEvent
	{
		public CGenericMessageEvent()
		{
		}

		public CGenericMessageEvent(string _class, string _application, string _message)
		{
			this.Class = _class;
			this.Application = _application;
			this.Message = _message;
		}

		public string Class;

		public string Application;

		public string Message;
	}
}
