/*
 * Sorted list of CCos keyed by CCo id; Add locks the list and skips duplicate ids.
 */
using System.Collections;

namespace Telvirex.TWS.GenericClass
{
	public class CGenericCCoList : SortedList
	{
		public void Add(CGenericCCo cco)
		{
			object syncRoot;
			lock (syncRoot = this)
			{
				if (this[cco.m_ccoId] == null)
				{
					base.Add(cco.m_ccoId, cco);
				}
			}
		}
	}
}
