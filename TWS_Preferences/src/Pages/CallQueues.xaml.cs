/*
 * Lets the user reorder phone queues in a list box by drag and drop, where each row is a Grid
 * whose DataContext is a CPhoneQueueExt. Entering a row shows a top or bottom marker Border,
 * leaving it or dropping hides both again, and a drop moves the item in the bound
 * ObservableCollection before running the view model's Command_ChangePosition. MoveAnimated is a
 * separate static helper that moves an entry in a ListBox's Items and slides a templated copy from
 * the old spot to the new one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using QuabeNor;
using QuabeNor.Xaml;
using TWS_Logger;
using ZenvoTec;
using DaldaLia.ViewModels;

namespace TWS_Preferences.Pages
{
    /// <summary>
    /// Logique d'interaction pour CallQueues.xaml
    /// </summary>
    public partial class CallQueues : UserControl
    {
        public CallQueues()
        {
            InitializeComponent();
        }

        private void listBoxItem_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// Gives back null when ItemsSource is any other collection type, and drop calls Move on
        /// the result.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<CPhoneQueueExt> getContentListBox()
        {
            if (myQueueListBox.ItemsSource is System.Collections.ObjectModel.ObservableCollection<CPhoneQueueExt> result)
            {
                return result;
            }
            else
            {
                return null;
            }
        }

        private void drop(object sender, System.Windows.DragEventArgs e)
        {
            try
            {
                CPhoneQueueExt source = (CPhoneQueueExt)e.Data.GetData(typeof(CPhoneQueueExt));
                // A sender that is not a Grid yields a null destination, which the guard below
                // rejects.
                CPhoneQueueExt destination = (CPhoneQueueExt)(sender as Grid)?.DataContext;

                // IndexOf returns -1 for an item not in the list, so two missing items compare
                // equal and are skipped.
                int indexSource = myQueueListBox.Items.IndexOf(source);
                int indexDestination = myQueueListBox.Items.IndexOf(destination);

                // Dragging index 3 onto index 1 puts the item at 1 and shifts the old items at 1
                // and 2 to 2 and 3. The UI move runs first, so the command runs when the
                // collection already holds the new order.
                if (indexSource != indexDestination && source != null && destination != null)
                {
                    // UI
                    getContentListBox().Move(indexSource, indexDestination);

                    // Data
                    (DataContext as PreferencesViewModel).Queue.Command_ChangePosition.Execute(null);
                }
            }
            catch (Exception ex)
            {
                // The error is logged and not rethrown, and the finally block still clears the
                // markers.
                CLogger.Error(ex);
            }
            finally
            {
                // In Finally because Drag Can end without a Drop if you press Escape
                disableDropVisual(sender);
            }
        }

        private void previewDragEnter(object sender, System.Windows.DragEventArgs e)
        {
            CPhoneQueueExt source = (CPhoneQueueExt)e.Data.GetData(typeof(CPhoneQueueExt));
            if (sender is Grid grid)
            {
                CPhoneQueueExt destination = grid.DataContext as CPhoneQueueExt;

                // Hovering over the dragged row itself shows no marker.
                if (destination != null && source != destination)
                {
                    // source index
                    var currentIndex = ((List<CPhoneQueueExt>)myQueueListBox.ItemsSource.Cast<CPhoneQueueExt>().ToList()).IndexOf(source);

                    // drop destination index
                    var destIndex = ((List<CPhoneQueueExt>)myQueueListBox.ItemsSource.Cast<CPhoneQueueExt>().ToList()).IndexOf(destination);

                    // indicate here
                    if (destIndex < currentIndex)
                    {
                        (grid.FindName("visualDragTop") as Border).Visibility = Visibility.Visible;
                        CLogger.Debug($"visualDragTop : {(sender as Grid).DataContext}");
                    }
                    else
                    {
                        (grid.FindName("visualDragBottom") as Border).Visibility = Visibility.Visible;
                        CLogger.Debug($"visualDragBottom : {(sender as Grid).DataContext}");
                    }
                }
            }
        }

        private void previewDragLeave(object sender, System.Windows.DragEventArgs e)
        {
            disableDropVisual(sender);
        }

        /// <summary>
        /// Collapses both markers, found by name from the row Grid; it runs on drag leave and in
        /// drop's finally block.
        /// </summary>
        private void disableDropVisual(object sender)
        {
            if (sender is Grid grid)
            {
                (grid.FindName("visualDragTop") as Border).Visibility = Visibility.Collapsed;
                (grid.FindName("visualDragBottom") as Border).Visibility = Visibility.Collapsed;
                CLogger.Debug($"DragLeave : {(sender as Grid).DataContext}");
            }
            else
            {
                CLogger.Debug($"DragLeave");
            }
        }

        /// <summary>
        /// Returns early when both indexes match or when either container is not generated, since
        /// ContainerFromIndex gives null then. Items is edited directly, so the list box must not
        /// use ItemsSource.
        /// </summary>
        public static void MoveAnimated(ListBox listBox, int indexSource, int indexDestination)
        {
            if (indexSource == indexDestination) return;

            ListBoxItem itemSource = listBox.ItemContainerGenerator.ContainerFromIndex(indexSource) as ListBoxItem;
            ListBoxItem itemDestination = listBox.ItemContainerGenerator.ContainerFromIndex(indexDestination) as ListBoxItem;

            if (itemSource == null || itemDestination == null) return;

            // Both top-left points are taken relative to the list box before the move changes the
            // layout.
            Point location1 = itemSource.TranslatePoint(new Point(0, 0), listBox);
            Point location2 = itemDestination.TranslatePoint(new Point(0, 0), listBox);

            var targetItem = listBox.Items[indexSource];
            listBox.Items.RemoveAt(indexSource);
            listBox.Items.Insert(indexDestination, targetItem);

            // The copy goes into the list box's parent only if it is a Panel, and Canvas.Left and
            // Canvas.Top affect it only when that parent is a Canvas.
            var animatedElement = new ContentControl { Content = targetItem, ContentTemplate = listBox.ItemTemplate };
            (listBox.Parent as Panel)?.Children.Add(animatedElement);

            Canvas.SetLeft(animatedElement, location1.X);
            Canvas.SetTop(animatedElement, location1.Y);

            // Each axis moves linearly over 500 ms; from (0,40) to (0,120), Top runs from 40 to
            // 120 and Left stays at 0.
            var aniX = new DoubleAnimationUsingKeyFrames();
            aniX.KeyFrames.Add(new LinearDoubleKeyFrame(location1.X, KeyTime.FromTimeSpan(new TimeSpan(0))));
            aniX.KeyFrames.Add(new LinearDoubleKeyFrame(location2.X, KeyTime.FromTimeSpan(new TimeSpan(0, 0, 0, 0, 500))));
            Storyboard.SetTarget(aniX, animatedElement);
            Storyboard.SetTargetProperty(aniX, new PropertyPath(Canvas.LeftProperty));

            var aniY = new DoubleAnimationUsingKeyFrames();
            aniY.KeyFrames.Add(new LinearDoubleKeyFrame(location1.Y, KeyTime.FromTimeSpan(new TimeSpan(0))));
            aniY.KeyFrames.Add(new LinearDoubleKeyFrame(location2.Y, KeyTime.FromTimeSpan(new TimeSpan(0, 0, 0, 0, 500))));
            Storyboard.SetTarget(aniY, animatedElement);
            Storyboard.SetTargetProperty(aniY, new PropertyPath(Canvas.TopProperty));

            var storyboard = new Storyboard { Children = { aniX, aniY } };
            storyboard.Completed += (s, e) => (listBox.Parent as Panel)?.Children.Remove(animatedElement); // remove the animated element when the animation is done
            storyboard.Begin(animatedElement);
        }
    }
}
