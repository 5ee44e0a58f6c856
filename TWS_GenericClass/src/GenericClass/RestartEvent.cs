/*
 * Handler signature for IGenericProvider.m_RestartEvent; it passes a single guid string.
 */
namespace Telvirex.TWS.GenericClass
{
  public delegate void RestartEvent(string guid);
}
