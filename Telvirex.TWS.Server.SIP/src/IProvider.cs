/*
 * Defines a provider contract that extends the generic provider with a read-write key of type
 * object.
 */
using Telvirex.TWS.GenericClass;
using System.IO.Pipes;


namespace Telvirex.TWS.Server
{
    public interface IProvider : IGenericProvider
    {
        object m_providerKey { get; set; }
    }

}
