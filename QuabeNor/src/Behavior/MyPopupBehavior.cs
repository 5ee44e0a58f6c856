/*
 * Opens a MyPopup when an element carrying these attached properties is clicked, then runs one of
 * its commands depending on the result. Setting Attach subscribes a handler: Click for a
 * ButtonBase, MouseLeftButtonUp for any other FrameworkElement. Both handlers lead to onAction,
 * which reads every other property from the same element at click time. The order there is fixed:
 * LoadingCommand first, then the popup with content, action, placement, title and modality, then
 * Command on OK or CancelCommand otherwise. No static state is kept, so one handler serves every
 * element.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using QuabeNor.Xaml;
using TWS_Logger;

namespace QuabeNor.Behavior
{
    /// <summary>
    /// Attached behavior that opens a MyPopup from a button or element, then runs Command on OK or
    /// CancelCommand otherwise.
    /// </summary>
    public static class MyPopupBehavior
    {
        /// <summary>
        /// Attach button and show context menu.
        /// </summary>
        public static readonly DependencyProperty AttachProperty =
            DependencyProperty.RegisterAttached("Attach",
                typeof(bool), typeof(MyPopupBehavior),
                new PropertyMetadata(false, onAttach));

        /// <summary>
        /// Content popup
        /// </summary>
        public static readonly DependencyProperty ContentProperty =
            DependencyProperty.RegisterAttached("Content",
                typeof(object), typeof(MyPopupBehavior),
                new PropertyMetadata(null));
        /// <summary>
        /// Show Title in Popup
        /// </summary>
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.RegisterAttached("Title",
                typeof(string), typeof(MyPopupBehavior),
                new PropertyMetadata(null));

        /// <summary>
        /// Passed unchanged to MyPopup.Open; the default None is what an element gets unless Action
        /// is set.
        /// </summary>
        public static readonly DependencyProperty ActionProperty =
            DependencyProperty.RegisterAttached("Action",
                typeof(MyPopup.EPopupAction), typeof(MyPopupBehavior),
                new PropertyMetadata(MyPopup.EPopupAction.None));

        /// <summary>
        /// Written through SetPlacement and read back through GetEPlacement; CenterParent applies
        /// when nothing is set.
        /// </summary>
        public static readonly DependencyProperty PlacementProperty =
            DependencyProperty.RegisterAttached("Placement",
                typeof(MyPopup.EPlacementPopup), typeof(MyPopupBehavior),
                new PropertyMetadata(MyPopup.EPlacementPopup.CenterParent));

        /// <summary>
        /// Executed before the popup opens, with no CanExecute check; leaving it null skips the
        /// step.
        /// </summary>
        public static readonly DependencyProperty LoadingCommandProperty =
            DependencyProperty.RegisterAttached("LoadingCommand",
                typeof(ICommand), typeof(MyPopupBehavior),
                new PropertyMetadata(null));

        /// <summary>
        /// The changed callback on this and the other two parameter properties is the empty
        /// onCommandParameterUpdated, so a parameter change only stores the value.
        /// </summary>
        public static readonly DependencyProperty LoadingCommandParameterProperty =
            DependencyProperty.RegisterAttached("LoadingCommandParameter",
                typeof(object), typeof(MyPopupBehavior),
                new PropertyMetadata(null, onCommandParameterUpdated));

        /// <summary>
        /// Executed when the popup result is false or null.
        /// </summary>
        public static readonly DependencyProperty CancelCommandProperty =
            DependencyProperty.RegisterAttached("CancelCommand",
                typeof(ICommand), typeof(MyPopupBehavior),
                new PropertyMetadata(null));

        public static readonly DependencyProperty CancelCommandParameterProperty =
            DependencyProperty.RegisterAttached("CancelCommandParameter",
                typeof(object), typeof(MyPopupBehavior),
                new PropertyMetadata(null, onCommandParameterUpdated));

        /// <summary>
        /// Executed only when the popup result is true; with no command, OK does nothing, including
        /// the text reset.
        /// </summary>
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.RegisterAttached("Command",
                typeof(ICommand), typeof(MyPopupBehavior),
                new PropertyMetadata(null));

        /// <summary>
        /// A binding on this property is also what the reset after OK inspects to find a MyTextBox.
        /// </summary>
        public static readonly DependencyProperty CommandParameterProperty =
            DependencyProperty.RegisterAttached("CommandParameter",
                typeof(object), typeof(MyPopupBehavior),
                new PropertyMetadata(null, onCommandParameterUpdated));

        /// <summary>
        /// Defaults to true, so popups are modal unless set otherwise.
        /// </summary>
        public static readonly DependencyProperty IsModalProperty =
            DependencyProperty.RegisterAttached("IsModal",
                typeof(bool), typeof(MyPopupBehavior),
                new PropertyMetadata(true));

        public static bool GetAttach(DependencyObject dp)
        {
            return (bool)dp.GetValue(AttachProperty);
        }

        public static void SetAttach(DependencyObject dp, bool value)
        {
            dp.SetValue(AttachProperty, value);
        }

        public static MyPopup.EPopupAction GetAction(DependencyObject dp)
        {
            return (MyPopup.EPopupAction)dp.GetValue(ActionProperty);
        }

        public static void SetAction(DependencyObject dp, MyPopup.EPopupAction value)
        {
            dp.SetValue(ActionProperty, value);
        }

        /// <summary>
        /// Reads the value set through SetPlacement; the getter name differs from the setter.
        /// </summary>
        public static MyPopup.EPlacementPopup GetEPlacement(DependencyObject dp)
        {
            return (MyPopup.EPlacementPopup)dp.GetValue(PlacementProperty);
        }

        public static void SetPlacement(DependencyObject dp, MyPopup.EPlacementPopup value)
        {
            dp.SetValue(PlacementProperty, value);
        }

        /// <summary>
        /// The accessors for ContentProperty are named PopupContent, while the registered name is
        /// Content.
        /// </summary>
        public static object GetPopupContent(DependencyObject dp)
        {
            return dp.GetValue(ContentProperty);
        }

        public static void SetPopupContent(DependencyObject dp, object value)
        {
            dp.SetValue(ContentProperty, value);
        }

        public static ICommand GetCommand(DependencyObject dp)
        {
            return (ICommand)dp.GetValue(CommandProperty);
        }

        public static void SetCommand(DependencyObject dp, ICommand value)
        {
            dp.SetValue(CommandProperty, value);
        }

        public static object GetCommandParameter(DependencyObject dp)
        {
            return dp.GetValue(CommandParameterProperty);
        }

        public static void SetCommandParameter(DependencyObject dp, object value)
        {
            dp.SetValue(CommandParameterProperty, value);
        }

        public static ICommand GetLoadingCommand(DependencyObject dp)
        {
            return (ICommand)dp.GetValue(LoadingCommandProperty);
        }

        public static void SetLoadingCommand(DependencyObject dp, ICommand value)
        {
            dp.SetValue(LoadingCommandProperty, value);
        }

        public static object GetLoadingCommandParameter(DependencyObject dp)
        {
            return dp.GetValue(LoadingCommandParameterProperty);
        }

        public static void SetLoadingCommandParameter(DependencyObject dp, object value)
        {
            dp.SetValue(LoadingCommandParameterProperty, value);
        }

        public static ICommand GetCancelCommand(DependencyObject dp)
        {
            return (ICommand)dp.GetValue(CancelCommandProperty);
        }

        public static void SetCancelCommand(DependencyObject dp, ICommand value)
        {
            dp.SetValue(CancelCommandProperty, value);
        }

        public static object GetCancelCommandParameter(DependencyObject dp)
        {
            return dp.GetValue(CancelCommandParameterProperty);
        }

        public static void SetCancelCommandParameter(DependencyObject dp, object value)
        {
            dp.SetValue(CancelCommandParameterProperty, value);
        }

        public static string GetTitle(DependencyObject dp)
        {
            return (string)dp.GetValue(TitleProperty);
        }

        public static void SetTitle(DependencyObject dp, string value)
        {
            dp.SetValue(TitleProperty, value);
        }

        public static bool GetIsModal(DependencyObject dp)
        {
            return (bool)dp.GetValue(IsModalProperty);
        }

        public static void SetIsModal(DependencyObject dp, bool value)
        {
            dp.SetValue(IsModalProperty, value);
        }

        /// <summary>
        /// On the attach button
        /// </summary>
        private static void onAttach(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The callback runs on each change of Attach, whatever the new value, and it only ever
            // adds a handler.
            var button = d as ButtonBase;
            if (button != null)
            {
                // A button is wired through Click and returns here, so it gets only the Click
                // handler.
                button.Click += button_Click;
                return;
            }
            var element = d as FrameworkElement;
            if (element != null)
            {
                // Elements that are neither a button nor a FrameworkElement get no handler, so
                // Attach has no effect on them.
                element.MouseLeftButtonUp += Element_MouseLeftButtonUp;
            }
        }

        /// <summary>
        /// On the attach button
        /// </summary>
        private static void Element_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The cast holds because onAttach subscribes only on FrameworkElement instances.
            onAction((FrameworkElement)sender);
        }

        /// <summary>
        /// Open popup
        /// </summary>
        private static void button_Click(object sender, RoutedEventArgs e)
        {
            // ButtonBase derives from FrameworkElement, so this cast holds for every button that
            // onAttach wired.
            onAction((FrameworkElement)sender);
        }

        /// <summary>
        /// Empty handler; parameter changes need no action here.
        /// </summary>
        private static void onCommandParameterUpdated(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Runs LoadingCommand before the popup opens, so its content can be prepared first.
        /// </summary>
        private static void onAction(FrameworkElement btn)
        {
            // Command and parameter are read at click time, so bindings that change between clicks
            // take effect on the next click.
            var cmdLoading = GetLoadingCommand(btn);
            // The loading command runs synchronously, so anything it sets on the content is in
            // place before MyPopup.Open reads it.
            cmdLoading?.Execute(GetLoadingCommandParameter(btn));

            // NaN sizes leave width, height and the third size value for MyPopup to choose.
            var result = MyPopup.Open(GetPopupContent(btn), btn, GetAction(btn),
                GetEPlacement(btn),
                GetTitle(btn),
                double.NaN, double.NaN, double.NaN, GetIsModal(btn));
            // Only true counts as OK; false or null both run the cancel path.
            if (result == true)
            {
                // The command is fetched only after the popup returns, so a value changed while
                // the popup was open is the one used.
                var command = GetCommand(btn);
                if (command != null)
                {
                    // Execute is called without CanExecute, and an exception from it is not caught
                    // here, unlike the reset below.
                    var parameter = GetCommandParameter(btn);
                    command.Execute(parameter);

                    //Reset value
                    //It is necessary to remove the value if we choose ok after cancel
                    try
                    {
                        if (btn != null)
                        {
                            // When the OK parameter is bound to a MyTextBox, its text is cleared
                            // so a later cancel and OK does not resend the old value.
                            var bindExpression = btn.GetBindingExpression(CommandParameterProperty);
                            // ResolvedSource is the object the binding path was applied to; with
                            // an ElementName binding to a text box's Text it is that text box.
                            if (bindExpression != null && bindExpression.ResolvedSource != null)
                            {
                                // A binding that resolves to any other source type is left as it
                                // is.
                                var myTextBox = bindExpression.ResolvedSource as MyTextBox;
                                if (myTextBox != null)
                                {
                                    // When the binding path is Text, CommandParameter follows the
                                    // cleared box, so the next OK sends an empty string instead of
                                    // the last input.
                                    myTextBox.Text = string.Empty;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Only failures of the reset are logged; the command has already run at
                        // this point.
                        CLogger.Error(ex);
                    }
                }
            }
            else
            {
                // Cancel gets no reset step, so a text bound to the OK parameter keeps its value
                // after cancelling.
                var cmdCancel = GetCancelCommand(btn);
                if (cmdCancel != null)
                {
                    var parameterCancel = GetCancelCommandParameter(btn);
                    // The cancel parameter is read at this moment, after the popup has closed.
                    cmdCancel.Execute(parameterCancel);
                }
            }
        }
    }
}
