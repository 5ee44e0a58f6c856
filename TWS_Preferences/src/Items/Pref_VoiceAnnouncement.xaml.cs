/*
 * Records a voice announcement from the microphone under a name the user types, then sends the
 * resulting mp3 path through the messenger. One button toggles recording through StartStopRecord;
 * a one-second DispatcherTimer shows elapsed time, initName proposes the first unused default
 * name, and FileName_TextChanged disables recording while the typed name matches an existing
 * sound. Unloading mid-recording runs the stop branch.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using QuabeNor;
using DorsaLix;
using IxlaTec;
using TWS_Localizing.Languages;
using ZenvoTec.Enums;
using ZenvoTec.Interfaces;
using ZenvoTec.Messenger;
using ZenvoTec.Structs;
using DaldaLia;

namespace TWS_Preferences.Items
{
    public partial class Pref_VoiceAnnouncement
    {
        private bool _isRecording;
        private DispatcherTimer Timer;
        /// <summary>
        /// Seconds elapsed in the current recording, reset at start and incremented by Timer_Tick.
        /// </summary>
        private int _duration;
        public bool IsRecording
        {
            get { return this._isRecording; }
            set { this._isRecording = value; }
        }

        public Pref_VoiceAnnouncement()
        {
            InitializeComponent();

            Loaded += Pref_VoiceAnnouncement_Loaded;
            Unloaded += Pref_VoiceAnnouncement_Unloaded;
        }

        /// <summary>
        /// Leaving the view while recording runs the stop branch, so the microphone stream is
        /// stopped and the file sent.
        /// </summary>
        void Pref_VoiceAnnouncement_Unloaded(object sender, RoutedEventArgs e)
        {
            if (_isRecording)
                this.StartStopRecord(sender, e);
        }

        void Pref_VoiceAnnouncement_Loaded(object sender, RoutedEventArgs e)
        {
            this.initName();
            // The proposed name is recomputed whenever MyAnnouncementList changes.
            ViewModelLocator.Instance.Preferences.Audio.MyAnnouncementList.CollectionChanged += MyAnnouncementList_CollectionChanged;
        }

        void MyAnnouncementList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.initName();
        }

        private async void StartStopRecord(object sender, RoutedEventArgs e)
        {
            // The flag is flipped first, so true means this call starts recording and false means
            // it stops; the stop branch relies on Timer having been created by an earlier start.
            IsRecording = !IsRecording;
            CAudioManager _audioManager = GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<IAudioManager>() as CAudioManager;

            if (_isRecording)
            {
                RecordButton.ToolTip = TWS_Localizing.Languages.Language.ClickToStopRecord;
                BackButton.Fill = new SolidColorBrush(Colors.Red);
                _duration = 0;
                Timer = new DispatcherTimer();
                Timer.Interval = new TimeSpan(0, 0, 1);
                Timer.Tick += this.Timer_Tick;
                Timer.Start();
                _audioManager.PlaySound(DefaultSound.Bip);

                // Polls every 100 ms until the start beep finishes, so the microphone stream is
                // only opened after the beep has played.
                while (_audioManager.State == EPlaybackState.Playing)
                    await Task.Delay(100);

                _audioManager.GetMicroStream();
            }
            else
            {
                Timer.Stop();
                RecordButton.ToolTip = TWS_Localizing.Languages.Language.ClickToRecord;
                BackButton.Fill = new SolidColorBrush(Colors.White);
                
                string path = _audioManager.StopMicroStream();
                // The recording is renamed within its own directory to the typed name plus ".mp3",
                // e.g. name Greeting gives Greeting.mp3 next to the original file.
                string path_snd = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(path), this.FileName.Text + ".mp3");

                // Any existing file with the target name is removed first, because File.Move fails
                // when the destination exists.
                File.Delete(path_snd);
                File.Move(path, path_snd);

                CMessengerManager.SEND_SOUND_FILE.Send(path_snd);

                // Any exception is swallowed and the delete is retried every 100 ms until it succeeds.
                while (true)
				{
                    try
					{
                        File.Delete(path_snd);
                        break;
					}
                    catch
					{ }
                    await Task.Delay(100);
				}

                // Clears the elapsed-time display and proposes a fresh default name for the next
                // recording.
                this.DispTimer.Text = "";
                this.initName();
            }
        }

        /// <summary>
        /// Builds the default announcement name with the smallest counter not in MySoundsList: with
        /// X and X1 taken it tries X, then X1, then settles on X2.
        /// </summary>
        private void initName(bool update = false)
        {
            string num = "";
            string str = TWS_Localizing.Languages.Language.VoiceMailAnnouncement + num;

            while ((from sound in ViewModelLocator.Instance.Preferences.Audio.MySoundsList
                    select sound.Name).Contains(str))
            {
                // Prefixing "0" lets the empty first suffix parse as 0, so the suffixes run "", 1,
                // 2 and so on.
                num = (int.Parse("0" + num) + 1).ToString();
                str = TWS_Localizing.Languages.Language.VoiceMailAnnouncement + num;
            }

            this.FileName.Text = str;
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            this._duration++;
            // One second is 10,000,000 ticks, so a _duration of 75 shows as 01:15.
            TimeSpan time = new TimeSpan((this._duration * 10000000L));
            this.DispTimer.Text = time.ToString(@"mm\:ss");
        }

        private void FileName_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Skips the check while RecordButton is still unassigned, e.g. when the event fires
            // during InitializeComponent.
            if (RecordButton == null)
                return;

            // An exact match with an existing sound name disables recording and shows the name in
            // red; any other name re-enables it in black.
            if ((from sound in ViewModelLocator.Instance.Preferences.Audio.MySoundsList
                 select sound.Name).Contains(FileName.Text))
            {
                RecordButton.IsEnabled = false;
                FileName.Foreground = new SolidColorBrush(Colors.Red);
            }
            else
            {
                RecordButton.IsEnabled = true;
                this.FileName.Foreground = new SolidColorBrush(Colors.Black);
            }
        }
    }
}
