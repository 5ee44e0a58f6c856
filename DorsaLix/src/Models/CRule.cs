using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel;
using MongoDB.Bson.Serialization.Attributes;
using RaldaNo;

namespace DorsaLix
{
    /// <summary>
    /// A forwarding rule of a user: when it applies (presence, days, hours, dates, callers) and where calls go
    /// (number, person, voicemail or announcement). CRulesExt builds the client's editing view on it.
    /// </summary>
    [BsonIgnoreExtraElements]
    [CTargetDatabase(EDorsaLix.TWS_DB)]
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/DorsaLix")]
    public class CRule : INotifyPropertyChanged
    {
        /// <summary>
        /// The id is filled in by CGuidGenerator on insert when empty.
        /// </summary>
        [BsonId(IdGenerator = typeof(CGuidGenerator))]
        [DataMember]
        public string Guid { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string PublicIdentifier { get; set; }

        [DataMember]
        public string UserGuid { get; set; }

        [DataMember]
        public string DomainGuid { get; set; }

        [DataMember]
        public string ApplicationGuid { get; set; }

        [DataMember]
        public string ApplicationShortName { get; set; }

        [DataMember]
        public string UserLineNumber { get; set; }

        [DataMember]
        public ERuleType RuleType { get; set; }

        [DataMember]
        public ERuleActivationState ActivationState { get; set; }

        [DataMember]
        public bool IsEnabled { get; set; }

        [DataMember]
        public bool ProfileActive { get; set; }

        [DataMember]
        public int Priority { get; set; }

        [DataMember]
        public int PriorityOrder { get; set; }

        /// <summary>
        /// D: the rule is disabled in the profile.
        /// </summary>
        [DataMember]
        public EFlag Flag { get; set; }

        [DataMember]
        public EState State { get; set; }

        [DataMember]
        public ETemporarity Temporarity { get; set; }

        [DataMember]
        public ERuleDestinationType DestinationType { get; set; }

        /// <summary>
        /// Presence source the rule follows.
        /// </summary>
        [DataMember]
        public EPresenceType InstantType { get; set; }

        /// <summary>
        /// State of that source (ETWSState or ECalendarState value).
        /// </summary>
        [DataMember]
        public int InstantEnum { get; set; }

        /// <summary>
        /// Guid of a custom presence, when the rule follows one.
        /// </summary>
        [DataMember]
        public string InstantCustom { get; set; }

        /// <summary>
        /// Matching rules are taken highest first.
        /// </summary>
        [DataMember]
        public int PresenceState { get; set; }

        [DataMember]
        public EForwardType ForwardType { get; set; }

        [DataMember]
        public EForwardTypeShort ForwardTypeShort { get; set; }

        [DataMember]
        public EForwardTypeOrigin ForwardTypeOrigin { get; set; }

        [DataMember]
        public string ForwardNumber { get; set; }

        [DataMember]
        public string ForwardPhoneType { get; set; }

        [DataMember]
        public string ForwardPersonGuid { get; set; }

        [DataMember]
        public CContact ForwardPerson { get; set; }

        /// <summary>
        /// Contact the rule refers to; with an empty ElementGuid, the contacts are those of RuleContacts.
        /// </summary>
        [DataMember]
        public CRuleContact RuleContact { get; set; }

        [DataMember]
        public List<CRuleContact> RuleContacts { get; set; }

        [DataMember]
        public bool ForwardToVoiceMail { get; set; }

        [DataMember]
        public string ForwardMediaFileGuid { get; set; }

        [DataMember]
        public CMediaFile ForwardMediaFile { get; set; }

        [DataMember]
        public CRuleMediaFile RuleMediaFile { get; set; }

        [DataMember]
        public string ForwardAppGuid { get; set; }

        [DataMember]
        public CRuleForward Forward { get; set; }

        [DataMember]
        public ECallDirectionType CallDirection { get; set; }

        [DataMember]
        public ECallFilterType CallFilterType { get; set; }

        [DataMember]
        public ECallFilterExceptType CallFilterExceptType { get; set; }

        [DataMember]
        public EPhoneNumberType CallFilterExceptNberType { get; set; }

        /// <summary>
        /// Numbers of a List call filter.
        /// </summary>
        [DataMember]
        public List<string> NberListFilters { get; set; }

        [DataMember]
        public bool IsDateFiltered { get; set; }

        [DataMember]
        public bool IsDayFiltered { get; set; }

        [DataMember]
        public bool IsHourFiltered { get; set; }

        [DataMember]
        public bool IsRangeDateFiltered { get; set; }

        [DataMember]
        public List<ERuleDaysOfWeek> Days { get; set; }

        /// <summary>
        /// Start of the hour filter, as seconds of the day.
        /// </summary>
        [DataMember]
        public int TimeStart { get; set; }

        /// <summary>
        /// End of the hour filter, as seconds of the day.
        /// </summary>
        [DataMember]
        public int TimeEnd { get; set; }

        [DataMember]
        public DateTime TimeStartDate { get; set; }

        [DataMember]
        public DateTime TimeEndDate { get; set; }

        [DataMember]
        public DateTime DateStart { get; set; }

        [DataMember]
        public DateTime DateEnd { get; set; }

        [DataMember]
        public List<CRuleFilter> RuleFilters { get; set; }

        [DataMember]
        public List<CRuleFilter> RuleFiltersInclude { get; set; }

        [DataMember]
        public List<CRuleFilter> RuleFiltersExclude { get; set; }

        [DataMember]
        public List<CMiniData> AdminAuthorizations { get; set; }

        [DataMember]
        public bool AdminAuthorizationsToBeSaved { get; set; }

        [DataMember]
        public CTasksParameter TasksParameter { get; set; }

        [DataMember]
        public DateTime LastTimeModified { get; set; }

        [DataMember]
        public string FromId { get; set; }

        [DataMember]
        public bool FromClient { get; set; }

        [DataMember]
        public bool IdentifiedForAdminUpdate { get; set; }

        [DataMember]
        public bool WrongIdUser { get; set; }

        [DataMember]
        public bool ToBeSaved { get; set; }

        [DataMember]
        public bool ToBeDeleted { get; set; }

        [DataMember]
        public bool ToBeAddedInProfile { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
