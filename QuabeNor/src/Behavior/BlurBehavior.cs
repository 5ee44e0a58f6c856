/*
 * Attached boolean property that blurs a FrameworkElement and halves its opacity when set to true,
 * and restores it when set back. The change handler does not touch the element directly: it queues
 * the visual update on the application dispatcher at Render priority, so the update runs after the
 * property change returns.
 */
using System;
using System.Windows;
using System.Windows.Media.Effects;
using System.Windows.Threading;

namespace QuabeNor.Behavior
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

		static void onBlurChanged(DependencyObject dobj, DependencyPropertyChangedEventArgs e)
		{
			FrameworkElement fe = dobj as FrameworkElement;
			if (fe != null)
			{
				Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action<FrameworkElement, DependencyPropertyChangedEventArgs>(setBlur), fe, e);
			}
		}
		private static void setBlur(FrameworkElement sender, DependencyPropertyChangedEventArgs e)
		{
			if (e.NewValue == e.OldValue)
				return;

			// A false value, or any value that is not a bool, takes the else branch, which removes
			// the effect and restores full opacity.
			if (e.NewValue is bool && (bool)e.NewValue)
			{
				BlurEffect blurEffect = new BlurEffect { Radius = 40 };
				sender.Effect = blurEffect;
				sender.Opacity = .5;
			}
			else
			{
				sender.Effect = null;
				sender.Opacity = 1;
			}
		}
	}
}
