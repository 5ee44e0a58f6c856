/*
 * A text block that blends its text colour against the theme, can show its text as a tooltip,
 * looks up localized text by key and supports in-place editing through an adorner. On Loaded it
 * blends, sets the tooltip and resolves LocalizedText, subscribing to language-change messages
 * that are dropped again on Unloaded. Double-clicking with CanEdit set turns IsInEditMode on, and
 * the change callback adds an EditableTextBlockAdorner. Return or loss of focus in its text box
 * turns the mode off, which removes the adorner and refreshes Text from its binding.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using QuabeNor.Theme;
using QuabeNor.Theme.Intefaces;
using TWS_Localizing;
using ZenvoTec.Messenger;

namespace QuabeNor
{
    public class MyTextBlock : TextBlock, IBlending
    {
        public bool ActiveTooltip
        {
            get { return (bool)GetValue(ActiveTooltipProperty); }
            set { SetValue(ActiveTooltipProperty, value); }
        }
        /// <summary>
        /// The callback runs on any change, to true or to false, and only copies the current
        /// non-empty Text into ToolTip; it never clears ToolTip, and later Text changes are not
        /// copied.
        /// </summary>
        public static readonly DependencyProperty ActiveTooltipProperty = DependencyProperty.RegisterAttached("ActiveTooltip", typeof(bool), typeof(MyTextBlock), new FrameworkPropertyMetadata(onActiveTooltip));

        private static void onActiveTooltip(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            MyTextBlock sender = d as MyTextBlock;
            if (sender != null)
            {
                if (!string.IsNullOrEmpty(sender.Text))
                    sender.ToolTip = sender.Text;
            }
        }

        public bool BlendingMode
        {
            get { return (bool)GetValue(BlendingModeProperty); }
            set { SetValue(BlendingModeProperty, value); }
        }
        public static readonly DependencyProperty BlendingModeProperty = DependencyProperty.RegisterAttached("BlendingMode", typeof(bool), typeof(MyTextBlock), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsRender));

        public System.Windows.Media.Brush BindingForeground
        {
            get { return (Brush)GetValue(BindingForegroundProperty); }
            set { SetValue(BindingForegroundProperty, value); }
        }
        /// <summary>
        /// Lets a bound brush drive Foreground: each new value is copied to Foreground and then
        /// blended, and a value that is not a Brush leaves Foreground null.
        /// </summary>
        public static readonly DependencyProperty BindingForegroundProperty = DependencyProperty.RegisterAttached("BindingForeground", typeof(System.Windows.Media.Brush), typeof(MyTextBlock), new PropertyMetadata(onForegroundChanged));

        private static void onForegroundChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            MyTextBlock sender = d as MyTextBlock;
            if (sender != null)
            {
                sender.Foreground = e.NewValue as System.Windows.Media.Brush;
                sender.blending();
            }
        }

        public int MaxLength
        {
            get { return (int)GetValue(MaxLengthProperty); }
            set { SetValue(MaxLengthProperty, value); }
        }
        public static readonly DependencyProperty MaxLengthProperty = DependencyProperty.Register("MaxLength", typeof(int), typeof(MyTextBlock), new UIPropertyMetadata(0));

        public bool CanEdit
        {
            get { return (bool)GetValue(CanEditProperty); }
            set { SetValue(CanEditProperty, value); }
        }
        /// <summary>
        /// Default false; checked on each mouse down.
        /// </summary>
        public static readonly DependencyProperty CanEditProperty = DependencyProperty.RegisterAttached("CanEdit", typeof(bool), typeof(MyTextBlock), new PropertyMetadata(false));
        
        public bool IsInEditMode
        {
            get { return (bool)GetValue(IsInEditModeProperty); }
            set { SetValue(IsInEditModeProperty, value); }
        }
        public static readonly DependencyProperty IsInEditModeProperty = DependencyProperty.Register("IsInEditMode", typeof(bool), typeof(MyTextBlock), new UIPropertyMetadata(false, isInEditModeUpdate));
        
        /// <summary>
        /// Created on the first entry into edit mode and reused afterwards, so its event handlers
        /// are attached only once.
        /// </summary>
        private EditableTextBlockAdorner _adorner;

        public string LocalizedText
        {
            get { return (string)GetValue(LocalizedTextProperty); }
            set { SetValue(LocalizedTextProperty, value); }
        }
        /// <summary>
        /// Key looked up through LangHelper when the control loads; a null, empty or whitespace
        /// value turns localization off.
        /// </summary>
        public static readonly DependencyProperty LocalizedTextProperty = DependencyProperty.Register("LocalizedText", typeof(string), typeof(MyTextBlock), new PropertyMetadata(null));

        public bool ToUpperLocalizedText
        {
            get { return (bool)GetValue(ToUpperLocalizedTextProperty); }
            set { SetValue(ToUpperLocalizedTextProperty, value); }
        }
        /// <summary>
        /// Uppercases Text after LocalizedText is resolved on load, including the marker text for a
        /// missing key.
        /// </summary>
        public static readonly DependencyProperty ToUpperLocalizedTextProperty = DependencyProperty.Register("ToUpperLocalizedText", typeof(bool), typeof(MyTextBlock), new PropertyMetadata(false));

        private static void isInEditModeUpdate(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            MyTextBlock sender = d as MyTextBlock;
            if (sender != null)
            {
                AdornerLayer layer = AdornerLayer.GetAdornerLayer(sender);
                if (sender.IsInEditMode)
                {
                    if (sender._adorner == null)
                    {
                        sender._adorner = new EditableTextBlockAdorner(sender);
                        sender._adorner.TextBoxKeyUp += sender.textBoxKeyUp;
                        sender._adorner.TextBoxLostFocus += sender.textBoxLostFocus;
                    }
                    layer.Add(sender._adorner);
                }
                else
                {
                    // Removes every EditableTextBlockAdorner on this element, not only _adorner,
                    // and leaves other adorner types in place.
                    Adorner[] adorners = layer.GetAdorners(sender);
                    if (adorners != null)
                    {
                        foreach (var vadorner in adorners)
                        {
                            if (vadorner is EditableTextBlockAdorner)
                                layer.Remove(vadorner);
                        }
                    }

                    // Re-reads Text from its binding source, so the block shows the source's
                    // current value when editing ends; without a binding, nothing is refreshed.
                    BindingExpression expr = sender.GetBindingExpression(TextProperty);
                    if (expr != null)
                        expr.UpdateTarget();
                }
            }
        }

        private void textBoxLostFocus(object sender, RoutedEventArgs e)
        {
            this.IsInEditMode = false;
        }

        /// <summary>
        /// Only Return ends editing; other keys are left to the text box.
        /// </summary>
        private void textBoxKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
                this.IsInEditMode = false;
        }

        public MyTextBlock()
        {
            Loaded += onLoaded;
            Unloaded += onUnloaded;
        }

        public void Update()
        {
            blending();
        }

        /// <summary>
        /// Unlike Update, this blends even when BlendingMode is false and does not touch the
        /// Inlines.
        /// </summary>
        public void Update(Color backgroundColor)
        {
            if (this.Foreground is SolidColorBrush)
            {
                Color col = (this.Foreground as SolidColorBrush).Color;
                Foreground = BlendingManager.Blending(col, backgroundColor);
            }
        }

        private void onLoaded(object sender, RoutedEventArgs e)
        {
            blending();

            // Only the Text present at load time is used for the tooltip.
            if (ActiveTooltip && !string.IsNullOrEmpty(Text))
                ToolTip = Text;

            if (!string.IsNullOrWhiteSpace(this.LocalizedText))
            {
                // Subscribes only when the key exists, so a missing key is never retranslated.
                if (LangHelper.ExistsString(this.LocalizedText))
                {
                    ZenvoTec.Messenger.CMessengerManager.LANGUAGECHANGED.Receive(this, this.onLanguageChanged);
                    this.Text = LangHelper.GetString(this.LocalizedText);
                }
                else if (string.IsNullOrWhiteSpace(this.Text))
                {
                    // For a missing key with no fallback Text, key Save shows *Save* in red. This
                    // runs after blending, so the red is not blended. Existing Text is kept
                    // otherwise.
                    this.Text = "*" + this.LocalizedText + "*";
                    this.Foreground = System.Windows.Media.Brushes.Red;
                }

                if (ToUpperLocalizedText)
                    this.Text = this.Text.ToUpper();
            }
        }

        private void onUnloaded(object sender, RoutedEventArgs e)
        {
            // Called on every unload, whether or not onLoaded subscribed.
            CMessengerManager.LANGUAGECHANGED.Unreceive(this, this.onLanguageChanged);
        }

        /// <summary>
        /// Re-resolves LocalizedText in the new language; the argument is not read.
        /// </summary>
        private void onLanguageChanged(string obj)
        {
            this.Text = LangHelper.GetString(this.LocalizedText);
        }

        private void blending()
        {
            if (this.BlendingMode)
            {
                SolidColorBrush br = this.Foreground as SolidColorBrush;
                if (br != null)
                {
                    Foreground = BlendingManager.Blending(br.Color, this);

                    // Each top-level Inline is blended against this control too; inlines nested
                    // inside a Span are not visited.
                    foreach (Inline inl in this.Inlines)
                    {
                        Color col = ((SolidColorBrush)inl.Foreground).Color;
                        inl.Foreground = BlendingManager.Blending(col, this);
                    }
                }
            }
        }

        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);

            // Editing starts only on a double click, so a ClickCount of 1 or 3 does nothing; base
            // runs first so normal mouse handling is kept.
            if (this.CanEdit)
            {
                if (e.ClickCount == 2)
                    IsInEditMode = true;
            }
        }
    }
}
