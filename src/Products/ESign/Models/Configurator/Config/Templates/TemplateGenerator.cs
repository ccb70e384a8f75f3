/*
 * Chooses a per-mode template generator and hands config creation to it. The mode is fixed when
 * the instance is built.
 */
using System;
using System.Collections.Generic;

namespace IxviDor.Products.ESign.Models.Configurator.Config.Templates
{
    public class TemplateGenerator
    {
        /// <summary>
        /// Set once in the constructor and never changed, so an instance always produces templates
        /// for the same mode.
        /// </summary>
        private ModeEnum mode;

        public TemplateGenerator(ModeEnum modeEnum)
        {
            mode = modeEnum;
        }

        public IList<Configurator.Config.Config> GenerateConfigs(DeviceVariantEnum deviceVariantEnum, Func<Device> createDevice)
        {
            TemplateGeneratorInterface templateGeneratorInterface;
            // Creates a new strategy on every call, and INDIVIDUAL maps to an empty list. Any
            // other mode throws NotImplementedException naming the mode, before createDevice is
            // ever called.
            switch (mode) {
                case ModeEnum.SIGNAL_TOWER: {
                        templateGeneratorInterface = new SignalTowerTemplateGenerator();
                        break;
                    }
                case ModeEnum.AUTOSCALE: {
                        templateGeneratorInterface = new AutoScaleTemplateGenerator();
                        break;
                    }
                case ModeEnum.FILLING_LEVEL: {
                        templateGeneratorInterface = new FillingLevelTemplateGenerator();
                        break;
                    }
                case ModeEnum.INDIVIDUAL: {
                        templateGeneratorInterface = new NotDefinedTemplateGenerator();
                        break;
                    }
                default: throw new NotImplementedException($"Unknown Mode '{mode}'");
            }
            return templateGeneratorInterface.GenerateConfigs(deviceVariantEnum, createDevice);
        }
    }
}
