using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Input;
using ZenvoTec;

namespace QuabeNor
{
    /// <summary>
    /// Selection changes on left-button release instead of on press.
    /// </summary>
    public class MyListBoxSelectionItemChangedOnMouseUp : MyListBox
    {
        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                if (ContainerFromElement(e.OriginalSource as DependencyObject) is ListBoxItem r)
                {
                    SelectedItem = r.Content;
                }
            }
        }

        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            // Marking a press on an item as handled stops ListBox's built-in selection on press;
            // presses on buttons inside items or outside items (e.g. the scrollbar) pass through.
            var source = e.OriginalSource as DependencyObject;
            if (ContainerFromElement(source) is ListBoxItem r && !IsInsideButton(source, r))
            {
                e.Handled = true;
            }
        }

        private static bool IsInsideButton(DependencyObject d, DependencyObject stop)
        {
            while (d != null && d != stop)
            {
                if (d is ButtonBase) return true;
                d = d is Visual ? VisualTreeHelper.GetParent(d) : LogicalTreeHelper.GetParent(d);
            }
            return false;
        }
    }
}
