/*
 * Wraps one phone queue for the queue view, adding display flags, a position, selection, options,
 * a profile and the contacts waiting in it. Name, Guid, ToString and CanShowRulesManager read
 * straight through PhoneQueue, so they throw until the queue is set. IsExternal, IsDisplay and
 * IsDisplayCustomInfo go through the base Set helper, while the other properties assign their
 * field and raise notifications by hand.
 */
using System;
using System.Collections.ObjectModel;
using RaldaNo;
using ZenvoTec.Interfaces;

namespace ZenvoTec
{
  public class CPhoneQueueExt : Tools.Dirty, IPhoneQueueExt, ITwsDisplay
  {
    #region Members

    private int _position;
    private bool _isDisplay;
    private bool _isExternal = false;
    private bool _isDisplayCustomInfo;
    private bool _isSmartAttendant;

    private DorsaLix.CPhoneQueue _phoneQueue;

    private ObservableCollection<CQueueWaitingContacts> _waitingContacts;
    private CMiniParameterExt<string> _parameter;
    private CPhoneQueueOptions _options;
    private bool _isSelected;
    private CProfileExt _profileExt;

    public bool IsExternal
    {
      get { return _isExternal; }
      set { Set(ref _isExternal, value); }
    }

    public bool IsDisplayCustomInfo
    {
      get { return _isDisplayCustomInfo; }
      set
      {
        Set(ref _isDisplayCustomInfo, value);
      }
    }

    public bool IsDisplay
    {
      get { return _isDisplay; }
      set
      {
        Set(ref _isDisplay, value);
      }
    }

    public string Name => PhoneQueue.Name;

    [Tools.DirtyIgnore]
    public DorsaLix.CPhoneQueue PhoneQueue
    {
      set
      {
        _phoneQueue = value;
        RaisePropertyChanged("PhoneQueue");
      }
      get
      {
        return _phoneQueue;
      }
    }

    [Tools.DirtyIgnore]
    public ObservableCollection<CQueueWaitingContacts> WaitingContacts => _waitingContacts ??
      (_waitingContacts = new ObservableCollection<CQueueWaitingContacts>());

    [Tools.DirtyIgnore]
    public bool IsSmartAttendant
    {
      get { return _isSmartAttendant; }
      set
      {
        _isSmartAttendant = value;
        RaisePropertyChanged("IsSmartAttendant");
      }
    }

    /// <summary>
    /// Position of queue in queue view
    /// </summary>
    public int Position
    {
      get
      {
        return _position;
      }
      set
      {
        _position = value;
        RaisePropertyChanged("Position");
      }
    }

    [Tools.DirtyIgnore]
    public CMiniParameterExt<string> Parameter
    {
      set
      {
        _parameter = value;
        RaisePropertyChanged("Parameter");
      }
      get
      {
        return _parameter;
      }
    }

    /// <summary>
    /// Like Name, this is read from the wrapped queue on each access rather than stored here.
    /// </summary>
    public string Guid => PhoneQueue.Guid;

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

    /// <summary>
    /// A plain auto-property: changing it raises no notification, so a bound view sees a new value
    /// only when it reads the property again.
    /// </summary>
    public bool IsFold { get; set; }


    public CPhoneQueueOptions Options
    {
      get
      {
        return _options;
      }

      set
      {
        _options = value;
        RaisePropertyChanged("Options");
      }
    }

    public CProfileExt ProfileExt
    {
      get { return _profileExt; }
      set
      {
        _profileExt = value;
        RaisePropertyChanged("ProfileExt");
      }
    }

    /// <summary>
    /// True only when the queue's device uses the Aastra_5000CtiCalisto protocol. The second
    /// operand is always true, so the protocol alone decides the result. Reading it needs
    /// PhoneQueue and its Device to be set.
    /// </summary>
    public Boolean CanShowRulesManager
    {
      get
      {
        var IsManagerRule = PhoneQueue.Device.Protocole == EProtocol.Aastra_5000CtiCalisto;
        var IsVisible = true;
        return IsManagerRule && IsVisible;
      }
    }

    #endregion
    #region Events

    #endregion 

    #region Functions

    public override string ToString()
    {
      return Name;
    }

    #endregion
  }
}
