/*
 * Represents one call queue as a drop target and as a mouse-driven search trigger. While the left
 * button is held and the mouse moves over it, it sends the connection of the first waiting contact
 * of the queue held in DataContext through a messenger channel. When a CGenericConnection or
 * CGenericQueueConnection is dropped on it, that connection is asked to run the call action toward
 * the device number of the queue held in PhoneQueue. Exceptions in both handlers are logged and
 * not rethrown, so a failed drag or drop does not stop the UI.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Runtime.CompilerServices;
using System.CodeDom.Compiler;
using System.Diagnostics;
using TWS_Logger;
using ZenvoTec.Interfaces;
using Telvirex.TWS.GenericClass;
using System;
using ZenvoTec;
using ZenvoTec.Extensions;
using DaldaLia.ViewModels.Main;

namespace QuabeNor
{

    public class MyDisplayCallQueuesItem : ContentControl
    {

        /// <summary>
        /// The queue shown by the item. The drop handler reads the target device number from it, so
        /// it must be set before anything is dropped.
        /// </summary>
        public static readonly DependencyProperty PhoneQueueProperty = DependencyProperty.Register("PhoneQueue", typeof(CPhoneQueueExt), typeof(MyDisplayCallQueuesItem), new UIPropertyMetadata(null));

        public static readonly DependencyProperty CommandExternaliseProperty = DependencyProperty.Register("CommandExternalise", typeof(ICommand), typeof(MyDisplayCallQueuesItem), null);

        public static readonly DependencyProperty CommandInternaliseProperty = DependencyProperty.Register("CommandInternalise", typeof(ICommand), typeof(MyDisplayCallQueuesItem), null);

        /// <summary>
        /// Defaults to 0. This class itself never reads it.
        /// </summary>
        public static readonly DependencyProperty RotateAngleProperty = DependencyProperty.Register("RotateAngle", typeof(double), typeof(MyDisplayCallQueuesItem), new UIPropertyMetadata(0d));

        public CPhoneQueueExt PhoneQueue
        {
            get
            {
                return (CPhoneQueueExt)GetValue(PhoneQueueProperty);
            }
            set
            {
                SetValue(PhoneQueueProperty, value);
            }
        }

        public ICommand CommandExternalise
        {
            get
            {
                return (ICommand)GetValue(CommandExternaliseProperty);
            }
            set
            {
                SetValue(CommandExternaliseProperty, value);
            }
        }

        public ICommand CommandInternalise
        {
            get
            {
                return (ICommand)GetValue(CommandInternaliseProperty);
            }
            set
            {
                SetValue(CommandInternaliseProperty, value);
            }
        }

        public double RotateAngle
        {
            get
            {
                return (double)GetValue(RotateAngleProperty);
            }
            set
            {
                SetValue(RotateAngleProperty, value);
            }
        }

        public MyDisplayCallQueuesItem()
        {
            // Without AllowDrop the Drop event is never raised for this element.
            AllowDrop = true;
            Drop += new DragEventHandler(MyDisplayCallQueuesItem_Drop);
            MouseMove += new MouseEventHandler(MyDisplayCallQueuesItem_MouseMove);
        }

        private void MyDisplayCallQueuesItem_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                // MouseMove fires repeatedly while the button stays down, so each movement sends
                // the message again.
                if (sender != null && e.LeftButton == MouseButtonState.Pressed)
                {
                    // Reads the queue from DataContext, not from PhoneQueue. A DataContext of
                    // another type makes this cast throw, and the exception is logged by the catch
                    // below.
                    var waitingContacts = ((CPhoneQueueExt)DataContext).WaitingContacts;
                    // Only the first waiting contact is used. An empty or missing list, or a null
                    // first entry, just writes a debug line.
                    if (waitingContacts != null && waitingContacts.Count > 0 && waitingContacts[0]!=null)
                    {
                        ZenvoTec.Messenger.CMessengerManager.RELATIONCALL_SEARCHONCALLINCALLQUEUE.Send(waitingContacts[0].Connection);
                    }
                    else
                    {
                        CLogger.Debug("Mouse.Pressed WaitingContacts EMPTY");
                    }
                }
            }
            catch(Exception ex) { CLogger.Error(ex); }
        }

        private void MyDisplayCallQueuesItem_Drop(object sender, DragEventArgs e)
        {
            try
            {
                CGenericConnection connection;

                connection = e.Data.GetData(typeof(CGenericConnection)) as CGenericConnection;
                if (connection != null)
                {
                    connection.DropActionCall(CActions.Instance.Command_ActionCall, PhoneQueue.PhoneQueue.Device!.Number);
                }
                else
                {
                    var queueConnection = e.Data.GetData(typeof(CGenericQueueConnection)) as CGenericQueueConnection;
                    // A queue connection whose device number equals this queue's own number is
                    // ignored, so dropping an entry back on its own queue does nothing.
                    if (queueConnection != null && PhoneQueue.PhoneQueue.Device!.Number != queueConnection.m_deviceNumber)
                    {
                        queueConnection.DropActionCall(CActions.Instance.Command_ActionCall, PhoneQueue.PhoneQueue.Device!.Number);
                    }
                }
            }
            catch (Exception ex) { CLogger.Error(ex); }
        }
    }
}
