/*
 * Generic message toaster built from a CNotificationGeneric. It takes its id and countdown from
 * the notification, labels its buttons, and reports the user's choice through the notification's
 * Action once CNotificationWindow raises Closed for this id. A button click records whether VALID
 * was chosen, collects a result from hosted INotificationMessage content, and closes. Because the
 * Action runs from the Closed handler, any close that raises Closed for this id triggers it.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using QuabeNor.Xaml;
using TWS_Localizing.Languages;
using ZenvoTec;
using ZenvoTec.Enums;
using DradeNix;
using DradeNix.Notifications;

namespace TWS_Notification
{
    public partial class NotificationMessage : NotificationControl
    {
        private CNotificationGeneric _notification;

        /// <summary>
        /// Defaults to false, so the Action receives false when no VALID button was clicked.
        /// </summary>
        private bool _action;
        private object _result;

        public override ENotificationType NotificationType => ENotificationType.Default;

        public override bool CanManualClose => this.Notification.CanManualClose;

        public CNotificationGeneric Notification
        {
            get
            {
                return _notification;
            }
            set
            {
                _notification = value;
                RaisePropertyChanged();
            }
        }

        public NotificationMessage(CNotificationGeneric notification) : base(notification.Id, notification.OpeningTime)
        {
            InitializeComponent();

            Notification = notification;
            Title = notification.Title;

            CNotificationWindow.Closed += onClosed;

            setButtonValue(notification.ValidButtonContent, btnValid, ContentProperty);
            setButtonValue(notification.ValidButtonContent, btnValid2, ContentProperty);
            setButtonValue(notification.CancelButtonContent, txtCancel, TextBlock.TextProperty);
        }

        private void setButtonValue(string contentName, FrameworkElement element, DependencyProperty dependencyProperty)
        {
            if (!string.IsNullOrWhiteSpace(contentName))
            {
                // Looks for a public property named contentName on the Language class. When one is
                // found, the element is bound to it through path (0) so the label follows that
                // property; otherwise contentName is shown as literal text. An empty or whitespace
                // name leaves the element as defined in XAML.
                PropertyInfo p = typeof(Language).GetProperty(contentName);

                if (p != null)
                {
                    var path = new System.Windows.PropertyPath("(0)", p);
                    var binding = new Binding
                    {
                        Path = path,
                        Mode = BindingMode.OneWay
                    };

                    element.SetBinding(dependencyProperty, binding);
                }
                else
                {
                    element.SetValue(dependencyProperty, contentName);
                }
            }
        }

        private void onClosed(object sender, NotificationEventArgs e)
        {
            if (e.NotificationId == Notification.Id)
            {
                CNotificationWindow.Closed -= onClosed;
                // The handler is removed first so it runs once. The Action gets _result when
                // hosted content supplied one, and otherwise the boxed _action flag.
                Notification.Action?.Invoke(_result ?? _action);
            }
        }

        private void myButton_Click(object sender, RoutedEventArgs e)
        {
            if (sender is QuabeNor.MyButton btn)
            {
                _action = btn.CommandParameter?.ToString() == "VALID";
            }

            if (_action)
            {
                // The first ContentControl found in the visual tree is taken as the host of the
                // message body.
                var test = XamlTools.FindVisualChild<ContentControl>(this);
                if (test.Content is INotificationMessage toaster)
                {
                    _result = toaster.GetNotificationResult();
                }
            }

            Close();
        }
    }
}
