/*
 * Represents a collaboration group of users and owners by guid, with creation and last-action
 * times. Only LastAction raises PropertyChanged when set; changes to the other properties notify
 * no one.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace DorsaLix
{
	
	[Serializable]
	[DataContract]
	public class CGroupCollab : INotifyPropertyChanged
	{
		[DataMember(EmitDefaultValue = false)]
		public string Guid { get; set; }

		[DataMember(EmitDefaultValue = false)]
		public string[] Userguids { get; set; }

		[DataMember(EmitDefaultValue = false)]
		public string[] Ownerguids { get; set; }

		[DataMember(EmitDefaultValue = false)]
		public DateTime CreatedAt { get; set; }

		private DateTime _lastAction;

		[DataMember(EmitDefaultValue = false)]
		public DateTime LastAction
		{
			get
			{
				return _lastAction;
			}
			set
			{
				_lastAction = value;
				RaisePropertyChanged();

			}
		}

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// CallerMemberName fills propertyName with the calling property's name, here LastAction;
		/// with no subscribers the ?. skips the call.
		/// </summary>
		protected void RaisePropertyChanged([CallerMemberName] string propertyName = "")
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
