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
		/// The repository does not show the name: this one is chosen here and must stay once
		/// parameters are stored with it.
		/// </summary>
		public const string NormalizedNumber = "NormalizedNumber";
	}
}
