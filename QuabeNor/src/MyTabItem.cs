/*
 * A tab header element that builds its visible content once it is loaded and keeps that content in
 * step with its own dependency properties. On Loaded it creates a MyTabItemContent from IconStyle,
 * Text, NotificationCount, ItemMargin and IconSize, and puts it in the parent MyTabControl's
 * group. Checking or unchecking that content sets IsSelected. The IsSelected callback then has the
 * parent show content, move its bar and run commands, and writes the state back to the content.
 * Later changes to Text and NotificationCount are forwarded to the content only after it exists.
 */
using Sharpnado.Tasks;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using TWS_Logger;
using ZenvoTec.Messenger;

namespace QuabeNor
{
    /// <summary>
    /// TabControl header item.
    /// This is the element displayed in header bar area.
    /// </summary>
    public class MyTabItem : Grid, IAddChild
    {
        /// <summary>
        /// A single static lock shared by every tab item, so all IsSelected callbacks run one at a
        /// time. Monitor locks are reentrant, so a callback nested on the same thread does not
        /// block.
        /// </summary>
        private static readonly object _locker = new object();

        /// <summary>
        /// Stays null until Loaded, and stays null if neither IconStyle nor Text is set, so every
        /// callback checks it first.
        /// </summary>
        public MyTabItemContent Mrb { get; set; }

        /// <summary>
        /// Plain CLR property read only once, in Loaded, so later changes never reach content that
        /// has already been built.
        /// </summary>
        public Thickness ItemMargin { get; set; }

        /// <summary>
        /// Passed to the content constructor and also used as its MinWidth and MinHeight.
        /// </summary>
        public double IconSize { get; set; }

        /// <summary>
        /// Raised on every IsSelected change, but only while Parent is a MyTabControl.
        /// </summary>
        public event EventHandler<EventArgs> onSelectionChanged;

        public EventHandler onClick;

        public Style IconStyle
        {
            get
            {
                return GetValue(MyTabItem.IconStyleProperty) as Style;
            }
            set
            {
                SetValue(MyTabItem.IconStyleProperty, value);
            }
        }

        /// <summary>
        /// Defaults to -1 (see NotificationCountProperty); the value is handed to the content when
        /// it is created.
        /// </summary>
        public int NotificationCount
        {
            get { return (int)GetValue(MyTabItem.NotificationCountProperty); }
            set { SetValue(MyTabItem.NotificationCountProperty, value); }
        }

        public string Text
        {
            get { return GetValue(MyTabItem.TextProperty) as string; }
            set { SetValue(MyTabItem.TextProperty, value); }
        }

        public object Content
        {
            get { return GetValue(MyTabItem.ContentProperty); }
            set { SetValue(MyTabItem.ContentProperty, value); }
        }

        public Type TargetType
        {
            get { return GetValue(MyTabItem.TargetTypeProperty) as Type; }
            set { SetValue(MyTabItem.TargetTypeProperty, value); }
        }

        public bool IsSelected
        {
            get { return (bool)GetValue(MyTabItem.IsSelectedProperty); }
            set { SetValue(MyTabItem.IsSelectedProperty, value); }
        }

        public bool UseSelectedIconInColor
        {
            get { return (bool)GetValue(MyTabItem.UseSelectedIconInColorProperty); }
            set { SetValue(MyTabItem.UseSelectedIconInColorProperty, value); }
        }

        public object CommandParameter
        {
            get { return GetValue(MyTabItem.CommandParameterProperty); }
            set { SetValue(MyTabItem.CommandParameterProperty, value); }
        }

        public ICommand CommandSelected
        {
            get { return (ICommand)GetValue(MyTabItem.CommandSelectedPropery); }
            set { SetValue(MyTabItem.CommandSelectedPropery, value); }
        }

        public ICommand CommandUnSelected
        {
            get { return (ICommand)GetValue(MyTabItem.CommandUnSelectedPropery); }
            set { SetValue(MyTabItem.CommandUnSelectedPropery, value); }
        }

        /// <summary>
        /// Building the content waits for Loaded, because it needs Parent to be a MyTabControl and
        /// the XAML-set properties to be in place.
        /// </summary>
        public MyTabItem()
        {
            Loaded += MyTabItem_Loaded;
            Background = Brushes.Transparent;
        }

        private void myTabItem_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Starts the async method through TaskMonitor without awaiting it, so the event
            // handler returns at once.
            TaskMonitor.Create(itemVisibilityChangedAsync);
        }

        private async Task itemVisibilityChangedAsync()
        {
            // The message is sent about 10 ms after the visibility change, not during the event
            // itself.
            await Task.Delay(10);

            CMessengerManager.TABCONTROL_CHILDREN_CHANGED.Send();

        }

        /// <summary>
        /// Loaded can fire again when the element is re-attached; each time a new content object
        /// replaces the old one.
        /// </summary>
        private void MyTabItem_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                if (IconStyle != null || !string.IsNullOrEmpty(Text))
                {
                    Mrb = new MyTabItemContent(IconStyle, Text, NotificationCount, ItemMargin, IconSize)
                    {
                        HorizontalAlignment = HorizontalAlignment.Center,
                        IsChecked = IsSelected,
                        MinWidth = IconSize,
                        MinHeight = IconSize,
                        GroupName = ((MyTabControl)Parent).GroupName,
                    };
                    Mrb.Checked += Mrb_Checked;
                    Mrb.Unchecked += Mrb_Unchecked;

                    // Keeps the content's UseIconInColor following this item's
                    // UseSelectedIconInColor.
                    Binding okBinding = new Binding()
                    {
                        Source = this,
                        Path = new PropertyPath(UseSelectedIconInColorProperty),
                    };

                    Mrb.SetBinding(MyTabItemContent.UseIconInColorProperty, okBinding);

                    // Removes any existing children, including content from an earlier Loaded, so
                    // only one content object is present.
                    Children.Clear();
                    Children.Add(Mrb);
                }

                // Removing the handler before adding it stops repeated Loaded events from
                // attaching it more than once.
                IsVisibleChanged -= myTabItem_IsVisibleChanged;
                IsVisibleChanged += myTabItem_IsVisibleChanged;

            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Unchecking the content, for example when another button in the same group is checked,
        /// clears IsSelected and runs onSelected.
        /// </summary>
        private void Mrb_Unchecked(object sender, RoutedEventArgs e)
        {
            IsSelected = false;
        }

        private void Mrb_Checked(object sender, RoutedEventArgs e)
        {
            IsSelected = true;
        }

        public static readonly DependencyProperty TargetTypeProperty =
            DependencyProperty.RegisterAttached("TargetType", typeof(Type), typeof(MyTabItem), new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty ContentProperty =
            DependencyProperty.RegisterAttached("Content", typeof(object), typeof(MyTabItem), new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty IconStyleProperty =
            DependencyProperty.RegisterAttached("IconStyle", typeof(Style), typeof(MyTabItem), new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Default -1; onNotificationCountChanged forwards new values once the content exists.
        /// </summary>
        public static readonly DependencyProperty NotificationCountProperty =
            DependencyProperty.RegisterAttached("NotificationCount", typeof(int), typeof(MyTabItem), new PropertyMetadata(-1, onNotificationCountChanged));

        public static readonly DependencyProperty TextProperty =
            DependencyProperty.RegisterAttached("Text", typeof(string), typeof(MyTabItem), new PropertyMetadata(null, onTextChanged));

        /// <summary>
        /// onSelected runs only when the value actually changes, so setting the same value again
        /// triggers no commands.
        /// </summary>
        public static readonly DependencyProperty IsSelectedProperty =
            DependencyProperty.RegisterAttached("IsSelected", typeof(bool), typeof(MyTabItem), new PropertyMetadata(false, onSelected));

        public static readonly DependencyProperty UseSelectedIconInColorProperty =
        DependencyProperty.RegisterAttached("UseSelectedIconInColor", typeof(bool), typeof(MyTabItem), new PropertyMetadata(false, onUseSelectedInColor));

        public static readonly DependencyProperty CommandParameterProperty =
            DependencyProperty.RegisterAttached("CommandParameter", typeof(object), typeof(MyTabItem), null);

        public static readonly DependencyProperty CommandSelectedPropery =
            DependencyProperty.RegisterAttached("CommandSelected", typeof(ICommand), typeof(MyTabItem), null);

        public static readonly DependencyProperty CommandUnSelectedPropery =
            DependencyProperty.RegisterAttached("CommandUnSelected", typeof(ICommand), typeof(MyTabItem), null);

        private static void onUseSelectedInColor(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {

        }

        /// <summary>
        /// Before Loaded, Mrb is null and the value only reaches the content through its
        /// constructor.
        /// </summary>
        private static void onNotificationCountChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            MyTabItem mti = ((MyTabItem)d);

            if (mti.Mrb != null)
            {
                mti.Mrb.UpdateNotificationCount((int)e.NewValue);
            }
        }

        /// <summary>
        /// Selecting an item while its parent is loaded shows its content, moves the bar, runs the
        /// parent's command and then CommandSelected. Deselecting runs CommandUnSelected. While the
        /// parent is not loaded, no commands run, but onSelectionChanged is still raised.
        /// </summary>
        private static void onSelected(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            lock (_locker)
            {
                if (d is MyTabItem mti)
                {
                    if (mti.Parent is MyTabControl mtc)
                    {
                        if (mtc.IsLoaded && (bool)e.NewValue)
                        {
                            mtc.DisplayContent(mti);
                            mtc.MoveBar(mti, false);

                            mtc.ExecuteCommand();

                            // Passes the string "Selected" when CommandParameter is null, so a
                            // shared command can tell the two cases apart; the unselect branch
                            // passes "Unselected".
                            mti.CommandSelected?.Execute(mti.CommandParameter ?? "Selected");
                        }
                        else if (mtc.IsLoaded && (bool)e.OldValue)
                        {
                            mti.CommandUnSelected?.Execute(mti.CommandParameter ?? "Unselected");

                        }

                        mti.onSelectionChanged?.Invoke(mti, new EventArgs());

                    }

                    // This runs even without a MyTabControl parent. When the change came from the
                    // content itself, IsChecked already holds this value, so nothing is raised
                    // again.
                    if (mti.Mrb != null)
                    {
                        mti.Mrb.IsChecked = mti.IsSelected;
                    }
                }
            }

        }

        /// <summary>
        /// A null Text becomes an empty string, so the content's text is cleared rather than left
        /// as it was.
        /// </summary>
        private static void onTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            MyTabItem mti = ((MyTabItem)d);

            if (mti.Mrb != null)
            {
                if (e.NewValue != null)
                {
                    mti.Mrb.UpdateText(e.NewValue?.ToString());
                }
                else
                {
                    mti.Mrb.UpdateText(string.Empty);
                }
            }

        }
    }
}
