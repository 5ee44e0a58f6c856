/*
 * Request with no parameters, sent as UNREGISTER, the counterpart of Register's REGISTER; it
 * declares no members of its own.
 */
using System.Runtime.Serialization;
using PlugIn;
namespace PlugIn
{

    [DataContract(Name = "ModuleCommand")]
    public class UnRegister : ModuleCommand
    {
        public UnRegister()
        {
            Module = "PHONE_MODULE";
            Command = "UNREGISTER";
        }
    }
}
