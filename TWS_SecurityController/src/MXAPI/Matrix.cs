using System.Runtime.InteropServices;

namespace MXAPI
{
	/// <summary>
	/// Calls into the Matrix hardware dongle's native API (matrix32.dll), as CDongleManager uses it.
	/// Where the native library is not installed the calls throw DllNotFoundException.
	/// </summary>
	public static class Matrix
	{
		[DllImport("matrix32.dll")]
		public static extern short Init_MatrixAPI();

		[DllImport("matrix32.dll")]
		public static extern short Release_MatrixAPI();

		[DllImport("matrix32.dll")]
		public static extern short Dongle_Count(short portNr);

		[DllImport("matrix32.dll")]
		public static extern int Dongle_ReadSerNr(int userCode, short dongleNr, short portNr);
	}
}
