/*
 * Mirrors the multiple selection of a MyListBox into the SelectedItems attached property. Each
 * SelectionChanged copies the selected items into a new collection of ITwsDisplay and assigns it,
 * so a two-way binding receives it. _dico records which list boxes have the handler, and Loaded
 * and Unloaded add or drop it as the list box enters or leaves the tree.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using TWS_Logger;
using ZenvoTec.Interfaces;

namespace QuabeNor.Behavior
{
    public class ListBoxSelectionBehavior
    {
        #region Properties

        /// <summary>
        /// Two-way by default, so each collection assigned by the selection handler flows to the
        /// bound source.
        /// </summary>
        public static readonly DependencyProperty SelectedItemsProperty = DependencyProperty.RegisterAttached("SelectedItems", typeof(IList), typeof(ListBoxSelectionBehavior), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, onSelectedItemsChanged));
        /// <summary>
        /// Records the list boxes already hooked so SelectionChanged is added only once each;
        /// entries are removed when a list box is unloaded and added again when it is loaded.
        /// </summary>
        public static Dictionary<MyListBox, bool> _dico = new Dictionary<MyListBox, bool>();

        public static IList GetSelectedItems(DependencyObject obj)
        {
            return (IList)obj.GetValue(SelectedItemsProperty);
        }

        public static void SetSelectedItems(DependencyObject obj, IList value)
        {
            obj.SetValue(SelectedItemsProperty, value);
        }
        #endregion

        #region private methods

        private static void onSelectedItemsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Loaded and Unloaded handlers are removed before being added, so repeated value
            // changes never double them.
            if (d is MyListBox listBox)
            {
                listBox.Loaded -= myListBox_Loaded;
                listBox.Loaded += myListBox_Loaded;
                listBox.Unloaded -= myListBox_Unloaded;
                listBox.Unloaded += myListBox_Unloaded;
                if (!_dico.ContainsKey(listBox))
                {
                    listBox.SelectionChanged += myListBox_SelectionChanged;
                    _dico.Add(listBox, true);
                }

                // Only an empty incoming list affects the list box, by clearing its selection; a
                // non-empty list leaves the selection as it is.
                if (e.NewValue is IList list && list.Count == 0)
                {
                    listBox.SelectedItems.Clear();
                }
            }
        }

        private static void myListBox_Loaded(object sender, RoutedEventArgs e)
        {
            if (sender is MyListBox listBox && !_dico.ContainsKey(listBox))
            {
                listBox.SelectionChanged += myListBox_SelectionChanged;
                _dico.Add(listBox, true);
            }
        }

        private static void myListBox_Unloaded(object sender, RoutedEventArgs e)
        {
            if (sender is MyListBox listBox && _dico.Remove(listBox))
            {
                listBox.SelectionChanged -= myListBox_SelectionChanged;
            }
        }

        private static void myListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender is MyListBox myListBox)
            {
                // A new collection each time, so the property value always changes and the bound
                // source gets a fresh instance rather than an edited one.
                ObservableCollection<ITwsDisplay> selectedItems = new ObservableCollection<ITwsDisplay>();
                foreach (var item in myListBox.SelectedItems)
                {
                    // Throws when a selected item does not implement ITwsDisplay.
                    selectedItems.Add((ITwsDisplay)item);
                }

                SetSelectedItems(myListBox, selectedItems);

                GetSelectedItems(myListBox);
            }
        }
        #endregion
    }
}
