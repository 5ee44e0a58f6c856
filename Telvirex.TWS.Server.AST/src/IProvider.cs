/*
 * Extends IGenericProvider with one readable and writable property typed as object.
 */
using Telvirex.TWS.GenericClass;

namespace Telvirex.TWS.Server;

public interface IProvider : IGenericProvider
{
	object m_providerKey { get; set; }
}
