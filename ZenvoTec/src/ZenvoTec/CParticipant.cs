/*
 * Holds one call participant for data binding: a contact, the connection it belongs to and a
 * command for releasing a call. Each setter raises a change notification so that bound views
 * refresh when a member is replaced.
 */
using ZenvoTec.Interfaces;
using RaldaNo;
using GalaSoft.MvvmLight.Command;
using Telvirex.TWS.GenericClass;
namespace ZenvoTec
{
  public class CParticipant : GalaSoft.MvvmLight.ViewModelBase,IParticipant
  {
    #region Members

    private CContactExt _contactExt;
    public CContactExt ContactExt
    {
      set
      {
        _contactExt = value;
        RaisePropertyChanged("ContactExt");
      }
      get
      {
        return _contactExt;
      }
    }

    private CGenericConnection _genericConnection;
    public CGenericConnection GenericConnection
    {
      set
      {
        _genericConnection = value;
        RaisePropertyChanged("GenericConnection");
      }
      get
      {
        return _genericConnection;
      }
    }

    /// <summary>
    /// The command is typed on a connection, so a binding passes the connection to release as its
    /// parameter. The setter only stores and notifies; it never runs the command.
    /// </summary>
    private RelayCommand<CGenericConnection> _command_ReleaseCall;
    public RelayCommand<CGenericConnection> Command_ReleaseCall
    {
      set
      {
        _command_ReleaseCall = value;
        RaisePropertyChanged("Command_ReleaseCall");
      }
      get
      {
        return _command_ReleaseCall;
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
