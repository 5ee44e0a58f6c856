using System.Runtime.Serialization;

namespace DorsaLix
{
    /// <summary>
    /// One line of a cloud invoice. Nothing in the repo reads its members.
    /// </summary>
    [DataContract]
    public class CInvoiceDetail
    {
    }
}
