/*
 * Attached properties that slide a target element open or shut by animating its Width or Height.
 * Setting ElementName on a Button, MyIconButton, ToggleButton, MyHyperlinkButton or MyListBox
 * hooks that control's click, check or selection events. Each handler finds the target by name and
 * passes it to play. BindingElement skips the name lookup and animates the element that carries
 * it, choosing open or close from the bound value. play always reads EndWidth, Duration and
 * AnimationDirection from the source element, so those are set on the trigger control, not on the
 * target.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using QuabeNor.Xaml;

namespace QuabeNor.Behavior
{
    public class OpenSlideElementBehavior
    {
        #region CONSTANTS
        /// <summary>
        /// OPEN animates the target from 0 up to EndWidth; CLOSE animates it from its current
        /// actual size down to 0.
        /// </summary>
        public enum EAction
        {
            OPEN, CLOSE
        }

        /// <summary>
        /// LEFT and RIGHT both animate Width, and TOP and BOTTOM both animate Height; the specific
        /// side changes nothing else in play.
        /// </summary>
        public enum EAnimationDirection
        {
            LEFT, TOP, RIGHT, BOTTOM
        }

        /// <summary>
        /// The target's name; setting it on a supported control is what subscribes that control's
        /// events.
        /// </summary>
        public static readonly DependencyProperty ElementNameProperty =
       DependencyProperty.RegisterAttached(
           "ElementName",
           typeof(string),
           typeof(OpenSlideElementBehavior),
           new UIPropertyMetadata(null, onElementNameChanged));

        /// <summary>
        /// Final size of an open animation, used as a height when the direction is TOP or BOTTOM.
        /// </summary>
        public static readonly DependencyProperty EndWidthProperty =
      DependencyProperty.RegisterAttached(
          "EndWidth",
          typeof(double),
          typeof(OpenSlideElementBehavior),
          new UIPropertyMetadata(300.0));

        /// <summary>
        /// Animation length in milliseconds, so the default 500.0 gives half a second.
        /// </summary>
        public static readonly DependencyProperty DurationProperty =
      DependencyProperty.RegisterAttached(
          "Duration",
          typeof(double),
          typeof(OpenSlideElementBehavior),
          new UIPropertyMetadata(500.0));

        public static readonly DependencyProperty ActionProperty =
     DependencyProperty.RegisterAttached(
         "Action",
         typeof(EAction),
         typeof(OpenSlideElementBehavior),
         new UIPropertyMetadata(EAction.OPEN));

        public static readonly DependencyProperty AnimationDirectionProperty =
     DependencyProperty.RegisterAttached(
         "AnimationDirection",
         typeof(EAnimationDirection),
         typeof(OpenSlideElementBehavior),
         new UIPropertyMetadata(EAnimationDirection.LEFT));

        /// <summary>
        /// Binds two-way by default; every change of value triggers an animation of the element
        /// that carries the property.
        /// </summary>
        public static readonly DependencyProperty BindingElementPropery =
    DependencyProperty.RegisterAttached(
        "BindingElement",
        typeof(Object),
        typeof(OpenSlideElementBehavior),
        new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, new PropertyChangedCallback(onBindingElementChanged)));

        public static string GetElementName(DependencyObject obj)
        {
            return (string)obj.GetValue(ElementNameProperty);
        }

        public static void SetElementName(DependencyObject obj, string value)
        {
            obj.SetValue(ElementNameProperty, value);
        }

        public static double GetEndWidth(DependencyObject obj)
        {
            return (double)obj.GetValue(EndWidthProperty);
        }

        public static void SetEndWidth(DependencyObject obj, double value)
        {
            obj.SetValue(EndWidthProperty, value);
        }

        public static double GetDuration(DependencyObject obj)
        {
            return (double)obj.GetValue(DurationProperty);
        }

        public static void SetDuration(DependencyObject obj, double value)
        {
            obj.SetValue(DurationProperty, value);
        }

        public static EAction GetAction(DependencyObject obj)
        {
            return (EAction)obj.GetValue(ActionProperty);
        }

        public static void SetAction(DependencyObject obj, EAction value)
        {
            obj.SetValue(ActionProperty, value);
        }

        public static EAnimationDirection GetAnimationDirection(DependencyObject obj)
        {
            return (EAnimationDirection)obj.GetValue(AnimationDirectionProperty);
        }

        public static void SetAnimationDirection(DependencyObject obj, EAnimationDirection value)
        {
            obj.SetValue(AnimationDirectionProperty, value);
        }

        public static object GetBindingElement(DependencyObject obj)
        {
            return obj.GetValue(BindingElementPropery);
        }

        public static void SetBindingElement(DependencyObject obj, object value)
        {
            obj.SetValue(BindingElementPropery, value);
        }
        #endregion

        #region EVENTS
        private static void onBindingElementChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The value is read back from d rather than taken from e.NewValue. For example, 0 or
            // null closes, 3 opens, and any other non-null value of another type also opens.
            var value = GetBindingElement(d);
            if (value is int intValue)
            {
                if (intValue == 0)
                {
                    play(d, d, EAction.CLOSE);
                }
                else
                {
                    play(d, d, EAction.OPEN);
                }
            }
            else if (value is null)
            {
                play(d, d, EAction.CLOSE);
            }
            else
            {
                play(d, d, EAction.OPEN);
            }
        }

        /// <summary>
        /// The handler is chosen by the runtime type of d; any other element type gets no
        /// subscription, and the property then has no effect.
        /// </summary>
        private static void onElementNameChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is Button button)
            {
                button.Click += button_Click;
            }
            else if (d is MyIconButton iconButton)
            {
                iconButton.Click += button_Click;
            }
            else if (d is ToggleButton toggleButton)
            {
                toggleButton.Checked += toggleButton_Checked;
                toggleButton.Unchecked += toggleButton_Unchecked;
            }
            else if (d is MyHyperlinkButton hyperlinkButton)
            {
                hyperlinkButton.Click += button_Click;
            }
            else if (d is MyListBox listBox)
            {
                listBox.SelectionChanged += ListBox_SelectionChanged;
            }
        }
        #endregion

        #region HELPERS
        /// <summary>
        /// Unlike the toggle handlers, this one uses the Action property, so every selection change
        /// repeats the same action.
        /// </summary>
        private static void ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender is MyListBox listBox)
            {
                string elementName = GetElementName(listBox);
                var element = findElementByName(listBox, elementName);
                var action = GetAction(listBox);
                play(listBox, element, action);
            }
        }

        /// <summary>
        /// A ToggleButton ignores Action: checking always opens and unchecking always closes.
        /// </summary>
        private static void toggleButton_Unchecked(object sender, RoutedEventArgs e)
        {
            if (sender is ToggleButton button)
            {
                string elementName = GetElementName(button);
                var element = findElementByName(button, elementName);
                play(button, element, EAction.CLOSE);
            }
        }

        private static void toggleButton_Checked(object sender, RoutedEventArgs e)
        {
            if (sender is ToggleButton button)
            {
                string elementName = GetElementName(button);
                var element = findElementByName(button, elementName);
                play(button, element, EAction.OPEN);
            }
        }

        /// <summary>
        /// Also serves MyIconButton and MyHyperlinkButton, so it accepts any ButtonBase sender.
        /// </summary>
        private static void button_Click(object sender, RoutedEventArgs e)
        {
            if (sender is ButtonBase button)
            {
                string elementName = GetElementName(button);
                var element = findElementByName(button, elementName);
                var action = GetAction(button);
                play(button, element, action);
            }
        }

        /// <summary>
        /// Can return null when neither lookup finds the name; play then does nothing.
        /// </summary>
        private static object findElementByName(FrameworkElement frameworkElement, string elementName)
        {
            object element = frameworkElement.FindName(elementName);
            // Fall back to searching the window's visual tree
            if (element == null)
            {
                element = XamlTools.FindChild<DependencyObject>(Window.GetWindow(frameworkElement), elementName);
            }
            return element;
        }

        /// <summary>
        /// d supplies the settings and element is what moves; a null element or one that is not a
        /// FrameworkElement makes the call a no-op.
        /// </summary>
        private static void play(DependencyObject d, object element, EAction action)
        {
            if (element is FrameworkElement panel)
            {
                CubicEase ease = new CubicEase();
                ease.EasingMode = EasingMode.EaseOut;
                double width = GetEndWidth(d);
                var direction = GetAnimationDirection(d);

                // These early returns skip an animation when the element already appears to be at
                // the requested end. For example, with EndWidth 300 and ActualWidth 300, OPEN
                // returns at once. The vertical case compares against Height and not ActualHeight.
                if (direction == EAnimationDirection.TOP || direction == EAnimationDirection.BOTTOM)
                {
                    if (action == EAction.OPEN && width == panel.Height)
                        return;
                    if (action == EAction.CLOSE && panel.Height == 0)
                        return;
                }
                else
                {
                    if (action == EAction.OPEN && width == panel.ActualWidth)
                        return;
                    if (action == EAction.CLOSE && panel.ActualWidth == 0)
                        return;
                }
                // Set up for OPEN, which always starts at 0 rather than the current size. With
                // defaults, a panel grows from 0 to 300 over 500 ms with a cubic ease-out.
                DoubleAnimation animation = new DoubleAnimation(0, width, new Duration(TimeSpan.FromMilliseconds(GetDuration(d)))) { EasingFunction = ease };

                // CLOSE starts from the rendered size, so a half-open panel shrinks smoothly from
                // where it is to 0.
                if (action == EAction.CLOSE)
                {
                    if (direction == EAnimationDirection.TOP || direction == EAnimationDirection.BOTTOM)
                        animation.From = panel.ActualHeight;
                    else
                        animation.From = panel.ActualWidth;
                    animation.To = 0;
                }

                // BeginAnimation replaces any animation still running on that property, so a
                // reversal mid-slide takes over at once.
                if (direction == EAnimationDirection.TOP || direction == EAnimationDirection.BOTTOM)
                    panel.BeginAnimation(FrameworkElement.HeightProperty, animation);
                else
                    panel.BeginAnimation(FrameworkElement.WidthProperty, animation);


            }
        }
        #endregion
    }
}
