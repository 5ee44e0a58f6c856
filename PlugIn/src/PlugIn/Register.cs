/*
 * Request with no parameters, sent as REGISTER; UnRegister sends the matching UNREGISTER.
 */
using System.Runtime.Serialization;
using PlugIn;
namespace PlugIn
{
    [DataContract(Name = "ModuleCommand")]
    public class Register : ModuleCommand
    {
        public Register()
        {
            Module = "PHONE_MODULE";
            Command = "REGISTER";
        }
    }
}
