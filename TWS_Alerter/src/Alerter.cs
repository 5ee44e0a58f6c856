/*
 * Builds the visible content of an alerter notification. The constructor binds the given
 * information as data context and, only when the current user's TWS_ALT authorization is set, adds
 * panels: one per contact from cloned copies when there are several contacts, or one from the
 * original otherwise. Each panel comes from AlerterBuilder, may get a background brush, and is
 * appended to AlerterPanelRoot. Descendants implementing IBlending are updated at once, then again
 * about 100 ms after the panel's Loaded event, on the UI thread.
 */
using GalaSoft.MvvmLight.Ioc;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using ZenvoTec;
using ZenvoTec.Interfaces;
using DaldaLia.ViewModels.Conversation;
using QuabeNor.Theme.Intefaces;
using QuabeNor.Xaml;
using DaldaLia;

namespace TWS_Alerter
{
    /// <summary>
    /// Interaction logic for Alerter.xaml
    /// </summary>
    public partial class Alerter : UserControl
    {
        /// <summary>
        /// Holds the original information, even when the panels show per-contact copies.
        /// </summary>
        public CAlerterInformation AlerterInformation { get; set; }
        public Alerter(CAlerterInformation alerterInformation)
        {
            this.InitializeComponent();
            this.DataContext = alerterInformation;
            this.AlerterInformation = alerterInformation;

            // Without this authorization no panel is added to AlerterPanelRoot.
            if (ViewModelLocator.CurrentUser.Authorizations.TWS_ALT)
            {
                // Splitting needs more than one contact: three contacts give three panels, while
                // one contact, an empty array or null gives one panel from the original object.
                if (alerterInformation.Contacts != null && alerterInformation.Contacts.Length > 1)
                {
                    foreach (CContactExt contact in alerterInformation.Contacts)
                    {
                        // Each copy has Contacts cleared and Speaker and Contact set to one
                        // contact, so its panel shows that contact alone.
                        CAlerterInformation newcopy = (CAlerterInformation)alerterInformation.Clone();
                        newcopy.Speaker = contact;
                        newcopy.Contacts = null;
                        newcopy.Contact = contact;

                        this.addAlerterInformation(newcopy);
                    }
                }
                else
                {
                    this.addAlerterInformation(alerterInformation);
                }
            }
        }

        private void addAlerterInformation(CAlerterInformation alerterInformation)
        {
            Grid backgroundRoot = AlerterBuilder.BuildAlerterPanel(alerterInformation);

            if (!string.IsNullOrWhiteSpace(alerterInformation.BackgroundColor))
            {
                var bc = new System.Windows.Media.BrushConverter();
                // The string must be one BrushConverter accepts, such as a hex or named color;
                // otherwise the conversion throws and construction fails.
                var brush = (System.Windows.Media.SolidColorBrush)(bc.ConvertFromString(alerterInformation.BackgroundColor));
                backgroundRoot.Background = brush;
            }

            // Subscribed before the panel is added, so the handler is attached when it enters the
            // tree.
            backgroundRoot.Loaded += this.alerter_Loaded;
            this.AlerterPanelRoot.Children.Add(backgroundRoot);

            // First pass runs straight after adding, before the panel has loaded; the delayed pass
            // in alerter_Loaded repeats it.
            var children = backgroundRoot.FindVisualChildren<FrameworkElement>();
            foreach (var child in children)
            {
                if (child is IBlending blending)
                {
                    blending.Update();
                }
            }
        }

        private void alerter_Loaded(object sender, RoutedEventArgs e)
        {
            // ContinueWith runs off the UI thread, so the update is marshalled back through the
            // dispatcher helper.
            Task.Delay(100).ContinueWith((Task t) => SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUi(() =>
            {
                if (sender is Grid grid)
                {
                    // Unsubscribing makes later Loaded events of the same grid skip the delayed
                    // update.
                    grid.Loaded -= this.alerter_Loaded;

                    var children = grid.FindVisualChildren<FrameworkElement>();
                    foreach (var child in children)
                    {
                        if (child is IBlending blending)
                        {
                            blending.Update();
                        }
                    }
                }
            }));
        }
    }
}
