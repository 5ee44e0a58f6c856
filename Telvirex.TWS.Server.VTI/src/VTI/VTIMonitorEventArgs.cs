namespace Telvirex.TWS.Server.VTI
{
	using System;
	using RaldaNo;
	using TWS_Logger;

	[Serializable]
	/// <summary />
	public class VTIMonitorEventArgs : EventArgs
	{
		/// <summary>Creates and initializes a new instance in the class.
		/// </summary>
		/// <param name="m"></param>
		public VTIMonitorEventArgs(Device m)
        {
			// Wraps the device carried by a monitor event.
			this.Message = m;
		}

		/// <summary>
		/// </summary>
		public Device Message
		{
			get
			{
				return this.message;
			}
			set
			{
				this.message = value;
			}
		}

		private Device message;
	}
}
