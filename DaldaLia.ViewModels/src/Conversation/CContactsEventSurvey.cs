/*
 * Subscribes each new instance to the messenger's picture-changed channel at construction, routing
 * every such notification to a private handler on the same object.
 */
namespace DaldaLia.ViewModels.Conversation
{
    using GalaSoft.MvvmLight.Messaging;
    using RaldaNo;
    using DorsaLix;
    using TWS_Logger;
    using ZenvoTec;
    using ZenvoTec.Messenger;
    public class CContactsEventSurvey
    {
        public CContactsEventSurvey()
        {
            CMessengerManager.PICTURECHANGED.Receive(this, this.onPictureChanged);
        }

        private void onPictureChanged(NotificationMessage<CPictureChanged> obj)
        {
        }
    }
}
