/*
 * Contract for a configuration element that gives its stages, a preview image and the pin
 * combination used for its preview.
 */
using System.Collections.Generic;
using IxviDor.Main.Models.Configurator.Config;
using Color = IxviDor.Main.Models.Configurator.Config.Color;

namespace IxviDor.Products.ESign.Models.Configurator.Config
{
    public interface StagesParentInterface
    {
        List<Stage> GetStages();

        PreviewImage PreviewImage { get; }

        PinCombination GetPreviewPinCombination();
    }
}
