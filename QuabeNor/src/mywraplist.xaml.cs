/*
 * ListBox that lays its items out in a virtualizing wrap panel and sizes them from the available
 * width, MinItemWidth, MaxItemWidth and ItemHeight. Among the other MyWrapList controls found near
 * it in the visual tree, the one with the most items computes the width. It then copies its
 * panel's ItemSize to the visible others, so their grids line up. updateItemSize runs when the
 * panel loads, when the width or a sizing property changes, and when the bound collection changes.
 * Selecting an item clears the selection in those other lists, and drag-and-drop highlights the
 * target and forwards dropped data to DropCommand.
 */
using GalaSoft.MvvmLight;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace QuabeNor
{
    /// <summary>
    /// Logica di interazione per MyWrapList.xaml
    /// </summary>
    public partial class MyWrapList : ListBox
    {
        // Using a DependencyProperty as the backing store for MinItemWidth.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty MinItemWidthProperty = DependencyProperty.RegisterAttached("MinItemWidth", typeof(double), typeof(MyWrapList), new PropertyMetadata(250D, onUpdate));
        /// <summary>
        /// Default 250; changing this, MaxItemWidth or ItemHeight reruns updateItemSize through
        /// onUpdate.
        /// </summary>
        public double MinItemWidth
        {
            get { return (double)GetValue(MinItemWidthProperty); }
            set { SetValue(MinItemWidthProperty, value); }
        }

        // Using a DependencyProperty as the backing store for MaxItemWidth.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty MaxItemWidthProperty = DependencyProperty.RegisterAttached("MaxItemWidth", typeof(double), typeof(MyWrapList), new PropertyMetadata(Double.NaN, onUpdate));
        /// <summary>
        /// NaN, the default, makes calculateItemWidth use twice the effective minimum width as the
        /// cap.
        /// </summary>
        public double MaxItemWidth
        {
            get { return (double)GetValue(MaxItemWidthProperty); }
            set { SetValue(MaxItemWidthProperty, value); }
        }

        // Using a DependencyProperty as the backing store for ItemHeight.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty ItemHeightProperty = DependencyProperty.RegisterAttached("ItemHeight", typeof(double), typeof(MyWrapList), new PropertyMetadata(75D, onUpdate));
        public double ItemHeight
        {
            get { return (double)GetValue(ItemHeightProperty); }
            set { SetValue(ItemHeightProperty, value); }
        }

        public static readonly DependencyProperty DragTypeProperty = DependencyProperty.RegisterAttached("DragType",
                                                                                                        typeof(Type), typeof(MyWrapList), new PropertyMetadata(null));
        public Type DragType
        {
            get => (Type)GetValue(DragTypeProperty);
            set => SetValue(DragTypeProperty, value);
        }

        /// <summary>
        /// Data types that onDragEnter checks before highlighting the drop target.
        /// </summary>
        public static readonly DependencyProperty DragTypesProperty = DependencyProperty.RegisterAttached("DragTypes",
                                                                                                typeof(Type[]), typeof(MyWrapList), new PropertyMetadata(null));
        public Type[] DragTypes
        {
            get => (Type[])GetValue(DragTypesProperty);
            set => SetValue(DragTypesProperty, value);
        }

        /// <summary>
        /// Receives a tuple of the dropped object and the DataContext of the Grid it was dropped
        /// on.
        /// </summary>
        public static readonly DependencyProperty DropCommandProperty = DependencyProperty.RegisterAttached("DropCommand",
                typeof(System.Windows.Input.ICommand), typeof(MyWrapList));
        public System.Windows.Input.ICommand DropCommand
        {
            get => (System.Windows.Input.ICommand)GetValue(DropCommandProperty);
            set => SetValue(DropCommandProperty, value);
        }

        public static readonly DependencyProperty DropCommandParameterProperty = DependencyProperty.RegisterAttached("DropCommandParameter",
                typeof(object), typeof(MyWrapList));
        public object DropCommandParameter
        {
            get => GetValue(DropCommandParameterProperty);
            set => SetValue(DropCommandParameterProperty, value);
        }

        /// <summary>
        /// Set when the panel raises Loaded; until then updateItemSize does nothing.
        /// </summary>
        public WpfToolkit.Controls.VirtualizingWrapPanel VirtualizingWrap { get; private set; }
        /// <summary>
        /// Assumes the template's first visual child is a Border holding the ScrollViewer; any
        /// other template makes these casts throw.
        /// </summary>
        public ScrollViewer ScrollViewer => (ScrollViewer)VisualTreeHelper.GetChild((Border)VisualTreeHelper.GetChild(this, 0), 0);
        /// <summary>
        /// Can be null if the template lacks that part. updateItemSize then hits an exception,
        /// swallows it and leaves the sizes unchanged.
        /// </summary>
        public ScrollBar ScrollBar => ScrollViewer.Template.FindName("PART_VerticalScrollBar", ScrollViewer) as ScrollBar;

        public MyWrapList()
        {
            InitializeComponent();
            // Detaching on Unloaded pairs with the reattach in onLoaded.
            Unloaded += (s, args) =>
            {
                if (ItemsSource is INotifyCollectionChanged collection) collection.CollectionChanged -= onItemsCollectionChanged;
            };
        }

        private void onItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            updateItemSize();
        }

        public delegate void SelectionItemChangedEventHandler(Object sender, MouseButtonEventArgs e);
        public event SelectionItemChangedEventHandler SelectionItemChanged;

        private void onLoaded(object sender, RoutedEventArgs e)
        {
            if (ItemsSource is INotifyCollectionChanged iNotifyCollection)
            {
                // Removing before adding keeps repeated Loaded events from subscribing twice; a
                // newly assigned collection is attached here.
                iNotifyCollection.CollectionChanged -= onItemsCollectionChanged;
                iNotifyCollection.CollectionChanged += onItemsCollectionChanged;
            }
        }

        protected override void OnItemsSourceChanged(System.Collections.IEnumerable oldValue, System.Collections.IEnumerable newValue)
        {
            base.OnItemsSourceChanged(oldValue, newValue);
            // Detaches the old collection so its changes stop resizing this list.
            if (oldValue is INotifyCollectionChanged oldCollection) oldCollection.CollectionChanged -= onItemsCollectionChanged;
            updateItemSize();
        }

        private void onVirtualizingWrapPanelLoaded(object sender, RoutedEventArgs e)
        {
            if (sender is WpfToolkit.Controls.VirtualizingWrapPanel wrapPanel)
            {
                VirtualizingWrap = wrapPanel;
                updateItemSize();
            }
        }

        private void onSizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (e.WidthChanged) updateItemSize();
        }

        /// <summary>
        /// Only the added-items branch acts. Clearing the other lists sets their SelectedIndex to
        /// -1, and their own SelectionChanged then has no added items, so the clearing does not
        /// bounce back.
        /// </summary>
        private void onSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var index = SelectedIndex;
            var others = getAllOthersWrapLists(this);

            if (e.AddedItems.Count > 0)
            {
                foreach (var other in others) other.SelectedIndex = -1;
                SelectedIndex = index;

                // ContinueWith runs on a pool thread, so after the 25 ms delay the scroll is
                // marshalled to the UI thread with Dispatcher.Invoke.
                Task.Delay(25).ContinueWith(t =>
                {
                    Dispatcher.Invoke(() =>
                    {
                        ScrollIntoView(SelectedItem);
                    });
                }
                );
            }
        }

        /// <summary>
        /// Searches the visual descendants of the given object for MyWrapList controls other than
        /// this one. When none are found, it repeats from the logical Parent, so the result is the
        /// siblings under the nearest ancestor that has any; a null parent yields an empty
        /// sequence. The result is a lazy query, and each enumeration walks the tree again.
        /// </summary>
        private IEnumerable<MyWrapList> getAllOthersWrapLists(DependencyObject dependencyObject)
        {
            if (dependencyObject == null) return Array.Empty<MyWrapList>();
            var wrapLists = findVisualChildren<MyWrapList>(dependencyObject).Where(u => u != this);
            if (wrapLists.Count() == 0 && dependencyObject is FrameworkElement element) wrapLists = getAllOthersWrapLists(element.Parent);
            return wrapLists;
        }

        private void updateItemSize()
        {
            try
            {
                // Skipped in the designer, where the view-model base reports design mode.
                if (ViewModelBase.IsInDesignModeStatic) return;
                if (VirtualizingWrap != null)
                {
                    var wrapLists = getAllOthersWrapLists(this);

                    // Ties count as largest: with 5 items here and 5 in a sibling, both lists
                    // compute their own width.
                    bool maxContatsMe = true;
                    foreach (var wrapList in wrapLists)
                    {
                        if (Items.Count < wrapList.Items.Count)
                        {
                            maxContatsMe = false;
                            break;
                        }
                    }

                    if (maxContatsMe)
                    {
                        // Uses the panel's current width, this list's item count and the vertical
                        // scroll bar width; see calculateItemWidth.
                        var width = calculateItemWidth(VirtualizingWrap.ActualWidth, Items.Count, ScrollBar.ActualWidth);
                        VirtualizingWrap.ItemSize = new Size(width, ItemHeight);

                        foreach (var wrapList in wrapLists)
                        {
                            // Hidden siblings keep their old size until a later update.
                            if (wrapList.IsVisible) changeItemSizeOfDependencyWrapPanel(wrapList);
                        }
                    }
                    else
                    {
                        // A smaller list keeps the width it was given and only takes its own
                        // ItemHeight. While its ItemSize is still Size.Empty, the update retries
                        // every 10 ms until a size has been set, for example by the largest list.
                        if (!VirtualizingWrap.ItemSize.IsEmpty)
                        {
                            VirtualizingWrap.ItemSize = new Size(VirtualizingWrap.ItemSize.Width, ItemHeight);
                        }
                        else
                        {
                            Task.Delay(10)
                            .ContinueWith(t =>
                            {
                                Dispatcher.Invoke(() =>
                                {
                                    updateItemSize();
                                });
                            });
                        }
                    }

                    // Scrolls the selection back into view on the UI thread 25 ms later.
                    Task.Delay(25).ContinueWith(t =>
                    {
                        Dispatcher.Invoke(() =>
                        {
                            if (SelectedItem != null) ScrollIntoView(SelectedItem);
                        });
                    }
                    );
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Polls every 500 ms until the sibling's panel has loaded, then copies this list's
        /// ItemSize as it is at that moment.
        /// </summary>
        private void changeItemSizeOfDependencyWrapPanel(MyWrapList wrapList)
        {
            if (wrapList.VirtualizingWrap == null)
            {
                Task.Delay(500)
                .ContinueWith(t =>
                {
                    Dispatcher.Invoke(() =>
                    {
                        changeItemSizeOfDependencyWrapPanel(wrapList);
                    });
                });
                return;
            }

            wrapList.VirtualizingWrap.ItemSize = VirtualizingWrap.ItemSize;
        }

        /// <summary>
        /// Finds how many items fit in a row at the minimum width, splits the usable width between
        /// them, then clamps the result to the min and max. Example with MinItemWidth 250 and
        /// MaxItemWidth NaN at width 800: 10 items give 3 per row and floor(800 / 3) = 266; 2 items
        /// give floor(800 / 2) = 400; with 1 item, 800 is capped at 500.
        /// </summary>
        private double calculateItemWidth(double size, int countContact, double scrollBarWidth)
        {
            // A zero or negative panel width is treated as 1.
            double width = (size > 0) ? size : 1;
            // The minimum never exceeds the available width, so at least one item fits in a row.
            var itemWidthMin = MinItemWidth > width ? width : MinItemWidth;
            var toUse = width;
            // The scroll bar width is subtracted only when the panel is narrower than
            // MinItemWidth. Width 200 with a 17-wide bar leaves 183, which the effective minimum
            // of 200 then raises back to 200.
            if (MinItemWidth > width) toUse -= scrollBarWidth;
            if (toUse < 1) toUse = 1;

            double numberItemsInRow = Math.Floor(toUse / itemWidthMin);
            if (numberItemsInRow == 0) numberItemsInRow = 1;

            double itemWidthMax = Double.IsNaN(MaxItemWidth) ? itemWidthMin * 2 : MaxItemWidth;


            double widthItem;
            // With fewer items than fit in a row, the width is shared among the items instead;
            // zero items divides by 1.
            if (numberItemsInRow <= countContact)
            {
                widthItem = Math.Floor(toUse / numberItemsInRow);
            }
            else
            {
                widthItem = Math.Floor(toUse / ((countContact == 0) ? 1 : countContact));
            }

            if (widthItem > itemWidthMax)
            {
                widthItem = itemWidthMax;
            }
            else if (widthItem < itemWidthMin)
            {
                widthItem = itemWidthMin;
            }

            return widthItem;
        }

        /// <summary>
        /// Depth-first walk that yields each matching element and still descends into it, so nested
        /// lists are included.
        /// </summary>
        private IEnumerable<childItem> findVisualChildren<childItem>(DependencyObject depObj)
                where childItem : DependencyObject
        {
            if (depObj != null)
            {
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(depObj, i);
                    if (child != null && child is childItem)
                    {
                        yield return (childItem)child;
                    }

                    foreach (childItem childOfChild in findVisualChildren<childItem>(child))
                    {
                        yield return childOfChild;
                    }
                }
            }
        }

        private void onItemMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var listBoxItem = sender as ListBoxItem;

            // Fires only when the mouse is released over an item that is already selected.
            if (listBoxItem != null && listBoxItem.IsSelected) SelectionItemChanged?.Invoke(sender, e);
        }

        private void onDragEnter(object sender, DragEventArgs e)
        {
            // With DragTypes null no highlight is shown. With an empty array hasType stays null,
            // and the target is highlighted for any data.
            if (DragTypes == null) return;

            bool? hasType = null;
            foreach (var type in DragTypes)
            {
                hasType = e.Data.GetDataPresent(type);

                // Stops at the first type that is present; if none is present, the last check
                // leaves false and there is no highlight.
                if (hasType.Value) break;
            }

            if (!hasType.HasValue || hasType.Value)
                Behavior.DragDropHelper.SetIsDragOver(sender as DependencyObject, true);
        }

        private void onDragLeave(object sender, DragEventArgs e)
        {
            Behavior.DragDropHelper.SetIsDragOver(sender as DependencyObject, false);
        }

        private void onDrop(object sender, DragEventArgs e)
        {
            Behavior.DragDropHelper.SetIsDragOver(sender as DependencyObject, false);
            // The first named data format is tested before the second, so data carrying both sends
            // only the first. The sender is expected to be a Grid.
            if (e.Data.GetData("Telvirex.TWS.GenericClass.CGenericQueueConnection") != null)
                DropCommand?.Execute((e.Data.GetData("Telvirex.TWS.GenericClass.CGenericQueueConnection"), (sender as Grid).DataContext));
            else if (e.Data.GetData("Telvirex.TWS.GenericClass.CGenericConnection") != null)
                DropCommand?.Execute((e.Data.GetData("Telvirex.TWS.GenericClass.CGenericConnection"), (sender as Grid).DataContext));
        }

        private void ListBoxItem_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
        }

        private static void onUpdate(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is MyWrapList ext)
            {
                ext.updateItemSize();
            }
        }
    }
}
