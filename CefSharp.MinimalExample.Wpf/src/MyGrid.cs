/*
 * Grid whose Rows and Columns string properties, such as "Auto, *, 2*, 100", rebuild its row and
 * column definitions. Each property change clears the matching collection and adds one definition
 * per comma-separated entry, parsed by stringLengthsToGridLengths.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace CefSharp.MinimalExample.Wpf
{
    /// <summary>
    /// Grille modifié pour pouvoir définir les colonnes et les lignes via des proriété à string
    /// </summary>
    public class MyGrid : Grid
    {
        /// <summary>
        /// Both properties default to null, which yields no definitions; the callback runs on each
        /// new value.
        /// </summary>
        private static readonly DependencyProperty _rowsProperty = DependencyProperty.Register("Rows", typeof(string), typeof(MyGrid), new PropertyMetadata(null, new PropertyChangedCallback(onRowsChanged)));
        private static readonly DependencyProperty _columnsProperty = DependencyProperty.Register("Columns", typeof(string), typeof(MyGrid), new PropertyMetadata(null, new PropertyChangedCallback(onColumnsChanged)));

        [Description("The rows property.")]
        [Category("Common Properties")]
        public string Rows
        {
            get
            {
                return (string)GetValue(_rowsProperty);
            }
            set
            {
                SetValue(_rowsProperty, value);
            }
        }
        [Description("The columns property.")]
        [Category("Common Properties")]
        public string Columns
        {
            get
            {
                return (string)GetValue(_columnsProperty);
            }
            set
            {
                SetValue(_columnsProperty, value);
            }
        }

        /// <summary>
        /// Reads the new string back through grid.Rows; setting the property replaces every
        /// existing row definition, including any added in markup.
        /// </summary>
        private static void onRowsChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args)
        {
            MyGrid grid = dependencyObject as MyGrid;
            if (grid != null)
            {
                grid.RowDefinitions.Clear();
                foreach (GridLength length in stringLengthsToGridLengths(grid.Rows))
                {
                    RowDefinition rowDef = new RowDefinition() { Height = length };
                    grid.RowDefinitions.Add(rowDef);
                }
            }
        }
        private static void onColumnsChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args)
        {
            MyGrid grid = dependencyObject as MyGrid;
            if (grid != null)
            {
                grid.ColumnDefinitions.Clear();
                foreach (GridLength length in stringLengthsToGridLengths(grid.Columns))
                {
                    ColumnDefinition colDef = new ColumnDefinition() { Width = length };
                    grid.ColumnDefinitions.Add(colDef);
                }
            }
        }
        /// <summary>
        /// Entries are trimmed, so " 2* " works; a trailing comma gives an empty entry that fails
        /// to parse and becomes a 0-pixel length.
        /// </summary>
        private static List<GridLength> stringLengthsToGridLengths(string lengths)
        {
            List<GridLength> result = new List<GridLength>();
            if (string.IsNullOrEmpty(lengths)) return result;
            string[] inputLengths = lengths.Split(',').Select(u => u.Trim()).ToArray();
            
            foreach (string strLength in inputLengths)
            {
                GridUnitType gridUnitType;
                double length;
                // Parsed with the current culture; the star branch reparses with the invariant
                // culture, and a failed parse leaves length at 0.
                double.TryParse(strLength, out length);

                // Case-insensitive, so "Auto" and "AUTO" both give GridUnitType.Auto.
                if (strLength.ToLower() == "auto")
                {
                    length = 1;
                    gridUnitType = GridUnitType.Auto;
                }
                else if (strLength == "*")
                {
                    length = 1;
                    gridUnitType = GridUnitType.Star;
                }
                else if (strLength.Contains("*"))
                {
                    string strValueStar = strLength.Replace("*", "");
                    double.TryParse(strValueStar, NumberStyles.Number, CultureInfo.InvariantCulture, out length);
                    gridUnitType = GridUnitType.Star;
                }
                else
                {
                    // Anything else is a pixel size, e.g. "100" gives 100 pixels.
                    gridUnitType = GridUnitType.Pixel;
                }

                GridLength grLength = new GridLength(length, gridUnitType);
                result.Add(grLength);
            }
            return result;
        }
    }
}
