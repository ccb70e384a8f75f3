/*
 * Preview for generators without a wizard: its customize link loads the demo config straight into
 * the configurator section and switches to that section.
 */
using System;
using IxviDor.Main.Views.Items;
using IxviDor.Products.ESign.Models.Configurator.Config.Generators;
using IxviDor.Products.ESign.Views.Sections.Configurator;
using Section = IxviDor.Main.ViewModels.Section;
using ESignConfigurator = IxviDor.Products.ESign.Views.Sections.Configurator.Configurator;

namespace IxviDor.Products.ESign.ViewModels.Sections.NewFile
{
    public class PreviewBuilder : AbstractPreviewBuilder
    {
        public PreviewBuilder(AbstractGenerator generator) : base(generator)
        {

        }

        protected override RightIconLink CreateCustomizeLink()
        {
            var customizeLink = IconLinkFactory.CreateUseTemplateIconLink();

            customizeLink.Click += CustomizeLink_Click;
            customizeLink.Width = 175;
            customizeLink.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;

            return customizeLink;
        }

        protected override void CustomizeLink_Click(object sender, EventArgs e)
        {
            // The configurator gets Duplicate() of the demo config rather than the instance held
            // by the preview simulator.
            var sectionConfigurator = Section.GetInstance().SectionConfigurator;
            ((ESignConfigurator)sectionConfigurator.ContentControl).SetConfig(
                _lazyConfig.Value.Duplicate()
            );

            Section.GetInstance().Activate(sectionConfigurator);
        }
    }
}
