/*
 * Builds the filling-level template list. For every device variant it holds one config, made by
 * FillingLevel.GenerateTemplate1 on a device from a single createDevice call.
 */
using System.Collections.Generic;
using System;
using IxviDor.Products.ESign.Models.Configurator.Config;
using IxviDor.Products.ESign.Models.Configurator.Config.Generators;

namespace IxviDor.Products.ESign.Models.Configurator.Config.Templates
{
    /// <summary>
    /// Filling level modes.
    /// </summary>
    class FillingLevelTemplateGenerator : TemplateGeneratorInterface
    {
        public IList<Configurator.Config.Config> GenerateConfigs(DeviceVariantEnum deviceVariantEnum, Func<Device> createDevice)
        {
            var list = new List<Configurator.Config.Config>();
            var generator = new FillingLevel();

            list.Add(generator.GenerateTemplate1(createDevice()));
            return list;
        }
    }
}
