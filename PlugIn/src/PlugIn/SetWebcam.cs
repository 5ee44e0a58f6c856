/*
 * Request sent as SET_WEBCAM, with its payload inherited from SetAVInterface; GetWebcam is the
 * matching query.
 */
using System.Runtime.Serialization;
using PlugIn;
namespace PlugIn
{

    [DataContract(Name = "ModuleCommand")]
    public class SetWebcam : SetAVInterface
    {
        public SetWebcam()
        {
            Module = "PHONE_MODULE";
            Command = "SET_WEBCAM";
        }
    }
}
