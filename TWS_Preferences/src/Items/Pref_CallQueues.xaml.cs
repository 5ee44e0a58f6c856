/*
 * Reorders call queue rows by drag and drop inside myQueueListBox. While a row is dragged over
 * another, previewDragEnter shows a top or bottom border on the hovered row's Grid, depending on
 * whether that row sits above or below the dragged one. previewDragLeave and drop both clear these
 * borders through disableDropVisual. drop moves the dragged CPhoneQueueExt within the
 * ObservableCollection bound as ItemsSource, then runs the view model's Command_ChangePosition,
 * which requires DataContext to be a ViewModelLocator.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using QuabeNor;
using TWS_Logger;
using ZenvoTec;
using TWS_Preferences.Components;
using DaldaLia;

namespace TWS_Preferences.Items
{
    /// <summary>
    /// Logique d'interaction pour Pref_CallQueues.xaml
    /// </summary>
    public partial class Pref_CallQueues : Pref_WrapPanelItem
    {
        public Pref_CallQueues()
        {
            InitializeComponent();
        }

        // Reference to the Listbox's ItemSource
        private ObservableCollection<CPhoneQueueExt> getContentListBox()
        {
            // Returns null when ItemsSource is unset or is another collection type; only an
            // ObservableCollection lets Remove and Insert update the bound list in place.
            if (myQueueListBox.ItemsSource is ObservableCollection<CPhoneQueueExt> datas)
            {
                return datas;
            }

            return null;
        }

        private void drop(object sender, System.Windows.DragEventArgs e)
        {
            var _DataFrom = (CPhoneQueueExt)e.Data.GetData(typeof(CPhoneQueueExt));
            CPhoneQueueExt _DataTo = (CPhoneQueueExt)(sender as System.Windows.Controls.Grid)?.DataContext;

            int _indexFrom = myQueueListBox.Items.IndexOf(_DataFrom);
            // The target index is read before the dragged item is removed. For example, with
            // A,B,C, dragging A (0) onto C (2) removes A to give B,C, and inserting at 2 gives
            // B,C,A. Dragging C (2) onto A (0) gives C,A,B.
            int _indexTo = myQueueListBox.Items.IndexOf(_DataTo);

            // The rows stay as they are when the dragged data or the target row's DataContext is
            // null.
            if (_DataFrom is not null && _DataTo is not null)
            {
                getContentListBox().Remove(_DataFrom);
                getContentListBox().Insert(_indexTo, _DataFrom);
            }

            ((ViewModelLocator)DataContext).Preferences.Queue.Command_ChangePosition.Execute(null);

            // Hides the indicator border that previewDragEnter showed on the target row.
            disableDropVisual(sender);
        }

        // What happens when the dragged object is over a drop target?
        private void previewDragEnter(object sender, System.Windows.DragEventArgs e)
        {
            // Get the data being dragged.
            CPhoneQueueExt _DataFrom = (CPhoneQueueExt)e.Data.GetData(typeof(CPhoneQueueExt));

            // The evented element.
            if (sender is System.Windows.Controls.Grid grid)
            {
                // The data where I'm hovering.
                CPhoneQueueExt _DataTo = grid.DataContext as CPhoneQueueExt;

                // Hovering over the dragged row itself shows no indicator.
                if ((_DataTo is not null) && (_DataFrom != _DataTo))
                {
                    // Data Lists
                    var datalist = myQueueListBox.ItemsSource.Cast<CPhoneQueueExt>().ToList();

                    // Both positions follow ItemsSource order. A target above the dragged item
                    // gets the top border, and one below gets the bottom border, matching where
                    // drop will place the item.
                    var _indexFrom = datalist.IndexOf(_DataFrom);
                    var _indexTo = datalist.IndexOf(_DataTo);

                    // Visibilty of the upper Border or lower
                    if (_indexTo < _indexFrom)
                    {
                        ((System.Windows.FrameworkElement)grid.FindName("visualDragTop")).Visibility = System.Windows.Visibility.Visible;
                        CLogger.Debug($"visualDragTop : {(sender as System.Windows.Controls.Grid).DataContext}");
                    }
                    else
                    {
                        ((System.Windows.FrameworkElement)grid.FindName("visualDragBottom")).Visibility = System.Windows.Visibility.Visible;
                        CLogger.Debug($"visualDragBottom : {(sender as System.Windows.Controls.Grid).DataContext}");
                    }
                }
            }
        }

        /// <summary>
        /// The sender is the Grid of the row being left.
        /// </summary>
        private void previewDragLeave(object sender, System.Windows.DragEventArgs e)
        {
            disableDropVisual(sender);
        }

        private void disableDropVisual(object sender)
        {
            // FindName looks up the named borders in the row Grid's name scope, and both are
            // collapsed whichever one was shown. A sender that is not a Grid only gets logged.
            if (sender is System.Windows.Controls.Grid grid)
            {
                ((System.Windows.FrameworkElement)grid.FindName("visualDragTop")).Visibility = System.Windows.Visibility.Collapsed;
                ((System.Windows.FrameworkElement)grid.FindName("visualDragBottom")).Visibility = System.Windows.Visibility.Collapsed;
                CLogger.Debug($"DragLeave : {(sender as System.Windows.Controls.Grid).DataContext}");
            }
            else
            {
                CLogger.Debug($"DragLeave");
            }
        }

    }
}
