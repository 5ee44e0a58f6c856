/*
 * Request with no parameters, sent as ALTERNATE_ACTIVECALLS; it declares no members, so it carries
 * no call ids, unlike AlternateCall.
 */
using System.Runtime.Serialization;
using PlugIn;
namespace PlugIn
{
    [DataContract(Name = "ModuleCommand")]
    public class AlternateCallActive : ModuleCommand
    {
        public AlternateCallActive()
        {
            Module = "PHONE_MODULE";
            Command = "ALTERNATE_ACTIVECALLS";
        }
    }
}
