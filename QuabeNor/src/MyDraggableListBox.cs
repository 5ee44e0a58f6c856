/*
 * A list box with a ListBoxDragDropBehavior attached. Every mouse move over it, and every mouse
 * leave, asks the theme manager to blend all of its elements again.
 */
using Telerik.Windows.Controls;
using Telerik.Windows.DragDrop.Behaviors;
using System.Windows.Input;
using QuabeNor.Theme;

namespace QuabeNor
{
    public class MyDraggableListBox : RadListBox
    {
        public MyDraggableListBox()
        {
            DragDropBehavior = new ListBoxDragDropBehavior();
            MouseMove += onMouseAction;
            MouseLeave += onMouseAction;
        }

        private void onMouseAction(object sender, MouseEventArgs e)
        {
            ThemeManager.Instance.BlendingAllElements(this);
        }
    }
}
