using System;
using System.Drawing;
using System.Windows.Forms;

namespace VL1.Helpers
{
    /// <summary>
    /// The colour sets, picked by prefs.colorGroup. In each set, 0 and 2 are the two row shades, 1
    /// and 3 the same rows when selected, 4 the text and 5 the panel background.
    /// </summary>
    public class ColorHelper
    {
        private static bool useSystemColors = false;

        private static Color[][] sets = {
            new Color[] { Color.AliceBlue, Color.LightSkyBlue, Color.LightSteelBlue, Color.SteelBlue, Color.Black, Color.Lavender },
            new Color[] { Color.Honeydew, Color.PaleGreen, Color.DarkSeaGreen, Color.MediumSeaGreen, Color.Black, Color.Beige },
            new Color[] { Color.WhiteSmoke, Color.Silver, Color.Gainsboro, Color.DarkGray, Color.Black, Color.LightGray }
        };

        /// <summary>
        /// A group outside the sets gives the first set.
        /// </summary>
        public static Color[] getSet(int group)
        {
            if (useSystemColors)
            {
                return new Color[] { SystemColors.Window, SystemColors.Highlight, SystemColors.Control,
                    SystemColors.Highlight, SystemColors.WindowText, SystemColors.Control };
            }
            if (group < 0 || group >= sets.Length)
                group = 0;
            return sets[group];
        }

        /// <summary>
        /// Run at start: a display in high contrast, or with fewer than 16 bits per pixel, keeps the
        /// system colours instead of the sets.
        /// </summary>
        public static void colorTest()
        {
            useSystemColors = SystemInformation.HighContrast || Screen.PrimaryScreen.BitsPerPixel < 16;
        }
    }
}
