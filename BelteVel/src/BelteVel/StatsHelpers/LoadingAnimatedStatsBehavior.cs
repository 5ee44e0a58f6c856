/*
 * Attached Loading property for a Grid: when set to true, after Delay seconds (0.35 by default)
 * every child is blurred through BlurBehavior and an overlay holding a dim layer and three
 * animated bars is added on top; when set back to false, the children are unblurred and that
 * overlay is removed. A single static DispatcherTimer provides the delay and is dropped once it
 * fires or loading ends, and a static dictionary remembers each grid's overlay so it can be found
 * again for removal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Windows.Threading;
using QuabeNor.Behavior;

namespace BelteVel.StatsHelpers
{
    public class LoadingAnimatedStatsBehavior
    {
        public static readonly DependencyProperty LoadingProperty =
            DependencyProperty.RegisterAttached("Loading", typeof(bool), typeof(LoadingAnimatedStatsBehavior), new PropertyMetadata(false, new PropertyChangedCallback(onLoading)));

        public static readonly DependencyProperty DelayProperty =
            DependencyProperty.RegisterAttached("Delay", typeof(double), typeof(LoadingAnimatedStatsBehavior), new PropertyMetadata(0.35));

        private const string __graphColor = "#FFAAFFFA";

        /// <summary>
        /// Maps each loading grid to the overlay added to it; an entry exists only between the
        /// delayed tick and the change back to false.
        /// </summary>
        private static Dictionary<Grid, Grid> _dico = new Dictionary<Grid, Grid>();

        /// <summary>
        /// Shared by all grids: a grid set loading while another's delay is pending adds its
        /// handler to the same timer, so both overlays appear on one tick, timed by the Delay of
        /// whichever grid created it; setting any grid's Loading to false stops that pending timer
        /// for all of them.
        /// </summary>
        private static DispatcherTimer _timer;

        public static bool GetLoading(DependencyObject dp)
        {
            return (bool)dp.GetValue(LoadingProperty);
        }

        public static void SetLoading(DependencyObject dp, bool value)
        {
            dp.SetValue(LoadingProperty, value);
        }

        public static double GetDelay(DependencyObject dp)
        {
            return (double)dp.GetValue(DelayProperty);
        }

        public static void SetDelay(DependencyObject dp, double value)
        {
            dp.SetValue(DelayProperty, value);
        }

        private static void onLoading(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Grid grid = d as Grid;
            if (grid != null)
            {
                // Delay is read only when the timer is created, so changing it during a pending
                // delay has no effect.
                if (_timer == null)
                    _timer = new DispatcherTimer() { Interval = TimeSpan.FromSeconds(GetDelay(grid)) };

                if (GetLoading(grid))
                {
                    _timer.Tick += new EventHandler((object s, EventArgs args) =>
                    {
                        // Children are blurred before the overlay is added, so the overlay itself
                        // stays sharp.
                        foreach (var child in grid.Children)
                        {
                            FrameworkElement fk = (FrameworkElement)child;
                            BlurBehavior.SetBlur(fk, true);
                        }
                        Grid layout = initComponents();

                        // With no column or row definitions the grid has one implicit cell, and
                        // WPF limits the span of 100 to the cells that exist.
                        Grid.SetColumnSpan(layout, grid.ColumnDefinitions.Count > 0 ? grid.ColumnDefinitions.Count : 100);
                        Grid.SetRowSpan(layout, grid.RowDefinitions.Count > 0 ? grid.RowDefinitions.Count : 100);

                        grid.Children.Add(layout);
                        _dico.Add(grid, layout);

                        // Stopping and dropping the timer makes the delay one-shot; the next
                        // change to true builds a new timer.
                        if (_timer != null)
                        {
                            _timer.Stop();
                            _timer = null;
                        }
                    });
                    _timer.Start();
                }
                else
                {
                    // If loading ends before the tick, no overlay exists yet and only the pending
                    // timer is cancelled below.
                    if (_dico.ContainsKey(grid))
                    {
                        foreach (var child in grid.Children)
                        {
                            FrameworkElement fk = (FrameworkElement)child;
                            BlurBehavior.SetBlur(fk, false);
                        }
                        grid.Children.Remove(_dico[grid]);
                        _dico.Remove(grid); 
                    }
                    if (_timer != null)
                    {
                        _timer.Stop();
                        _timer = null;
                    }
                }
            }
        }

        private static Grid initComponents()
        {
            Grid layout = new Grid() { Name = "layoutGrid" };

            // An 80 by 50 frame with only left and bottom edges; the Viewbox below scales it up to
            // 200 by 200.
            Border border = new Border()
            {
                Width = 80,
                Height = 50,
                BorderThickness = new Thickness(1, 0, 0, 1),
                BorderBrush = Brushes.LightGray,
                Background = Brushes.Transparent
            };
            BlendingBehavior.SetPropertyValue(border, "BorderBrush");

            Grid ProgressBarsGrid = new Grid() { Background = Brushes.Transparent };
            // The narrow 0.2-star first column keeps the bars off the left edge; the bars sit in
            // columns 1 to 3.
            ProgressBarsGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(0.2, GridUnitType.Star) });
            ProgressBarsGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
            ProgressBarsGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
            ProgressBarsGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
            border.Child = ProgressBarsGrid;

            // Each bar animates its height between two values, e.g. the first between 25 and 50,
            // taking 1.5 seconds each way.
            Rectangle RectangleAnimStats = createRectangle(20, 25, __graphColor, createAnimation(25, 50, 1.5));
            Rectangle RectangleAnimStats2 = createRectangle(20, 50, __graphColor, createAnimation(50, 20, 1.5));
            Rectangle RectangleAnimStats3 = createRectangle(20, 10, __graphColor, createAnimation(10, 35, 1.5));

            Grid.SetColumn(RectangleAnimStats, 1);
            Grid.SetColumn(RectangleAnimStats2, 2);
            Grid.SetColumn(RectangleAnimStats3, 3);
            ProgressBarsGrid.Children.Add(RectangleAnimStats);
            ProgressBarsGrid.Children.Add(RectangleAnimStats2);
            ProgressBarsGrid.Children.Add(RectangleAnimStats3);

            // A black fill at 10% opacity covers the whole overlay and dims the blurred content
            // beneath it.
            Rectangle rc = new Rectangle() { Fill = Brushes.Black, Opacity = 0.10 };
            layout.Children.Add(rc);

            Viewbox vb = new Viewbox { Child = border, Width = 200, Height = 200 };
            layout.Children.Add(vb);

            // A z-index of 1000 keeps the overlay above the grid's other children.
            Panel.SetZIndex(layout, 1000);

            return layout;
        }

        public static DoubleAnimation createAnimation(double from, double to, double time)
        {
            // AutoReverse with RepeatBehavior.Forever makes the value swing between from and to
            // indefinitely, and a DecelerationRatio of 1 slows each pass to a stop.
            DoubleAnimation DoubleAnim = new DoubleAnimation()
            {
                Duration = TimeSpan.FromSeconds(time),
                AutoReverse = true,
                DecelerationRatio = 1,
                RepeatBehavior = RepeatBehavior.Forever,
                From = from,
                To = to,
            };
            return DoubleAnim;
        }

        public static Rectangle createRectangle(double width, double height, string color, DoubleAnimation animation)
        {
            Rectangle RectangleAnimStats = new Rectangle()
            {
                Width = width,
                Height = height,
                Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(color)),
                VerticalAlignment = VerticalAlignment.Bottom
            };
            // With bottom alignment, animating Height makes the bar grow and shrink upward from
            // its base.
            RectangleAnimStats.BeginAnimation(Rectangle.HeightProperty, animation);
            BlendingBehavior.SetPropertyValue(RectangleAnimStats, "Fill");
            return RectangleAnimStats;
        }

        public static void setBlur(Grid grid, bool blur)
        {
            foreach (FrameworkElement fk in grid.Children)
            {
                BindingOperations.IsDataBound(fk, BlurBehavior.BlurProperty);
            }
        }
    }
}
