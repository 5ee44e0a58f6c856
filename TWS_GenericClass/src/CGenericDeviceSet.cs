/*
 * Data-contract description of a device: its id and name, PBX and protocol types, a free-form
 * device type and capability string, and CTI and connection flags.
 */
using System;
using System.Runtime.Serialization;
using RaldaNo;

namespace Telvirex.TWS.GenericClass
{
	[Serializable]
	[DataContract]
	public class CGenericDeviceSet
	{
		public CGenericDeviceSet()
		{
		}

		public CGenericDeviceSet(string _deviceId, string _deviceName, EPbxType _pbxType, EProtocol _protocolType, string _deviceType, bool _isCTIEnabled, string _capabilities)
		{
			this.deviceId = _deviceId;
			this.deviceName = _deviceName;
			this.pbxType = _pbxType;
			this.protocolType = _protocolType;
			this.deviceType = _deviceType;
			this.isCTIEnabled = _isCTIEnabled;
			this.capabilities = _capabilities;
		}

		[DataMember]
		public string deviceId;

		[DataMember]
		public string deviceName;

		[DataMember]
		public string capabilities;

		[DataMember]
		public EPbxType pbxType;

		[DataMember]
		public EProtocol protocolType;

		[DataMember]
		public string deviceType;

		[DataMember]
		public bool isCTIEnabled;

		/// <summary>
		/// The constructor does not set this flag, so it stays false until assigned elsewhere.
		/// </summary>
		[DataMember]
		public bool isConnected;
	}
}
