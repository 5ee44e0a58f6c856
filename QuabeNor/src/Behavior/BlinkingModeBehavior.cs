/*
 * Makes an element blink by animating its opacity. When Blinking is true, a storyboard repeating
 * forever sets opacity to 0 at the start of each cycle and back to 1 halfway through, with
 * Duration as the cycle length in seconds. When Blinking is false, the opacity animations are
 * removed. A change to either property reruns the same handler, so changing Duration while
 * blinking starts a new storyboard with the new length.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using TWS_Logger;

namespace QuabeNor.Behavior
{
    public class BlinkingModeBehavior : DependencyObject
    {
        #region Properties

        public static readonly DependencyProperty BlinkingProperty = DependencyProperty.RegisterAttached("Blinking", typeof(bool), typeof(BlinkingModeBehavior), new UIPropertyMetadata(false, onBlinkingChanged));
        /// <summary>
        /// The default of 1.0 gives half a second hidden and half a second shown per cycle.
        /// </summary>
        public static readonly DependencyProperty DurationProperty = DependencyProperty.RegisterAttached("Duration", typeof(double), typeof(BlinkingModeBehavior), new UIPropertyMetadata(1.0, onBlinkingChanged));

        public static double GetDuration(DependencyObject obj)
        {
            return (double)obj.GetValue(DurationProperty);
        }

        public static void SetDuration(DependencyObject obj, double value)
        {
            obj.SetValue(DurationProperty, value);
        }

        public static bool GetBlinking(DependencyObject obj)
        {
            return (bool)obj.GetValue(BlinkingProperty);

        }

        public static void SetBlinking(DependencyObject obj, bool value)
        {
            obj.SetValue(BlinkingProperty, value);
        }
        #endregion

        #region private methods

        private static void onBlinkingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            bool isBlinking = GetBlinking(d);
            double duration = GetDuration(d);

            if (isBlinking)
            {
                if (d is FrameworkElement fe)
                {
                    // Zero-length animations act as instant jumps, and each holds its value until
                    // the next one or the cycle restart. Example: Duration 2 hides the element
                    // from 0 to 1 s and shows it from 1 to 2 s.
                    DoubleAnimation visibilityAnimationNeon1 = new DoubleAnimation
                    {
                        To = 0,
                        Duration = new Duration(TimeSpan.FromSeconds(0))
                    };

                    DoubleAnimation visibilityAnimationNeon2 = new DoubleAnimation
                    {
                        To = 1,
                        Duration = new Duration(TimeSpan.FromSeconds(0)),
                        BeginTime = TimeSpan.FromSeconds((duration / 2))
                    };

                    Storyboard storyBoard = new Storyboard
                    {
                        Duration = TimeSpan.FromSeconds(duration),
                        RepeatBehavior = RepeatBehavior.Forever
                    };

                    Storyboard.SetTarget(visibilityAnimationNeon1, fe);
                    Storyboard.SetTargetProperty(visibilityAnimationNeon1, new PropertyPath(Control.OpacityProperty));
                    storyBoard.Children.Add(visibilityAnimationNeon1);

                    Storyboard.SetTarget(visibilityAnimationNeon2, fe);
                    Storyboard.SetTargetProperty(visibilityAnimationNeon2, new PropertyPath(Control.OpacityProperty));
                    storyBoard.Children.Add(visibilityAnimationNeon2);

                    // BeginStoryboard without a handoff argument replaces animations already
                    // running on Opacity, so a second call does not stack storyboards.
                    fe.BeginStoryboard(storyBoard);
                }
            }
            else if (d is FrameworkElement fe)
            {
                // Passing null removes all animations on Opacity, so the element returns to its
                // unanimated opacity.
                fe.BeginAnimation(Control.OpacityProperty, null);
            }
        }
        #endregion
    }
}
