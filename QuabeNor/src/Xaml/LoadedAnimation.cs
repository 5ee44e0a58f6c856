/*
 * Attached properties that make an element grow from zero to its measured height when it loads.
 * Setting PlayAnimation to true subscribes a Loaded handler. That handler measures the element,
 * animates Height over Duration milliseconds, and then restores the element's own Height and
 * MinHeight.
 */
using System;
using System.Windows;
using System.Windows.Media.Animation;
using QuabeNor.Extensions;

namespace QuabeNor.Xaml {
	public static class LoadedAnimation {
		public static readonly DependencyProperty PlayAnimationProperty = DependencyProperty.RegisterAttached("PlayAnimation", typeof(bool), typeof(LoadedAnimation), new FrameworkPropertyMetadata(false, onLoaderPropertyChanged));
		/// <summary>
		/// Duration is in milliseconds, 100 by default.
		/// </summary>
		public static readonly DependencyProperty DurationProperty = DependencyProperty.RegisterAttached("Duration", typeof(double), typeof(LoadedAnimation), new FrameworkPropertyMetadata(100d));
		
		public static bool GetPlayAnimation(DependencyObject obj) { return (bool)obj.GetValue(PlayAnimationProperty); }
		public static void SetPlayAnimation(DependencyObject obj, bool value) { obj.SetValue(PlayAnimationProperty, value); }

		private static void onLoaderPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			FrameworkElement frameworkElement = d as FrameworkElement;

			if (frameworkElement == null) {
				return;
			}

			if(GetPlayAnimation(frameworkElement)) {
				hookChanges(frameworkElement);
			} else {
				unHookChanges(frameworkElement);
			}
		}

		public static double GetDuration(DependencyObject obj) { return (double)obj.GetValue(DurationProperty); }
		public static void SetDuration(DependencyObject obj, double value) { obj.SetValue(DurationProperty, value); }

		private static void unHookChanges(FrameworkElement frameworkElement) {
		}

		private static void hookChanges(FrameworkElement frameworkElement) {
			frameworkElement.Loaded += frameworkElement_Loaded;
		}

		private static void frameworkElement_Loaded(object sender, RoutedEventArgs e) {
			FrameworkElement frameworkElement = sender as FrameworkElement;
			if (frameworkElement != null) {
				frameworkElement.InitialiseMeasure();

				// Height may be NaN for an automatically sized element and is restored as is when
				// the animation ends. ActualHeight, taken after measuring, is the animation's end
				// value.
				var startingMinHeight = frameworkElement.Height;
				var endingHeight = frameworkElement.ActualHeight;
				var endingMinHeight = frameworkElement.MinHeight;
				if (endingMinHeight != double.NaN) {
					frameworkElement.MinHeight = 0;
				}

				// MinHeight was zeroed above so that a Height of 0 actually collapses the element
				// for the first frame.
				frameworkElement.Height = 0;

				DoubleAnimation heightAnimation = new DoubleAnimation {
					Duration = new Duration(TimeSpan.FromMilliseconds(GetDuration(frameworkElement)))
				};

				heightAnimation.Completed += (s, args) => {
					// An animation holds its last value after it completes, so it is removed
					// first; otherwise the Height and MinHeight set below would not show.
					frameworkElement.BeginAnimation(FrameworkElement.HeightProperty, null);
					frameworkElement.Height = startingMinHeight;
					frameworkElement.MinHeight = endingMinHeight;
				};

				heightAnimation.From = 0;
				heightAnimation.To = endingHeight;

				frameworkElement.BeginAnimation(FrameworkElement.HeightProperty, heightAnimation);
			}
		}
	}
}
