/*
 * Represents a colour as three bytes: hue, saturation and value, each scaled to 0..255. It raises
 * PropertyChanged whenever one of them actually changes. FromRgb gets the components from red,
 * green and blue through three helpers that work in decimal. It rescales hue from degrees and
 * saturation from a fraction, then clamps each result into a byte through ToByte. Interpolate
 * blends two colours one component at a time and reuses the same clamp.
 */
using System;
using System.ComponentModel;

namespace Ixvatro.Utility.Media
{
    public class HsvColor : INotifyPropertyChanged
   {
        /// <summary>
        /// The backing fields start at zero, so a setter given zero in the constructor raises no
        /// event.
        /// </summary>
        private byte _h;
        private byte _s;
        private byte _v;

        public byte H
        {
            get { return _h; }
            set
            {
                // Skipping equal values means listeners never hear about writes that change
                // nothing.
                if (_h != value)
                {
                    _h = value;
                    OnPropertyChanged("H");
                }
            }
        }

        public byte S
        {
            get { return _s; }
            set
            {
                if (_s != value)
                {
                    _s = value;
                    OnPropertyChanged("S");
                }
            }
        }

        public byte V
        {
            get { return _v; }
            set
            {
                if (_v != value)
                {
                    _v = value;
                    OnPropertyChanged("V");
                }
            }
        }

        public HsvColor(byte hue, byte saturation, byte value)
        {
            // These assignments go through the setters, but no handler can be attached yet, so any
            // event raised here reaches no one.
            H = hue;
            S = saturation;
            V = value;
        }

        public static HsvColor FromRgb(RgbColor rgbColor)
        {
            return FromRgb(rgbColor.R, rgbColor.G, rgbColor.B);
        }

        public static HsvColor FromRgb(byte red, byte green, byte blue)
        {
            // Hue comes back in degrees from 0 to 360 and is rescaled to 0..255. Pure green gives
            // 120 degrees and 120 * 255 / 360 = 85; pure blue gives 240 and ends as 170.
            var computedHue = ToByte(ComputeHSVHue(red, green, blue) * 255 / 360);
            // Saturation is a fraction from 0 to 1 scaled to 0..255. For example, (255, 128, 0)
            // gives 1 - 0/255 = 1, which is stored as 255.
            var computedSaturation = ToByte(ComputeHsvSaturation(red, green, blue) * 255);
            // Value is simply the largest channel, which is already in 0..255 and needs no
            // rescaling.
            var computedValue = ToByte(ComputeHsvValue(red, green, blue));
            return new HsvColor(computedHue, computedSaturation, computedValue);
        }

        public static HsvColor Interpolate(HsvColor minColor, HsvColor maxColor, decimal proportion)
        {
            // Each byte moves in a straight line: H going from 0 to 170 at proportion 0.5 gives
            // 85. Hue does not wrap around 0, so going from 10 to 250 passes through the middle
            // hues. Proportions outside 0..1 overshoot and are then clamped by ToByte.
            decimal interpolatedHue = minColor.H + proportion * (maxColor.H - minColor.H);
            decimal interpolatedSaturation = minColor.S + proportion * (maxColor.S - minColor.S);
            decimal interpolatedValue = minColor.V + proportion * (maxColor.V - minColor.V);

            return new HsvColor(ToByte(interpolatedHue), ToByte(interpolatedSaturation), ToByte(interpolatedValue));
        }

        private static decimal ComputeHSVHue(decimal red, decimal green, decimal blue)
        {
            var max = Math.Max(red, Math.Max(green, blue));
            var min = Math.Min(red, Math.Min(green, blue));

            // Greys, black and white have no defined hue and report 0.
            if (max == min)
            {
                return 0;
            }

            if (max == red)
            {
                // Adding 360 before the modulo moves a negative result into the 300..360 range.
                // For example, (255, 0, 128) first gives about -30.
                return ((60 * (green - blue) / (max - min)) + 360) % 360;
            }

            if (max == green)
            {
                return (60 * (blue - red) / (max - min)) + 120;
            }

            if (max == blue)
            {
                return (60 * (red - green) / (max - min)) + 240;
            }

            return 0;
        }

        private static decimal ComputeHsvSaturation(decimal red, decimal green, decimal blue)
        {
            decimal max = Math.Max(red, Math.Max(green, blue));
            decimal min = Math.Min(red, Math.Min(green, blue));

            // Black has a max of 0 and would divide by zero, so it gets saturation 0.
            if (max == 0)
            {
                return 0;
            }

            return 1 - (min / max);
        }

        private static decimal ComputeHsvValue(double red, double green, double blue)
        {
            return (decimal)Math.Max(red, Math.Max(green, blue));
        }

        /// <summary>
        /// The value is clamped into 0..255 first, then the cast drops any fraction: 84.9 becomes
        /// 84 and -3 becomes 0.
        /// </summary>
        private static byte ToByte(decimal d)
        {
            return (byte)(Math.Min(255, Math.Max(0, d)));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            // The handler is null when nobody has subscribed.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
