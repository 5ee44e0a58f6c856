using System.Runtime.Serialization;
using RaldaNo;

namespace DorsaLix
{
    /// <summary>
    /// Price line of one product in a cloud customer's billing settings.
    /// </summary>
    [DataContract]
    public class CPaymentPrice
    {
        [DataMember]
        public EProducts Product { get; set; }

        [DataMember]
        public string Designation { get; set; }

        [DataMember]
        public int RealPrice { get; set; }
    }
}
