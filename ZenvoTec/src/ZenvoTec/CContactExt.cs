/*
 * Wraps a directory contact as a bindable view model for its owner user. It works out which call,
 * chat, video and event-log actions to show, keeps a one-line summary picked by priority, and
 * filters contacts by search text. Supervision and presence updates come in through
 * ChangeSupervision and ChangePresence; both update state and then call manageSummary, so Summary
 * and ActionCallParameter follow. DisplayCallActions resets and sets the transfer and divert flags
 * from the current call objects, and stores the chosen connection on the phone menu items that
 * onCommandAction later reads. Small bindable types for extra contact info, pictures and an
 * empty-list entry sit alongside.
 */
using Telvirex.TWS.GenericClass;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NLog;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using RaldaNo;
using DorsaLix;
using TWS_Localizing.Languages;
using TWS_Logger;
using ZenvoTec.Enums;
using ZenvoTec.Extensions;
using ZenvoTec.Interfaces;
using ZenvoTec.Messenger;
using ZenvoTec.Tools;
using CCall = DorsaLix.CCall;

namespace ZenvoTec
{
    /// <summary>
    /// Adds UI state and actions on top of CContactBase. Most setters raise PropertyChanged for
    /// their own name. Some also raise it for derived properties or rebuild the summary, because
    /// bindings read those derived values on each get.
    /// </summary>
    public class CContactExt : CContactBase
    {
        #region Attributes Private

        /// <summary>
        /// Backs Opened, which only stores the value and raises PropertyChanged.
        /// </summary>
        private bool _opened = false;
        private bool _displayChat = false;

        /// <summary>
        /// Raw video flag set by displayVideoConfButton. The DisplayVideo getter also hides it when
        /// the contact is the owner.
        /// </summary>
        private bool _displayVideo = false;
        /// <summary>
        /// These four flags are cleared and recomputed together by DisplayCallActions. The Single
        /// variants are used when the contact has exactly one phone menu entry.
        /// </summary>
        private bool _displayTransfer = false;
        private bool _displayDivert = false;
        private bool _displayTransferSingle = false;
        private bool _displayDivertSingle = false;

        private bool _selectCallLog = false;
        private bool _isRinging = false;
        private bool _canClickToCall = false;
        /// <summary>
        /// Current filter text. It is forwarded to the summary so the company summary can use it.
        /// </summary>
        private string _searchValue;
        private string _rulesInformation;

        /// <summary>
        /// Call shown with this contact. Clone clones it separately when it is not null.
        /// </summary>
        private CCall _callDetails;

        /// <summary>
        /// Supervision state picked in changeSupervision. It is null when the connection is neither
        /// established nor delivered.
        /// </summary>
        private CSupervisionsState _currentSupervisionState;

        private CInfocardContent _infocardContent;
        /// <summary>
        /// Created lazily from Contact.Phones on first read and not rebuilt afterwards.
        /// </summary>
        private ObservableCollection<IMenuItem> _menuPhonesList;
        private EDisplayContact _displayMode;
        private IContactSummary _summary;
        private RelayCommand<string> _commandOpenConversation;
        private RelayCommand<object> _commandAction;
        private RelayCommand _commandLoadRulesInformation;

        #endregion

        #region Functions Public

        /// <summary>
        /// The order of steps matters. Presences is made non-null before it is searched.
        /// Supervision is applied before manageSummary runs, so the first summary already reflects
        /// the call state. SearchValue is set while Summary is still null, so it only reaches the
        /// summary through the company branch of manageSummary.
        /// </summary>
        public CContactExt(CContact contact, CUser ownerUser, string searchValue = null) : base(contact, ownerUser)
        {
            this.SearchValue = searchValue;
            if (Contact.Presences == null)
                Contact.Presences = new ObservableCollection<CPresenceInfo>();

            CPresenceInfo presenceInfo = Contact.Presences.FirstOrDefault(u => u.Type == EPresenceType.Supervision);
            if (presenceInfo != null)
                ChangeSupervision(presenceInfo);

            displayVideoConfButton();

            manageSummary();
        }

        /// <summary>
        /// MemberwiseClone copies fields shallowly, so fields not reassigned below are shared with
        /// the original, including the phone menu list, the summary and any commands already
        /// created. Contact is replaced by its clone. InfocardContent is rebuilt to point at the
        /// clone instead of the original.
        /// </summary>
        public object Clone()
        {
            TWS_Logger.CLogger.Trace("Clone CContactExt");
            CContactExt clone = (CContactExt) this.MemberwiseClone();
            clone.Contact = (CContact) Contact.Clone();
            clone.InfocardContent = new CInfocardContent(clone);

            if (clone.CallDetails != null)
                clone.CallDetails = (CCall) clone.CallDetails.Clone();
            return clone;
        }

        /// <summary>
        /// On success, each "vmNumber" token in the text is replaced with the localized voice mail
        /// label. On failure, the text is emptied, which makes DisplayRulesInformation false.
        /// </summary>
        public void SetRulesInformation(CResult<string> result)
        {
            if (result.Ok)
            {
                this.RulesInformation = result.Result.Replace("vmNumber", TWS_Localizing.Languages.Language.VoiceMail);
            }
            else
            {
                this.RulesInformation = "";
            }
        }

        /// <summary>
        /// Modifie le numéro de téléphone par défaut
        /// </summary>
        /// <param name="value">nouveau numéro par défaut</param>
        public void SetDefaultPhoneNumber(string value)
        {
            // Unlike the DefaultPhoneNumber setter, this does not send SET_DEFAULT_PHONE and does
            // not notify ActionCallParameter. It only updates the stored key and the two number
            // bindings.
            this.Contact.PersonalInfos.DefaultPhone = value;
            RaisePropertyChanged(nameof(DefaultPhoneNumber));
            RaisePropertyChanged(nameof(CurrentDefaultNumber));
        }

        /// <summary>
        /// Rebuilds the transfer and divert flags from a set of call objects.
        /// </summary>
        public void DisplayCallActions(CGenericCCo[] genericCCos)
        {
            try
            {
                // All four flags are cleared first, so after the loop they reflect only the call
                // objects passed in this time.
                this.DisplayDivert = false;
                this.DisplayTransfer = false;
                this.DisplayDivertSingle = false;
                this.DisplayTransferSingle = false;

                // Only call objects with at least one non-null connection are looked at. For each
                // one, the active-with-established case is tried before the passive-with-delivered
                // case, and at most one connection per object is passed on. Any exception is
                // logged and leaves the flags as they were at that point.
                foreach (CGenericCCo genericCCo in genericCCos.Where(u => u.m_Connections.Any(x => x != null)))
                {
                    //  on veut diverted  if: ccoState = active and ConnectionState = established or supervision
                    //  on veut transfered if: ccoState = passive and ConnectionState = delivered
                    if (genericCCo.m_ccoState == ECCoState.Active && genericCCo.m_Connections.Any(u => u.m_currentState == EConnectionState.established))
                    {
                        DisplayCallActions(genericCCo.m_ccoState, genericCCo.m_ccoType, genericCCo.m_Connections.FirstOrDefault(u => u.m_currentState == EConnectionState.established));
                        continue;
                    }

                    if (genericCCo.m_ccoState == ECCoState.Passive && genericCCo.m_Connections.Any(u => u.m_currentState == EConnectionState.delivered))
                        DisplayCallActions(genericCCo.m_ccoState, genericCCo.m_ccoType, genericCCo.m_Connections.FirstOrDefault(u => u.m_currentState == EConnectionState.delivered));
                }
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Decides which call actions apply to one connection.
        /// </summary>
        public void DisplayCallActions(ECCoState ccoState, ECCoType ccoType, CGenericConnection connection)
        {
            // Every phone menu item gets this connection as UserData. onCommandAction sends it as
            // the action's Data when a menu item is clicked. If several call objects reach this
            // method, the last one wins.
            MenuPhonesList
                .Where(u => u != null).ToList().ForEach(u => ((CMenuItem) u).UserData = connection);

            // An incoming call still ringing (delivered) can be diverted.
            if (connection.m_currentState == EConnectionState.delivered && connection.m_connectionDirection == EConnectionDirection.In)
            {
                if (MenuPhonesList.Count == 1)
                    DisplayDivertSingle = true;
                else
                    DisplayDivert = true;
            }
            else //IF (STATE == ACTIVE)
            {
                // Otherwise, transfer is offered only for an active trunk call object whose
                // connection is not in the delivered state. For example, with two phone menu
                // entries, an active trunk call with an established connection sets
                // DisplayTransfer, not DisplayTransferSingle.
                if (ccoState == ECCoState.Active
                    && ccoType == ECCoType.Trunk
                    && connection.m_currentState != EConnectionState.delivered)
                {
                    if (MenuPhonesList.Count == 1)
                        DisplayTransferSingle = true;
                    else
                        DisplayTransfer = true;
                }
            }
        }

        /// <summary>
        /// Only presences of the Supervision type are applied. Their StatusBusy string is passed on
        /// as the connection state name.
        /// </summary>
        public void ChangeSupervision(CPresenceInfo presenceInfo)
        {
            if (presenceInfo != null && presenceInfo.Type == EPresenceType.Supervision)
                this.changeSupervision(presenceInfo.StatusBusy, presenceInfo.Summary);
        }

        /// <summary>
        /// Applies a live supervision event. It updates the supervision state, rebuilds the "call
        /// from" or "speaking with" message, and then the summary.
        /// </summary>
        public void ChangeSupervision(CGenericConnectionSupervision genericConnectionSupervision)
        {
            try
            {
                this.changeSupervision(genericConnectionSupervision.m_currentState.ToString());

                // The message is cleared first, so any other state, or a missing name, leaves the
                // summary without a supervision line.
                _supervisionMessage = string.Empty;

                string name = string.Empty;
                // Only the first user of the connection is used to build the name. A null or empty
                // user array leaves the name empty.
                CGenericUser calledOrCalling = (genericConnectionSupervision.m_Users != null && genericConnectionSupervision.m_Users.Length>0) ? genericConnectionSupervision.m_Users[0] : null;
                if (calledOrCalling != null)
                    name = ZenvoTec.Tools.CTools.DisplayContactName(calledOrCalling.Lastname, calledOrCalling.Firstname, calledOrCalling.Company);


                if (!string.IsNullOrEmpty(name))
                {
                    if (genericConnectionSupervision.m_currentState == EConnectionState.delivered)
                    {
                        // The localized template's "{0}" placeholder is replaced with the name.
                        // For example, a delivered call from a user whose name is displayed as
                        // "Anne Smith" gives the CallFrom template with "Anne Smith" inserted.
                        _supervisionMessage = TWS_Localizing.Languages.Language.CallFrom.Replace("{0}", name);
                    }
                    else if (genericConnectionSupervision.m_currentState == EConnectionState.established)
                    {
                        _supervisionMessage = TWS_Localizing.Languages.Language.SpeakingWith.Replace("{0}", name);
                    }
                }

                manageSummary();
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Maps a connection state name to an entry of the shared supervision state table.
        /// "established" maps to index 1, "delivered" to index 2, and anything else to null.
        /// </summary>
        private void changeSupervision(string connectionState, string message = null)
        {
            try
            {
                TWS_Logger.CLogger.Debug("changeSupervision : "+connectionState);
                CSupervisionsStates states = CSupervisionsStates.Get();
                CSupervisionsState cur = null;
                if (connectionState == "established")
                    cur = states[1];
                else if (connectionState == "delivered")
                    cur = states[2];

                // The setter is skipped when the state is unchanged, which avoids a redundant
                // CurrentSupervisionState notification.
                if (this.CurrentSupervisionState != cur)
                {
                    this.CurrentSupervisionState = cur;
                }
                TWS_Logger.CLogger.Debug("SupervisionColor:" + (this.CurrentSupervisionState?.Color ?? "null"));

                // ActionCallParameter depends on the supervision state (a ringing state turns a
                // call into an intercept), so bindings are told to read it again.
                RaisePropertyChanged(nameof(ActionCallParameter));
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Returns true as soon as any device number of the contact is in CBlacklist. It returns
        /// false when Contact is null.
        /// </summary>
        public bool IsInBlackList()
        {
            if (Contact != null)
            {
                foreach (CDevice device in Contact.Devices)
                {
                    if (CBlacklist.Contains(device.Number))
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Rebuilds the summary and refreshes PresenceTWS after presence data has been changed
        /// elsewhere.
        /// </summary>
        public void UpdatePresence()
        {
            manageSummary();

            RaisePropertyChanged(nameof(PresenceTWS));
        }

        /// <summary>
        /// Applies the presence to the contact, then rebuilds the summary, because calendar and TWS
        /// presence both feed into it.
        /// </summary>
        public void ChangePresence(CGenericPresence presence)
        {
            Contact.ChangePresence(presence);
            manageSummary();
            RaisePropertyChanged(nameof(PresenceTWS));
            RaisePropertyChanged(nameof(PresenceCALENDAR));
        }

        /// <summary>
        /// Picks the summary from the first matching case, in this priority order: an unknown
        /// contact that may be created, a group, a supervision message, a calendar presence that is
        /// not "TENTATIVE", a non-blank TWS presence summary, and finally the company. For example,
        /// a known non-group contact with no supervision message, a TENTATIVE calendar presence and
        /// a TWS summary of "At lunch" gets a text summary of "At lunch".
        /// </summary>
        private void manageSummary()
        {
            try
            {
                if (!this.ItKnown && this.CanCreateNewContact)
                    Summary = new CContactSummaryNewContact()
                    {
                        Data = this.DisplayName
                    };
                else if (Contact.IsGroup)
                    Summary = new CContactSummaryGroupCollab();
                else if (!string.IsNullOrWhiteSpace(_supervisionMessage))
                    Summary = new CContactSummaryText()
                    {
                        Summary = _supervisionMessage
                    };
                else  if (PresenceCALENDAR != null && PresenceCALENDAR.StatusBusy != "TENTATIVE")
                    Summary = new CContactSummaryCalendar()
                    {
                        Data = PresenceCALENDAR
                    };
                else if (!string.IsNullOrWhiteSpace(PresenceTWS?.Summary))
                    Summary = new CContactSummaryText()
                    {
                        Summary = PresenceTWS.Summary
                    };
                else
                    Summary = new CContactSummaryCompany()
                    {
                        Summary = Contact.Company,
                        SearchValue = this.SearchValue
                    };

                TWS_Logger.CLogger.Debug(string.Format("Summary:{0}", Summary));
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Video is shown only when all of these hold: the contact is a user or a group; for a
        /// group, the owner has the TWS_VIS authorization; the owner's monitored device has a SIP
        /// video codec; the contact is not the owner user; and both AuthorizeChat and
        /// AuthorizeVideo are true. A missing parameter counts as false.
        /// </summary>
        private void displayVideoConfButton()
        {
            bool isUser = Contact != null && Contact.IsUser;
            bool isGroup = Contact != null && Contact.IsGroup;

            bool canVideo = isGroup ? this.OwnerUser.Authorizations.TWS_VIS : true;
            canVideo = canVideo && this.OwnerUser.MonitoredDevice.SipConfiguration?.VideoCodec != null;

            DisplayVideo = ((isUser || isGroup) && canVideo && Contact.Guid != OwnerUser.User.Guid)
                           && (this.OwnerUser.Parameters.AuthorizeChat?.TypedValue ?? false) &&
                           (this.OwnerUser.Parameters.AuthorizeVideo?.TypedValue ?? false);
        }

        /// <summary>
        /// A blank query matches every contact. Otherwise the first name, last name and company are
        /// searched.
        /// </summary>
        public bool Search(string valueToSearch)
        {
            if (string.IsNullOrWhiteSpace(valueToSearch))
                return true;

            return search(valueToSearch, Contact.Firstname, Contact.Lastname, Contact.Company);
        }





        #endregion

        #region Functions Private

        /// <summary>
        /// Splits the query on spaces into lowercase, trimmed tokens. The result is true only if
        /// every token is found inside at least one value after ConvertWithoutAccent and
        /// lowercasing. For example, "ann smi" matches first name "Anne" and last name "Smith", but
        /// "ann x" does not. A query with no tokens returns true.
        /// </summary>
        private bool search(string valueToSearch, params string[] values)
        {
            bool result = true;

            string[] tabSearch = valueToSearch.ToLower().Trim().Split(new char[] {' '}, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < tabSearch.Length; i++)
            {
                string searchValue = tabSearch[i];
                if (values?.Any(u => ZenvoTec.Extensions.CToolsExtensions.ConvertWithoutAccent(u).ToLower().Contains(searchValue)) == true)
                {
                    result = result && true;
                    continue;
                }
                else
                    result = false;
            }

            return result;
        }

        /// <summary>
        /// Only user contacts request their top rule. The request goes out as a messenger event
        /// keyed by the contact Guid.
        /// </summary>
        private void onLoadRulesInformation()
        {
            if (this.Contact.IsUser)
                CMessengerManager.SET_TOP_USER_RULE.Send(this.Contact.Guid);
        }

        /// <summary>
        /// Builds the detail rows: Username for user contacts, then the custom fields that are not
        /// excluded. In debug mode, the directory names are added as one row. Any exception is
        /// logged, and the rows collected so far are returned.
        /// </summary>
        private CContactInfo[] getInformations()
        {
            List<CContactInfo> infos = new List<CContactInfo>();

            try
            {
                if (Contact.IsUser)
                    infos.Add(new CContactInfo()
                    {
                        Label = "Username",
                        Value = this.Contact.UserInfos.Username
                    });

                infos.AddRange(getCustoms().ToList());


                if (ZenvoTec.Tools.CSettings.Instance.IsDebug)
                {
                    StringBuilder sb = null;
                    int directoriesCount = 0;
                    // Names are joined with line breaks. For example, two names give one row
                    // labelled "Directories" with two lines, and a single name gives a row
                    // labelled "Directory".
                    foreach (string directoryName in Contact.MergedInfos.DirectoriesNames)
                    {
                        if (sb == null)
                            sb = new StringBuilder();
                        else
                            sb.AppendLine();

                        string directory = directoryName;
                        // A name starting with "[" has every "[" and "]" removed and is then used
                        // as a key for a localized string.
                        if (directory.StartsWith("["))
                        {
                            directory = directory.Replace("[", "");
                            directory = directory.Replace("]", "");
                            directory = TWS_Localizing.LangHelper.GetString(directory);
                        }

                        sb.Append(directory);
                        directoriesCount++;
                    }

                    if (directoriesCount > 0)
                    {
                        string label = directoriesCount == 1 ? "Directory" : "Directories";
                        infos.Add(new CContactInfo()
                        {
                            Label = label,
                            Value = sb.ToString()
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
            }

            return infos.ToArray();
        }

        /// <summary>
        /// Returns the custom fields minus the types in _excludeTypes. It returns an empty array
        /// when Customs is null.
        /// </summary>
        private CContactInfo[] getCustoms()
        {
            List<CContactInfo> infos = new List<CContactInfo>();
            if (Contact.Customs != null)
            {
                foreach (CContactInfo info in Contact.Customs)
                {
                    if (_excludeTypes.Contains(info.Type))
                        continue;

                    infos.Add(info);
                }
            }

            return infos.ToArray();
        }

        /// <summary>
        /// Tells listeners through the messenger that this contact's default phone has changed.
        /// </summary>
        private void setDefaultPhone()
        {
            CMessengerManager.SET_DEFAULT_PHONE.Send(this.Contact);
        }

        public override string ToString()
        {
            return this.DisplayName;
        }

        /// <summary>
        /// DisplayName put through RaldaNo CTools.ConvertirChaineSansAccent and lowercased.
        /// </summary>
        public string ToCleanString()
        {
            return RaldaNo.CTools.ConvertirChaineSansAccent(this.DisplayName).ToLower();
        }

        #endregion

        #region Getters/Setters

        /// <summary>
        /// Defaults to true, so a new contact starts out selected.
        /// </summary>
        private bool _selectContact = true;

        private bool _isEnabled = true;

        public bool IsEnabled
        {
            get => _isEnabled;
            set => _isEnabled = value;
        }

        /// <summary>
        /// Defaults to true. The DisplayEventLog getter still hides the event log for the owner's
        /// own contact and for groups.
        /// </summary>
        private bool _displayEventLog = true;

        private bool _isAvailable = true;
        /// <summary>
        /// Defaults to true, which lets manageSummary show the new-contact summary for unknown
        /// contacts.
        /// </summary>
        private bool _canCreateNewContact = true;


        private string _ruleInfo = string.Empty;
        
        /// <summary>
        /// Set only by ChangeSupervision(CGenericConnectionSupervision) and read by manageSummary.
        /// When it is not blank, it takes priority over calendar and presence.
        /// </summary>
        private string _supervisionMessage = string.Empty;


        /// <summary>
        /// Custom field types left out of Customs and Informations.
        /// </summary>
        private RaldaNo.EContactInfoType[] _excludeTypes = new EContactInfoType[]
        {
            EContactInfoType.Jabber, EContactInfoType.Profil
        };

        /// <summary>
        /// Each phone's value becomes one menu item text. Because the list is built only once,
        /// DisplayCallActions counts entries from the phones present at first access.
        /// </summary>
        public ObservableCollection<IMenuItem> MenuPhonesList
        {
            get
            {
                if (_menuPhonesList == null)
                {
                    _menuPhonesList = new ObservableCollection<IMenuItem>();
                    foreach (CContactInfo phone in Contact.Phones)
                    {
                        _menuPhonesList.Add(new CMenuItem()
                        {
                            Text = phone.Value
                        });
                    }
                }

                return _menuPhonesList;
            }
        }

        public RelayCommand<string> CommandOpenConversation
        {
            get
            {
                if (_commandOpenConversation == null)
                    _commandOpenConversation = new RelayCommand<string>(onOpenConversation);
                return _commandOpenConversation;
            }
        }

        /// <summary>
        /// The setter always raises PropertyChanged. changeSupervision avoids calling it when the
        /// value is unchanged.
        /// </summary>
        public CSupervisionsState CurrentSupervisionState
        {
            get => _currentSupervisionState;
            set
            {
                _currentSupervisionState = value;
                RaisePropertyChanged(nameof(CurrentSupervisionState));
            }
        }

        /// <summary>
        /// Pushes the new filter into the current summary so highlighting can follow without
        /// rebuilding the summary.
        /// </summary>
        public string SearchValue
        {
            get => _searchValue;
            set
            {
                _searchValue = value;
                if (this.Summary != null)
                    this.Summary.SearchValue = this._searchValue;

                RaisePropertyChanged("SearchValue");
            }
        }

        public bool Opened
        {
            get => _opened;
            set
            {
                _opened = value;
                RaisePropertyChanged("Opened");
            }
        }

        /// <summary>
        /// Created lazily against this instance. Clone replaces it so the copy's infocard points at
        /// the copy.
        /// </summary>
        public CInfocardContent InfocardContent
        {
            get
            {
                if (_infocardContent == null)
                    _infocardContent = new CInfocardContent(this);
                return _infocardContent;
            }
            set
            {
                _infocardContent = value;
                RaisePropertyChanged(nameof(InfocardContent));
            }
        }

        /// <summary>
        /// These arrays are recomputed on every read, so a binding gets current data each time it
        /// is notified.
        /// </summary>
        public CContactInfo[] Addresses => Contact.GetAddresses(base.OwnerUser);

        public CContactInfo[] Informations => getInformations();

        public CContactInfo[] Customs => getCustoms();

        /// <summary>
        /// Returns the phone whose Key equals the stored default key. If none matches, it falls
        /// back to the phone with the shortest value, and returns null when there are no phones.
        /// For example, with no matching key and values "+33123456" and "123456", the second one is
        /// returned.
        /// </summary>
        public CContactInfo CurrentDefaultNumber
        {
            get
            {
                if (Contact?.Phones != null)
                {
                    CContactInfo result = Contact.Phones.FirstOrDefault(u => u.Key == Contact.PersonalInfos?.DefaultPhone);
                    if (result != null)
                        return result;

                    if (Contact.Phones?.Count > 0)
                        return Contact.Phones.OrderBy(u => u?.Value?.Length).FirstOrDefault();
                }

                return null;
            }
        }

        /// <summary>
        /// Built fresh on each read. It normally places a call to the current default number. While
        /// the supervision state is RINGING, it becomes an intercept and carries the contact Guid
        /// as UserState.
        /// </summary>
        public CActionCallParameter ActionCallParameter
        {
            get
            {
                CActionCallParameter result = new CActionCallParameter()
                {
                    ActionCall = EActionCall.MakeCall,
                    Number = CurrentDefaultNumber?.Value
                };

                if (this.CurrentSupervisionState?.State == ESupervisionsStates.RINGING)
                {
                    result.ActionCall = EActionCall.InterceptCall;
                    result.UserState = this.Contact.Guid;
                }

                return result;
            }
        }

        /// <summary>
        /// Chat is offered only when the owner's AuthorizeChat parameter is true and the contact is
        /// not the owner's own contact.
        /// </summary>
        public bool DisplayChat => this.OwnerUser.Parameters?.AuthorizeChat.TypedValue == true
                                   && this.Contact.Guid != this.OwnerUser.Contact.Guid;

        /// <summary>
        /// The stored flag from displayVideoConfButton is combined with a check against the owner's
        /// contact Guid on each read.
        /// </summary>
        public bool DisplayVideo
        {
            get => _displayVideo && this.Contact.Guid != this.OwnerUser.Contact.Guid;
            set
            {
                _displayVideo = value;
                RaisePropertyChanged(nameof(DisplayVideo));
            }
        }

        public bool DisplayEventLog
        {
            get => _displayEventLog && this.Contact.Guid != this.OwnerUser.Contact.Guid && !Contact.IsGroup;
            set
            {
                _displayEventLog = value;
                RaisePropertyChanged(nameof(DisplayEventLog));
            }
        }

        public bool DisplayTransfer
        {
            get => _displayTransfer;
            set
            {
                _displayTransfer = value;
                RaisePropertyChanged(nameof(DisplayTransfer));
            }
        }

        public bool DisplayDivert
        {
            get => _displayDivert;
            set
            {
                _displayDivert = value;
                RaisePropertyChanged(nameof(DisplayDivert));
            }
        }

        public bool DisplayTransferSingle
        {
            get => _displayTransferSingle;
            set
            {
                _displayTransferSingle = value;
                RaisePropertyChanged(nameof(DisplayTransferSingle));
            }
        }

        public bool DisplayDivertSingle
        {
            get => _displayDivertSingle;
            set
            {
                _displayDivertSingle = value;
                RaisePropertyChanged(nameof(DisplayDivertSingle));
            }
        }

        public RaldaNo.EDisplayContact DisplayMode
        {
            get => _displayMode;
            set
            {
                _displayMode = value;
                RaisePropertyChanged(nameof(DisplayMode));
            }
        }

        /// <summary>
        /// The setter replaces the call and notifies bindings. Nothing else here is updated from
        /// it.
        /// </summary>
        public DorsaLix.CCall CallDetails
        {
            get => _callDetails;
            set
            {
                _callDetails = value;
                RaisePropertyChanged(nameof(this.CallDetails));
            }
        }

        public bool SelectContact
        {
            get => _selectContact;
            set
            {
                _selectContact = value;
                RaisePropertyChanged(nameof(SelectContact));
            }
        }

        public bool SelectCallLog
        {
            get => _selectCallLog;
            set
            {
                _selectCallLog = value;
                RaisePropertyChanged(nameof(SelectCallLog));
            }
        }

        public bool IsAvailable
        {
            get => _isAvailable;
            set
            {
                _isAvailable = value;
                RaisePropertyChanged(nameof(IsAvailable));
            }
        }

        public bool IsRinging
        {
            get => _isRinging;
            set
            {
                _isRinging = value;
                RaisePropertyChanged(nameof(IsRinging));
            }
        }

        public string RuleInfo
        {
            get => _ruleInfo;
            set
            {
                _ruleInfo = value;
                RaisePropertyChanged(nameof(RuleInfo));
            }
        }

        /// <summary>
        /// Current Pseudo Appel
        /// </summary>
        public string DefaultPhoneNumber
        {
            get => Contact.PersonalInfos.DefaultPhone;
            set
            {
                Contact.PersonalInfos.DefaultPhone = value;
                this.setDefaultPhone();

                RaisePropertyChanged(nameof(DefaultPhoneNumber));
                RaisePropertyChanged(nameof(CurrentDefaultNumber));
                RaisePropertyChanged(nameof(ActionCallParameter));
            }
        }

        /// <summary>
        /// Also notifies DisplayRulesInformation, which is derived from this text.
        /// </summary>
        public string RulesInformation
        {
            get => _rulesInformation;
            set
            {
                _rulesInformation = value;
                RaisePropertyChanged(nameof(RulesInformation));
                RaisePropertyChanged(nameof(DisplayRulesInformation));
            }
        }

        /// <summary>
        /// True only when the rules text has at least one non-whitespace character.
        /// </summary>
        public bool DisplayRulesInformation
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_rulesInformation))
                    return false;
                else
                    return true;
            }
        }

        public bool CanClickToCall
        {
            get => _canClickToCall;
            set
            {
                _canClickToCall = value;
                RaisePropertyChanged(nameof(CanClickToCall));
            }
        }

        /// <summary>
        /// Rebuilds the summary, because this flag is the first condition manageSummary checks.
        /// </summary>
        public bool CanCreateNewContact
        {
            get => _canCreateNewContact;
            set
            {
                _canCreateNewContact = value;
                RaisePropertyChanged(nameof(CanCreateNewContact));
                manageSummary();
            }
        }
        
        public IContactSummary Summary
        {
            get => _summary;
            set
            {
                _summary = value;
                RaisePropertyChanged(nameof(Summary));
            }
        }

        public RelayCommand<object> CommandAction
        {
            get
            {
                if (_commandAction == null)
                    _commandAction = new RelayCommand<object>(onCommandAction);
                return _commandAction;
            }
        }

        /// <summary>
        /// Lazily created. It runs onLoadRulesInformation, which does nothing for contacts that are
        /// not users.
        /// </summary>
        public RelayCommand Command_LoadRulesInformation
        {
            get
            {
                if (_commandLoadRulesInformation == null)
                    _commandLoadRulesInformation = new RelayCommand(onLoadRulesInformation);
                return _commandLoadRulesInformation;
            }
        }

        /// <summary>
        /// Only "CHAT" and "DOCUMENT" do anything; any other parameter is ignored.
        /// </summary>
        private void onOpenConversation(string parameter)
        {
            if (parameter == "CHAT")
            {
                ZenvoTec.Messenger.CMessengerManager.CONVSERSATION_OPEN_CHAT.Send(this);
            }
            else if (parameter == "DOCUMENT")
            {
                ZenvoTec.Messenger.CMessengerManager.CONVSERSATION_OPEN_DOCUMENT.Send(this);
            }
        }

        /// <summary>
        /// Turns a UI parameter into a CContactAction for this contact and always sends it on
        /// CONTACT_ACTION. A parameter of another type is sent with only ContactGuid set.
        /// </summary>
        private void onCommandAction(object parameter)
        {
            CContactAction oAction = new CContactAction() {ContactGuid = this.Contact.Guid};

            string parameterFinal = parameter as string;
            if (parameterFinal != null)
            {
                string paramValue = null;

                // A string parameter is split on ':' into an action name and an optional value.
                // For example, "SMS:hello" gives action "SMS" with value "hello". Anything after a
                // second ':' is dropped.
                string[] tabParam = parameterFinal.Split(':');
                if (tabParam.Length >= 1)
                    parameterFinal = tabParam[0];
                if (tabParam.Length >= 2)
                    paramValue = tabParam[1];

                switch (parameterFinal)
                {
                    case "SMS":
                        oAction.ContactAction = EContactAction.OpenChat;
                        oAction.Data = this;
                        oAction.Value = paramValue;
                        break;
                    case "CHAT":
                        oAction.ContactAction = EContactAction.OpenChat;
                        oAction.Data = this;
                        break;
                    case "VIDEO":
                        oAction.ContactAction = EContactAction.OpenVideo;
                        oAction.Data = this;
                        break;
                    case "DOCUMENT":
                        oAction.ContactAction = EContactAction.OpenDocument;
                        oAction.Data = this;
                        break;
                    // Transfer and divert from a string always target the current default number.
                    case "TRANSFER":
                        oAction.ContactAction = EContactAction.TransferCall;
                        oAction.Value = this.CurrentDefaultNumber?.Value;
                        break;
                    case "DIVERT":
                        oAction.ContactAction = EContactAction.DivertCall;
                        oAction.Value = CurrentDefaultNumber?.Value;
                        break;
                    default:
                        // Any other string is handled in this order. While ringing, it intercepts
                        // to the default number. If the string is a valid phone number, it calls
                        // that number. Otherwise it calls the default number.
                        if (
                            CurrentSupervisionState?.State == ESupervisionsStates.RINGING
                            )
                        {
                            oAction.ContactAction = EContactAction.InterceptCall;
                            oAction.Value = CurrentDefaultNumber?.Value;
                            }
                        else if (parameterFinal.IsValidPhoneNumber())
                        {
                            oAction.ContactAction = EContactAction.MakeCall;
                            oAction.Value = parameterFinal;
                        }
                        else
                        {
                            oAction.ContactAction = EContactAction.MakeCall;
                            oAction.Value = CurrentDefaultNumber?.Value;
                        }

                        break;
                }
            }
            else
            {
                // A menu item carries the connection stored by DisplayCallActions as Data and the
                // phone text as Value. Its Parameter decides between divert and transfer. Any
                // other Parameter leaves ContactAction unset.
                CMenuItem item = parameter as CMenuItem;
                if (item != null)
                {
                    oAction.Data = item.UserData;
                    oAction.Value = item.Text;

                    if (item.Parameter.ToString() == "DIVERT")
                        oAction.ContactAction = EContactAction.DivertCall;
                    else if (item.Parameter.ToString() == "TRANSFER")
                        oAction.ContactAction = EContactAction.TransferCall;
                }
                else
                {
                    // A contact info row places a call to its value.
                    CContactInfo info = parameter as CContactInfo;
                    if (info != null)
                    {
                        oAction.ContactAction = EContactAction.MakeCall;
                        oAction.Value = info.Value;
                    }
                }
            }

            ZenvoTec.Messenger.CMessengerManager.CONTACT_ACTION.Send(oAction);
        }

        #endregion
    }

    #region CContactExtInfoType

    /// <summary>
    /// Adds a CanCall flag with change notification to a contact info row.
    /// </summary>
    public class CContactInfoExt : CContactInfo
    {
        public CContactInfoExt()
        {
        }

        private bool _canCall;

        public bool CanCall
        {
            get => _canCall;
            set
            {
                _canCall = value;
                RaisePropertyChanged(nameof(CanCall));
            }
        }
    }

    #endregion

    #region CContactPictureExt

    /// <summary>
    /// Adds a name, an id and a picture stream with change notification to a contact picture.
    /// </summary>
    public class CContactPictureExt : CContactPicture
    {
        public CContactPictureExt()
        {
        }

        #region Attributes Public

        /// <summary>
        /// Declared with new, so it hides the base member of that name. It raises no change
        /// notification.
        /// </summary>
        public new string Fullpath { get; set; }
        private string _name;
        private string _id;
        private Stream _streamPicture;

        #endregion

        #region Getters/Setters

        public string Name
        {
            get => _name;
            set
            {
                _name = value;
                RaisePropertyChanged();
            }
        }

        public string Id
        {
            get => _id;
            set
            {
                _id = value;
                RaisePropertyChanged();
            }
        }

        public Stream StreamPicture
        {
            get => _streamPicture;
            set
            {
                _streamPicture = value;
                RaisePropertyChanged();
            }
        }

        #endregion
    }

    #endregion

    /// <summary>
    /// A bindable entry with selection and fold state and a read-only Guid that nothing here
    /// assigns.
    /// </summary>
    public class CContactsListEmpty : GalaSoft.MvvmLight.ViewModelBase, ITwsDisplay
    {
        #region Attributes private

        private bool _isFold;
        private bool _isSelected;
        public string Guid { get; }

        #endregion

        #region Getters/Setters

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                _isSelected = value;
                this.RaisePropertyChanged(nameof(IsSelected));
            }
        }

        public bool IsFold
        {
            get => _isFold;
            set
            {
                _isFold = value;
                this.RaisePropertyChanged(nameof(IsFold));
            }
        }

        #endregion
    }
}
