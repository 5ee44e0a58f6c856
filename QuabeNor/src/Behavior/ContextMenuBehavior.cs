/*
 * Attached behaviour that turns a button or any framework element into a drop-down menu trigger.
 * Setting the Content collection hooks the element's Click, or its left mouse up for other
 * elements. Each activation then builds a new Popup under the element, holding a styled list box
 * bound to that collection. Choosing an item clears every item's IsSelected, runs the element's
 * Command or else the item's own, raises the bubbling ChooseMenu event from the element and closes
 * the popup. With BOTTOM_ALIGN_RIGHT the popup is shifted once the list box has loaded, and mouse
 * entry and exit are sent through the messenger.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using QuabeNor.Xaml;
using ZenvoTec;
using ZenvoTec.Interfaces;
using ZenvoTec.Messenger;

namespace QuabeNor.Behavior
{
    /// <summary>
    /// Signature for ChooseMenu handlers; the event args carry the chosen menu item.
    /// </summary>
    public delegate void ChooseMenuHandler(object sender, ChooseMenuEventArgs eventArgs);
    /// <summary>
    /// BOTTOM leaves the popup where PlacementMode.Bottom puts it, while BOTTOM_ALIGN_RIGHT makes
    /// listBox_Loaded shift it sideways.
    /// </summary>
    public enum EPlacement
    {
        BOTTOM,
        BOTTOM_ALIGN_RIGHT
    }

    public class ContextMenuBehavior : DependencyObject
    {
        /// <summary>
        /// Raised on the element the menu belongs to and bubbles upward, so any ancestor can react
        /// to the choice.
        /// </summary>
        public static readonly RoutedEvent ChooseMenuEvent = EventManager.RegisterRoutedEvent("ChooseMenu", RoutingStrategy.Bubble, typeof(ChooseMenuHandler), typeof(ContextMenuBehavior));

        /// <summary>
        /// Setting this is the only thing that wires an element up, through onAttach. The same
        /// collection becomes the list box items each time the popup opens.
        /// </summary>
        public static readonly DependencyProperty ContentProperty =  DependencyProperty.RegisterAttached("Content", typeof(ObservableCollection<IMenuItem>), typeof(ContextMenuBehavior), new PropertyMetadata(null, onAttach));

        /// <summary>
        /// Defaults to true. After a choice the chosen item's IsSelected is set to this value, so
        /// false leaves no item marked.
        /// </summary>
        public static readonly DependencyProperty SelectableProperty = DependencyProperty.RegisterAttached("Selectable", typeof(bool), typeof(ContextMenuBehavior), new PropertyMetadata(true));

        /// <summary>
        /// When set on the element, this command takes precedence over the chosen item's own
        /// Command.
        /// </summary>
        public static readonly DependencyProperty CommandProperty = DependencyProperty.RegisterAttached("Command", typeof(ICommand), typeof(ContextMenuBehavior), new PropertyMetadata(null));

        /// <summary>
        /// When not null, this replaces the chosen item's Parameter before the command runs.
        /// </summary>
        public static readonly DependencyProperty CommandParameterProperty = DependencyProperty.RegisterAttached("CommandParameter", typeof(object), typeof(ContextMenuBehavior), new PropertyMetadata(null));

        public static readonly DependencyProperty ClickProperty = DependencyProperty.Register("Click", typeof(object), typeof(ContextMenuBehavior), new PropertyMetadata(null));

        /// <summary>
        /// Read from the target element; any value other than BOTTOM makes openPopup wait for the
        /// list box Loaded event.
        /// </summary>
        public static readonly DependencyProperty PlacementProperty = DependencyProperty.Register("Placement", typeof(EPlacement), typeof(ContextMenuBehavior), new PropertyMetadata(EPlacement.BOTTOM));

        /// <summary>
        /// Targets that are not UIElements are ignored, because only UIElements can hold routed
        /// event handlers.
        /// </summary>
        public static void AddChooseMenuHandler(DependencyObject d, ChooseMenuHandler handler)
        {
            var uie = d as UIElement;
            if (uie == null)
                return;
            uie.AddHandler(ChooseMenuEvent, handler);
        }

        public static void RemoveChooseMenuHandler(DependencyObject d, ChooseMenuHandler handler)
        {
            var uie = d as UIElement;
            if (uie == null)
                return;
            uie.RemoveHandler(ChooseMenuEvent, handler);
        }

        public static ObservableCollection<IMenuItem> GetContent(DependencyObject dp)
        {
            return (ObservableCollection<IMenuItem>)dp.GetValue(ContentProperty);
        }

        public static void SetContent(DependencyObject dp, ObservableCollection<IMenuItem> value)
        {
            dp.SetValue(ContentProperty, value);
        }

        public static bool GetSelectable(DependencyObject dp)
        {
            return (bool)dp.GetValue(SelectableProperty);
        }

        public static void SetSelectable(DependencyObject dp, bool value)
        {
            dp.SetValue(SelectableProperty, value);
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

        public static EPlacement GetPlacement(DependencyObject dp)
        {
            return (EPlacement)dp.GetValue(PlacementProperty);
        }

        public static void SetPlacement(DependencyObject dp, EPlacement value)
        {
            dp.SetValue(PlacementProperty, value);
        }

        /// <summary>
        /// On the attach button
        /// </summary>
        private static void onAttach(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var button = d as ButtonBase;
            if (button != null)
            {
                // Removing before adding keeps a single Click subscription even when Content is
                // set several times.
                button.Click -= button_Click;
                button.Click += button_Click;
                return;
            }
            // Non-button elements fall back to left mouse button up, and targets that are not
            // FrameworkElements get no trigger.
            var element = d as FrameworkElement;
            if (element != null)
            {
                element.MouseLeftButtonUp += element_MouseLeftButtonUp;
            }
        }

        private static void element_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            openPopup((FrameworkElement)sender);
        }

        /// <summary>
        /// Open popup
        /// </summary>
        private static void button_Click(object sender, RoutedEventArgs e)
        {
            openPopup((FrameworkElement)sender);
        }

        /// <summary>
        /// A fresh popup and list box are built on every open and nothing is reused. StaysOpen
        /// false closes the popup when the user clicks outside it.
        /// </summary>
        private static void openPopup(FrameworkElement element)
        {
            try
            {
                //Popup
                var popup = new Popup()
                {
                    PlacementTarget = element,
                    Placement = PlacementMode.Bottom,
                    StaysOpen = false,
                    MinWidth = 150,
                    AllowsTransparency = true,
                    Margin = new Thickness(0),
                    PopupAnimation = PopupAnimation.Slide
                };
                popup.MouseEnter += (object e, MouseEventArgs s) => CMessengerManager.MOUSE_IS_IN_POPUP.Send(true);
                popup.MouseLeave += (object e, MouseEventArgs s) => CMessengerManager.MOUSE_IS_IN_POPUP.Send(false);

                //ListBox
                var listBox = new MyListBoxSelectionItemChangedOnMouseUp
                {
                    Style = XamlTools.GetResource<System.Windows.Style>("MyListBoxStyle.Menu")
                };
                // The lambda captures this element and popup, so the handler can read the
                // element's attached properties and close this particular popup.
                listBox.SelectionChanged += (object s, SelectionChangedEventArgs eventArgs) => listBox_SelectionChanged(s, eventArgs, element, popup);

                // Binding to the collection instance lets changes to the ObservableCollection show
                // while the popup is open.
                var bind = new Binding()
                {
                    Source = GetContent(element)
                };
                listBox.SetBinding(ListBox.ItemsSourceProperty, bind);

                //Listen loaded for set custom position
                if (GetPlacement(element) != EPlacement.BOTTOM)
                {
                    // The shift needs the list box's ActualWidth, which is only known once it has
                    // loaded.
                    listBox.Loaded += listBox_Loaded;
                }

                //The listbox is the child of popup
                popup.Child = listBox;
                popup.IsOpen = true;
            }
            catch (Exception ex)
            {
                // Failures while building the popup are logged instead of leaving the click
                // handler.
                TWS_Logger.CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Example: a list box 200 wide under a button 80 wide gives an offset of -(200 - 80) =
        /// -120, so the popup moves 120 left and the right edges line up. A list narrower than the
        /// button gives a positive offset.
        /// </summary>
        private static void listBox_Loaded(object sender, RoutedEventArgs e)
        {
            var listBox = sender as ListBox;
            if (listBox != null)
            {
                //Check parent is popup
                var popup = listBox.Parent as Popup;
                if (popup != null)
                {
                    //Check behavior
                    var btn = popup.PlacementTarget as FrameworkElement;
                    if (btn != null && GetPlacement(btn) == EPlacement.BOTTOM_ALIGN_RIGHT)
                    {
                        popup.HorizontalOffset = -(listBox.ActualWidth - btn.ActualWidth);
                    }
                }
            }
        }

        private static void popup_Loaded(object sender, RoutedEventArgs e)
        {
            var popup = sender as Popup;
            if (popup != null)
            {
                popup.Placement = PlacementMode.RelativePoint;
                var buttonWidth = ((FrameworkElement)popup.PlacementTarget).ActualWidth;
            }
        }

        /// <summary>
        /// Run the chosen menu item
        /// </summary>
        private static void listBox_SelectionChanged(object sender, SelectionChangedEventArgs e, FrameworkElement element, Popup popup)
        {
            // SelectionChanged also fires when the selection is cleared; SelectedItem is then null
            // and nothing runs.
            try
            {
                var list = sender as ListBox;
                if (list != null)
                {
                    var collection = GetContent(element);
                    // Clearing every item first leaves at most the newly chosen one marked. A null
                    // Content collection throws here, and the exception is caught and logged
                    // below.
                    foreach (var item in collection)
                    {
                        item.IsSelected = false;
                    }
                    // Items must be CMenuItem, and any other IMenuItem makes this cast throw,
                    // which is caught and logged.
                    var selected = ((CMenuItem)list.SelectedItem);
                    if (selected != null)
                    {
                        selected.Sender = element;
                        // The element's Command wins, so one command on the element can serve
                        // every item.
                        var command = GetCommand(element) ?? selected.Command;
                        if (command != null)
                        {
                            selected.Parameter = GetCommandParameter(element) ?? selected.Parameter;
                            var parameter = (object)selected ?? selected.Parameter;
                            command?.Execute(parameter);
                        }
                        // Raised after the command has run, so handlers see any changes the
                        // command made to the item.
                        var myEvent = new ChooseMenuEventArgs(ChooseMenuEvent) { MenuItem = selected };
                        element.RaiseEvent(myEvent);
                        selected.IsSelected = GetSelectable(element);
                        // The closed popup is dropped, and the next click builds a new one.
                        popup.IsOpen = false;
                    }
                }
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
            }
        }
    }
}
