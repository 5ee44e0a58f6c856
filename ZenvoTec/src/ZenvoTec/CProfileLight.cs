/*
 * Light profile view model with a guid, a display name and default, selected and active flags,
 * each setter raising a change notification.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;


using RaldaNo;
using DorsaLix;
using TWS_Localizing.Languages;
using ZenvoTec.Interfaces;

namespace ZenvoTec
{
  public class CProfileLight : ViewModelBase, IProfileLight
  {
    #region Members

    private string _guid;
    public string Guid
    {
      set
      {
        _guid = value;
        RaisePropertyChanged("Guid");
      }
      get
      {
        return _guid;
      }
    }

    private string _name;
    public string Name
    {
      set
      {
        _name = value;
        RaisePropertyChanged("Name");
      }
      get
      {
        // A name containing a bracket is treated as a localization key: both bracket kinds are
        // stripped and the rest is looked up. For example, "[Default]" returns the translated text
        // for "Default". A null name throws here, because Contains is called without a check.
        if (_name.Contains("["))
        {
          return TWS_Localizing.LangHelper.GetString(_name.Replace("[","").Replace("]", ""));
        }
        return _name;
      }
    }

    private bool _isDefault;
    public bool IsDefault
    {
      set
      {
        _isDefault = value;
        RaisePropertyChanged("IsDefault");
      }
      get
      {
        return _isDefault;
      }
    }

    private bool _isSelected;
    public bool IsSelected
    {
      set
      {
        _isSelected = value;
        RaisePropertyChanged("IsSelected");
      }
      get
      {
        return _isSelected;
      }
    }


    private bool _isActive;
    public bool IsActive
    {
      set
      {
        _isActive = value;
        RaisePropertyChanged("IsActive");
      }
      get
      {
        return _isActive;
      }
    }
    #endregion

    #region Events

    #endregion

    #region Functions

    #endregion
  }
}
