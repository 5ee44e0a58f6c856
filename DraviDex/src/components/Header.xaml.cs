/*
 * Resizes the header's tab strip when the header's grid changes size or a MYTABS_CHANGED message
 * arrives. It listens for that message from construction until the control unloads.
 */
using System.Windows;
using System.Windows.Controls;
using GalaSoft.MvvmLight.Ioc;
using ZenvoTec.Interfaces;
using DaldaLia;
using DaldaLia.ViewModels.Contacts;
using System.Diagnostics;
using ZenvoTec;
using ZenvoTec.Messenger;
using TWS_Logger;

namespace DraviDex.components {
    /// <summary>
    /// Logique d'interaction pour Header.xaml
    /// </summary>
    public partial class Header : UserControl {
        public Header() {
            InitializeComponent();

            Unloaded += Header_Unloaded;
            // The subscription is keyed on this instance and this handler, the same pair that
            // Header_Unloaded removes.
            CMessengerManager.MYTABS_CHANGED.Receive(this, onChangeTabs);
        }

        void Header_Unloaded(object sender, RoutedEventArgs e) {
            CMessengerManager.MYTABS_CHANGED.Unreceive(this, onChangeTabs);
        }

        private void onChangeTabs(string obj) {
            // The work is marshalled onto the UI thread before ActualWidth is read and the tabs
            // are touched.
            SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUiAsync(() => {
                CLogger.Trace("setTabsSize : ActualWidth : " + ActualWidth);
                setTabsSize(ActualWidth);
            });
        }

        private void Grid_SizeChanged(object sender, SizeChangedEventArgs e) {
            setTabsSize(e.NewSize.Width);
        }

        void setTabsSize(double winWidth) {
            // The bounds are reset to 150–250 on every call, so a full-width setting from the
            // branch below does not linger once its condition fails.
            tabs.MaxWidth = 250;
            tabs.MinWidth = 150;

            // Only in smart-attendant mode, with the parent Grid bound to the contacts manager,
            // can the tabs grow to the full width. For example, a width of 1200 allows tabs up to
            // 1200 instead of 250.
            if (ViewModelLocator.IsSmartAttendant && ((Grid)Parent).DataContext is CContactsManagerViewModel)
            {
                tabs.MaxWidth = winWidth;
                tabs.RefreshSizeItem();
                return;
            }

            tabs.RefreshSizeItem();
        }
    }
}
