/*
 * Keeps the wizard's choices for one mode: a mode kind plus two sub-states. It reports the
 * filling-level state's colors for FILLING_LEVEL and the configure-mode state's colors for any
 * other mode.
 */
using System.Collections.Generic;
using IxviDor.Main.Models.Configurator.Config;
using IxviDor.Products.ESign.Models.Configurator.Config;

namespace IxviDor.Products.ESign.Models.Views
{
    public class WizardIndividualModeState
    {
        public ModeEnum ModeEnum { get; set; }
        public bool IsPredefined { get; set; }
        public WizardFillingLevelPopupState fillingLevelPopupState = new WizardFillingLevelPopupState();
        public SubwizardConfigureModeState subwizardModeState;

        public WizardIndividualModeState Duplicate()
        {
            // MemberwiseClone copies ModeEnum and IsPredefined, then both reference fields are
            // replaced with their own Duplicate results so the copy shares no sub-state.
            // subwizardModeState has no initializer, so it must be assigned before Duplicate is
            // called.
            WizardIndividualModeState duplicated = (WizardIndividualModeState)this.MemberwiseClone();
            duplicated.subwizardModeState = this.subwizardModeState.Duplicate();
            duplicated.fillingLevelPopupState = this.fillingLevelPopupState.Duplicate();
            return duplicated;
        }

        public List<Color> GetColors()
        {
            if (ModeEnum == ModeEnum.FILLING_LEVEL)
            {
                return fillingLevelPopupState.GetColors();
            }
            return subwizardModeState.GetColors();
        }
    }
}
