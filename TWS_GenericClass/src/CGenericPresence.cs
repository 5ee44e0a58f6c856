/*
 * Holds one presence record as a data contract: identifiers for the record, contact, object and
 * owning user presence, a status and busy status, a presence type, a summary, a privacy flag and a
 * start and end time. All members are plain stores with no change notification or checks.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using RaldaNo;

namespace Telvirex.TWS.GenericClass
{
	/// <summary>
	/// Main object presence : <UserPresence ....>
	/// </summary>
	[Serializable]
	[DataContract ()]
	public class CGenericPresence
	{
		private string _guid;
		private string _contactGuid;
		private string _objectGuid;
		private string _statusBusy;
		private string _status;
		/// <summary>
		/// Holds the enum's zero value until it is assigned.
		/// </summary>
		private EPresenceType _presenceType;
		private string _summary;
		private bool _isPrivate;
		/// <summary>
		/// TimeStart and TimeEnd are value types, so an unset record carries DateTime.MinValue,
		/// while Updated is a string and defaults to null.
		/// </summary>
		private DateTime _timeStart;
		private DateTime _timeEnd;
		private string _updated;
		private string _uid;
		private string _userPresenceGuid;

		[DataMember()]
		public string Guid
		{
			set { _guid = value; }
			get { return _guid; }
		}

		[DataMember()]
		public string ContactGuid
		{
			set { _contactGuid = value; }
			get { return _contactGuid; }
		}

		[DataMember()]
		public string ObjectGuid
		{
			set { _objectGuid = value; }
			get { return _objectGuid; }
		}

		[DataMember()]
		public string StatusBusy
		{
			set { _statusBusy = value; }
			get { return _statusBusy; }
		}

		[DataMember()]
		public string Status
		{
			set { _status = value; }
			get { return _status; }
		}

		[DataMember()]
		public EPresenceType PresenceType
		{
			set { _presenceType = value; }
			get { return _presenceType; }
		}

		[DataMember()]
		public string Summary
		{
			set { _summary = value; }
			get { return _summary; }
		}

		[DataMember()]
		public bool IsPrivate
		{
			set { _isPrivate = value; }
			get { return _isPrivate; }
		}

		[DataMember()]
		public DateTime TimeStart
		{
			set { _timeStart = value; }
			get { return _timeStart; }
		}

		[DataMember()]
		public DateTime TimeEnd
		{
			set { _timeEnd = value; }
			get { return _timeEnd; }
		}

		[DataMember()]
		public string Updated
		{
			set { _updated = value; }
			get { return _updated; }
		}

		[DataMember()]
		public string Uid
		{
			set { _uid = value; }
			get { return _uid; }
		}

		[DataMember()]
		public string UserPresenceGuid
		{
			set { _userPresenceGuid = value; }
			get { return _userPresenceGuid; }
		}
	}
}
