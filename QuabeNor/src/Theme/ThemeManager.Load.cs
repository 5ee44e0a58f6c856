using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using GalaSoft.MvvmLight.Messaging;
using ZenvoTec;
using ZenvoTec.Messenger;

namespace QuabeNor.Theme
{
    /// <summary>
    /// Loading of the themes (ThemeManager.Load, called by the client at start before Init.Load).
    /// Init.Load (014) needs at least one theme in
    /// CThemes and sends THEME_CHANGED with the theme to use ("tws_style.telvirex" by default);
    /// the preferences send it when the user picks another. The themes are the sub-folders of the
    /// "Themes" folder beside the program, each named after its theme and holding its resource
    /// dictionaries (.xaml).
    /// </summary>
    public partial class ThemeManager
    {
        private const string ThemesFolder = "Themes";

        private readonly List<ResourceDictionary> _themeDictionaries = new List<ResourceDictionary>();

        public void Load()
        {
            Dictionary<string, string[]> themes = new Dictionary<string, string[]>();
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ThemesFolder);
            if (Directory.Exists(folder))
            {
                foreach (string directory in Directory.GetDirectories(folder))
                {
                    themes[Path.GetFileName(directory)] = Directory.GetFiles(directory, "*.xaml");
                }
            }
            CThemes.Instance.SetThemes(themes);
            CMessengerManager.THEME_CHANGED.Receive(this, onThemeChanged);
        }

        /// <summary>
        /// Swaps the dictionaries of the previous theme for those of the named one and keeps it as
        /// the current theme; an unknown name changes nothing.
        /// </summary>
        private void onThemeChanged(NotificationMessage<string> message)
        {
            string[] contents = CThemes.Instance.GetContents(message.Content);
            if (contents == null)
            {
                return;
            }
            CThemes.Instance.CurrentTheme = message.Content;
            Application.Current.Dispatcher.Invoke(() =>
            {
                foreach (ResourceDictionary dictionary in _themeDictionaries)
                {
                    Application.Current.Resources.MergedDictionaries.Remove(dictionary);
                }
                _themeDictionaries.Clear();
                foreach (string file in contents)
                {
                    ResourceDictionary dictionary = new ResourceDictionary { Source = new Uri(file, UriKind.Absolute) };
                    _themeDictionaries.Add(dictionary);
                    Application.Current.Resources.MergedDictionaries.Add(dictionary);
                }
            });
        }
    }
}
