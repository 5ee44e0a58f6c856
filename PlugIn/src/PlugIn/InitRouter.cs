/*
 * Request with no parameters, sent as INIT_PATH_MODE; UnInitRouter sends the matching
 * UnINIT_PATH_MODE.
 */
using System.Runtime.Serialization;
using PlugIn;
namespace PlugIn
{
    [DataContract(Name = "ModuleCommand")]
    public class InitRouter : ModuleCommand
    {
        public InitRouter()
        {
            Module = "PHONE_MODULE";
            Command = "INIT_PATH_MODE";
        }
    }
}
