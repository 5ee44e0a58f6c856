/*
 * Request with no parameters whose Command is the mixed-case UnINIT_PATH_MODE, the counterpart of
 * InitRouter's INIT_PATH_MODE.
 */
using System.Runtime.Serialization;
using PlugIn;
namespace PlugIn
{
    [DataContract(Name = "ModuleCommand")]
    public class UnInitRouter : ModuleCommand
    {
        public UnInitRouter()
        {
            Module = "PHONE_MODULE";
            Command = "UnINIT_PATH_MODE";
        }
    }
}
