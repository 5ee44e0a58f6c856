namespace TeltaTor
{
	/// <summary>
	/// Application names under which domain-level parameters are read
	/// (the applicationShortName of IParametersController.GetValue).
	/// </summary>
	public static class KDomainLevelParam
	{
		/// <summary>
		/// The domain's numbers already normalized (the domain voicemail number of ResolveVmNumber).
		/// </summary>
		public const string NormalizedNumber = "NormalizedNumber";
	}
}
