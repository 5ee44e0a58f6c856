/*
 * Request sent as SET_INTERNAL_CARD_VOLUME; its payload members come from SetAudioVol, and
 * GetInCardVol is the matching query.
 */
using System.Runtime.Serialization;
using PlugIn;
namespace PlugIn
{
    [DataContract(Name = "ModuleCommand")]
    public class SetInCardVol : SetAudioVol
    {
        public SetInCardVol()
        {
            Module = "PHONE_MODULE";
            Command = "SET_INTERNAL_CARD_VOLUME";
        }
    }
}
