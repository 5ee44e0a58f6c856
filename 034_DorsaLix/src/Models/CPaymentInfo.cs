using System.Runtime.Serialization;

namespace DorsaLix
{
    /// <summary>
    /// Payment details of a cloud payment or invoice. Nothing in the repo reads its members.
    /// </summary>
    [DataContract]
    public class CPaymentInfo
    {
    }
}
