using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Telvirex.TWS.GenericClass
{
	/// <summary>
	/// Summary description for CConferenceConnection.
	/// </summary>
	public class CConferenceConnection : CConferenceBase
	{
		/// <summary>
		/// Each setter raises PropertyChanged on every assignment, whether or not the value
		/// differs.
		/// </summary>
		private bool _isRinging;
		private bool _isCommunicating;
		private bool _isWaiting;
		private bool _hangUp;
		private CGenericConnection _genericConnection;

		/// <summary>
		/// Genric connection : 
		/// Contains previous information on the caller
		/// </summary>
		[XmlIgnoreAttribute]	// generic connection has some data that is not serializable, and we don't need it in the CConferenceConnection object representation
		public CGenericConnection GenericConnection
		{
			set 
			{ 
				_genericConnection = value;
				RaisePropertyChanged("GenericConnection");
			}
			get { return _genericConnection; }
		}
		
		[DataMember()]
		public bool IsRinging
		{
			set
			{ 
				_isRinging = value;
				RaisePropertyChanged("IsRinging");
			}
			get { return _isRinging; }
		}

		[DataMember()]
		public bool IsCommunicating
		{
			set 
			{ 
				_isCommunicating = value;
				RaisePropertyChanged("IsCommunicating");
			}
			get { return _isCommunicating; }
		}

		[DataMember()]
		public bool IsWaiting
		{
			set
			{ 
				_isWaiting = value;
				RaisePropertyChanged("IsWaiting");
			}
			get { return _isWaiting; }
		}

		[DataMember()]
		public bool HangUp
		{
			set 
			{ 
				_hangUp = value;
				RaisePropertyChanged("HangUp");
			}
			get { return _hangUp; }
		}
	}
}
