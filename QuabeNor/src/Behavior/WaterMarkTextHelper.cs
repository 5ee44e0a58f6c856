/*
 * Tracks how much text a TextBox-like control or PasswordBox holds, so that a watermark can be
 * shown only while it is empty. Setting IsMonitoring to true subscribes to the control's text or
 * password change event. Every change writes the current length to the attached TextLength, which
 * in turn sets the private attached HasText flag. WatermarkText and FontSize are plain attached
 * values with defaults of an empty string and 12, and they are not read here.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Reflection;

namespace QuabeNor.Behavior
{
    public class WaterMarkTextHelper : DependencyObject
    {
        public static readonly DependencyProperty IsMonitoringProperty =
            DependencyProperty.RegisterAttached("IsMonitoring", typeof(bool),
            typeof(WaterMarkTextHelper), new UIPropertyMetadata(default(bool),
                onIsMonitoringChanged));


        public static readonly DependencyProperty WatermarkTextProperty =
            DependencyProperty.RegisterAttached("WatermarkText", typeof(string),
            typeof(WaterMarkTextHelper),
            new UIPropertyMetadata(string.Empty));



        public static readonly DependencyProperty FontSizeProperty =
            DependencyProperty.RegisterAttached("FontSize", typeof(int),
            typeof(WaterMarkTextHelper), new UIPropertyMetadata(12));


        public static readonly DependencyProperty TextLengthProperty =
            DependencyProperty.RegisterAttached("TextLength", typeof(int),
            typeof(WaterMarkTextHelper), new UIPropertyMetadata(0));

        public static bool GetIsMonitoring(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsMonitoringProperty);
        }

        public static void SetIsMonitoring(DependencyObject obj, bool value)
        {
            obj.SetValue(IsMonitoringProperty, value);
        }

        public static string GetWatermarkText(DependencyObject obj)
        {
            return (string)obj.GetValue(WatermarkTextProperty);
        }

        public static void SetWatermarkText(DependencyObject obj, string value)
        {
            obj.SetValue(WatermarkTextProperty, value);
        }

        public static int GetFontSize(DependencyObject obj)
        {
            return (int)obj.GetValue(FontSizeProperty);
        }

        public static void SetFontSize(DependencyObject obj, int value)
        {
            obj.SetValue(FontSizeProperty, value);
        }

        public static int GetTextLength(DependencyObject obj)
        {
            return (int)obj.GetValue(TextLengthProperty);
        }

        public static void SetTextLength(DependencyObject obj, int value)
        {
            obj.SetValue(TextLengthProperty, value);
            // HasText follows the length: 1 or more gives true and 0 gives false, so typing "abc"
            // gives 3 and true, and clearing the box gives 0 and false. Only calls through this
            // method update HasText.
            if (value >= 1)
            {
                obj.SetValue(HasTextProperty, true);
            }
            else
            {
                obj.SetValue(HasTextProperty, false);
            }
        }

        public bool HasText
        {
            get { return (bool)GetValue(HasTextProperty); }
            set { SetValue(HasTextProperty, value); }
        }


        /// <summary>
        /// Kept private, so only SetTextLength and the HasText instance property write it.
        /// </summary>
        private static readonly DependencyProperty HasTextProperty =
            DependencyProperty.RegisterAttached("HasText", typeof(bool), typeof(WaterMarkTextHelper),
                new FrameworkPropertyMetadata(false));


        static void onIsMonitoringChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is TextBoxBase textbox)
            {
                // The callback fires only when the value actually changes, so setting true twice
                // does not add the handler twice.
                if ((bool)e.NewValue)
                {
                    textbox.TextChanged += textChanged;
                }
                else
                {
                    textbox.TextChanged -= textChanged;
                }
                // Calling the handler right away with null arguments sets TextLength and HasText
                // for text already present, and refreshes them once more when monitoring is turned
                // off.
                textChanged(textbox, null);
            }
            else if (d is PasswordBox passwordbox)
            {
                if ((bool)e.NewValue)
                {
                    passwordbox.PasswordChanged += passwordChanged;
                }
                else
                {
                    passwordbox.PasswordChanged -= passwordChanged;
                }
                passwordChanged(passwordbox, null);
            }
        }

        static void textChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            TextBoxBase textbox = sender as TextBoxBase;
            if (textbox == null) { return; }
            // Text is read by reflection because TextBoxBase itself has no Text property; a
            // subtype without one, such as RichTextBox, leaves the length unchanged.
            PropertyInfo pi = textbox.GetType().GetProperty("Text");
            if (pi != null)
            {
                string boxText = pi.GetValue(textbox) as string;

                // A null Text counts as length 0.
                int textLength = (boxText == null) ? 0 : boxText.Length;
                SetTextLength(textbox, textLength);
            }
        }

        static void passwordChanged(object sender, RoutedEventArgs e)
        {
            PasswordBox passwordbox = sender as PasswordBox;
            if (passwordbox == null) { return; }
            // Only the password's length is stored, not the password itself.
            SetTextLength(passwordbox, passwordbox.Password.Length);
        }
    }
}
