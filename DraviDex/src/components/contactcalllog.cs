/*
 * Code-behind for a call-log entry. Its delete handler asks for confirmation in a modal popup
 * placed to the right, then runs the clicked button's own command.
 */
using System.Windows;
using System.Windows.Controls;
using QuabeNor;
using QuabeNor.Xaml;
using TWS_Localizing;
using TWS_Logger;
using ZenvoTec;
using ZenvoTec.Enums;

namespace DraviDex.components
{
  public partial class ContactCallLog: UserControl
  {
    public ContactCallLog()
    {
      InitializeComponent();
    }

    private void ContactCallLog_Delete(object sender,RoutedEventArgs e)
    {
      if (sender != null)
      {
        if(MyPopup.Open(LangHelper.GetString("AskDeleteCallLog"),this,MyPopup.EPopupAction.OkCancel,MyPopup.EPlacementPopup.Right,isModal: true).Value)
        {
          // The casts throw unless sender is a MyIconButton whose DataContext is a CDocumentExt;
          // that document becomes the command parameter.
          var cl = (CDocumentExt)((MyIconButton)sender).DataContext;
          ((MyIconButton)sender).Command.Execute(cl);
        }
      }
    }
  }
}
