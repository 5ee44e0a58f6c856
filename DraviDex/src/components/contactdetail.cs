/*
 * Code-behind for a contact detail view with edit and delete buttons. The outer handlers read the
 * button's CContactsManager and its popup content and store both in fields. They then take one of
 * three paths: show that content when several contacts are editable, act directly on a single
 * editable contact of the viewed person, or warn. The _1 handlers run from inside that popup and
 * rely on the stored fields, so an outer click must come first. They act on the clicked
 * CContactExt and then close the window hosting the stored content.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using QuabeNor;
using QuabeNor.Behavior;
using QuabeNor.Xaml;
using RaldaNo;
using TWS_Localizing;
using TWS_Localizing.Languages;
using ZenvoTec;
using ZenvoTec.Enums;
using ZenvoTec.Extensions;
using ZenvoTec.Interfaces;
using ZenvoTec.Messenger;
using DaldaLia.ViewModels.Contacts;
using DaldaLia;

namespace DraviDex.components
{
  /// <summary>
  /// Interaction logic for ContactDetail.xaml
  /// </summary>

  public partial class ContactDetail : UserControl
  {
    /// <summary>
    /// Null until an outer Edit or Delete click sets it; while it is null, the _1 handlers do
    /// nothing.
    /// </summary>
    private CContactsManager contactsVM;
    /// <summary>
    /// Popup content taken from MyPopupBehavior; the _1 handlers use it to find and close its
    /// window.
    /// </summary>
    private object data;

    /// <summary>
    /// Registered as an attached double property under the name "MyItemWidthProperty" and wrapped
    /// by MyItemWidth.
    /// </summary>
    public static readonly DependencyProperty MyItemWidthProperty = DependencyProperty.RegisterAttached("MyItemWidthProperty", typeof(double), typeof(ContactDetail));
    public double MyItemWidth
    {
      get
      {
        return (double)GetValue(MyItemWidthProperty);
      }
      set
      {
        SetValue(MyItemWidthProperty, value);
      }
    }
    /// <summary>
    /// The default is 250 wide and not large, so MyItemWidth becomes NaN.
    /// </summary>
    public ContactDetail() : this(250, false)
    {
    }

    public ContactDetail(double width, bool isLarge = false)
    {
      // For a large layout, width 250 gives (250 - 26) / 2 = 112. Otherwise the value is NaN,
      // which WPF treats as automatic sizing when bound to a Width.
      MyItemWidth = isLarge ? (width - 26) / 2 : double.NaN;
      InitializeComponent();
      Width = width;
    }

    private void MyIconButton_Edit_Click(object sender,RoutedEventArgs e)
    {
      data = MyPopupBehavior.GetPopupContent((MyIconButton)sender);      
      contactsVM = ((MyIconButton)sender).DataContext as CContactsManager;
      // When several contacts can be edited, the stored popup content is shown with an Ok button
      // only, and the choice is made there through the _1 handlers.
      if(contactsVM.CanEditSeveralContacts)
      {
        MyPopup.Open(data,(MyIconButton)sender,MyPopup.EPopupAction.Ok,MyPopup.EPlacementPopup.Bottom,LangHelper.GetString("Warning"),double.NaN,300,double.NaN,true);
      }
      else if(
        contactsVM.EditableContactsOfSelectedPerson.Count==1
        &&contactsVM.ViewContact.Contact.PersonGuid==contactsVM.EditableContactsOfSelectedPerson.First().Contact.PersonGuid
        )
      {
        // Exactly one editable contact exists and it belongs to the viewed person, so it is edited
        // at once without asking.
        contactsVM.Command_EditContact.Execute(contactsVM.EditableContactsOfSelectedPerson.FirstOrDefault());
        PopupEditContact(sender);
      }
      else
      {
        var result = MyPopup.Open(TWS_Localizing.Languages.Language.InfoEditContactFromDirectory,(MyIconButton)sender,MyPopup.EPopupAction.OkCancel,MyPopup.EPlacementPopup.Bottom,LangHelper.GetString("Warning"),double.NaN,300,double.NaN,true);
        if(result==true)
        {
          // After confirmation the edit command runs with a null parameter, and then the edit
          // popup opens.
          contactsVM.Command_EditContact.Execute(null);
          PopupEditContact(sender);
        }
      }
    }

    /// <summary>
    /// Opens a new CreateContact to the right of the button; nothing happens if sender is not a
    /// MyIconButton.
    /// </summary>
    void PopupEditContact(object sender)
    {
      if(sender is MyIconButton btn)
      {
        MyPopup.Open(new CreateContact(),btn,MyPopup.EPopupAction.NoButton,MyPopup.EPlacementPopup.Right,LangHelper.GetString("EditContact"));
      }
    }

    private void MyIconButton_Edit_Click_1(object sender,RoutedEventArgs e)
    {
      var item = ((MyIconButton)sender).DataContext as CContactExt;
      if (contactsVM != null)
      {
        contactsVM.Command_EditContact.Execute(item);
        Window.GetWindow(data as DependencyObject).Close();
      }
    }

    private void MyIconButton_Delete_Click(object sender,RoutedEventArgs e)
    {
      data = MyPopupBehavior.GetPopupContent((MyIconButton)sender);
      contactsVM = ((MyIconButton)sender).DataContext as CContactsManager;
      if (contactsVM.CanEditSeveralContacts)
      {
        MyPopup.Open(data,(MyIconButton)sender,MyPopup.EPopupAction.Ok,MyPopup.EPlacementPopup.Bottom,LangHelper.GetString("Warning"));
      }
      else if (contactsVM.EditableContactsOfSelectedPerson.Count == 1 && contactsVM.ViewContact.Contact.PersonGuid == contactsVM.EditableContactsOfSelectedPerson.First().Contact.PersonGuid)
      {
        // Deleting the single editable contact of the viewed person needs an OkCancel confirmation
        // first.
        var result = MyPopup.Open(TWS_Localizing.Languages.Language.AskDeleteContact,(MyIconButton)sender,MyPopup.EPopupAction.OkCancel,MyPopup.EPlacementPopup.Bottom,LangHelper.GetString("Warning"));
        if (result == true)
        {
          contactsVM.Command_DeleteContact.Execute(contactsVM.EditableContactsOfSelectedPerson.FirstOrDefault());
        }
      }
      else
      {
        // An Ok-only notice; no delete command runs in this branch.
        var result = MyPopup.Open(TWS_Localizing.Languages.Language.InfoEditContactFromDirectory,(MyIconButton)sender,MyPopup.EPopupAction.Ok,MyPopup.EPlacementPopup.Bottom,"Warning");
      }
    }

    private void MyIconButton_Delete_Click_1(object sender, RoutedEventArgs e)
    {
      var item = ((MyIconButton)sender).DataContext as CContactExt;
      if (contactsVM != null)
      {
        // Confirms before deleting the chosen item and closing the popup window.
        var result = MyPopup.Open(TWS_Localizing.Languages.Language.AskDeleteContact,(MyIconButton)sender,MyPopup.EPopupAction.OkCancel,MyPopup.EPlacementPopup.Bottom,LangHelper.GetString("Warning"));
        if (result == true)
        {
          contactsVM.Command_DeleteContact.Execute(item);
          Window.GetWindow(data as DependencyObject).Close();
        }
      }
    }
  }
}
