using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace QuabeNor.Extensions
{
    /// <summary>
    /// Refreshes bindings of named elements (011's chat view refreshes its date texts with it).
    /// </summary>
    public static class CBindingExtensions
    {
        /// <summary>
        /// Updates the target of the binding of property on every element of type T named name
        /// under parent (templated copies included), so that values the source does not notify
        /// (relative dates) are read again.
        /// </summary>
        public static void ForceUpdateBinding<T>(this DependencyObject element, DependencyObject parent, string name, DependencyProperty property) where T : FrameworkElement
        {
            if (parent == null)
                return;
            int count = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < count; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                if (child is T typed && typed.Name == name)
                {
                    BindingOperations.GetBindingExpressionBase(typed, property)?.UpdateTarget();
                }
                element.ForceUpdateBinding<T>(child, name, property);
            }
        }
    }
}
