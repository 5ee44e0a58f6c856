/*
 * Plays MediaFile through an IAudioManager from SimpleIoc while the button is checked and stops it
 * when unchecked. When the manager reports playback stopped, the button unchecks itself on the UI
 * thread. play keeps the button disabled during the download, then plays the locally stored copy
 * if FilesManager has one and the URL otherwise. With IsOptional, true by default, clicking the
 * checked button unchecks it, which stops playback.
 */
using GalaSoft.MvvmLight.Ioc;
using Sharpnado.Tasks;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using DorsaLix;
using TWS_Manager;
using ZenvoTec;
using ZenvoTec.Interfaces;
using DaldaLia;
using TWS_Logger;

namespace QuabeNor
{
    public class MyPlayerButton : MyRadioButton
    {
        public static DependencyProperty MediaFileProperty = DependencyProperty.RegisterAttached(nameof(MediaFile), typeof(CMediaFile), typeof(MyPlayerButton));

        public CMediaFile MediaFile
        {
            get { return (CMediaFile)GetValue(MediaFileProperty); }
            set { SetValue(MediaFileProperty, value); }
        }

        /// <summary>
        /// Identifies the IsOptional dependency property.
        /// </summary>
        public static DependencyProperty IsOptionalProperty = DependencyProperty.Register("IsOptional", typeof(bool),
            typeof(MyPlayerButton), new PropertyMetadata(true, (obj, args) => ((MyPlayerButton)obj).onIsOptionalChanged(args)));

        IAudioManager _audioManager;

        /// <summary>
        /// With no IAudioManager registered, _audioManager stays null and checking the button plays
        /// nothing.
        /// </summary>
        public MyPlayerButton()
        {
            if (SimpleIoc.Default.IsRegistered<IAudioManager>())
            {
                _audioManager = SimpleIoc.Default.GetInstance<IAudioManager>();
                _audioManager.OnStoppedEvent += onStoppedPlayEvent;
            }
        }

        void onStoppedPlayEvent(object sender, EventArgs e)
        {
            // IsChecked is a dependency property tied to the UI thread, so the change runs there
            // through IDispatcherHelper.
            SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUi(() =>
            {
                IsChecked = false;
            });
        }

        protected override void OnChecked(RoutedEventArgs e)
        {
            base.OnChecked(e);

            // play is started through TaskMonitor rather than awaited, so OnChecked returns at
            // once; play's own catch handles failures.
            TaskMonitor.Create(async () => await play());
        }

        async Task play()
        {
            try
            {
                IsEnabled = false;
                if (_audioManager != null)
                {
                    List < CSoundDeviceInfo > sds = _audioManager.GetSoundDeviceInfos();
                    // The first reported device is selected before every playback.
                    _audioManager.SetSoundDevice(sds.First());

                    await ViewModelLocator
                        .Instance
                        .Main
                        .Sound
                        .DownloadMedia(MediaFile.Guid);

                    // The button may have been unchecked during the download, for instance by the
                    // stopped event or another button in its group; OnUnchecked has then already
                    // stopped playback, so nothing is started.
                    if (IsChecked != true)
                    {
                        IsEnabled = true;
                        return;
                    }

                    if (CTwsManager.FilesManager.Exists(MediaFile.Guid))
                    {
                        CLogger.Info("SetAudioFile stream");
                        _audioManager.SetAudioFile(
                            CTwsManager.FilesManager.Load(MediaFile.Guid).Stream);
                    }
                    else
                    {
                        CLogger.Info("SetAudioFile url file");
                        _audioManager.SetAudioFile(
                            MediaFile.URL);
                    }

                   // Volume is reread from the user's local settings on each play.
                   _audioManager.SetVolume(ViewModelLocator
                          .Instance
                          .Main
                          .MyUser
                          .LocalSettings
                          .SpeakerVolume);

                    _audioManager.Play();
                }
                IsEnabled = true;
            }
            catch (Exception e)
            {
                // Any failure re-enables the button and unchecks it, which runs OnUnchecked and
                // stops the manager.
                CLogger.Error(e);
                IsEnabled = true;
                IsChecked = false;
            }
        }

        protected override void OnUnchecked(RoutedEventArgs e)
        {
            base.OnUnchecked(e);

            if (_audioManager != null)
            {
                _audioManager.Stop();
            }
        }

        public bool IsOptional
        {
            get => (bool)GetValue(IsOptionalProperty);
            set => SetValue(IsOptionalProperty, value);
        }

        void onIsOptionalChanged(DependencyPropertyChangedEventArgs args)
        {
        }

        /// <summary>
        /// Executes when the ToggleButton is clicked. The default behavior is to toggle the IsChecked property.
        /// </summary>
        protected override void OnClick()
        {
            // The state must be read before base.OnClick() toggles IsChecked.
            bool? isCurrentlyChecked = IsChecked;
            bool doingUncheck = IsOptional && isCurrentlyChecked == true;

            base.OnClick();

            // An optional button that was checked ends up unchecked.
            if (doingUncheck)
            {
                // Guards the case where base.OnClick leaves the button checked; setting false
                // raises OnUnchecked, which stops playback.
                if (IsChecked == true)
                    IsChecked = false;
            }
        }
    }
}
