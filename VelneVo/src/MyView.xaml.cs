/*
 * Code-behind for a window that reacts to chat, group and conference actions. The constructor sets
 * a default 1024 by 768 size and subscribes to language changes, which refresh three named text
 * bindings. Chat sounds are hooked in two steps: the chat display's Loaded handler hooks the
 * resource ListBox's Loaded, and that handler then hooks its message collection, so a sound plays
 * for each new instant message. Other handlers grant WebView2 media permissions, tint a grid
 * during drag and drop, upload a group picture from a file dialog, start a video conference for a
 * group, and toggle a popup and a wall toggle.
 */
namespace VelneVo
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using Microsoft.Web.WebView2.Core;
    using System.Collections.Specialized;
    using System.IO;
    using System.Linq;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Windows.Media;
    using GalaSoft.MvvmLight.Ioc;
    using Sharpnado.Tasks;
    using QuabeNor;
    using QuabeNor.Tools;
    using DaldaLia;

    using ZenvoTec;
    using QuabeNor.Extensions;
    using QuabeNor.Contacts;
    using ZenvoTec.Messenger;
    using DorsaLix;
    using ZenvoTec.Interfaces;
    using IxlaTec.Camera;
    using DaldaLia.ViewModels.Conversation;

    public partial class MyView : WindowBase
    {
        /// <summary>
        /// Always Collapsed, so anything bound to it stays hidden.
        /// </summary>
        public Visibility IsDebug => Visibility.Collapsed;
        /// <summary>
        /// Left and top are NaN; only the width of 1024 and the height of 768 are numbers.
        /// </summary>
        private Rect _defaultPosition = new Rect(double.NaN, double.NaN, 1024, 768);

        public MyView() : base(true)
        {
            this.InitializeComponent();
            this.ApplyPosition(this._defaultPosition, null);
            // Registered with this window as recipient; the handler gets the language as a string
            // but does not use it.
            CMessengerManager.LANGUAGECHANGED.Receive(this, onLanguageChanged);
        }

        private void MyListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            VideoConference _conf = (VideoConference)SimpleIoc.Default.GetInstance<IVideoConference>();
            if (!string.IsNullOrEmpty(_conf.ActiveRoom) && !_conf.IsExternal)
            {
            }
        }


        private void onLanguageChanged(string obj)
        {
            // Calls ForceUpdateBinding on the Text property of each of three text blocks, found by
            // name, when the language changes.
            this.ForceUpdateBinding<MyTextBlock>(this, "txtBoxLastAction", TextBlock.TextProperty);
            this.ForceUpdateBinding<MyTextBlock>(this, "txtBoxSeparatorDate", TextBlock.TextProperty);
            this.ForceUpdateBinding<MyTextBlock>(this, "txtBxDocCreateOn", TextBlock.TextProperty);
        }

        private void displayChat_Loaded(object sender, RoutedEventArgs e)
        {
            (base.FindResource("ListDisplayMessages") as ListBox).Loaded += itemsControl_Loaded;
            this.setFocus();
        }

        private void itemsControl_Loaded(object sender, RoutedEventArgs e)
        {
            ListBox itc_ = sender as ListBox;
            if (itc_ != null)
            {
                // Only an ObservableCollection<IMessage> source is watched; any other ItemsSource
                // type is ignored.
                ObservableCollection<IMessage> collection_ = itc_.ItemsSource as ObservableCollection<IMessage>;
                if (collection_ != null)
                    collection_.CollectionChanged += collection_CollectionChanged;
            }
        }

        private void collection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // NewItems is null for removes and resets, so only additions are examined.
            if (e.NewItems != null)
                if (e.NewItems.Count > 0)
                    foreach (object item in e.NewItems)
                    {
                        // Each added CMessageParticipant with IsInstant true queues one sound
                        // through TaskMonitor.Create, so adding three instant messages at once
                        // plays it three times.
                        CMessageParticipant part_ = item as CMessageParticipant;
                        if (part_ != null && part_.IsInstant)
                            TaskMonitor.Create(() => Player.PlaySound(ViewModelLocator.Parameters.AddMessageInChatFileId.TypedValue, false));
                    }
        }

        private void onSmoothAction(object sender, Views.Smooth.SmoothEventArgs e)
        {
            this.setFocus();
        }

        private void setFocus()
        {
        }

        private void CoreWebView2_PermissionRequested(object sender, CoreWebView2PermissionRequestedEventArgs e)
        {
            // Camera, microphone and unknown permission requests are set to Allow; other kinds
            // keep their default state.
            if (e.PermissionKind == CoreWebView2PermissionKind.Camera)
                e.State = CoreWebView2PermissionState.Allow;
            if (e.PermissionKind == CoreWebView2PermissionKind.Microphone)
                e.State = CoreWebView2PermissionState.Allow;
            if (e.PermissionKind == CoreWebView2PermissionKind.UnknownPermission)
                e.State = CoreWebView2PermissionState.Allow;
        }

        /// <summary>
        /// Gray marks the grid while a drag is over it; DragLeave sets it back to white.
        /// </summary>
        private void Border_DragEnter(object sender, DragEventArgs e)
        {
            (sender as MyGrid).Background = new SolidColorBrush(Colors.Gray);
        }

        private void Border_DragLeave(object sender, DragEventArgs e)
        {
            (sender as MyGrid).Background = new SolidColorBrush(Colors.White);
        }

        private void Border_Drop(object sender, DragEventArgs e)
        {
            // Reusing the leave handler resets the background to white after a drop.
            Border_DragLeave(sender as MyGrid, e);
            // GetData gives null when the drop holds no files; the empty array fallback then
            // yields an empty list.
            List<string> FilePaths = ((e.Data.GetData(DataFormats.FileDrop) as string[]) ?? new string[0]).ToList<string>();
            FilePaths.Any();
        }

        private void StartConference(object sender, RoutedEventArgs e)
        {
            // The group comes from the clicked button's DataContext and is stored as current
            // first, so the next line reads its Guid from there.
            ViewModelLocator.Instance.Main.Prattle.CurrentGroup = (CCollabGroup)(sender as MyIconButton).DataContext;
            VideoConference _conference = (VideoConference)SimpleIoc.Default.GetInstance<IVideoConference>();
            // Passes the group's Guid and the current user's display name; the remaining arguments
            // are fixed literals.
            _conference.Start(ViewModelLocator.Instance.Main.Prattle.CurrentGroup.Guid, ViewModelLocator.CurrentUser.Contact.DisplayName, true, true, true, null, false, "");
        }

        private void MyListBox_CleanUpVirtualizedItem(object sender, CleanUpVirtualizedItemEventArgs e)
        {
        }

        private void myScrollViewer_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void myScrollViewer_Unloaded(object sender, RoutedEventArgs e)
        {
        }

        private void MySearchBar_Loaded(object sender, RoutedEventArgs e)
        {
            ((MySearchBar)sender).Focus();
        }

        private void MyAkioTextBox_Loaded(object sender, RoutedEventArgs e)
        {
            ((MyWelvoniaTextBox)sender).Focus();
        }

        private void MyDisplayPicture_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog openFileDialog1 = new Microsoft.Win32.OpenFileDialog();

            // Offers only .jpg and .png files.
            openFileDialog1.Filter = "jpeg file (*.jpg)|*.jpg|png file (*.png)|*.png";

            if (openFileDialog1.ShowDialog() == true)
            {
                CContactPictureExt _pict = new CContactPictureExt();
                // The whole file is read into memory as the picture data.
                _pict.Data = File.ReadAllBytes(openFileDialog1.FileName);
                _pict.DirectoryName = "Upload";
                // Takes the last three characters of the file name as the format, so "photo.jpg"
                // gives "jpg"; this matches both extensions in the filter.
                _pict.ImageFormat = openFileDialog1.SafeFileName.Substring(openFileDialog1.SafeFileName.Length - 3, 3);
                _pict.Name = openFileDialog1.SafeFileName;
                MyDisplayPicture picture_ = sender as MyDisplayPicture;
                if (picture_ != null)
                {
                    CPrattleViewModel prattle_ = picture_.DataContext as CPrattleViewModel;
                    if (prattle_ != null)
                    {
                        // Runs only when the sender is a MyDisplayPicture whose DataContext is a
                        // CPrattleViewModel; the full path is stored before the picture object is
                        // passed to SetPicture.
                        prattle_.PrattleManageGroup.ContactForPicture.CurrentPicture = openFileDialog1.FileName;
                        prattle_.PrattleManageGroup.SetPicture(_pict);
                    }
                }
            }
        }

        private void MenuClick(object sender, System.Windows.RoutedEventArgs e)
        {
            // Each click flips the popup between open and closed.
            this.popup.IsOpen = !this.popup.IsOpen;
        }

        [Obsolete]
        private void onInvitationLoaded(object sender, RoutedEventArgs e)
        {
            // The null-conditional chain makes this a no-op if any link is null.
            ViewModelLocator.Instance?.Main?.Prattle?.PrattleManageInvitation?.ResetInvitation();
        }

        private void myListBoxSelectionGroupChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            MyListBox item = sender as MyListBox;
            if (item != null)
            {
                // SelectedIndex of -1 means nothing is selected, which checks the wall toggle; any
                // selection unchecks it.
                if (item.SelectedIndex == -1)
                {
                    this.toggleWall.IsChecked = true;
                }
                else
                {
                    this.toggleWall.IsChecked = false;
                }
            }
        }
    }
}
