/*
 * Device-side configuration produced by ConfigGenerator. Holds state configs, output settings, the
 * siren flag, the fast-reload flag and an interactive-mode string, and is serialized to JSON by
 * Stringify.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using IxviDor.Main.Models.Utilities;
using Unicode = IxviDor.Main.Models.Utilities.Unicode;

namespace IxviDor.Products.Mc55Touch.Models.Device.Config
{
    [DataContract]
    public class Config
    {
        /// <summary>
        /// Values for modeInteractive; ToDeviceSimulatorConfig defaults to NO.
        /// </summary>
        public const string MODE_INTERACTIVE_NO = "NO";
        public const string MODE_INTERACTIVE_YES = "YES";
        public const string MODE_INTERACTIVE_NEVER = "NEVER";
        
        [DataMember] public List<StateConfig> StateConfigs { get; }
        [DataMember] public Settings settings;
        [DataMember] private string ident;

        [DataMember] private bool hasSiren;
        [DataMember] private bool fastReload;
        [DataMember] private string modeInteractive;

        public Config(List<StateConfig> stateConfigs, Settings settings, bool hasSiren, bool fastReload, string modeInteractive)
        {
            this.StateConfigs = stateConfigs;
            this.settings = settings;
            this.hasSiren = hasSiren;
            this.fastReload = fastReload;
            this.modeInteractive = modeInteractive;
            
            // A fresh GUID for each instance, so two configs with equal content still stringify
            // differently.
            ident = Guid.NewGuid().ToString();
        }

        public string Stringify()
        {
            return JSON.Stringify(new DataContractJsonSerializer(typeof(Config)), this);
        }
    }
}
