/*
 * Grid whose rows and columns can be set as comma-separated size strings; each change to Rows or
 * Columns rebuilds the matching definitions. It also raises ChildrenUpdated and change notices for
 * HasChildren and ChildCount whenever visual children are added or removed, so bindings to those
 * read-only values stay current.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;


namespace QuabeNor
{
    public class MyGrid : Grid, INotifyPropertyChanged
    {

        public delegate void ChildrenUpdatedEventHandler(DependencyObject visualAdded, DependencyObject visualRemoved);

        private static readonly DependencyProperty _rowsProperty = DependencyProperty.Register(
                "Rows",
                typeof(string),
                typeof(MyGrid),
                     new PropertyMetadata(default(string), onRowsChanged));

        private static void onRowsChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args)
        {
            // Refreshes grid's row definitions on rows string change.
            if (dependencyObject is MyGrid grid)
            {
                // Existing definitions are cleared first, so the string fully replaces them. A
                // null or empty string leaves none, and WPF then uses one implicit row.
                grid.RowDefinitions.Clear();
                foreach (var rowDefinition in stringLengthsToGridLengths(grid.Rows))
                {
                    grid.RowDefinitions.Add(new RowDefinition { Height = rowDefinition }); 
                }
            }
        }

        private static readonly DependencyProperty _columnsProperty = DependencyProperty.Register(
                "Columns",
                typeof(string),
                typeof(MyGrid),
                     new PropertyMetadata(default(string), onColumnsChanged));

        private static void onColumnsChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args)
        {
            // Refreshes grid's column definitions on columns string change.

            if (dependencyObject is MyGrid grid)
            {
                // As with rows, an empty string leaves no definitions and one implicit column.
                grid.ColumnDefinitions.Clear();
                foreach (var columnDefinition in stringLengthsToGridLengths(grid.Columns))
                {
                    grid.ColumnDefinitions.Add(new ColumnDefinition { Width = columnDefinition });
                }
            }
        }

        /// <summary>
        /// Splits on commas and trims each entry. Any casing of "auto" gives Auto, a bare "*" gives
        /// 1 star, "n*" gives n stars parsed with the invariant culture, and anything else is
        /// pixels parsed with the current culture. Example: "Auto, 2*, *, 40" gives Auto, 2 star, 1
        /// star and 40 pixels. Text that does not parse leaves the value at 0, so "abc" becomes 0
        /// pixels.
        /// </summary>
        private static List<GridLength> stringLengthsToGridLengths(string lengths)
        {
            var list = new List<GridLength>();
            if (string.IsNullOrEmpty(lengths)) return list;
            foreach (var u in lengths.Split(',').Select(u => u.Trim()).ToArray())
            {
                // Every entry is parsed here, but only the pixel branch keeps this value; the
                // other branches overwrite it.
                double.TryParse(u, out double value);
                GridUnitType gridUnitType;
                if (u.ToLower() == "auto")
                {
                    value = 1;
                    gridUnitType = GridUnitType.Auto;
                }
                else if (u == "*")
                {
                    value = 1;
                    gridUnitType = GridUnitType.Star;
                }
                else if (u.Contains("*"))
                {
                    double.TryParse(u.Replace("*", ""), NumberStyles.Number, CultureInfo.InvariantCulture, out value);
                    gridUnitType = GridUnitType.Star;
                }
                else
                {
                    gridUnitType = GridUnitType.Pixel;
                }

                var gridLength = new GridLength(value, gridUnitType);
                list.Add(gridLength);
            }

            return list;
        }

        [Description("The rows property."), Category("Common Properties")]
        public string Rows
        {
            get { return (string)GetValue(_rowsProperty); }
            set { SetValue(_rowsProperty, value); }
        }

        [Description("The columns property."), Category("Common Properties")]
        public string Columns
        {
            get { return (string)GetValue(_columnsProperty); }
            set { SetValue(_columnsProperty, value); }
        }

        public event ChildrenUpdatedEventHandler ChildrenUpdated;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Counts only non-null UIElements in Children. These properties have no setters, so
        /// OnVisualChildrenChanged raises their change notices.
        /// </summary>
        public bool HasChildren => Children
                                    .Cast<UIElement>()
                                    .Where(element => element != null)
                                    .Count() > 0;

        public int ChildCount => Children
                                    .Cast<UIElement>()
                                    .Where(element => element != null)
                                    .Count();

        protected override void OnVisualChildrenChanged(DependencyObject visualAdded,
            DependencyObject visualRemoved)
        {
            // Runs the base handling first, then passes the added and removed visuals to
            // ChildrenUpdated and notifies both computed properties; either visual may be null.
            base.OnVisualChildrenChanged(visualAdded, visualRemoved);

            ChildrenUpdated?.Invoke(visualAdded, visualRemoved);
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("HasChildren"));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("ChildCount"));
        }
    }
}
