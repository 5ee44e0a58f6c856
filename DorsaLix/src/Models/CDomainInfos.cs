using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DorsaLix
{
    /// <summary>
    /// The domains a directory serves.
    /// </summary>
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/DorsaLix")]
    public class CDomainInfos
    {
        [DataMember]
        public List<string> DomainGuids { get; set; }
    }
}
