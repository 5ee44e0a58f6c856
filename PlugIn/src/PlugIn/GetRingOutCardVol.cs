/*
 * Request with no parameters, sent as GET_EXTERNAL_AUDIO_RING_CARD_VOLUME; SetRingOutCardVol is
 * the matching setter, built on SetAudioVol.
 */
using System.Runtime.Serialization;
using PlugIn;
namespace PlugIn
{
    [DataContract(Name = "ModuleCommand")]
    public class GetRingOutCardVol : ModuleCommand
    {
        public GetRingOutCardVol()
        {
            Module = "PHONE_MODULE";
            Command = "GET_EXTERNAL_AUDIO_RING_CARD_VOLUME";
        }
    }
}
