/*
 * View model with one command: it deletes every call-log entry of the current user on the server
 * and then sends REFRESH_CALLLOG so that other views reload.
 */
using System;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using TWS_Localizing.Languages;
using TWS_Logger;
using TWS_Manager;
using ZenvoTec.Messenger;
using BrideNor;
using RaldaNo;

namespace DaldaLia.ViewModels.Preferences.CallLogs
{
  public class CCallLogsParameters : ObservableObject
  {
    #region Command_DeleteCallLogs

    private RelayCommand _commandDeleteCallLogs;
    public RelayCommand CommandeDeleteCallLogs
    {
      get
      {
        if (_commandDeleteCallLogs == null)
        {
          _commandDeleteCallLogs = new RelayCommand(onDeleteCallLogs);
        }
        return _commandDeleteCallLogs;
      }
    }

    private async void onDeleteCallLogs()
    {
      try
      {
        // The refresh message goes out only after the delete completes. If the call throws, the
        // error is logged and no refresh is sent.
        await CWebServicesManager.Instance.SocialCollaboration.TWS_DeleteCallLog(ViewModelLocator.Instance.Main.MyUser.User.Guid, ECallLogType.ALL);
        CMessengerManager.REFRESH_CALLLOG.Send(true);
      }
      catch (Exception ex)
      {
        CLogger.Error(ex);
      }
    }
    #endregion Command_DeleteCallLogs

    public CCallLogsParameters()
    {
    }
  }
}
