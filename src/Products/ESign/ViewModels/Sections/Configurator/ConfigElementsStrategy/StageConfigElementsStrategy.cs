/*
 * Builds the stage rows of the configurator as parallel columns in a labels grid and a contents
 * grid. AddElements adds each column through the base class's AddLabelContentColumn, with
 * placeholder columns between them. Each column's callback creates one setting control bound to
 * the config and builds it into the given content control. Controls receive either the general
 * update callback or, for color and brightness, only the simulator update callback.
 */
using System.Windows;
using System.Windows.Controls;
using IxviDor.Products.ESign.Models.Configurator.Config;
using IxviDor.Products.ESign.ViewModels.Sections.Configurator.SettingControls;
using IxviDor.Properties;

namespace IxviDor.Products.ESign.ViewModels.Sections.Configurator.ConfigElementsStrategy
{
    internal class StageConfigElementsStrategy : BaseConfigElementsStrategy
    {
        public StageConfigElementsStrategy(ContentControl labelsControl, ContentControl contentsControl, System.Action onUpdateSimulator, System.Action onUpdate)
           : base(labelsControl, contentsControl, onUpdateSimulator, onUpdate)
        {
        }

        /// <summary>
        /// Both grids receive every column in the same order, so reordering these calls moves a
        /// header and its contents together. Each setting column is followed by one placeholder.
        /// </summary>
        protected override void AddElements(Grid labelsGrid, Grid contentsGrid, Products.ESign.Models.Configurator.Config.Config config)
        {
            AddStageControl(labelsGrid, contentsGrid, config);
            AddPlaceholderControl(labelsGrid, contentsGrid, config);
            AddStageMoveControl(labelsGrid, contentsGrid, config);
            AddPlaceholderControl(labelsGrid, contentsGrid, config);
            AddStageChangeColorColumn(labelsGrid, contentsGrid, config);
            AddPlaceholderControl(labelsGrid, contentsGrid, config);
            AddStageLightEffectColumn(labelsGrid, contentsGrid, config);
            AddPlaceholderControl(labelsGrid, contentsGrid, config);
            AddStageBrightnessColumn(labelsGrid, contentsGrid, config);
            AddPlaceholderControl(labelsGrid, contentsGrid, config);
            // The sound column and its placeholder exist only for devices with sound, so without
            // sound the pin column directly follows the brightness placeholder.
            if (config.GetDevice().HasSound)
            {
                AddStageSoundColumn(labelsGrid, contentsGrid, config);
                AddPlaceholderControl(labelsGrid, contentsGrid, config);
            }
            AddStagePinColumn(labelsGrid, contentsGrid, config);
            AddPlaceholderControl(labelsGrid, contentsGrid, config);
        }

        private void AddStageControl(Grid labelsGrid, Grid contentsGrid, Products.ESign.Models.Configurator.Config.Config config)
        {
            // Fixed 50-pixel column with an empty header. The first callback only removes the
            // content control's margin, and the second builds the stage control.
            GridLength gridLength = new GridLength(50, GridUnitType.Pixel);
            AddLabelContentColumn(labelsGrid, contentsGrid, gridLength, "", (labelControl, contentControl) =>
            {
                contentControl.Margin = new Thickness(0, 0, 0, 0);
            }
            , (labelControl, contentControl) =>
            {
                ConfigStageControl stageControl = new ConfigStageControl(config, contentControl, _onUpdate);
                stageControl.Build();
            });
        }

        private void AddStageMoveControl(Grid labelsGrid, Grid contentsGrid, Products.ESign.Models.Configurator.Config.Config config)
        {
            GridLength gridLength = new GridLength(35, GridUnitType.Pixel);
            // Fixed 35-pixel column. Its first callback is empty, and the stage move control is
            // built in the second.
            AddLabelContentColumn(labelsGrid, contentsGrid, gridLength, Resources.SectionConfiguration_ColumnPosMove, (labelControl, contentControl) =>
            {
            }
            , (labelControl, contentControl) =>
            {
                ConfigStageMoveControl stageControl = new ConfigStageMoveControl(config, contentControl, _onUpdate);
                stageControl.Build();
            });
        }

        private void AddStageChangeColorColumn(Grid labelsGrid, Grid contentsGrid, Products.ESign.Models.Configurator.Config.Config config)
        {
            // Fixed 90-pixel column. The color control also receives the section context, and its
            // edits trigger only the simulator update.
            GridLength gridLength = new GridLength(90, GridUnitType.Pixel);
            AddLabelContentColumn(labelsGrid, contentsGrid, gridLength, Resources.SectionConfiguration_ColumnColor, (labelControl, contentControl) =>
            {
                ConfigStageChangeColorControl colorControl = new ConfigStageChangeColorControl(config, contentControl, Main.ViewModels.Section.GetInstance().Context, _onUpdateSimulator);
                colorControl.Build();
            });
        }

        private void AddStageLightEffectColumn(Grid labelsGrid, Grid contentsGrid, Products.ESign.Models.Configurator.Config.Config config)
        {
            // The effect, brightness, sound and pin columns each take one equal star share, so
            // they stay equally wide whether three or four of them are present.
            GridLength star = new(1, GridUnitType.Star);
            AddLabelContentColumn(labelsGrid, contentsGrid, star, Resources.SectionConfiguration_ColumnEffect, (labelControl, contentControl) =>
            {
                // The effect and pin headers are left aligned; the other headers keep the base
                // class alignment.
                labelControl.HorizontalAlignment = HorizontalAlignment.Left;
                ConfigStageLightEffectControl lightEffectControl = new ConfigStageLightEffectControl(config, contentControl, _onUpdate);
                lightEffectControl.Build();
            });
        }

        private void AddStageBrightnessColumn(Grid labelsGrid, Grid contentsGrid, Products.ESign.Models.Configurator.Config.Config config)
        {
            GridLength star = new(1, GridUnitType.Star);
            AddLabelContentColumn(labelsGrid, contentsGrid, star, Resources.SectionConfiguration_ColumnBrightness, (labelControl, contentControl) =>
            {
                // Brightness changes trigger only the simulator update, like the color column.
                ConfigStageBrightnessControl control = new ConfigStageBrightnessControl(config, contentControl, _onUpdateSimulator);
                control.Build();
            });
        }

        private void AddStageSoundColumn(Grid labelsGrid, Grid contentsGrid, Products.ESign.Models.Configurator.Config.Config config)
        {
            GridLength star = new(1, GridUnitType.Star);
            AddLabelContentColumn(labelsGrid, contentsGrid, star, Resources.SectionConfiguration_ColumnSound, (labelControl, contentControl) =>
            {
                // Opacity is full on devices with sound and half otherwise; AddElements adds this
                // column only when the device has sound.
                labelControl.Opacity = (config.GetDevice().HasSound) ? 1 : 0.5;
                ConfigStageSoundControl control = new ConfigStageSoundControl(config, contentControl, Main.ViewModels.Section.GetInstance().Context, _onUpdate);
                control.Build();
            });
        }

        private void AddStagePinColumn(Grid labelsGrid, Grid contentsGrid, Products.ESign.Models.Configurator.Config.Config config)
        {
            GridLength star = new GridLength(1, GridUnitType.Star);
            AddLabelContentColumn(labelsGrid, contentsGrid, star, Resources.SectionConfiguration_ColumnPin, (labelControl, contentControl) =>
            {
                labelControl.HorizontalAlignment = HorizontalAlignment.Left;
                // The pin control gets the general update callback, like the stage, move, effect
                // and sound controls.
                ConfigStagePinControl control = new ConfigStagePinControl(config, contentControl, _onUpdate);
                control.Build();
            });
        }
    }
}
