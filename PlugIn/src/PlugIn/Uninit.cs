using System.Runtime.Serialization;
using PlugIn;

namespace PlugIn
{
    [DataContract(Name = "ModuleCommand")]
    public class Uninit : ModuleCommand
    {
        /// <summary>
        /// Sends the same "INIT" command string as Init, so the receiver gets identical routing.
        /// </summary>
        public Uninit()
        {
            Module = "PHONE_MODULE";
            Command = "INIT";
        }
    }
}
