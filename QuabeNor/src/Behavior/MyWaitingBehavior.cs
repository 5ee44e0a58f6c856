/*
 * Shows an overlay on a Grid while the attached IsOpen is true: a translucent black rectangle
 * covering the grid, with a white band in the middle holding a MyTextBlock that shows the attached
 * text. IsOpen and the text share one callback. Each change tears down the grid's overlay and
 * rebuilds it from the current values, or only removes it when IsOpen is false. Each host grid
 * gets one overlay Grid, which is kept in a static dictionary and reused on every later change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using QuabeNor;

namespace QuabeNor.Behavior
{
    public class MyWaitingBehavior
    {
        public static readonly DependencyProperty IsOpenProperty =
            DependencyProperty.RegisterAttached("IsOpen", typeof(bool),
            typeof(MyWaitingBehavior), new UIPropertyMetadata(default(bool),
                onIsOpenChanged));

        /// <summary>
        /// Registered under the name "GetText" though its accessors are GetText and SetText;
        /// changing it rebuilds the overlay the same way IsOpen does, so a visible overlay shows
        /// the new text.
        /// </summary>
        public static readonly DependencyProperty GetTextProperty =
            DependencyProperty.RegisterAttached("GetText", typeof(string),
            typeof(MyWaitingBehavior), new UIPropertyMetadata("┌П┐(︶︿︶)┌П┐",
                onIsOpenChanged));

        /// <summary>
        /// Maps each host grid to its overlay grid; the key is added on the first change, and the
        /// same overlay is cleared and refilled afterwards.
        /// </summary>
        private static readonly Dictionary<Grid, FrameworkElement> queues = new Dictionary<Grid, FrameworkElement>();

        public static bool GetIsOpen(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsOpenProperty);
        }

        public static void SetIsOpen(DependencyObject obj, bool value)
        {
            obj.SetValue(IsOpenProperty, value);
        }

        public static string GetText(DependencyObject obj)
        {
            return (string)obj.GetValue(GetTextProperty);
        }

        public static void SetText(DependencyObject obj, string value)
        {
            obj.SetValue(GetTextProperty, value);
        }

        /// <summary>
        /// Both IsOpen and the text route here. The first change for a grid registers it and, if the
        /// grid is not loaded yet, defers building to Loaded, which reads the values current at that time.
        /// </summary>
        static void onIsOpenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is Grid grid)
            {
                if (!queues.ContainsKey(grid))
                {
                    // A new grid is registered before the loaded check, so later changes on a grid
                    // that is still loading go straight to addWaiting instead of waiting for
                    // Loaded again.
                    queues.Add(grid, new Grid());
                    if (!grid.IsLoaded)
                    {
                        grid.Loaded += grid_Loaded;
                        return;
                    }
                }


                addWaiting(grid);

            }

        }

        private static void grid_Loaded(object sender, RoutedEventArgs e)
        {
            if (sender is Grid grid)
            {
                try
                {
                    addWaiting(grid);
                } finally
                {
                    // Unsubscribing in finally makes the Loaded handler run once per registration.
                    grid.Loaded -= grid_Loaded;
                }
            }
        }

        private static void addWaiting(Grid grid)
        {
            try
            {
                var show = GetIsOpen(grid);
                Grid queue = (Grid)queues[grid];
                // Clearing and detaching first keeps the host from ever holding the overlay twice
                // and makes a false IsOpen simply remove it.
                queue.Children.Clear();
                if (grid.Children.Contains(queue))
                {
                    grid.Children.Remove(queue);
                }
                if (show)
                {

                    var rect = new System.Windows.Shapes.Rectangle()
                    {
                        Fill = System.Windows.Media.Brushes.Black,
                        Opacity = 0.2,
                    };
                    queue.Children.Add(rect);
                    var border = new Border();
                    border.VerticalAlignment = VerticalAlignment.Center;
                    border.Background = System.Windows.Media.Brushes.White;
                    var text = GetText(grid);
                    

                    MyTextBlock txt = new MyTextBlock()
                    {
                        Text = text,
                        
                    };
                    
                    txt.HorizontalAlignment = HorizontalAlignment.Center;
                    txt.Margin = new Thickness(10, 20, 10, 20);
                    
                    border.Child = (UIElement)txt;

                    queue.Children.Add(border);

                    grid.Children.Add(queue);
                    // The high z-index keeps the overlay above the grid's other children
                    // regardless of their order.
                    Panel.SetZIndex(queue, 10000);

                    // Если дефайнов нет, то автоматически нельзя распространить на несколько строк
                    if (grid.RowDefinitions.Count > 0)
                    {
                        Grid.SetRowSpan(queue, grid.RowDefinitions.Count);
                    }

                    // если есть, то получаю ошибку не определенного свойства
                    // поэтому, указываю немного больше
                    Grid.SetColumnSpan(queue, 100);

                }
            } catch (Exception)
            {
            }
            
        }
    }
}
