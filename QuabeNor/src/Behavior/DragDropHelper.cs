/*
 * Attached boolean flag, false by default, with no change callback, so it only stores state for
 * other code or styles to read.
 */
using System.Windows;

namespace QuabeNor.Behavior
{
	public class DragDropHelper
	{
        public static readonly DependencyProperty IsDragOverProperty = DependencyProperty.RegisterAttached("IsDragOver", typeof(bool), typeof(DragDropHelper), new PropertyMetadata(false));
		public static void SetIsDragOver(DependencyObject element, bool value) { element.SetValue(IsDragOverProperty, value); }
		public static bool GetIsDragOver(DependencyObject element) { return (bool)element.GetValue(IsDragOverProperty); }
	}
}
