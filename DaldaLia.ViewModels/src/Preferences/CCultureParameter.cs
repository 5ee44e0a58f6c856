/*
 * Holds the user's display culture for preferences. Reading it resolves the culture lazily from
 * the user profile, then local settings, then the current language. Setting it applies the
 * culture, saves it locally and optionally on the server, and announces the language change.
 */
using GalaSoft.MvvmLight;
using System;
using System.Collections.Generic;
using System.Linq;
using TWS_Localizing;
using TWS_Logger;
using ZenvoTec.Messenger;
using ZenvoTec.Tools;
using BrideNor;

namespace DaldaLia.ViewModels.Preferences
{
    public class CCultureParameter : ViewModelBase
    {
        #region Variables

        private Culture _culture;
        private List<Culture> _allCultures;
        private bool _saveInDb;
        private bool _forceCulture;

        #endregion

        #region Constructors

        /// <summary>
        /// saveInDb decides whether a culture change is also sent to the server.
        /// </summary>
        public CCultureParameter(bool saveInDb = true, bool forceCulture = false)
        {
            _saveInDb = saveInDb;
            _forceCulture = forceCulture;
        }

        #endregion

        #region Methods

        public string GetCultureNameByCultureId(string cultureId)
        {
            foreach (var c in AllCultures)
            {
                if (c.CultureId == cultureId)
                    return c.CultureName;
            }

            // Returns an empty string when no known culture has this id.
            return "";
        }

        #endregion

        #region Properties

        public Culture Culture
        {
            get
            {
                // Resolution order: the logged-in user's culture, then the culture in local
                // settings, then LangHelper's current culture. Each step runs only while nothing
                // has matched yet.
                if (_culture == null && ViewModelLocator.Instance.Main.MyUser != null)
                    _culture = AllCultures.FirstOrDefault(u => u.CultureId == ViewModelLocator.Instance.Main.MyUser.User.UserInfos.Culture);

                if (_culture == null && CSettings.Instance != null && CSettings.Instance.Culture != null)
                    _culture = AllCultures.FirstOrDefault(u => u.CultureId == CSettings.Instance.Culture.CultureId);

                if (_culture == null)
                    _culture = AllCultures.First(u => u.CultureId == LangHelper.CurrentCulture.Name);

                return _culture;
            }
            set
            {
                _culture = value;
                // Applied before the try block, so the language switches even if saving fails.
                LangHelper.ChangeCulture(_culture.CultureId);

                try
                {
                    // Failures while saving locally or sending to the server are only logged.
                    // LANGUAGECHANGED is still sent in the finally block, so listeners refresh in
                    // every case.
                    CSettings.Instance.Culture = _culture;
                    CSettings.Instance.Save();

                    if (_saveInDb)
                    {
                        if (ViewModelLocator.Instance.Main.MyUser != null)
                            CWebServicesManager.Instance.User.TWS_SetUserCultureAsync(ViewModelLocator.Instance.Main.MyUser.Token.Guid, _culture.CultureId);
                    }
                }
                catch (Exception ex)
                {
                    CLogger.Error(ex);
                }
                finally
                {
                    CMessengerManager.LANGUAGECHANGED.Send();
                }

                // Stamped on every assignment, including re-setting the same culture.
                UpdateOn = DateTime.Now;
                RaisePropertyChanged(() => Culture);
            }
        }

        public List<Culture> AllCultures
        {
            get
            {
                // Loaded from LangHelper on first read and cached afterwards; the setter replaces
                // the cached list.
                if (_allCultures == null)
                    _allCultures = LangHelper.AllCultures;

                return _allCultures;
            }
            set
            {
                _allCultures = value;
                RaisePropertyChanged(() => AllCultures);
            }
        }

        public DateTime UpdateOn { get; private set; }

        #endregion
    }
}
