/*
 * Plays a server-hosted audio file inside a small control with a play/pause button and a position
 * slider. When the control loads, it builds the file URI from the server URL and Fichier and
 * passes it to an audio manager, which returns the duration. Progress events from the manager move
 * the slider on the UI thread. Slider mouse presses pause playback, and releases seek to the
 * chosen position. When the manager reports it has stopped, the control resets to the start.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using QuabeNor;
using IxlaTec;
using TWS_Manager;
using ZenvoTec;
using ZenvoTec.Interfaces;
using ZenvoTec.Tools;
using DaldaLia;

namespace VelneVo
{
    /// <summary>
    /// Logique d'interaction pour MyMediaPlayer.xaml
    /// </summary>
    public partial class MyMediaPlayer : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Relative path of the audio file on the server. It defaults to an empty string, so the
        /// getter's ToString has a value before any binding.
        /// </summary>
        public static readonly DependencyProperty FichierProperty = DependencyProperty.Register("Fichier", typeof(string), typeof(MyMediaPlayer), new FrameworkPropertyMetadata(string.Empty));

        bool IsPlaying = false;
        private IAudioManager _audioManager;
        /// <summary>
        /// Read when seeking, where it is divided by 1000 to get seconds.
        /// </summary>
        public static readonly DependencyProperty TotalTimeProperty = DependencyProperty.Register("TotalTime", typeof(long), typeof(MyMediaPlayer), new FrameworkPropertyMetadata(0L));
        /// <summary>
        /// Duration returned by SetAudioFile. It scales progress events onto the slider.
        /// </summary>
        private TimeSpan totalTime;

        public string Fichier
        {
            get { return GetValue(FichierProperty).ToString(); }
            set { SetValue(FichierProperty, value); }
        }
        public long TotalTime
        {
            get { return (long)GetValue(TotalTimeProperty); }
            set
            {
                SetValue(TotalTimeProperty, value);
                RaisePropertyChanged(nameof(TotalTime));
            }
        }

        private TimeSpan _sliderTime;
        public TimeSpan SliderTime
        {
            get { return _sliderTime; }
            set
            {
                _sliderTime = value;
                RaisePropertyChanged(nameof(SliderTime));
            }
        }

        private string _readError;
        public string ReadError
        {
            get
            {
                return _readError;
            }
            set
            {
                _readError = value;
                RaisePropertyChanged(nameof(ReadError));
            }
        }
        public MyMediaPlayer()
        {
            InitializeComponent();

            // Registered with handledEventsToo set to true so these handlers still run when the
            // slider has already marked the mouse event handled.
            SliderPosition.AddHandler(MouseLeftButtonUpEvent, new MouseButtonEventHandler(SliderPosition_MouseLeftButtonUp), true);
            SliderPosition.AddHandler(MouseLeftButtonDownEvent, new MouseButtonEventHandler(SliderPosition_MouseLeftButtonDown), true);
            this.Loaded += MyMediaPlayer_Loaded;
            _audioManager = new CAudioManager();
            _audioManager.OnCurrentTimeEvent += _audioManager_OnCurrentTimeEvent;
            _audioManager.OnStoppedEvent += _audioManager_OnStoppedEvent;
        }

        private void _audioManager_OnStoppedEvent(object sender, EventArgs e)
        {
            Stop();
        }

        /// <summary>
        /// Maps the current time onto a slider range of 0 to 10. For 30 seconds into a 120-second
        /// file, 10 * 30 / 120 gives 2.5. An unknown or zero duration keeps the slider at 0.
        /// Updates are posted through the Dispatcher at background priority.
        /// </summary>
        private void _audioManager_OnCurrentTimeEvent(object sender, TimeSpan e)
        {
            SliderTime = e;
            if (totalTime > TimeSpan.FromSeconds(0))
            {
                Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() =>
                {
                    SliderPosition.Value = 10 * e.TotalSeconds / totalTime.TotalSeconds;
                }));
            }
            else
            {
                Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() =>
                {
                    SliderPosition.Value = 0;
                }));
            }
        }

        private void MyMediaPlayer_Loaded(object sender, RoutedEventArgs e)
        {
            var file = CTools.BuildUri(CTwsManager.TWS_Url, Fichier);
            totalTime = _audioManager.SetAudioFile(file);
        }

        private void SliderPosition_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Pause();
        }

        private void SliderPosition_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Converts the slider value back to seconds. Value 5 with TotalTime 60000 gives 5 * 60
            // / 10 = 30 seconds. TotalTime / 1000 is integer division, so fractions of a second
            // are dropped.
            _audioManager.SetCurrentTime(TimeSpan.FromSeconds(((SliderPosition.Value * (TotalTime / 1000)) / 10)));
        }

        private void Tick_Elapsed(object sender, EventArgs e)
        {
        }

        public void Play()
        {
            _audioManager.Play();
            // Volume is taken from the user's local speaker setting each time playback starts.
            _audioManager.SetVolume(ViewModelLocator.Instance.Main.MyUser.LocalSettings.SpeakerVolume);
            (ButtonIcon).Style = (Style)FindResource("IconStyle.Stop");
            IsPlaying = true;
        }

        public void Stop()
        {
            _audioManager.Stop();
            (ButtonIcon).Style = (Style)FindResource("IconStyle.PlayGreen");
            // Rewinds to zero so the next Play starts from the beginning.
            _audioManager.SetCurrentTime(TimeSpan.FromSeconds(0));
            SliderPosition.Value = 0;
            IsPlaying = false;
        }

        public void Pause()
        {
            _audioManager.Pause();
            (ButtonIcon).Style = (Style)FindResource("IconStyle.PlayGreen");
            IsPlaying = false;
        }

        /// <summary>
        /// Toggles between Play and Pause based on IsPlaying, which those methods and Stop keep in
        /// step with the button icon.
        /// </summary>
        private void onPlayMedia(object sender, RoutedEventArgs e)
        {
            if (!IsPlaying)
            {
                Play();
            }
            else
            {
                Pause();
            }
        }

        private void onMediaEnded(object sender, RoutedEventArgs e)
        {
            Stop();
        }

        private void onMediaOpened(object sender, RoutedEventArgs e)
        {
            RaisePropertyChanged(nameof(TotalTime));
        }

        private void RaisePropertyChanged(string propName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propName));
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
