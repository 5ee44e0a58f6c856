/*
 * Request sent as MEDIA_SET_RINGOUT_TONE that pairs an int Index with a FileName; Index is 0 and
 * FileName is null unless they are assigned.
 */
using System.Runtime.Serialization;
using PlugIn;

namespace PlugIn
{
    [DataContract(Name = "ModuleCommand")]
    public class RingOutSetTone : ModuleCommand
    {
        [DataMember(Order = 4)] public int Index;
        [DataMember(Order = 5)] public string FileName;
        public RingOutSetTone()
        {
            Module = "PHONE_MODULE";
            Command = "MEDIA_SET_RINGOUT_TONE";
        }
    }
}
