using System.Windows;
using System.Windows.Media;

namespace QuabeNor.Theme
{
    /// <summary>
    /// The client's theme: blending of the elements and the colour given to each contact (from its
    /// GUID, so one contact keeps one colour).
    /// </summary>
    public partial class ThemeManager
    {
        private static readonly object _locker = new object();
        private static ThemeManager _instance;

        /// <summary>Colours given to contacts and lists.</summary>
        private static readonly Color[] _palette =
        {
            Color.FromRgb(0xE5, 0x39, 0x35), Color.FromRgb(0xD8, 0x1B, 0x60), Color.FromRgb(0x8E, 0x24, 0xAA),
            Color.FromRgb(0x5E, 0x35, 0xB1), Color.FromRgb(0x39, 0x49, 0xAB), Color.FromRgb(0x1E, 0x88, 0xE5),
            Color.FromRgb(0x03, 0x9B, 0xE5), Color.FromRgb(0x00, 0xAC, 0xC1), Color.FromRgb(0x00, 0x89, 0x7B),
            Color.FromRgb(0x43, 0xA0, 0x47), Color.FromRgb(0x7C, 0xB3, 0x42), Color.FromRgb(0xF4, 0x51, 0x1E)
        };

        public static ThemeManager Instance
        {
            get
            {
                lock (_locker)
                {
                    return _instance ?? (_instance = new ThemeManager());
                }
            }
        }

        public void BlendingAllElements(DependencyObject root)
        {
            BlendingManager.BlendingAllElements(root);
        }

        public void BlendingAllElements(DependencyObject root, Color background)
        {
            BlendingManager.BlendingAllElements(root, background);
        }

        /// <summary>
        /// The colour of that GUID (the same GUID always gives the same colour); light gives a
        /// lighter tint of it.
        /// </summary>
        public Brush GetMyColor(string guid, bool light)
        {
            int code = 0;
            foreach (char c in guid ?? string.Empty)
            {
                code = unchecked(code * 31 + c);
            }
            Color color = _palette[(code & int.MaxValue) % _palette.Length];
            if (light)
                color = BlendingManager.Lighter(color, 0.6F);
            SolidColorBrush brush = new SolidColorBrush(color);
            brush.Freeze();
            return brush;
        }
    }
}
