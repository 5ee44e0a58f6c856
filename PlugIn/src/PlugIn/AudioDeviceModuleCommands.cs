/*
 * Defines three audio commands as data contracts for starting and stopping file playback and
 * stopping recording; each constructor fixes Module and Command, and the fields carry call
 * identifiers and playback options.
 */
using System.Runtime.Serialization;

namespace PlugIn
{
    [DataContract(Name = "ModuleCommand")]
    public class PlayFileSendStart : ModuleCommand
    {
        [DataMember(Order = 4)]
        public string cid;

        [DataMember(Order = 5)]
        public string FileName;

        [DataMember(Order = 6)]
        public bool Loop;

        [DataMember(Order = 7)]
        public bool CallBack;


        [DataMember(Order = 8)]
        public bool StopOnDtmf;

        /// <summary>
        /// Deserialization through DataContractSerializer skips constructors, so received objects
        /// take Module and Command from the payload, not from these assignments.
        /// </summary>
        public PlayFileSendStart()
        {
            this.Module = "Audio" ;
            this.Command = "PlayFileSendStart";
        }
    }

    [DataContract(Name = "ModuleCommand")]
    public class PlayFileSendStop : ModuleCommand
    {
        [DataMember(Order = 4)]
        public string cid;

        public PlayFileSendStop()
        {
            this.Module = "Audio";
            this.Command = "PlayFileSendStop";
        }
    }

    [DataContract(Name = "ModuleCommand")]
    public class RecordStop : ModuleCommand
    {
        /// <summary>
        /// Spelled Cid, unlike cid in the play commands; without a DataMember Name, the serialized
        /// element name follows this casing.
        /// </summary>
        [DataMember(Order = 4)]
        public string Cid;

        public RecordStop()
        {
            this.Module = "Audio";
            this.Command = "RecordStop";
        }
    }
}
