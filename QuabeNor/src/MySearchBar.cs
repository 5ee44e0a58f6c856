/*
 * A WPF search box that also places calls. OnApplyTemplate pulls named parts from the control
 * template and wires their events, while dependency properties carry the search text, the call
 * commands and the transfer/divert flags. When the mouse enters, a numeric clipboard string is
 * shown as the watermark, and the call button dials it if nothing is typed. Clicking the clean
 * button clears it and blocks the clipboard for four seconds. onChangeCallAction recomputes
 * IsNumber, CanTransfer and CanDivert. updateAdvancedSearch switches the watermark, icon style and
 * tooltip between normal and advanced mode, and runs again on template apply, reload, clipboard
 * clear and language change.
 */
using GalaSoft.MvvmLight.Command;
using Sharpnado.Tasks;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using QuabeNor.Behavior;
using QuabeNor.Xaml;
using TWS_Localizing;
using TWS_Localizing.Languages;
using TWS_Logger;
using ZenvoTec.Extensions;
using ZenvoTec.Messenger;
using DaldaLia.ViewModels.Main;
using Clipboard = System.Windows.Clipboard;

namespace QuabeNor
{
    public class MySearchBar:Control, INotifyPropertyChanged
    {
        #region members
        /// <summary>
        /// Backs IsNumber. It is set by onChangeCallAction from the search text and to true on
        /// mouse enter when the clipboard holds a number. Return triggers CommandMakeCall only
        /// while it is true.
        /// </summary>
        private bool _isNumber;
        private RelayCommand _commandCleanSearch;
        private MyTextBox _myTextBox;
        private MyIconButton _myButtonSearch;
        private MyIconButton _myButtonBis;
        private bool _canTransfer;
        private bool _canDivert;
        private MyIconButton _myButtonMakeCall;
        private MyIconButton _myCleanButton;
        /// <summary>
        /// Numeric clipboard text captured on mouse enter and shown as the watermark. It is used as
        /// the phone number when SearchValue is blank, and set to empty by clearFromClipboard.
        /// </summary>
        private string _textFromClipboard;
        private MyIconControl _myIconSearch;
        private MyHyperlinkButton _myHyperlinkButton;
        /// <summary>
        /// Set to false after the clean button hides a clipboard number, so the next mouse enter
        /// does not show that text again. resetClipboardAsync sets it back to true after four
        /// seconds.
        /// </summary>
        private bool _canUseClipboard = true;
        /// <summary>
        /// Set on Unloaded so Loaded knows to subscribe again. The first Loaded after construction
        /// skips that step because the constructor has already subscribed.
        /// </summary>
        private bool _isUnloaded;
        #endregion
        #region properties
        public static readonly DependencyProperty SearchProperty = DependencyProperty.RegisterAttached("Search",
           typeof(CSearch), typeof(MySearchBar), new PropertyMetadata(default(CSearch)));
        public static readonly DependencyProperty SearchValueProperty = DependencyProperty.RegisterAttached("SearchValue",
           typeof(string), typeof(MySearchBar), new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty SearchingProperty = DependencyProperty.RegisterAttached("Searching",
           typeof(bool), typeof(MySearchBar), new PropertyMetadata(false));
        /// <summary>
        /// Transfer and Divert both run onChangeCallAction on change, so CanTransfer and CanDivert
        /// follow these flags as well as the text.
        /// </summary>
        public static readonly DependencyProperty TransferProperty = DependencyProperty.RegisterAttached("Transfer",
        typeof(bool), typeof(MySearchBar), new PropertyMetadata(false, onCallAction));
        public static readonly DependencyProperty DivertProperty = DependencyProperty.RegisterAttached("Divert",
        typeof(bool), typeof(MySearchBar), new PropertyMetadata(false, onCallAction));
        public static readonly DependencyProperty CommandMakeCallProperty = DependencyProperty.RegisterAttached("CommandMakeCall",
            typeof(ICommand), typeof(MySearchBar));
        public static readonly DependencyProperty CommandTransferProperty = DependencyProperty.RegisterAttached("CommandTransfer",
            typeof(ICommand), typeof(MySearchBar));
        public static readonly DependencyProperty CommandDivertProperty = DependencyProperty.RegisterAttached("CommandDivert",
           typeof(ICommand), typeof(MySearchBar));
        /// <summary>
        /// A change refreshes the watermark and icon through updateAdvancedSearch. Two-way binding
        /// by default pushes the button's toggles back to the source.
        /// </summary>
        public static readonly DependencyProperty IsAdvancedSearchProperty = DependencyProperty.RegisterAttached("IsAdvancedSearch",
            typeof(bool), typeof(MySearchBar), new FrameworkPropertyMetadata((false), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, onUpdateAdvancedearch));

        /// <summary>
        /// Defaults to true and gates the clipboard offer, the bis button and all three call flags.
        /// It has no change callback, so the flags only update on the next text, Transfer or Divert
        /// change.
        /// </summary>
        public static readonly DependencyProperty CanMakeCallProperty = DependencyProperty.RegisterAttached("CanMakeCall",
            typeof(bool), typeof(MySearchBar), new FrameworkPropertyMetadata((true)));
        public static readonly DependencyProperty IsFocusedProperty = DependencyProperty.RegisterAttached("IsFocused",
           typeof(bool), typeof(MySearchBar));

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Forwards the static property callback to the instance that owns the changed property.
        /// </summary>
        private static void onCallAction(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var searchBar = d as MySearchBar;
            searchBar.onChangeCallAction();
        }

        private static void onUpdateAdvancedearch(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var searchBar = d as MySearchBar;
            searchBar.updateAdvancedSearch();
        }
        public CSearch Search { get { return (CSearch)GetValue(SearchProperty); } set { SetValue(SearchProperty, value); } }
        public string SearchValue { get { return (string)GetValue(SearchValueProperty); } set { SetValue(SearchValueProperty, value); } }
        public bool Searching { get { return (bool)GetValue(SearchingProperty); } set { SetValue(SearchingProperty, value); } }
        public bool Transfer { get { return (bool)GetValue(TransferProperty); } set { SetValue(TransferProperty, value); } }
        public bool Divert { get { return (bool)GetValue(DivertProperty); } set { SetValue(DivertProperty, value); } }
        public ICommand CommandMakeCall { get { return (ICommand)GetValue(CommandMakeCallProperty); } set { SetValue(CommandMakeCallProperty, value); } }
        public bool CanMakeCall { get { return (bool)GetValue(CanMakeCallProperty); } set { SetValue(CanMakeCallProperty, value); } }
        public ICommand CommandTransfer { get { return (ICommand)GetValue(CommandTransferProperty); } set { SetValue(CommandTransferProperty, value); } }
        public ICommand CommandDivert { get { return (ICommand)GetValue(CommandDivertProperty); } set { SetValue(CommandDivertProperty, value); } }
        public bool IsAdvancedSearch { get { return (bool)GetValue(IsAdvancedSearchProperty); } set { SetValue(IsAdvancedSearchProperty, value); } }
        public bool IsNumber { get { return _isNumber; } set { _isNumber = value; notifyPropertyChanged(); } }
        public bool IsFocused { get { return (bool)GetValue(IsFocusedProperty); } set { SetValue(IsFocusedProperty, value); } }
        /// <summary>
        /// Created once and cached. It clears the text and refocuses the inner box, so it needs the
        /// template applied. Unlike the clean button, it leaves the clipboard state as it is.
        /// </summary>
        public RelayCommand CommandCleanSearch
        {
            get
            {
                return _commandCleanSearch ?? (_commandCleanSearch = new RelayCommand(() =>
                {
                    SearchValue = null;
                    _myTextBox.Focus();
                }));
            }
        }
        /// <summary>
        /// Returns a new command on each read; each run toggles advanced mode through
        /// onAdvandcedSearchChanged.
        /// </summary>
        public RelayCommand CommandActiveAdvancedSearch
        {
            get
            {
                return new RelayCommand(onAdvandcedSearchChanged);
            }
        }
        /// <summary>
        /// Plain properties raising PropertyChanged, because they are computed in
        /// onChangeCallAction rather than bound from outside.
        /// </summary>
        public bool CanTransfer { get { return _canTransfer; } set { _canTransfer = value; notifyPropertyChanged(); } }
        [Browsable(false)]
        public bool CanDivert { get { return _canDivert; } set { _canDivert = value; notifyPropertyChanged(); } }

        #endregion
        #region ctor
        /// <summary>
        /// The subscriptions made here are removed by Unloaded and made again by Loaded only after
        /// an unload, so each pair stays balanced over repeated load cycles.
        /// </summary>
        public MySearchBar():base()
        {
            this.KeyUp += onKeyUp;
            this.Unloaded += MySearchBar_Unloaded;
            this.Loaded += MySearchBar_Loaded;
            CMessengerManager.LANGUAGECHANGED.Receive(this, onLanguageChanged);
        }

        private void MySearchBar_Unloaded(object sender, RoutedEventArgs e)
        {
            this.KeyUp-=onKeyUp;
            CMessengerManager.LANGUAGECHANGED.Unreceive(this,onLanguageChanged);
            _isUnloaded = true;
        }

        private void MySearchBar_Loaded(object sender, RoutedEventArgs e)
        {
            if (_isUnloaded)
            {
                _isUnloaded = false;
                this.KeyUp += onKeyUp;
                CMessengerManager.LANGUAGECHANGED.Receive(this, onLanguageChanged);
                updateAdvancedSearch();
            }
        }
        /// <summary>
        /// Passes focus to the inner text box. The null check covers focus that arrives before the
        /// template is applied.
        /// </summary>
        protected override void OnGotFocus(RoutedEventArgs e)
        {
            base.OnGotFocus(e);
            _myTextBox?.Focus();
        }
        /// <summary>
        /// The template must supply parts named myTextBox, myButtonSearch, BisButton and
        /// CleanButton. A missing one yields null, and the next member access on it throws.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            //subscription
            MouseEnter += mySearchBar_MouseEnter;
            MouseLeave += mySearchBar_MouseLeave;
            //get template elements
            _myTextBox = (MyTextBox)this.GetTemplateChild("myTextBox");
            _myTextBox.TextChanged += _myTextBox_TextChanged;
            _myTextBox.IsKeyboardFocusedChanged += _myTextBox_IsKeyboardFocusedChanged;
            _myButtonSearch = (MyIconButton)this.GetTemplateChild("myButtonSearch");
            // The search button is enabled only when the behavior grants advanced search on this
            // control.
            _myButtonSearch.IsEnabled = AuthorizationsBehavior.GetAuthorizedAdvancedSearch(this);
            _myButtonBis= (MyIconButton)this.GetTemplateChild("BisButton");
            _myButtonBis.Click += _myButtonBis_Click; ;
            _myButtonMakeCall = (MyIconButton)this.GetTemplateChild("myButtonMakeCall");
            _myButtonMakeCall.Click += _myButtonMakeCall_Click;
            _myCleanButton = (MyIconButton)this.GetTemplateChild("CleanButton");
            _myCleanButton.Click += _myCleanButton_Click;
            _myIconSearch = (MyIconControl)this.GetTemplateChild("myIconSearch");
            _myHyperlinkButton= (MyHyperlinkButton)this.GetTemplateChild("myLinkSelectDirs");
            // Runs once the parts exist, since earlier calls found _myTextBox null and did
            // nothing. An unauthorized control is then forced out of advanced mode.
            updateAdvancedSearch();
            if (!AuthorizationsBehavior.GetAuthorizedAdvancedSearch(this))
            {
                IsAdvancedSearch=false;
            }
            // Subscribes only if Search is already set when the template is applied.
            if (Search != null)
            {
                Search.PropertyChanged += search_PropertyChanged;
            }
        }

        #endregion
        #region event handling

        private void search_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            return;
        }
        /// <summary>
        /// If a clipboard number was on show, the clipboard is blocked before clearFromClipboard
        /// empties it. The four-second reset timer starts in either case.
        /// </summary>
        private void _myCleanButton_Click(object sender, RoutedEventArgs e)
        {
            SearchValue = null;
           _myTextBox.Focus();
            _myCleanButton.Visibility = Visibility.Collapsed;
            if (!string.IsNullOrWhiteSpace(_textFromClipboard)) { _canUseClipboard = false; }
            clearFromClipboard();
            resetClipboard();
        }

        /// <summary>
        /// Permet d'éviter le recoller ce qui a été copié.
        /// </summary>
        private void resetClipboard()
        {
            // Starts the delay without awaiting it, so the click handler returns at once.
            TaskMonitor.Create(resetClipboardAsync);
        }

        private async Task resetClipboardAsync()
        {
           // Example: clean clicked at 0 s; a hover at 2 s does not read the clipboard, and a
           // hover at 5 s does.
           await Task.Delay(4000);
            _canUseClipboard = true;
        }

        private void _myButtonMakeCall_Click(object sender, RoutedEventArgs e)
        {
            // Example: SearchValue is blank and the clipboard offered "0612345678", so that number
            // is executed. If both are empty, an empty string is passed.
            string phoneNumber = string.IsNullOrWhiteSpace(SearchValue)? _textFromClipboard: SearchValue;
            CommandMakeCall?.Execute(phoneNumber);
        }
        private void _myButtonBis_Click(object sender, RoutedEventArgs e)
        {
            // Needs Search to be set. The bis button is only made visible when Search?.BisNumber
            // is not blank.
            CommandMakeCall?.Execute(Search.BisNumber);
        }
        /// <summary>
        /// Drops the clipboard offer and hides the clean button only if no text is typed; the bis
        /// button is always hidden.
        /// </summary>
        private void mySearchBar_MouseLeave(object sender, MouseEventArgs e)
        {
            clearFromClipboard();
            if(string.IsNullOrWhiteSpace(SearchValue))
                _myCleanButton.Visibility= Visibility.Collapsed;       
            _myButtonBis.Visibility= Visibility.Collapsed;
        }

        /// <summary>
        /// updateAdvancedSearch overwrites the clipboard watermark with the normal one.
        /// onChangeCallAction recomputes IsNumber from SearchValue, undoing the true set on mouse
        /// enter.
        /// </summary>
        private void clearFromClipboard()
        {
            _textFromClipboard=string.Empty;
            updateAdvancedSearch();
            onChangeCallAction();
        }

        private void mySearchBar_MouseEnter(object sender, MouseEventArgs e)
        {
            try
            {
                if (CanMakeCall&&_canUseClipboard)
                {
                    // Clipboard access can throw. Any exception is logged by the catch below, and
                    // the remaining hover updates are skipped.
                    var clipboardString = Clipboard.GetText();
                    if (clipboardString.IsNumber())
                    {
                        IsNumber= true;
                        // The assignment both stores the clipboard text and shows it as the
                        // watermark.
                        WaterMarkTextHelper.SetWatermarkText(_myTextBox,_textFromClipboard=clipboardString);
                    }
                }
                if (!string.IsNullOrWhiteSpace(SearchValue)||!string.IsNullOrWhiteSpace(_textFromClipboard))
                {
                    _myCleanButton.Visibility = Visibility.Visible;
                }
                if(!string.IsNullOrWhiteSpace(Search?.BisNumber)&&CanMakeCall)
                {
                    _myButtonBis.Visibility = Visibility.Visible;
                    _myButtonBis.ToolTip = TWS_Localizing.Languages.Language.CallNumber+ " " + Search.BisNumber;
                }


            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }    
        }

        private void _myTextBox_IsKeyboardFocusedChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Mirrors the inner text box's keyboard focus, not the control's own, into IsFocused.
            IsFocused = (bool)e.NewValue;          
        }
        private void _myTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            var text = (sender as MyTextBox).Text;
            // Visibility follows SearchValue rather than the local text read above.
            if (string.IsNullOrWhiteSpace(SearchValue))
            {
                _myCleanButton.Visibility = Visibility.Collapsed;
            }
            else
            {
                _myCleanButton.Visibility = Visibility.Visible;
            }
            onChangeCallAction();
        }
        private void onKeyUp(object sender, KeyEventArgs e)
        {
            // Passes null, unlike the call button, which passes the typed or clipboard number.
            if (e.Key == Key.Return && IsNumber)
            {
                CommandMakeCall?.Execute(null);
            }
        }
        #endregion
        #region methods
        private void notifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private void onChangeCallAction()
        {
            // IsNumber is computed first because the next two lines read it. All three require
            // CanMakeCall.
            IsNumber =SearchValue.ContainsNumber(2)&& CanMakeCall;
            CanTransfer = IsNumber&& Transfer&&CanMakeCall;
            CanDivert = IsNumber  && Divert && CanMakeCall;
        }
        private void onAdvandcedSearchChanged()
        {
            // Unauthorized controls are forced to false instead of toggling.
            if (!AuthorizationsBehavior.GetAuthorizedAdvancedSearch(this))
            {
                IsAdvancedSearch = false;
                return;
            }

            IsAdvancedSearch = !IsAdvancedSearch;
        }
        private void updateAdvancedSearch()
        {
            if(_myTextBox!=null)
            {
                Style iconStyle = null;

                // Both the flag and authorization are required, so an unauthorized control shows
                // normal mode even while IsAdvancedSearch is true.
                if (IsAdvancedSearch && AuthorizationsBehavior.GetAuthorizedAdvancedSearch(this))
                {
                    WaterMarkTextHelper.SetWatermarkText(_myTextBox, LangHelper.GetString("AdvancedSearch"));
                    iconStyle = XamlTools.GetResource<Style>("IconStyle.LoupeActivated");
                   _myButtonSearch.ToolTip= LangHelper.GetString("DisableAdvancedSearch");

                }
                else
                {
                    var text = TWS_Localizing.Languages.Language.Search;
                    WaterMarkTextHelper.SetWatermarkText(_myTextBox, text);
                    iconStyle = XamlTools.GetResource<Style>("IconStyle.Loupe");
                    _myButtonSearch.ToolTip= LangHelper.GetString("EnableAdvancedSearch");           
                }
                // Called after the watermark text is set so the box picks up the new text.
                _myTextBox.AdaptWatermark();
                // The icon part is checked for null separately; a missing icon only skips the
                // style change.
                if(_myIconSearch!=null)
                {
                    _myIconSearch.Style = iconStyle;
                }
            }
        }

        /// <summary>
        /// Reruns updateAdvancedSearch so the watermark and tooltips use the new language's
        /// strings; the message argument is unused.
        /// </summary>
        private void onLanguageChanged(string obj)
        {
            updateAdvancedSearch();
        }

        #endregion
    }
}
