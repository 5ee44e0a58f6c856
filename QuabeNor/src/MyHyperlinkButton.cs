/*
 * A hyperlink-style button that either passes NavigateUri to Process.Start or, when a Command is
 * bound or no URI is set, behaves like an ordinary button. In both cases it then raises
 * OnFinishActionEvent, unless an exception was logged first. Its template must supply a
 * MyTextBlock named TruncatedTextBlock, which receives ellipsis trimming and takes part in colour
 * blending through Update. IsDoubleClick switches the first mouse gesture binding between single
 * and double left click, and a right click can open a small popup that copies RightClickCopyText
 * to the clipboard.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using QuabeNor.Theme;
using QuabeNor.Theme.Intefaces;
using TWS_Localizing;
using TWS_Logger;

namespace QuabeNor
{
    public class MyHyperlinkButton : ButtonBase, IBlending
    {
        /* Description de proriété de dépendance */
        static MyHyperlinkButton()
        {
            // Makes the default theme style for this type apply; the instance constructor sets the
            // same key again.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(MyHyperlinkButton), new FrameworkPropertyMetadata(typeof(MyHyperlinkButton)));
        }

        public static readonly DependencyProperty NavigateUriProperty = DependencyProperty.Register(
            "NavigateUri", typeof(Uri), typeof(MyHyperlinkButton), null);

        public static readonly DependencyProperty TargetNameProperty = DependencyProperty.Register(
            "TargetName", typeof(string), typeof(MyHyperlinkButton), null);

        public static readonly DependencyProperty ContentStyleProperty = DependencyProperty.Register(
            "ContentStyle", typeof(Style), typeof(MyHyperlinkButton), null);

        public static readonly DependencyProperty BlendingModeProperty =
            DependencyProperty.RegisterAttached("BlendingMode", typeof(bool), typeof(MyHyperlinkButton), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty TextProperty =
            DependencyProperty.RegisterAttached("Text", typeof(string), typeof(MyHyperlinkButton), new PropertyMetadata(null));

        public static readonly DependencyProperty SearchTextProperty =
            DependencyProperty.RegisterAttached("SearchText", typeof(string), typeof(MyHyperlinkButton), new PropertyMetadata(null));

        public static readonly DependencyProperty TextWrappingProperty =
            DependencyProperty.RegisterAttached("TextWrapping", typeof(TextWrapping), typeof(MyHyperlinkButton), new PropertyMetadata(TextWrapping.NoWrap));

        public static readonly DependencyProperty TextTrimmingProperty =
            DependencyProperty.RegisterAttached("TextTrimming", typeof(TextTrimming), typeof(MyHyperlinkButton), new PropertyMetadata(TextTrimming.None));

        /// <summary>
        /// Defaults to true, meaning double click; the callback re-applies the gesture whenever the
        /// value changes.
        /// </summary>
        public static readonly DependencyProperty IsDoubleClickProperty =
            DependencyProperty.RegisterAttached("IsDoubleClick", typeof(bool), typeof(MyHyperlinkButton), new PropertyMetadata(true, updateDoubleClick));

        public static readonly DependencyProperty RightClickCopyTextProperty =
            DependencyProperty.RegisterAttached("RightClickCopyText", typeof(string), typeof(MyHyperlinkButton), new PropertyMetadata(null));

        public static readonly DependencyProperty ShowArrowProperty =
           DependencyProperty.RegisterAttached("ShowArrow", typeof(bool), typeof(MyHyperlinkButton), new PropertyMetadata(false));

        /// <summary>
        /// Assigned in OnApplyTemplate and null until then, which is why Update checks it.
        /// </summary>
        private MyTextBlock _myTextBlock;

        public event EventHandler OnFinishActionEvent;

        public bool BlendingMode
        {
            get => (bool)GetValue(BlendingModeProperty);
            set => SetValue(BlendingModeProperty, value);
        }

        [System.ComponentModel.TypeConverter(typeof(UriTypeConverter))]
        public Uri NavigateUri
        {
            get => GetValue(NavigateUriProperty) as Uri;
            set => SetValue(NavigateUriProperty, value);
        }

        public string TargetName
        {
            get => GetValue(TargetNameProperty) as string;
            set => SetValue(TargetNameProperty, value);
        }

        public Style ContentStyle
        {
            get => GetValue(ContentStyleProperty) as Style;
            set => SetValue(ContentStyleProperty, value);
        }

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public string RightClickCopyText
        {
            get => (string)GetValue(RightClickCopyTextProperty);
            set => SetValue(RightClickCopyTextProperty, value);
        }

        public string SearchText
        {
            get => (string)GetValue(SearchTextProperty);
            set => SetValue(SearchTextProperty, value);
        }

        public TextWrapping TextWrapping
        {
            get => (TextWrapping)GetValue(TextWrappingProperty);
            set => SetValue(TextWrappingProperty, value);
        }

        public TextTrimming TextTrimming
        {
            get => (TextTrimming)GetValue(TextTrimmingProperty);
            set => SetValue(TextTrimmingProperty, value);
        }

        public bool IsDoubleClick
        {
            get => (bool)GetValue(IsDoubleClickProperty);
            set => SetValue(IsDoubleClickProperty, value);
        }

        private static void updateDoubleClick(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((MyHyperlinkButton)d).setMouseGesture();
        }

        public bool ShowArrow
        {
            get => (bool)GetValue(ShowArrowProperty);
            set => SetValue(ShowArrowProperty, value);
        }

        public MyHyperlinkButton()
        {
            DefaultStyleKey = typeof(MyHyperlinkButton);
        }

        protected override void OnClick()
        {
            try
            {
                // A bound Command takes priority over NavigateUri: with both set, only the base
                // click runs and the URI is not opened.
                if (NavigateUri != null && Command == null)
                {
                    // A URI that is not well formed is skipped without notice, yet
                    // OnFinishActionEvent below is still raised.
                    if (NavigateUri.IsWellFormedOriginalString())
                    {
                        string uri = null;

                        // A value that CTools.IsValidEmail accepts gets a mailto: prefix so the
                        // mail handler opens it; anything else is started as it stands.
                        if (RaldaNo.CTools.IsValidEmail(NavigateUri.ToString()))
                        {
                            uri = "mailto:" + NavigateUri.ToString();
                        }
                        else
                        {
                            uri = NavigateUri.ToString();
                        }

                        Process.Start(uri);
                    }
                }
                else
                {
                    base.OnClick();
                }

                // Not reached when Process.Start or the base click throws; the exception is only
                // logged.
                OnFinishActionEvent?.Invoke(this, new EventArgs());
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The template must contain a MyTextBlock with this name: a missing part makes the
            // next line throw, and a part of another type makes the cast throw. The alignment is
            // copied once here, so later changes to HorizontalContentAlignment do not reach the
            // text block.
            _myTextBlock = (MyTextBlock)GetTemplateChild("TruncatedTextBlock");
            _myTextBlock.TextTrimming = TextTrimming.CharacterEllipsis;
            _myTextBlock.HorizontalAlignment = HorizontalContentAlignment;

            // Also runs here because the IsDoubleClick callback fires only on a change, so a
            // button that keeps the default true gets its double-click gesture from this call.
            setMouseGesture();
        }

        private void setMouseGesture()
        {
            // Only the first input binding is adjusted, and only when its gesture is a
            // MouseGesture; other bindings and key gestures are left as they are.
            if (InputBindings.Count > 0)
            {
                MouseGesture mouseGesture = InputBindings[0].Gesture as MouseGesture;
                if (mouseGesture != null)
                {
                    if (IsDoubleClick)
                    {
                        mouseGesture.MouseAction = MouseAction.LeftDoubleClick;
                    }
                    else
                    {
                        mouseGesture.MouseAction = MouseAction.LeftClick;
                    }
                }
            }
        }

        public void Update()
        {
            // Before the template is applied, or with BlendingMode off, nothing is blended.
            if (_myTextBlock != null && BlendingMode)
            {
                _myTextBlock.Update();
            }
        }

        public void Update(Color backgroundColor)
        {
        }

        protected override void OnMouseRightButtonUp(MouseButtonEventArgs e)
        {
            Popup Popup;
            StackPanel MySite;
            // With no copy text the right click is ignored completely, including the base
            // handling.
            if (!string.IsNullOrEmpty(RightClickCopyText))
            {
                base.OnMouseRightButtonUp(e);

                // StaysOpen false closes the popup when the user clicks elsewhere, and MousePoint
                // places it at the cursor.
                Popup = new Popup { AllowsTransparency = true, Placement = PlacementMode.MousePoint, StaysOpen = false };

                MySite = new StackPanel
                {
                    Orientation = Orientation.Vertical,
                    Background = new SolidColorBrush(Colors.WhiteSmoke)
                };

                Popup.Child = MySite;

                // The inner button has no RightClickCopyText, so right-clicking it opens no
                // further popup. Its label joins the localized Copy string, a space and the value
                // to copy.
                MyHyperlinkButton MyHyperlinkButton = new MyHyperlinkButton
                {
                    Text = LangHelper.GetString("Copy") + " " + RightClickCopyText,
                    Foreground = new SolidColorBrush(Colors.Black),
                    FontSize = 12,
                    Margin = new Thickness(8),
                };
                MyHyperlinkButton.Click += (sender, evt) =>
                {
                    // Reads RightClickCopyText at click time, so the current value is copied even
                    // if it changed after the popup opened.
                    Clipboard.SetText(RightClickCopyText);
                    Popup.IsOpen = false;
                };

                MySite.Children.Add(MyHyperlinkButton);



                Popup.IsOpen = true;
            }
        }

    }
}
