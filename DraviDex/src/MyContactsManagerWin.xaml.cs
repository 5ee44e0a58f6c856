/*
 * Code-behind for a WPF window that manages contact lists and the contacts inside them. The
 * constructor subscribes to messenger channels and the Unloaded handler unsubscribes from them;
 * these messages open modal WindowBase dialogs for creating a contact or editing a list, and close
 * the current dialog when editing ends. Mouse handlers on each MyContactsList record a drag source
 * on press, start a move drag while the button is held, and on release either announce the
 * selected list or clear that source. Drops reorder lists in the bound ObservableCollection or add
 * a dropped contact to a list.
 */
using GalaSoft.MvvmLight.Messaging;
using Nicenis.Windows;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using QuabeNor;
using QuabeNor.Behavior;
using QuabeNor.Contacts;
using QuabeNor.Xaml;
using RaldaNo;
using TWS_Logger;
using TWS_Localizing;
using ZenvoTec;
using ZenvoTec.Interfaces;
using ZenvoTec.Messenger;
using DaldaLia;
using DaldaLia.ViewModels.Contacts;

namespace DraviDex
{
	/// <summary>
	/// Logique d'interaction pour MyContactsManagerWin.xaml
	/// </summary>
	public partial class MyContactsManagerWin : WindowBase
	{
		/// <summary>
		/// Set by the preview mouse-down on a list whose DataContext is a CContactsListExt, read by
		/// the drag and click handlers, and cleared on every item release; a non-null value means
		/// the current press may become a drag.
		/// </summary>
		private object dragSource = null;
		/// <summary>
		/// Compared with the released item's content, and the selection message is sent only when
		/// the two differ.
		/// </summary>
		private ZenvoTec.Interfaces.ITwsDisplay oldSeldarexDisplay = null;


		/// <summary>
		/// Holds the most recent dialog opened by onCreateContact or onEditList, so onEndEditList
		/// can close it from a messenger callback; each new dialog replaces the reference.
		/// </summary>
		private WindowBase editList;
        public MyContactsManagerWin()
        {
            this.InitializeComponent();

			// These registrations are removed by the matching Unreceive calls in
			// MyContactsManagerWin_Unloaded, so both places must change together.
			CMessengerManager.CONTACTSMANAGER_ENDEDITLIST.Receive(this, onEndEditList);
			CMessengerManager.CONTACTSMANAGER_CREATECONTACT.Receive(this, onCreateContact);

			if (ViewModelLocator.IsSmartAttendant)
			{
				this.Title = "SELDAREX SMART ATTENDANT";
			}
			else
			{
				this.Title = (TWS_Localizing.LangHelper.GetString("ContactsListsManager").ToUpper());
			}


			this.Unloaded += MyContactsManagerWin_Unloaded;
        }

		private void onCreateContact(NotificationMessage<CContactExt> obj)
		{
			// The edit contact is assigned on the view model before the CreateContact content is
			// built and the dialog is shown.
			editList = new WindowBase();
			ViewModelLocator.Instance.ContactsManager.ContactsManager.EditContact = new CEditContact(obj.Content);
			editList.Content = new DraviDex.components.CreateContact();
			editList.Title = LangHelper.GetString("CreateContact");
			editList.Width = 520;
			editList.Height = 330;
			// ShowDialog blocks this handler until the dialog closes, for example through
			// onEndEditList.
			editList.ShowDialog();
		}
		private void MyContactsManagerWin_Unloaded(object sender, RoutedEventArgs e)
		{
			CMessengerManager.CONTACTSMANAGER_ENDEDITLIST.Unreceive(this, onEndEditList);
			CMessengerManager.CONTACTSMANAGER_CREATECONTACT.Unreceive(this, onCreateContact);
		}

		private void onEndEditList(string obj)
		{
			if (editList != null)
			{
							editList.Close();
			}
		}

		private void onEditList(NotificationMessage<CContactsListExt> obj)
		{
			editList = new WindowBase();
			ViewModelLocator.Instance.ContactsManager.ListsManager.SetEditContactsList(obj.Content);
			editList.Content = new DraviDex.components.CreateListWin(obj.Content);
			editList.Title = LangHelper.GetString("ManageList");
			editList.Width = 520;
			editList.Height = 330;
			editList.ShowDialog();
		}

        public void ListViewItem_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
			CLogger.Trace("ListViewItem_MouseLeftButtonUp");
			// An item holding a CSelectionExt always qualifies; otherwise the release needs a drag
			// source, a selected item, and a source list that either allows drop or shares the
			// item's DataContext.
			var data = (sender as ListBoxItem).Content as CSelectionExt;
            if (data != null ||
				(dragSource != null &&
				(sender as ListBoxItem) != null &&
				(sender as ListBoxItem).IsSelected &&
				((dragSource as MyContactsList).AllowDrop ||
				(dragSource as MyContactsList).DataContext == (sender as ListBoxItem).DataContext)))
			{

				if (oldSeldarexDisplay != ((sender as ListBoxItem).Content as ITwsDisplay))
				{
					CMessengerManager.CONTACTSMANAGER_LISTSELECTED.Send((sender as ListBoxItem).Content as ITwsDisplay);
				}
			}
			// Cleared after every release, so a later mouse move cannot start a drag without a
			// fresh press.
			dragSource = null;
		}

        private void MyContactsListsBox_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
			CLogger.Trace("MyContactsListsBox_PreviewMouseLeftButtonDown");
			if (sender as MyContactsList != null)
			{
				MyContactsList l = (sender as MyContactsList);
				if (l.DataContext as CContactsListExt != null)
				{
					this.dragSource = sender;
				}
			}
		}

        private void listbox1_Drop(object sender, DragEventArgs e)
        {
			CLogger.Trace("listbox1_Drop");
			if (sender as MyContactsList != null)
			{
				(sender as MyContactsList).IsDragOverTop = false;
				(sender as MyContactsList).IsDragOverBottom = false;
			}
			var target = (sender as MyContactsList).DataContext as CContactsListExt;

			{
				CContactsListExt list = e.Data.GetData(typeof(CContactsListExt)) as CContactsListExt;

				if (list != null)
				{
					// Example with [A,B,C,D,E], moving B (1) onto D (3): Insert(4) gives
					// [A,B,C,D,B,E], and RemoveAt(1) leaves [A,C,D,B,E], so B lands after D.
					// Moving D (3) onto B (1): Insert(1) gives [A,D,B,C,D,E], and RemoveAt(4)
					// leaves [A,D,B,C,E], so D lands before B.
					var sourceIndex = myContactsListsBox.Items.IndexOf(list);
					var targetIndex = myContactsListsBox.Items.IndexOf(target);

					myContactsListsBox.SelectedItem = list;
					if (sourceIndex < targetIndex)
                    {
						(myContactsListsBox.ItemsSource as ObservableCollection<ITwsDisplay>).Insert(targetIndex + 1, list);
						(myContactsListsBox.ItemsSource as ObservableCollection<ITwsDisplay>).RemoveAt(sourceIndex);
                    }
                    else
                    {
						var removeIndex = sourceIndex + 1;
                        if ((myContactsListsBox.ItemsSource as ObservableCollection<ITwsDisplay>).Count + 1 > removeIndex)
                        {
							(myContactsListsBox.ItemsSource as ObservableCollection<ITwsDisplay>).Insert(targetIndex, list);
							(myContactsListsBox.ItemsSource as ObservableCollection<ITwsDisplay>).RemoveAt(removeIndex);
						}
                    }
					// Selects the moved list again after the insert and remove have changed the
					// collection.
					myContactsListsBox.SelectedItem = list;


					// Runs with a null parameter once the collection holds the new order.
					if ((sender as MyContactsList).Command_ChangePosition != null)
					{
						(sender as MyContactsList).Command_ChangePosition.Execute(null);
					}
				}
				else
				{
					// When the payload is not a list, it is read as a contact and added to the
					// target list through ListsManager.
					CContactExt contact = e.Data.GetData(typeof(CContactExt)) as CContactExt;
					ViewModelLocator.Instance.ContactsManager.ListsManager.AddConcatExtToContactListExt(contact, target);
				}
			}
		}

        private void listDisplayContactsExt_SelectionItemChanged(object sender, MouseButtonEventArgs e)
        {
			var li = sender as ListBoxItem;
			// Acts only on a selected item that holds a CContactExt; if neither the call-log flag
			// nor the contact flag is set, the contact view is chosen before the broadcast.
			if (li != null && li.IsSelected)
			{
				var contact = li.Content as CContactExt;
				if (contact != null)
				{
					ViewModelLocator.Instance.ContactsManager.ContactsManager.SelectedContactExt = contact;
					if (contact.SelectCallLog == false && contact.SelectContact == false)
					{
						contact.SelectContact = true;
					}
					CMessengerManager.CONTACTSMANAGER_VIEWCONTACTSELECTED.Send(contact);
				}
			}
		}

        private void MyContactsList_PreviewDragEnter(object sender, DragEventArgs e)
        {
			CLogger.Trace("MyContactsList_PreviewDragEnter");
			if (dragSource != null)
			{
				var source = sender as MyContactsList;
				var data = e.Data.GetData(typeof(CContactsListExt)) as CContactsListExt;
				var target = (source as MyContactsList).DataContext as CContactsListExt;
				// A dragged list with a higher index than the target will be inserted before it,
				// matching the Insert(targetIndex) branch of the drop, so the top indicator is
				// shown; otherwise the bottom one is.
				if (this.myContactsListsBox.Items.IndexOf(data) > this.myContactsListsBox.Items.IndexOf(target))
				{
					source.IsDragOverTop = true;
				}
				else
				{
					source.IsDragOverBottom = true;
				}
			}
		}

        private void MyContactsList_PreviewDragLeave(object sender, DragEventArgs e)
        {
			if (dragSource != null)
			{
				CLogger.Trace("MyContactsList_PreviewDragLeave");
				(sender as MyContactsList).IsDragOverTop = false;
				(sender as MyContactsList).IsDragOverBottom = false;
			}
		}

		private void MyContactsList_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
			CLogger.Trace("MyContactsList_PreviewMouseLeftButtonUp");
			(sender as MyContactsList).IsDragOverTop = false;
			(sender as MyContactsList).IsDragOverBottom = false;
			// After the indicators are reset, an active search is run again.
			if (ViewModelLocator.Instance.ContactsManager.ContactsManager.IsActiveSearch)
            {
				searchBar.Search.RunSearch(true);
            }
		}
        private void MyContactsList_MouseMove(object sender, MouseEventArgs e)
        {
			try
			{
				// A drag starts only when the pressed list and the list under the pointer are both
				// Statique and IsMine; the payload is the sender's DataContext. A failed cast,
				// such as an e.Source whose DataContext is not a CContactsListExt, is caught and
				// logged.
				if (dragSource != null &&
				sender != null &&
				e.LeftButton == MouseButtonState.Pressed &&
				sender is MyContactsList)
				{
					MyContactsList dragSender = sender as MyContactsList;

					if (dragSource != null)
					{
						var s = dragSource as MyContactsList;
						if (s != null)
						{

							var source = (CContactsListExt)(s.DataContext);
							if (source.ContactsList.Type == ETypeList.Statique && source.IsMine)
							{
								var target = (CContactsListExt)((FrameworkElement)e.Source).DataContext;
								if (target.ContactsList.Type == ETypeList.Statique && target.IsMine)
								{
									DragDrop.DoDragDrop(dragSender, dragSender.DataContext, DragDropEffects.Move);
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				CLogger.Error(ex);
			}
		}

        /// <summary>
        /// Marks every feedback event as handled so it stops routing.
        /// </summary>
        private void MyContactsList_PreviewGiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
			e.Handled = true;
		}

        /// <summary>
        /// Repeats the MouseMove checks for DragMover movement, without its exception handling.
        /// </summary>
        private void MyContactsList_Moved(object sender, DragMoverMovedEventArgs e)
        {
			if (sender as MyContactsList != null)
			{
				MyContactsList dragSender = sender as MyContactsList;

				if (dragSource != null)
				{
					var s = dragSource as MyContactsList;
					if (s != null)
					{

						var source = (CContactsListExt)(s.DataContext);
						if (source.ContactsList.Type == ETypeList.Statique && source.IsMine)
						{
							var target = (CContactsListExt)((FrameworkElement)e.Source).DataContext;
							if (target.ContactsList.Type == ETypeList.Statique && target.IsMine)
							{
								DragDrop.DoDragDrop(dragSender, dragSender.DataContext, DragDropEffects.Move);
							}
						}
					}
				}
			}
		}

        private void ContactDetail_Loaded(object sender, RoutedEventArgs e)
        {
			
		}

        private void listDisplayContactsExt_Drop(object sender, DragEventArgs e)
        {
			// Only contact payloads are accepted; the contact is added to the list currently
			// selected in ListsManager, and then the search runs again.
			CContactExt contactExt = e.Data.GetData(typeof(CContactExt)) as CContactExt;

            if (contactExt == null)
            {
				return;
            }

			CListsManager _vm = ViewModelLocator.Instance.ContactsManager.ListsManager;
			_vm.AddConcatExtToContactListExt(contactExt, _vm.SelectedTwsViewList as CContactsListExt);
			searchBar.Search.RunSearch(true);
		}

        private void ToggleContactsListBar(object sender, RoutedEventArgs e)
        {
			// Switches the lists panel between widths 0 and 250 and flips the DisplayLists
			// parameter in the same step.
			myContactsListsBox.Width = myContactsListsBox.Width == 0 ? 250 : 0;
			ViewModelLocator.Parameters.DisplayLists.TypedValue = !ViewModelLocator.Parameters.DisplayLists.TypedValue;
			
		}

        private void MyContactsList_Loaded(object sender, RoutedEventArgs e)
        {
			if (sender as MyContactsList != null)
			{
				MyContactsList contactsList = (sender as MyContactsList);
				// The button is looked up in the visual tree once the list has loaded. Its popup
				// takes the save command of the list being edited at that moment, which is null if
				// no list is being edited, and each load attaches a new CreateListWin as content.
				MyIconButton finversButton = XamlTools.FindVisualChildren<MyIconButton>(contactsList).FirstOrDefault(p => p.Name == "editButton");
				if (finversButton != null)
				{
					MyPopupBehavior.SetAttach(finversButton, true);
					MyPopupBehavior.SetAction(finversButton, QuabeNor.Xaml.MyPopup.EPopupAction.Click);
					MyPopupBehavior.SetPlacement(finversButton, QuabeNor.Xaml.MyPopup.EPlacementPopup.Right);
					MyPopupBehavior.SetCommand(finversButton, ViewModelLocator.Instance.ContactsManager.ListsManager.EditContactsList?.Command_Save);

					MyPopupBehavior.SetPopupContent(finversButton, new DraviDex.components.CreateListWin());
				}
			}
		}
	}
}
