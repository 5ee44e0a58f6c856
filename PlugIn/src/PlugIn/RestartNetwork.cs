/*
 * Request with no parameters, sent as RESTART_NETWORK; it adds nothing beyond the Module and
 * Command values.
 */
using System.Runtime.Serialization;
using PlugIn;
namespace PlugIn
{
    [DataContract(Name = "ModuleCommand")]
    public class RestartNetwork : ModuleCommand
    {
        public RestartNetwork()
        {
            Module = "PHONE_MODULE";
            Command = "RESTART_NETWORK";
        }
    }
}
