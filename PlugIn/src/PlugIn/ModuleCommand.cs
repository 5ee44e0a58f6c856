/*
 * Defines command messages as data contracts; the base carries module, command and account id, and
 * the two subclasses add a card id or a volume, defaulting to -1, all under the contract name
 * "ModuleCommand".
 */
using System.Net.Sockets;
using System.Reflection;


using System.Linq.Expressions;

using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace PlugIn
{
    [DataContract(Name = "ModuleCommand")]
    public class ModuleCommand
    {
        [DataMember(Order = 1)]
        public string Module = "ModuleCommand";
        [DataMember(Order = 2)]
        public string Command = "";
        [DataMember(Order = 3)]
        public string AccountId;

        public ModuleCommand()
        {
            // Deserialization through a data contract serializer skips constructors, so AccountId
            // then comes only from the serialized data.
            AccountId = Constants.CURRENT_ACCOUNT_ID;
        }

    }

    [DataContract(Name = "ModuleCommand")]
    public class SetAVInterface : ModuleCommand
    {        
        /// <summary>
        /// Order 4 places this member after the three inherited ones.
        /// </summary>
        [DataMember(Order = 4)]
        public int CardId = -1;
    }

    [DataContract(Name = "ModuleCommand")]
    public class SetAudioVol : ModuleCommand
    {
        [DataMember(Order = 4)]
        public int Vol = -1;
    }
}
