/*
 * Code-behind for a rule editor whose save action is supplied through the CommandSave and
 * CommandSaveParameter properties. While loaded, it listens for language changes, which give the
 * seven day buttons one-letter captions, and for a duplicate-filter message, which opens a warning
 * popup under the filters grid. Loaded subscribes to both messages and Unloaded unsubscribes, so
 * the handlers run only while the control is in the visual tree.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using QuabeNor;
using QuabeNor.Base;
using QuabeNor.Xaml;
using TWS_Localizing.Languages;
using ZenvoTec.Messenger;

namespace TWS_Preferences.Components
{
    /// <summary>
    /// Logique d'interaction pour Pref_CreateOrEditRule.xaml
    /// </summary>
    public partial class Pref_CreateOrEditRule : UserControl
    {
        #region DependencyProperty

        public ICommand CommandSave
        {
            get { return (ICommand)GetValue(CommandSaveProperty); }
            set { SetValue(CommandSaveProperty, value); }
        }

        /// <summary>
        /// Runs when the confirmation button is clicked.
        /// </summary>
        public static readonly DependencyProperty CommandSaveProperty = DependencyProperty.RegisterAttached(nameof(CommandSave), typeof(ICommand), typeof(Pref_CreateOrEditRule));

        public object CommandSaveParameter
        {
            get { return GetValue(CommandSaveParameterProperty); }
            set { SetValue(CommandSaveParameterProperty, value); }
        }

        /// <summary>
        /// When null, the confirmation button's own CommandParameter is passed instead.
        /// </summary>
        public static readonly DependencyProperty CommandSaveParameterProperty = DependencyProperty.RegisterAttached(nameof(CommandSaveParameter), typeof(object), typeof(Pref_CreateOrEditRule));


        public Visibility ShowPresences
        {
            get { return (Visibility)GetValue(ShowPresencesProperty); }
            set { SetValue(ShowPresencesProperty, value); }
        }

        /// <summary>
        /// Defaults to Visible.
        /// </summary>
        public static readonly DependencyProperty ShowPresencesProperty = DependencyProperty.RegisterAttached(nameof(ShowPresences), typeof(Visibility), typeof(Pref_CreateOrEditRule), new PropertyMetadata(Visibility.Visible));


        #endregion DependencyProperty

        public Pref_CreateOrEditRule()
        {
            InitializeComponent();

            this.Loaded += Pref_CreateOrEditRule_Loaded;
            this.Unloaded += Pref_CreateOrEditRule_Unloaded;
        }

        /// <summary>
        /// The message argument is ignored. The popup's content comes from the popup behavior
        /// attached to gridFilters, its title is the localized "Warning" string, and the NaN values
        /// leave its size to the popup.
        /// </summary>
        private void onRuleFilterAlreadyExist(string obj)
        {
            MyPopup.Open(QuabeNor.Behavior.MyPopupBehavior.GetPopupContent(gridFilters), gridFilters, MyPopup.EPopupAction.SHOW_CLOSE, MyPopup.EPlacementPopup.BOTTOM, TWS_Localizing.LangHelper.GetString(nameof(TWS_Localizing.Languages.Language.Warning)), double.NaN, double.NaN, double.NaN, true);
        }

        /// <summary>
        /// Each caption is the first character of the localized day name, for example "Monday"
        /// becomes "M". The argument is ignored, so Loaded can call this with null.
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

        private void Pref_CreateOrEditRule_Unloaded(object sender, RoutedEventArgs e)
        {
            // Removes exactly the two handlers that Loaded registers.
            CMessengerManager.LANGUAGECHANGED.Unreceive(this, onLanguageChanged);
            CMessengerManager.RULE_FILTERALREADYEXIST.Unreceive(this, onRuleFilterAlreadyExist);
        }

        private void Pref_CreateOrEditRule_Loaded(object sender, RoutedEventArgs e)
        {
            // Subscribes on each load, since Unloaded drops the subscriptions. Sets the captions
            // for the current language, since no language message arrives before then.
            CMessengerManager.LANGUAGECHANGED.Receive(this, onLanguageChanged);
            CMessengerManager.RULE_FILTERALREADYEXIST.Receive(this, onRuleFilterAlreadyExist);
            onLanguageChanged(null);
        }

        private void MyConfirmationButton_Click(object sender, RoutedEventArgs e)
        {
            if(sender is MyConfirmationButton mcb)
            {
                // Nothing happens when no command is bound. CanExecute is not consulted before
                // Execute.
                CommandSave?.Execute(CommandSaveParameter ?? mcb.CommandParameter);
            }
        }
    }
}
