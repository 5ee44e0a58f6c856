/*
 * Request with no parameters, sent as ACCOUNT_UNINIT, the counterpart of InitAccount's
 * ACCOUNT_INIT; it declares none of InitAccount's members.
 */
using System.Runtime.Serialization;
using PlugIn;
namespace PlugIn
{
    [DataContract(Name = "ModuleCommand")]
    public class UnInitAccount : ModuleCommand
    {
        public UnInitAccount()
        {
            Module = "PHONE_MODULE";
            Command = "ACCOUNT_UNINIT";
        }
    }
}
