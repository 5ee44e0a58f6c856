/*
 * Collects an old, new and confirmed password in a templated control and hands the new one to
 * Command. OnApplyTemplate must run first: it looks up the template parts, subscribes all three
 * boxes to passwordsChanged and runs it once, so the save button is enabled only while both checks
 * pass. Either button then clears the boxes and closes the hosting window, with only save
 * executing Command, on the text passed through _cryptage when Crypted is true.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace QuabeNor
{
    public class MyPasswordChange : Control
    {
        TWS_Security.CCryptage _cryptage;

        MyWelvoniaTextBox _oldPasswordBox,
            _newPasswordBox,
            _confirmPasswordBox;

        MyIconControl _errorOldPassword,
            _errorNewPassword;

        MyButton _btnSave,
            _btnCancel;

        public static readonly DependencyProperty CommandProperty =
       DependencyProperty.RegisterAttached(nameof(Command), typeof(ICommand), typeof(MyPasswordChange),
              new FrameworkPropertyMetadata(null));

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public static readonly DependencyProperty OldPasswordProperty =
       DependencyProperty.RegisterAttached(nameof(OldPassword), typeof(string), typeof(MyPasswordChange),
              new FrameworkPropertyMetadata(null));

        public string OldPassword
        {
            get { return (string)GetValue(OldPasswordProperty); }
            set { SetValue(OldPasswordProperty, value); }
        }

        public static readonly DependencyProperty CryptedProperty =
           DependencyProperty.RegisterAttached(nameof(Crypted), typeof(bool), typeof(MyPasswordChange),
                  new FrameworkPropertyMetadata(true));

        public bool Crypted
        {
            get { return (bool)GetValue(CryptedProperty); }
            set { SetValue(CryptedProperty, value); }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Created when the template is applied; the same instance transforms both the typed
            // old password for comparison and the new password on save.
            _cryptage = new TWS_Security.CCryptage(TWS_Security.SKey.__KEY__AUTHENTICATION__);

            _oldPasswordBox = GetTemplateChild("OldPassword") as MyWelvoniaTextBox;
            _newPasswordBox = GetTemplateChild("NewPassword") as MyWelvoniaTextBox;
            _confirmPasswordBox = GetTemplateChild("ConfirmPass") as MyWelvoniaTextBox;

            _errorOldPassword = GetTemplateChild("errorOldPassword") as MyIconControl;
            _errorNewPassword = GetTemplateChild("errorNewPassword") as MyIconControl;

            _btnSave = GetTemplateChild("btnSave") as MyButton;
            _btnCancel = GetTemplateChild("btnCancel") as MyButton;

            // Every part must be in the template: a missing one leaves its field null, and the
            // first use of it throws.
            _oldPasswordBox.TextChanged += onTextChanged;
            _newPasswordBox.TextChanged += onTextChanged;
            _confirmPasswordBox.TextChanged += onTextChanged;

            _btnSave.Click += _onClick;
            _btnCancel.Click += _onClick;

            passwordsChanged();
        }

        void _onClick(object sender, RoutedEventArgs e)
        {
            if (sender == _btnSave)
            {
                // Command receives the new password as typed, or the EncrypterChaine result when
                // Crypted is true; nothing else is passed.
                Command?.Execute(Crypted == true ? _cryptage.EncrypterChaine(_newPasswordBox.Text) : _newPasswordBox.Text);
            }

            _oldPasswordBox.Reset();
            _newPasswordBox.Reset();
            _confirmPasswordBox.Reset();

            // The control must sit in a Window, which is closed after both save and cancel.
            Window pw = Window.GetWindow(this);
            pw.Close();
        }

        void onTextChanged(object sender, TextChangedEventArgs e)
        {
            passwordsChanged();
        }

        void passwordsChanged()
        {
            string oldPasseword = OldPassword;

            string oldText = _oldPasswordBox.Text;
            string newText = _newPasswordBox.Text;
            string confirTest = _confirmPasswordBox.Text;

            // With OldPassword null or blank there is nothing to verify and the check passes.
            // Otherwise the typed old password, transformed as on save when Crypted is true, must
            // equal OldPassword exactly, so OldPassword has to hold the already transformed form.
            bool oldPasswordCheck = string.IsNullOrWhiteSpace(oldPasseword) || oldPasseword == (Crypted == true ? _cryptage.EncrypterChaine(_oldPasswordBox.Text) : _oldPasswordBox.Text);
            bool newPasswordCheck = newText == confirTest && !string.IsNullOrWhiteSpace(confirTest);

            _btnSave.IsEnabled = newPasswordCheck && oldPasswordCheck;

            // An error shows only for a failed check on a non-blank box: new "abc" with an empty
            // confirmation keeps the new-password error hidden though save stays disabled, while
            // confirmation "ab" shows it.
            _errorOldPassword.Visibility = oldPasswordCheck ? Visibility.Hidden : string.IsNullOrWhiteSpace(oldText) ? Visibility.Hidden : Visibility.Visible;
            _errorNewPassword.Visibility = newPasswordCheck ? Visibility.Hidden : string.IsNullOrWhiteSpace(confirTest) ? Visibility.Hidden : Visibility.Visible;
        }
    }
}
