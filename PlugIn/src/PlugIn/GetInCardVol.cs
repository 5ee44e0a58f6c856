/*
 * Request with no parameters, sent as GET_INTERNAL_CARD_VOLUME; SetInCardVol is the matching
 * setter, built on SetAudioVol.
 */
using System.Runtime.Serialization;
using PlugIn;
namespace PlugIn
{
    [DataContract(Name = "ModuleCommand")]
    public class GetInCardVol : ModuleCommand
    {
        public GetInCardVol()
        {
            Module = "PHONE_MODULE";
            Command = "GET_INTERNAL_CARD_VOLUME";
        }
    }
}
