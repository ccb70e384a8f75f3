/*
 * Drives the wizard for individual configurations. ShowPopup builds a 650 by 430 popup around the
 * wizard view and hands it to the shared view context. On save it either submits at once or, when
 * the wizard was reopened from the configurator, first asks whether to replace the existing
 * configuration. SubmitAction is the back-to-wizard handler: it carries the configurator's current
 * device into the saved state and reopens the wizard in warning mode. A cycle of submit, edit and
 * return therefore keeps the chosen device.
 */
using System.Collections.Generic;
using System.Windows;
using IxviDor.Main.Models.Views;
using IxviDor.Main.Views;
using IxviDor.Main.Views.Items.Popup;
using IxviDor.Products.ESign.Models.Configurator.Config;
using IxviDor.Products.ESign.Models.Configurator.Config.Generators;
using IxviDor.Products.ESign.Models.Views;
using IxviDor.Products.ESign.Views.Sections.NewFile;
using PopupBase = IxviDor.Main.Views.Items.Popup.Base;
using Section = IxviDor.Main.ViewModels.Section;

namespace IxviDor.Products.ESign.ViewModels.Sections.NewFile
{
    public class PreviewBuildIndividual : AbstractWizardPreviewBuilder
    {
        public PreviewBuildIndividual(AbstractGenerator generator) : base(generator)
        {
            
        }

        protected override void ShowPopup(WizardPopupStateInterface baseInitialState, bool warnOnSave = false)
        {
            // A null state casts to null without error; any other state type throws
            // InvalidCastException.
            WizardIndividualPopupState initialState = (WizardIndividualPopupState)baseInitialState;
            ViewContext viewContext = Section.GetInstance().Context;
            PopupBase popup = new PopupBase(650, 430, _generator.GetTitle(), viewContext);
            WizardIndividual wizardIndividualPopup = new WizardIndividual(viewContext, initialState);
            // The state is read at save time, so it holds the user's answers rather than the
            // initial state passed in.
            wizardIndividualPopup.OnSave((_, _) =>
            {
                WizardIndividualPopupState state = wizardIndividualPopup.GetState();
                if (warnOnSave)
                {
                    MessagePopup warnPopup = MessagePopup.CreateInformationMessagePopup(
                        Properties.Resources.Wizard_Error_ThereAlreadyExistsAConfigurationFromThisWizardTitle,
                        Properties.Resources.Wizard_Error_ThereAlreadyExistsAConfigurationFromThisWizardText
                    );
                    List<Main.Models.Views.MessagePopupButtonItem> buttons = new List<Main.Models.Views.MessagePopupButtonItem>()
                    {
                        new Main.Models.Views.MessagePopupButtonItem(Properties.Resources.MessagePopup_Button_Yes, () =>
                        {
                            // Yes replaces the configurator contents with a fresh config from the
                            // wizard, then closes both popups and activates the configurator
                            // section.
                            this.SubmitState(state, this.SubmitAction);
                            warnPopup.Close();
                            CloseWizard(popup);
                        }),
                        new Main.Models.Views.MessagePopupButtonItem(Properties.Resources.MessagePopup_Button_Cancel, () =>
                        {
                            // Cancel skips SubmitState, so the configurator keeps its current
                            // config, but the wizard still closes.
                            warnPopup.Close();
                            CloseWizard(popup);
                        }),
                    };
                    warnPopup.SetButtons(buttons);
                    warnPopup.Show();
                }
                else
                {
                    this.SubmitState(state, this.SubmitAction);
                    CloseWizard(popup);
                }
            });
            popup.AddContent(wizardIndividualPopup);
            viewContext.PopupContent = popup;
        }

        private void SubmitAction(Config config, WizardPopupStateInterface popupInitialState)
        {
            WizardIndividualPopupState state = (WizardIndividualPopupState)popupInitialState;
            // The device may have been changed in the configurator; copying it back makes the
            // reopened wizard start from that device.
            state.Device = config.GetDevice();
            ShowPopup(state, true);
        }
    }
}
