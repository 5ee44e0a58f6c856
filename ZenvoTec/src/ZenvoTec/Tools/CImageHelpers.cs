/*
 * Static helper class with one method that takes a byte array and returns nothing.
 */
namespace ZenvoTec.Tools
{
	public static class CImageHelpers
	{
		public static void Resize(byte[] data){

		}
	}
}
