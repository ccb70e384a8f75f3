/*
 * Picks signal-tower templates by device variant and builds a fresh device for each one. The three
 * checks are independent, so one variant can collect more than one template.
 */
using System;
using System.Collections.Generic;
using IxviDor.Products.ESign.Models.Configurator.Config;
using IxviDor.Products.ESign.Models.Configurator.Config.Generators;

namespace IxviDor.Products.ESign.Models.Configurator.Config.Templates
{
    /// <summary>
    /// Signal Tower modes different sounds, different colors.
    /// </summary>
    class SignalTowerTemplateGenerator : TemplateGeneratorInterface
    {
        public IList<Configurator.Config.Config> GenerateConfigs(DeviceVariantEnum deviceVariantEnum, Func<Device> createDevice)
        {
            var list = new List<Configurator.Config.Config>();
            var generator = new SignalTower();

            // Six- and nine-segment variants, with or without siren, get template 1.
            if (deviceVariantEnum == DeviceVariantEnum.SIX_SEGMENTS ||
                deviceVariantEnum == DeviceVariantEnum.SIX_SEGMENTS_WITH_SIREN ||
                deviceVariantEnum == DeviceVariantEnum.NINE_SEGMENTS ||
                deviceVariantEnum == DeviceVariantEnum.NINE_SEGMENTS_WITH_SIREN
            ) {
                list.Add(generator.GenerateTemplate1(createDevice()));
            }

            // Fifteen-segment variants get template 2 and no other signal-tower template.
            if (deviceVariantEnum == DeviceVariantEnum.FIFTEEN_SEGMENTS ||
                deviceVariantEnum == DeviceVariantEnum.FIFTEEN_SEGMENTS_WITH_SIREN
            ) {
                list.Add(generator.GenerateTemplate2(createDevice()));
            }

            // The siren variants of six and nine segments also get template 3, so
            // NINE_SEGMENTS_WITH_SIREN yields two configs: template 1, then template 3. A variant
            // that matches no check gets an empty list.
            if (deviceVariantEnum == DeviceVariantEnum.SIX_SEGMENTS_WITH_SIREN ||
                deviceVariantEnum == DeviceVariantEnum.NINE_SEGMENTS_WITH_SIREN
            ) {
                list.Add(generator.GenerateTemplate3(createDevice()));
            }

            return list;
        }
    }
}
