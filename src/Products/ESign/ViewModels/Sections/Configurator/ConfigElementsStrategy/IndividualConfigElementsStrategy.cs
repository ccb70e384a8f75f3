/*
 * Fills the configurator table for INDIVIDUAL mode, where each row is a state. AddElements adds a
 * second star-sized content row, then the columns in a fixed order: state control, name, preview
 * image, sound (only when the device has sound) and pin, each followed by a 15-pixel placeholder.
 * Last comes an add-state button. The column builders register rebuild actions that construct the
 * setting controls, and each control gets the shared config and _onUpdate, so edits go back
 * through the caller's update callback.
 */
using IxviDor.Products.ESign.Models.Configurator.Config;
using IxviDor.Products.ESign.Models.Configurator.Config.Generators;
using IxviDor.Products.ESign.ViewModels.Sections.Configurator.SettingControls;
using System.Windows.Controls;
using System;
using IxviDor.Main.ViewModels;
using System.Windows;
using System.Windows.Controls.Primitives;
using IxviDor.Main.Views.Items;
using IxviDor.Main.Models;
using IxviDor.Main.Views;

namespace IxviDor.Products.ESign.ViewModels.Sections.Configurator.ConfigElementsStrategy
{
    class IndividualConfigElementsStrategy : BaseConfigElementsStrategy
    {
        public IndividualConfigElementsStrategy(ContentControl labelsControl, ContentControl contentsControl, Action onUpdateSimulator, Action onUpdate) : base(labelsControl, contentsControl, onUpdateSimulator, onUpdate) { }

        protected override void AddElements(Grid labelsGrid, Grid contentsGrid, Models.Configurator.Config.Config config)
        {
            RowDefinition rowDefinition = new RowDefinition();
            rowDefinition.Height = new GridLength(1, GridUnitType.Star);
            // Together with the row created in Initialize, this gives the contents grid two rows.
            contentsGrid.RowDefinitions.Add(rowDefinition);

            AddStateControl(labelsGrid, contentsGrid, config);
            AddPlaceholderControl(labelsGrid, contentsGrid, config);
            AddStateNameColumn(labelsGrid, contentsGrid, config);
            AddPlaceholderControl(labelsGrid, contentsGrid, config);
            AddStatePreviewImageColumn(labelsGrid, contentsGrid, config);
            AddPlaceholderControl(labelsGrid, contentsGrid, config);
            // The sound column and its placeholder are added only for devices with sound, which
            // shifts the pin column two places to the left when they are absent.
            if (config.GetDevice().HasSound)
            {
                AddStateSoundColumn(labelsGrid, contentsGrid, config);
                AddPlaceholderControl(labelsGrid, contentsGrid, config);
            }
            AddStatePinColumn(labelsGrid, contentsGrid, config);
            AddPlaceholderControl(labelsGrid, contentsGrid, config);

            AddNewStateControl(contentsGrid, config);
        }

        private void AddNewStateControl(Grid contentsGrid, Models.Configurator.Config.Config config)
        {
            // The button is offered only while there are fewer than 6 states and fewer than the
            // config's maximum; with a maximum of 4 it disappears at 4 states, and with a maximum
            // of 10 at 6.
            if (config.GetStates().Count < 6 && config.GetStates().Count < config.GetMaximumStates())
            {
                ButtonSmall addState = new ButtonSmall();
                addState.SetContent(Properties.Resources.SectionConfiguration_Button_AddState);
                addState.VerticalAlignment = VerticalAlignment.Top;
                addState.HorizontalAlignment = HorizontalAlignment.Left;

                addState.OnClick((sender, args) =>
                {
                    // The new state is the first state of a freshly generated Individual demo for
                    // the same device, given the next free pin combination before it is appended.
                    State newState = new Individual().GenerateDemo(config.GetDevice()).GetStates()[0];
                    newState.PinCombination = config.GetNextFreePinCombination();
                    config.GetStates().Add(newState);
                    _onUpdate();
                });

                contentsGrid.Children.Add(addState);
                Grid.SetRow(addState, 2);
                // Column 2 is the state name column, after the state control and its placeholder;
                // the span of 2 also covers the placeholder that follows it.
                Grid.SetColumn(addState, 2);
                Grid.SetColumnSpan(addState, 2);
            }
        }

        private void AddStateControl(Grid labelsGrid, Grid contentsGrid, Models.Configurator.Config.Config config)
        {
            GridLength width = new GridLength(50, GridUnitType.Pixel);
            // The rebuild action only zeroes the margin; the ConfigStateControl is built once, by
            // the initial action when the column is added, not on each Rebuild.
            AddLabelContentColumn(labelsGrid, contentsGrid, width, "", (labelControl, contentControl) =>
            {
                contentControl.Margin = new Thickness(0, 0, 0, 0);
            }, (labelControl, contentControl) =>
            {
                new ConfigStateControl(config, contentControl, _onUpdate).Build();
            });
        }

        private void AddStateNameColumn(Grid labelsGrid, Grid contentsGrid, Models.Configurator.Config.Config config)
        {
            GridLength width = new GridLength(2, GridUnitType.Star);
            // The header shows the state count against the maximum, for example "(3/8)" appended
            // directly to the resource text; it is computed when the column is added, so it
            // changes only when Initialize runs again.
            AddLabelContentColumn(labelsGrid, contentsGrid, width, Properties.Resources.SectionConfiguration_ColumnStates + "(" + config.GetStates().Count + "/" + config.GetMaximumStates() + ")",
                (labelControl, contentControl) =>
            {
                labelControl.HorizontalAlignment = HorizontalAlignment.Left;
                new ConfigStateNameControl(config, contentControl, Section.GetInstance().Context, _onUpdate).Build();
            });
        }

        private void AddStatePreviewImageColumn(Grid labelsGrid, Grid contentsGrid, Models.Configurator.Config.Config config)
        {
            GridLength width = new GridLength(50, GridUnitType.Pixel);
            
            AddLabelContentColumn(labelsGrid, contentsGrid, width, "", (labelControl, contentControl) =>
            {
                labelControl.HorizontalAlignment = HorizontalAlignment.Center;
                new ConfigStatePreviewImage(config, contentControl, _onUpdate).Build();
            });
        }

        private void AddStateSoundColumn(Grid labelsGrid, Grid contentsGrid, Models.Configurator.Config.Config config)
        {
            GridLength width = new GridLength(1, GridUnitType.Star);

            AddLabelContentColumn(labelsGrid, contentsGrid, width, Properties.Resources.SectionConfiguration_ColumnSound,
            (labelControl, contentControl) =>
            {
                // Dims the header to half opacity when the device reports no sound.
                labelControl.Opacity = (!config.GetDevice().HasSound) ? 0.5 : 1;
                new ConfigStateSoundControl(config, contentControl, Section.GetInstance().Context, _onUpdate).Build();
            });
        }

        private void AddStatePinColumn(Grid labelsGrid, Grid contentsGrid, Models.Configurator.Config.Config config)
        {
            GridLength width = new GridLength(1, GridUnitType.Star);

            AddLabelContentColumn(labelsGrid, contentsGrid, width, Properties.Resources.SectionConfiguration_ColumnPin,
            (labelControl, contentControl) =>
            {
                new ConfigStatePinControl(config, contentControl, _onUpdate).Build();
            });
        }
    }
}
