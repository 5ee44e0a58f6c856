namespace TWS_Context
{
	/// <summary>
	/// Names of the parameters CContext reads through IParametersController.GetValue.
	/// </summary>
	public static class EParam
	{
		public const string DataPath = "DataPath";
		public const string DataURL = "DataURL";
		public const string TwsVariant = "TwsVariant";
	}
}
