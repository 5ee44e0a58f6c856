/*
 * Keeps the available themes and their resource entries in one shared instance. SetThemes loads
 * the table with lowercased names, and GetContents lowercases the requested name before looking it
 * up, so lookup ignores case. CurrentTheme reads and writes the last theme straight through the
 * settings object.
 */
using GalaSoft.MvvmLight;
using System.Collections.Generic;
using System.Linq;
using TWS_Logger;

namespace ZenvoTec
{
    public class CThemes : ViewModelBase
    {
        private readonly Dictionary<string, string[]> /* url/zipfile */
            _themes =
                new Dictionary<string, string[]>();

        public string[] Themes
        {
            get { return _themes.Select(u => u.Key).ToArray(); }
        }

        public string CurrentTheme
        {
            set
            {
                Tools.CSettings.Instance.LastThemeUsed = value;
                RaisePropertyChanged(nameof(CurrentTheme));
            }
            get { return Tools.CSettings.Instance.LastThemeUsed; }
        }


        /// <summary>
        /// Récupère l'url des ressources associé au thème demandé
        /// </summary>
        /// <param name="themeName"></param>
        /// <returns></returns>
        public string[] GetContents(string themeName)
        {
            if (!string.IsNullOrWhiteSpace(themeName))
            {
                var themeNameLower = themeName.ToLower();
                if (_themes.ContainsKey(themeNameLower))
                {
                    // Returns the stored array itself, so changes made by a caller show up in
                    // later lookups; unknown or blank names give null.
                    return _themes[themeNameLower];
                }
            }
            return null;
        }

        public void SetThemes(Dictionary<string, string[]> themes)
        {
            _themes.Clear();
            foreach (var infosThemes in themes)
            {
                // Names differing only by case collide after lowercasing and the first one wins;
                // e.g. 'Dark' then 'DARK' keeps only the 'Dark' entry under 'dark'. The table is
                // cleared first, so a null argument leaves it empty before throwing.
                if (!_themes.ContainsKey(infosThemes.Key.ToLower()))
                {
                    _themes.Add(infosThemes.Key.ToLower(), infosThemes.Value);
                }
            }
        }


        #region Singleton

        private static CThemes _instance;

        private static readonly object padlock = new object();

        public static CThemes Instance
        {
            get
            {
                // The outer test skips the lock once the instance exists, and the inner one stops
                // two threads that both saw null from creating two instances.
                if (_instance == null)
                {
                    lock (padlock)
                    {
                        if (_instance == null)
                        {
                            _instance = new CThemes();
                        }
                    }
                }

                return _instance;
            }
            private set
            {
                lock (padlock)
                {
                    _instance = value;
                }
            }
        }

        #endregion
    }
}
