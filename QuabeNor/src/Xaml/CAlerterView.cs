/*
 * Wraps alerter information into a customised toaster notification. The constructor copies size,
 * placement, colour and title from the information object. When it is given a FrameworkElement
 * subtype, it builds the content by passing that same object to the type's constructor.
 */
using System;
using System.Windows;
using ZenvoTec.Enums;
using ZenvoTec.Interfaces;
using DradeNix;

namespace QuabeNor.Xaml {
	public class CAlerterView : INotificationToaster, IDisposable {
		private bool _disposed;

		#region Properties
		public string Id { get; set; }
		public double Width { get; set; }
		public double Height { get; set; }

		public FrameworkElement ToasterContent { get; set; }
		public ENotificationType NotificationType { get; set; }
		
		public int OpeningTime { get; set; }
		public int TimeBeforeOpen { get; set; }
		public EScreenDisplay ScreenDisplay { get; set; }
		public EScreenPosition ScreenPosition { get; set; }

		public string CurrentColor { get; private set; }
		public string Title { get; private set; }
		#endregion

		#region Constructors
		/// <summary>
		/// Id falls back to CcoId when ConnectionId is null. Height adds 2*12 + 30 to the requested
		/// height, so 100 becomes 154. A control type that is null or not derived from
		/// FrameworkElement leaves ToasterContent null.
		/// </summary>
		public CAlerterView(IAlerterInformation alerterInformation, Type control = null) {
			this.Id = alerterInformation.ConnectionId ?? alerterInformation.CcoId;
			this.Width = alerterInformation.Width;
			this.Height = alerterInformation.Height + 2*12 + 30;
			this.NotificationType = ENotificationType.Customize;
			this.ScreenPosition = alerterInformation.ScreenPosition;
			this.ScreenDisplay = alerterInformation.ScreenDisplay;
			this.CurrentColor = alerterInformation.CurrentColor;
			this.Title = alerterInformation.Title;
			if (control != null && control.IsSubclassOf(typeof(FrameworkElement))) {
				this.ToasterContent = (FrameworkElement)Activator.CreateInstance(control, new object[] { alerterInformation });
			}
		}

		~CAlerterView() {
			Dispose(false);
		}
		#endregion

		#region Other method
		public bool CanManualClose => true;

		public bool InactivityTime => false;

		public bool IsOpen { get; set; }
		public bool LoopRing { get; set; }

		/// <summary>
		/// MemberwiseClone is shallow, so a clone shares the same ToasterContent element as the
		/// original.
		/// </summary>
		public INotificationToaster Clone {
			get {
				return (INotificationToaster)MemberwiseClone();
			}
		}

		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// The flag makes repeated calls return early; nothing else is released here.
		/// </summary>
		protected virtual void Dispose(bool disposing) {
			if (this._disposed) {
				return;
			}

			this._disposed = true;
		}
		#endregion
	}
}
