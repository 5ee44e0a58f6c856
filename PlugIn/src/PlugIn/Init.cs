/*
 * Phone-module INIT request carrying a port and a proxy; Uninit sends the matching UNINIT.
 */
using System.Runtime.Serialization;
using PlugIn;

namespace PlugIn
{
    [DataContract(Name = "ModuleCommand")]
    public class Init : ModuleCommand
    {
        /// <summary>
        /// The field initializer runs before the constructor body, so port is 5060 unless the
        /// caller assigns another value; proxy stays null if it is not set.
        /// </summary>
        [DataMember(Order = 4)] public int port = 5060;
        [DataMember(Order = 5)] public string proxy;

        public Init()
        {
            Module = "PHONE_MODULE";
            Command = "INIT";
        }
    }
}
