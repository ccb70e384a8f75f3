/*
 * Drives the filling-level wizard. It follows the individual wizard: a 650 by 430 popup whose save
 * either submits at once or, when reopened from the configurator, asks first. Its back-to-wizard
 * handler copies the configurator's stage count and device into the state and reopens in warning
 * mode. It adds a third answer that keeps the configurator's config and only recolours its stages
 * from the wizard's colour settings.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using IxviDor.Main.Models.Views;
using IxviDor.Main.Views;
using IxviDor.Main.Views.Items.Popup;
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
    public class PreviewBuilderFillingLevel : AbstractWizardPreviewBuilder
    {
        public PreviewBuilderFillingLevel(AbstractGenerator generator) : base(generator)
        {
            
        }
        
        protected override void ShowPopup(WizardPopupStateInterface baseInitialState, bool warnOnSave = false)
        {
            WizardFillingLevelPopupState initialState = (WizardFillingLevelPopupState)baseInitialState;
            // Back-to-wizard action: it reads the stage count and device from the config as edited
            // in the configurator, so the reopened wizard matches it. For example, a config
            // trimmed to 3 stages sets AmountOfStages to 3.
            Action<Config, WizardPopupStateInterface> submitAction = (config, popupInitialState) =>
            {
                WizardFillingLevelPopupState state = (WizardFillingLevelPopupState)popupInitialState;
                state.AmountOfStages = config.GetStages().Count;
                state.Device = config.GetDevice();
                ShowPopup(state, true);
            };
            ViewContext viewContext = Section.GetInstance().Context;
            PopupBase popup = new PopupBase(650, 430, _generator.GetTitle(), viewContext);
            WizardFillingLevel wizardFillingLevelPopup = new WizardFillingLevel(initialState, false);
            wizardFillingLevelPopup.OnSave((_, _) =>
            {
                WizardFillingLevelPopupState state = wizardFillingLevelPopup.GetState();
                if (warnOnSave)
                {
                    // Declared first so the button lambdas inside the initializer can capture it;
                    // the ?. calls guard the null it holds until the factory call returns.
                    MessagePopup warnPopup = null;
                    warnPopup = MessagePopup.CreateInformationMessagePopup(
                        Properties.Resources.Wizard_Error_ThereAlreadyExistsAConfigurationFromThisWizardTitle,
                        Properties.Resources.Wizard_Error_ThereAlreadyExistsAConfigurationFromThisWizardText,
                        new List<Main.Models.Views.MessagePopupButtonItem>()
                        {
                            new Main.Models.Views.MessagePopupButtonItem(Properties.Resources.MessagePopup_Button_Yes, () =>
                            {
                                this.SubmitState(state, submitAction);
                                warnPopup?.Close();
                                CloseWizard(popup);
                            }),
                            new Main.Models.Views.MessagePopupButtonItem(Properties.Resources.MessagePopup_Button_YESOnlyColorSettings, () =>
                            {
                                // Passes the wizard's initial state alongside the new answers;
                                // only the three colour fields of the new answers are used.
                                this.SubmitColorSettingsOnly(state, wizardFillingLevelPopup.GetInitialState());
                                warnPopup?.Close();
                                CloseWizard(popup);
                            }),
                            new Main.Models.Views.MessagePopupButtonItem(Properties.Resources.MessagePopup_Button_Cancel, () =>
                            {
                                // Cancel leaves the configurator untouched but still closes the
                                // wizard.
                                warnPopup?.Close();
                                CloseWizard(popup);
                            }),
                        }
                    );
                    warnPopup.Show();
                }
                else
                {
                    this.SubmitState(state, submitAction);
                    CloseWizard(popup);
                }
            });
            popup.AddContent(wizardFillingLevelPopup);
            viewContext.PopupContent = popup;
        }

        /// <summary>
        /// Recolours the configurator's current config instead of replacing it. The new colour
        /// answers go into the initial state, whose stage count is set to the config's. A config is
        /// generated from that state only to borrow its stage colours. Every other setting of the
        /// current config, including its stages, stays as it is.
        /// </summary>
        private void SubmitColorSettingsOnly(WizardFillingLevelPopupState state, WizardFillingLevelPopupState initialState)
        {
            var sectionConfigurator = Section.GetInstance().SectionConfigurator;
            var configurator = (ESignConfigurator)sectionConfigurator.ContentControl;
            Config config = configurator.GetConfig();

            initialState.Color1 = state.Color1;
            initialState.Color2 = state.Color2;
            initialState.ColorMode = state.ColorMode;
            // The generator gets the current stage count because the loop below looks up generated
            // stages by the current stages' positions.
            initialState.AmountOfStages = config.GetStages().Count;

            Config generatedConfig = ((FillingLevel)_generator).GenerateFromWizard(initialState);
            foreach (Stage configStage in config.GetStages())
            {
                // Lookup is by position: the current stage at index 2 takes the colour of
                // generated stage 2, and a generated config with fewer stages makes this index
                // fail.
                var generatedStage = generatedConfig.GetStages()[config.GetStages().IndexOf(configStage)];
                configStage.GetColor().SetFrom(generatedStage.GetColor());
            }

            configurator.SetConfig(config);
            // The back button reopens the wizard from initialState, which now holds the new
            // colours, instead of reading the config back as submitAction does.
            configurator.EnableBackToWizardButton((_, _) =>
            {
                this.ShowPopup(initialState, true);
            });
        }
    }
}
