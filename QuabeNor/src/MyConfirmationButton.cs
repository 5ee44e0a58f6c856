/*
 * A button that can ask for confirmation before acting. When ContentMessage is set, a click opens
 * a centred yes/no popup and the normal click runs only on a yes; without a message it clicks
 * straight away. IconStyle and TextButton only store values here, and a change to either redraws
 * the button.
 */
using System.Windows;
using System.Windows.Controls;
using QuabeNor.Theme;

namespace QuabeNor
{
    public class MyConfirmationButton : MyButton
    {
        /* Description des propriétés attachées */
        public static readonly DependencyProperty IconStyleProperty =
            DependencyProperty.RegisterAttached("IconStyle", typeof(Style), typeof(MyConfirmationButton), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty TextButtonProperty =
            DependencyProperty.RegisterAttached("TextButton", typeof(string), typeof(MyConfirmationButton), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));


        public static readonly DependencyProperty ContentMessageProperty =
            DependencyProperty.RegisterAttached("ContentMessage", typeof(string), typeof(MyConfirmationButton), new PropertyMetadata(null));

        public Style IconStyle
        {
            get => (Style)GetValue(IconStyleProperty);
            set => SetValue(IconStyleProperty, value);
        }

        public string TextButton
        {
            get => (string)GetValue(TextButtonProperty);
            set => SetValue(TextButtonProperty, value);
        }

        public string ContentMessage
        {
            get => (string)GetValue(ContentMessageProperty);
            set => SetValue(ContentMessageProperty, value);
        }

        public MyConfirmationButton()
        {
        }

        protected override void OnClick()
        {
            if (!string.IsNullOrEmpty(ContentMessage))
            {
                bool? isOk = Xaml.MyPopup.Open(ContentMessage, this, Xaml.MyPopup.EPopupAction.YesNo, Xaml.MyPopup.EPlacementPopup.CenterParent);
                // Only an explicit true continues; a no answer or a null result from the popup
                // cancels the click, so Command is not run.
                if(isOk == true)
                {
                    base.OnClick();
                }
            }
            else
            {
                // An empty or null ContentMessage means no confirmation is asked.
                base.OnClick();
            }
        }
    }
}
