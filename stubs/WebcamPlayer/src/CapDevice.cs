// Stand-in for the CatenaLogic WebcamPlayer library (not served here): the webcam list only.
// There is no DirectShow here, so no webcam is ever found.
namespace CatenaLogic.Windows.Presentation.WebcamPlayer
{
    /// <summary>A video capture device as DirectShow names it.</summary>
    public class FilterInfo
    {
        public FilterInfo(string name, string monikerString)
        {
            Name = name;
            MonikerString = monikerString;
        }

        public string Name { get; }
        public string MonikerString { get; }
    }

    public partial class CapDevice
    {
        /// <summary>The video capture devices of the machine: none here.</summary>
        public static FilterInfo[] DeviceMonikers => new FilterInfo[0];
    }
}
