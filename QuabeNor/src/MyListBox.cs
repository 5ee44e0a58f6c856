/*
 * Extends ListBox with four mechanisms that share the template's scroll viewer. First, it keeps
 * SelectedItems in step with a bound SelectedValues list by reading the property named by
 * SelectedValuePath via reflection, using the monitor flag so that one direction's writes are not
 * echoed back by the other. Second, it executes CommandLoadingRow with First on load, Up when the
 * viewer reports the top, and Down when it reports the bottom or when every item is already
 * visible. Third, it tracks IsScrolling and raises OnStoppedScrolling through a 250 ms restartable
 * timer. Fourth, it scrolls to and pulses the item set in ScrollIntoItem, and it triggers
 * BlendingManager after selection and mouse enter or leave. Scroll features work only after
 * OnApplyTemplate has found a MyScrollViewer part.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Sharpnado.Tasks;
using QuabeNor.Theme;
using ZenvoTec.Generic;

namespace QuabeNor
{
    public class MyListBox : ListBox
    {
        /// <summary>
        /// Two-way by default. Each newly assigned list selects its matching items, and if the list
        /// raises PropertyChanged, every notification repeats that selection pass.
        /// </summary>
        public static readonly DependencyProperty SelectedValuesProperty = DependencyProperty.RegisterAttached("SelectedValues", typeof(IList), typeof(MyListBox),
                                                                                                              new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, onValuesChanged));

        /// <summary>
        /// Executed with ELoadingAction.First on Loaded, with Up at the top of the viewer, and with
        /// Down at the bottom or when all items fit in view.
        /// </summary>
        public static readonly DependencyProperty CommandLoadingRowProperty = DependencyProperty.RegisterAttached("CommandLoadingRow", typeof(ICommand), typeof(MyListBox), new PropertyMetadata(null));

        public static readonly DependencyProperty CommandParameterProperty =
            DependencyProperty.RegisterAttached("CommandParameter", typeof(object), typeof(MyListBox), new PropertyMetadata(null));

        /// <summary>
        /// Executed with a null parameter when the control is unloaded.
        /// </summary>
        public static readonly DependencyProperty CommandUnloadProperty = DependencyProperty.RegisterAttached("CommandUnload", typeof(ICommand), typeof(MyListBox), new PropertyMetadata(null));

        /// <summary>
        /// Each change scrolls to the new item and pulses it. Assigning the value it already holds
        /// raises no change callback, so repeating the same item does nothing.
        /// </summary>
        public static readonly DependencyProperty ScrollIntoItemProperty = DependencyProperty.RegisterAttached("ScrollIntoItem", typeof(object), typeof(MyListBox),
                                                                                                                new PropertyMetadata(null, onScrollIntoItemChanged));

        /// <summary>
        /// Re-entrancy guard shared by onMultiListSelectionChanged and SetSelected. It is false
        /// while either one writes, so the SelectionChanged or PropertyChanged caused by that write
        /// skips syncing back.
        /// </summary>
        private bool monitor = true;
        private object sync = new object();
        /// <summary>
        /// Debounce timer: every scroll change restarts it, so it ticks only 250 ms after the last
        /// scroll event.
        /// </summary>
        private readonly DispatcherTimer timer = new DispatcherTimer();

        public event EventHandler<NotifyCollectionChangedEventArgs> ItemsChanged;
        public event EventHandler OnStoppedScrolling;

        public MyListBox()
        {
            SelectionChanged += onMultiListSelectionChanged;
            Loaded += onLoaded;
            Unloaded += onUnloaded;

            timer.Interval = new TimeSpan(0, 0, 0, 0, 250);
            timer.Tick += onTimerTick;
        }

        /// <summary>
        /// Stops the timer so it fires once per scroll burst. IsScrolling is cleared 250 ms after
        /// the tick on a pool continuation, so it stays true about 500 ms after the last scroll.
        /// </summary>
        private void onTimerTick(object sender, EventArgs e)
        {
            Task.Delay(250).ContinueWith(t => IsScrolling = false);
            timer.Stop();
            OnStoppedScrolling?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// When all items fit, the viewer never reaches a bottom to report, so more rows are
        /// requested here. For example, 5 generated items that are all visible give 5 == 5, which
        /// executes Down. Before the first scroll, ItemsVisible is null and the comparison is
        /// false.
        /// </summary>
        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);
            var itemsVisible = ItemsVisible?.Count();

            if (itemsVisible == Items.Count)
            {
                myScrollViewer_OnScrollAtBottom(this, null);
            }
        }

        /// <summary>
        /// A deferred iterator assigned on scroll changes. The visibility test reruns against the
        /// current layout each time it is enumerated, and the property is null until the first
        /// scroll change.
        /// </summary>
        public IEnumerable<ListBoxItem> ItemsVisible { get; private set; }

        /// <summary>
        /// Only selects items; it does not clear an existing selection first.
        /// </summary>
        private static void onValuesChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            (dependencyObject as MyListBox).SetSelected(e.NewValue as IList);
            if (e.NewValue is INotifyPropertyChanged)
            {
                (e.NewValue as INotifyPropertyChanged).PropertyChanged += (dependencyObject as MyListBox).MultiList_PropertyChanged;
            }
        }

        ~MyListBox()
        {
        }

        private void onUnloaded(object sender, RoutedEventArgs e)
        {
            CommandUnload?.Execute(null);
        }

        private void onLoaded(object sender, RoutedEventArgs e)
        {
            CommandLoadingRow?.Execute(ELoadingAction.First);
        }

        /// <summary>
        /// Scroll tracking and row loading on scroll depend on a template part named myScrollViewer
        /// of type MyScrollViewer. If the part is absent, these handlers are never attached.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            if (Template.HasContent)
            {
                if (GetTemplateChild("myScrollViewer") is MyScrollViewer myScrollViewer)
                {
                    myScrollViewer.OnScrollAtTop += myScrollViewer_OnScrollAtTop;
                    myScrollViewer.OnScrollAtBottom += myScrollViewer_OnScrollAtBottom;
                    myScrollViewer.ScrollChanged += MyScrollViewer_ScrollChanged;
                }
            }
        }

        private static void onScrollIntoItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is MyListBox w)
            {
                w.onScrollIntoItem(e.NewValue);
            }
        }

        /// <summary>
        /// ScrollIntoView brings the item in, then after 150 ms a 10 px offset nudge is marshalled
        /// back to the UI thread. The pulse applies only if the item's container is generated at
        /// call time.
        /// </summary>
        private void onScrollIntoItem(object item)
        {
            if (item != null)
            {
                var index = Items.IndexOf(item);
                if (index != Items.Count - 1)
                {
                    index++; //because of header
                }

                ScrollIntoView(item);

                Task.Delay(150).ContinueWith(t =>
                {
                    Dispatcher.Invoke(() => { ScrollViewer.ScrollToVerticalOffset(ScrollViewer.VerticalOffset + 10); });
                });

                if (ItemContainerGenerator.ContainerFromItem(item) is ListBoxItem lbi)
                {
                    ScaleTransform scale = new ScaleTransform();
                    lbi.RenderTransform = scale;

                    lbi.RenderTransformOrigin = new Point(0.5, 0.5);

                    // The scale goes from 1.0 to 1.1 in 250 ms and AutoReverse returns it, for 500
                    // ms in total, starting 1 s after BeginAnimation.
                    var da = new DoubleAnimation(1.000, 1.100, TimeSpan.FromMilliseconds(250));
                    da.AutoReverse = true;
                    da.BeginTime = TimeSpan.FromSeconds(1);

                    scale.BeginAnimation(ScaleTransform.ScaleXProperty, da);
                    scale.BeginAnimation(ScaleTransform.ScaleYProperty, da);
                }
            }
        }

        /// <summary>
        /// Resolved on each access; returns null before the template is applied.
        /// </summary>
        public MyScrollViewer ScrollViewer => (MyScrollViewer)GetTemplateChild("myScrollViewer");

        public bool IsScrolling { get; private set; } = false;

        /// <summary>
        /// Stopping and then starting restarts the 250 ms interval. The timer runs only while
        /// someone subscribes to OnStoppedScrolling.
        /// </summary>
        private void MyScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            if (timer.IsEnabled)
            {
                timer.Stop();
            }

            if (OnStoppedScrolling != null)
            {
                timer.Start();
            }

            IsScrolling = true;

            // Only the iterator object is created on the task; the visibility checks run later,
            // wherever ItemsVisible is enumerated.
            Task.Factory.StartNew(() => { ItemsVisible = GetVisibleItems(sender); });
        }

        private IEnumerable<ListBoxItem> GetVisibleItems(object sender)
        {
            foreach (object item in Items)
            {
                //get the listboxItem - it may not have been generated
                ListBoxItem lbi = (ListBoxItem)ItemContainerGenerator.ContainerFromItem(item);

                //test for visibility
                if (lbi != null && IsFullyOrPartiallyVisible(lbi, ScrollViewer))
                {
                    yield return lbi;
                }
            }
        }

        /// <summary>
        /// Maps the child's bounds into the viewer's coordinates and tests overlap with the
        /// viewer's own rectangle. For example, with a viewer 300 tall, an item at top 290 and
        /// height 40 overlaps 290 to 300, so it counts as visible.
        /// </summary>
        protected bool IsFullyOrPartiallyVisible(FrameworkElement child, FrameworkElement scrollViewer)
        {
            var containerRect = child.TransformToAncestor(scrollViewer).TransformBounds(new Rect(new Point(0, 0), child.RenderSize));
            var viewRect = new Rect(new Point(0, 0), scrollViewer.RenderSize);
            return viewRect.IntersectsWith(containerRect);
        }

        private void myScrollViewer_OnScrollAtBottom(object sender, EventArgs e)
        {
            CommandLoadingRow?.Execute(ELoadingAction.Down);
        }

        private void myScrollViewer_OnScrollAtTop(object sender, EventArgs e)
        {
            CommandLoadingRow?.Execute(ELoadingAction.Up);
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            updateChildren();
        }

        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            updateChildren();
        }

        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            // Uses the same all-visible check as OnRenderSizeChanged, so a short list keeps
            // requesting Down rows as items arrive.
            if (ItemsVisible?.Count() == Items.Count)
            {
                myScrollViewer_OnScrollAtBottom(this, null);
            }

            if (ScrollViewer != null)
            {
                // After a reset or addition, a view resting exactly at ScrollableHeight is moved
                // up by 1 px so it is no longer sitting on the bottom edge.
                if (e.Action == NotifyCollectionChangedAction.Reset || e.Action == NotifyCollectionChangedAction.Add)
                {
                    if (ScrollViewer.VerticalOffset == ScrollViewer.ScrollableHeight)
                    {
                        ScrollViewer.ScrollToVerticalOffset(ScrollViewer.VerticalOffset - 1);
                    }
                }
            }

            ItemsChanged?.Invoke(this, e);
        }


        public IList SelectedValues
        {
            get { return (IList)GetValue(SelectedValuesProperty); }
            set { SetValue(SelectedValuesProperty, value); }
        }

        public ICommand CommandLoadingRow
        {
            get { return (ICommand)GetValue(CommandLoadingRowProperty); }
            set { SetValue(CommandLoadingRowProperty, value); }
        }

        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }

        public object ScrollIntoItem
        {
            get { return GetValue(ScrollIntoItemProperty); }
            set { SetValue(ScrollIntoItemProperty, value); }
        }


        public ICommand CommandUnload
        {
            get { return (ICommand)GetValue(CommandUnloadProperty); }
            set { SetValue(CommandUnloadProperty, value); }
        }


        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            // Blends immediately, unlike the delayed pass in updateChildren, and then brings the
            // first newly selected item into view.
            BlendingManager.BlendingAllElements(this);
            if (e.AddedItems.Count > 0)
            {
                ScrollIntoView(e.AddedItems[0]);
            }
        }

        /// <summary>
        /// Runs only when SelectedValuePath and SelectedValues are set. First it adds each selected
        /// item's property value if absent, then it prunes values that no selected item produces.
        /// For example, selected Ids {1,2} with values {1,3} become {1,3,2}; 3 ≠ 2, so 3 is
        /// removed, leaving {1,2}. Items lacking the property are skipped.
        /// </summary>
        private void onMultiListSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (monitor && !string.IsNullOrEmpty(SelectedValuePath) && SelectedValues != null)
            {
                try
                {
                    monitor = false;
                    #region items to values

                    foreach (object si in SelectedItems)
                    {
                        // GetProperty takes a single public property name on the item's runtime
                        // type, not a dotted path.
                        PropertyInfo pi = si.GetType().GetProperty(SelectedValuePath);
                        if (pi != null)
                            if (!SelectedValues.Contains(pi.GetValue(si, null)))
                                SelectedValues.Add(pi.GetValue(si, null));
                    }

                    #endregion

                    // Pruning runs only when the counts differ, so an equal-length list is left as
                    // it is.
                    if (SelectedValues.Count != SelectedItems.Count)
                    {
                        #region values to items

                        // Removals are collected first because changing SelectedValues while
                        // enumerating it would break the enumeration.
                        var remove = new List<object>();
                        foreach (object sv in SelectedValues)
                        {
                            bool find = true;
                            foreach (object si in SelectedItems.Cast<object>())
                            {
                                PropertyInfo pi = si.GetType().GetProperty(SelectedValuePath);
                                if (pi != null)
                                {
                                    if (Equals(pi.GetValue(si, null), sv))
                                    {
                                        find = false;
                                        break;
                                    }
                                }
                            }

                            if (find)
                            {
                                remove.Add(sv);
                            }
                        }

                        remove.ForEach(u => { SelectedValues.Remove(u); });

                        #endregion
                    }
                }
                finally
                {
                    monitor = true;
                }
            }

            // Runs on every selection change, whether or not syncing took place.
            updateChildren();
        }

        protected void MultiList_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            SetSelected(sender as IList);
        }

        /// <summary>
        /// Adds each item whose SelectedValuePath value is contained in list; it never deselects. A
        /// null or empty list, or a call made while monitor is false, does nothing.
        /// </summary>
        public void SetSelected(IList list)
        {
            if (monitor && !string.IsNullOrEmpty(SelectedValuePath) && list != null && list.Count > 0)
            {
                try
                {
                    // Each SelectedItems.Add raises SelectionChanged, and with monitor false that
                    // handler leaves SelectedValues untouched.
                    monitor = false;
                    foreach (object si in Items)
                    {
                        PropertyInfo pi = si.GetType().GetProperty(SelectedValuePath);
                        if (pi != null)
                        {
                            if (list.Contains(pi.GetValue(si, null)))
                                SelectedItems.Add(si);
                        }
                    }
                }
                finally
                {
                    monitor = true;
                }
            }
        }

        private void updateChildren()
        {
            // Fire-and-forget through TaskMonitor, so the caller does not wait for blending.
            TaskMonitor.Create(updateBlending);
        }

        private async Task updateBlending()
        {
            // Blending runs 15 ms after the triggering event.
            await Task.Delay(15);
            BlendingManager.BlendingAllElements(this);
        }
    }
}
