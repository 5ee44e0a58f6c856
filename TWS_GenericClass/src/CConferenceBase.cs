/*
 * Gives conference data objects change notification: RaisePropertyChanged copies the
 * PropertyChanged handler to a local first, then invokes it only when a subscriber exists.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Telvirex.TWS.GenericClass
{
	[Serializable]
	[DataContract ()]
	public class CConferenceBase : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		protected void RaisePropertyChanged (string propertyName)
		{
			PropertyChangedEventHandler handler = PropertyChanged;
			if (handler != null)
				handler (this, new PropertyChangedEventArgs (propertyName));
		}
	}
}
