using System.Runtime.Serialization;

namespace DorsaLix
{
    /// <summary>
    /// A one-off transaction of a cloud payment.
    /// </summary>
    [DataContract]
    public class CPonctualTransaction
    {
    }
}
