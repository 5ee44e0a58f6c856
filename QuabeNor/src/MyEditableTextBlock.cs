/*
 * A text box that switches between a read-only display part and an editing part. A double-click on
 * the PART_ContentDisplay block enters edit mode and remembers the current text. Pressing Return
 * or losing focus commits through execute, and Escape restores the remembered text. IsInEditMode,
 * IsReadOnly and the visibility of the two template parts are always set together in
 * ActiveEditMode.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TWS_Logger;
using ZenvoTec;
using DaldaLia.ViewModels.Main;

namespace QuabeNor
{
    public class MyEditableTextBlock : MyTextBox
    {
        /// <summary>
        /// Both parts come from the template in OnApplyTemplate. ActiveEditMode uses them directly,
        /// so the template has to provide both.
        /// </summary>
        private ScrollViewer _textEditor;

        private MyTextBlock _textDisplay;

        /// <summary>
        /// The text as it was when edit mode began; null outside edit mode.
        /// </summary>
        private string _oldText;

        public static readonly DependencyProperty IsInEditModeProperty = DependencyProperty.Register("IsInEditMode", typeof(bool), typeof(MyEditableTextBlock), new PropertyMetadata(false));

        public static readonly DependencyProperty CommandEditFinishProperty = DependencyProperty.Register("CommandEditFinish", typeof(ICommand), typeof(MyEditableTextBlock), new PropertyMetadata(null));

        public static readonly DependencyProperty ClearTextOnEditProperty = DependencyProperty.Register("ClearTextOnEdit", typeof(bool), typeof(MyEditableTextBlock), new PropertyMetadata(false));
        public bool IsInEditMode
        {
            get
            {
                return (bool)GetValue(IsInEditModeProperty);
            }
            set
            {
                SetValue(IsInEditModeProperty,value);
            }
        }
        public ICommand CommandEditFinish
        {
            get
            {
                return (ICommand)GetValue(CommandEditFinishProperty);
            }
            set
            {
                SetValue(CommandEditFinishProperty, value);
            }
        }
        public bool ClearTextOnEdit
        {
            get
            {
                return (bool)GetValue(ClearTextOnEditProperty);
            }
            set
            {
                SetValue(ClearTextOnEditProperty, value);
            }
        }

        public MyEditableTextBlock()
        {
            try
            {
                Focusable = true;
                // Losing focus commits the edit the same way Return does.
                LostFocus += myEditableTextBlock_LostFocus;
            }
            catch(Exception ex) { CLogger.Error(ex); }
        }

        private void myEditableTextBlock_LostFocus(object sender, RoutedEventArgs e)
        {
            // This also runs when focus leaves outside edit mode. _oldText is then null, so no
            // command is executed, and blank text is set to null.
            execute();
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            //Récupérer la balise :
            _textEditor = (ScrollViewer)GetTemplateChild("PART_ContentHost");
            if(_textEditor!=null)
            {
                _textEditor.KeyDown += textEditor_KeyDown;
            }
            _textDisplay = (MyTextBlock)GetTemplateChild("PART_ContentDisplay");
            if (_textDisplay != null)
            {
                _textDisplay.MouseLeftButtonDown += textDisplay_MouseLeftButtonDown;
            }

        }

        private void textEditor_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Return leaves edit mode before execute runs. execute still sees _oldText,
                // because only ActiveEditMode clears it.
                if (e.Key == Key.Return)
                {
                    IsInEditMode = false;
                    e.Handled = true;
                    execute();
                }
                else if (e.Key == Key.Escape)
                {
                    IsInEditMode = false;
                    // Text is restored before ActiveEditMode(false) clears _oldText, so this order
                    // is required.
                    Text = _oldText;
                    e.Handled = true;
                }
                // Any other key keeps IsInEditMode true and the editor open.
                if (!IsInEditMode)
                {
                    ActiveEditMode(false);
                }
            }
            catch(Exception ex) { CLogger.Error(ex); }
        }

        private void textDisplay_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount == 2)
            {
                ActiveEditMode(true);
                // Clearing happens after ActiveEditMode has saved the old text, so Escape or an
                // empty commit still brings that text back.
                if(ClearTextOnEdit)
                {
                    Text = string.Empty;
                }
            }
        }

        /// <summary>
        /// Example: editing "Sales" to "Support" runs CommandEditFinish with "Support". Editing an
        /// empty text to "Support" runs nothing, because a blank old text blocks the command. Both
        /// paths end edit mode at the end.
        /// </summary>
        private void execute()
        {
            //si vide alors retour valeur initiale
            if (string.IsNullOrWhiteSpace(Text))
            {
                // Blank or whitespace-only input is refused, and the previous text comes back.
                Text = _oldText;
            }
            else if (Text != _oldText && !string.IsNullOrWhiteSpace(_oldText) )
            {
                //execute la commande
                CommandEditFinish?.Execute(Text);
            }
            ActiveEditMode(false);
        }

        public void ActiveEditMode(bool activate)
        {
            if (activate)
            {
                _oldText = Text;
                IsInEditMode = true;
                IsReadOnly = false;
                _textEditor.Visibility = Visibility.Visible;
                _textDisplay.Visibility = Visibility.Collapsed;
            }
            else
            {
                _oldText = null;
                IsReadOnly = true;
                IsInEditMode = false;
                _textEditor.Visibility = Visibility.Collapsed;
                _textDisplay.Visibility = Visibility.Visible;
            }
        }
    }
}
