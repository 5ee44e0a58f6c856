/*
 * Displays ItemsSource bottom-up in a template Grid. A build clears the grid and puts the item
 * whose index is the scrollbar's integer Value in row 0. Each element's Loaded event then adds the
 * next index above it and shifts earlier rows down, until the items run out or the grid is taller
 * than its parent. Value is therefore the index of the bottom item; the mouse wheel, SelectedItem
 * and multi-item inserts at the start of the collection move it, and each whole-number change
 * rebuilds. A static semaphore shared by every instance lets one build chain run at a time, and
 * when the view reaches index 0 or cannot be filled, the loading commands are executed with
 * LoadItemsCount.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Threading;
using System.Windows.Controls.Primitives;
using QuabeNor.Tools;
using TWS_Logger;
using System.Collections.Specialized;

namespace QuabeNor
{
    public class MyChatControl : Control
    {
        private const string __LAYOUTROOT__ = "layoutRoot";
        private const string __SCROLLBAR__ = "scrollBar";

        static Dictionary<object, FrameworkElement> _cache = new Dictionary<object, FrameworkElement>();

        private Grid _layoutRoot;
        private ScrollBar _scrollBar;

        MyDispatcherWaiter _dispatcherBuild;

        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.RegisterAttached(nameof(ItemsSource),
                typeof(IEnumerable), typeof(MyChatControl),
                new PropertyMetadata(null, onItemsSourceChanged));

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public static readonly DependencyProperty ItemTemplateProperty =
               DependencyProperty.RegisterAttached(nameof(ItemTemplate),
                   typeof(DataTemplate), typeof(MyChatControl));

        public DataTemplate ItemTemplate
        {
            get { return (DataTemplate)GetValue(ItemTemplateProperty); }
            set { SetValue(ItemTemplateProperty, value); }
        }

        public static readonly DependencyProperty SelectedItemProperty =
               DependencyProperty.RegisterAttached(nameof(SelectedItem), typeof(object), typeof(MyChatControl),
                   new PropertyMetadata(null, onSelectedItemChanged));

        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        public static readonly DependencyProperty CommandLoadingTopItemsProperty =
            DependencyProperty.RegisterAttached(nameof(CommandLoadingTopItems), typeof(ICommand), typeof(MyChatControl));

        public ICommand CommandLoadingTopItems
        {
            get { return (ICommand)GetValue(CommandLoadingTopItemsProperty); }
            set { SetValue(CommandLoadingTopItemsProperty, value); }
        }

        public static readonly DependencyProperty CommandLoadingBottomItemsProperty =
           DependencyProperty.RegisterAttached(nameof(CommandLoadingBottomItems), typeof(ICommand), typeof(MyChatControl));

        public ICommand CommandLoadingBottomItems
        {
            get { return (ICommand)GetValue(CommandLoadingBottomItemsProperty); }
            set { SetValue(CommandLoadingBottomItemsProperty, value); }
        }

        /// <summary>
        /// Defaults to 10 and is the parameter passed to both loading commands.
        /// </summary>
        public static readonly DependencyProperty LoadItemsCountProperty =
          DependencyProperty.RegisterAttached(nameof(LoadItemsCount), typeof(int), typeof(MyChatControl),new PropertyMetadata(10));

        public int LoadItemsCount
        {
            get { return (int)GetValue(LoadItemsCountProperty); }
            set { SetValue(LoadItemsCountProperty, value); }
        }

        /// <summary>
        /// Only subscribes to the new source's CollectionChanged; nothing is built here, so a new
        /// source shows once a collection event, a scrollbar Value change or a height change
        /// (through _dispatcherBuild) leads to a build.
        /// </summary>
        static void onItemsSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            MyChatControl c = d as MyChatControl;
            if (c != null)
            {
                c.notifyCollectionChanged();
            }
        }

        static void onSelectedItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            MyChatControl c = d as MyChatControl;
            if (c != null)
            {
                c.selectItem(e.NewValue);
            }
        }

        /// <summary>
        /// _dispatcherBuild wraps build so that OnRenderSizeChanged can request a rebuild through
        /// it.
        /// </summary>
        public MyChatControl() : base()
        {
            _dispatcherBuild = new MyDispatcherWaiter(build);

            Unloaded += unloaded;
        }

        void unloaded(object sender, RoutedEventArgs e)
        {
            int a = _semaphoreSlim.CurrentCount;
            // Items no longer load here, so the chain of items may not end to release the gate.
            releaseGate();
        }

        /// <summary>
        /// Static, so the gate is shared by all MyChatControl instances: with a count of 1, a chain
        /// building on one control makes builds on the others wait up to their 100 ms.
        /// </summary>
        static SemaphoreSlim _semaphoreSlim = new SemaphoreSlim(1, 1);
        /// <summary>
        /// Serializes getItem and countItem across all instances; because Monitor locks are
        /// reentrant, getItem can call countItem while already holding it.
        /// </summary>
        static readonly object _locker = new object();

        /// <summary>
        /// Whether the chain of items building on this control holds the gate.
        /// </summary>
        bool _holdsGate;

        void releaseGate()
        {
            if (_holdsGate)
            {
                _holdsGate = false;
                _semaphoreSlim.Release();
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The template needs a Grid named layoutRoot whose parent is also a Grid, and a
            // ScrollBar named scrollBar; the wheel handler goes on that parent, and buildTemplate
            // measures against the parent's height.
            _layoutRoot = GetTemplateChild(__LAYOUTROOT__) as Grid;
            if (_layoutRoot == null)
            {
                throw new Exception("Impossible to find component Grid " + __LAYOUTROOT__);
            }
            _scrollBar = GetTemplateChild(__SCROLLBAR__) as ScrollBar;
            if (_scrollBar == null)
            {
                throw new Exception("Impossible to find component ScrollBar " + __SCROLLBAR__);
            }

            ((Grid)_layoutRoot.Parent).MouseWheel += _layoutRoot_MouseWheel;
            // The scrollbar stays collapsed until setScrollBar finds items beyond those shown.
            _scrollBar.Visibility = Visibility.Collapsed;
            _scrollBar.ValueChanged += _scrollBar_ValueChanged;
        }

        /// <summary>
        /// Only a source implementing INotifyCollectionChanged is watched; a plain IEnumerable is
        /// still read but its changes go unnoticed.
        /// </summary>
        void notifyCollectionChanged()
        {
            INotifyCollectionChanged a = ItemsSource as INotifyCollectionChanged;
            if (a != null)
            {
                a.CollectionChanged += notifyCollectionChanged_CollectionChanged;
            }
        }

        void notifyCollectionChanged_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // A Reset clears the shown elements; if Value was above 0, setting it to 0 raises
            // ValueChanged, which runs CommandLoadingBottomItems and rebuilds.
            if (e.Action == NotifyCollectionChangedAction.Reset && e.NewStartingIndex == -1)
            {
                _layoutRoot.Children.Clear();
                _scrollBar.Value = 0;
            }

            // Events with no new starting index rebuild only for Remove; every other such event
            // returns here.
            if (e.NewStartingIndex == -1)
            {
                if (e.Action == NotifyCollectionChangedAction.Remove)
                {
                    build();
                }
                return;
            }

            // When items already existed and more than one arrived at index 0, Value rises by the
            // insert count, as far as Maximum allows, so the same item stays at the bottom. For
            // example, viewing from 5 with 3 items inserted gives 8, which is the old item 5, and
            // the ValueChanged this raises does the rebuild.
            if (ItemsSource.Cast<object>().Count() - e.NewItems.Count > 0 && e.NewStartingIndex == 0 && e.NewItems.Count > 1)
            {
                _scrollBar.Value += e.NewItems.Count;
            }

            // Rebuilds when the view starts at index 0 or for any event other than an Add at index
            // 0. An Add at index 0 while Value is above 0 leaves the view as the step above set
            // it.
            if (_scrollBar.Value == 0 
                || !(e.Action == NotifyCollectionChangedAction.Add && e.NewStartingIndex == 0))
            {
                build();
            }
        }

        /// <summary>
        /// Reaching 0 executes CommandLoadingBottomItems, provided 0 is not above b, which is
        /// Maximum less the extra step setScrollBar adds when the grid overflows the control.
        /// </summary>
        void _scrollBar_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            double b = _layoutRoot.ActualHeight > this.ActualHeight
               ? _scrollBar.Maximum - 1
               : _scrollBar.Maximum;
            if (!(e.NewValue > b) && e.NewValue == 0)
            {
                CommandLoadingBottomItems?.Execute(LoadItemsCount);
            }

            // Value is truncated to an index, so only a change in its whole-number part rebuilds:
            // dragging from 3.2 to 3.8 keeps item 3 at the bottom and builds nothing.
            if ((int)e.NewValue != (int)e.OldValue)
                build();
        }

        /// <summary>
        /// Each wheel event moves one item: a negative Delta lowers Value toward index 0 and a
        /// positive one raises it. The ScrollBar clamps Value to its Minimum and Maximum, so at
        /// either end no change and no ValueChanged follows.
        /// </summary>
        void _layoutRoot_MouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e)
        {
            if (e.Delta < 0)
            {
                _scrollBar.Value -= 1;
            }
            else
            {
                _scrollBar.Value += 1;
            }
        }

        /// <summary>
        /// Only height changes matter, since the number of items that fit depends on height.
        /// </summary>
        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);
            if (sizeInfo.NewSize.Height != sizeInfo.PreviousSize.Height)
            {
                _dispatcherBuild.Exec();
            }
        }

        /// <summary>
        /// Waits at most 100 ms for the gate and carries on even if the wait times out. The gate is
        /// released by buildTemplate when the chain of items ends, or here if clearing throws, and
        /// only by the control that holds it: a build that times out takes over the hold of the
        /// chain it clears on this control, and holds nothing when another control holds the gate.
        /// </summary>
        async void build()
        {
            if (await _semaphoreSlim.WaitAsync(100))
                _holdsGate = true;
            try
            {
                _layoutRoot.RowDefinitions.Clear();
                _layoutRoot.Children.Clear();
                _layoutRoot.UpdateLayout();
                buildTemplate((int)_scrollBar.Value);
            }
            catch (Exception ex)
            {
                releaseGate();
            }
        }

        /// <summary>
        /// Adds the item at index to the top row and relies on its Loaded event to call this method
        /// with index + 1, so the chain advances one layout pass per item. For Value 3 with five
        /// items fitting, item 3 goes in row 0; then item 4 takes row 0 and item 3 moves to row 1,
        /// and so on up to item 7 at the top. The chain ends at the stop branch, at a result that
        /// is not a FrameworkElement, or on an exception.
        /// </summary>
        void buildTemplate(int index = 0)
        {
            try
            {
                object o = getItem(index);

                // The height check runs before adding, so the last element added may extend past
                // the parent. A null item, either past the end of the source or a null entry, also
                // stops the chain.
                if (o == null || _layoutRoot.ActualHeight > ((FrameworkElement)_layoutRoot.Parent).ActualHeight)
                {
                    setScrollBar();

                    // If the grid still fits inside the control after stopping, there are too few
                    // items to fill it, so more are requested through CommandLoadingTopItems.
                    if (_layoutRoot.ActualHeight <= this.ActualHeight)
                    {
                         CommandLoadingTopItems?.Execute(LoadItemsCount);
                    }

                    releaseGate();
                    return;
                }

                DependencyObject templateResult = null;
                // ItemTemplate takes priority; HasContent skips a template with nothing to load.
                if (ItemTemplate != null && ItemTemplate.HasContent)
                {
                    templateResult = ItemTemplate.LoadContent();
                }

                if (o != null && templateResult == null)
                {
                    var resourceKeys = this.Resources.Cast<System.Collections.DictionaryEntry>();

                    // When no ItemTemplate is set, it falls back to the first resource whose
                    // DataTemplate.DataType equals the item's runtime type; a resource that is not
                    // a DataTemplate is skipped.
                    var a = resourceKeys.FirstOrDefault(u => (u.Value as DataTemplate)?.DataType as Type == o.GetType());

                    if (a.Value is DataTemplate template)
                    {
                        templateResult = template.LoadContent();
                    }
                }

                if (templateResult is FrameworkElement element)
                {
                    element.DataContext = o;
                    element.VerticalAlignment = VerticalAlignment.Top;
                    element.Name = string.Format("item{0}", index);

                    // Loaded fires once the element is in the tree and laid out, so the next
                    // call's ActualHeight check includes it; each call has its own index
                    // parameter, which the handler advances.
                    element.Loaded += (object s, RoutedEventArgs e) =>
                    {
                        index++;
                        buildTemplate(index);
                    };
                    
                    // Shifts every existing element down one row, walking from the last row upward
                    // so an element already moved to row i+1 is never matched again; ascending
                    // order would carry the row 0 element all the way down.
                    for (int i = _layoutRoot.RowDefinitions.Count() - 1; i >= 0; i--)
                    {
                        var u = _layoutRoot.Children.Cast<FrameworkElement>().FirstOrDefault(x => Grid.GetRow(x) == i);
                        if (u != null)
                        {
                            Grid.SetRow(u, i+1);
                        }
                    }

                    // One Auto row per element; the new element keeps the default Grid.Row of 0,
                    // the row just freed.
                    _layoutRoot.RowDefinitions.Add(new RowDefinition
                    {
                        Height = GridLength.Auto
                    });

                    if (!_layoutRoot.Children.Contains(element))
                    {
                        _layoutRoot.Children.Add(element);
                    }
                }
                else
                {
                    // Without a FrameworkElement no Loaded event can continue the chain, so the
                    // gate is released here.
                    releaseGate();
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                // Release throws SemaphoreFullException when the count is already at its maximum,
                // so that case does not release again.
                if (!(ex is SemaphoreFullException))
                {
                    releaseGate();
                }
            }
           
        }

        /// <summary>
        /// Puts item's index at the bottom of the view; when Value already equals it, no
        /// ValueChanged would fire, so CommandLoadingBottomItems runs instead.
        /// </summary>
        void selectItem(object item)
        {
            int index = ItemsSource.Cast<object>().ToList().IndexOf(item);

            if (_scrollBar.Value != index)
            {
                _scrollBar.Value = index;
            }
            else
            {
                CommandLoadingBottomItems?.Execute(LoadItemsCount);
            }
        }

        /// <summary>
        /// Maximum is the number of items not currently shown, plus one when the grid is taller
        /// than the control. For example, 25 items with 8 elements overflowing gives 18; when every
        /// item fits, a Maximum of 0 hides the bar.
        /// </summary>
        void setScrollBar()
        {
            _scrollBar.Maximum = (countItem() - _layoutRoot.Children.Count);

            if (_layoutRoot.ActualHeight > this.ActualHeight)
            {
                _scrollBar.Maximum += 1;
           }

            if (_scrollBar.Maximum == 0)
            {
                _scrollBar.Visibility = Visibility.Collapsed;
            }
            else
            {
                _scrollBar.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Walks a fresh enumerator index + 1 steps, so the cost of a lookup grows with index; an
        /// index at or past countItem gives null.
        /// </summary>
        object getItem(int index)
        {
            lock (_locker)
            {
                if (index >= countItem())
                {
                   return null;
                }

                var e = ItemsSource.GetEnumerator();

                for (int i = 0; i <= index; i++)
                {
                    e.MoveNext();
                }

                object o = e.Current;
                (e as IDisposable)?.Dispose();

                return o;
            }
        }

        /// <summary>
        /// Gives 0 for a null source and also when enumerating throws, which makes getItem return
        /// null for every index and ends a build chain at its first item.
        /// </summary>
        int countItem()
        {
            lock (_locker)
            {
                int a = 0;

                if (ItemsSource == null)
                {
                    return a;
                }

                try
                {
                    a = ItemsSource.Cast<object>().Count();
                }
                catch (Exception)
                {

                }

                return a;
            }
        }
    }
}
