using System.Collections.ObjectModel;
using System.Threading.Tasks;
using DorsaLix;

namespace ZenvoTec.Interfaces
{
    /// <summary>
    /// How to use :
    /// AppConfig.Ioc.Get<ICamera>().TackePictureCliked();
    /// </summary>
    public interface ICamera
    {
        /// <summary>
        /// Tacke a picture and handle it.
        /// </summary>
        /// <returns></returns>
        Task<bool> TackePictureCliked();

        /// <summary>
        /// Assign a picture to contact.
        /// </summary>
        /// <returns></returns>
        CContactPicture setPictureDataBase();

        /// <summary>
        /// Get Webcam(s).
        /// </summary>
        /// <returns></returns>
        ObservableCollection<CComputerDevice> GetWebcams();
    }
}
