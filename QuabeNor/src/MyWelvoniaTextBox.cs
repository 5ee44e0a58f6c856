/*
 * A text box with a floating prompt and an optional password mode. In password mode the template's
 * PasswordBox replaces the text host, and Text and Password are copied to each other whenever they
 * differ. Pressing the view button shows the plain text, and releasing it returns to the
 * PasswordBox. The prompt plays a select or unselect storyboard as focus and emptiness change, and
 * _storyBoardState keeps either from replaying while already in its state.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace QuabeNor
{
    public class MyWelvoniaTextBox : MyTextBox
    {
        public static readonly DependencyProperty IsEmptyProperty = DependencyProperty.RegisterAttached(nameof(IsEmpty), typeof(bool), typeof(MyWelvoniaTextBox),
                     new FrameworkPropertyMetadata(true,
                         FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public bool IsEmpty
        {
            get { return (bool)GetValue(IsEmptyProperty); }
            set { SetValue(IsEmptyProperty, value); }
        }

        public static readonly DependencyProperty IsPasswordProperty = DependencyProperty.RegisterAttached(nameof(IsPassword), typeof(bool), typeof(MyWelvoniaTextBox),
                     new FrameworkPropertyMetadata(false,
                         FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public bool IsPassword
        {
            get { return (bool)GetValue(IsPasswordProperty); }
            set { SetValue(IsPasswordProperty, value); }
        }

        public static readonly DependencyProperty PromptProperty = DependencyProperty.RegisterAttached(nameof(Prompt), typeof(string), typeof(MyWelvoniaTextBox),
                    new FrameworkPropertyMetadata(string.Empty,
                        FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public string Prompt
        {
            get { return (string)GetValue(PromptProperty); }
            set { SetValue(PromptProperty, value); }
        }

        public static readonly DependencyProperty CanShowPasswordProperty = DependencyProperty.RegisterAttached(nameof(CanShowPassword), typeof(bool), typeof(MyWelvoniaTextBox),
                   new PropertyMetadata(true, new PropertyChangedCallback(onCanShowPasswordChanged)));

        public bool CanShowPassword
        {
            get { return (bool)GetValue(CanShowPasswordProperty); }
            set { SetValue(CanShowPasswordProperty, value); }
        }

        ScrollViewer _contentHost;

        MyTextBlock _prompt;

        MyIconButton _view;

        PasswordBox _passwordBox;

        enum EStoryBoardState
        {
            SELECT,
            UNSELECT
        }

        /// <summary>
        /// Starts UNSELECT and is changed only by focusText, each time it plays a storyboard.
        /// </summary>
        EStoryBoardState _storyBoardState = EStoryBoardState.UNSELECT;

        Storyboard _storyboardSelect,
            _storyboardUnselect;

        public MyWelvoniaTextBox() : base ()
        {
            TextChanged += onTextChanged;
            IsKeyboardFocusedChanged += onIsKeyboardFocusedChanged;
            GotFocus += MyWelvoniaTextBox_GotFocus;
            IsEmpty = true;
        }

        /// <summary>
        /// The text host is hidden in password mode, so focus is passed on to the PasswordBox where
        /// typing happens.
        /// </summary>
        private void MyWelvoniaTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
           if (IsPassword)
            {
                _passwordBox?.Focus();
            }
        }

        /// <summary>
        /// Wired to both this box and the PasswordBox, so focus in either moves the prompt; any
        /// exception from focusText is swallowed.
        /// </summary>
        void onIsKeyboardFocusedChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            try
            {
                if (e.NewValue is bool b)
                {
                    focusText(b);
                }
            }
            catch (Exception ex)
            {

            }
        }

        void onTextChanged(object sender, TextChangedEventArgs e)
        {
            if (IsPassword)
            {
                // Copying only on a difference ends the back-and-forth with
                // _passwordBox_PasswordChanged, which writes Text back.
                if (_passwordBox != null && _passwordBox.Password != Text)
                {
                    _passwordBox.Password = Text;
                }
            }

            checkShowPassword();

            // focusText runs while IsEmpty still holds its old value. When text appears in an
            // empty box, for instance set by a binding without focus, IsEmpty is still true and
            // the prompt lifts. When text is cleared, IsEmpty is still false and nothing plays.
            if (IsEmpty != string.IsNullOrWhiteSpace(Text))
            {
                focusText(true);
            }

            IsEmpty = string.IsNullOrWhiteSpace(Text);
        }

        protected static void onCanShowPasswordChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((MyWelvoniaTextBox)d).checkShowPassword();
        }

        /// <summary>
        /// The view button shows only in password mode, with non-blank Text and CanShowPassword
        /// true.
        /// </summary>
        void checkShowPassword()
        {
            if (IsPassword && _view != null)
            {
                _view.Visibility = string.IsNullOrWhiteSpace(Text) ? Visibility.Collapsed : Visibility.Visible;

                if (!CanShowPassword)
                {
                    _view.Visibility = Visibility.Collapsed;
                }
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Any exception below, such as from a missing part, is swallowed and leaves the rest
            // of the setup undone.
            try
            {
                _contentHost = GetTemplateChild("PART_ContentHost") as ScrollViewer;
                _prompt = GetTemplateChild("PART_Prompt") as MyTextBlock;
                _passwordBox = GetTemplateChild("PART_PasswordHost") as PasswordBox;
                _view = GetTemplateChild("PART_View") as MyIconButton;
                // Both storyboards are looked up in resources in scope and stay null if not found.
                _storyboardSelect = TryFindResource("Storyboard1") as Storyboard;
                _storyboardUnselect = TryFindResource("Storyboard2") as Storyboard;

                if (IsPassword)
                {
                    _view.Visibility = Visibility.Collapsed;
                    _contentHost.Visibility = Visibility.Collapsed;
                    _passwordBox.PasswordChanged += _passwordBox_PasswordChanged;
                    _passwordBox.IsKeyboardFocusedChanged += onIsKeyboardFocusedChanged;
                    // Seeds the PasswordBox with any Text already set.
                    _passwordBox.Password = Text;
                    _view.PreviewMouseLeftButtonDown += _view_PreviewMouseLeftButtonDown;
                    _view.PreviewMouseLeftButtonUp += _view_PreviewMouseLeftButtonUp;
                }
                else
                {
                    _view.Visibility = Visibility.Collapsed;
                    _passwordBox.Visibility = Visibility.Collapsed;
                }

                // Text present before the template is applied sets the prompt to font size 11 and
                // a -35 top margin directly, without a storyboard, and _storyBoardState stays
                // UNSELECT.
                if (!string.IsNullOrWhiteSpace(Text))
                {
                    _prompt.FontSize = 11;
                    _prompt.Margin = new Thickness(0, -35, 10, 0);
                }
            }
            catch (Exception)
            {

            }
        }

        void _view_PreviewMouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            _passwordBox.Visibility = Visibility.Visible;
            _contentHost.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Holding the left button on the view icon shows the text host with the plain Text;
        /// releasing it brings the PasswordBox back.
        /// </summary>
        void _view_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            _passwordBox.Visibility = Visibility.Collapsed;
            _contentHost.Visibility = Visibility.Visible;
        }

        void _passwordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            if (Text != _passwordBox.Password)
            {
                Text = _passwordBox.Password;
            }
        }

        /// <summary>
        /// Plays select on focus and unselect on blur, but only while the box is empty and the
        /// state differs, so a filled box keeps its prompt where it is after losing focus.
        /// </summary>
        void focusText(bool bl)
        {
            if (_prompt != null)
            {
                if (bl == true && IsEmpty && _storyBoardState == EStoryBoardState.UNSELECT)
                {
                    _prompt.BeginStoryboard(_storyboardSelect);
                    _storyBoardState = EStoryBoardState.SELECT;
                }

                if (bl == false && IsEmpty && _storyBoardState == EStoryBoardState.SELECT)
                {
                    _prompt.BeginStoryboard(_storyboardUnselect);
                    _storyBoardState = EStoryBoardState.UNSELECT;
                }
            }
        }

        /// <summary>
        /// Setting Text to null runs onTextChanged, which only sets IsEmpty to true since IsEmpty
        /// was still false. focusText(false) then finds IsEmpty true and, if the state is SELECT,
        /// plays the unselect storyboard.
        /// </summary>
        public void Reset()
        {
            Text = null;
            focusText(false);
        }
    }
}
