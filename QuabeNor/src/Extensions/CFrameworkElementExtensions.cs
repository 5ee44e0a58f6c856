using System.Windows;
using System.Windows.Media;

namespace QuabeNor.Extensions
{
    /// <summary>Placement and measure helpers on WPF elements.</summary>
    public static class CFrameworkElementExtensions
    {
        /// <summary>
        /// Where the element lies: on the screen (pixels) when relativeToScreen, else in its window.
        /// </summary>
        public static Rect GetAbsolutePlacement(this FrameworkElement element, bool relativeToScreen = false)
        {
            Point absolutePos = element.PointToScreen(new Point(0, 0));
            if (relativeToScreen)
            {
                return new Rect(absolutePos.X, absolutePos.Y, element.ActualWidth, element.ActualHeight);
            }
            Window window = Window.GetWindow(element);
            Point windowPos = window != null ? window.PointToScreen(new Point(0, 0)) : new Point(0, 0);
            return new Rect(absolutePos.X - windowPos.X, absolutePos.Y - windowPos.Y, element.ActualWidth, element.ActualHeight);
        }

        /// <summary>
        /// Measures and arranges the element at its desired size, so its Actual sizes are known
        /// before it is shown.
        /// </summary>
        public static void InitialiseMeasure(this FrameworkElement element)
        {
            element.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            element.Arrange(new Rect(element.DesiredSize));
            element.UpdateLayout();
        }

        /// <summary>
        /// Detaches child from parent (a panel's children, a content control's content, a decorator's
        /// child), so child can be given another logical parent.
        /// </summary>
        public static void RemoveChild(this FrameworkElement parent, UIElement child)
        {
            if (parent is System.Windows.Controls.Panel panel)
            {
                panel.Children.Remove(child);
            }
            else if (parent is System.Windows.Controls.ContentControl contentControl)
            {
                if (contentControl.Content == child)
                    contentControl.Content = null;
            }
            else if (parent is System.Windows.Controls.Decorator decorator)
            {
                if (decorator.Child == child)
                    decorator.Child = null;
            }
            else if (parent is System.Windows.Controls.ContentPresenter contentPresenter)
            {
                if (contentPresenter.Content == child)
                    contentPresenter.Content = null;
            }
        }
    }
}
