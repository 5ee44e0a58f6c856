/*
 * An attached boolean that, while true, subscribes the element's Loaded handler. Each load then
 * resets the element's opacity to 0, animates it to 1 over one second, and sets IsLoading on its
 * data context when that property fits. Setting the value to false removes the handler, so later
 * loads leave the element alone.
 */
using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace QuabeNor.Behavior
{
    public class LoadingElementAnimationBehavior
    {
        /// <summary>
        /// Defaults to false, so no element is touched until the value is set true; the change
        /// callback does all the wiring.
        /// </summary>
        public static readonly DependencyProperty ActivateProperty = DependencyProperty.RegisterAttached("Activate", typeof(bool), typeof(LoadingElementAnimationBehavior), new UIPropertyMetadata(false, onLoadingChanged));

        public static bool GetActivate(DependencyObject obj)
        {
            return (bool)obj.GetValue(ActivateProperty);
        }

        public static void SetActivate(DependencyObject obj, bool value)
        {
            obj.SetValue(ActivateProperty, value);
        }

        private static void onLoadingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            FrameworkElement element = d as FrameworkElement;
            if (element != null)
            {
                if (e.NewValue is bool && (bool)e.NewValue)
                {
                    // Handler runs on every Loaded, so the element fades in again whenever it is
                    // re-added to the tree.
                    element.Loaded += element_Loaded;
                }
                else
                {
                    element.Loaded -= element_Loaded;
                }
            }
        }
        static void element_Loaded(object sender, RoutedEventArgs e)
        {
            FrameworkElement element = sender as FrameworkElement;
            if (element != null)
            {
				// The animation holds its end value of 1 after it finishes, so the local value of
				// 0 stays hidden underneath it.
				element.Opacity = 0;
				DoubleAnimation animation = new DoubleAnimation(0, 1, new Duration(TimeSpan.FromMilliseconds(1000)));
				element.BeginAnimation(FrameworkElement.OpacityProperty, animation);
				if (element.DataContext != null)
				{
					// Reflection sets IsLoading to true on any data context that has a public
					// writable bool property of that name.
					var isLoading = element.DataContext.GetType().GetProperty("IsLoading");
					// The type and public-setter checks mean a nullable, read-only or differently
					// typed IsLoading is skipped instead of making SetValue throw.
					if (isLoading != null && isLoading.PropertyType == typeof(bool) && isLoading.GetSetMethod() != null)
					{
						isLoading.SetValue(element.DataContext, true);

					}
				}
			}
		}
	}
}
