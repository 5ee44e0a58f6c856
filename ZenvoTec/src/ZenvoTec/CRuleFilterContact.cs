/*
 * Describes the target of a rule filter: its kind, guid, phone type, number, display name and an
 * optional person. Every property except Person raises a change notification.
 */
using System;
using RaldaNo;

namespace ZenvoTec
{
  public class CRuleFilterContact : GalaSoft.MvvmLight.ViewModelBase
  {
    private string _guid;
    private string _phoneType;
    private string _phoneNumber;
    private string _name;
    private bool _isNotDefault;
    private ERuleFilterWhatType _whatType;
    public CRuleFilterContact()
    {
    }
    public ERuleFilterWhatType WhatType
    {
      set
      {
        _whatType = value;
        RaisePropertyChanged("WhatType");
      }
      get
      {
        return _whatType;
      }
    }


    public string Guid
    {
      set
      {
        _guid = value;
        RaisePropertyChanged("Guid");
      }
      get { return _guid; }
    }

    public string PhoneType
    {
      set
      {
        _phoneType = value;
        RaisePropertyChanged("PhoneType");
      }
      get { return _phoneType; }
    }

    public string PhoneNumber
    {
      set
      {
        _phoneNumber = value;
        RaisePropertyChanged("PhoneNumber");
      }
      get { return _phoneNumber; }
    }

    public string Name
    {
      set
      {
        _name = value;
        RaisePropertyChanged("Name");
      }
      get { return _name; }
    }

    /// <summary>
    /// Unlike the other properties, it raises no notification, so a view sees a new value only when
    /// it reads the property again.
    /// </summary>
    public CContactExt Person { set; get; }

    public bool IsNotDefault
    {
      set
      {
        _isNotDefault = value;
        RaisePropertyChanged("IsNotDefault");
      }
      get
      {
        return _isNotDefault;
      }
    }
  }
}
