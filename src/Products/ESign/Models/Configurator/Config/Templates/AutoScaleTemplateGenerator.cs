/*
 * Builds the autoscale template configs for a device variant. It calls createDevice once per
 * template, so each config gets its own device instance.
 */
using System;
using System.Collections.Generic;
using IxviDor.Products.ESign.Models.Configurator.Config;
using IxviDor.Products.ESign.Models.Configurator.Config.Generators;

namespace IxviDor.Products.ESign.Models.Configurator.Config.Templates
{
    /// <summary>
    /// Block or Bar Graph modes that will play special sounds at certain input connections.
    /// </summary>
    class AutoScaleTemplateGenerator : TemplateGeneratorInterface
    {
        public IList<Configurator.Config.Config> GenerateConfigs(DeviceVariantEnum deviceVariantEnum, Func<Device> createDevice)
        {
            var list = new List<Configurator.Config.Config>();
            var generator = new Autoscale();

            list.Add(generator.GenerateTemplate1(createDevice()));
            list.Add(generator.GenerateTemplate2(createDevice()));
            list.Add(generator.GenerateTemplate3(createDevice()));
            // Both fifteen-segment variants, with or without siren, also get templates 4 and 5,
            // for five configs. Every other variant gets three.
            if (deviceVariantEnum is DeviceVariantEnum.FIFTEEN_SEGMENTS or DeviceVariantEnum.FIFTEEN_SEGMENTS_WITH_SIREN) {
                list.Add(generator.GenerateTemplate4(createDevice()));
                list.Add(generator.GenerateTemplate5(createDevice()));
            }

            return list;
        }
    }
}
