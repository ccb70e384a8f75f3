/*
 * Turns a mode value into its localized title.
 */
namespace IxviDor.Products.ESign.Models.Configurator.Config
{
    public class Mode
    {
        public static string GetLabel(ModeEnum modeEnum)
        {
            switch (modeEnum)
            {
                case ModeEnum.AUTOSCALE:
                    return Properties.Resources.Modes_Autoscale_Title;
                case ModeEnum.INDIVIDUAL:
                    return Properties.Resources.Modes_Individual_Title;
                case ModeEnum.SIGNAL_TOWER:
                    return Properties.Resources.Modes_SignalTower_Title;
                case ModeEnum.FILLING_LEVEL:
                    return Properties.Resources.Modes_FillingLevel_Title;
                default:
                    // Every mode passed here needs its own case; anything else throws.
                    throw new System.Exception("Missing implementation");
            }
        }
    }
}
