/*
 * View model for the logging preferences: the trace level plus a file target and a network target,
 * kept in step with the persisted parameters and with CNLog. Init must be called after
 * construction. It reads the stored level, applies it, builds both targets from the stored
 * parameters and registers each active one. Each target's PropertyChanged handler adds or removes
 * it in CNLog by its Guid and writes the changed fields back to the parameters. A new level is
 * applied and saved only when Command_ChangeLevelTrace runs; setting LevelTrace alone only
 * notifies the view.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using NLog;
using TWS_Localizing.Languages;
using TWS_Logger;
using TWS_Manager;
using ZenvoTec;
using ZenvoTec.Messenger;

namespace DaldaLia.ViewModels.Preferences.Log
{
  public class CNLogParameter : ObservableObject
  {

    private LogLevel _levelTrace;

    public LogLevel LevelTrace
    {
      get { return _levelTrace; }
      set
      {
        _levelTrace = value;
        RaisePropertyChanged("LevelTrace");
      }
    }

    /// <summary>
    /// Every NLog level, offered as the choices for LevelTrace.
    /// </summary>
    public IEnumerable<LogLevel> List_LevelTrace
    {
      get { return LogLevel.AllLevels; }
    }

    public string LogPath
    {
      get {
        return CNLog.PathFile;
      }
    }

    #region Command_ChangeLevelTrace
    private RelayCommand _command_ChangeLevelTrace;
    public RelayCommand Command_ChangeLevelTrace
    {
      get
      {
        if (_command_ChangeLevelTrace == null)
        {
          _command_ChangeLevelTrace = new RelayCommand(onChangeLevelTrace);
        }
        return _command_ChangeLevelTrace;
      }
    }

    private void onChangeLevelTrace()
    {
      setLevelTrace();
    }
    #endregion

    private CNLogNetworkTarget _networkTarget;
    public CNLogNetworkTarget NetworkTarget
    {
      get
      {
        return _networkTarget;
      }
      set
      {
        _networkTarget = value;
        RaisePropertyChanged("NetworkTarget");
      }
    }

    private CNLogFileTarget _fileTarget;
    public CNLogFileTarget FileTarget
    {
      get { return _fileTarget; }
      set { _fileTarget = value; RaisePropertyChanged("FileTarget"); }
    }
    

    #region Command_OpenFolderTrace

    private RelayCommand _command_OpenFolderTrace;

    public RelayCommand Command_OpenFolderTrace
    {
      get
      {
        if (_command_OpenFolderTrace == null)
        {
          _command_OpenFolderTrace = new RelayCommand(onOpenFolderTrace);
        }
        return _command_OpenFolderTrace;
      }
    }

    /// <summary>
    /// Passes CNLog.PathFile to the shell, which opens it with whatever the system associates with
    /// that path. A failure is only logged.
    /// </summary>
    private void onOpenFolderTrace()
    {
      try
      {
        Process.Start(CNLog.PathFile);
      }
      catch (Exception ex)
      {
        CLogger.Error(ex);
      }
    }

    #endregion Command_OpenFolderTrace
    

    public CNLogParameter()
    {
      
    }

    /// <summary>
    /// LevelTrace is set before the targets are built, because both factories copy it and the
    /// network target registers with it.
    /// </summary>
    public void Init()
    {
      LevelTrace = LogLevel.FromString(ViewModelLocator.Parameters.LevelTrace.TypedValue.ToString());
      CNLog.ChangeLogLevel(LevelTrace);
      initTargetsList();
      RaisePropertyChanged("LogsConfiguratorsList");
    }

    /// <summary>
    /// The file target is set up first, then the network target. Each one is added to CNLog if
    /// active; otherwise a removal is issued for its new Guid.
    /// </summary>
    private void initTargetsList()
    {
      FileTarget = fileTarget();
      if (FileTarget != null)
      {
        addOrRemoveFileTarget(FileTarget);
      }
      NetworkTarget = networkTarget();
      if (NetworkTarget != null)
      {
        addOrRemoveNetworkTarget(NetworkTarget);
      }
    }

    /// <summary>
    /// Existing targets keep the level they were added with until they are added again. When that
    /// happens, the network target takes the new LevelTrace, while the file target uses its own
    /// Level.
    /// </summary>
    private void setLevelTrace()
    {
      CNLog.ChangeLogLevel(LevelTrace);
      ViewModelLocator.Parameters.LevelTrace.TypedValue = LevelTrace.ToString();
    }

    #region NETWORK TARGET

    private CNLogNetworkTarget networkTarget()
    {
      // An empty IP falls back to the server name, and an empty port falls back to "878". The new
      // Guid is the key CNLog uses to add or remove this target.
      var networkTarget = new CNLogNetworkTarget()
      {
        Guid = Guid.NewGuid().ToString(),
        Ip = string.IsNullOrWhiteSpace(ViewModelLocator.Parameters.LogNetworkIP.TypedValue) ? CTwsManager.ServerManager.Servername : ViewModelLocator.Parameters.LogNetworkIP.TypedValue,
        Level = LevelTrace,
        Port = string.IsNullOrWhiteSpace(ViewModelLocator.Parameters.LogNetworkPort.TypedValue) ? "878" : ViewModelLocator.Parameters.LogNetworkPort.TypedValue,
        IsActive = ViewModelLocator.Parameters.LogNetworkActive.TypedValue,
      };
      networkTarget.PropertyChanged += NetworkTarget_PropertyChanged;
      return networkTarget;
    }

    /// <summary>
    /// Any property change adds or removes the target again, even one that is not persisted. Only
    /// Ip, Port and IsActive are written back, with the property name matched case-insensitively.
    /// </summary>
    private void NetworkTarget_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      CLogger.Debug("NetworkTarget_PropertyChanged");
      var networkTaget = sender as CNLogNetworkTarget;
      if (networkTaget != null)
      {
        addOrRemoveNetworkTarget(networkTaget);
        
        switch (e.PropertyName.ToLower())
        { 
          case "ip":
            ViewModelLocator.Parameters.LogNetworkIP.TypedValue = networkTaget.Ip;
            break;
          case "port":
            ViewModelLocator.Parameters.LogNetworkPort.TypedValue = networkTaget.Port;
            break;
          case "isactive":
            ViewModelLocator.Parameters.LogNetworkActive.TypedValue = networkTaget.IsActive;
            break;
        }
      }
    }

    private void addOrRemoveNetworkTarget(CNLogNetworkTarget nLogNetworkTarget)
    {
      if (nLogNetworkTarget.IsActive)
      {
        addNetworkTarget(nLogNetworkTarget);
      }
      else
      {
        CNLog.RemoveTarget(nLogNetworkTarget.Guid);
      }
    }

    private void addNetworkTarget(CNLogNetworkTarget networkTarget)
    {
      // Uses the view model's current LevelTrace, not the target's own Level.
      CNLog.AddNetworkTarget(networkTarget.Guid, networkTarget.Ip, networkTarget.Port, LevelTrace);
    }

    #endregion NETWORK TARGET

    #region FILE TARGET

    private CNLogFileTarget fileTarget()
    {
      // The path is always CNLog.PathFile at creation time.
      var fileTarget = new CNLogFileTarget()
      {
        Guid = Guid.NewGuid().ToString(),
        Level = LevelTrace,
        Path = CNLog.PathFile,
        IsActive = ViewModelLocator.Parameters.LogFileActive.TypedValue,
      };
      fileTarget.PropertyChanged += FileTarget_PropertyChanged;
      return fileTarget;
    }

    /// <summary>
    /// Every change adds or removes the target again, but only IsActive is persisted. Other edits,
    /// such as Path, are lost on the next Init.
    /// </summary>
    private void FileTarget_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      CLogger.Info("FileTarget_PropertyChanged");
      var fileTarget = sender as CNLogFileTarget;
      if (fileTarget != null)
      {
        addOrRemoveFileTarget(fileTarget);
        switch (e.PropertyName.ToLower())
        { 
          case "isactive":
            ViewModelLocator.Parameters.LogFileActive.TypedValue = fileTarget.IsActive;
            break;
        }
      }
    }

    private void addOrRemoveFileTarget(CNLogFileTarget nLogFileTarget)
    {
      if (nLogFileTarget.IsActive)
      {
        addFileTarget(nLogFileTarget);
      }
      else
      {
        CNLog.RemoveTarget(nLogFileTarget.Guid);
      }
    }

    private void addFileTarget(CNLogFileTarget fileTarget)
    {
      // Uses the Level stored on the target when it was created, unlike the network target.
      CNLog.AddFileTarget(fileTarget.Guid, fileTarget.Path, fileTarget.Level);
    }

    #endregion FILE TARGET
  }
}
