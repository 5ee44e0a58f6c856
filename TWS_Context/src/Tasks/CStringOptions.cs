namespace TWS_Context.Tasks
{
	/// <summary>
	/// Values that the option names of the "Adhoc_SmartTask_Options" parameter stand for in
	/// CSmartMultiTasks (a negative number: adaptive pool; a positive one: fixed pool of that size).
	/// </summary>
	public static class CStringOptions
	{
		/// <summary>"Auto": the adaptive pool.</summary>
		public const string DefaultValue = "-1";

		/// <summary>"Mono": a single worker.</summary>
		public const string ValueMono = "1";
	}
}
