/*
 * Lays out its children as one horizontal row of tabs and draws a black underline bar in a second
 * row that slides and resizes to the chosen tab. On Loaded, buildHorizontalMenu gives each child
 * an auto-width column, dims it to half opacity, hooks its mouse and visibility events and records
 * its rendered width. The bar's offset is the sum of the recorded widths of the children before
 * the selected one. Selecting a tab, by mouse click or through SelectItemByName, raises Click,
 * runs Command and writes SelectItem with a key taken from ItemName, Name or child index, then
 * animates the bar. The current selection is held in a static field, so all MyTabMenu instances
 * and all Selected writes share it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Windows.Input;

namespace QuabeNor
{
    public class MyTabMenu : Grid
    {
        /// <summary>
        /// Setting Selected to true on any element records it as the shared selection; setting it
        /// to false is ignored, so clearing it does not unselect anything.
        /// </summary>
        public static readonly DependencyProperty SelectedProperty = 
            DependencyProperty.RegisterAttached("Selected", typeof(bool), typeof(MyTabMenu), new PropertyMetadata(onSelectedChanged));
        /// <summary>
        /// SelectItem uses the same callback, but its value is a string, so the bool test in
        /// onSelectedChanged never records a selection from it; selectItem writes it as an output
        /// of the chosen key.
        /// </summary>
        public static readonly DependencyProperty SelectItemProperty = 
            DependencyProperty.RegisterAttached(nameof(SelectItem), typeof(string), typeof(MyTabMenu), new PropertyMetadata(onSelectedChanged));

        public static readonly DependencyProperty ItemNameProperty = 
            DependencyProperty.RegisterAttached("ItemName", typeof(string), typeof(MyTabMenu));
        public static readonly DependencyProperty CommandProperty = 
            DependencyProperty.RegisterAttached(nameof(Command), typeof(ICommand), typeof(MyTabMenu));
        /// <summary>
        /// Height of the underline bar, 4 by default; a change after the bar exists is applied at
        /// once by onCartHeightChanged.
        /// </summary>
        public static readonly DependencyProperty CartHeightProperty = 
            DependencyProperty.RegisterAttached(nameof(CartHeight), typeof(double), typeof(MyTabMenu), new PropertyMetadata((double)4) { PropertyChangedCallback = onCartHeightChanged });

        /// <summary>
        /// Keyed by column index, which matches the child index for every child placed before
        /// _scoutGrid, because _scoutGrid is appended last; collapsed children are stored as 0.
        /// </summary>
        private readonly Dictionary<int, double> _elementWidths = new Dictionary<int, double>();

        /// <summary>
        /// Grey strip holding the bar; its RenderTransform is moved to place the bar under the
        /// selected tab.
        /// </summary>
        private Grid _parentBar;
        /// <summary>
        /// Transparent host for the bar in row 1; once it is in Children, later builds reuse the
        /// bar instead of creating a new one.
        /// </summary>
        private Grid _scoutGrid;
        private Rectangle _selectedBar;
        /// <summary>
        /// Static, so a selection made in one menu or through the Selected property is seen by
        /// every instance.
        /// </summary>
        private static FrameworkElement _selectedItem;

        private static void onSelectedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is FrameworkElement element && e.NewValue is bool isSelected && isSelected)
            {
                _selectedItem = element;
            }
        }

        /// <summary>
        /// The sender passed to handlers is the selected item's key string, not the menu.
        /// </summary>
        public event RoutedEventHandler Click;

        public static bool GetSelected(DependencyObject dobj)
        {
            return (bool)dobj.GetValue(SelectedProperty);
        }

        public static void SetSelected(DependencyObject dobj, bool value)
        {
            dobj.SetValue(SelectedProperty, value);
        }

        public static string GetItemName(DependencyObject dobj)
        {
            return (string)dobj.GetValue(ItemNameProperty);
        }

        public static void SetItemName(DependencyObject dobj, string value)
        {
            dobj.SetValue(ItemNameProperty, value);
        }

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public double CartHeight
        {
            get => (double)GetValue(CartHeightProperty);
            set => SetValue(CartHeightProperty, value);
        }

        public string SelectItem
        {
            get => (string)GetValue(SelectItemProperty);
            set => SetValue(SelectItemProperty, value);
        }

        public MyTabMenu()
        {
            // Layout rounding makes the measured ActualWidth values snap to whole device pixels,
            // so the summed offsets line up with the tabs.
            this.UseLayoutRounding = true;
            this.Loaded += onLoaded;
        }

        public void SelectItemByName(string itemName)
        {
            // First throws when no child has this ItemName. With no current selection yet, the
            // item is only recorded and the first build picks it up.
            UIElement item = Children.Cast<UIElement>().First(u => GetItemName(u) == itemName);
            if (_selectedItem == null)
            {
                _selectedItem = item as FrameworkElement;
                return;
            }
            // selectItem, and with it Click and Command, runs only when the named item differs
            // from the current selection.
            if (GetItemName(_selectedItem) != itemName)
            {
                selectItem(item as FrameworkElement);
            }
        }

        private static void onCartHeightChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Before the first build the bar does not exist yet; it then takes CartHeight when it
            // is created.
            if (d is MyTabMenu myTabMenu && myTabMenu._selectedBar != null)
            {
                myTabMenu._selectedBar.Height = (double)e.NewValue;
            }
        }

        private void onLoaded(object sender, RoutedEventArgs e)
        {
            if (_selectedItem != null)
            {
                // If this menu has no child with the same ItemName as the recorded element, the
                // build falls back to the first child.
                _selectedItem = Children.Cast<FrameworkElement>().FirstOrDefault(u => GetItemName(_selectedItem) == GetItemName(u));
            }
            // Building waits for Loaded because ActualWidth is only meaningful after layout has
            // run.
            buildHorizontalMenu();
        }

        /// <summary>
        /// Rebuilds the grid from scratch on every call, so it can be re-run whenever a child's
        /// visibility changes; widths and columns are re-measured each time.
        /// </summary>
        private void buildHorizontalMenu()
        {
            _elementWidths.Clear();
            ColumnDefinitions.Clear();
            RowDefinitions.Clear();
            // Row 0 holds the tabs and row 1 the bar, both sized to content.
            RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
            RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
            int columnCount = 0;
            foreach (object child in Children)
            {
                // The bar host is skipped so it never gets a tab column or a width entry.
                if (child == _scoutGrid)
                {
                    continue;
                }
                if (child is FrameworkElement frameworkElement)
                {
                    setChildProperties(frameworkElement);
                    double width = 0.0;
                    // A collapsed child adds nothing to the offsets of the tabs after it, even
                    // though it still gets a column.
                    if (frameworkElement.Visibility != Visibility.Collapsed)
                    {
                        width = frameworkElement.ActualWidth + frameworkElement.Margin.Left + frameworkElement.Margin.Right;
                    }
                    _elementWidths.Add(columnCount, width);
                }
                // Every child gets a column, but only FrameworkElements get a width entry.
                ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Auto) });
                SetColumn((UIElement)child, columnCount);
                SetRow((UIElement)child, 0);
                columnCount++;
            }
            // With no usable selection the first child becomes selected.
            if (_selectedItem == null || _selectedItem.Visibility == Visibility.Collapsed)
            {
                _selectedItem = (FrameworkElement)Children[0];
            }
            _selectedItem.Opacity = 1.0;
            // First build only: create the bar, its strip and the host grid.
            if (!Children.Contains(_scoutGrid))
            {
                _selectedBar = new Rectangle
                {
                    Width = _selectedItem.ActualWidth,
                    Height = CartHeight,
                    Fill = Brushes.Black,
                    UseLayoutRounding = true
                };
                _parentBar = new Grid
                {
                    Background = Brushes.Gainsboro,
                    HorizontalAlignment = HorizontalAlignment.Left
                };
                _parentBar.Children.Add(_selectedBar);
                double x = getPositionOfElement(_selectedItem);
                TransformGroup transformGroup = new TransformGroup();
                TranslateTransform translateTransform = new TranslateTransform(x, 0.0);
                transformGroup.Children.Add(translateTransform);
                // moveParentBar animates TranslateTransform.XProperty on RenderTransform, so this
                // must stay a TranslateTransform.
                _parentBar.RenderTransform = translateTransform;
                _scoutGrid = new Grid
                {
                    Background = Brushes.Transparent
                };
                _scoutGrid.Children.Add(_parentBar);
                Children.Add(_scoutGrid);
            }
            else
            {
                // On a rebuild, selectItem re-raises Click and Command with the same key and moves
                // the bar to the re-measured offset.
                selectItem(_selectedItem);
            }
            SetRow(_scoutGrid, 1);
            // The bar row spans all tab columns so the strip can travel under any of them.
            SetColumnSpan(_scoutGrid, columnCount);
            SetColumn(_scoutGrid, 0);
        }

        /// <summary>
        /// Prepares one child as a tab: centred, bottom-aligned, dimmed to 0.5 and wired to the
        /// menu's handlers.
        /// </summary>
        private void setChildProperties(FrameworkElement frameworkElement)
        {
            frameworkElement.HorizontalAlignment = HorizontalAlignment.Center;
            frameworkElement.UseLayoutRounding = true;
            frameworkElement.VerticalAlignment = VerticalAlignment.Bottom;
            frameworkElement.Opacity = 0.5;
            // Handlers are removed before being added so repeated builds do not stack duplicate
            // subscriptions.
            frameworkElementResetEvent(frameworkElement);
            frameworkElement.MouseUp += frameworkElement_MouseUp;
            frameworkElement.MouseEnter += frameworkElement_MouseEnter;
            frameworkElement.MouseLeave += frameworkElement_MouseLeave;
            frameworkElement.IsVisibleChanged += frameworkElement_IsVisibleChanged;
            frameworkElement.Unloaded += frameworkElement_Unloaded;
            // Forces layout so ActualWidth is current when buildHorizontalMenu reads it right
            // after this call.
            frameworkElement.UpdateLayout();
        }

        private void frameworkElement_Unloaded(object sender, RoutedEventArgs e)
        {
            if (sender is FrameworkElement frameworkElement)
            {
                // Detaching on Unloaded stops a removed child from still driving selection or
                // rebuilds.
                frameworkElementResetEvent(frameworkElement);
            }
        }

        private void frameworkElementResetEvent(FrameworkElement frameworkElement)
        {
            frameworkElement.MouseUp -= frameworkElement_MouseUp;
            frameworkElement.MouseEnter -= frameworkElement_MouseEnter;
            frameworkElement.MouseLeave -= frameworkElement_MouseLeave;
            frameworkElement.IsVisibleChanged -= frameworkElement_IsVisibleChanged;
            frameworkElement.Unloaded -= frameworkElement_Unloaded;
        }

        private void frameworkElement_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Showing or hiding any tab changes the offsets of the tabs after it, so the whole
            // menu is rebuilt.
            buildHorizontalMenu();
        }

        private void frameworkElement_MouseLeave(object sender, MouseEventArgs e)
        {
            if (sender is FrameworkElement frameworkElement && frameworkElement != _selectedItem)
            {
                // Hover highlight ends, except on the selected tab, which keeps full opacity.
                frameworkElement.Opacity = 0.5;
            }
        }

        private void frameworkElement_MouseEnter(object sender, MouseEventArgs e)
        {
            if (sender is FrameworkElement frameworkElement)
            {
                frameworkElement.Opacity = 1.0;
            }
        }

        private void frameworkElement_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (sender is FrameworkElement frameworkElement && frameworkElement != _selectedItem)
            {
                selectItem(frameworkElement);
            }
        }

        /// <summary>
        /// Makes the element the selection, computes its key, notifies listeners in the order
        /// Click, Command, SelectItem, then animates the bar.
        /// </summary>
        private void selectItem(FrameworkElement element)
        {
            if (element != _selectedItem)
            {
                _selectedItem.Opacity = 0.5;
                _selectedItem = element;
                _selectedItem.Opacity = 1.0;
            }
            string itemKey = GetItemName(_selectedItem);
            if (string.IsNullOrWhiteSpace(itemKey))
            {
                itemKey = _selectedItem.Name;
            }
            // Fallback key is the child index; for example a third child with no ItemName and no
            // Name gives "2".
            if (string.IsNullOrWhiteSpace(itemKey))
            {
                itemKey = Children.IndexOf(_selectedItem).ToString();
            }
            this.Click?.Invoke(itemKey, new RoutedEventArgs());
            Command?.Execute(itemKey);
            SelectItem = itemKey;
            moveParentBar();
            resizeSelectedBar();
        }

        /// <summary>
        /// Animates the strip from its current rendered X to the item's offset plus its left margin
        /// over 200 ms; BackEase in EaseIn mode with amplitude 0.5 first pulls slightly back before
        /// moving.
        /// </summary>
        private void moveParentBar()
        {
            double itemOffset = getPositionOfElement(_selectedItem);
            // TransformToAncestor includes the running RenderTransform, so a click during an
            // animation starts from where the bar currently is.
            Point point = _parentBar.TransformToAncestor(this).Transform(new Point(0.0, 0.0));
            DoubleAnimation dbAn = new DoubleAnimation(point.X, itemOffset + _selectedItem.Margin.Left, TimeSpan.FromMilliseconds(200.0))
            {
                EasingFunction = new BackEase
                {
                    EasingMode = EasingMode.EaseIn,
                    Amplitude = 0.5
                }
            };
            _parentBar.RenderTransform.BeginAnimation(TranslateTransform.XProperty, dbAn);
        }

        /// <summary>
        /// Sums the recorded widths of all children before the element; with widths 80, 60 and 100,
        /// the third child's offset is 80 + 60 = 140.
        /// </summary>
        private double getPositionOfElement(FrameworkElement element)
        {
            int index = Children.IndexOf(element);
            double offset = 0.0;
            for (int i = 0; i < index; i++)
            {
                offset += _elementWidths[i];
            }
            return offset;
        }

        private void resizeSelectedBar()
        {
            // Width starts changing 50 ms after the move begins and runs for 150 ms, from the
            // bar's current width to the selected item's ActualWidth.
            DoubleAnimation dbAn = new DoubleAnimation(_selectedBar.Width, _selectedItem.ActualWidth, TimeSpan.FromMilliseconds(150.0))
            {
                BeginTime = TimeSpan.FromMilliseconds(50.0)
            };
            _selectedBar.BeginAnimation(FrameworkElement.WidthProperty, dbAn);
        }
    }
}
