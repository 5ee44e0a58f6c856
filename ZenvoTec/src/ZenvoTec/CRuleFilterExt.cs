/*
 * Adds editing state to a rule filter for the rule editor: paired flags that write SearchType and
 * FilterType, a localized list of filter kinds, and the filter's target. Choosing a kind by its
 * localized name sets WhatType and clears the target. Choosing a search result builds a new target
 * from it and sends a messenger notice for inclusive or exclusive mode.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using System.Collections.ObjectModel;
using RaldaNo;
using TWS_Localizing.Languages;
using ZenvoTec.Extensions;
using ZenvoTec.Messenger;

namespace ZenvoTec
{
  public class CRuleFilterExt : DorsaLix.CRuleFilter
  {
    #region Fields

    private string _whatTypeExt;
    private ObservableCollection<string> _ruleWhatType;

    private bool _isExclude;
    private bool _isInclude = true;
    private bool _searchTypeWhoIsTransfered = true;
    private bool _searchTypeWhoTransfered = false;

    private CRuleFilterContact _objectFilter;
    private CSearchSimpleResult _searchSimpleResult;
    #endregion

    public CRuleFilterContact ObjectFilter
    {
      get
      {
        if (_objectFilter == null)
          _objectFilter = new CRuleFilterContact();
        return _objectFilter;
      }

      set
      {
        _objectFilter = value;
        RaisePropertyChanged("ObjectFilter");
      }
    }

    public bool SearchTypeWhoIsTransfered
    {
      get { return _searchTypeWhoIsTransfered; }
      set
      {
        _searchTypeWhoIsTransfered = value;
        // Either value decides SearchType: true gives WhenIsTransfered and false gives
        // WhenTransfers. The other flag's field is left as it is, and no notification is raised
        // for it.
        if (_searchTypeWhoIsTransfered)
        {
          SearchType = ERuleSearchType.WhenIsTransfered;
        }
        else
        {
          SearchType = ERuleSearchType.WhenTransfers;
        }
        RaisePropertyChanged("SearchTypeWhoIsTransfered");
        RaisePropertyChanged("SearchType");
        RaisePropertyChanged("WhoIsTransferedTextVisibility");
      }
    }

    public bool WhoIsTransferedTextVisibility => SearchType == ERuleSearchType.WhenIsTransfered;

    public bool SearchTypeWhoTransfered
    {
      get { return _searchTypeWhoTransfered; }
      set
      {
        _searchTypeWhoTransfered = value;
        if (_searchTypeWhoTransfered)
        {
          SearchType = ERuleSearchType.WhenTransfers;
        }
        else
        {
          SearchType = ERuleSearchType.WhenIsTransfered;
        }
        RaisePropertyChanged("SearchTypeWhoTransfered");
        RaisePropertyChanged("SearchType");
        RaisePropertyChanged("WhoTransferedTextVisibility");
      }
    }

    public bool WhoTransferedTextVisibility => SearchType == ERuleSearchType.WhenTransfers;

    public bool IsExclude
    {
      set
      {
        _isExclude = value;
        // Only true changes FilterType. Setting false leaves FilterType as it was, so clearing a
        // flag takes effect only when the other flag is set true.
        if (_isExclude)
        {
          FilterType = ERuleFilterType.Exclude;
        }
        RaisePropertyChanged("IsExclude");
        RaisePropertyChanged("FilterType");
      }
      get { return _isExclude; }
    }

    public bool IsInclude
    {
      set
      {
        _isInclude = value;
        if (_isInclude)
        {
          FilterType = ERuleFilterType.StrictInclude;
        }
        RaisePropertyChanged("IsInclude");
        RaisePropertyChanged("FilterType");
      }
      get { return _isInclude; }
    }

    public ObservableCollection<string> RuleWhatType
    {
      get
      {
        // A new collection is built on every read. ACDplan and Numbers are left out; Numbers is
        // assigned in setRuleFilterContactBySearchSimpleResult instead.
        _ruleWhatType = new ObservableCollection<string>();
        foreach (ERuleFilterWhatType type in System.Enum.GetValues(typeof(ERuleFilterWhatType)))
        {
          if (type != ERuleFilterWhatType.ACDplan && type != ERuleFilterWhatType.Numbers)
          {
            _ruleWhatType.Add(TWS_Localizing.LangHelper.GetString(type.ToString()));
          }
        }
        return _ruleWhatType;
      }
    }

    public string WhatTypeExt
    {
      get
      {
        // Falls back to the localized Queue name without setting WhatType, so WhatType keeps its
        // own value until the setter runs.
        if (string.IsNullOrEmpty(_whatTypeExt))
        {
          _whatTypeExt = TWS_Localizing.LangHelper.GetString(ERuleFilterWhatType.Queue.ToString());
        }
        return _whatTypeExt;
      }
      set
      {
        _whatTypeExt = value;
        // Matching uses translated text, so it depends on the current language. A string that
        // matches no kind leaves WhatType unchanged, but InitData still clears the target.
        foreach (ERuleFilterWhatType type in System.Enum.GetValues(typeof(ERuleFilterWhatType)))
        {
          if (_whatTypeExt == TWS_Localizing.LangHelper.GetString(type.ToString()))
          {
            WhatType = type;
            RaisePropertyChanged("WhatType");
            break;
          }
        }
        InitData();
      }
    }

    public CSearchSimpleResult SearchSimpleResult
    {
      get
      {
        return _searchSimpleResult;
      }
      set
      {
        if (value != null)
        {
          // Null and the placeholder results for no match or many matches are ignored, so the
          // previous selection stays.
          if (value.DisplayName != Language.NoResult && value.DisplayName != Language.ManyResult)
          {
            _searchSimpleResult = value;
            setRuleFilterContactBySearchSimpleResult(value);
            RaisePropertyChanged("SearchSimpleResult");
          }
        }
      }
    }

    private void setRuleFilterContactBySearchSimpleResult(CSearchSimpleResult value)
    {
      if (value != null)
      {
        ObjectFilter = new CRuleFilterContact
        {
          Guid = value.Guid,
          PhoneNumber = value.Number,
          Person = value.Person,
          Name = value.DisplayName,
          PhoneType = value.PhoneTypeKey,
          WhatType = value.Type
        };
        // Tests the filter's own WhatType, not the new target's. For a string-inclusion filter, a
        // value passing IsNumber becomes a Numbers target with the localized number label; any
        // other value gets the number-or-expression label.
        if (WhatType == ERuleFilterWhatType.StrInclusion)
        {
          if (value.Number.IsNumber())
          {
            ObjectFilter.WhatType = ERuleFilterWhatType.Numbers;
            ObjectFilter.Name = Language.Number;
          }
          else
            ObjectFilter.Name = Language.NumOrRegExp;
        }
      }
      // This sits outside the null check, so the notice is sent even when value is null.
      if (IsInclude)
      {
        CMessengerManager.SET_INCLUSIVE_FILTER_RULE.Send();
      }
      else
      {
        CMessengerManager.SET_EXCLUSIVE_FILTER_RULE.Send();
      }
    }

    private void InitData()
    {
      // Setting ObjectFilter to null makes its next read create an empty target. The number, guid
      // and display fields inherited from the base filter are reset as well.
      ObjectFilter = null;
      PhoneNumber = "";
      WhatGuid = "";
      PersonDisplay = "";
    }
  }
}
