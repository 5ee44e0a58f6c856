using System.Windows;
using System.Windows.Controls;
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
            // Marking every press as handled stops ListBox's built-in selection on press, and any
            // other preview mouse-down handling, for all buttons.
            e.Handled = true;
        }
    }
}
