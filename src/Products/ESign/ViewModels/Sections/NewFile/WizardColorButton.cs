/*
 * Builds a 40x40 button filled with a color. A click opens a color-picker popup in the current
 * section's context. On save, a non-null pick is passed to the caller's saveAction and repaints
 * the button, and the popup closes either way. The picker opens on the instance given to Build.
 * Callers here change that same instance with Set, so the picker reflects earlier saves.
 */
using System;
using System.Windows;
using IxviDor.Main.Views;
using IxviDor.Main.Views.Items;
using IxviDor.Main.Views.Items.Popup;
using IxviDor.Main.Views.Sections.Configurator;
using IxviDor.Main.ViewModels;
using IxviDor.Main.Models.Configurator.Config;
using IxviDor.Properties;
using PopupBase = IxviDor.Main.Views.Items.Popup.Base;
using Section = IxviDor.Main.ViewModels.Section;

namespace IxviDor.Products.ESign.ViewModels.Sections.NewFile
{
    public class WizardColorButton
    {
        public ColoredButton Build(Color color, Action<Color> saveAction)
        {
            ColoredButton button = new ColoredButton();
            button.SetBackground(color);
            button.Height = 40;
            button.Width = 40;
            button.SetContent("");
            button.VerticalAlignment = VerticalAlignment.Center;
            button.HorizontalAlignment = HorizontalAlignment.Center;
            button.OnClick((_, _) =>
            {
                var popup = new PopupBase(420, 430, Resources.SectionConfigurator_SelectColorPopup_Title, Section.GetInstance().Context);
                var selectColorView = new SelectColorPopup(color);
                selectColorView.OnSave((_, _) =>
                {
                    Color selectedColor = selectColorView.GetSelectedColor();
                    // When no color is selected, neither the caller nor the button background
                    // changes.
                    if (selectedColor != null)
                    {
                        saveAction(selectedColor);
                        button.SetBackground(selectedColor);
                    }
                    popup.Close();
                });
                popup.AddContent(selectColorView);
                // The popup appears by being assigned as the section context's popup content.
                Section.GetInstance().Context.PopupContent = popup;
            });

            return button;
        }
    }
}
