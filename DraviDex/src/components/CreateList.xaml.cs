/*
 * Builds a list-creation panel, 250 wide when given a contact list, which becomes its data
 * context. Once the panel is loaded, keyboard focus goes to the list name box.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;

using System.Windows.Media.Animation;
using System.Windows.Resources;
using GalaSoft.MvvmLight.Ioc;
using ZenvoTec.Interfaces;
using Microsoft.Win32;
using TWS_Logger;

using DaldaLia;
using TWS_Localizing;
using ZenvoTec;

using DaldaLia.ViewModels.Contacts;

using System.Xaml;
using System.Windows.Markup;
using System.Timers;

namespace DraviDex.components
{
    public partial class CreateList : UserControl
    {
        /// <summary>
        /// This screen is narrower, at 250, and the given list becomes the data context after the
        /// width constructor has run.
        /// </summary>
        public CreateList(CContactsListExt cContact) : this(250D) => DataContext = cContact;

        public CreateList(double width)
        {
            // Any exception from building the panel is logged and swallowed, so it may appear
            // without its content, width or focus handler.
            try
            {
                InitializeComponent();
                Width = width;
                // Focus waits for Loaded, since the name box cannot take focus before it is in the
                // visual tree.
                Loaded += CreateList_Loaded;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        private void CreateList_Loaded( object sender, RoutedEventArgs e )
        {
            ListName.Focus();
        }

    }
}
