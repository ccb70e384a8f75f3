/*
 * Produces template configs for a device variant and takes a factory that creates Device
 * instances.
 */
using System;
using System.Collections.Generic;
using IxviDor.Products.ESign.Models.Device;

namespace IxviDor.Products.ESign.Models.Configurator.Config.Templates
{
    internal interface TemplateGeneratorInterface
    {
        IList<Config> GenerateConfigs(DeviceVariantEnum deviceVariantEnum, Func<Device> createDevice);
    }
}
