using System.Runtime.Serialization;

namespace DorsaLix
{
    /// <summary>
    /// Payment details of a cloud payment or invoice.
    /// </summary>
    [DataContract]
    public class CPaymentInfo
    {
    }
}
