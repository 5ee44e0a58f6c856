/*
 * Carries one conference event as a data contract: the conference id and URI, the event name and
 * type, a message text, and the guid and names of the conference master. Every property is a plain
 * store with no change notification and no validation, so empty or null values pass through
 * unchanged.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Telvirex.TWS.GenericClass
{
	/// <summary>
	/// The object is serialized by WSDL2WIN in CConferenceConnections2.cs
	/// <event name="conference" type="end/resume/hold/terminate">
	///		<confid>...</confid>
	///		<uri>sip:...</uri>
	///		<description>The conference has been ended.</description> 
	///		<master> 
	///		  <guid>...</guid> 
	///		  <lastname>...</lastname> 
	///		  <firstname>...</firstname> 
	///		</master> 
	///	</event>
	/// </summary>
	[Serializable]
	[DataContract ()]
	public class CConferenceEvent
	{
		private string _conferenceId;
		private string _uri;
		private string _name;
		/// <summary>
		/// Type holds the event kind as free text; the summary sample lists end, resume, hold and
		/// terminate, but nothing here restricts the value.
		/// </summary>
		private string _type;
		private string _message;
		private string _masterGuid;
		private string _masterLastname;
		private string _masterFirstname;

		[DataMember()]
		public string ConferenceId
		{
			set { _conferenceId = value; }
			get { return _conferenceId; }
		}

		[DataMember()]
		public string Uri
		{
			set { _uri = value; }
			get { return _uri; }
		}

		[DataMember()]
		public string Name
		{
			set { _name = value; }
			get { return _name; }
		}

		[DataMember()]
		public string Type
		{
			set { _type = value; }
			get { return _type; }
		}

		[DataMember()]
		public string Message
		{
			set { _message = value; }
			get { return _message; }
		}

		[DataMember()]
		public string MasterGuid
		{
			set { _masterGuid = value; }
			get { return _masterGuid; }
		}

		[DataMember()]
		public string MasterLastname
		{
			set { _masterLastname = value; }
			get { return _masterLastname; }
		}

		[DataMember()]
		public string MasterFirstname
		{
			set { _masterFirstname = value; }
			get { return _masterFirstname; }
		}
	}
}
