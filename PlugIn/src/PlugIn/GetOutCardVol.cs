/*
 * Request with no parameters, sent as GET_EXTERNAL_AUDIO_CARD_VOLUME; SetOutCardVol is the
 * matching setter, built on SetAudioVol.
 */
using System.Runtime.Serialization;
using PlugIn;
namespace PlugIn
{
    [DataContract(Name = "ModuleCommand")]
    public class GetOutCardVol : ModuleCommand
    {
        public GetOutCardVol()
        {
            Module = "PHONE_MODULE";
            Command = "GET_EXTERNAL_AUDIO_CARD_VOLUME";
        }
    }
}
