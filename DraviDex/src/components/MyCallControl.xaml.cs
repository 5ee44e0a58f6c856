/*
 * A conversation card that starts a call lookup or takes a drop. While the left button is held
 * over a Border, it sends the first participant's generic connection on a messenger channel. When
 * a generic or queue connection is dropped on it, it runs the call action command against the
 * first participant's current default number.
 */
using Telvirex.TWS.GenericClass;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace DraviDex.components
{
  /// <summary>
  /// Logique d'interaction pour MyCallControl.xaml
  /// </summary>
  public partial class MyCallControl : UserControl
  {
    public MyCallControl()
    {
      InitializeComponent();
    }



    /// <summary>
    /// Acts only while the left button is down. The border's DataContext must be an IConversation
    /// with at least one participant; otherwise the null or index exception is caught and logged
    /// rather than rethrown.
    /// </summary>
    private void onBorderDragDrop(object sender, MouseEventArgs e)
    {
      try
      {
        if (sender != null)
        {
          if (e.LeftButton == MouseButtonState.Pressed)
          {
            var border = sender as Border;
            var conv = border.DataContext as ZenvoTec.Interfaces.IConversation;
            ZenvoTec.Messenger.CMessengerManager.RELATIONCALL_SEARCHONCALLINDIRECTCALL.Send(conv.Participants[0].GenericConnection);
          }
        }
      }
      catch (Exception ex)
      {
        TWS_Logger.CLogger.Error(ex);
      }
    }
    private void Grid_Drop(object sender, DragEventArgs e)
    {
      // Generic connections are tried first, then queue connections; a payload of any other type
      // falls through and nothing happens.
      var connection = e.Data.GetData(typeof(CGenericConnection)) as CGenericConnection;
      if (connection != null) // is connection
      {
        // The number comes from the drop source's Border conversation, first participant; ?.Value
        // passes null when the contact has no default number.
        ZenvoTec.Extensions.CToolsExtensions.DropActionCall(connection, DaldaLia.ViewModels.Main.CActions.Instance.Command_ActionCall, ((e.Source as Border).DataContext as ZenvoTec.Interfaces.IConversation).Participants[0].ContactExt.CurrentDefaultNumber?.Value
          );
        return;
      }
      var queueConnection = e.Data.GetData(typeof(CGenericQueueConnection)) as CGenericQueueConnection;
      if (queueConnection != null) // is queue connection
      {
        ZenvoTec.Extensions.CToolsExtensions.DropActionCall(queueConnection, DaldaLia.ViewModels.Main.CActions.Instance.Command_ActionCall, ((e.Source as Border).DataContext as ZenvoTec.Interfaces.IConversation).Participants[0].ContactExt.CurrentDefaultNumber?.Value
          );
        return;
      }
    }
  }
}
