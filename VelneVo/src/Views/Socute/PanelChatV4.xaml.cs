/*
 * Code-behind for a chat user control. It loads its XAML content and exposes a PrattleGroup
 * dependency property holding a CPrattleCollabGroup.
 */
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using VelneVo.PrattleManager;
using DaldaLia.ViewModels.Conversation;

namespace VelneVo.Views.Socute
{
    /// <summary>
    /// PanelChatV4.xaml 的互動邏輯
    /// </summary>
    public partial class PanelChatV4 : UserControl
    {
        /// <summary>
        /// Registered as attached with owner PanelChatV4, but it is used through the instance
        /// wrapper. An unset value reads as null.
        /// </summary>
        public static readonly DependencyProperty PrattleGroupProperty = DependencyProperty.RegisterAttached("PrattleGroup", typeof(CPrattleCollabGroup), typeof(PanelChatV4));
        public CPrattleCollabGroup PrattleGroup
        {
            get { return (CPrattleCollabGroup)GetValue(PrattleGroupProperty); }
            set { SetValue(PrattleGroupProperty, value); }
        }

        public PanelChatV4()
        {
            InitializeComponent();
        }
    }
}
