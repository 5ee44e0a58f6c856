/*
 * Request to clear the call named by Cid; Cti is false after construction, so a caller must set it
 * afterwards to send true.
 */
using System.Runtime.Serialization;
using PlugIn;
namespace PlugIn
{
    [DataContract(Name = "ModuleCommand")]
    public class ClearCall : ModuleCommand
    {
        [DataMember(Order = 4)] public string Cid;
        [DataMember(Order = 5)] public bool Cti;
        public ClearCall()
        {
            Module = "PHONE_MODULE";
            Command = "CLEARCALL";
            Cti = false;
        }
    }
}
