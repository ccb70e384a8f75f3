/*
 * Holds one sign configuration: the device, the mode, the stages or states the user edits, eight
 * pins and display flags, stored as JSON through DataContract. The mode decides which list is
 * live. INDIVIDUAL works on states and the other modes work on stages, and GetItems, the pin
 * lookups and the choice of generator all branch on that. Device data comes from a mode-specific
 * ConfigGenerator, which is set up one way for the simulator and another for export.
 * CreateConfigFile packs this object's JSON together with one file per generated device state.
 * ParseFromBytes repairs older data after parsing, and Duplicate relies on it to make deep copies.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;
using IxviDor.Main.Models.Utilities;
using IxviDor.Products.Base.Models.Configurator.Config;
using IxviDor.Products.Base.Models.ConfigFile;
using IxviDor.Products.ESign.Models.Configurator.Config.DeviceConfigGenerator;
using IxviDor.Products.ESign.Models.Configurator.Config.Generators;
using IxviDor.Products.ESign.Models.Configurator.PrintDocument;
using IxviDor.Products.ESign.Models.Device.Config;

namespace IxviDor.Products.ESign.Models.Configurator.Config
{
    /// <summary>
    /// Only members marked DataMember take part in JSON. The DataContract serializer builds objects
    /// without running constructors or field initializers, so unserialized members such as Name and
    /// PreviewImage, and any member missing from older JSON, start as null after parsing.
    /// </summary>
    [DataContract]
    public class Config : ConfigBase, StagesParentInterface, Main.Models.GridItemSourceInterface
    {
        /// <summary>
        /// Config version number. In case of migration -the version can be set up to its last compatible version.
        /// Once you change the code below in this class, do not forget to also increase the version number here.
        /// 
        /// version 1 - 1.0.278
        /// version 2 - 1.0.350
        /// version 3 - 1.0.464
        /// version 4 - 1.0.520
        /// version 5 - 1.2.22
        /// version 5 - 1.2.33
        /// </summary>
        [DataMember]
        private int version;

        [field: DataMember]
        public SegmentAllocationEnum SegmentAllocationEnum { get; set; }

        [field: DataMember]
        public bool IsUpsideDown { get; set; }

        [field: DataMember]
        public bool IsPowerLimitationActive { get; set; }

        /// <summary>
        /// Not a DataMember, so a name set here is lost across Stringify and Parse.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Not serialized; Parse rebuilds it when it comes back null.
        /// </summary>
        public PreviewImage PreviewImage { get; private set; }

        /// <summary>
        /// The live list in every mode except INDIVIDUAL. GetItems returns a copy, so stages must
        /// be added or removed through GetStages().
        /// </summary>
        [DataMember]
        private List<Stage> stages = new List<Stage>();

        /// <summary>
        /// The live list only in INDIVIDUAL mode. It can be null after parsing older JSON until
        /// ParseFromBytes replaces it.
        /// </summary>
        [DataMember]
        private List<State> states = new List<State>();

        /// <summary>
        /// The constructor fills this with eight pins, but only the first six map to PinCombination
        /// flags; see GetUsedPins.
        /// </summary>
        [field: DataMember]
        public List<Pin> Pins { get; } = [];

        /// <summary>
        /// Set only at construction or by parsing; there is no setter for it.
        /// </summary>
        [DataMember]
        private ModeEnum mode;

        [DataMember]
        private Device device;

        /// <summary>
        /// Stamps version 5 so IsParsable accepts the result, and creates the preview image with
        /// this config as both of its arguments.
        /// </summary>
        public Config(ModeEnum mode, Device device)
        {
            version = 5;
            PreviewImage = new PreviewImage(this, this);
            this.device = device;
            this.mode = mode;

            // Pin numbers start at 1, matching the 1-based numbering PinCombination uses; every
            // description starts empty.
            Pins.Add(new Pin(1, Properties.Resources.Pin1_Color, Properties.Resources.Pin1_Name, ""));
            Pins.Add(new Pin(2, Properties.Resources.Pin2_Color, Properties.Resources.Pin2_Name, ""));
            Pins.Add(new Pin(3, Properties.Resources.Pin3_Color, Properties.Resources.Pin3_Name, ""));
            Pins.Add(new Pin(4, Properties.Resources.Pin4_Color, Properties.Resources.Pin4_Name, ""));
            Pins.Add(new Pin(5, Properties.Resources.Pin5_Color, Properties.Resources.Pin5_Name, ""));
            Pins.Add(new Pin(6, Properties.Resources.Pin6_Color, Properties.Resources.Pin6_Name, ""));
            Pins.Add(new Pin(7, Properties.Resources.Pin7_Color, Properties.Resources.Pin7_Name, ""));
            Pins.Add(new Pin(8, Properties.Resources.Pin8_Color, Properties.Resources.Pin8_Name, ""));
        }

        public bool IsParsable()
        {
            // Only version 5 and later pass; a stored version of 4 returns false.
            return this.version > 4;
        }

        public ModeEnum GetMode()
        {
            return this.mode;
        }

        public int GetMaximumStages(int generalLimit = STAGE_LIMIT)
        {
            // In filling-level mode the cap follows the device's segment count, for example 15 for
            // a fifteen-segment device, whatever generalLimit is passed.
            if (this.mode == ModeEnum.FILLING_LEVEL)
            {
                return GetDevice().SegmentCount;
            }

            return generalLimit;
        }

        public int GetMaximumStates()
        {
            return 64; // 4 bytes (remove COMBINE_ID and STATE_ID byte) * 8 = 4 * 8 = 32 or 6 bytes (remove COMBINE_ID and STATE_ID byte) * 8 = 6 * 8 = 64
        }

        public List<Stage> GetStages()
        {
            return stages;
        }

        public List<State> GetStates()
        {
            return states;
        }

        public List<ConfigItemInterface> GetItems()
        {
            // ToList builds a new list on each call, so edits to the returned list do not reach
            // the config.
            if (GetMode() == ModeEnum.INDIVIDUAL)
            {
                return GetStates().ToList<ConfigItemInterface>();
            }

            return GetStages().ToList<ConfigItemInterface>();
        }

        public List<Main.Models.GridItemInterface> GetGridItems()
        {
            return GetItems().ToList<Main.Models.GridItemInterface>();
        }

        public Device GetDevice()
        {
            return device;
        }

        public void SetDevice(Device device)
        {
            this.device = device;
        }

        public PinCombination GetNextFreePinCombination()
        {
            // In autoscale and signal-tower modes each stage is looked up by a single pin. The
            // first pin with no stage yields a single-pin combination, and null is returned when
            // every pin is taken.
            if (GetMode() != ModeEnum.FILLING_LEVEL && this.mode != ModeEnum.INDIVIDUAL)
            {
                foreach (Pin pin in Pins)
                {
                    Stage? stage = GetStageFromPin(pin.Number);
                    if (stage == null)
                    {
                        return PinCombination.CreateFrom(pin.Number);
                    }
                }

                return null;
            }

            // In filling-level and individual modes whole combinations are used. GetAll lists them
            // in ascending integer order, so the lowest unused value from 1 to 63 wins; with items
            // on 1 and 2, the result is 3.
            foreach (PinCombination pinCombination in PinCombination.GetAll())
            {
                if (pinCombination.GetInteger() == 0)
                {
                    // exclude 0 combination, could result in unreachable states
                    continue;
                }

                List<ConfigItemInterface> items = GetItemsFromPinCombination(pinCombination);
                if (items.Count == 0)
                {
                    return pinCombination;
                }
            }

            // The all-off combination is offered only in individual mode, and only after the 63
            // others are all in use.
            if (this.mode == ModeEnum.INDIVIDUAL)
            {
                PinCombination pinCombination = new PinCombination(false, false, false, false, false, false);
                if (GetItemsFromPinCombination(pinCombination).Count == 0)
                {
                    return pinCombination;
                }
            }

            return null;
        }

        /*
         * New API
         */

        public Stage? GetStageFromPin(int number)
        {
            // This lookup works on single-pin stages, so both of these modes throw.
            if (mode == ModeEnum.INDIVIDUAL || mode == ModeEnum.FILLING_LEVEL)
            {
                throw new System.Exception("Unsupported mode");
            }

            foreach (Stage stage in stages)
            {
                // Matches on the lowest active pin of the stage's combination, as reported by
                // GetActiveNumber.
                int activeNumber = stage.PinCombination.GetActiveNumber();
                if (number == activeNumber)
                {
                    return stage;
                }
            }

            return null;
        }

        public List<ConfigItemInterface> GetItemsFromPinCombination(PinCombination pinCombination)
        {
            // Compares integer values of the six pin flags, so separate instances with the same
            // pins match.
            return GetItems().Where((item => item.PinCombination.Compare(pinCombination))).ToList();
        }

        public List<Pin> GetUsedPins()
        {
            List<Pin> pins = new List<Pin>();

            foreach (ConfigItemInterface item in GetItems())
            {
                // The range drops the last two entries, so with the constructor's eight pins only
                // pins 1 to 6 are checked, the six a PinCombination holds. List.Contains keeps
                // each pin once in the result.
                foreach (Pin pin in item.PinCombination.GetActivePins(Pins.GetRange(0, Pins.Count - 2)))
                {
                    if (!pins.Contains(pin))
                    {
                        pins.Add(pin);
                    }
                }
            }

            return pins;
        }

        public void AssignPin(Stage stage, int pinNumber)
        {
            if (mode == ModeEnum.INDIVIDUAL || mode == ModeEnum.FILLING_LEVEL)
            {
                throw new System.Exception("Unsupported mode");
            }

            // Looked up before the reassignment below, because afterwards the search would find
            // the moved stage itself on that pin.
            var otherStage = GetStageFromPin(pinNumber);
            var previousPinCombination = stage.PinCombination;

            // A fresh single-pin combination replaces whatever pins the stage had.
            stage.PinCombination = PinCombination.CreateFrom(pinNumber);

            // Swaps pins: the stage that held the pin takes over the moved stage's old
            // combination. With A on pin 2 and B on pin 4, AssignPin(A, 4) leaves A on 4 and B on
            // 2.
            if (otherStage != null)
            {
                otherStage.PinCombination = previousPinCombination;
            }
        }

        public ConfigGenerator? GetDeviceConfigGenerator()
        {
            ConfigGenerator? configGenerator = null;

            // Any mode without a case here leaves the result null.
            switch (mode)
            {
                case ModeEnum.AUTOSCALE:
                    configGenerator = new ConfigModeAutoscaleGenerator(this);
                    break;
                case ModeEnum.SIGNAL_TOWER:
                    configGenerator = new ConfigModeSignalTowerGenerator(this);
                    break;
                case ModeEnum.FILLING_LEVEL:
                    configGenerator = new ConfigModeFillingLevelGenerator(this);
                    break;
                case ModeEnum.INDIVIDUAL:
                    configGenerator = new ConfigModeIndividualGenerator(this);
                    break;
            }

            return configGenerator;
        }

        public IxviDor.Products.ESign.Models.Device.Config.Config ToDeviceSimulatorConfig(bool showAllStates = false, PinCombination? pinCombination = null, bool animateLightEffects = true)
        {
            // Simulator output drops empty states and passes the optional pinCombination to the
            // generator with the show-all and animation flags. The power-limitation and
            // upside-down flags are not set on this path.
            var configGenerator = GetDeviceConfigGenerator();

            // header data
            configGenerator.ShowAllStates = showAllStates;
            configGenerator.IgnoreEmptyStates = true;
            configGenerator.PinCombination = pinCombination;
            configGenerator.AnimateLightEffects = animateLightEffects;

            return configGenerator.Generate();
        }

        public IxviDor.Products.ESign.Models.Device.Config.Config ToDeviceExportConfig()
        {
            // Export output keeps every state, including empty ones, and passes the
            // power-limitation and upside-down flags to the generator.
            var configGenerator = GetDeviceConfigGenerator();

            // header data
            configGenerator.ShowAllStates = true;
            configGenerator.IgnoreEmptyStates = false;
            configGenerator.IsPowerLimitationActive = IsPowerLimitationActive;
            configGenerator.IsUpsideDown = IsUpsideDown;

            return configGenerator.Generate();
        }


        /*
         * JSON
         */

        public override string Stringify()
        {
            // Uses the same serializer type as Parse, so Stringify and Parse round-trip the
            // DataMember members.
            DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(Config));

            return JSON.Stringify(serializer, this);
        }

        public static Config Parse(string json)
        {
            DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(Config));

            Config config = (Config)JSON.Parse(serializer, json);
            // PreviewImage is not a DataMember, so it comes back null and is rebuilt against the
            // parsed config.
            if (config.PreviewImage == null)
            {
                config.PreviewImage = new PreviewImage(config, config);
            }

            return config;
        }

        public static Config ParseFromBytes(byte[] data)
        {
            // notes of compatibility
            // workaround for korean language where on serialization the first attribute gets set with a uppercase first letter, which is not desired, but we want to keep backwards compatibility
            string json = Encoding.UTF8.GetString(data).Replace("\"LightEffectEnum\"", "\"<LightEffectEnum>k__BackingField\"");
            Config config = Config.Parse(json);

            // Data saved without a states member leaves this field null after parsing.
            if (config.states == null) // migrate on demand
            {
                config.states = new List<State>();
            }

            foreach (Stage stage in config.stages)
            {
                // A span of 0 from older data is raised to the minimum of 1; states get the same
                // repair below.
                if (stage.Span == 0)
                {
                    stage.Span = 1;
                }

                // Brightness values missing from the current level list are replaced by their
                // migrated level; values already in the list stay as they are.
                if (Brightness.GetLevels().IndexOf((int)stage.GetBrightness()) == -1)
                {
                    stage.SetBrightness(Brightness.GetMigratedLevel(stage.GetBrightness()));
                }
            }

            foreach (State state in config.states)
            {
                if (state.Span == 0)
                {
                    state.Span = 1;
                }
            }

            return config;
        }


        /*
         * ConfigBase overrides
         */

        public override ConfigFile CreateConfigFile()
        {
            // Stores this config's own serialized bytes alongside the device data.
            ConfigFile configFile = new ConfigFile();

            configFile.SetConfiguratorFile(GetBytes());

            List<IxviDor.Products.ESign.Models.Device.Config.State> deviceConfigStates = ToDeviceExportConfig().States;
            // Writes one file per device state, named by list position; three states give
            // state_config_0.json, state_config_1.json and state_config_2.json.
            for (int index = 0; index < deviceConfigStates.Count; index++)
            {
                configFile.SetFromString("state_config_" + index + ".json", deviceConfigStates[index].Stringify());
            }

            return configFile;
        }

        public bool IsDefaultConfig()
        {
            // Compares the full JSON text against the demo for the same device, so any stored
            // difference, including list order or a flag, makes this false.
            Empty demoGenerator = new Empty();
            Config demoConfig = demoGenerator.GenerateDemo(device);

            return demoConfig.Stringify().Equals(this.Stringify());
        }

        public Config Duplicate()
        {
            // Round-tripping through bytes gives an independent deep copy and also applies the
            // ParseFromBytes migrations.
            Config configDuplicate = Config.ParseFromBytes(GetBytes());

            // Parse has given the copy a preview image of its own; it is replaced by a duplicate
            // of the original's image when one exists.
            if (this.PreviewImage != null)
            {
                configDuplicate.PreviewImage = this.PreviewImage.Duplicate();
            }
            else
            {
                // create new preview image as fallback
                configDuplicate.PreviewImage = new PreviewImage(this, this);
            }

            return configDuplicate;
        }

        public List<Sound> GetUsedSounds()
        {
            List<Sound> sounds = new List<Sound>();

            // Sounds come only from stages, and only when HasSound is set. Stages without an
            // ident, or whose ident has no default sound, are skipped, and List.Contains keeps
            // each sound once.
            if (GetDevice().HasSound)
            {
                foreach (Stage stage in GetStages())
                {
                    if (stage.SoundIdent == null)
                    {
                        continue;
                    }

                    Sound? sound = Sound.GetDefaultFromIdent(stage.SoundIdent);
                    if (sound == null)
                    {
                        continue;
                    }

                    if (!sounds.Contains(sound))
                    {
                        sounds.Add(sound);
                    }
                }
            }

            return sounds;
        }

        public PinCombination? GetPreviewPinCombination()
        {
            return null;
        }

        public PreviewImage GetPreviewImageFromState(State state)
        {
            // Created on first request and cached on the state, so later calls return the same
            // instance.
            if (state.PreviewImage == null)
            {
                state.PreviewImage = new PreviewImage(this, state);
            }

            return state.PreviewImage;
        }

        public override DocumentPaginator InvokePrintDocumentPaginator()
        {
            DocumentPaginator printPaginator = new DocumentPaginator(this);
            // Pages are built before the paginator is returned.
            printPaginator.InitializePages();

            return printPaginator;
        }

        internal bool IsValid()
        {
            // Validity depends only on the device's variant and colour.
            return device.IsValid();
        }

        /// <summary>
        /// Default cap for GetMaximumStages outside filling-level mode.
        /// </summary>
        public const int STAGE_LIMIT = 6; 
    }
}
