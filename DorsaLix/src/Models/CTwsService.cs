using System.Runtime.Serialization;
using System.ServiceProcess;

namespace DorsaLix
{
    /// <summary>
    /// A TWS Windows service and its current status.
    /// </summary>
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/DorsaLix")]
    public class CTwsService
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public ServiceControllerStatus Status { get; set; }
    }
}
