/*
 * Tests HsvColor conversion from RgbColor and its component-wise Interpolate, with every component
 * on a 0-255 byte scale.
 */
using Ixvatro.Utility.Media;
using Xunit;

namespace Ixvatro.Tests.Utility
{
    public class HsvColorTests
    {
        /// <summary>
        /// Hue maps 360 degrees onto 255. For (128,64,32), V is 128 and S is 96/128*255, about
        /// 191.25, giving 191. The hue is 20 degrees, about 14.17, giving 14. Magenta at 300
        /// degrees gives 212.5 and is expected as 212.
        /// </summary>
        [Theory]
        [InlineData(0, 0, 0, 0, 0, 0)]
        [InlineData(255, 255, 255, 0, 0, 255)]
        [InlineData(255, 0, 0, 0, 255, 255)]
        [InlineData(0, 255, 0, 85, 255, 255)]
        [InlineData(0, 0, 255, 170, 255, 255)]
        [InlineData(255, 0, 255, 212, 255, 255)]
        [InlineData(128, 64, 32, 14, 191, 128)]
        public void FromRgbGivesHueSaturationAndValueOnAByteScale(byte r, byte g, byte b, byte h, byte s, byte v)
        {
            var hsv = HsvColor.FromRgb(new RgbColor(r, g, b));
            Assert.Equal(new[] { h, s, v }, new[] { hsv.H, hsv.S, hsv.V });
        }

        [Fact]
        public void InterpolateMovesEachComponentByTheProportion()
        {
            var min = new HsvColor(0, 100, 200);
            var max = new HsvColor(200, 50, 255);
            // At 0.5, H moves from 0 to 100 and S from 100 to 75. V's exact midpoint of 227.5 is
            // expected as 227.
            var mid = HsvColor.Interpolate(min, max, 0.5m);
            Assert.Equal(new byte[] { 100, 75, 227 }, new[] { mid.H, mid.S, mid.V });
            var end = HsvColor.Interpolate(min, max, 1m);
            Assert.Equal(new byte[] { 200, 50, 255 }, new[] { end.H, end.S, end.V });
        }
    }
}
