/*
 * Extends CNotification with a bindable UserData slot; Instanciate builds an instance from an
 * existing notification through CTools.CopyObject.
 */
using DorsaLix;
using ZenvoTec.Tools;

namespace ZenvoTec
{
    public class CNotificationExt : CNotification
    {
        private object _userData;

        public object UserData
        {
            get => _userData;
            set
            {
                _userData = value; 
                RaisePropertyChanged(nameof(UserData));
            }
        }

        public static CNotificationExt Instanciate(CNotification notification)
        {
            return CTools.CopyObject<CNotificationExt, CNotification>(notification);
        }
    }
}
