// The TWS_Dongle dongle kinds that CDongleManager uses.
namespace TWS_Dongle
{
	/// <summary>
	/// Dongle kinds the licence manager tells apart (CDongleManager: Software when a valid key is found, None else).
	/// </summary>
	public class CDongle
	{
		public enum DgType
		{
			None,
			Software
		}
	}
}
