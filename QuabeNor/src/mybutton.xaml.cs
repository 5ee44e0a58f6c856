/*
 * Button that recolours its solid-colour foreground through BlendingManager when it loads, when
 * BindingForeground changes and when Update() is called. It can also ask for confirmation before
 * running an extra command. A click first runs the normal Button click, so Command and Click fire
 * regardless. Only then, when ConfirmationCommand is set, does a yes/no popup open, and
 * ConfirmationCommand runs with CommandParameter if the answer is yes.
 */
namespace QuabeNor
{

    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using QuabeNor.Theme;
    using QuabeNor.Theme.Intefaces;
    using QuabeNor.Xaml;

    public class MyButton : Button, IBlending
    {
        /// <summary>
        /// Defaults to true; when false, blending leaves Foreground untouched.
        /// </summary>
        public static readonly DependencyProperty BlendingModeProperty = DependencyProperty.RegisterAttached("BlendingMode",
                                typeof(bool), typeof(MyButton),
                           new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsRender));

        public bool BlendingMode
        {
            get { return (bool)GetValue(BlendingModeProperty); }
            set { SetValue(BlendingModeProperty, value); }
        }

        /// <summary>
        /// Setting this copies the brush into Foreground and blends it at once. A Foreground set
        /// directly is only blended on the next load or Update().
        /// </summary>
        public static readonly DependencyProperty BindingForegroundProperty = DependencyProperty.RegisterAttached("BindingForeground",
                                                typeof(Brush), typeof(MyButton), new PropertyMetadata(onForegroundChanged));
        public Brush BindingForeground
        {
            get => (Brush)GetValue(BindingForegroundProperty);
            set => SetValue(BindingForegroundProperty, value);
        }

        public static readonly DependencyProperty ConfirmationCommandProperty = DependencyProperty.RegisterAttached("ConfirmationCommand", typeof(ICommand), typeof(MyButton));
        public ICommand ConfirmationCommand { get => (ICommand)GetValue(ConfirmationCommandProperty); set => SetValue(ConfirmationCommandProperty, value); }

        public static readonly DependencyProperty ConfirmationContentProperty = DependencyProperty.RegisterAttached("ConfirmationContent", typeof(object), typeof(MyButton));
        public object ConfirmationContent { get => GetValue(ConfirmationContentProperty); set => SetValue(ConfirmationContentProperty, value); }

        public static readonly DependencyProperty IconStyleProperty = DependencyProperty.Register("IconStyle",
            typeof(Style), typeof(MyButton),
            new PropertyMetadata(null));
        public Style IconStyle
        {
            get { return (Style)GetValue(IconStyleProperty); }
            set { SetValue(IconStyleProperty, value); }
        }

        public MyButton()
        {
            Loaded += onLoaded;
        }

        private void onLoaded(object sender, RoutedEventArgs e)
        {
            blending();
        }

        protected override void OnClick()
        {
            // Runs before the confirmation, so the regular Command never waits for the popup.
            base.OnClick();

            if (ConfirmationCommand != null)
            {
                // Shows ConfirmationContent, or an uppercased localized are-you-sure text when
                // that is null, below this button; .Value reads the popup's nullable answer.
                if (MyPopup.Open(ConfirmationContent ?? TWS_Localizing.Languages.Language.AreYouSure.ToUpper(),
                                 this, MyPopup.EPopupAction.YesNo, MyPopup.EPlacementPopup.BottomParent, TWS_Localizing.Languages.Language.Warning).Value)
                {
                    ConfirmationCommand.Execute(CommandParameter);
                }
            }
        }

        public void Update()
        {
            blending();
        }

        public void Update(Color backgroundColor)
        {
        }

        private static void onForegroundChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is MyButton button)
            {
                button.Foreground = (Brush)e.NewValue;
                button.blending();
            }
        }

        /// <summary>
        /// Takes the current Foreground, which after an earlier call is already a blended brush,
        /// and replaces it with BlendingManager's result for this button. Gradient and other
        /// non-solid brushes are left as they are.
        /// </summary>
        private void blending()
        {
            if (Foreground is SolidColorBrush && BlendingMode)
            {
                var color = ((SolidColorBrush)Foreground).Color;
                Foreground = BlendingManager.Blending(color, this);
            }
        }
    }
}
