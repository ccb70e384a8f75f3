/*
 * Tests the eSign models: the config file holding both products' configurations, the segment
 * colour generator, the device catalogue, the pin bit field, subwizard stage colours, brightness
 * migration and the parallel id and label lists behind the settings.
 */
using System.Linq;
using System.Reflection;
using System.Text;
using IxviDor.Products.Base.Models.ConfigFile;
using IxviDor.Products.ESign.Models.Configurator.Config;
using IxviDor.Products.ESign.Models.Configurator.Config.DeviceConfigGenerator;
using IxviDor.Products.ESign.Models.Views;
using Xunit;
using Color = IxviDor.Main.Models.Configurator.Config.Color;
using LightEffectEnum = IxviDor.Products.ESign.Models.Device.Config.LightEffectEnum;

namespace IxviDor.Tests
{
    public class ESignModelTests
    {
        [Fact]
        public void SignalFileKeepsBothProductEntriesAndUnreadableBytesGiveAnEmptyFile()
        {
            var file = new ConfigFile();
            file.SetConfiguratorFile(Encoding.UTF8.GetBytes("{\"version\":5}"));
            file.SetConfiguratorMC55TouchProFile(new byte[] { 7 });

            // After serialising, both entries come back under their file names, and replacing one
            // entry and serialising again keeps the new bytes.
            var read = new ConfigFile(file.GetBytes());

            Assert.Equal("{\"version\":5}", Encoding.UTF8.GetString(read.GetFile("configurator.conf")));
            Assert.Equal(new byte[] { 7 }, read.GetFile("configurator_mc55_touch_pro.conf"));
            read.SetConfiguratorFile(new byte[] { 8 });
            Assert.Equal(new byte[] { 8 }, new ConfigFile(read.GetBytes()).GetFile("configurator.conf"));
            // Bytes that are not a readable file give a file without that entry, not an exception.
            Assert.Null(new ConfigFile(new byte[] { 1, 2, 3 }).GetFile("configurator.conf"));
        }

        [Fact]
        public void SegmentColourSumsTo255ThenScalesByBrightnessAndPowerLimit()
        {
            // Channels are scaled so they sum to 255, so yellow gives 255*255/510 = 127.5, kept as
            // 127. The power limit cuts this to 51 per channel, and half brightness turns blue's
            // 255 into 127.
            var full = new ColorGenerator(new Color(255, 255, 0), 100, false).Generate();
            var limited = new ColorGenerator(new Color(255, 255, 0), 100, true).Generate();
            var half = new ColorGenerator(new Color(0, 0, 255), 50, false).Generate();
            var off = new ColorGenerator(new Color(0, 255, 0), 0, false).Generate();

            Assert.Equal((127, 127, 0), (full.Red, full.Green, full.Blue));
            Assert.Equal((51, 51, 0), (limited.Red, limited.Green, limited.Blue));
            Assert.Equal((0, 0, 127), (half.Red, half.Green, half.Blue));
            Assert.Equal((0, 0, 0), (off.Red, off.Green, off.Blue));
        }

        [Fact]
        public void EveryDeviceHasItsOwnArticleNumberThatGivesBackItsColour()
        {
            var devices = Device.GetAll();

            // Article numbers and names must be unique, and each article number must give back its
            // device's colour.
            Assert.Equal(devices.Count, devices.Select(d => d.GetArtNr()).Distinct().Count());
            Assert.All(devices, d => Assert.Equal(d.GetColor(), DeviceVariant.GetColorFromArticleNumber(d.GetArtNr())));
            Assert.Equal(devices.Count, devices.Select(d => d.GetName()).Distinct().Count());
            // An undefined variant is not in the catalogue, so its index is -1.
            Assert.Equal(-1, Device.GetIndex(DeviceVariantEnum.UNDEFINED, Device.COLOR_BLACK));
        }

        [Fact]
        public void OnlyAListedVariantAndColourMakeARecentFileDeviceValid()
        {
            // IsValid is private and found by name through reflection, so renaming it breaks this
            // test only at run time.
            var isValid = typeof(Device).GetMethod("IsValid", BindingFlags.NonPublic | BindingFlags.Instance)!;

            Assert.True((bool)isValid.Invoke(Device.GetAll()[0], null)!);
            Assert.False((bool)isValid.Invoke(new Device(DeviceVariantEnum.UNDEFINED, 9, false, Device.COLOR_BLACK), null)!);
            // Neither an undefined variant nor this variant paired with "red" counts as valid.
            Assert.False((bool)isValid.Invoke(new Device(DeviceVariantEnum.NINE_SEGMENTS, 9, false, "red"), null)!);
        }

        [Fact]
        public void PinCombinationIsABitFieldWithPin1AsLowestBit()
        {
            var all = PinCombination.GetAll();
            Assert.Equal(Enumerable.Range(0, 64), all.Select(p => p.GetInteger()));
            Assert.Equal(7, all[0].GetActiveNumber());

            // Pin n is bit n-1, so pins 3 and 5 give 4 + 16 = 20. Toggling pin 3 on the copy
            // leaves 16 while the original keeps 20, so Duplicate shares no bits.
            var combination = PinCombination.CreateFrom(3);
            combination.Toggle(5);
            var copy = combination.Duplicate();
            copy.Toggle(3);

            Assert.Equal(20, combination.GetInteger());
            Assert.Equal(3, combination.GetActiveNumber());
            Assert.True(combination.Compare(all[20]));
            Assert.Equal(16, copy.GetInteger());
        }

        [Fact]
        public void SubwizardKeepsEarlierColourPicksWhenTheStageCountDropsAndRises()
        {
            // Dropping to one stage hides the red pick at index 1. Rising to three stages brings
            // it back and adds a colour with the default green.
            var state = new SubwizardConfigureModeState(2, Color.GetDefaultGreen());
            state.GetColors()[1].Set(255, 0, 0);
            state.AmountOfStages = 1;
            Assert.Single(state.GetColors());

            state.AmountOfStages = 3;
            var copy = state.Duplicate();
            // Changing the duplicate's colour leaves the original's red in place.
            copy.GetColors()[1].Set(0, 0, 255);

            Assert.Equal((255, 0, 0), (state.GetColors()[1].GetRed(), state.GetColors()[1].GetGreen(), state.GetColors()[1].GetBlue()));
            Assert.Equal(Color.GetDefaultGreen().GetGreen(), state.GetColors()[2].GetGreen());
        }

        [Fact]
        public void OldBrightnessLevelsMigrateToTheFourStepsInBandsOf20()
        {
            // Old levels map to 100, 75, 50 or 25: 90 becomes 100, 70 becomes 75 and 33 becomes
            // 25. Anything above 100 becomes 100, and both 20 and 0 become 25.
            Assert.Equal(new[] { 100, 75, 50, 25, 100, 25, 25 },
                new[] { 90.0, 70, 50, 33, 150, 20, 0 }.Select(Brightness.GetMigratedLevel));
            Assert.Equal(Brightness.GetLabels()[1], Brightness.GetLabelFromLevel(50));
        }

        [Fact]
        public void SettingListsStayParallelSoASelectionMapsBackAndEndlessHasNoSeconds()
        {
            // Each check goes from enum to label, to the label's index, and back to the id, which
            // works only while GetIds and GetStrings keep the same order.
            Assert.Equal(LightEffectEnum.ROTATE,
                LightEffect.GetIds()[LightEffect.GetStrings().IndexOf(LightEffect.GetString(LightEffectEnum.ROTATE)!)]);
            Assert.Equal(SoundLengthEnum.SEC_30,
                SoundLength.GetIds()[SoundLength.GetStrings().IndexOf(SoundLength.GetString(SoundLengthEnum.SEC_30))]);
            Assert.Equal(SoundLoudnessEnum.HIGH,
                SoundLoudness.GetIds()[SoundLoudness.GetStrings().IndexOf(SoundLoudness.GetString(SoundLoudnessEnum.HIGH)!)]);
            Assert.Equal(30, SoundLength.GetSeconds(SoundLengthEnum.SEC_30));
            // ENDLESS has no length in seconds, so GetSeconds throws for it.
            Assert.ThrowsAny<Exception>(() => SoundLength.GetSeconds(SoundLengthEnum.ENDLESS));
        }
    }
}
