using System.Runtime.Serialization;
using PlugIn;

namespace PlugIn
{
    [DataContract(Name = "ModuleCommand")]
    public class Uninit : ModuleCommand
    {
        /// <summary>
        /// Sends "UNINIT", the counterpart of Init's "INIT", as UnInitAccount's "ACCOUNT_UNINIT" is of
        /// InitAccount's "ACCOUNT_INIT".
        /// </summary>
        public Uninit()
        {
            Module = "PHONE_MODULE";
            Command = "UNINIT";
        }
    }
}
