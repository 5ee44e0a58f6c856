using System.Runtime.Serialization;

namespace DorsaLix
{
    /// <summary>
    /// Billing contact of a cloud payment or invoice. CCloudServer derives from it, so its members
    /// are stored in the server's document; marked DataContract as its derived classes are.
    /// </summary>
    [DataContract]
    public class CPaymentContact
    {
    }
}
