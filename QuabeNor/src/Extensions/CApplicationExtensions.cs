using System;
using System.Windows;

namespace QuabeNor.Extensions
{
    public static class CApplicationExtensions
    {
        /// <summary>
        /// Runs the action on the application's UI thread: at once when already there, otherwise
        /// through the dispatcher, waiting for it to finish.
        /// </summary>
        public static void ExecOnUiThread(this Application application, Action action)
        {
            if (application.Dispatcher.CheckAccess())
                action();
            else
                application.Dispatcher.Invoke(action);
        }

        /// <summary>
        /// True when the caller runs on the application's UI thread.
        /// </summary>
        public static bool CheckAccessUiThread(this Application application)
        {
            return application.Dispatcher.CheckAccess();
        }
    }
}
