/*
 * Holds the configurator's editable settings for one device: its variant, output mode and
 * inversion, and one StateConfig per pin combination. The StateConfigs are kept in the same order
 * as PinCombinationDescriptions, so a combination's state config is found by position. Stringify
 * and Parse carry the settings as JSON through DataContractJsonSerializer, and Duplicate copies
 * them by passing GetBytes into ParseFromBytes. A ConfigGenerator turns the settings into the
 * device-side Config. CreateConfigFile splits that result into numbered state files and
 * settings.json, next to the configurator's own bytes. DocumentPaginator lays the settings out for
 * printing.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;
using IxviDor.Main.Models.Utilities;
using IxviDor.Products.Base.Models.ConfigFile;
using IxviDor.Products.Base.Models.Configurator.Config;
using IxviDor.Products.Mc55Touch.Models.Configurator.Config.DeviceConfigGenerator;
using IxviDor.Products.Mc55Touch.Models.Configurator.PrintDocument;
using DeviceConfig = IxviDor.Products.Mc55Touch.Models.Device.Config.Config;
using DeviceStateConfig = IxviDor.Products.Mc55Touch.Models.Device.Config.StateConfig;
using IxviDor.Products.Mc55Touch.Models.Device.Config;
using IxviDor.Properties;

namespace IxviDor.Products.Mc55Touch.Models.Configurator.Config
{
    [DataContract]
    public class Config : ConfigBase
    {
        /// <summary>
        /// Format version: IsParsable checks only majorVersion and accepts only 2.
        /// </summary>
        [DataMember] private int majorVersion;
        [DataMember] private int minorVersion;
        [DataMember] public Device device;
        /// <summary>
        /// Combination string of the pin combination the simulator config is built for; the
        /// constructor sets it to the first entry.
        /// </summary>
        [DataMember] public string activePinCombination;
        [field: DataMember] public bool OutputInverted { get; set; }
        /// <summary>
        /// DataContractJsonSerializer runs no constructors or initializers, so after Parse any
        /// member missing from the JSON stays at its type default instead of ON or an empty list.
        /// </summary>
        [field: DataMember] public OutputModeEnum OutputMode { get; set; } = OutputModeEnum.ON;
        [field: DataMember] public List<PinCombinationDescription> PinCombinationDescriptions { get; } = new List<PinCombinationDescription>();
        /// <summary>
        /// Parallel to PinCombinationDescriptions: entry i belongs to combination i.
        /// </summary>
        [field: DataMember] public List<StateConfig> StateConfigs { get; } = new List<StateConfig>();

        /// <summary>
        /// Has no DataMember attribute, so Stringify leaves Name out and Parse returns it as null.
        /// </summary>
        public string Name { get; set; }

        public Config(Device device)
        {
            majorVersion = 2;
            minorVersion = 0;
            this.device = device;

            // The getter-only list may still be replaced here, inside the constructor. GetAll must
            // return at least one entry, or the indexer on the next line throws.
            PinCombinationDescriptions = PinCombinationDescription.GetAll();
            activePinCombination = PinCombinationDescriptions[0].Combination;
            
            // One empty StateConfig per combination keeps both lists the same length.
            foreach (var pinCombination in PinCombinationDescriptions)
            {
                StateConfigs.Add(new StateConfig());
            }
        }

        public bool IsParsable()
        {
            return majorVersion == 2;
        }

        /// <summary>
        /// Matches by Combination string, not by reference, and returns the StateConfig at the
        /// matching position. Throws when no combination matches.
        /// </summary>
        public StateConfig GetStateConfigFromPinCombination(PinCombinationDescription pinCombination)
        {
            foreach (var templatePinCombination in PinCombinationDescriptions)
            {
                if (templatePinCombination.Combination.Equals(pinCombination.Combination))
                {
                    return StateConfigs[PinCombinationDescriptions.IndexOf(templatePinCombination)];
                }
            }

            throw new Exception("StateConfig not found for pin combination: " + pinCombination.Combination);
        }

        public string GetOutputModeText()
        {
            if (OutputMode == OutputModeEnum.ON)
            {
                return Resources.SectionConfiguratorMC55TouchPro_ButtonOutputModeOn;
            }
            
            if (OutputMode == OutputModeEnum.PULSE)
            {
                return Resources.SectionConfiguratorMC55TouchPro_ButtonOutputModePulse;
            }

            // Any OutputMode other than ON or PULSE has no text and throws.
            throw new Exception("Missing text for enum value: " + OutputMode.ToString());
        }
        
        public string GetOutputInvertedText()
        {
            return !OutputInverted ? Resources.SectionConfiguratorMC55TouchPro_ButtonOutputNotInverted : Resources.SectionConfiguratorMC55TouchPro_ButtonOutputInverted;
        }

        public ConfigGenerator GetDeviceConfigGenerator()
        {
            return new ConfigGenerator(this);
        }
        
        public DeviceConfig ToDeviceExportConfig()
        {
            return GetDeviceConfigGenerator().Generate();
        }

        /// <summary>
        /// Overrides the generator's settings: turns off colour correction and hardware logic,
        /// writes state descriptions, and fixes the pin combination to activePinCombination.
        /// </summary>
        public DeviceConfig ToDeviceSimulatorConfig(string modeInteractive = DeviceConfig.MODE_INTERACTIVE_NO)
        {
            var configGenerator = GetDeviceConfigGenerator();
            configGenerator.ModeInteractive = modeInteractive;
            configGenerator.EnableColorCorrection = false;
            configGenerator.WriteStateDescription = true;
            configGenerator.HardwareLogic = false;
            configGenerator.PinCombination = PinCombinationDescription.GetFromCombination(activePinCombination);
            
            return configGenerator.Generate();
        }

        protected void WriteConfigurationFileToConfigFile(ConfigFile configFile)
        {
            configFile.SetConfiguratorMC55TouchProFile(GetBytes());
        }

        public override string Stringify()
        {
            return JSON.Stringify(new DataContractJsonSerializer(typeof(Config)), this);
        }

        /// <summary>
        /// After deserializing, calls ResetPressedState on every interactive state of each
        /// SWITCH-mode state config.
        /// </summary>
        public static Config Parse(string json)
        {
            var result = (Config)JSON.Parse(new DataContractJsonSerializer(typeof(Config)), json);

            foreach (var stateConfig in result.StateConfigs)
            {
                if (stateConfig.Mode == StateConfigModeEnum.SWITCH)
                {
                    foreach (var stateInteractive in stateConfig.StatesInteractive)
                    {
                        stateInteractive.ResetPressedState();
                    }
                }
            }
            
            return result;
        }

        /// <summary>
        /// Expects UTF-8 encoded JSON.
        /// </summary>
        public static Config ParseFromBytes(byte[] data)
        {
            return Parse(Encoding.UTF8.GetString(data));
        }

        public override ConfigFile CreateConfigFile()
        {
            ConfigFile configFile = new ConfigFile();
            
            // Writes the configurator bytes first, then the device files built from the export
            // config.
            WriteConfigurationFileToConfigFile(configFile);

            DeviceConfig deviceConfig = ToDeviceExportConfig();
            List<DeviceStateConfig> deviceStateConfigs = deviceConfig.StateConfigs;

            // Numbers files from 1, so three device state configs become state_config_1.json to
            // state_config_3.json.
            for (var i = 0; i < deviceStateConfigs.Count; i++)
            {
                configFile.SetFromString("state_config_" + (i + 1) + ".json", deviceStateConfigs[i].Stringify());
            }

            configFile.SetFromString("settings.json", deviceConfig.settings.Stringify());

            return configFile;
        }

        public override DocumentPaginator InvokePrintDocumentPaginator()
        {
            var paginator = new DocumentPaginator(this);
            // Builds the pages before the paginator is returned.
            paginator.InitializePages();

            return paginator;
        }

        /// <summary>
        /// Returns each sound once, in order of first use. OFF and sounds without a default
        /// description are skipped, and devices without sound always get an empty list.
        /// </summary>
        public List<Sound> GetUsedSounds()
        {
            List<Sound> result = new List<Sound>();

            if (device.HasSound)
            {
                // Walks StateConfigs, then interactive states, then states, then McStates, so
                // "first use" follows this nesting order.
                foreach (var stateConfig in StateConfigs)
                {
                    foreach (var stateInteractive in stateConfig.StatesInteractive)
                    {
                        foreach (var state in stateInteractive.States)
                        {
                            foreach (var mcState in state.McStates)
                            {
                                if (mcState.sound != SoundEnum.OFF)
                                {
                                    var soundDescription = Sound.GetDefaultFromEnum(mcState.sound);

                                    if (soundDescription != null && !result.Contains(soundDescription))
                                    {
                                        result.Add(soundDescription);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return result;
        }

        public Config Duplicate()
        {
            // Parses whatever GetBytes writes into new objects, so the copy shares no instances
            // with this config; members that are not serialized are not carried over.
            return ParseFromBytes(GetBytes());
        }
    }
}
