/*
 * Wraps the configurator zip archive and reads and writes two product configurations stored in it
 * under fixed entry names. The getters return null when an entry is missing or cannot be parsed.
 * The setters store raw bytes without any checks. The Mc55Touch getter also fills in a default
 * mode for state entries that have none.
 */
using IxviDor.Products.Base.Models.Utilities;
using IxviDor.Products.Mc55Touch.Models.Configurator.Config;
using ESignConfig = IxviDor.Products.ESign.Models.Configurator.Config.Config;
using Mc55TouchConfig = IxviDor.Products.Mc55Touch.Models.Configurator.Config.Config;

namespace IxviDor.Products.Base.Models.ConfigFile;

public class ConfigFile : GarneliaConfiguratorZipArchive
{
    private const string CONFIGURATOR_ESIGN_FILE_NAME = "configurator.conf";
    private const string CONFIGURATOR_MC55_TOUCH_PRO_FILE_NAME = "configurator_mc55_touch_pro.conf";
    public ConfigFile() { }


    /// <summary>
    /// Loads an existing archive from its raw bytes.
    /// </summary>
    public ConfigFile(byte[] data) : base(data) { }

    public static ConfigFile ReadFrom(string filePath)
    {
        return new ConfigFile(File.ReadAllBytes(filePath));
    }

    public ESignConfig? GetConfiguratorConfig()
    {
        var data = GetFile(CONFIGURATOR_ESIGN_FILE_NAME);
        if (data == null)
        {
            return null;
        }

        var config = ESignConfig.ParseFromBytes(data);
        // A config that fails IsParsable is treated the same as a missing entry.
        return config.IsParsable() ? config : null;
    }

    public void SetConfiguratorFile(byte[] data)
    {
        SetFile(CONFIGURATOR_ESIGN_FILE_NAME, data);
    }

    /// <summary>
    /// Reads the configurator_mc55_touch_pro.conf entry.
    /// </summary>
    public Mc55TouchConfig? GetConfiguratorMC55TouchProConfig()
    {
        var data = GetFile(CONFIGURATOR_MC55_TOUCH_PRO_FILE_NAME);
        if (data == null)
        {
            return null;
        }

        var config = Mc55TouchConfig.ParseFromBytes(data);
        if (!config.IsParsable())
        {
            return null;
        }

        // Each state whose Mode is null is set to SWITCH, so callers get a mode for every state.
        // The change applies only to the returned object, not to the stored bytes.
        foreach (var stateConfig in config.StateConfigs)
        {
            if (stateConfig.Mode == null)
            {
                stateConfig.Mode = StateConfigModeEnum.SWITCH;
            }
        }

        return config;
    }

    public void SetConfiguratorMC55TouchProFile(byte[] data)
    {
        SetFile(CONFIGURATOR_MC55_TOUCH_PRO_FILE_NAME, data);
    }
}
