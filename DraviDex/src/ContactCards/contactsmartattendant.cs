/*
 * Handles drag and drop of call connections onto a smart-attendant contact card. On preview drag
 * enter it reads the state of the dragged CGenericConnection or CGenericQueueConnection, but it
 * only logs that state. On drop it calls DropActionCall on the dragged item with the card's
 * linkNumber text. A plain connection is used when its id matches a conversation in the main view
 * model's AllConversations; otherwise a queue connection is used. Unloading the control calls
 * Dispose, which detaches the Unloaded handler.
 */
using Telvirex.TWS.GenericClass;
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using QuabeNor;
using RaldaNo;
using DraviDex.components;
using TWS_Logger;
using ZenvoTec;
using ZenvoTec.Enums;
using ZenvoTec.Extensions;
using ZenvoTec.Interfaces;
using DaldaLia;
using DaldaLia.ViewModels.Main;
using MyGrid = QuabeNor.MyGrid;

namespace DraviDex.ContactCards
{
  public partial class ContactSmartAttendant: IDisposable
  {
    public ContactSmartAttendant()
    {
      InitializeComponent();
      Unloaded+= ContactSmartAttendant_Unloaded;
    }

    ~ContactSmartAttendant()
    {
    }

    bool collpasedOnLeave;

    void ContactSmartAttendant_Unloaded(object sender,RoutedEventArgs e)
    {
      Dispose();
    }

    private void Grid_PreviewDragEnter(object sender,DragEventArgs e)
    {
      CLogger.Debug($"Grid_PreviewDragEnter");

      // Both payload types are probed, and each as-cast yields null when the payload is not that
      // type.
      var dropCall = e.Data.GetData(typeof(CGenericConnection)) as CGenericConnection;
      var dropQueueCall = e.Data.GetData(typeof(CGenericQueueConnection)) as CGenericQueueConnection;
      var stateString = string.Empty;
      if (dropCall != null)
      {
        stateString = dropCall.m_currentState.ToString();
      }
      // When both payloads are present, the queue connection's state wins because it is assigned
      // second.
      if (dropQueueCall != null)
      {
        stateString = dropQueueCall.m_currentState.ToString();
      }
      if (!string.IsNullOrEmpty(stateString))
      {
        // The enum is compared by its name string. A delivered connection logs and returns early;
        // any other non-empty state logs the established message.
        if (stateString == EConnectionState.eDelivered.ToString())
        {
          CLogger.Debug($"Grid_PreviewDragEnter delivered");
          return;
        }
        CLogger.Debug($"Grid_PreviewDragEnter estebalished");
      }
    }

    private void Grid_PreviewDragLeave(object sender,DragEventArgs e)
    {
    }

    private void Grid_Drop(object sender,DragEventArgs e)
    {
      // The Locator resource may be missing, so main can be null; the incoming branch checks it
      // before use.
      var main = FindResource("Locator") as ViewModelLocator;
      var dropCall = e.Data.GetData(typeof(CGenericConnection)) as CGenericConnection;
      // This early return skips drops that carry neither a CGenericConnection nor a
      // CGenericQueueConnection.
      if (dropCall == null && !e.Data.GetDataPresent(typeof(CGenericQueueConnection)))
      {
        return;
      }
      //Incoming call
      if (dropCall != null && main != null && main.Main.Communications.AllConversations != null && main.Main.Communications.AllConversations.Where(x => x.ConnectionId == dropCall.m_connectionId).FirstOrDefault() != null)
      {
        dropCall.DropActionCall(CActions.Instance.Command_ActionCall,this.linkNumber.RightClickCopyText);
      }
      //OutGoing call
      else
      {
        if(e.Data.GetData(typeof(CGenericQueueConnection)) is CGenericQueueConnection dropData)
        {
          dropData.DropActionCall(CActions.Instance.Command_ActionCall,this.linkNumber.RightClickCopyText);
        }
      }
    }

    public void Dispose()
    {
      // Dispose only removes the Unloaded subscription, so the handler runs at most once per
      // subscription.
      Unloaded-= ContactSmartAttendant_Unloaded;
    }
  }
}
