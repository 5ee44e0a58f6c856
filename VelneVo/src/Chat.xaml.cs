using System.Windows.Controls;
using VelneVo.PrattleManager;

namespace VelneVo
{
    /// <summary>
    /// The chat view of a conversation (MyConversation's ChatControl, MyView's MyChatControl): the
    /// group it shows is its data context.
    /// </summary>
    public partial class Chat : UserControl
    {
        public Chat()
        {
            InitializeComponent();
        }

        public CPrattleCollabGroup PrattleGroup => DataContext as CPrattleCollabGroup;
    }
}
