using System.Runtime.Serialization;

namespace DorsaLix
{
    /// <summary>
    /// Result of a people search: the contacts found (or only their guids) with the hit count and
    /// the time spent in the index and in the database, in milliseconds.
    /// </summary>
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/DorsaLix")]
    public class CSearchResult
    {
        /// <summary>
        /// Number of hits; it can be higher than the length of Results when Results was not loaded.
        /// </summary>
        [DataMember]
        public int Count { get; set; }

        [DataMember]
        public CContact[] Results { get; set; }

        [DataMember]
        public string[] ResultsGuids { get; set; }

        [DataMember]
        public string SearchValue { get; set; }

        [DataMember]
        public int TimeIndex { get; set; }

        [DataMember]
        public int TimeDatabase { get; set; }
    }
}
