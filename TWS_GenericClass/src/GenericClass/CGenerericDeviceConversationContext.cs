/*
 * Bundles one generic device with one generic connection into a single context object.
 */
namespace Telvirex.TWS.GenericClass
{
	public class CGenerericDeviceConversationContext
	{
		public CGenericDevice m_genericDevice;
		public CGenericConnection m_genericConnexion;

		/// <summary>
		/// Constructeur.
		/// </summary>
		/// <param name="genericConnexion">Connexion a notifier.</param>
		public CGenerericDeviceConversationContext(ref CGenericDevice genericDevice, ref CGenericConnection genericConnexion)
		{
			// These fields store the references as passed, so reassigning the caller's ref
			// variables later leaves them unchanged.
			m_genericDevice = genericDevice;
			m_genericConnexion = genericConnexion;
		}
	}
}
