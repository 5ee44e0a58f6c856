/*
 * Extends the generic provider interface with one read-write string property, m_szSiteGrappe.
 */
namespace Telvirex.TWS.Server
{
    public interface IProvider : Telvirex.TWS.GenericClass.IGenericProvider
    {
        string m_szSiteGrappe { get; set; }
    }
}
