/*
 * A toggle button that mirrors, and changes, the fold state of a TwsDisplay. On each Loaded event
 * it copies IsFold into IsChecked, then attaches Checked and Unchecked handlers that write the new
 * state back to IsFold and run CommandFold with TwsDisplay. One header is locked: its command is
 * cleared, it is disabled and its mouse presses are swallowed. A header left with no CommandFold
 * is disabled.
 */
using System.Windows;
using System.Windows.Input;
using ZenvoTec;
using ZenvoTec.Interfaces;
using TWS_Localizing.Languages;

namespace QuabeNor
{
    public class MyListHeader : MyToggleButton
    {
        public static readonly DependencyProperty TitleProperty = DependencyProperty.RegisterAttached("Title", typeof(string), typeof(MyListHeader), new PropertyMetadata(null));

        public static readonly DependencyProperty TwsDisplayProperty = DependencyProperty.RegisterAttached("TwsDisplay", typeof(ITwsDisplay), typeof(MyListHeader), new PropertyMetadata(null));

        public static readonly DependencyProperty CommandFoldProperty = DependencyProperty.RegisterAttached("CommandFold", typeof(ICommand), typeof(MyListHeader), new PropertyMetadata(null));

        public string Title
        {
            get
            {
                return (string)GetValue(TitleProperty);
            }
            set
            {
                SetValue(TitleProperty, value);
            }
        }

        public ITwsDisplay TwsDisplay
        {
            get
            {
                return (ITwsDisplay)GetValue(TwsDisplayProperty);
            }
            set
            {
                SetValue(TwsDisplayProperty, value);
            }
        }

        public ICommand CommandFold
        {
            get
            {
                return (ICommand)GetValue(CommandFoldProperty);
            }
            set
            {
                SetValue(CommandFoldProperty, value);
            }
        }

        public MyListHeader() => Loaded += onLoaded;

        private void onLoaded(object sender, RoutedEventArgs e)
        {
            // The handlers are detached before IsChecked is synced, so copying IsFold here does
            // not run CommandFold.
            Checked -= onChecked;
            Unchecked -= onUnchecked;
            if (TwsDisplay != null)
            {
                this.IsChecked = TwsDisplay.IsFold;
                // Only a CHeaderList whose Name equals Language.Lists in upper case is locked.
                if(TwsDisplay is CHeaderList header && header.Name==TWS_Localizing.Languages.Language.Lists.ToUpper())
                {
                    CommandFold= null;
                    IsEnabled= false;
                    Focusable = false;
                    // Marks the press as handled in the preview phase, so it never reaches the
                    // toggle.
                    this.PreviewMouseDown += DisabledListHeaderMouseDown;
                }
            }

            
            // These handlers are removed at the start of every Loaded event and attached again here,
            // so a reloaded header runs CommandFold once per toggle.
            Checked += onChecked;
            Unchecked += onUnchecked;

            if(CommandFold == null)
            {
                // This covers both the locked header and any header bound without a command.
                this.IsEnabled = false;
            }
        }

        private void DisabledListHeaderMouseDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }

        private void onUnchecked(object sender, RoutedEventArgs e)
        {
            // Sets IsFold and IsChecked to false in one assignment. TwsDisplay must be set here,
            // because it is used without a check.
            this.IsChecked = TwsDisplay.IsFold = false;
            CommandFold?.Execute(TwsDisplay);
        }

        private void onChecked(object sender, RoutedEventArgs e)
        {
            this.IsChecked = TwsDisplay.IsFold = true;
            CommandFold?.Execute(TwsDisplay);
        }
    }
}
