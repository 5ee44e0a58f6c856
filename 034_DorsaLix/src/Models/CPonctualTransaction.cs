using System.Runtime.Serialization;

namespace DorsaLix
{
    /// <summary>
    /// A one-off transaction of a cloud payment. Nothing in the repo reads its members.
    /// </summary>
    [DataContract]
    public class CPonctualTransaction
    {
    }
}
