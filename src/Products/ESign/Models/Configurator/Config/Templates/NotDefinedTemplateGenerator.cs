/*
 * Returns a new empty list for every variant without ever calling createDevice, so the INDIVIDUAL
 * mode offers no templates.
 */
using System;
using System.Collections.Generic;
using IxviDor.Products.ESign.Models.Configurator.Config;

namespace IxviDor.Products.ESign.Models.Configurator.Config.Templates
{
    class NotDefinedTemplateGenerator : TemplateGeneratorInterface
    {
        public IList<Configurator.Config.Config> GenerateConfigs(DeviceVariantEnum deviceVariantEnum, Func<Device> createDevice)
        {
            return new List<Configurator.Config.Config>();
        }
    }
}
