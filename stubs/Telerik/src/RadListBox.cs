// Stand-in for Telerik.Windows.Controls.RadListBox and its list drag-and-drop behaviour (commercial, not served).
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Telerik.Windows.DragDrop.Behaviors;

namespace Telerik.Windows.Controls
{
    /// <summary>List box; with a DragDropBehavior its items are moved within the list by dragging.</summary>
    public class RadListBox : ListBox
    {
        private ListBoxDragDropBehavior _dragDropBehavior;

        public ListBoxDragDropBehavior DragDropBehavior
        {
            get { return _dragDropBehavior; }
            set
            {
                _dragDropBehavior?.Detach();
                _dragDropBehavior = value;
                _dragDropBehavior?.Attach(this);
            }
        }
    }
}

namespace Telerik.Windows.DragDrop.Behaviors
{
    /// <summary>Moves the dragged item of a list box to the place where it is dropped (ItemsSource must be an IList, or Items are used).</summary>
    public class ListBoxDragDropBehavior
    {
        private ListBox _listBox;
        private object _dragged;
        private Point _start;

        internal void Attach(ListBox listBox)
        {
            _listBox = listBox;
            _listBox.AllowDrop = true;
            _listBox.PreviewMouseLeftButtonDown += onMouseDown;
            _listBox.PreviewMouseMove += onMouseMove;
            _listBox.Drop += onDrop;
        }

        internal void Detach()
        {
            if (_listBox == null)
                return;
            _listBox.PreviewMouseLeftButtonDown -= onMouseDown;
            _listBox.PreviewMouseMove -= onMouseMove;
            _listBox.Drop -= onDrop;
            _listBox = null;
        }

        private static object itemAt(ListBox listBox, DependencyObject source)
        {
            while (source != null && !(source is ListBoxItem))
                source = VisualTreeHelper.GetParent(source);
            return source == null ? null : listBox.ItemContainerGenerator.ItemFromContainer(source);
        }

        private void onMouseDown(object sender, MouseButtonEventArgs e)
        {
            _start = e.GetPosition(_listBox);
            _dragged = itemAt(_listBox, e.OriginalSource as DependencyObject);
        }

        private void onMouseMove(object sender, MouseEventArgs e)
        {
            if (_dragged == null || e.LeftButton != MouseButtonState.Pressed)
                return;
            Vector diff = e.GetPosition(_listBox) - _start;
            if (System.Math.Abs(diff.X) > SystemParameters.MinimumHorizontalDragDistance || System.Math.Abs(diff.Y) > SystemParameters.MinimumVerticalDragDistance)
            {
                object dragged = _dragged;
                _dragged = null;
                System.Windows.DragDrop.DoDragDrop(_listBox, new DataObject(typeof(object), dragged), DragDropEffects.Move);
            }
        }

        private void onDrop(object sender, DragEventArgs e)
        {
            object dragged = e.Data.GetData(typeof(object));
            object target = itemAt(_listBox, e.OriginalSource as DependencyObject);
            IList list = _listBox.ItemsSource as IList ?? _listBox.Items;
            if (dragged == null || target == null || dragged == target || list.IsReadOnly)
                return;
            int newIndex = list.IndexOf(target);
            list.Remove(dragged);
            list.Insert(newIndex, dragged);
        }
    }
}
