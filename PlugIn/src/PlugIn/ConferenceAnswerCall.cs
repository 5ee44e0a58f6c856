/*
 * Request to answer a call into a conference, named by both ConfId and CallId; EnabledVideo is
 * false unless the caller sets it before sending.
 */
using System.Runtime.Serialization;
using PlugIn;
namespace PlugIn
{
    [DataContract(Name = "ModuleCommand")]
    public class ConferenceAnswerCall : ModuleCommand
    {
        [DataMember(Order = 4)] public string ConfId;
        [DataMember(Order = 5)] public string CallId;
        [DataMember(Order = 6)] public bool EnabledVideo;
        public ConferenceAnswerCall()
        {
            Module = "PHONE_MODULE";
            Command = "CONFERENCE_ANSWERCALL";
        }
    }
}
