using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace QuabeNor
{
    /// <summary>
    /// Tab control whose headers are its MyTabItem children (laid out side by side in the first row);
    /// the selected item's Content is shown in the second row and a bar marks the selected header.
    /// </summary>
    public class MyTabControl : Grid
    {
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register("Command", typeof(ICommand), typeof(MyTabControl), null);

        public static readonly DependencyProperty CommandParameterProperty =
            DependencyProperty.Register("CommandParameter", typeof(object), typeof(MyTabControl), null);

        public static readonly DependencyProperty BarBrushProperty =
            DependencyProperty.Register("BarBrush", typeof(Brush), typeof(MyTabControl), new PropertyMetadata(Brushes.Gray));

        private readonly ContentPresenter _contentPresenter = new ContentPresenter();
        private readonly Rectangle _bar = new Rectangle { Height = 2, VerticalAlignment = VerticalAlignment.Bottom, IsHitTestVisible = false };

        /// <summary>Radio-button group of the headers: one group for each tab control.</summary>
        public string GroupName { get; set; } = Guid.NewGuid().ToString();

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }

        public Brush BarBrush
        {
            get { return (Brush)GetValue(BarBrushProperty); }
            set { SetValue(BarBrushProperty, value); }
        }

        /// <summary>The header items, in their order.</summary>
        public IEnumerable<MyTabItem> LucHeader => Children.OfType<MyTabItem>();

        public MyTabItem SelectedItem => LucHeader.FirstOrDefault(u => u.IsSelected);

        /// <summary>Raised when an item's selection changes.</summary>
        public event EventHandler<EventArgs> SelectionChanged;

        public MyTabControl()
        {
            RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            Loaded += onLoaded;
        }

        private void onLoaded(object sender, RoutedEventArgs e)
        {
            if (!Children.Contains(_contentPresenter))
            {
                SetRow(_contentPresenter, 1);
                Children.Add(_contentPresenter);
                _bar.SetBinding(Shape.FillProperty, new System.Windows.Data.Binding("BarBrush") { Source = this });
                Children.Add(_bar);
            }
            ColumnDefinitions.Clear();
            int column = 0;
            foreach (MyTabItem item in LucHeader.ToList())
            {
                ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                SetRow(item, 0);
                SetColumn(item, column++);
                item.onSelectionChanged -= item_onSelectionChanged;
                item.onSelectionChanged += item_onSelectionChanged;
            }
            ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            SetColumnSpan(_contentPresenter, Math.Max(1, ColumnDefinitions.Count));
            MyTabItem selected = SelectedItem;
            if (selected != null)
            {
                DisplayContent(selected);
                MoveBar(selected, false);
            }
        }

        private void item_onSelectionChanged(object sender, EventArgs e)
        {
            SelectionChanged?.Invoke(sender, e);
        }

        /// <summary>Shows the item's content and unselects the other items.</summary>
        public void DisplayContent(MyTabItem item)
        {
            foreach (MyTabItem other in LucHeader.Where(u => u != item && u.IsSelected).ToList())
            {
                other.IsSelected = false;
            }
            _contentPresenter.Content = item?.Content;
        }

        /// <summary>Puts the selection bar under the item's header.</summary>
        public void MoveBar(MyTabItem item, bool animate)
        {
            if (item == null || !Children.Contains(item))
            {
                _bar.Visibility = Visibility.Collapsed;
                return;
            }
            _bar.Visibility = Visibility.Visible;
            SetRow(_bar, 0);
            SetColumn(_bar, GetColumn(item));
        }

        public void ExecuteCommand()
        {
            if (Command != null && Command.CanExecute(CommandParameter))
            {
                Command.Execute(CommandParameter);
            }
        }
    }
}
