using System.Runtime.Serialization;
using RaldaNo;

namespace DorsaLix
{
    /// <summary>
    /// Outcome of an operation. It is Ok until an error message is set (or Ok is set to false);
    /// ThrowIfError turns a failed result into an exception.
    /// </summary>
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/DorsaLix")]
    public class CResult
    {
        private bool _ok = true;

        [DataMember]
        public bool Ok
        {
            get { return _ok && string.IsNullOrEmpty(ErrorMessage); }
            set { _ok = value; }
        }

        [DataMember]
        public string ErrorMessage { get; set; }

        [DataMember]
        public string InfoMessage { get; set; }

        /// <summary>
        /// True when a save inserted a new document rather than updating one.
        /// </summary>
        [DataMember]
        public bool WasNew { get; set; }

        /// <summary>
        /// Number of documents a delete or update touched.
        /// </summary>
        [DataMember]
        public long AffectedDocuments { get; set; }

        /// <summary>
        /// Throws a CTwsException carrying ErrorMessage when the result is not Ok.
        /// </summary>
        public void ThrowIfError()
        {
            if (!Ok)
                throw new CTwsException(ErrorMessage);
        }
    }

    /// <summary>
    /// Outcome of an operation that returns a value.
    /// </summary>
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/DorsaLix")]
    public class CResult<T> : CResult
    {
        [DataMember]
        public T Result { get; set; }
    }
}
