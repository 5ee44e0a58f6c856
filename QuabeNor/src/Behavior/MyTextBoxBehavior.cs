/*
 * Attached properties turn Enter handling on a TextBox into two features. LineBreak adds Alt, Ctrl
 * and Shift with Enter bindings that call a shared static command, which appends a newline to the
 * box passed as its parameter. Command adds a plain Enter binding to a second shared command,
 * which reads Command, CommandParameter and Clean from the box when the key is pressed, runs the
 * command and may empty the box. Turning either feature off removes every binding on the box that
 * points to the matching shared command.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GalaSoft.MvvmLight.Command;

namespace QuabeNor.Behavior
{
    public class MyTextBoxBehavior
    {
        /// <summary>
        /// Only TextBox targets react; on any other element the value is stored but no bindings are
        /// added.
        /// </summary>
        public static readonly DependencyProperty LineBreakProperty = DependencyProperty.RegisterAttached("LineBreak", typeof(bool), typeof(MyTextBoxBehavior), new UIPropertyMetadata(false, onLineBreakChanged));

        public static bool GetLineBreak(DependencyObject obj)
        {
            return (bool)obj.GetValue(LineBreakProperty);
        }

        public static void SetLineBreak(DependencyObject obj, bool value)
        {
            obj.SetValue(LineBreakProperty, value);
        }

        /// <summary>
        /// Clean has no change callback: it is read only when plain Enter fires, so a change takes
        /// effect at the next press and has no effect unless Command is also set.
        /// </summary>
        public static readonly DependencyProperty CleanProperty = DependencyProperty.RegisterAttached("Clean", typeof(bool), typeof(MyTextBoxBehavior), new UIPropertyMetadata(false));

        public static bool GetClean(DependencyObject obj)
        {
            return (bool)obj.GetValue(CleanProperty);
        }

        public static void SetClean(DependencyObject obj, bool value)
        {
            obj.SetValue(CleanProperty, value);
        }

        /// <summary>
        /// The plain Enter binding exists only while this is non-null; SetCommand accepts object,
        /// but WPF rejects a value that is not an ICommand when it is stored.
        /// </summary>
        public static readonly DependencyProperty CommandProperty = DependencyProperty.RegisterAttached("Command", typeof(ICommand), typeof(MyTextBoxBehavior), new UIPropertyMetadata(null, onCommandChanged));

        public static ICommand GetCommand(DependencyObject obj)
        {
            return (ICommand)obj.GetValue(CommandProperty);
        }

        public static void SetCommand(DependencyObject obj, object value)
        {
            obj.SetValue(CommandProperty, value);
        }

        /// <summary>
        /// Read at each Enter press rather than when the binding is added, so it can change freely
        /// while the box is live.
        /// </summary>
        public static readonly DependencyProperty CommandParameterProperty = DependencyProperty.RegisterAttached("CommandParameter", typeof(object), typeof(MyTextBoxBehavior), new UIPropertyMetadata(null));

        public static object GetCommandParameter(DependencyObject obj)
        {
            return obj.GetValue(CommandParameterProperty);
        }

        public static void SetCommandParameter(DependencyObject obj, object value)
        {
            obj.SetValue(CommandParameterProperty, value);
        }

        /// <summary>
        /// Commands are static and shared by every text box; each box gets its own key bindings
        /// with itself as the command parameter.
        /// </summary>
        private static readonly RelayCommand<DependencyObject> _commandLineBreak = new RelayCommand<DependencyObject>(onKeyPressed, false);
        private static readonly RelayCommand<DependencyObject> _commanClean = new RelayCommand<DependencyObject>(onCleanChanges, false);
        /// <summary>
        /// Alt, Ctrl or Shift with Enter each append a newline at the end of the text, not at the
        /// caret, then move the caret to the end.
        /// </summary>
        private static readonly KeyBinding _keyBindingAltEnter = new KeyBinding(_commandLineBreak, Key.Return, ModifierKeys.Alt);
        private static readonly KeyBinding _keyBindingCtrlEnter = new KeyBinding(_commandLineBreak, Key.Return, ModifierKeys.Control);
        private static readonly KeyBinding _keyBindingShiftEnter = new KeyBinding(_commandLineBreak, Key.Return, ModifierKeys.Shift);
        /// <summary>
        /// Plain Enter runs the attached command, passing either the set parameter or the trimmed
        /// text, and then empties the box if Clean is true.
        /// </summary>
        private static readonly KeyBinding _keyBindingClear = new KeyBinding(_commanClean, Key.Return, ModifierKeys.None);
        private static void onLineBreakChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TextBox tb = d as TextBox;
            if (tb != null)
            {
                // Reads the current value rather than e.NewValue; both are the same at this point.
                if (GetLineBreak(d))
                {
                    // Each binding is a new instance carrying this box as its parameter, so the
                    // shared command knows which box to edit.
                    tb.InputBindings.Add(new KeyBinding(_commandLineBreak, Key.Return, ModifierKeys.Alt) { CommandParameter = tb });
                    tb.InputBindings.Add(new KeyBinding(_commandLineBreak, Key.Return, ModifierKeys.Control) { CommandParameter = tb });
                    tb.InputBindings.Add(new KeyBinding(_commandLineBreak, Key.Return, ModifierKeys.Shift) { CommandParameter = tb });
                }
                else
                {
                    if (tb.InputBindings.Contains(_keyBindingAltEnter))
                        tb.InputBindings.Remove(_keyBindingAltEnter);
                    if (tb.InputBindings.Contains(_keyBindingCtrlEnter))
                        tb.InputBindings.Remove(_keyBindingCtrlEnter);
                    if (tb.InputBindings.Contains(_keyBindingShiftEnter))
                        tb.InputBindings.Remove(_keyBindingShiftEnter);
                    // Removal matches by command reference, so it clears every line-break binding
                    // on the box and leaves all other input bindings in place.
                    removeBindings(tb, _commandLineBreak);
                }
            }
        }
        private static void removeBindings(TextBox tb, ICommand command)
        {
            // Walks from the end so RemoveAt never shifts an entry not yet visited; going forward,
            // two matches at indexes 0 and 1 would leave the second one in place.
            for (int i = tb.InputBindings.Count - 1; i >= 0; i--)
                if (tb.InputBindings[i].Command == command)
                    tb.InputBindings.RemoveAt(i);
        }
        static void onKeyPressed(DependencyObject d)
        {
            TextBox tb = d as TextBox;
            if (tb != null)
            {
                tb.Text += System.Environment.NewLine;
                // Example: Text "ab" becomes "ab" plus Environment.NewLine, two characters on
                // Windows, so the caret lands at index 4, after the break.
                tb.CaretIndex = tb.Text.Length;
            }
        }
        static void onCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TextBox tb = d as TextBox;
            if (tb != null)
            {
                if (GetCommand(d) != null)
                {
                    // The binding carries the box itself as parameter; the command to run is
                    // looked up later in onCleanChanges, not captured here.
                    tb.InputBindings.Add(new KeyBinding(_commanClean, Key.Return, ModifierKeys.None) { CommandParameter = tb });
                }
                else
                {
                    if (tb.InputBindings.Contains(_keyBindingClear))
                        tb.InputBindings.Remove(_keyBindingClear);
                    removeBindings(tb, _commanClean);
                }
            }
        }
        private static void onCleanChanges(DependencyObject d)
        {
            TextBox tb = d as TextBox;
            if (tb != null)
            {
                ICommand cmd = GetCommand(d);
                if (cmd != null)
                {
                    // A null parameter falls back to the trimmed text, so an explicit parameter
                    // always takes priority.
                    object cmdParm = GetCommandParameter(d) ?? (object)tb.Text.Trim();
                    cmd.Execute(cmdParm);
                }
                // Clearing follows Execute, so the command receives the text before it is emptied:
                // with "  hi  " and no parameter it gets "hi", then the box is blank.
                if (GetClean(d))
                {
                    tb.Text = string.Empty;
                }
            }
        }
    }
}
