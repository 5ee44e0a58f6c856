/*
 * Wraps an incoming conversation as a bindable view model, announcing each replacement of it
 * through MVVM Light change notification.
 */
using GalaSoft.MvvmLight;
using ZenvoTec.Interfaces;

namespace DaldaLia.ViewModels.Conversation.display
{
    public class ConversationIncoming : ViewModelBase , IDisplayConversation
    {
        private IConversation _conversation;
        public IConversation Conversation
        {
            get { return _conversation; }
            set
            {
                _conversation = value;
                // Fires on every assignment, even of the same reference, because nothing compares
                // old and new values first.
                RaisePropertyChanged("Conversation");
            }
        }
    }
}
