/*
 * Describes one phone line for data binding: a guid, a number, an outset string and a phone type,
 * where the type also decides whether the entry may be deleted.
 */
using System;
using ZenvoTec.Interfaces;

namespace ZenvoTec
{
  public class CPhone : GalaSoft.MvvmLight.ViewModelBase,IPhone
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

    private string _phoneNumber;
    public string PhoneNumber
    {
      set
      {
        _phoneNumber = value;
        RaisePropertyChanged("PhoneNumber");
      }
      get
      {
        return _phoneNumber;
      }
    }


    /// <summary>
    /// Derived from PhoneType and true only for UserPhone. It has no field of its own, so it
    /// changes only through the PhoneType setter.
    /// </summary>
    public Boolean IsDeletable
    {
      get
      {
        if(PhoneType == RaldaNo.EPhoneType.UserPhone)
        {
          return true;
        }
        return false;
      }
    }



    private string _outSet;
    public string OutSet
    {
      set
      {
        _outSet = value;
        RaisePropertyChanged("OutSet");
      }
      get
      {
        return _outSet;
      }
    }

    private bool _isActive;

    private RaldaNo.EPhoneType _phoneType;
    public RaldaNo.EPhoneType PhoneType
    {
      set
      {
        _phoneType = value;
        RaisePropertyChanged("PhoneType");
        // Without this notification, views bound to IsDeletable would keep the old value after the
        // type changes.
        RaisePropertyChanged("IsDeletable");
      }
      get
      {
        return _phoneType;
      }
    }

    #endregion

    #region Interface IContact

    #endregion
    #region Events

    #endregion

    #region Functions
    #endregion

  }
}
