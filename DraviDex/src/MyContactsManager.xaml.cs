/*
 * Code-behind for a contacts manager window. The constructor sets the title by mode and wires the
 * load, unload, resize and state events. Resize and state changes are broadcast on messenger
 * channels, and each resize recomputes LeftColumnHeight. On load the window applies its default
 * rectangle and, in smart attendant mode, maximizes and clears CanClose. A create-menu button
 * opens a popup placed by a custom callback, with storyboards hiding the button while the popup is
 * open and showing it again once it closes.
 */
namespace DraviDex
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using QuabeNor;
    using QuabeNor.Base;
    using DraviDex.components;
    using ZenvoTec.Messenger;
    using DaldaLia;
    using MS = System.Windows.Media.Animation;

    public partial class MyContactsManager : WindowBase
    {
        #region Variables
        /// <summary>
        /// Left and top are NaN, so only the 1024 by 768 size carries a value.
        /// </summary>
        private readonly Rect _defaultPosition = new Rect(Double.NaN, Double.NaN, 1024, 768);
        public double LeftColumnHeight{ get; set; }
        #endregion
        #region Constructor
        public MyContactsManager() : base(true)
        {
            this.InitializeComponent();
            if (ViewModelLocator.IsSmartAttendant)
            {
                base.Title = "SELDAREX SMART ATTENDANT";
            }
            else
            {
                base.Title = TWS_Localizing.LangHelper.GetString("ContactsListsManager").ToUpper();
            }

            this.Loaded += onLoaded;
            // The Unloaded handler removes only the resize and state handlers; Loaded stays
            // attached.
            this.Unloaded += MyContactsManager_Unloaded;
            this.ResizeChanged += MyContactsManager_ResizeChanged;
            this.StateChanged += MyContactsManager_StateChanged; ;
        }

        private void MyContactsManager_Unloaded(object sender, RoutedEventArgs e)
        {
            this.ResizeChanged -= MyContactsManager_ResizeChanged;
            this.StateChanged -= MyContactsManager_StateChanged;
        }
        #endregion

        #region Event Handler
        private void MyContactsManager_StateChanged(object sender, EventArgs e)
        {
            CMessengerManager.CONTACTSMANAGER_STATECHANGED.Send((sender as Window).WindowState.ToString());
        }

        private void MyContactsManager_ResizeChanged(object sender, ResizeChangedEventArgs e)
        {
            CMessengerManager.CONTACTSMANAGER_SIZECHANGED.Send();
            // This is the sum of the header and calls panel heights, for example 120 + 300 = 420.
            this.LeftColumnHeight = this.Head.ActualHeight + this.AppelsEnCours.ActualHeight;
        }

        private void onLoaded(object sender, RoutedEventArgs e)
        {
            var isApplyPosition = this.ApplyPosition(this._defaultPosition);
            // Mode-specific maximizing happens only when ApplyPosition reports true.
            if (isApplyPosition == true)
            {
                if(ViewModelLocator.IsSmartAttendant)
                {
                    base.WindowState = WindowState.Maximized;
                    base.CanClose = false;
                }
            }
        }

        private void setTabsSize(double winWidth)
        {
            // When lists are displayed, the tabs get the window width minus the list grid width,
            // for example 1024 - 250 = 774; otherwise they get the full window width.
            if (ViewModelLocator.Parameters.DisplayLists.TypedValue)
            {
                this.Head.tabs.MaxWidth = winWidth - this.gridLists.ActualWidth;
            }
            else
            {
                this.Head.tabs.MaxWidth = winWidth;
            }
            this.Head.tabs.RefreshSizeItem();
        }

        private void GridLists_SizeChanged(object sender, SizeChangedEventArgs e)
        {
        }

        private void onOpenMenuCreate_Click(object sender, RoutedEventArgs e)
        {
            if(sender is Button)
            {
                this.hideMenuButton();

                // The callback is assigned on first open and reused by later opens.
                if(this.popup.CustomPopupPlacementCallback == null)
                {
                    this.popup.CustomPopupPlacementCallback = this.getPopupPlacement;
                }

                this.popup.IsOpen = true;
            }
        }

        private CustomPopupPlacement[] getPopupPlacement(Size popupSize, Size targetSize, Point offset)
        {
            // Places the popup's bottom-right corner on the target's bottom-right corner: a
            // 200x150 popup on a 40x40 button gives an offset of (-160, -110).
            return new CustomPopupPlacement[] { new CustomPopupPlacement(new Point(-popupSize.Width + targetSize.Width, -popupSize.Height + targetSize.Height), PopupPrimaryAxis.Vertical) };
        }

        private void onPopup_Closed(object sender, EventArgs e)
        {
            // Reverses the hide started in onOpenMenuCreate_Click.
            this.showMenuButton();
        }

        private void hideMenuButton()
        {
            // A missing storyboard resource yields null, and the null-conditional call then skips
            // the animation.
            var defaultButton = this.openMenuCreate.TryFindResource("Storyboard3") as MS.Storyboard;
            defaultButton?.Begin(this.openMenuCreate);
        }

        private void showMenuButton()
        {
            var defaultButton = this.openMenuCreate.TryFindResource("Storyboard4") as MS.Storyboard;
            defaultButton?.Begin(this.openMenuCreate);
        }

        private void onPressedButton(object sender, RoutedEventArgs e)
        {
            // Closing the popup raises its Closed event, which restores the menu button.
            this.popup.IsOpen = false;
        }

        #endregion
    }
}
