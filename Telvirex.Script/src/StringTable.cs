namespace M5RwKdFlHXAdiM9Mxi
{
	/// <summary>
	/// The string table the script reads its parameter keys, separators, default values and
	/// trace texts from. It decodes nothing: every text is empty.
	/// </summary>
	internal static class TOovBP6olanpwxMTA5
	{
		internal static string OtCeBCm8XN(int index)
		{
			return string.Empty;
		}
	}
}
