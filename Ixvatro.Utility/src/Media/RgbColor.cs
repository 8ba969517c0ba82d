/*
 * A red, green and blue color value whose channels range from 0 to 255 and are set only by the
 * constructor.
 */
namespace Ixvatro.Utility.Media
{
    public class RgbColor
    {
        public byte R { get; private set; }

        public byte G { get; private set; }

        public byte B { get; private set; }

        public RgbColor(byte red, byte green, byte blue)
        {
            R = red;
            G = green;
            B = blue;
        }
    }
}
