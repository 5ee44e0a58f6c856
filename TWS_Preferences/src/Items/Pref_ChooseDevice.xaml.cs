/*
 * Reusable device-selection control that exposes Title, Devices, DeviceId, Volume and Video as
 * dependency properties so XAML can bind to them. Its template reads these values, and a slider
 * inside it pushes its value to its bound source once, when the left mouse button is released,
 * rather than on every change during a drag.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using QuabeNor.Behavior;
using ZenvoTec;

namespace TWS_Preferences.Items
{
    [PreferenceDisplayBehavior]
    public partial class Pref_ChooseDevice
    {
        /// <summary>
        /// Registered with a null default, so an unbound Title shows nothing.
        /// </summary>
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title",
                typeof(string),
                typeof(Pref_ChooseDevice),
                new UIPropertyMetadata(null));

        /// <summary>
        /// Null by default; the list of devices offered for selection is supplied by whoever uses
        /// the control.
        /// </summary>
        public static readonly DependencyProperty DevicesProperty =
            DependencyProperty.Register("Devices",
                typeof(ObservableCollection<CComputerDevice>),
                typeof(Pref_ChooseDevice),
                new UIPropertyMetadata(null));

        /// <summary>
        /// Defaults to -1 until a binding or caller sets a real device id.
        /// </summary>
        public static readonly DependencyProperty DeviceIdProperty =
            DependencyProperty.Register(
                "DeviceId",
                typeof(int),
                typeof(Pref_ChooseDevice),
                new UIPropertyMetadata(-1));

        /// <summary>
        /// Also defaults to -1 until a binding or caller supplies a volume.
        /// </summary>
        public static readonly DependencyProperty VolumeProperty =
            DependencyProperty.Register(
                "Volume",
                typeof(int),
                typeof(Pref_ChooseDevice),
                new UIPropertyMetadata(-1));

        /// <summary>
        /// False by default; set by the user of the control.
        /// </summary>
        public static readonly DependencyProperty VideoProperty =
            DependencyProperty.Register(
                "Video",
                typeof(bool),
                typeof(Pref_ChooseDevice),
                new UIPropertyMetadata(false));

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public ObservableCollection<CComputerDevice> Devices
        {
            get { return (ObservableCollection<CComputerDevice>)GetValue(DevicesProperty); }
            set { SetValue(DevicesProperty, value); }
        }

        public int DeviceId
        {
            get { return (int)GetValue(DeviceIdProperty); }
            set { SetValue(DeviceIdProperty, value); }
        }

        public int Volume
        {
            get { return (int)GetValue(VolumeProperty); }
            set { SetValue(VolumeProperty, value); }
        }

        public bool Video
        {
            get { return (bool)GetValue(VideoProperty); }
            set { SetValue(VideoProperty, value); }
        }

        public Pref_ChooseDevice()
        {
            InitializeComponent();
        }

        #region EventHandler

        /// <summary>
        /// Called on left button release, so the bound source receives the slider's final value
        /// once per drag instead of every intermediate value.
        /// </summary>
        private void slider_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Slider slider = sender as Slider;
            if (slider != null)
                slider.GetBindingExpression(Slider.ValueProperty).UpdateSource();
        }
        #endregion
    }
}
