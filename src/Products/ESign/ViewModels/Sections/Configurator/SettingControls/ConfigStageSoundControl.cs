/*
 * Builds a sound-selection button per item through SelectSoundButton. It passes the view context,
 * a callback that signals the change, and a flag that is true only in INDIVIDUAL mode.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using IxviDor.Main.Models;
using IxviDor.Main.Models.Views;
using IxviDor.Products.ESign.Models.Configurator.Config;

namespace IxviDor.Products.ESign.ViewModels.Sections.Configurator.SettingControls
{
    public class ConfigStageSoundControl : AbstractSettingControl
    {
        private ViewContext viewContext;

        public ConfigStageSoundControl(IxviDor.Products.ESign.Models.Configurator.Config.Config config, ContentControl targetControl, ViewContext viewContext, Action onChangeAction) : base(config, targetControl, onChangeAction)
        {
            this.viewContext = viewContext;
        }

        protected override ContentControl GetContentControl(GridItemInterface item, Grid grid, int index)
        {
            var soundParent = (SoundParentInterface)item;
            // Devices without sound get a null cell, so no sound button is shown.
            if (!Config.GetDevice().HasSound)
            {
                return null;
            }

            return new SelectSoundButton(viewContext, () => { InvokeOnChange(); }).Build(soundParent,
                Config.GetMode() == ModeEnum.INDIVIDUAL);
        }
    }
}
