/*
 * Carries a user identifier and a picture location, filled either through its settable properties,
 * which raise change notifications, or by parsing one '#'-separated event message.
 */
using Telvirex.TWS.GenericClass;
using GalaSoft.MvvmLight;

namespace ZenvoTec.Messenger
{
    public class CPictureChanged : ViewModelBase
    {
        public CPictureChanged()
        {
        }

        public CPictureChanged(CGenericMessageEvent messageEvent)
        {
            // The message needs at least one '#'; text past a second '#' is dropped, so
            // "g1#pic.png" gives UserGuid "g1" and Uri "pic.png".
            var valeurs = messageEvent.Message.Split('#');
            UserGuid = valeurs[0];
            Uri = valeurs[1];
        }


        private string _userGuid;

        public string UserGuid
        {
            get { return _userGuid; }
            set
            {
                _userGuid = value;
                RaisePropertyChanged("UserGuid");
            }
        }

        private string _uri;

        public string Uri
        {
            get { return _uri; }
            set
            {
                _uri = value;
                RaisePropertyChanged("Uri");
            }
        }
    }
}
