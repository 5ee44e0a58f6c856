/*
 * Holds a generic monitor and a generic event provider, both set once by the constructor and
 * exposed as public fields.
 */
using RaldaNo;

namespace Telvirex.TWS.GenericClass
{
	public class CGenericApplication
	{
		public IGenericMonitor m_genericMonitor;
		public IGenericEventProvider m_genericEventProvider;

		public CGenericApplication(IGenericMonitor genericMonitor, IGenericEventProvider genericEventProvider)
		{
			m_genericMonitor = genericMonitor;
			m_genericEventProvider = genericEventProvider;
		}
	}
}
