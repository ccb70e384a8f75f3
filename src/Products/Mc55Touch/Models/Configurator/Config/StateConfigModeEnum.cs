/*
 * State configuration modes button and switch, numbered from 1, so a default value of 0 matches
 * neither.
 */
namespace IxviDor.Products.Mc55Touch.Models.Configurator.Config
{
    public enum StateConfigModeEnum
    {
        BUTTON = 1,
        SWITCH = 2
    }
}
