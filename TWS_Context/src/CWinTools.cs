namespace TWS_Context
{
	/// <summary>
	/// Windows service tools.
	/// </summary>
	public static class CWinTools
	{
		/// <summary>
		/// Return codes of IAdminController.StartService (027): -404 no such service, -1 service not
		/// in the state to be started (already running), 0 start issued.
		/// </summary>
		public enum EWinToolErrorCodes
		{
			OK = 0,
			E_SERVICE_ALREADY_STARTED = -1,
			E_SERVICE_NOT_FOUND = -404
		}
	}
}
