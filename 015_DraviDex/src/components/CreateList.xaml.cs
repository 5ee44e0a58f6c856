using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;

using System.Windows.Media.Animation;
using System.Windows.Resources;
using GalaSoft.MvvmLight.Ioc;
using DaldaLia.ViewModels.UserMessages;
using ZenvoTec.Interfaces;
using Microsoft.Win32;
using TWS_Logger;

using DaldaLia;
using SELDAREX_Localizing;
using ZenvoTec.Tasking;
using ZenvoTec;

using DaldaLia.Helpers;
using DaldaLia.ViewModels.Contacts;

using System.Xaml;
using System.Windows.Markup;
using System.Timers;
using DaldaLia.Services.ActiveCallSrv;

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
