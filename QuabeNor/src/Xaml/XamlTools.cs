using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using QuabeNor.Theme.Intefaces;

namespace QuabeNor.Xaml
{
    /// <summary>Visual-tree and resource helpers of the controls.</summary>
    public static class XamlTools
    {
        /// <summary>The application resource of that key, or default when absent or of another type.</summary>
        public static T GetResource<T>(string key)
        {
            object resource = Application.Current?.TryFindResource(key);
            return resource is T typed ? typed : default(T);
        }

        /// <summary>Every visual descendant of that type, depth first.</summary>
        public static IEnumerable<T> FindVisualChildren<T>(this DependencyObject parent) where T : DependencyObject
        {
            if (parent == null)
                yield break;
            int count = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < count; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                if (child is T typed)
                    yield return typed;
                foreach (T descendant in FindVisualChildren<T>(child))
                    yield return descendant;
            }
        }

        /// <summary>The first visual descendant of that type, depth first, or null.</summary>
        public static T FindVisualChild<T>(DependencyObject parent) where T : DependencyObject
        {
            foreach (T child in FindVisualChildren<T>(parent))
                return child;
            return null;
        }

        /// <summary>The first visual descendant of that type with that name (any name when null), or null.</summary>
        public static T FindChild<T>(DependencyObject parent, string childName) where T : DependencyObject
        {
            if (parent == null)
                return null;
            int count = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < count; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                if (child is T typed && (string.IsNullOrEmpty(childName) || (child is FrameworkElement fe && fe.Name == childName)))
                    return typed;
                T found = FindChild<T>(child, childName);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>Redraws every blending descendant of that type against its background.</summary>
        public static void UpdateBlending<T>(DependencyObject parent) where T : DependencyObject
        {
            foreach (T child in FindVisualChildren<T>(parent))
            {
                if (child is IBlending blending && blending.BlendingMode)
                    blending.Update();
            }
        }
    }
}
