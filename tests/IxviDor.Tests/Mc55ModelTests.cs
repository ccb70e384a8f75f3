/*
 * Tests the Mc55 colour generator and lookups: exact output for white, limited red and zero
 * brightness, the seven pin patterns, the light effect id and label lists, and the mapping from
 * variant to device.
 */
using IxviDor.Products.Mc55Touch.Models.Configurator.Config;
using IxviDor.Products.Mc55Touch.Models.Configurator.Config.DeviceConfigGenerator;
using IxviDor.Products.Mc55Touch.Models.Device.Config;
using Xunit;
using Color = IxviDor.Main.Models.Configurator.Config.Color;

namespace IxviDor.Tests
{
    public class Mc55ModelTests
    {
        [Fact]
        public void DeviceColorIsCorrectedScaledToPowerBudgetAndDimmed()
        {
            var white = new ColorGenerator(Color.GetDefaultWhite(), 100, false, true).Generate();
            // Default white with the last flag set comes out as 82, 76, 44, not as equal channels.
            Assert.Equal((82, 76, 44), (white.Red, white.Green, white.Blue));

            var limitedHalf = new ColorGenerator(new Color(255, 0, 0), 50, true, false).Generate();
            // Full red at half brightness with the first flag set and the second clear gives 40.
            Assert.Equal((40, 0, 0), (limitedHalf.Red, limitedHalf.Green, limitedHalf.Blue));

            var dark = new ColorGenerator(Color.GetDefaultGreen(), 0, false, true).Generate();
            Assert.Equal((0, 0, 0), (dark.Red, dark.Green, dark.Blue));
        }

        [Fact]
        public void PinCombinationsAreTheSevenNonZeroPatternsInOrder()
        {
            var all = PinCombinationDescription.GetAll();

            Assert.Equal(new[] { "001", "010", "011", "100", "101", "110", "111" }, all.ConvertAll(p => p.Combination));
            // Index is the pattern's binary value, so "101" gives 5, although its position in the
            // list is 4.
            Assert.Equal(5, PinCombinationDescription.GetFromCombination("101").Index);
            // The all-off pattern is not listed, so looking it up throws.
            Assert.ThrowsAny<Exception>(() => PinCombinationDescription.GetFromCombination("000"));
        }

        [Fact]
        public void LightEffectNamesAndIdsStayParallelSoASelectionMapsBack()
        {
            var ids = LightEffect.GetIds();
            var strings = LightEffect.GetStrings();

            Assert.Equal(ids.Count, strings.Count);
            // No label may be null, so IndexOf can find each effect's label.
            Assert.DoesNotContain(null, strings);
            Assert.Equal(LightEffectEnum.PULSE, ids[strings.IndexOf(LightEffect.GetString(LightEffectEnum.PULSE))]);
        }

        [Fact]
        public void VariantLookupsKnowBothDevicesAndNoneIsNoDevice()
        {
            Assert.True(Device.GetFromVariant(DeviceVariantEnum.DEFAULT_WITH_SIREN)!.HasSound);
            Assert.False(Device.GetFromVariant(DeviceVariantEnum.DEFAULT)!.HasSound);
            // NONE maps to no device and gives null.
            Assert.Null(Device.GetFromVariant(DeviceVariantEnum.NONE));
            Assert.Equal(1, Device.GetIndex(DeviceVariantEnum.DEFAULT_WITH_SIREN));
            Assert.Equal(Device.GetNames()[1], Device.GetFromVariant(DeviceVariantEnum.DEFAULT_WITH_SIREN)!.GetName());
        }
    }
}
