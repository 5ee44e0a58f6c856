/*
 * Code-behind for a user control whose constructor only loads the content defined in its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace VelneVo.Views.Socute
{
    /// <summary>
    /// PanelCallLog.xaml 的互動邏輯
    /// </summary>
    public partial class PanelCallLog : UserControl
    {
        public PanelCallLog()
        {
            InitializeComponent();
        }
    }
}
