/*
 * Holds the state of one application-sharing session as a data-contract object: whether sharing
 * has started, who is sharing, port-tunneling endpoints, the sharer's screen size and
 * remote-control settings. The setters of IsStart, the sharer identity, AllowRemoteControl,
 * RemoteControlBySomeone and CanStart raise PropertyChanged through the CConferenceBase helper.
 * The multicast, tunneling and screen-size setters only store the value and notify nobody.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using RaldaNo;
using DorsaLix;


namespace Telvirex.TWS.GenericClass
{
	/// <summary>
	/// The object serialized by WSDL2WIN in CConferenceConnections2.cs
	/// <applicationsharing> 
	///   <start>false</start> 
	///   <participant> 
	///	  <cminuser isowner="no"> 
	///	    <firstname>PC</firstname> 
	///	    <lastname>User</lastname> 
	///		<company>Telvirex.TWS</company> 
	///	    <phones loginname="..." guid="..."/> 
	///	  </cminuser> 
	///   </participant> 
	/// </applicationsharing> 
	/// </summary>
	
	[Serializable]
	[DataContract ()]
	public class CApplicationSharing : CConferenceBase
	{
		private bool _isStart;
		private string _sharerGuid;
		private string _sharerLastname;
		private string _sharerFirstname;

		// For Port Tunneling
		private string _routerAddr;
		private int _routerPort;
		/// <summary>
		/// _remoteAddr and _remotePort back the ForwardToAddr and ForwardToPort properties, so
		/// data-contract serialization emits the property names, not these field names.
		/// </summary>
		private string _remoteAddr;
		private int _remotePort;
		private string _localAddr;
		private int _localPort;

		// Screen Resolution of the Sharer
		private string _screenWidth;
		/// <summary>
		/// Width and height are kept as strings and stay null until set, so a caller must parse
		/// them before doing any arithmetic.
		/// </summary>
		private string _screenHeight;

		private bool _useMulticast;

		private bool _allowRemoteControl;
		private string _remoteControlBySomeone;
		private bool _canStart;
		

		[DataMember()]
		public bool IsStart
		{
			// The event is raised on every assignment, even when the new value equals the old one,
			// so bound views are notified each time.
			set 
			{ 
				this._isStart = value; 
				RaisePropertyChanged("IsStart");
			}
			get { return _isStart; }
		}

		[DataMember()]
		public string SharerGuid
		{
			set 
			{ 
				this._sharerGuid = value;
				RaisePropertyChanged("SharerGuid");
			}
			get { return _sharerGuid; }
		}

		[DataMember()]
		public string SharerLastname
		{
			set
			{
				this._sharerLastname = value;
				RaisePropertyChanged("SharerLastname");
			}
			get { return _sharerLastname; }
		}

		[DataMember()]
		public string SharerFirstname
		{
			set
			{
				this._sharerFirstname = value;
				RaisePropertyChanged("SharerFirstname");
			}
			get { return _sharerFirstname; }
		}

		[DataMember()]
		public bool UseMulticast
		{
			// Unlike the sharer properties, this setter and the tunneling and screen setters below
			// raise no PropertyChanged, so a bound view does not refresh when they change.
			set 
			{ 
				this._useMulticast = value; 
			}
			get { return _useMulticast; }
		}

		[DataMember()]
		public string LocalAddr
		{
			set 
			{ 
				this._localAddr = value; 
			}
			get { return _localAddr; }
		}

		[DataMember()]
		public int LocalPort
		{
			set 
			{ 
				this._localPort = value; 
			}
			get { return _localPort; }
		}

		[DataMember()]
		public string RouterAddr
		{
			set 
			{ 
				this._routerAddr = value; 
			}
			get { return _routerAddr; }
		}

		[DataMember()]
		public int RouterPort
		{
			set 
			{ 
				this._routerPort = value; 
			}
			get { return _routerPort; }
		}

		[DataMember()]
		public string ForwardToAddr //REDLIST: = ForwardToAddr
		{
			set 
			{ 
				this._remoteAddr = value; 
			}
			get { return _remoteAddr; }
		}

		[DataMember()]
		public int ForwardToPort //REDLIST: = ForwardToPort
		{
			set 
			{ 
				this._remotePort = value; 
			}
			get { return _remotePort; }
		}

		[DataMember()]
		public string ScreenWidth
		{
			set { _screenWidth = value; }
			get { return _screenWidth; }
		}
		
		[DataMember()]
		public string ScreenHeight
		{
			set { _screenHeight = value; }
			get { return _screenHeight; }
		}

		[DataMember()]
		public bool AllowRemoteControl
		{
			set
			{
				_allowRemoteControl = value;
				RaisePropertyChanged("AllowRemoteControl");
			}
			get { return _allowRemoteControl; }
		}

		[DataMember()]
		public string RemoteControlBySomeone
		{
			set
			{
				_remoteControlBySomeone = value;
				RaisePropertyChanged("RemoteControlBySomeone");
			}
			get { return _remoteControlBySomeone; }
		}

		[DataMember()]
		public bool CanStart
		{
			set
			{
				_canStart = value;
				RaisePropertyChanged("CanStart");
			}
			get { return _canStart; }
		}
	}

}
