/*
 * Gives controls an auto-complete drop-down in two ways, all sharing the static popup, list box
 * and 200 ms timer fields. Setting ItemsSource on a TextBox whose IsSearchOnSeldarexServer is
 * false hooks its text, focus and key events; each text change keeps the items that start with the
 * typed text and shows them in a new or reused popup. Each ValueToSearch change builds a list box
 * bound to ItemsSource, and every change in its item count restarts the timer, whose tick opens or
 * closes the popup. Choosing an item sets SelectedItem and closes the popup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using TWS_Logger;
using ZenvoTec.Extensions;

namespace QuabeNor.Behavior
{
    /// <summary>
    /// All members are static, so an instance carries no state of its own.
    /// </summary>
    public class AutoCompleteBoxBehavior : DependencyObject
    {
        #region Properties

        /// <summary>
        /// The default collection in the metadata is one instance shared by every object that never
        /// sets ItemsSource. A default is not a change, so onItemsSourceChanged runs only once a
        /// value is actually set.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.RegisterAttached("ItemsSource", typeof(IEnumerable), typeof(AutoCompleteBoxBehavior), new PropertyMetadata(new ObservableCollection<object>(), new PropertyChangedCallback(onItemsSourceChanged)));
        public static readonly DependencyProperty DisplayMemberPathProperty = DependencyProperty.RegisterAttached("DisplayMemberPath", typeof(string), typeof(AutoCompleteBoxBehavior), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.NotDataBindable));
        /// <summary>
        /// Bindings on SelectedItem are two-way unless they say otherwise, so a selection made in
        /// either kind of list box reaches the bound source.
        /// </summary>
        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.RegisterAttached("SelectedItem", typeof(object), typeof(AutoCompleteBoxBehavior), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Registered with Register rather than as an attached property, yet read from any object
        /// through the accessors below. Its value is read only when ItemsSource changes, so it has
        /// to be in place before ItemsSource is set for the text box handlers to be skipped.
        /// </summary>
        public static readonly DependencyProperty IsSearchOnSeldarexServerProperty = DependencyProperty.Register("IsSearchOnSeldarexServer", typeof(bool), typeof(AutoCompleteBoxBehavior));

        /// <summary>
        /// Only the fact that this value changed matters: onValueToSearchChanged never reads the
        /// new string.
        /// </summary>
        public static readonly DependencyProperty ValueToSearchProperty = DependencyProperty.RegisterAttached("ValueToSearch", typeof(string), typeof(AutoCompleteBoxBehavior), new PropertyMetadata(string.Empty, new PropertyChangedCallback(onValueToSearchChanged)));

        /// <summary>
        /// One popup for every control. The text-box path may replace it with a new popup, while
        /// the ValueToSearch path creates it once and reuses it.
        /// </summary>
        private static Popup _popup;
        private static MyListBox _listBoxSearchResult;

        /// <summary>
        /// Debounces count changes, because each openOrClosePopup call restarts it and only the
        /// last count decides. Example: counts 3 and then 0 arriving 100 ms apart lead to one tick,
        /// 200 ms after the second, which sees 0 and closes the popup.
        /// </summary>
        private static readonly DispatcherTimer _timerToOpenOrClosePopup = new DispatcherTimer { Interval = new TimeSpan(0, 0, 0, 0, 200) };
        /// <summary>
        /// Guards the Tick subscription so each tick runs the handler once, however many controls
        /// use the behavior.
        /// </summary>
        private static bool _isInitTimer = false;
        /// <summary>
        /// Latest item count passed to openOrClosePopup; read only by the tick.
        /// </summary>
        private static int _countResult = 0;

        public static IEnumerable GetItemsSource(DependencyObject obj)
        {
            return (IEnumerable)obj.GetValue(ItemsSourceProperty);
        }

        public static void SetItemsSource(DependencyObject obj, IEnumerable value)
        {
            obj.SetValue(ItemsSourceProperty, value);
        }

        public static string GetDisplayMemberPath(DependencyObject obj)
        {
            return (string)(obj.GetValue(DisplayMemberPathProperty));
        }

        public static void SetDisplayMemberPath(DependencyObject obj, string value)
        {
            obj.SetValue(DisplayMemberPathProperty, value);
        }

        public static object GetSelectedItem(DependencyObject obj)
        {
            return obj.GetValue(SelectedItemProperty);
        }

        public static void SetSelectedItem(DependencyObject obj, object value)
        {
            obj.SetValue(SelectedItemProperty, value);
        }

        public static bool GetIsSearchOnSeldarexServer(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsSearchOnSeldarexServerProperty);
        }

        public static void SetIsSearchOnSeldarexServer(DependencyObject obj, object value)
        {
            obj.SetValue(IsSearchOnSeldarexServerProperty, value);
        }

        public static string GetValueToSearch(DependencyObject obj)
        {
            return (string)obj.GetValue(ValueToSearchProperty);
        }

        public static void SetValueToSearch(DependencyObject obj, string value)
        {
            obj.SetValue(ValueToSearchProperty, value);
        }

        #endregion

        #region private methods

        /// <summary>
        /// The list box is built first so the popup can take it as its child below. For an object
        /// that is not a Control the popup and timer are left as they are, but the ItemsSource
        /// count still restarts the timer.
        /// </summary>
        private static void onValueToSearchChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            initListboxResult(d);

            if (d is Control control)
            {
                if (_popup == null)
                {
                    // StaysOpen false lets a click outside close the popup; MaxHeight 250 bounds
                    // the list.
                    _popup = new Popup
                    {
                        StaysOpen = false,
                        AllowsTransparency = true,
                        Margin = new Thickness(0),
                        PopupAnimation = PopupAnimation.Slide,
                        MinHeight = 30,
                        MinWidth = 150,
                        MaxHeight = 250
                    };
                }

                if (!_isInitTimer)
                {
                    _timerToOpenOrClosePopup.Tick += _timerToOpenOrClosePopup_Tick;
                    _isInitTimer = true;
                }

                // Each change moves the shared popup under the control that raised it and installs
                // the current list box as its child.
                _popup.PlacementTarget = control;
                _popup.Placement = PlacementMode.Bottom;
                _popup.Child = _listBoxSearchResult;

                // Before layout ActualWidth is 0, so the width set for an earlier control stays.
                if (control.ActualWidth > 0)
                {
                    _popup.Width = control.ActualWidth;
                }
            }

            // Counting enumerates the whole source; the count goes through the timer instead of
            // opening the popup directly.
            if (GetItemsSource(d) != null)
            {
                openOrClosePopup(GetItemsSource(d).Cast<object>().Count());
            }
        }

        /// <summary>
        /// The timer is stopped first, so each restart yields one tick. A count of 0 closes an open
        /// popup; any other count shows the current list box if the popup is closed.
        /// </summary>
        private static void _timerToOpenOrClosePopup_Tick(object sender, EventArgs e)
        {
            _timerToOpenOrClosePopup.Stop();

            if (_countResult == 0)
            {
                if (_popup != null && _popup.IsOpen)
                {
                    _popup.IsOpen = false;
                }

                return;
            }


            if (_listBoxSearchResult != null && !_popup.IsOpen)
            {
                _popup.Child = _listBoxSearchResult;
                _popup.IsOpen = true;
            }
        }

        /// <summary>
        /// Stopping and starting pushes the tick 200 ms past the latest call.
        /// </summary>
        private static void openOrClosePopup(int countResult)
        {
            _countResult = countResult;

            _timerToOpenOrClosePopup.Stop();
            _timerToOpenOrClosePopup.Start();

            CLogger.Debug("countResult : " + countResult);
        }

        /// <summary>
        /// Builds the list only for a framework element with a width; any other object keeps the
        /// previous list.
        /// </summary>
        private static void initListboxResult(DependencyObject d)
        {
            if (d is FrameworkElement element && element.ActualWidth > 0)
            {
                // A fresh list box per call. The handlers below capture d, so a selection goes to
                // the element whose change built this list box.
                _listBoxSearchResult = new MyListBox();
                _listBoxSearchResult.ItemContainerStyle = (Style)Application.Current.Resources["ListBoxItemStyle.MenuAutoCompleteRules"];
                ((INotifyCollectionChanged)_listBoxSearchResult.Items).CollectionChanged += (s, args) =>
                {
                    // Every add, remove or reset in the bound collection feeds the new count to
                    // the timer, so items arriving after this call still open or close the popup.
                    openOrClosePopup(((ItemCollection)s).Count);
                };

                _listBoxSearchResult.SelectionChanged += (s, args) =>
                {
                    var item = ((MyListBox)s).SelectedItem;
                    // A null selection, such as one cleared when the items are replaced, still
                    // closes the popup.
                    if (item != null)
                    {
                        SetSelectedItem(d, item);
                    }

                    _popup.IsOpen = false;
                };

                // set resource on listbox.
                var binding = new Binding();
                // A binding with a Source and no Path binds ItemsSource to that collection itself,
                // namely the one set on d when this list box is built.
                binding.Source = GetItemsSource(d);
                _listBoxSearchResult.SetBinding(ItemsControl.ItemsSourceProperty, binding);

                // MinWidth follows the element width, which the condition above keeps positive.
                _listBoxSearchResult.MinWidth = element.ActualWidth;
                _listBoxSearchResult.MinHeight = 28;
                _listBoxSearchResult.BorderThickness = new Thickness(1);
                _listBoxSearchResult.BorderBrush = new SolidColorBrush(Colors.Black);
            }
        }

        /// <summary>
        /// Handlers are removed before being added, so setting ItemsSource again never doubles
        /// them. A new value that is not IEnumerable, null included, leaves the text box unhooked.
        /// </summary>
        private static void onItemsSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Add this behavior only if source is textbox and search on the client.
            if (d is TextBox && !GetIsSearchOnSeldarexServer(d))
            {
                TextBox container = d as TextBox;
                container.TextChanged -= onTextChanged;
                container.GotFocus -= TxtBox_GotFocus;
                container.KeyUp -= TxtBox_KeyUp;

                if (e.NewValue is IEnumerable)
                {
                    container.TextChanged += onTextChanged;
                    container.GotFocus += TxtBox_GotFocus;
                    container.KeyUp += TxtBox_KeyUp;
                }
            }
        }

        /// <summary>
        /// Selecting the first suggestion runs the list box's selection handler, which fills in the
        /// text and closes the popup.
        /// </summary>
        private static void TxtBox_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down && _popup != null && _popup.IsOpen)
            {
                ListBox list = (ListBox)_popup.Child;
                list.SelectedItem = list.Items.Cast<object>().FirstOrDefault();
            }
        }

        /// <summary>
        /// Re-runs the text logic with no event arguments, which onTextChanged never reads, so
        /// focusing a box that already holds text shows its suggestions again.
        /// </summary>
        private static void TxtBox_GotFocus(object sender, RoutedEventArgs e)
        {
            onTextChanged(sender, null);
        }

        /// <summary>
        /// Reuses the list box of an open popup or else makes a new one. An exact match then closes
        /// the popup; otherwise the prefix matches are shown, and no match closes it.
        /// </summary>
        private static void onTextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox txtBox = sender as TextBox;

            if (txtBox != null)
            {
                // Blank or whitespace text only closes the popup; nothing is filtered.
                if (_popup != null && string.IsNullOrWhiteSpace(txtBox.Text))
                {
                    _popup.IsOpen = false;
                    return;
                }

                if (!string.IsNullOrWhiteSpace(txtBox.Text))
                {
                    MyListBox listBox;

                    // get popup already open for listbox
                    if (_popup != null && _popup.IsOpen)
                    {
                        // The open popup's child is cast to MyListBox; both paths in this class
                        // put a MyListBox there.
                        listBox = (MyListBox)_popup.Child;
                    }
                    else
                    {
                        // A new list box each time the popup is closed; its style key differs from
                        // the one used by the ValueToSearch path.
                        listBox = new MyListBox
                        {
                            DisplayMemberPath = GetDisplayMemberPath(txtBox),
                            BorderThickness = new Thickness(1),
                            BorderBrush = new SolidColorBrush(Colors.Black),
                            ItemContainerStyle = (Style)Application.Current.Resources["ListBoxItemStyle.MenuAutoComplete"]
                        };
                        // Writing txtBox.Text below raises TextChanged while the popup is still
                        // open, so onTextChanged runs again before this handler closes the popup.
                        listBox.SelectionChanged += (s, args) =>
                        {
                            var item = ((MyListBox)s).SelectedItem;
                            if (item != null)
                            {
                                // When DisplayMemberPath is set it must name a string property of
                                // the item; otherwise the lookup or the cast throws.
                                string displayMemberPath = GetDisplayMemberPath(txtBox);
                                txtBox.Text = string.IsNullOrWhiteSpace(displayMemberPath) ? item.ToString() : (string)item.GetType().GetProperty(displayMemberPath).GetValue(item);
                                // An item with a UserData property gets the DisplayMemberPath
                                // string written into it.
                                var prop = item.GetType().GetProperty("UserData");

                                if (prop != null)
                                {
                                    string valueMember = GetDisplayMemberPath(txtBox);

                                    prop.SetValue(item, valueMember);
                                }

                                // Runs after the nested TextChanged pass, so SelectedItem ends as
                                // the clicked item whatever that pass wrote.
                                SetSelectedItem(txtBox, item);
                            }

                            _popup.IsOpen = false;
                        };
                    }

                    var source = GetItemsSource(txtBox);
                    var filteredSource = filterSource(source, txtBox);

                    // An exact match sets the first prefix match as SelectedItem and closes the
                    // popup. If the popup is already closed, nothing happens at all.
                    if (superChecker(source, txtBox))
                    {
                        if (_popup != null && _popup.IsOpen)
                        {
                            SetSelectedItem(txtBox, filteredSource.Cast<object>().FirstOrDefault());
                            _popup.IsOpen = false;
                        }
                    }
                    else
                    {
                        // If no popup is available, create a new popup containing listBox
                        if (_popup == null || !_popup.IsOpen)
                        {
                            // The closed popup is discarded and a new one is built for this text
                            // box only when there is at least one match; its MinWidth is the box
                            // width at that moment.
                            if (filteredSource.Cast<object>().Count() > 0)
                            {
                                _popup = new Popup
                                {
                                    PlacementTarget = txtBox,
                                    Placement = PlacementMode.Bottom,
                                    StaysOpen = false,
                                    MinWidth = txtBox.ActualWidth,
                                    AllowsTransparency = true,
                                    Margin = new Thickness(0),
                                    PopupAnimation = PopupAnimation.Slide,
                                };

                                listBox.ItemsSource = filteredSource;
                                _popup.Child = listBox;
                                _popup.IsOpen = true;
                            }
                        }
                        else
                        {
                            // With the popup open, only the items are swapped.
                            listBox.ItemsSource = filteredSource;
                        }

                        // if there is no match and there is a popup open, we close the popup
                        if (filteredSource.Cast<object>().Count() == 0 && _popup != null)
                        {
                            _popup.IsOpen = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when an item's display value equals the text once both are lowered and
        /// passed through ConvertWithoutAccent. The comparison sits inside the DisplayMemberPath
        /// check, so with no path the result is always false; when an item lacks the named
        /// property, its ToString value is compared instead. Example: path Name, item Name "Paris"
        /// and text "PARIS" both lower to "paris" and match.
        /// </summary>
        private static bool superChecker(IEnumerable source, TextBox txtBox)
        {
            var displayMemberPath = GetDisplayMemberPath(txtBox);

            // A null entry in the source throws at item.ToString().
            foreach (var item in source)
            {
                var valueToCompare = item.ToString().ToLower().ConvertWithoutAccent();

                if (!string.IsNullOrWhiteSpace(displayMemberPath))
                {
                    PropertyInfo pi = item.GetType().GetProperty(displayMemberPath);

                    if (pi != null)
                    {
                        valueToCompare = pi.GetValue(item)?.ToString().ToLower().ConvertWithoutAccent();
                    }

                    if (valueToCompare != null && valueToCompare == txtBox.Text.ToLower().ConvertWithoutAccent())
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Keeps, in source order, items whose display value starts with the typed text, with both
        /// lowered and passed through ConvertWithoutAccent. With a DisplayMemberPath, it drops any
        /// item whose value equals one already kept. Example: path Name and text "pa" over Paris,
        /// PARIS and Lyon give only the first Paris, because PARIS repeats a kept value and Lyon
        /// does not start with "pa".
        /// </summary>
        private static IEnumerable filterSource(IEnumerable source, TextBox txtBox)
        {
            var displayMemberPath = GetDisplayMemberPath(txtBox);
            List<object> filteredResult = new List<object>();

            foreach (var item in source)
            {
                PropertyInfo pi;
                var valueToCompare = item.ToString().ToLower().ConvertWithoutAccent();

                if (!string.IsNullOrWhiteSpace(displayMemberPath))
                {
                    pi = item.GetType().GetProperty(displayMemberPath);

                    if (pi != null)
                    {
                        // A null property value leaves valueToCompare null, which excludes the
                        // item.
                        valueToCompare = pi.GetValue(item)?.ToString().ToLower().ConvertWithoutAccent();

                        // Duplicates are checked only against items already kept, reading the same
                        // property from each of them.
                        if (filteredResult.Where(el => pi.GetValue(el)?.ToString().ToLower().ConvertWithoutAccent() == valueToCompare).Count() > 0)
                        {
                            valueToCompare = null;
                        }
                    }
                }

                if (valueToCompare != null && valueToCompare.StartsWith(txtBox.Text.ToLower().ConvertWithoutAccent()))
                {
                    filteredResult.Add(item);
                }
            }

            return filteredResult;
        }
        #endregion
    }
}
