/*
 * A RadioButton that serves as a tab item's content. The parameterized constructor stores an icon
 * style, text, notification count, margin and icon size, and OnApplyTemplate pushes them into the
 * template parts MyIconControlName, MyTextBlockName_Text and MyTextBlockName_Notification.
 * UpdateText and UpdateNotificationCount change the stored value and push it again. Values set
 * before the template exists are applied once OnApplyTemplate runs, and missing parts are skipped.
 */
using System.Windows;
using System.Windows.Controls;

namespace QuabeNor
{
    public class MyTabItemContent : RadioButton
    {
        public static readonly DependencyProperty UseIconInColorProperty =
            DependencyProperty.RegisterAttached("UseIconInColor", typeof(bool), typeof(MyTabItemContent),
                                                new PropertyMetadata(false, onUseIconInColorChanged));

        private Style _iconStyle;
        private string _text;
        private int _notificationCount;
        private bool _useIconInColor;

        /// <summary>
        /// Applied to the icon part, not to the RadioButton itself.
        /// </summary>
        public Thickness _itemMargin;
        public double _iconSize;

        private MyIconControl mic;

        private static void onUseIconInColorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        public MyTabItemContent()
        {
        }

        public MyTabItemContent(Style iconStyle, string text, int notificatinCount, Thickness itemMargin, double iconSize)
        {
            Loaded += loaded;

            _iconStyle = iconStyle;
            _text = text;
            _notificationCount = notificatinCount;
            _itemMargin = itemMargin;
            _iconSize = iconSize;

            // Zeroes the button's own spacing, leaving layout to the icon margin.
            Margin = new Thickness(0);
            Padding = new Thickness(0);
        }

        public void UpdateNotificationCount(int notificationCount)
        {
            _notificationCount = notificationCount;
            setNotification();
        }

        /// <summary>
        /// Null becomes an empty string; any other value uses ToString.
        /// </summary>
        public void UpdateText(object newValue)
        {
            if (newValue != null)
            {
                _text = newValue != null ? newValue.ToString() : null;
            }
            else
            {
                _text = string.Empty;
            }

            setText();
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            setstyle();
            setText();
            setNotification();
        }

        private void setNotification()
        {
            if (GetTemplateChild("MyTextBlockName_Notification") is MyTextBlock tb_NotificationCount)
            {
                tb_NotificationCount.Text = _notificationCount.ToString();
            }
        }

        private void setText()
        {
            if (GetTemplateChild("MyTextBlockName_Text") is MyTextBlock tb_Text)
            {
                tb_Text.Text = _text;
                if (_iconStyle != null)
                {
                    // With an icon present, the text sits 5 px below it.
                    tb_Text.Margin = new Thickness(0, 5, 0, 0);
                }
            }
        }

        public bool UseIconInColor
        {
            get => _useIconInColor;
            set => _useIconInColor = value;
        }

        /// <summary>
        /// The icon part is configured only when an icon style was supplied; the single size sets
        /// both width and height.
        /// </summary>
        private void setstyle()
        {
            if (_iconStyle != null)
            {
                mic = (MyIconControl)GetTemplateChild("MyIconControlName");
                if (mic != null)
                {
                    mic.Style = _iconStyle;
                    mic.Width = _iconSize;
                    mic.Height = _iconSize;
                    mic.Margin = _itemMargin;
                }
            }
        }

        private void loaded(object sender, RoutedEventArgs e)
        {
        }
    }
}
