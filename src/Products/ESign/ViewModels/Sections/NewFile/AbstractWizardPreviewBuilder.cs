/*
 * Adds a wizard step to previews whose generators can build a config from wizard answers. Clicking
 * the customize link opens the subclass's wizard popup with no initial state. Subclasses then call
 * SubmitState to load a generated config into the configurator, and CloseWizard to leave the popup
 * for the configurator section. The back-to-wizard handler set by SubmitState keeps the same state
 * object, so reopening the wizard starts from the answers last submitted.
 */
using System;
using System.Windows;
using IxviDor.Main.Models.Views;
using IxviDor.Main.Views;
using IxviDor.Main.Views.Items;
using IxviDor.Main.Views.Items.Popup;
using IxviDor.Properties;
using IxviDor.Products.ESign.Models.Configurator.Config;
using IxviDor.Products.ESign.Models.Configurator.Config.Generators;
using IxviDor.Products.ESign.Models.Views;
using IxviDor.Products.ESign.Views.Sections.Configurator;
using IxviDor.Products.ESign.Views.Sections.NewFile;
using PopupBase = IxviDor.Main.Views.Items.Popup.Base;
using Section = IxviDor.Main.ViewModels.Section;
using ESignConfigurator = IxviDor.Products.ESign.Views.Sections.Configurator.Configurator;

namespace IxviDor.Products.ESign.ViewModels.Sections.NewFile
{
    public abstract class AbstractWizardPreviewBuilder : AbstractPreviewBuilder
    {
        protected AbstractWizardPreviewBuilder(AbstractGenerator generator) : base(generator)
        {

        }

        protected override RightIconLink CreateCustomizeLink()
        {
            var customizeLink = IconLinkFactory.CreateUseTemplateIconLink();

            customizeLink.Click += CustomizeLink_Click;
            customizeLink.Width = 175;
            customizeLink.HorizontalAlignment = HorizontalAlignment.Left;

            return customizeLink;
        }

        protected override void CustomizeLink_Click(object sender, EventArgs e)
        {
            // A null state marks a first run, and warnOnSave stays false, so saving submits
            // without a confirmation prompt.
            ShowPopup(null);
        }

        protected void CloseWizard(PopupBase popup)
        {
            var sectionConfigurator = Section.GetInstance().SectionConfigurator;
            popup.Close();
            Section.GetInstance().Activate(sectionConfigurator);
        }

        protected void SubmitState(WizardPopupStateInterface state, Action<Config, WizardPopupStateInterface> action)
        {
            var sectionConfigurator = Section.GetInstance().SectionConfigurator;
            var configurator = (ESignConfigurator)sectionConfigurator.ContentControl;
            // The cast requires the generator to implement WizardGeneratorInterface; otherwise it
            // throws InvalidCastException.
            configurator.SetConfig(((WizardGeneratorInterface)_generator).GenerateFromWizard(state));
            configurator.EnableBackToWizardButton((_, _) =>
            {
                // The config is read from the configurator when the button is pressed, so the
                // action sees any edits made after submission, not the generated original.
                var config = ((ESignConfigurator)sectionConfigurator.ContentControl).GetConfig();
                action(config, state);
            });
        }

        protected abstract void ShowPopup(WizardPopupStateInterface initialState, bool warnOnSave = false);
    }
}
