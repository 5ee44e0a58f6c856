/*
 * Handler signature for IGenericProvider.m_DisconnectedEvent, carrying only a guid string.
 */
namespace Telvirex.TWS.GenericClass
{
  public delegate void DisconnectedEvent(string guid);
}
