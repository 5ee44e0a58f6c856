/*
 * Hosts one group conversation window that shows a chat panel and, optionally, an embedded video
 * conference side by side. The constructor registers the group with the shared chat view model and
 * restores the saved window position. It then hooks the focus, unload, chat-loaded and
 * video-container events, and can start video at once. Layout is driven by three grid columns
 * (video, splitter, chat), which EnableVideo, disableVideo, chromiumContainer_ChildrenUpdated and
 * realFullscreen_Click resize. Closing is intercepted by OnClosing, which can ask for confirmation
 * and routes through closeWin and closeVideo. Those methods stop the shared conference service and
 * clear its ActiveRoom.
 */
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Ioc;
using Sharpnado.Tasks;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Markup;
using QuabeNor;
using QuabeNor.Base;
using QuabeNor.Xaml;
using IxlaTec.Camera;
using TWS_Localizing;
using TWS_Localizing.Languages;
using TWS_Logger;
using TWS_Manager;
using ZenvoTec;
using ZenvoTec.Interfaces;
using ZenvoTec.Messenger;
using DaldaLia;

namespace VelneVo
{
    /// <summary>
    /// Logique d'interaction pour MyConversation.xaml
    /// </summary>
    public partial class MyConversation : WindowBase, IComponentConnector
    {
        private string groupDisplayName;
        private MyWebView2 _webView = null;
        /// <summary>
        /// NaN left and top leave the placement open, with a 1024 by 768 size, when no saved
        /// position exists for this window key.
        /// </summary>
        private Rect _defaultPosition = new Rect(double.NaN, double.NaN, 1024, 768);
        /// <summary>
        /// Pixel widths captured when the chat is hidden, later reused as star weights to restore
        /// the same split.
        /// </summary>
        private double currentVideoWidth = 0;
        private double currentchatWith = 0;
        private RelayCommand _commandOpenVideo;
        private bool _videoVisible;
        private string _parameters;
        /// <summary>
        /// Resolved from the IoC container, so every conversation window shares one conference
        /// service and its ActiveRoom, VideoWindow and WebView.
        /// </summary>
        private VideoConference _videoConf = (VideoConference)SimpleIoc.Default.GetInstance<ZenvoTec.Interfaces.IVideoConference>();
        /// <summary>
        /// Set by EnableVideo when the conference fails to start.
        /// </summary>
        private bool cancelVideo = false;

        public string GroupGuid { get; set; }

        public bool VideoVisible
        {
            get
            {
                return _videoVisible;
            }
            set
            {
                _videoVisible = value;
                RaisePropertyChanged(nameof(VideoVisible));
            }
        }

        /// <summary>
        /// Created lazily on first access and bound to EnableVideo.
        /// </summary>
        public RelayCommand CommandOpenVideo
        {
            get
            {
                if (_commandOpenVideo == null)
                {
                    _commandOpenVideo = new RelayCommand(EnableVideo, false);
                }
                return _commandOpenVideo;
            }
        }

        public MyConversation(CCollabGroup collabGroup, bool enableVideo, string parameter = null) : base(true)
        {
            CMessengerManager.CONFERENCE_ENDED.Receive(this, onReceiveConferenceEnded);
            // FirstOrDefault yields the default tuple when no entry matches, so comparing with
            // default means the group is not registered yet. The key is the group Guid, or the
            // contact's PersonGuid when Guid is null.
            if (PrattleLocator.Instance.PrattleViewModel.CurrentGroups.FirstOrDefault(g => g.Item1.ToString() == (collabGroup.Guid ?? collabGroup.Contact.PersonGuid)).Equals(default((string, PrattleManager.CPrattleCollabGroup))))
            {
                PrattleLocator.Instance.PrattleViewModel.CurrentGroups.Add((collabGroup.Guid ?? collabGroup.Contact.PersonGuid, new PrattleManager.CPrattleCollabGroup(collabGroup)));
            }
            groupDisplayName = collabGroup.DisplayName;
            GroupGuid = collabGroup.Guid ?? collabGroup.Contact.PersonGuid;
            InitializeComponent();
            // The key is the display name plus the GUID; SavePosition in myConversation_Unloaded
            // uses the same key, so both must stay built the same way.
            ApplyPosition(_defaultPosition, groupDisplayName + GroupGuid);
            GotFocus += new RoutedEventHandler(myConversation_GotFocus);
            ChromiumContainer.ChildrenUpdated += new MyGrid.ChildrenUpdatedEventHandler(chromiumContainer_ChildrenUpdated);
            this.Unloaded += new RoutedEventHandler(myConversation_Unloaded);
            ChatControl.Loaded += new RoutedEventHandler(chatControl_Loaded);

            if (enableVideo)
            {
                EnableVideo();
            }
            Title = groupDisplayName;
            _parameters = parameter;

            if (cancelVideo)
                enableVideo = false;
        }

        /// <summary>
        /// The parameter is applied only once the chat control has loaded, because ChangeParameter
        /// needs ChatControl.PrattleGroup.
        /// </summary>
        private void chatControl_Loaded(object sender, RoutedEventArgs e)
        {
            ChangeParameter(_parameters);
        }

        /// <summary>
        /// Selects the copy menu item whose Text equals the parameter. A blank parameter, or one
        /// that matches no item, leaves the selection null.
        /// </summary>
        public void ChangeParameter(string parameter)
        {
            var selectedGroup = ChatControl.PrattleGroup;
            if (selectedGroup != null)
            {
                if (!string.IsNullOrWhiteSpace(parameter))
                    selectedGroup.CopyMenuItemSelected = (CMenuItem)selectedGroup.CopyMenuItems.FirstOrDefault(u => u.Text == parameter);
                else
                    selectedGroup.CopyMenuItemSelected = null;
            }
        }

        private void myConversation_Unloaded(object sender, RoutedEventArgs e)
        {
            SavePosition(groupDisplayName + GroupGuid);
            Dispose();
        }

        ~MyConversation()
        {
            Dispose(false);
        }

        /// <summary>
        /// Undoes the CONFERENCE_ENDED subscription made in the constructor.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            CMessengerManager.CONFERENCE_ENDED.Unreceive(this, onReceiveConferenceEnded);
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // The close is always cancelled first; only closeWin can clear the flag, so declining
            // the prompt keeps the window open.
            e.Cancel = true;

            // Confirmation is asked only for a visible in-window conference. An external
            // conference, or no video, closes without asking.
            if (!_videoConf.IsExternal && VideoVisible)
            {
                var result = MyPopup.Open(TWS_Localizing.Languages.Language.AskQuitConference, this, MyPopup.EPopupAction.Validate, MyPopup.EPlacementPopup.PlacementTarget, TWS_Localizing.Languages.Language.Closing, double.NaN, double.NaN, double.NaN, true, null, null, false);
                if (result != null && result == true)
                {
                    closeWin(e);
                    return;
                }
            }

            if (_videoConf.IsExternal || !VideoVisible)
                closeWin(e);
        }

        private void onReceiveConferenceEnded(GalaSoft.MvvmLight.Messaging.NotificationMessage<DorsaLix.CContact> obj)
        {
            // closeVideo sets ActiveRoom to an empty string, so the video area is hidden only when
            // no room is still active.
            if (_videoConf.ActiveRoom == "")
            {
                VideoVisible = false;
            }
        }

        /// <summary>
        /// Starts the conference only if video is not yet shown. If Start fails, it returns early
        /// and leaves the layout unchanged. With weights 500* and 400*, the video and chat columns
        /// share the width 5 to 4.
        /// </summary>
        public void EnableVideo()
        {
            if (!VideoVisible)
            {
                if (!_videoConf.Start(GroupGuid, ViewModelLocator.CurrentUser.Contact.DisplayName, true, true, false, ChromiumContainer.Children, false, ""))
                {
                    cancelVideo = true;
                    return;
                }
                else
                {
                    cancelVideo = false;
                }
            }
            this.MinWidth = 1024;

            videoWidth.MinWidth = 300;
            videoWidth.Width = new GridLength(500, GridUnitType.Star);

            spliterWidth.Width = new GridLength(5);

            chatWidth.Width = new GridLength(400, GridUnitType.Star);

            GridChat.Opacity = 1;
            VideoVisible = true;
            fullscreen.SetResourceReference(StyleProperty, "IconStyle.BalloonDisable");
        }

        /// <summary>
        /// Stops the conference in the background through TaskMonitor, collapses the video column
        /// and splitter to zero and lowers the window's minimum width to 640.
        /// </summary>
        private void disableVideo()
        {
            if (VideoVisible)
            {
                Sharpnado.Tasks.TaskMonitor.Create(closeVideo());
            }

            this.MinWidth = 640;

            videoWidth.MinWidth = 0;
            videoWidth.Width = new GridLength(0);

            spliterWidth.Width = new GridLength(0);

            chatWidth.Width = new GridLength(400, GridUnitType.Star);

            VideoVisible = false;
        }

        /// <summary>
        /// Re-raising the notification refreshes anything bound to VideoVisible when the window
        /// gets focus.
        /// </summary>
        private void myConversation_GotFocus(object sender, RoutedEventArgs e)
        {
            RaisePropertyChanged(nameof(VideoVisible));
        }

        /// <summary>
        /// Runs whenever the video container gains or loses children. The first child is cached as
        /// the web view. The layout follows whether any child remains.
        /// </summary>
        private void chromiumContainer_ChildrenUpdated(DependencyObject visualAdded, DependencyObject visualRemoved)
        {
            if (_webView == null)
                _webView = ChromiumContainer.Children[0] as MyWebView2;

            if (ChromiumContainer.HasChildren)
            {
                videoWidth.Width = new GridLength(500, GridUnitType.Star);
                spliterWidth.Width = new GridLength(5);
                chatWidth.Width = new GridLength(400, GridUnitType.Star);
                GridChat.Opacity = 1;
                fullscreen.SetResourceReference(StyleProperty, "IconStyle.BalloonDisable");
                VideoVisible = true;
                RaisePropertyChanged(nameof(VideoVisible));
            }
            else
            {
                videoWidth.Width = new GridLength(0);
                spliterWidth.Width = new GridLength(0);
                chatWidth.Width = new GridLength(400, GridUnitType.Star);
                GridChat.Opacity = 1;
                // With an external conference the video is shown elsewhere, so an empty container
                // does not hide it here.
                if (!_videoConf.IsExternal)
                    VideoVisible = false;
                RaisePropertyChanged(nameof(VideoVisible));
            }
        }

        /// <summary>
        /// If a video window exists, the conference is stopped synchronously and e.Cancel stays
        /// true, so the window remains open. Otherwise the group's chat entry is disposed.
        /// base.OnClosing then runs on the UI thread, after closeVideo when a video child exists or
        /// this group owns the active room.
        /// </summary>
        private void closeWin(System.ComponentModel.CancelEventArgs e)
        {
            if (_videoConf.VideoWindow != null)
            {
                // Wait blocks the calling thread until Stop completes.
                Task.Run(async () => { await _videoConf.Stop(false); }).Wait();
                if (!_videoConf.IsExternal)
                {
                    _videoConf.VideoWindow.Close();
                }
            }
            else
            {
                e.Cancel = false;

                PrattleLocator.Instance.PrattleViewModel.CurrentGroups.FirstOrDefault(g => g.Item1.ToString() == GroupGuid).Item2.Dispose();

                if (ChromiumContainer.Children.Count > 0)
                {
                    closeVideo().ContinueWith(res => SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUi(() =>
                    {
                        base.OnClosing(e);
                    }));
                }
                else
                {
                    if (GroupGuid == _videoConf.ActiveRoom)
                    {
                        closeVideo().ContinueWith(res => SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUi(() =>
                        {
                            base.OnClosing(e);
                        }));
                    }
                    else
                    {
                        SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUi(() =>
                        {
                            base.OnClosing(e);
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Stops the conference, disposes its web view and clears ActiveRoom, which
        /// onReceiveConferenceEnded and closeWin compare against.
        /// </summary>
        private async Task closeVideo()
        {
            CLogger.Debug("Webview2 -> Close Video");
            CLogger.Debug("Webview2 -> Video Conf Stop");
            await _videoConf.Stop(true);
            CLogger.Debug("Webview2 -> Video Conf Dispose");
            _videoConf.WebView?.Dispose();
            _videoConf.ActiveRoom = "";
        }

        private void optionsClick(object sender, RoutedEventArgs e)
        {
            Sharpnado.Tasks.TaskMonitor.Create(_videoConf.CallOptions());
        }

        /// <summary>
        /// A zero chat width marks the hidden state. Hiding saves the actual pixel widths, for
        /// example 600 and 400. Showing reuses them as 600* and 400*, which restores the same 3 to
        /// 2 split.
        /// </summary>
        private void realFullscreen_Click(object sender, RoutedEventArgs e)
        {
            if (chatWidth.Width == new GridLength(0))
            {
                chatWidth.MinWidth = 500;
                videoWidth.Width = new GridLength(currentVideoWidth, GridUnitType.Star);
                spliterWidth.Width = new GridLength(5);
                chatWidth.Width = new GridLength(currentchatWith, GridUnitType.Star);
                GridChat.Opacity = 1;
                fullscreen.SetResourceReference(StyleProperty, "IconStyle.BalloonDisable");
                (sender as MyIconButton).ToolTip = LangHelper.GetString("HideChat");
            }
            else
            {
                currentVideoWidth = videoWidth.ActualWidth;
                currentchatWith = chatWidth.ActualWidth;

                chatWidth.MinWidth = 0;

                spliterWidth.Width = new GridLength(0);
                chatWidth.Width = new GridLength(0);
                fullscreen.SetResourceReference(StyleProperty, "IconStyle.Balloon");
                (sender as MyIconButton).ToolTip = LangHelper.GetString("ShowChat");
            }
        }

        private void closeVideoClick(object sender, RoutedEventArgs e)
        {
            // The popup is placed relative to the clicked button. Video is turned off only on an
            // explicit true result.
            var result = MyPopup.Open(TWS_Localizing.Languages.Language.AskQuitConference, sender as FrameworkElement, MyPopup.EPopupAction.Validate, MyPopup.EPlacementPopup.PlacementTarget, TWS_Localizing.Languages.Language.Closing, double.NaN, double.NaN, double.NaN, true, null, null, false);
            if (result != null && result == true)
            {
                disableVideo();
            }
        }
    }
}
