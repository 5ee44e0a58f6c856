namespace Telvirex.TWS.Server.VTI
{
	using TWS_Logger;

	/// <summary>
	/// client Interface utilisateur
	/// </summary>
	public class VTIClient
	{
		/// <summary>Creates and initializes a new instance in the class.
		/// </summary>
		/// <param name="ID"></param>
		public VTIClient(int ID)
        {
			// Construction and finalization are traced with the client ID so object lifetime shows
			// in the logs.
			ClTrace.WriteLine(global::oq6VNPKDoOIfToNr6d.d2XUK31iyeSIxYMXgk.Xp9X0qJCFS(23020), new object[]{ID});
            this.ID = ID;
		}

		/// <summary>
		/// </summary>
		~VTIClient()
		{
			// Runs on the finalizer thread at an unspecified time after the client becomes
			// unreachable.
			ClTrace.WriteLine(global::oq6VNPKDoOIfToNr6d.d2XUK31iyeSIxYMXgk.Xp9X0qJCFS(23074), new object[]{ID});
		}

		/// <summary />
		public int ID;

		/// <summary />
		public string szDevice;

		/// <summary />
		public VTIMonitorEventCallBack VTIMonitorCallBack;
	}
}
