/*
 * Compact presence of one user: a username, a numeric value, a label and a type. AllPresences
 * holds further entries of the same shape, and each of these may carry its own AllPresences in
 * turn.
 */
using System.Runtime.Serialization;
using RaldaNo;

namespace DorsaLix
{
    public class CMiniPresence
    {
        [DataMember(EmitDefaultValue = false)]
        public string Username { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public int PresenceValue { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string PresenceLabel { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public EPresenceType PresenceType { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public CMiniPresence[] AllPresences { get; set; }
    }
}
