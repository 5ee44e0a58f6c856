/*
 * AnswerCall's constructor runs first and sets ANSWERCALL, then this constructor overwrites
 * Command with ANSWERCALL_CLIENTCONF; all members are inherited.
 */
using System.Runtime.Serialization;
using PlugIn;
namespace PlugIn
{
    [DataContract(Name = "ModuleCommand")]
    public class AnswercallClientConf : AnswerCall
    {
        public AnswercallClientConf()
        {
            Module = "PHONE_MODULE";
            Command = "ANSWERCALL_CLIENTCONF";
            Cti = false;
        }
    }
}
