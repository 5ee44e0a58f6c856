/*
 * A webcam photo-booth control. On load it lists the capture devices and selects the first, and
 * that selection creates the camera device. The take button runs a three-step shrinking countdown,
 * then freezes the current frame, fades it in, and swaps in the save and retry buttons. Saving
 * encodes the frame as JPEG bytes and raises TakePicture with a PhotomatonEventArgs; those args
 * can rebuild a frozen BitmapImage or write a JPEG file. The cameraIsActiving flag is set by the
 * device's first frame and decides whether Stop is called on selection change and on unload.
 */
using CatenaLogic.Windows.Presentation.WebcamPlayer;
using System;
using System.Drawing;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using QuabeNor;
using DaldaLia;

namespace TWS_Preferences.Components
{
    /// <summary>
    /// Logique d'interaction pour Pref_Photomaton.xaml
    /// </summary>
    public partial class Pref_Photomaton : UserControl
    {
        /// <summary>
        /// Raised only from savePicture_Click, with the JPEG bytes of the captured frame; if no
        /// handler is attached, the encoded picture is dropped.
        /// </summary>
        public event PhotomatonEventHandler TakePicture;

        public Pref_Photomaton()
        {
            InitializeComponent();
        }

        #region Logic

        #region Loaded
        /// <summary>
        /// Setting SelectedIndex to 0 raises onCameraSelectionChanged when at least one device is
        /// listed, and that handler creates the device; with no devices, no camera is created, yet
        /// the take button is still shown.
        /// </summary>
        private void onLoaded(object sender, RoutedEventArgs e)
        {
            _allWebcams = CapDevice.DeviceMonikers;

            cameraSelector.ItemsSource = _allWebcams;
            cameraSelector.SelectedIndex = 0;
            resetButtons();
        }


        private FilterInfo[] _allWebcams;

        /// <summary>
        /// Returns the control to live-preview state: the captured image is cleared and hidden,
        /// only the take button shows, and it is enabled again after button_Click disabled it.
        /// </summary>
        private void resetButtons()
        {
            camera.Visibility = Visibility.Visible;
            btnTakePicture.Visibility = Visibility.Visible;
            btnSavePicture.Visibility = Visibility.Collapsed;
            btnTryAgainPicture.Visibility = Visibility.Collapsed;
            btnTakePicture.IsEnabled = true;
            capture.Source = null;
            capture.Opacity = 0;
        }
        #endregion

        #region camera selection changed
        /// <summary>
        /// The previous device is stopped only if it has already delivered a frame; a device that
        /// never produced a bitmap is replaced without Stop.
        /// </summary>
        private void onCameraSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if(cameraIsActiving)
            {
                camera.Device.Stop();
            }
            startCamera();
        }
        #endregion

        #region Unload
        /// <summary>
        /// Uses the same guard as a selection change, so a device that has produced frames is
        /// stopped when the control leaves the tree.
        /// </summary>
        private void onUnloaded(object sender, RoutedEventArgs e)
        {
            if(cameraIsActiving)
            {
                camera.Device.Stop();
            }
        }
        #endregion

        #region Camera_Loaded
        private void Camera_Loaded(object sender, RoutedEventArgs e)
        {

        }

        #endregion

        #region CameraManager
        /// <summary>
        /// Builds a CapDevice from the selected moniker and listens for its frames; a null
        /// selection leaves camera.Device as it was. cameraIsActiving is not reset here, so it
        /// keeps the value it had for the previous device.
        /// </summary>
        private void startCamera()
        {
            FilterInfo filter = cameraSelector.SelectedItem as FilterInfo;
            if (filter != null)
            {
                camera.Device = new CapDevice(filter.MonikerString);
                camera.Device.NewBitmapReady += device_NewBitmapReady;
            }

        }

        /// <summary>
        /// Set true by every NewBitmapReady and cleared in takePicture right after Stop; after
        /// tryAgainPicture restarts the device, the next frame sets it again.
        /// </summary>
        private bool cameraIsActiving = false;
        private void device_NewBitmapReady(object sender, EventArgs e)
        {
            cameraIsActiving = true;
        }

        #endregion

        #region Take picture
        /// <summary>
        /// Disabling the button keeps a second click from starting a parallel countdown while the
        /// first is running.
        /// </summary>
        private void button_Click(object sender, RoutedEventArgs e)
        {
            btnTakePicture.IsEnabled = false;
            startAnimation(3);
        }

        /// <summary>
        /// Each call shows count and animates FontSize from 128 down to 1 over one second, then
        /// recurses with one less. For example, startAnimation(3) shows 3, 2 and 1 and calls
        /// takePicture after about three seconds.
        /// </summary>
        private void startAnimation(int count)
        {
            countDownText.Visibility = Visibility.Visible;
            countDownText.Text = string.Format("{0}", count);
            double defaultSize = 128;
            countDownText.FontSize = defaultSize;

            DoubleAnimation animation = new DoubleAnimation(defaultSize, 1, new Duration(TimeSpan.FromSeconds(1)));
            animation.Completed += (s, e) =>
            {
                // The lambda captures count and pre-decrements it: 3 becomes 2 and recurses, 2
                // becomes 1 and recurses, 1 becomes 0 and takes the picture.
                if (--count > 0)
                {
                    startAnimation(count);
                }
                else
                {
                    takePicture();
                }
            };
            System.Windows.Media.Animation.Storyboard.SetTarget(animation, countDownText);
            System.Windows.Media.Animation.Storyboard.SetTargetProperty(animation, new PropertyPath("FontSize"));
            var story = new System.Windows.Media.Animation.Storyboard();
            story.Children.Add(animation);
            story.Begin();
        }

        BitmapSource currentbitmapSource;
        /// <summary>
        /// With no device the countdown ends in the initial state. Otherwise the device is stopped
        /// before CurrentBitmap is read, so the frame shown in capture stays the one saved.
        /// </summary>
        private void takePicture()
        {
            if (camera.Device == null) { resetButtons(); return; }
            camera.Visibility = Visibility.Collapsed;
            camera.Device.Stop();
            cameraIsActiving = false;
            currentbitmapSource = camera.CurrentBitmap;
            capture.Source = currentbitmapSource;
            //// Create animation opacity  from 0 to 1
            DoubleAnimation animationOpacity = new DoubleAnimation(0, 1, new Duration(TimeSpan.FromSeconds(1)));
            // The buttons are swapped only after the fade-in completes, so saving becomes possible
            // once the captured image is fully shown.
            animationOpacity.Completed += (s, e) =>
            {
                btnTakePicture.Visibility = Visibility.Collapsed;
                btnSavePicture.Visibility = Visibility.Visible;
                btnTryAgainPicture.Visibility = Visibility.Visible;
            };
            // Attach target and property
            System.Windows.Media.Animation.Storyboard.SetTarget(animationOpacity, capture);
            System.Windows.Media.Animation.Storyboard.SetTargetProperty(animationOpacity, new PropertyPath("Opacity"));

            // Create StoryBoard and add animation
            var storyOpacity = new System.Windows.Media.Animation.Storyboard();
            storyOpacity.Children.Add(animationOpacity);

            // Play animation
            storyOpacity.Begin();
        }

        /// <summary>
        /// Encodes currentbitmapSource at JPEG quality 100 into memory and passes the resulting
        /// byte array to handlers. The save button is visible only after takePicture has set that
        /// source.
        /// </summary>
        private void savePicture_Click(object sender, RoutedEventArgs e)
        {
            JpegBitmapEncoder encoder = new JpegBitmapEncoder
            {
                QualityLevel = 100
            };

            using (MemoryStream memStream = new MemoryStream())
            {
                encoder.Frames.Add(BitmapFrame.Create(currentbitmapSource));
                encoder.Save(memStream);

                byte[] savedata = memStream.ToArray();

                TakePicture?.Invoke(this, new PhotomatonEventArgs { Bytes = savedata});
            }
        }

        /// <summary>
        /// Restores the preview and restarts the same device that takePicture stopped.
        /// </summary>
        private void tryAgainPicture_Click(object sender, RoutedEventArgs e)
        {
            resetButtons();
            camera.Device.Start();
        }
        #endregion

        #endregion
    }

    public delegate void PhotomatonEventHandler(object sender, PhotomatonEventArgs e);


    ////////////////////////////////
    /// <summary>
    /// EventArgs
    /// </summary>
    ////////////////////////////////
    public class PhotomatonEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// JPEG bytes produced by savePicture_Click; Image and CreateFile decode them again on each
        /// use.
        /// </summary>
        public byte[] Bytes { get; set; }
        /// <summary>
        /// Each read decodes Bytes into a new BitmapImage, and returns null when Bytes is null or
        /// empty.
        /// </summary>
        public BitmapImage Image
        {
            get
            {
                return loadImage(Bytes);
            }
        }

        /// <summary>
        /// CacheOption.OnLoad makes EndInit read the whole stream, so the image stays valid after
        /// the using block disposes the MemoryStream. Freeze makes it read-only and usable from
        /// other threads.
        /// </summary>
        private BitmapImage loadImage(byte[] imageData)
        {
            if (imageData == null || imageData.Length == 0) return null;
            var image = new BitmapImage();
            using (var mem = new MemoryStream(imageData))
            {
                mem.Position = 0;
                image.BeginInit();
                image.CreateOptions = BitmapCreateOptions.PreservePixelFormat;
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.UriSource = null;
                image.StreamSource = mem;
                image.EndInit();
            }
            image.Freeze();
            return image;
        }

        /// <summary>
        /// Re-encodes the decoded Image as JPEG at the encoder's default quality and overwrites any
        /// existing file. When Bytes is null or empty, Image is null, which BitmapFrame.Create
        /// rejects with an exception.
        /// </summary>
        public void CreateFile(string filename)
        {
            using (FileStream stream = new FileStream(filename, FileMode.Create))
            {
                JpegBitmapEncoder encoder = new JpegBitmapEncoder();
                encoder.Frames.Add(BitmapFrame.Create(Image));
                encoder.Save(stream);
            }
        }

    }
}
