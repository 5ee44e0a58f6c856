/*
 * View model for the avatar preferences: it collects the user's server pictures and the custom
 * pictures saved locally into MyAvatars, and exposes commands to delete a picture or make one
 * current. The constructor subscribes to the messenger first and then starts an async load. That
 * load converts each server picture to the extended type, adds it, and then reads the files stored
 * under the "AVATAR-" prefix. Pictures received by message are saved to the files manager under a
 * new id and added to the same collection. Making a picture current converts it back to the base
 * type and sends it to the web service.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using TWS_Localizing.Languages;
using TWS_Logger;
using TWS_Manager;
using ZenvoTec;
using ZenvoTec.Extensions;
using ZenvoTec.Messenger;
using BrideNor;
using System.IO;
using DorsaLix;

namespace DaldaLia.ViewModels.Preferences.Avatar
{
  public class CAvatarParameter : ObservableObject
  {
    #region Properties

    /// <summary>
    /// Created on first read, so the getter returns an empty collection rather than null before
    /// loading, and also after the property was set to null.
    /// </summary>
    private ObservableCollection<CContactPictureExt> _myAvatars;
    public ObservableCollection<CContactPictureExt> MyAvatars
    {
      get
      {
        if (_myAvatars == null)
        {
          _myAvatars = new ObservableCollection<CContactPictureExt>();
        }
        return _myAvatars;
      }
      set { _myAvatars = value; RaisePropertyChanged("MyAvatars"); }
    }

    #endregion

    /// <summary>
    /// getMyAvatars is async void, so the constructor returns at its first await and MyAvatars
    /// fills in afterwards. The subscription is made first so that pictures sent during loading are
    /// not missed.
    /// </summary>
    public CAvatarParameter()
    {
      CLogger.Info("");
      initMessenger();
      getMyAvatars();
    }

    #region Command_DeletePicture

    private RelayCommand<CContactPictureExt> _command_DeletePicture;
    public RelayCommand<CContactPictureExt> Command_DeletePicture
    {
      get
      {
        if (_command_DeletePicture == null)
        {
          _command_DeletePicture = new RelayCommand<CContactPictureExt>(onDeletePicture);
        }
        return _command_DeletePicture;
      }
    }

    /// <summary>
    /// With a picture, its stored file is removed by Id, and the item leaves the list only if the
    /// files manager reports success. With null, a new default CContactPicture is sent to the
    /// server as the user's picture instead.
    /// </summary>
    private async void onDeletePicture(CContactPictureExt contactPictureExt)
    {
      if (contactPictureExt != null)
      {
        if (CTwsManager.FilesManager.Remove(contactPictureExt.Id))
        {
          MyAvatars.Remove(contactPictureExt);
        }
      }
      else
      {
        await setMyAvatar(new CContactPicture());
      }
    }
    #endregion

    #region Command_SetContactPicture

    private RelayCommand<CContactPictureExt> _command_SetContactPicture;
    public RelayCommand<CContactPictureExt> Command_SetContactPicture
    {
      get
      {
        if (_command_SetContactPicture == null)
        {
          _command_SetContactPicture = new RelayCommand<CContactPictureExt>(onSetContactPicture);
        }
        return _command_SetContactPicture;
      }
    }

    /// <summary>
    /// The web service takes the base type, so Id, Name and StreamPicture are not passed on; only
    /// the fields copied in contactPictureExtToContactPicture reach the server.
    /// </summary>
    private async void onSetContactPicture(CContactPictureExt contactPictureExt)
    {
      await setMyAvatar(contactPictureExtToContactPicture(contactPictureExt));
    }
    #endregion

    #region Messenger
    private void initMessenger()
    {
      CMessengerManager.SEND_CContactPictureExt.Receive(this, onReceiveImageFilePath);
    }

    /// <summary>
    /// The incoming Data bytes are wrapped in a stream and saved under "AVATAR-" plus the current
    /// tick count. That prefix is the one loadCustomsImages asks for, so the picture comes back on
    /// the next load. Id is set before Save so the stored file and the list item share the key that
    /// onDeletePicture later removes.
    /// </summary>
    private void onReceiveImageFilePath(NotificationMessage<CContactPictureExt> obj)
    {
      var contactPictureExt = obj.Content;
      if (contactPictureExt != null)
      {
        using (MemoryStream memory = new MemoryStream(contactPictureExt.Data))
        {
          contactPictureExt.Id = string.Format("AVATAR-{0}", DateTime.Now.Ticks);
          CTwsManager.FilesManager.Save(contactPictureExt.Id, contactPictureExt.Name, memory);
        }
        addAvatar(contactPictureExt);
      }
    }
    #endregion

    #region Conversions
    /// <summary>
    /// The "[-ServerName-]" placeholder in the server URL is replaced with the current server name
    /// before the display name is derived from it.
    /// </summary>
    private CContactPictureExt contactPictureToContactPictureExt(CContactPicture ccp)
    {
      var cpe = new CContactPictureExt
      {
        Data = ccp.Data,
        DirectoryName = ccp.DirectoryName,
        ImageFormat = ccp.ImageFormat,
        IsCurrent = ccp.IsCurrent,
        IsCustom = ccp.IsCustom,
        Url = ccp.Url.Replace("[-ServerName-]", ViewModelLocator.Instance.Main.MyUser.CurrentServerName)
      };
      cpe.Name = getNameByPictureName(cpe.Url, cpe.DirectoryName);
      return cpe;
    }

    private CContactPicture contactPictureExtToContactPicture(CContactPictureExt ccpe)
    {
      return new CContactPicture()
      {
        Data = ccpe.Data,
        DirectoryName = ccpe.DirectoryName,
        ImageFormat = ccpe.ImageFormat,
        IsCurrent = ccpe.IsCurrent,
        IsCustom = ccpe.IsCustom,
        Url = ccpe.Url
      };
    }
    #endregion

    #region Aux

    /// <summary>
    /// For the "upload" directory (any case) with a non-empty url, the name is the last path
    /// segment minus its last four characters: "a/b/me.png" gives "me". Other directories, or an
    /// empty url, return the directory name itself. Language.You is returned when the last segment
    /// is empty (url ending in a separator) or when an exception is caught, for example a segment
    /// shorter than four characters or a null directoryName with a non-empty url.
    /// </summary>
    private string getNameByPictureName(string url, string directoryName)
    {
      try
      {
        if (!string.IsNullOrEmpty(url) && directoryName.ToLower() == "upload")
        {
          var tmp = url.Split(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
          if (tmp != null && tmp.Length > 0)
          {
            var get = tmp[tmp.Length - 1];
            if (!string.IsNullOrEmpty(get))
            {
              // Four characters are cut whatever the extension is, so "me.jpeg" gives "me.".
              get = get.Remove(get.Length - 4);
              return get;
            }
          }
        }
        else
        {
          return directoryName;
        }
      }
      catch (Exception ex)
      {
        CLogger.Error(ex);
      }

      return Language.You;
    }

    /// <summary>
    /// Server pictures are added before local ones. An exception at any point skips the rest, local
    /// pictures included, and is only logged.
    /// </summary>
    private async void getMyAvatars()
    {
      try
      {
        //Avatar online
        var myImages = await CWebServicesManager.Instance.User.TWS_GetPicturesAsync(ViewModelLocator.Instance.Main.MyUser.Token.Guid, ViewModelLocator.Instance.Main.MyUser.User.PersonGuid);
        foreach (var ccp in myImages)
        {
          addAvatar(contactPictureToContactPictureExt(ccp));
        }
        loadCustomsImages();
      }
      catch (Exception ex)
      {
        CLogger.Error(ex);
      }
    }

    /// <summary>
    /// Errors are logged and swallowed, so callers cannot tell whether the server accepted the
    /// picture.
    /// </summary>
    private async Task setMyAvatar(CContactPicture contactPicture)
    {
      try
      {
        await CWebServicesManager.Instance.User.TWS_SetUserPicture2Async(ViewModelLocator.Instance.Main.MyUser.Token.Guid, contactPicture);
      }
      catch (Exception ex)
      {
        CLogger.Error(ex);
      }
    }

    /// <summary>
    /// Every file the files manager returns for the "AVATAR-" prefix becomes a custom picture
    /// marked "upload" and "jpg", whatever its real format. Its Guid becomes the Id, so
    /// onDeletePicture can remove it.
    /// </summary>
    private void loadCustomsImages()
    {
      try
      {
        var customAvatars = CTwsManager.FilesManager.LoadAll("AVATAR-");
        foreach (var files in customAvatars)
        {
          var cpe = new CContactPictureExt
          {
            IsCustom = true,
            StreamPicture = files.Stream,
            Data = files.Stream.ReadFully(),
            DirectoryName = "upload",
            Name = files.Name,
            ImageFormat = "jpg",
            Id = files.Guid,
          };
          addAvatar(cpe);
        }
      }
      catch (Exception ex)
      {
        CLogger.Error(ex);
      }
    }

    private void addAvatar(CContactPictureExt contactPictureExt)
    {
      // Custom pictures built here carry no Url, so the log line for them ends after "Add ".
      CLogger.Info("Add " + contactPictureExt.Url);
      MyAvatars.Add(contactPictureExt);
    }

    #endregion

  }
}
