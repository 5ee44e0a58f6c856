/*
 * Holds four presence flags (online, offline, absent and busy) that are backed by one stored
 * parameter string such as "online:True;offline:False;busy:True;absent:False". The constructor
 * parses that string into a dictionary and assigns each flag from it. Every setter writes all four
 * flags back into the parameter.
 */
using GalaSoft.MvvmLight;
using System.Collections.Generic;

namespace DaldaLia.ViewModels.Preferences
{
    public class CPresenceParameter : ViewModelBase
    {
        private bool _online;
        public bool Online
        {
            get
            {
                return _online;
            }
            set
            {
                _online = value;
                RaisePropertyChanged("Online");
                // The whole string is rewritten from all four current flags, not just this one.
                setNotificationPresences();
            }
        }

        private bool _offline;
        public bool Offline
        {
            get
            {
                return _offline;
            }
            set
            {
                _offline = value;
                RaisePropertyChanged("Offline");
                setNotificationPresences();
            }
        }


        private bool _absent;
        public bool Absent
        {
            get
            {
                return _absent;
            }
            set
            {
                _absent = value;
                RaisePropertyChanged("Absent");
                setNotificationPresences();
            }
        }

        private bool _busy;
        public bool Busy
        {
            get
            {
                return _busy;
            }
            set
            {
                _busy = value;
                RaisePropertyChanged("Busy");
                setNotificationPresences();
            }
        }

        public CPresenceParameter()
        {
            // The string is read before any flag is set, because each assignment below rewrites
            // the parameter. Intermediate writes carry false for flags not yet assigned, and the
            // string is whole again after the last one. Each key must be present, or the indexer
            // throws.
            Dictionary<string, bool> presences = GetNotificationPresences();

            Online = presences["online"];
            Offline = presences["offline"];
            Absent = presences["absent"];
            Busy = presences["busy"];
        }

        public Dictionary<string, bool> GetNotificationPresences()
        {
            string presencesString = ViewModelLocator.Parameters.NotificationPresences.TypedValue;
            // Empty segments are dropped, so a trailing ';' or an empty string yields no entries.
            string[] splitedPresences = presencesString.Split(new[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries);

            var res = new Dictionary<string, bool>();

            foreach (var presence in splitedPresences)
            {
                var splitedPresence = presence.Split(new[] { ':' });
                bool value = false;

                // An entry whose value does not parse as a boolean is left out. TryParse ignores
                // case, so the "True" and "False" written by setNotificationPresences read back
                // correctly.
                if(bool.TryParse(splitedPresence[1], out value))
                {
                    res.Add(splitedPresence[0], value);
                }
            }

            return res;
        }

        private void setNotificationPresences()
        {
            ViewModelLocator.Parameters.NotificationPresences.TypedValue = $"online:{Online};offline:{Offline};busy:{Busy};absent:{Absent}";
        }
    }
}
