/*
 * Turns an integer colour that holds red in its low byte, then green, then blue into an opaque
 * System.Drawing.Color, or into a "#RRGGBB" string.
 */
using System.Drawing;
using Selvorix.PPT2HTML5;
using Selvorix.PPT2HTML5.PowerPoint;

namespace ColorUtilities
{
    static class ColorConverter
    {

        internal static Color ToColor(this int _color)
        {
            int multiplier = 256 * 256;
            int rest = _color;

            // The low byte moves to the red position. For example, 0x123456 becomes 0x563412. Any
            // byte above the third is multiplied by a zero multiplier and dropped.
            int part = rest % (256);
            int value = part * multiplier;
            rest = (rest - part) / 256;
            multiplier /= 256;

            while (rest > 0)
            {
                part = rest % (256);
                value += part * multiplier;
                rest = (rest - part) / 256;
                multiplier /= 256;
            }

            int c = unchecked((int)(0xFF000000 + (long)value));
            return Color.FromArgb(c);
        }

        internal static string ToHexColor(int _color)
        {
            Color color = ToColor(_color);
            return "#" + color.R.ToString("X2") + color.G.ToString("X2") + color.B.ToString("X2");
        }
    }
}
