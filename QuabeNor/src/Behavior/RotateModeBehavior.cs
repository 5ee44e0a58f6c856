/*
 * An attached bool that spins an element about its centre for as long as it is true. Turning it on
 * builds a 5-second, endlessly repeating storyboard that drives a RotateTransform angle from 0 to
 * 360. The storyboard is kept in a private attached property so that a later change can stop it.
 * Turning it off removes that storyboard and resets the transform.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Animation;
using QuabeNor.Xaml;

namespace QuabeNor.Behavior
{
    public class RotateModeBehavior : DependencyObject
    {
        public static readonly DependencyProperty RotateProperty =
      DependencyProperty.RegisterAttached(
          "Rotate",
          typeof(bool),
          typeof(RotateModeBehavior),
          new UIPropertyMetadata(false, onBlinkingChanged));

        /// <summary>
        /// Per-element storage for the running storyboard; it is private, so only this class starts
        /// or stops it.
        /// </summary>
        private static readonly DependencyProperty RotateStoryboardProperty =
      DependencyProperty.RegisterAttached(
          "RotateStoryboard",
          typeof(Storyboard),
          typeof(RotateModeBehavior));

        public static bool GetRotate(DependencyObject obj)
        {
            return (bool)obj.GetValue(RotateProperty);
        }

        public static void SetRotate(DependencyObject obj, bool value)
        {
            obj.SetValue(RotateProperty, value);
        }

        #region EVENTS
        private static void onBlinkingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            bool value = GetRotate(d);
            // Elements that are not FrameworkElements are ignored.
            if (d is FrameworkElement button)
            {
                if (value)
                {
                    Storyboard storyboard = new Storyboard();
                    storyboard.Duration = new Duration(TimeSpan.FromSeconds(5));
                    storyboard.RepeatBehavior = RepeatBehavior.Forever;
                    DoubleAnimation imgMove = new DoubleAnimation
                    {
                        From = 0d,
                        To = 360,
                        Duration = storyboard.Duration
                    };
                    Storyboard.SetTarget(imgMove, button);
                    Storyboard.SetTargetProperty(imgMove,
                      new PropertyPath("(UIElement.RenderTransform).(RotateTransform.Angle)"));
                    storyboard.Children.Add(imgMove);

                    // The property path only resolves when RenderTransform is a RotateTransform,
                    // and the origin of 0.5, 0.5 makes it spin around its centre.
                    button.RenderTransform = new RotateTransform();
                    button.RenderTransformOrigin = new Point(0.5, 0.5);
                    (button.GetValue(RotateStoryboardProperty) as Storyboard)?.Remove(button);
                    button.SetValue(RotateStoryboardProperty, storyboard);
                    // The last argument makes the storyboard controllable, which Remove needs in
                    // order to stop it later.
                    button.BeginStoryboard(storyboard, HandoffBehavior.SnapshotAndReplace, true);
                }
                else
                {
                    (button.GetValue(RotateStoryboardProperty) as Storyboard)?.Remove(button);
                    button.ClearValue(RotateStoryboardProperty);
                    // A fresh transform leaves the element unrotated after the animation is
                    // removed.
                    button.RenderTransform = new RotateTransform();
                }
            }
        }
        #endregion
    }
}
