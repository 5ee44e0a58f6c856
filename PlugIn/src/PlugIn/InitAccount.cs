/*
 * Account setup request sent as ACCOUNT_INIT, carrying credentials, proxy, TLS and media flags, a
 * TURN server and two guid strings in Order 4 through 13; UnInitAccount sends ACCOUNT_UNINIT.
 */
using System.Runtime.Serialization;
using PlugIn;

namespace PlugIn
{
    [DataContract(Name = "ModuleCommand")]
    public class InitAccount : ModuleCommand
    {
        [DataMember(Order = 4)] public string UserName;
        [DataMember(Order = 5)] public string Password;
        [DataMember(Order = 6)] public string Proxy;
        /// <summary>
        /// The constructor assigns none of these members, so CcoCount is 0, every flag is false and
        /// the strings are null unless the caller sets them.
        /// </summary>
        [DataMember(Order = 7)] public int CcoCount;
        [DataMember(Order = 8)] public bool TLS;
        [DataMember(Order = 9)] public bool VideoOn;
        [DataMember(Order = 10)] public bool G729;
        [DataMember(Order = 11)] public string TurnServer;
        [DataMember(Order = 12)] public string userGuid;
        [DataMember(Order = 13)] public string objectGuid;

        public InitAccount()
        {
            Module = "PHONE_MODULE";
            Command = "ACCOUNT_INIT";
        }
    }
}
