/*
 * Singleton that applies the sidebar preference to both caller windows. Init subscribes it to
 * PREFERENCECHANGED for the SidebarPreference and ScreenBorder keys. Both handlers end in
 * ChangeSidebarPreference, which uses CallerLoader.Caller and CallerLoader.CallerHide, so both
 * must already exist.
 */
using System;
using TWS_Localizing;
using ZenvoTec.Messenger;
using ZenvoTec;
using DaldaLia.ViewModels;
using static DaldaLia.ViewModelLocator;
using GalaSoft.MvvmLight.Messaging;
using DorsaLix;
using ZenvoTec.Enums;
using System.Windows;
using QuabeNor;
using TWS_Caller.Enums;

namespace TWS_Caller
{
    public class CallerPreferences
    {
        private static readonly object _locker = new object();
        /// <summary>
        /// The instance is created eagerly; the getter's null check builds a new one only if this
        /// field is ever null.
        /// </summary>
        private static CallerPreferences _instance = new CallerPreferences();

        public static CallerPreferences Instance
        {
            get
            {
                lock (_locker)
                {
                    if (_instance is null)
                    {
                        _instance = new CallerPreferences();
                    }
                    return _instance;
                }
            }
        }

        private CallerPreferences() {}

        public void Init()
        {
            CMessengerManager.PREFERENCECHANGED.Receive(this, "SidebarPreference", onChange_SidebarPreference);
            CMessengerManager.PREFERENCECHANGED.Receive(this, "ScreenBorder", onChange_ScreenBorder);
        }

        private void onChange_ScreenBorder(NotificationMessage<CMiniParameter> obj)
        {
            // A screen-border change reapplies the stored sidebar preference rather than using the
            // message's content, so the windows can redo their layout.
            ChangeSidebarPreference(Parameters.SidebarPreference.TypedValue);
        }

        private void onChange_SidebarPreference(NotificationMessage<CMiniParameter> obj)
        {
            ChangeSidebarPreference(obj.Content.Value);
        }

        public void ChangeSidebarPreference(string value)
        {
            // Any value that is not a member name falls back to IsFreeDisplay; for example,
            // "Unknown" or null both give IsFreeDisplay.
            if(!Enum.TryParse<ESidebarPreferences>(value, out var choice))
            {
                choice = ESidebarPreferences.IsFreeDisplay;
            }

            CallerLoader.Caller.SetSidebarePreference(choice);
            CallerLoader.CallerHide.SetSidebarePreference(choice);
        }

    }
}
