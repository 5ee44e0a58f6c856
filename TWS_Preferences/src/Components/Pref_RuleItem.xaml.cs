/*
 * A rule item control that exposes delete and activate commands as dependency properties. It
 * labels seven day buttons with the first letter of each localized day name. While loaded, it
 * listens for language-change messages and refreshes the labels on load and on each change; it
 * stops listening when unloaded.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using QuabeNor;
using TWS_Localizing.Languages;
using ZenvoTec;
using ZenvoTec.Messenger;

namespace TWS_Preferences.Components
{
    /// <summary>
    /// Logique d'interaction pour Pref_RuleItem.xaml
    /// </summary>
    public partial class Pref_RuleItem : UserControl
    {
        /// <summary>
        /// Registered with RegisterAttached, yet read and written through these instance wrappers
        /// like an ordinary dependency property, so bindings on the control itself work.
        /// </summary>
        public ICommand CommandDelete
        {
            get { return (ICommand)GetValue(CommandDeleteProperty); }
            set { SetValue(CommandDeleteProperty, value); }
        }
        public static readonly DependencyProperty CommandDeleteProperty = DependencyProperty.RegisterAttached(nameof(CommandDelete), typeof(ICommand), typeof(Pref_RuleItem));

        public ICommand CommandActivateRule
        {
            get { return (ICommand)GetValue(CommandActivateRuleProperty); }
            set { SetValue(CommandActivateRuleProperty, value); }
        }
        public static readonly DependencyProperty CommandActivateRuleProperty = DependencyProperty.RegisterAttached(nameof(CommandActivateRule), typeof(ICommand), typeof(Pref_RuleItem));

        public Pref_RuleItem()
        {
            InitializeComponent();

            this.Loaded += Pref_RuleItem_Loaded;
            this.Unloaded += Pref_RuleItem_Unloaded;

        }

        /// <summary>
        /// Unsubscribing stops the messenger from calling back into a control that is no longer
        /// shown; Loaded subscribes again if the control is shown again.
        /// </summary>
        private void Pref_RuleItem_Unloaded(object sender, RoutedEventArgs e)
        {
            CMessengerManager.LANGUAGECHANGED.Unreceive(this, onLanguageChanged);
        }

        /// <summary>
        /// The message argument is ignored, which lets the Loaded handler call this with null.
        /// Substring(0, 1) keeps one letter, "M" for "Monday", so each localized name must be
        /// non-empty.
        /// </summary>
        private void onLanguageChanged(string obj)
        {
            MondayButton.Content = TWS_Localizing.Languages.Language.Monday.Substring(0, 1);
            ThursdayButton.Content = TWS_Localizing.Languages.Language.Thursday.Substring(0, 1);
            WednesdayButton.Content = TWS_Localizing.Languages.Language.Wednesday.Substring(0, 1);
            TuesdayButton.Content = TWS_Localizing.Languages.Language.Tuesday.Substring(0, 1);
            FridayButton.Content = TWS_Localizing.Languages.Language.Friday.Substring(0, 1);
            SaturdayButton.Content = TWS_Localizing.Languages.Language.Saturday.Substring(0, 1);
            SundayButton.Content = TWS_Localizing.Languages.Language.Sunday.Substring(0, 1);
        }

        private void Pref_RuleItem_Loaded(object sender, RoutedEventArgs e)
        {
            // Subscribes on each load, since Unloaded drops the subscription. Sets the initials for
            // the current language when shown, since the messenger only reports later changes.
            CMessengerManager.LANGUAGECHANGED.Receive(this, onLanguageChanged);
            onLanguageChanged(null);
        }
    }
}
