/*
 * Code-behind for the contacts list. The constructor registers for the SEARCHING message under the
 * ContactsManager key. Clicking a selected item makes sure the contact has a view flag set and
 * broadcasts it as the selected contact. When the list loads, its item height and template are
 * chosen by whether the application runs in smart-attendant mode.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using QuabeNor;
using DraviDex.ContactCards;
using ZenvoTec;
using ZenvoTec.Enums;
using ZenvoTec.Extensions;
using ZenvoTec.Messenger;
using DaldaLia;
using DaldaLia.ViewModels.Contacts;
using MyGrid = QuabeNor.MyGrid;

namespace DraviDex.components
{
  /// <summary>
  /// Interaction logic for Contacts.xaml
  /// </summary>
  public partial class Contacts
  {
    #region ctor

    public Contacts()
    {
      InitializeComponent();
      //Assinner le receveur du message "Search"
      CMessengerManager.SEARCHING.Receive(this,ESearchOwner.ContactsManager.ToString(),onSearchingAsync);
    }

    #endregion

    #region search

    void onSearchingAsync(GalaSoft.MvvmLight.Messaging.NotificationMessage<string> obj)
    {
    }

    #endregion

    #region selection of contact

    private void listDisplayContactsExt_SelectionItemChanged(object sender,MouseButtonEventArgs e)
    {
      var item = sender as ListBoxItem;
      // Only a selected ListBoxItem is acted on; a click on an unselected item sends nothing.
      if (item != null && item.IsSelected)
      {
        if (item.Content is CContactExt contact)
        {
          // If neither the call-log view nor the contact view is flagged, the contact view is set
          // by default before sending.
          if (!contact.SelectCallLog&&!contact.SelectContact)
          {
            contact.SelectContact = true;
          }
          CMessengerManager.CONTACTSMANAGER_VIEWCONTACTSELECTED.Send(contact);
        }
      }
    }

    private void listDisplayContactsExt_Loaded(object sender,RoutedEventArgs e)
    {
      if (sender is MyWrapList sel)
      {
        if (ViewModelLocator.IsSmartAttendant)
        {
          // The smart-attendant template uses 76-pixel rows; the regular contact template uses 66.
          sel.ItemHeight = 76;
          sel.ItemTemplate = (DataTemplate)FindResource("DisplaySmartAttendantTemplate");
        }
        else
        {
          sel.ItemHeight = 66;
          sel.ItemTemplate = (DataTemplate)FindResource("DisplayContactTemplate");
        }
      }
    }

    #endregion
  }
}
