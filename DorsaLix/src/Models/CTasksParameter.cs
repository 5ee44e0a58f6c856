using System.Runtime.Serialization;

namespace DorsaLix
{
    /// <summary>
    /// Task parameters of a rule; TaskParameterDefault holds the default ones.
    /// </summary>
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/DorsaLix")]
    public class CTasksParameter
    {
        [DataMember]
        public CTaskParameter TaskParameterDefault { get; set; }
    }
}
