/*
 * Defines a facility call command and a family of response messages; responses carry Message,
 * Result and cid, and the two subclasses add a volume value or a mute flag to those inherited
 * fields.
 */
using System;
using System.Runtime.Serialization;

namespace PlugIn
{
    [DataContract(Name = "ModuleCommand")]
    public class FacilityMakeCall : ModuleCommand
    {
        [DataMember(Order = 4)]
        public string Facility;

        public FacilityMakeCall()
        {
            this.Module = "Facility";
            this.Command = "FacilityMakeCall";
        }
    }

    public class ModuleCommandResp : ModuleCommand
    {
        [DataMember(Order = 4)]
        public string Message;

        [DataMember(Order = 5)]
        public string Result;

        [DataMember(Order = 6)]
        public string cid;

        /// <summary>
        /// Only Module is set; Command is not assigned in this constructor or in either subclass
        /// constructor.
        /// </summary>
        public ModuleCommandResp()
        {
            this.Module = "Facility";
        }
    }

    public class GetAudioVolResp : ModuleCommandResp
    {
        [DataMember(Order = 6)]
        public int Vol;

        public GetAudioVolResp()
        {
            this.Module = "Facility";
        }
    }

    public class GetAudioMuteResp : ModuleCommandResp
    {
        [DataMember(Order = 6)]
        public Boolean Mute;

        public GetAudioMuteResp()
        {
            this.Module = "Facility";
        }
    }

}
