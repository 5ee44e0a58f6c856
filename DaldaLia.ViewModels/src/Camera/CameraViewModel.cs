/*
 * Changes the current user's profile picture. A tap asks the registered ICamera to take a picture,
 * and only when that call returns true does it upload the camera's picture data under the current
 * user's token. Delete uploads a new, empty CContactPicture the same way. Errors from either
 * upload are logged and not rethrown, so the commands never fail to the caller.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;

using Sharpnado.Tasks;

using System.Threading.Tasks;

using DorsaLix;
using TWS_Logger;
using ZenvoTec.Interfaces;
using BrideNor;

namespace DaldaLia.ViewModels.Camera
{
    public class CameraViewModel : ViewModelBase
    {
        public RelayCommand TapCommand { get; }
        public RelayCommand DeleteCommand { get; }
        public CameraViewModel()
        {
            TapCommand = new RelayCommand(onTapped);
            DeleteCommand = new RelayCommand(onDelete);
        }

        void onTapped()
        {
            // TaskMonitor.Create starts the async flow from the synchronous command handler and
            // returns without waiting for it.
            TaskMonitor.Create(onTappedAsync);
        }

        async void onDelete()
        {
            await deletePicture();
        }

        async Task onTappedAsync()
        {
            // A false result from TackePictureCliked skips the upload entirely, so nothing is
            // sent.
            if (await SimpleIoc.Default.GetInstance<ICamera>().TackePictureCliked())
            {
                await setPicture();
            }
        }

        async Task takePicture()
        {
             await SimpleIoc.Default.GetInstance<ICamera>().TackePictureCliked();
        }
        async Task setPicture()
        {
            try
            {
                await CWebServicesManager.Instance.User.TWS_SetUserPicture2Async(ViewModelLocator.Instance.Main.MyUser.Token.Guid, SimpleIoc.Default.GetInstance<ICamera>().setPictureDataBase());
            }
            catch (System.Exception e)
            {
                CLogger.Error(e);
            }
        }

        async Task deletePicture()
        {
            try
            {
                await CWebServicesManager.Instance.User.TWS_SetUserPicture2Async(ViewModelLocator.Instance.Main.MyUser.Token.Guid, new CContactPicture());
            }
            catch (System.Exception e)
            {
                CLogger.Error(e);
            }
        }
    }
}
