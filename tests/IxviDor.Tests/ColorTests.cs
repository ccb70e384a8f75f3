/*
 * Checks that Color scales its largest channel up to 255 and the others by the same factor, so
 * 77*255/179 ≈ 109.7 gives 109, and that all-zero input is stored as white.
 */
using IxviDor.Main.Models.Configurator.Config;
using Xunit;

namespace IxviDor.Tests
{
    public class ColorTests
    {
        [Fact]
        public void SetScalesTheLargestChannelUpAndStoresBlackAsWhite()
        {
            var color = new Color(179, 77, 0);
            Assert.Equal((255, 109, 0), (color.GetRed(), color.GetGreen(), color.GetBlue()));

            color.Set(0, 0, 0);
            Assert.Equal((255, 255, 255), (color.GetRed(), color.GetGreen(), color.GetBlue()));
        }
    }
}
