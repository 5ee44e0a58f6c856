/*
 * Extends a light profile with the underlying profile object and a view list of its rules.
 * RulesExtList is rebuilt on every read from the profile's enabled and disabled rules, which is
 * why setting Profile raises its notification too. RulesPresencesItems should be set before the
 * list is read, because each copied rule takes the reference current at that moment.
 */
using System.Collections.ObjectModel;

namespace ZenvoTec
{
  public class CProfileExt : CProfileLight
  {
    #region Members

    private DorsaLix.CProfile _cProfile;
    public DorsaLix.CProfile Profile
    {
      set
      {
        _cProfile = value;
        RaisePropertyChanged("Profile");
        RaisePropertyChanged("RulesExtList");
      }
      get
      {
        return _cProfile;
      }
    }

    private ObservableCollection<CRulesExt> _rulesExtList;
    public ObservableCollection<CRulesExt> RulesExtList
    {
      get
      {
        if (_rulesExtList == null)
        {
          _rulesExtList = new ObservableCollection<CRulesExt>();
        }
        // The same collection is cleared and refilled on each read. Items added to it from outside
        // are dropped on the next read, and any view holding it sees it reset.
        _rulesExtList.Clear();
        if (Profile != null)
        {
          if (Profile.Rules != null && Profile.Rules.Count > 0)
          {
            foreach (var rule in Profile.Rules)
            {
              if (rule != null)
              {
                var ruleExt = RaldaNo.CTools.CopyObject<CRulesExt, DorsaLix.CRule>(rule);
                ruleExt.RulesPresencesItems = RulesPresencesItems;
                _rulesExtList.Add(ruleExt);
              }
            }
          }
          // Disabled rules are appended after the enabled ones, copied the same way and given the
          // same menu items.
          if (Profile.RulesDisabled != null && Profile.RulesDisabled.Count > 0)
          {
            foreach (var rafdRule in Profile.RulesDisabled)
            {
              if (rafdRule != null)
              {
                var ruleExt = RaldaNo.CTools.CopyObject<CRulesExt, DorsaLix.CRule>(rafdRule);
                ruleExt.RulesPresencesItems = RulesPresencesItems;
                _rulesExtList.Add(ruleExt);
              }
            }
          }
        }
        return _rulesExtList;
      }
    }


    private ObservableCollection<CMenuItem> _rulesPresencesItems;
    public ObservableCollection<CMenuItem> RulesPresencesItems
    {
      get
      {
        return _rulesPresencesItems;
      }
      set
      {
        _rulesPresencesItems = value;
        RaisePropertyChanged("RulesPresencesItems");
      }
    }
    #endregion

    #region Events

    #endregion

    #region Functions
    #endregion
  }
}
