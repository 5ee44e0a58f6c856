/*
 * Attached bool property that blurs any FrameworkElement it is set on: a radius-40 blur plus half
 * opacity when true, and no effect with full opacity when false. The change callback does not
 * touch the element directly but queues the work on the application dispatcher at Render priority.
 */
using System.Windows;
using System.Windows.Media.Effects;
using System.Windows.Threading;

namespace BelteVel.StatsHelpers
{
    public static class BlurBehavior
    {
        public static readonly DependencyProperty BlurProperty = DependencyProperty.RegisterAttached("Blur", typeof(bool), typeof(BlurBehavior), new PropertyMetadata(onBlurChanged));

        public static bool GetBlur(DependencyObject dobj)
        {
            return (bool)dobj.GetValue(BlurProperty);
        }

        public static void SetBlur(DependencyObject dobj, bool value)
        {
            dobj.SetValue(BlurProperty, value);
        }

        private static void onBlurChanged(DependencyObject dobj, DependencyPropertyChangedEventArgs e)
        {
            FrameworkElement element = dobj as FrameworkElement;
            if (element != null)
            {
                // The work is queued rather than applied inline, so the effect lands on a later
                // dispatcher pass; objects that are not FrameworkElement are ignored.
                System.Windows.Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Render, new System.Action<FrameworkElement, DependencyPropertyChangedEventArgs>(setBlur), element, e);
            }
        }

        private static void setBlur(FrameworkElement sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue == e.OldValue) return;

            if (e.NewValue is bool && (bool)e.NewValue)
            {
                BlurEffect blurEffect = new BlurEffect { Radius = 40 };
                sender.Effect = blurEffect;
                sender.Opacity = 0.5;
            }
            else
            {
                // Clearing both values undoes everything the true branch set.
                sender.Effect = null;
                sender.Opacity = 1;
            }
        }
    }

}
