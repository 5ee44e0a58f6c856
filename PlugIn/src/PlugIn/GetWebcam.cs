/*
 * Request with no parameters, sent as GET_WEBCAM; SetWebcam sends SET_WEBCAM with its payload from
 * SetAVInterface.
 */
using System.Runtime.Serialization;
using PlugIn;
namespace PlugIn
{
    [DataContract(Name = "ModuleCommand")]
    public class GetWebcam : ModuleCommand
    {
        public GetWebcam()
        {
            Module = "PHONE_MODULE";
            Command = "GET_WEBCAM";
        }
    }
}
