/*
 * Runs clicks and drag-and-drop for a list box of contact lists, where each item is a
 * MyContactsList control bound to a CContactsListExt. A left-button press on such a control stores
 * it in dragSource. A mouse move with the button held, or a drag-mover Moved event, then starts a
 * move drag, but only when both the stored list and the list under the pointer are USER lists
 * marked IsMine. Enter and leave show or clear a top or bottom marker. A drop either reorders the
 * bound ObservableCollection or gives a dropped contact to the CListsManager held as the control's
 * DataContext. Releasing the button on an item may announce it through the messenger and always
 * clears dragSource.
 */
using Nicenis.Windows;
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using QuabeNor;
using RaldaNo;
using QuabeNor.Contacts;
using TWS_Logger;
using ZenvoTec;
using ZenvoTec.Interfaces;
using ZenvoTec.Messenger;
using DaldaLia.ViewModels.Contacts;

namespace DraviDex.components
{
    /// <summary>
    /// Lógica de interacción para Lists.xaml
    /// </summary>
    public partial class Lists : UserControl
    {
        /// <summary>
        /// The MyContactsList pressed last, or null; it gates the drag handlers and the selection
        /// message.
        /// </summary>
        private object dragSource;
        private ZenvoTec.Interfaces.ITwsDisplay oldSeldarexDisplay;

        public Lists()
        {
            InitializeComponent();
        }

      

        /// <summary>
        /// An item's content is sent as the selected list when it is a CSelectionExt, or when a
        /// press is pending on a selected item whose source list allows drop or shares the item's
        /// DataContext.
        /// </summary>
        public void ListViewItem_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            CLogger.Trace();

            if (
                (((ListBoxItem)sender).Content is CSelectionExt)
                ||
                (dragSource != null && (ListBoxItem)sender != null 
                && ((ListBoxItem)sender).IsSelected 
                && (((MyContactsList)dragSource).AllowDrop || ((MyContactsList)dragSource).DataContext == ((ListBoxItem)sender).DataContext)
                )
            )
            {
                if(oldSeldarexDisplay != (((ListBoxItem)sender).Content as ITwsDisplay))
                {
                    CMessengerManager.CONTACTSMANAGER_LISTSELECTED.Send(((ListBoxItem)sender).Content as ITwsDisplay);
                }
               
            }

            // Cleared on every release so a later move or drag cannot reuse an old press.
            dragSource = null;
        }
        private void MyContactsListsBox_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            CLogger.Trace();

            // True only when the sender is a MyContactsList; other senders never become a drag
            // source.
            if (((sender as MyContactsList) is MyContactsList))
            {
                if(((MyContactsList)sender).DataContext is CContactsListExt)
                { 
                    dragSource = sender;
                }

               
            }
        }
        /// <summary>
        /// A dropped CContactsListExt reorders the lists; any other payload is read as a
        /// CContactExt to add to the target list.
        /// </summary>
        private void listbox1_Drop(object sender, DragEventArgs e)
        {
            CLogger.Trace();

            (sender as MyContactsList).IsDragOverTop = false;
            (sender as MyContactsList).IsDragOverBottom = false;

            CContactsListExt contactsList = ((MyContactsList)sender).DataContext as CContactsListExt;
            CContactsListExt contactsListDrop = e.Data.GetData(typeof(CContactsListExt)) as CContactsListExt;
            if (contactsListDrop != null)
            {
                // Both indexes are taken before the collection changes, so the insert and remove
                // below use pre-move positions.
                int dragSourceIndex = myContactsListsBox.Items.IndexOf(contactsListDrop);
                int dragTargetIndex = myContactsListsBox.Items.IndexOf(contactsList);
               
                myContactsListsBox.SelectedItem = contactsListDrop;
                // Moving down inserts after the target, then removes the original; the insert is
                // past it, so it keeps its index. Example: [A,B,C,D,E], B(1) onto D(3): insert at
                // 4 gives [A,B,C,D,B,E], RemoveAt(1) gives [A,C,D,B,E].
                if (dragSourceIndex < dragTargetIndex)
                {
                    ((ObservableCollection<ITwsDisplay>)myContactsListsBox.ItemsSource).Insert(dragTargetIndex + 1, contactsListDrop);
                    ((ObservableCollection<ITwsDisplay>)myContactsListsBox.ItemsSource).RemoveAt(dragSourceIndex);
                }
                else
                {
                    // Moving up or in place inserts at the target first, which shifts the original
                    // one slot right. Example: D(3) onto B(1) inserts at 1, then RemoveAt(4) gives
                    // [A,D,B,C,E].
                    int idx = dragSourceIndex + 1;
                    // The insert makes the collection one longer, so idx must stay below Count + 1
                    // to be a valid RemoveAt index.
                    if (((ObservableCollection<ITwsDisplay>)myContactsListsBox.ItemsSource).Count + 1 > idx)
                    {
                        ((ObservableCollection<ITwsDisplay>)myContactsListsBox.ItemsSource).Insert(dragTargetIndex, contactsListDrop);
                        ((ObservableCollection<ITwsDisplay>)myContactsListsBox.ItemsSource).RemoveAt(idx);
                    }

                }
                // Runs after the reorder, so the command sees the new order; it is skipped when
                // unset.
                if (((MyContactsList)sender).Command_ChangePosition != null)
                {
                    ((MyContactsList)sender).Command_ChangePosition.Execute(null);
                }
            }
            else
            {
                CContactExt contactDrop = e.Data.GetData(typeof(CContactExt)) as CContactExt;
                (userControl.DataContext as CListsManager).AddConcatExtToContactListExt(contactDrop, contactsList);

            }           

        }
        /// <summary>
        /// The marker matches where the drop will place the item: above the target when the source
        /// sits after it, below otherwise.
        /// </summary>
        private void MyContactsList_PreviewDragEnter(object sender, DragEventArgs e)
        {
            CLogger.Trace();

            if (dragSource != null)
            {
                MyContactsList contactsBox = (sender as MyContactsList);
                CContactsListExt dragSourceContactsList = (e.Data.GetData(typeof(CContactsListExt)) as CContactsListExt);
                CContactsListExt dragTargetContactsList = (contactsBox.DataContext as CContactsListExt);

                int dragSourceIndex = myContactsListsBox.Items.IndexOf(dragSourceContactsList);
                int dragTargetIndex = myContactsListsBox.Items.IndexOf(dragTargetContactsList);

                if (dragSourceIndex > dragTargetIndex)
                {
                    // item sera incertado por la parte de arriba que es donde ejecutamos el dragenter
                    contactsBox.IsDragOverTop = true;
                }
                else
                {
                    contactsBox.IsDragOverBottom = true;
                }

               
            }
        }

        /// <summary>
        /// Markers are cleared only while a press is pending; without one, enter never set them.
        /// </summary>
        private void MyContactsList_PreviewDragLeave(object sender, DragEventArgs e)
        {
            if (dragSource != null)
            {
                CLogger.Trace();
                (sender as MyContactsList).IsDragOverTop = false;
                (sender as MyContactsList).IsDragOverBottom = false;
            }
            
        }

        /// <summary>
        /// A release over a list clears both markers whether or not a drop happened.
        /// </summary>
        private void MyContactsList_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            CLogger.Trace();
            ((MyContactsList)sender).IsDragOverTop = false;
            ((MyContactsList)sender).IsDragOverBottom = false;
        }

        private void MyContactsList_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                // si es el mismo control el que se esta arrastrando, y es una lista de mis contactos
                if (dragSource != null && sender != null && e.LeftButton == MouseButtonState.Pressed && sender is MyContactsList)
                {
                    MyContactsList contactsBox = sender as MyContactsList;

                    if (dragSource != null)
                    {
                        if (dragSource is MyContactsList dragContactsBox)
                        {
                            CContactsListExt fromContacts = (CContactsListExt)(dragContactsBox).DataContext;
                            // Only USER lists marked IsMine can be dragged or dropped onto.
                            if (fromContacts.ContactsList.Type == ETypeList.USER && fromContacts.IsMine)
                            {
                                // The target is the list under the pointer, read from the event
                                // source's DataContext.
                                CContactsListExt toContacts = (CContactsListExt)((FrameworkElement)e.Source).DataContext;
                                if (toContacts.ContactsList.Type == ETypeList.USER && toContacts.IsMine)
                                {
                                    // Blocks until the drag ends; the dragged data is this
                                    // control's DataContext, which the drop handler reads back as
                                    // a CContactsListExt.
                                    DragDrop.DoDragDrop(contactsBox, contactsBox.DataContext, DragDropEffects.Move);
                                }
                            }
                        }
                     
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors such as a non-list DataContext are logged and not rethrown.
                CLogger.Error(ex);
            }
        }

        private void MyContactsList_PreviewGiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
            // Marks feedback handled so the event stops routing past these controls.
            e.Handled = true;
        }

        /// <summary>
        /// Same checks as the mouse-move handler, started from the drag mover's Moved event,
        /// without the pressed-button test.
        /// </summary>
        private void MyContactsList_Moved(object sender, DragMoverMovedEventArgs e)
        {
            if (sender is MyContactsList)
            {

                MyContactsList contactsBox = sender as MyContactsList;

                if (dragSource != null)
                {
                    
                        if (dragSource is MyContactsList dragContactsBox)
                        {

                            CContactsListExt fromContacts = (CContactsListExt)(dragContactsBox).DataContext;
                            if (fromContacts.ContactsList.Type == ETypeList.USER && fromContacts.IsMine)
                            {
                                CContactsListExt toContacts = (CContactsListExt)((FrameworkElement)e.Source).DataContext;
                                if (toContacts.ContactsList.Type == ETypeList.USER && toContacts.IsMine)
                                {
                                    DragDrop.DoDragDrop(contactsBox, contactsBox.DataContext, DragDropEffects.Move);
                                }
                            }
                        }
                    
                }
            }
            
        }

        private void MyContactsList_MouseEnter(object sender, MouseEventArgs e)
        {
        }

        private void MyContactsList_MouseLeave(object sender, MouseEventArgs e)
        {
        }
    }
}
