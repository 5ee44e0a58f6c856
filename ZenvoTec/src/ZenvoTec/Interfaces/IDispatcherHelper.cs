using System;
using System.Threading.Tasks;
using RaldaNo;
using DorsaLix;
using ZenvoTec.Display;
using ZenvoTec.Enums;

namespace ZenvoTec.Interfaces
{
    /// <summary>
    /// Platform services that the shared model needs from the host application.
    /// </summary>
    public interface IDispatcherHelper
    {
        /// <summary>
        /// Returns the per-user folder path on the current platform.
        /// </summary>
        string GetUserFolder();

        /// <summary>
        /// Get the current opertating system.
        /// </summary>
        /// <returns></returns>
        EOperatingSystems GetEOperatingSystems();

        /// <summary>
        /// Get EApplication.
        /// </summary>
        /// <returns></returns>
        EApplication GetApplication();

        /// <summary>
        /// Check invoke and then ivoke action.
        /// </summary>
        /// <param name="action">action you want to execute in thread</param>
        void CheckBeginInvokeOnUi(Action action);

        /// <summary>
        /// Check invoke and then ivoke action.
        /// </summary>
        /// <param name="action">action you want to execute in thread</param>
        Task CheckBeginInvokeOnUiAsync(Action action);

        /// <summary>
        /// Get all of the computer screens.
        /// </summary>
        /// <returns></returns>
        CDisplayInfoCollection GetScreens();

        /// <summary>
        /// Returns the local IP address as a string.
        /// </summary>
        string GetMyIp();

        /// <summary>
        /// Event for UI from SignalR.
        /// Don't use this.
        /// </summary>
        /// <returns></returns>
        bool StartEvent();

        /// <summary>
        /// Check if the window is already launch and visible.
        /// </summary>
        /// <param name="windowName">Name of the window</param>
        /// <returns></returns>
        bool CheckVisibleWindow(string windowName);

        /// <summary>
        /// Check version available
        /// </summary>
        Task<CResult<bool>> CheckUpdate(string servername, string url = "");

        /// <summary>
        /// Get the current AppEnvironment
        /// </summary>
        /// <returns></returns>
        CAppEnvironment GetAppEnvironment();

        /// <summary>
        /// Get version of TWS formated in 0.0.0.1
        /// </summary>
        /// <returns></returns>
        string GetTWSVersion();
    }
}
