/*
 * Presents a stored call-forwarding rule (the CRule base) to a bound UI. Getters rebuild display
 * strings from the inherited fields: days, hours, date range, include/exclude filters, forward
 * type, presence condition and activation state. Setters write back to those fields and then raise
 * change notification. The presence condition is stored as InstantType, an integer InstantEnum and
 * an optional InstantCustom guid. It is shown three ways: as a Language label, as a "Type:State"
 * string, and as an item picked from RulesPresencesItems. That list must be filled before custom
 * presences can resolve. Filter edits go through AddRuleFilter and the delete command, which
 * change the base lists and then notify the Ext collections, which rebuild on their next read.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using RaldaNo;
using DorsaLix;
using TWS_Localizing;
using TWS_Localizing.Languages;
using TWS_Logger;
using ZenvoTec.Messenger;

namespace ZenvoTec
{
	/// <summary>
	/// Its own state is only the cached collections, the delete command and the activation message;
	/// every other property reads or writes the inherited rule fields.
	/// </summary>
	public class CRulesExt : CRule
	{
		private string _ruleActivationInfo = string.Empty;

		/// <summary>
		/// Overwritten on every read of CurrentRulePresence and read nowhere else, so it only
		/// mirrors the last computed string.
		/// </summary>
		private string _currentRulePresence;

		/// <summary>
		/// Menu entries whose Parameter is read as an object[] of {EPresenceType, state} and whose
		/// CustomGuid identifies a custom presence; created empty on first read.
		/// </summary>
		private ObservableCollection<CMenuItem> _rulesPresencesItems;

		/// <summary>
		/// The same instance is cleared and refilled on each read of RuleFiltersExcludeExt, so a
		/// binding keeps one collection object.
		/// </summary>
		private ObservableCollection<CRuleFilterExt> _ruleFiltersExcludeExt;

		private ObservableCollection<CRuleFilterExt> _ruleFiltersIncludeExt;

		private RelayCommand<CRuleFilterExt> _command_DeleteRuleFilter;

		/// <summary>
		/// Each day property reads through IsInDays, which creates Days when it is null. Each
		/// setter goes through addOrRemoveInDays, which does nothing while Days is null. So a day
		/// can only be stored after some day property has been read once.
		/// </summary>
		public bool MondayFilter
		{
			get
			{
				return IsInDays(ERuleDaysOfWeek.Monday);
			}
			set
			{
				addOrRemoveInDays(ERuleDaysOfWeek.Monday, value);
				RaisePropertyChanged("MondayFilter");
			}
		}

		public bool TuesdayFilter
		{
			get
			{
				return IsInDays(ERuleDaysOfWeek.Tuesday);
			}
			set
			{
				addOrRemoveInDays(ERuleDaysOfWeek.Tuesday, value);
				RaisePropertyChanged("TuesdayFilter");
			}
		}

		public bool WednesdayFilter
		{
			get
			{
				return IsInDays(ERuleDaysOfWeek.Wednesday);
			}
			set
			{
				addOrRemoveInDays(ERuleDaysOfWeek.Wednesday, value);
				RaisePropertyChanged("WednesdayFilter");
			}
		}

		public bool ThursdayFilter
		{
			get
			{
				return IsInDays(ERuleDaysOfWeek.Thursday);
			}
			set
			{
				addOrRemoveInDays(ERuleDaysOfWeek.Thursday, value);
				RaisePropertyChanged("ThursdayFilter");
			}
		}

		public bool FridayFilter
		{
			get
			{
				return IsInDays(ERuleDaysOfWeek.Friday);
			}
			set
			{
				addOrRemoveInDays(ERuleDaysOfWeek.Friday, value);
				RaisePropertyChanged("FridayFilter");
			}
		}

		public bool SaturdayFilter
		{
			get
			{
				return IsInDays(ERuleDaysOfWeek.Saturday);
			}
			set
			{
				addOrRemoveInDays(ERuleDaysOfWeek.Saturday, value);
				RaisePropertyChanged("SaturdayFilter");
			}
		}

		public bool SundayFilter
		{
			get
			{
				return IsInDays(ERuleDaysOfWeek.Sunday);
			}
			set
			{
				addOrRemoveInDays(ERuleDaysOfWeek.Sunday, value);
				RaisePropertyChanged("SundayFilter");
			}
		}

		/// <summary>
		/// Returns an empty string unless IsDateFiltered is set; otherwise it joins the day part,
		/// the hour part and the date-range part with " - ".
		/// </summary>
		public string DateInfo
		{
			get
			{
				string dateInfo = "";
				if (base.IsDateFiltered)
				{
					if (IsCheckDayFiltered)
					{
						// A count of 7 means every day is selected; this relies on Days holding no
						// duplicates, which addOrRemoveInDays keeps.
						if (base.Days.Count == 7)
						{
							dateInfo += Language.AllDays;
						}
						else if (base.Days.Count == 2 && SaturdayFilter && SundayFilter)
						{
							// Only the exact pair Saturday plus Sunday gets the weekend text;
							// Saturday alone falls through to the listing below.
							dateInfo += Language.AllWeekEnds;
						}
						else
						{
							// Example: Days {Monday, Wednesday} builds All + " " + Monday + ", " +
							// Wednesday + ", ", and the trim below removes the last ", ". With no
							// days selected, the text stays as Language.All plus a space.
							dateInfo = dateInfo + Language.All + " ";
							if (MondayFilter)
							{
								dateInfo = dateInfo + Language.Monday + ", ";
							}
							if (TuesdayFilter)
							{
								dateInfo = dateInfo + Language.Tuesday + ", ";
							}
							if (WednesdayFilter)
							{
								dateInfo = dateInfo + Language.Wednesday + ", ";
							}
							if (ThursdayFilter)
							{
								dateInfo = dateInfo + Language.Thursday + ", ";
							}
							if (FridayFilter)
							{
								dateInfo = dateInfo + Language.Friday + ", ";
							}
							if (SaturdayFilter)
							{
								dateInfo = dateInfo + Language.Saturday + ", ";
							}
							if (SundayFilter)
							{
								dateInfo = dateInfo + Language.Sunday + ", ";
							}
						}
						// Strips the trailing separator left by the last day listed.
						if (dateInfo.Contains(", "))
						{
							dateInfo = dateInfo.Substring(0, dateInfo.Length - 2);
						}
					}
					if (base.IsHourFiltered)
					{
						if (IsCheckDayFiltered)
						{
							dateInfo += " - ";
						}
						// The start time is rounded down and the end time up to a quarter hour, so
						// 09:07 to 17:52 is shown as 09:00 and 18:00.
						dateInfo = dateInfo + Language.Between + " " + convertDateTimeToHourMinString(base.TimeStartDate) + " " + Language.And + " " + convertDateTimeToHourMinString(base.TimeEndDate, isStartDate: false);
					}
					if (base.IsRangeDateFiltered)
					{
						// This separator depends on the hour and day flags rather than on whether
						// text was already built.
						if (base.IsHourFiltered || base.IsDayFiltered)
						{
							dateInfo += " - ";
						}
						DateTime dateStart = base.DateStart;
						// Both range ends are shown in local time as short date plus short time,
						// joined by Language.At.
						string arg = dateStart.ToLocalTime().ToShortDateString() + " " + dateStart.ToLocalTime().ToShortTimeString();
						dateStart = base.DateEnd;
						dateInfo = dateInfo + arg + " " + Language.At + " " + dateStart.ToLocalTime().ToShortDateString() + " " + dateStart.ToLocalTime().ToShortTimeString();
					}
					// A date-filtered rule whose parts all produced no text is shown as all days.
					if (dateInfo == "")
					{
						dateInfo += Language.AllDays;
					}
				}
				return dateInfo;
			}
		}

		/// <summary>
		/// Example: two includes and one exclude give "Filtering : 2 Includes 1 Exclude", using the
		/// Language values. With no filters of either kind, the whole text is replaced by
		/// ForwardNoFilters. A null list counts the same as an empty one.
		/// </summary>
		public string FiltrageInfo
		{
			get
			{
				string filteringInfo = Language.Filtering + " : ";
				bool noIncludeFilter = false;
				bool noExcludeFilter = false;
				if (base.RuleFiltersInclude != null && base.RuleFiltersInclude.Count > 0)
				{
					if (base.RuleFiltersInclude.Count > 1)
					{
						filteringInfo = filteringInfo + base.RuleFiltersInclude.Count + " " + Language.Includes + " ";
					}
					else if (base.RuleFiltersInclude.Count == 1)
					{
						filteringInfo = filteringInfo + base.RuleFiltersInclude.Count + " " + Language.Include + " ";
					}
				}
				else
				{
					noIncludeFilter = true;
				}
				if (base.RuleFiltersExclude != null && base.RuleFiltersExclude.Count > 0)
				{
					if (base.RuleFiltersExclude.Count > 1)
					{
						filteringInfo = filteringInfo + base.RuleFiltersExclude.Count + " " + Language.Excludes;
					}
					else if (base.RuleFiltersExclude.Count == 1)
					{
						filteringInfo = filteringInfo + base.RuleFiltersExclude.Count + " " + Language.Exclude;
					}
				}
				else
				{
					noExcludeFilter = true;
				}
				if (noExcludeFilter && noIncludeFilter)
				{
					filteringInfo = Language.ForwardNoFilters;
				}
				return filteringInfo;
			}
		}

		/// <summary>
		/// True as soon as the rule has a date filter or at least one include or exclude filter;
		/// SetActivationRuleInfo uses it to choose the PBX error message.
		/// </summary>
		public bool IsAdvancedRules
		{
			get
			{
				if (!base.IsDateFiltered && (base.RuleFiltersInclude == null || base.RuleFiltersInclude.Count == 0) && (base.RuleFiltersExclude == null || base.RuleFiltersExclude.Count == 0))
				{
					return false;
				}
				return true;
			}
		}

		public string UserLineNumberInfo
		{
			get
			{
				string lineInfo = LangHelper.GetString("allUserLineNumber");
				// The stored number is compared to the localized "allUserLineNumber" text, so that
				// value or a blank one shows the generic label instead of a device number.
				if (!string.IsNullOrWhiteSpace(base.UserLineNumber) && base.UserLineNumber != LangHelper.GetString("allUserLineNumber"))
				{
					lineInfo = Language.MailContent_Device + " " + base.UserLineNumber;
				}
				return lineInfo;
			}
		}

		public bool IsUserRule
		{
			get
			{
				// Every rule type other than AdminRules counts as a user rule.
				if (base.RuleType == ERuleType.AdminRules)
				{
					return false;
				}
				return true;
			}
		}

		/// <summary>
		/// Builds "Firstname Lastname", or either name alone without a space; empty when there is
		/// no ForwardPerson or both names are empty.
		/// </summary>
		public string DisplayName
		{
			get
			{
				string displayName = string.Empty;
				if (base.ForwardPerson != null)
				{
					if (!string.IsNullOrEmpty(base.ForwardPerson.Firstname))
					{
						displayName += base.ForwardPerson.Firstname;
					}
					if (!string.IsNullOrEmpty(base.ForwardPerson.Lastname))
					{
						if (displayName != string.Empty)
						{
							displayName += " ";
						}
						displayName += base.ForwardPerson.Lastname;
					}
				}
				return displayName;
			}
		}

		public bool IsCalendarPresence => base.InstantType == EPresenceType.TWS_Calendar;

		public bool IsTWSPresence
		{
			get
			{
				// Depends on the RulePresence label, so a TWS presence whose state has no label,
				// or whose custom guid matches no menu item, reports false.
				if (base.InstantType == EPresenceType.TWS_Presence && RulePresence != Language.None)
				{
					return true;
				}
				return false;
			}
		}

		public string RulePresence
		{
			get
			{
				string presenceLabel = Language.None;
				if (base.InstantType.ToString() == EPresenceType.TWS_Calendar.ToString())
				{
					switch ((ECalendarState)base.InstantEnum)
					{
					case ECalendarState.Busy:
						presenceLabel = Language.Calendar_Busy;
						break;
					case ECalendarState.Away:
						presenceLabel = Language.Calendar_OutOfOffice;
						break;
					case ECalendarState.Free:
						presenceLabel = Language.Calendar_Free;
						break;
					case ECalendarState.Tentative:
						presenceLabel = Language.Calendar_Tentative;
						break;
					case ECalendarState.WorkingElsewhere:
						presenceLabel = Language.Calendar_WorkingElsewhere;
						break;
					}
				}
				if (base.InstantType.ToString() == EPresenceType.TWS_Presence.ToString())
				{
					if (!string.IsNullOrWhiteSpace(base.InstantCustom))
					{
						// A custom guid takes precedence over InstantEnum: its label is the Text
						// of the matching menu item, or None when RulesPresencesItems has no
						// match. It returns before the state switch.
						presenceLabel = RulesPresencesItems.FirstOrDefault((CMenuItem u) => u.CustomGuid == base.InstantCustom)?.Text ?? presenceLabel;
						return presenceLabel;
					}
					// States not listed below leave the label as None.
					switch ((ETWSState)base.InstantEnum)
					{
					case ETWSState.DoNotDisturb:
						presenceLabel = Language.Presence_Absent;
						break;
					case ETWSState.Busy:
						presenceLabel = Language.Presence_Busy;
						break;
					case ETWSState.Autoaway:
						presenceLabel = Language.MyCurrentDevice;
						break;
					case ETWSState.Offline:
						presenceLabel = Language.Presence_Offline;
						break;
					case ETWSState.Online:
						presenceLabel = Language.Presence_Online;
						break;
					case ETWSState.VOICEMAIL:
						presenceLabel = Language.Presence_VoiceMail;
						break;
					}
				}
				return presenceLabel;
			}
		}

		public string CurrentRulePresence
		{
			get
			{
				// Produces "TWS_Presence:Busy" style text, or "Disabled" for any other type, so it
				// round-trips with converStringToPresenceObject.
				_currentRulePresence = convertToStringPresenceObject(base.InstantType, base.InstantEnum);
				return _currentRulePresence;
			}
			set
			{
				// Text with no recognized "Type:" prefix gives Disabled, and InstantEnum is then
				// reset to 0. An unknown state name after a valid prefix throws from Enum.Parse.
				object[] typeAndState = converStringToPresenceObject(value);
				if (typeAndState != null && typeAndState.Length != 0)
				{
					base.InstantType = (EPresenceType)typeAndState[0];
					if (base.InstantType == EPresenceType.TWS_Presence)
					{
						base.InstantEnum = (int)(ETWSState)typeAndState[1];
					}
					else if (base.InstantType == EPresenceType.TWS_Calendar)
					{
						base.InstantEnum = (int)(ECalendarState)typeAndState[1];
					}
					else
					{
						base.InstantEnum = 0;
					}
				}
				RaisePropertyChanged("CurrentRulePresence");
			}
		}

		/// <summary>
		/// Picks one template for each of the nine combinations of ForwardTypeShort (Immediat,
		/// Busy, NoAnswer) and ForwardTypeOrigin (All, Internal, External). Any other combination
		/// leaves the text empty.
		/// </summary>
		public string ForwardInfo
		{
			get
			{
				string forwardInfo = "";
				if (base.ForwardTypeShort == EForwardTypeShort.Immediat && base.ForwardTypeOrigin == EForwardTypeOrigin.All)
				{
					forwardInfo = Language.ForwardImmAll;
				}
				else if (base.ForwardTypeShort == EForwardTypeShort.Immediat && base.ForwardTypeOrigin == EForwardTypeOrigin.Internal)
				{
					forwardInfo = Language.ForwardImmInt;
				}
				else if (base.ForwardTypeShort == EForwardTypeShort.Immediat && base.ForwardTypeOrigin == EForwardTypeOrigin.External)
				{
					forwardInfo = Language.ForwardImmExt;
				}
				else if (base.ForwardTypeShort == EForwardTypeShort.Busy && base.ForwardTypeOrigin == EForwardTypeOrigin.All)
				{
					forwardInfo = Language.ForwardBusyAll;
				}
				else if (base.ForwardTypeShort == EForwardTypeShort.Busy && base.ForwardTypeOrigin == EForwardTypeOrigin.Internal)
				{
					forwardInfo = Language.ForwardBusyInt;
				}
				else if (base.ForwardTypeShort == EForwardTypeShort.Busy && base.ForwardTypeOrigin == EForwardTypeOrigin.External)
				{
					forwardInfo = Language.ForwardBusyExt;
				}
				else if (base.ForwardTypeShort == EForwardTypeShort.NoAnswer && base.ForwardTypeOrigin == EForwardTypeOrigin.All)
				{
					forwardInfo = Language.ForwardNoAnswerAll;
				}
				else if (base.ForwardTypeShort == EForwardTypeShort.NoAnswer && base.ForwardTypeOrigin == EForwardTypeOrigin.Internal)
				{
					forwardInfo = Language.ForwardNoAnswerInt;
				}
				else if (base.ForwardTypeShort == EForwardTypeShort.NoAnswer && base.ForwardTypeOrigin == EForwardTypeOrigin.External)
				{
					forwardInfo = Language.ForwardNoAnswerExt;
				}
				// The template's "{0}" becomes the forward person's name when one is available,
				// otherwise the raw ForwardNumber.
				if (string.IsNullOrWhiteSpace(DisplayName))
				{
					forwardInfo = forwardInfo.Replace("{0}", base.ForwardNumber);
				}
				else
				{
					forwardInfo = forwardInfo.Replace("{0}", DisplayName);
				}
				return forwardInfo;
			}
		}

		public string RuleState
		{
			get
			{
				string disabledText = Language.RulesDisabled;
				// Both pending states show the waiting text; Off and any unlisted state show
				// disabled.
				switch (base.ActivationState)
				{
				case ERuleActivationState.Off:
					return Language.RulesDisabled;
				case ERuleActivationState.PendingBackend:
					return Language.RuleStateWaiting;
				case ERuleActivationState.OnBackend:
					return Language.RulesOn;
				case ERuleActivationState.PendingTWS:
					return Language.RuleStateWaiting;
				default:
					return disabledText;
				}
			}
		}

		public bool IsActiveRule
		{
			get
			{
				// The value always comes from ActivationState; writing the property only raises
				// notification so bindings read it again.
				return base.ActivationState != ERuleActivationState.Off;
			}
			set
			{
				RaisePropertyChanged("IsActiveRule");
			}
		}

		public CMenuItem InstantTypeExt
		{
			get
			{
				// Resolves the selected menu item in order: the item whose CustomGuid equals
				// InstantCustom, then the first item whose Parameter matches type and state, then
				// the first item in the list.
				CMenuItem selectedItem = null;
				if (this != null)
				{
					if (!string.IsNullOrWhiteSpace(base.InstantCustom))
					{
						selectedItem = RulesPresencesItems.FirstOrDefault((CMenuItem u) => u.CustomGuid == base.InstantCustom);
					}
					if (selectedItem == null)
					{
						foreach (CMenuItem menuItem in RulesPresencesItems)
						{
							if (menuItem.Parameter != null && menuItem.Parameter is object[])
							{
								// Disabled entries match on type alone, since the stored
								// InstantEnum has no meaning for a disabled condition.
								if ((EPresenceType)((object[])menuItem.Parameter)[0] == base.InstantType && base.InstantType == EPresenceType.Disabled)
								{
									selectedItem = menuItem;
									break;
								}
								if ((EPresenceType)((object[])menuItem.Parameter)[0] == base.InstantType && (int)((object[])menuItem.Parameter)[1] == base.InstantEnum)
								{
									selectedItem = menuItem;
									break;
								}
							}
						}
					}
				}
				// Returns null only when RulesPresencesItems is empty.
				if (selectedItem == null && RulesPresencesItems.Count > 0)
				{
					selectedItem = RulesPresencesItems.First();
				}
				return selectedItem;
			}
			set
			{
				if (value != null && value.Parameter != null)
				{
					// Parameter is cast straight to object[], so a selected item with any other
					// non-null Parameter throws here.
					object[] typeAndState = (object[])value.Parameter;
					if (typeAndState != null)
					{
						base.InstantType = (EPresenceType)typeAndState[0];
						// The "all states" choice of either kind is stored as Disabled rather than
						// as a state.
						if (base.InstantType == EPresenceType.TWS_Presence && (ETWSState)typeAndState[1] == ETWSState.InActiveAll)
						{
							base.InstantType = EPresenceType.Disabled;
						}
						if (base.InstantType == EPresenceType.TWS_Calendar && (ECalendarState)typeAndState[1] == ECalendarState.All)
						{
							base.InstantType = EPresenceType.Disabled;
						}
						// When the type is the enum's zero value, InstantEnum keeps its previous
						// value.
						if (base.InstantType != 0)
						{
							base.InstantEnum = (int)typeAndState[1];
						}
					}
					// CustomGuid is copied even when null, which clears any earlier custom
					// presence.
					base.InstantCustom = value.CustomGuid;
				}
				RaisePropertyChanged("InstantTypeExt");
			}
		}

		public ObservableCollection<CMenuItem> RulesPresencesItems
		{
			get
			{
				if (_rulesPresencesItems == null)
				{
					_rulesPresencesItems = new ObservableCollection<CMenuItem>();
				}
				return _rulesPresencesItems;
			}
			set
			{
				// RulePresence is notified too, because custom presence labels are looked up in
				// this list.
				_rulesPresencesItems = value;
				RaisePropertyChanged("RulesPresencesItems");
				RaisePropertyChanged("RulePresence");
			}
		}

		public bool IsCheckDayFiltered
		{
			get
			{
				return base.IsDayFiltered;
			}
			set
			{
				base.IsDayFiltered = value;
				RaisePropertyChanged("IsCheckDayFiltered");
			}
		}

		public ObservableCollection<CRuleFilterExt> RuleFiltersExcludeExt
		{
			get
			{
				// Each read rebuilds the list as copies of RuleFiltersExclude marked as excludes.
				// Editing an item therefore does not change the rule; changes go through
				// AddRuleFilter or the delete command.
				if (_ruleFiltersExcludeExt == null)
				{
					_ruleFiltersExcludeExt = new ObservableCollection<CRuleFilterExt>();
				}
				_ruleFiltersExcludeExt.Clear();
				if (base.RuleFiltersExclude != null && base.RuleFiltersExclude.Count > 0)
				{
					foreach (CRuleFilter item in base.RuleFiltersExclude)
					{
						CRuleFilterExt cRuleFilterExt = CTools.CopyObject<CRuleFilterExt, CRuleFilter>(item);
						cRuleFilterExt.IsExclude = true;
						cRuleFilterExt.IsInclude = false;
						_ruleFiltersExcludeExt.Add(cRuleFilterExt);
					}
				}
				return _ruleFiltersExcludeExt;
			}
		}

		/// <summary>
		/// Rebuilt on every read like the exclude list. These copies come from CopyRecursive and
		/// are marked as includes here.
		/// </summary>
		public ObservableCollection<CRuleFilterExt> RuleFiltersIncludeExt
		{
			get
			{
				if (_ruleFiltersIncludeExt == null)
				{
					_ruleFiltersIncludeExt = new ObservableCollection<CRuleFilterExt>();
				}
				_ruleFiltersIncludeExt.Clear();
				if (base.RuleFiltersInclude != null && base.RuleFiltersInclude.Count > 0)
				{
					foreach (CRuleFilter item in base.RuleFiltersInclude)
					{
						CRuleFilterExt cRuleFilterExtInclude = CTools.CopyRecursive<CRuleFilterExt, CRuleFilter>(item);
						cRuleFilterExtInclude.IsInclude = true;
						cRuleFilterExtInclude.IsExclude = false;
						_ruleFiltersIncludeExt.Add(cRuleFilterExtInclude);
					}
				}
				return _ruleFiltersIncludeExt;
			}
		}

		public RelayCommand<CRuleFilterExt> Command_DeleteRuleFilter
		{
			get
			{
				// Created once on first read and reused after that.
				if (_command_DeleteRuleFilter == null)
				{
					_command_DeleteRuleFilter = new RelayCommand<CRuleFilterExt>(onDeleteRuleFilter);
				}
				return _command_DeleteRuleFilter;
			}
		}

		public string RuleActivationInfo
		{
			get
			{
				return _ruleActivationInfo;
			}
			set
			{
				_ruleActivationInfo = value;
				RaisePropertyChanged("RuleActivationInfo");
			}
		}

		/// <summary>
		/// Matches the entry to remove by WhatGuid, WhatType, SearchType and PhoneNumber, because
		/// the displayed items are copies, not the stored objects. Only the first match in each
		/// list is removed.
		/// </summary>
		private void onDeleteRuleFilter(CRuleFilterExt ruleFilterExt)
		{
			if (ruleFilterExt != null)
			{
				CRuleFilter dest = CTools.CopyObject<CRuleFilter, CRuleFilterExt>(ruleFilterExt);
				if (ruleFilterExt.IsExclude)
				{
					CRuleFilter excludedMatch = base.RuleFiltersExclude.FirstOrDefault((CRuleFilter u) => u.WhatGuid == ruleFilterExt.WhatGuid && u.WhatType == ruleFilterExt.WhatType && u.SearchType == ruleFilterExt.SearchType && u.PhoneNumber == ruleFilterExt.PhoneNumber);
					if (excludedMatch != null)
					{
						base.RuleFiltersExclude.Remove(excludedMatch);
						// Raising the Ext property makes bindings read it again, which rebuilds
						// the list from the shortened base list.
						RaisePropertyChanged("RuleFiltersExcludeExt");
					}
				}
				if (ruleFilterExt.IsInclude)
				{
					CRuleFilter includedMatch = base.RuleFiltersInclude.FirstOrDefault((CRuleFilter u) => u.WhatGuid == ruleFilterExt.WhatGuid && u.WhatType == ruleFilterExt.WhatType && u.SearchType == ruleFilterExt.SearchType && u.PhoneNumber == ruleFilterExt.PhoneNumber);
					if (includedMatch != null)
					{
						base.RuleFiltersInclude.Remove(includedMatch);
						RaisePropertyChanged("RuleFiltersIncludeExt");
					}
				}
			}
		}

		/// <summary>
		/// Include is checked first, so a filter flagged as both is added only as an include, and
		/// one flagged as neither is ignored. A missing list is created before the duplicate check.
		/// </summary>
		public void AddRuleFilter(CRuleFilterExt ruleFilterExt)
		{
			try
			{
				if (ruleFilterExt.IsInclude)
				{
					if (base.RuleFiltersInclude == null)
					{
						base.RuleFiltersInclude = new List<CRuleFilter>();
					}
					// An entry counts as a duplicate when WhatGuid and SearchType match and its
					// phone number either equals the new one or is Language.All. So an existing
					// "all numbers" entry blocks any more specific one.
					if (base.RuleFiltersInclude.FirstOrDefault((CRuleFilter u) => u.WhatGuid == ruleFilterExt.WhatGuid && u.SearchType == ruleFilterExt.SearchType && (u.PhoneNumber == ruleFilterExt.ObjectFilter.PhoneNumber || u.PhoneNumber == Language.All)) == null)
					{
						// The copied filter then takes its display name, phone type, number and
						// guid from ObjectFilter, but only for the values that are non-empty.
						CRuleFilter newInclude = CTools.CopyRecursive<CRuleFilter, CRuleFilterExt>(ruleFilterExt);
						if (ruleFilterExt.ObjectFilter != null)
						{
							if (!string.IsNullOrEmpty(ruleFilterExt.ObjectFilter.Name))
							{
								newInclude.PersonDisplay = ruleFilterExt.ObjectFilter.Name;
							}
							if (!string.IsNullOrEmpty(ruleFilterExt.ObjectFilter.PhoneType))
							{
								newInclude.PersonPhoneType = ruleFilterExt.ObjectFilter.PhoneType;
							}
							if (!string.IsNullOrEmpty(ruleFilterExt.ObjectFilter.PhoneNumber))
							{
								newInclude.PhoneNumber = ruleFilterExt.ObjectFilter.PhoneNumber;
							}
							if (!string.IsNullOrEmpty(ruleFilterExt.ObjectFilter.Guid))
							{
								newInclude.WhatGuid = ruleFilterExt.ObjectFilter.Guid;
							}
						}
						base.RuleFiltersInclude.Add(newInclude);
					}
					else
					{
						// On a duplicate, only the already-exists message is sent; the
						// notification below is still raised.
						CMessengerManager.RULE_FILTERALREADYEXIST.Send();
					}
					RaisePropertyChanged("RuleFiltersIncludeExt");
				}
				else if (ruleFilterExt.IsExclude)
				{
					if (base.RuleFiltersExclude == null)
					{
						// The exclude branch mirrors the include branch, using the same duplicate
						// rule and the same ObjectFilter overrides.
						base.RuleFiltersExclude = new List<CRuleFilter>();
					}
					if (base.RuleFiltersExclude.FirstOrDefault((CRuleFilter u) => u.WhatGuid == ruleFilterExt.WhatGuid && u.SearchType == ruleFilterExt.SearchType && (u.PhoneNumber == ruleFilterExt.ObjectFilter.PhoneNumber || u.PhoneNumber == Language.All)) == null)
					{
						CRuleFilter newExclude = CTools.CopyRecursive<CRuleFilter, CRuleFilterExt>(ruleFilterExt);
						if (ruleFilterExt.ObjectFilter != null)
						{
							if (!string.IsNullOrEmpty(ruleFilterExt.ObjectFilter.Name))
							{
								newExclude.PersonDisplay = ruleFilterExt.ObjectFilter.Name;
							}
							if (!string.IsNullOrEmpty(ruleFilterExt.ObjectFilter.PhoneType))
							{
								newExclude.PersonPhoneType = ruleFilterExt.ObjectFilter.PhoneType;
							}
							if (!string.IsNullOrEmpty(ruleFilterExt.ObjectFilter.PhoneNumber))
							{
								newExclude.PhoneNumber = ruleFilterExt.ObjectFilter.PhoneNumber;
							}
							if (!string.IsNullOrEmpty(ruleFilterExt.ObjectFilter.Guid))
							{
								newExclude.WhatGuid = ruleFilterExt.ObjectFilter.Guid;
							}
						}
						base.RuleFiltersExclude.Add(newExclude);
					}
					else
					{
						CMessengerManager.RULE_FILTERALREADYEXIST.Send();
					}
					RaisePropertyChanged("RuleFiltersExcludeExt");
				}
			}
			catch (Exception ex)
			{
				// Any exception is logged with its message and not rethrown, so the caller sees no
				// failure and the list may be left as it was.
				CLogger.Error("CRuleExt - AddRuleFilter Error : " + ex.Message);
			}
		}

		public CRulesExt()
		{
		}

		private void addOrRemoveInDays(ERuleDaysOfWeek day, bool value)
		{
			// While Days is null, nothing is stored; IsInDays is what creates the list.
			if (base.Days == null)
			{
				return;
			}
			if (value)
			{
				// The Contains checks keep each day at most once, which DateInfo's count of 7
				// depends on.
				if (!base.Days.Contains(day))
				{
					base.Days.Add(day);
				}
			}
			else if (base.Days.Contains(day))
			{
				base.Days.Remove(day);
			}
		}

		private string convertDateTimeToHourMinString(DateTime datetime, bool isStartDate = true)
		{
			// UTC values are converted to local time; Local and Unspecified values are used as
			// given.
			if (datetime.Kind == DateTimeKind.Utc)
			{
				datetime = datetime.ToLocalTime();
			}
			string hourText = "00";
			string zeroMinutes = "00";
			int hour = datetime.Hour;
			// Start times round down and end times round up to a quarter hour. Example: 09:07
			// gives 0 as a start and ceil(7/15)=1, that is 15, as an end. An end of 23:50 rounds
			// to 60, which becomes hour 24 and is shown as "24:00".
			int minutes = isStartDate ? (datetime.Minute / 15) : Convert.ToInt32(Math.Ceiling(datetime.Minute / 15.0));
			minutes *= 15;
			if (minutes == 60)
			{
				hour++;
				minutes = 0;
			}
			// Hours below 10 get a leading zero. Minutes are always 0, 15, 30 or 45, so they need
			// no padding.
			hourText = ((hour >= 10) ? hour.ToString() : ("0" + hour));
			if (minutes != 0)
			{
				return hourText + ":" + minutes;
			}
			return hourText + ":" + zeroMinutes;
		}

		private bool IsInDays(ERuleDaysOfWeek day)
		{
			// Creates the list on first use so that later setters through addOrRemoveInDays can
			// store days.
			if (base.Days == null)
			{
				base.Days = new List<ERuleDaysOfWeek>();
			}
			else if (base.Days.Contains(day))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Calendar states get a "TWS_Calendar:" prefix. Presence states get a "TWS_Presence:"
		/// prefix.
		/// </summary>
		private string convertToStringPresenceObject(EPresenceType presenceType, object presenceEnum)
		{
			// presenceEnum is unboxed as int, so it must hold a boxed int. Any type other than
			// presence or calendar gives "Disabled" with no colon.
			string presenceText = EPresenceType.Disabled.ToString();
			if (presenceType.ToString() == EPresenceType.TWS_Presence.ToString())
			{
				presenceText = presenceType.ToString() + ":" + ((ETWSState)(int)presenceEnum).ToString();
			}
			else if (presenceType.ToString() == EPresenceType.TWS_Calendar.ToString())
			{
				presenceText = presenceType.ToString() + ":" + ((ECalendarState)(int)presenceEnum).ToString();
			}
			return presenceText;
		}

		private object[] converStringToPresenceObject(string displayPresence)
		{
			// Starts as {Disabled, null}. That result is returned for text without a colon or with
			// an unknown prefix, such as "Disabled" from convertToStringPresenceObject.
			object[] typeAndState = new object[2]
			{
				EPresenceType.Disabled,
				null
			};
			string[] parts = displayPresence.Split(':');
			if (parts.Length > 1)
			{
				if (parts[0] == EPresenceType.TWS_Presence.ToString())
				{
					typeAndState[0] = EPresenceType.TWS_Presence;
					// The prefix must match exactly, but the state name is parsed
					// case-insensitively; a name that is not in the enum throws.
					typeAndState[1] = (ETWSState)Enum.Parse(typeof(ETWSState), parts[1], ignoreCase: true);
				}
				else if (parts[0] == EPresenceType.TWS_Calendar.ToString())
				{
					typeAndState[0] = EPresenceType.TWS_Calendar;
					typeAndState[1] = (ECalendarState)Enum.Parse(typeof(ECalendarState), parts[1], ignoreCase: true);
				}
			}
			return typeAndState;
		}

		public void RaiseTimes()
		{
			// Only raises notifications and changes no values, so bindings to the time fields
			// refresh after those fields change.
			RaisePropertyChanged("TimeEndDate");
			RaisePropertyChanged("TimeStartDate");
		}

		public void RaiseDates()
		{
			// Notifies the four date parts together so that date and hour pickers re-read after a
			// range change.
			RaisePropertyChanged("DateEndDay");
			RaisePropertyChanged("DateStartHour");
			RaisePropertyChanged("DateEndHour");
			RaisePropertyChanged("DateStartDay");
		}

		/// <summary>
		/// A blank info clears the message. Otherwise info must name an EError member, because
		/// Enum.Parse throws on any other text. Example: "RuleNotFound" gives Language.RuleNotFound
		/// + ". " + TryAgainOrContactAdmin.
		/// </summary>
		public void SetActivationRuleInfo(string info)
		{
			EError errorCode = EError.Unknown;
			if (string.IsNullOrWhiteSpace(info))
			{
				RuleActivationInfo = null;
			}
			else
			{
				errorCode = (EError)Enum.Parse(typeof(EError), info, ignoreCase: true);
				string ruleActivationInfo;
				switch (errorCode)
				{
				case EError.Unknown:
				case EError.RuleAlreadyActive:
				case EError.RuleConflict:
				case EError.RuleInvalid:
					ruleActivationInfo = LangHelper.GetString(info);
					break;
				case EError.PBXActivationFailed:
				case EError.PBXNotReachable:
					// PBX failures show the generic activation-failed text for simple rules;
					// advanced rules look up the error's own localized text.
					ruleActivationInfo = ((!IsAdvancedRules) ? Language.PBXRuleActivationFailed : LangHelper.GetString(info));
					break;
				case EError.ActivateRuleNotFound:
					ruleActivationInfo = Language.ActivateRuleNotFound;
					break;
				case EError.RuleNotFound:
					ruleActivationInfo = Language.RuleNotFound;
					break;
				default:
					ruleActivationInfo = Language.Error;
					break;
				}
				RuleActivationInfo = ruleActivationInfo;
				// Every non-blank info gets the try-again suffix appended after the chosen
				// message.
				if (!string.IsNullOrWhiteSpace(info))
				{
					RuleActivationInfo = RuleActivationInfo + ". " + Language.TryAgainOrContactAdmin;
				}
			}
			Console.WriteLine("ActivationRuleInfo : " + RuleActivationInfo);
		}
	}
}
