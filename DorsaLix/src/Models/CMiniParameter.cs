using System.Runtime.Serialization;

namespace DorsaLix
{
    /// <summary>
    /// A parameter as the clients see it: its name, its value as text, and whether the user may
    /// see and change it.
    /// </summary>
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/DorsaLix")]
    public class CMiniParameter
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Value { get; set; }

        [DataMember]
        public bool IsDisplay { get; set; }

        [DataMember]
        public bool IsEditable { get; set; }
    }
}
