/*
 * Hosts the form for naming a contacts list at a default width of 500, optionally bound to a given
 * CContactsListExt, and moves keyboard focus to the ListName box once the control has loaded.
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
    public partial class CreateListWin : UserControl
    {
        public CreateListWin() : this(500D) { }

        /// <summary>
        /// DataContext is assigned only after the width constructor has run InitializeComponent.
        /// </summary>
        public CreateListWin(CContactsListExt cContact) : this(500D) { DataContext = cContact; }

        public CreateListWin(double width)
        {
            // A failure while building the markup is logged and swallowed. In that case the Loaded
            // handler is never attached.
            try
            {
                InitializeComponent();
                Width = width;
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
