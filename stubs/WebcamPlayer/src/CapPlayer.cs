// Stand-in for the CatenaLogic WebcamPlayer library (not served here): the player control and an
// opened device, as 009's Pref_Photomaton uses them. There is no DirectShow here: a device never
// delivers a frame, so NewBitmapReady is never raised and CurrentBitmap stays null.
using System;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace CatenaLogic.Windows.Presentation.WebcamPlayer
{
    public partial class CapDevice
    {
        public CapDevice(string monikerString)
        {
            MonikerString = monikerString;
        }

        public string MonikerString { get; }

        public bool IsRunning { get; private set; }

        /// <summary>Raised for each frame the device delivers.</summary>
        public event EventHandler NewBitmapReady;

        /// <summary>The last frame delivered, or null.</summary>
        public BitmapSource BitmapSource { get; private set; }

        public void Start()
        {
            IsRunning = true;
        }

        public void Stop()
        {
            IsRunning = false;
        }
    }

    /// <summary>Shows the frames of its Device.</summary>
    public class CapPlayer : Image
    {
        private CapDevice _device;

        public CapDevice Device
        {
            get { return _device; }
            set
            {
                _device?.Stop();
                _device = value;
                _device?.Start();
            }
        }

        /// <summary>The frame shown now, or null.</summary>
        public BitmapSource CurrentBitmap => _device?.BitmapSource;
    }
}
