/*
 * Lets the user pick an alert sound from a combo box and keeps that choice in step with either a
 * bound parameter or the MediaId property. When CheckParameter is set, Loaded copies its
 * TypedValue into MediaId, and each later selection change writes MediaId back into it. When
 * CheckParameter is absent, every MediaId change runs updateMedia, which matches the id against
 * the listed media and selects the match or falls back to "None".
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DorsaLix;
using ZenvoTec;
using ZenvoTec.Interfaces;
using ZenvoTec.Messenger;

namespace TWS_Preferences.Components
{
    /// <summary>
    /// Logique d'interaction pour Pref_ChooseSoundAlert.xaml
    /// </summary>
    public partial class Pref_ChooseSoundAlert : Pref_WrapPanelItem
    {
        #region Dependency Properties

        /// <summary>
        /// Changing MediaId calls onMediaIdChanged, so the combo box selection follows every new
        /// value.
        /// </summary>
        public static readonly DependencyProperty MediaIdProperty = DependencyProperty.RegisterAttached(nameof(MediaId), typeof(string), typeof(Pref_ChooseSoundAlert), new PropertyMetadata(null, onMediaIdChanged));
        public static readonly DependencyProperty LoopParameterProperty = DependencyProperty.RegisterAttached(nameof(LoopParameter), typeof(CMiniParameterExt<bool>), typeof(Pref_ChooseSoundAlert));
        /// <summary>
        /// Defaults to true.
        /// </summary>
        public static readonly DependencyProperty IsEnabledChoiceProperty = DependencyProperty.RegisterAttached(nameof(IsEnabledChoice), typeof(bool), typeof(Pref_ChooseSoundAlert), new PropertyMetadata(true));

        public bool IsEnabledChoice
        {
            get { return (bool)GetValue(IsEnabledChoiceProperty); }
            set { SetValue(IsEnabledChoiceProperty, value); }
        }

        public string MediaId
        {
            get { return (string)GetValue(MediaIdProperty); }
            set { SetValue(MediaIdProperty, value); }
        }

        public CMiniParameterExt<bool> LoopParameter
        {
            get => (CMiniParameterExt<bool>)GetValue(LoopParameterProperty);
            set
            {
                SetValue(LoopParameterProperty, value);
            }
        }

        #endregion Dependency Properties

        public Pref_ChooseSoundAlert()
        {
            InitializeComponent();
            Loaded += pref_ChooseSoundAlert_Loaded;
        }

        private void pref_ChooseSoundAlert_Loaded(object sender, RoutedEventArgs e)
        {
            if (CheckParameter != null)
            {
                // TypedValue is read by reflection on the runtime type, because CheckParameter is
                // only known through its interface here.
                var mediaId = (string)CheckParameter.GetType().GetProperty(nameof(CMiniParameterExt<string>.TypedValue)).GetValue(CheckParameter);
                if (string.IsNullOrEmpty(mediaId))
                {
                    // A null or empty stored id becomes "None".
                    mediaId = "None";
                }
                MediaId = mediaId;
            }
            else
            {
                updateMedia();
            }
        }

        /// <summary>
        /// Acts only when the items are an ObservableCollection of CMediaFile, no CheckParameter is
        /// bound, and no item's Guid equals MediaId. The id is then treated as a media Name. For
        /// example, "Bell" at index 2 selects index 2. An unknown name resets MediaId to "None".
        /// That reset re-enters this method once, and a second "None" is the same value, so no
        /// further change callback fires.
        /// </summary>
        private void updateMedia()
        {
            if (comboBox.ItemsSource is ObservableCollection<CMediaFile> medias && CheckParameter == null && !medias.Any(u=>u.Guid== MediaId))
            {
                var media = medias.FirstOrDefault(u => u.Name == MediaId);
                var id = medias.IndexOf(media);
                if(id>=0)
                {
                    comboBox.SelectedIndex = id;
                }
                else
                {
                    MediaId = "None";
                }
            }
        }

        private static void onMediaIdChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var result = d as Pref_ChooseSoundAlert;
            if (result != null)
            {
                result.updateMedia();
            }
        }

        private void comboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Skipped when nothing was deselected, so the first selection made while the control
            // loads does not overwrite the stored value.
            if (CheckParameter != null && e.RemovedItems.Count > 0)
            {
                CheckParameter.GetType().GetProperty(nameof(CMiniParameterExt<string>.TypedValue)).SetValue(CheckParameter, MediaId);
            }

            // Index 0 and no selection (-1) both hide the player button.
            if (comboBox.SelectedIndex > 0)
            {
                playerButton.Visibility = Visibility.Visible;
            }
            else
            {
                playerButton.Visibility = Visibility.Collapsed;
            }
        }
    }
}
