/*
 * Holds a fixed palette of twenty opaque colors that can be offered as background choices. Each
 * instance starts with its own new list, and the property returns or replaces that list directly.
 */
using System.Collections.Generic;
using System.Windows.Media;

namespace QuabeNor.ColorPicker
{
    internal class CustomColors
    {

        /// <summary>
        /// Couleur de fond sélectionnable
        /// </summary>
        public List<Color> SelectableColors
        {
            get => _SelectableColors;
            // The setter swaps the whole list reference without copying or checking it, so a null
            // value is stored as is.
            set => _SelectableColors = value;
        }

        #region Variables

        /// <summary>
        /// Every entry has alpha 255, so all choices are fully opaque. The order written here is
        /// the order consumers get when they enumerate the list.
        /// </summary>
        private List<Color> _SelectableColors = new List<Color>()
        {
            Color.FromArgb(255, 255, 246, 143),
            Color.FromArgb(255, 255, 255, 0),
            Color.FromArgb(255, 255, 215, 0),
            Color.FromArgb(255, 255, 165, 0),
            Color.FromArgb(255, 255, 127, 80),
            Color.FromArgb(255, 255, 192, 203),
            Color.FromArgb(255, 255, 20, 147),
            Color.FromArgb(255, 246, 84, 106),
            Color.FromArgb(255, 255, 0, 0),
            Color.FromArgb(255, 204, 0, 0),
            Color.FromArgb(255, 0, 153, 204),
            Color.FromArgb(255, 51, 153, 255),
            Color.FromArgb(255, 0, 0, 255),
            Color.FromArgb(255, 138, 43, 226),
            Color.FromArgb(255, 128, 0, 128),
            Color.FromArgb(255, 64, 224, 208),
            Color.FromArgb(255, 0, 255, 255),
            Color.FromArgb(255, 0, 255, 127),
            Color.FromArgb(255, 109, 192, 102),
            Color.FromArgb(255, 0, 128, 128)
        };

        #endregion
    }
}
