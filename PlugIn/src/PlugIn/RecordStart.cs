using System.Runtime.Serialization;

namespace PlugIn
{
    /// <summary>
    /// Starts recording a call into FileName; the counterpart of RecordStop (same Cid member, same
    /// module).
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class RecordStart : ModuleCommand
    {
        [DataMember(Order = 4)]
        public string Cid;

        [DataMember(Order = 5)]
        public string FileName;

        public RecordStart()
        {
            this.Module = "Audio";
            this.Command = "RecordStart";
        }
    }
}
