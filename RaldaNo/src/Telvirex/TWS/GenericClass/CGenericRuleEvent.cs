/*
 * Describes a batch of changes to one user's rules: state updates in RuleStates, new rules in
 * RulesToAdd and guids to remove in RuleGuidsToDelete, with UpdateAll as a single flag. SRuleState
 * pairs a rule guid with its activation state, name and forward number.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;
using System.Xml.Serialization;
using DorsaLix;
using RaldaNo;

namespace Telvirex.TWS.GenericClass
{
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/DorsaLix")]
    public class CGenericRuleEvent
    {
        private string _userGuid;
        private bool _updateAll;
        private List<SRuleState> _ruleStates;
        private List<CRule> _rulesToAdd;
        private List<string> _rulesToDelete;

        /// <summary>
        /// This public field is kept out of both XML and data-contract serialization, so it lives
        /// only on the local instance and is null after deserialization.
        /// </summary>
        [XmlIgnore]
        [IgnoreDataMember]
        public List<CRule> InitialRules;

        [DataMember]
        public string UserGuid { get => _userGuid; set => _userGuid = value; }
        [DataMember]
        public bool UpdateAll { get => _updateAll; set => _updateAll = value; }
        [DataMember]
        public List<SRuleState> RuleStates { get => _ruleStates; set => _ruleStates = value; }
        [DataMember]
        public List<CRule> RulesToAdd { get => _rulesToAdd; set => _rulesToAdd = value; }
        /// <summary>
        /// Backed by _rulesToDelete, and holds guid strings, not CRule objects.
        /// </summary>
        [DataMember]
        public List<string> RuleGuidsToDelete { get => _rulesToDelete; set => _rulesToDelete = value; }
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/DorsaLix")]
    public struct SRuleState
    {
        [DataMember]
        public string RuleGuid;
        [DataMember]
        public ERuleActivationState ActivationState;
        [DataMember]
        public string Name;
        [DataMember]
        public string ForwardNunber;

        /// <summary>
        /// The parameters come in a different order from the fields, with activationState last.
        /// </summary>
        public SRuleState(string ruleGuid, string name, string forwardNunber, ERuleActivationState activationState)
        {
            RuleGuid = ruleGuid;
            ActivationState = activationState;
            Name = name;
            ForwardNunber = forwardNunber;
        }
    }
}
