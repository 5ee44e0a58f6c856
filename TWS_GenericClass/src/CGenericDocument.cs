using DorsaLix;
using System.Runtime.Caching;

namespace Telvirex.TWS.GenericClass
{
	/// <summary>
	/// Summary description for CGenericDocument.
	/// </summary>
	public class CGenericDocument : CDocument
	{
		/// <summary>
		/// Adds nothing to CDocument; construction is left entirely to the base class.
		/// </summary>
		public CGenericDocument():base()
		{
		}

	}
}
