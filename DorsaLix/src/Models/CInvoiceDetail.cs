using System.Runtime.Serialization;

namespace DorsaLix
{
    /// <summary>
    /// One line of a cloud invoice.
    /// </summary>
    [DataContract]
    public class CInvoiceDetail
    {
    }
}
