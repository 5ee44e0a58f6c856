using System.Runtime.Serialization;

namespace DorsaLix
{
    /// <summary>
    /// Parameters of a task of a rule: the server it runs on, cleared when no profile lists the rule any more.
    /// </summary>
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/DorsaLix")]
    public class CTaskParameter
    {
        [DataMember]
        public string Server { get; set; }
    }
}
