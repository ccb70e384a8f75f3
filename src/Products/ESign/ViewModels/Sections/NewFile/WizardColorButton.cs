using System;
using System.Windows;
using IxviDor.Main.Models.Configurator.Config;
using IxviDor.Main.Views;
using IxviDor.Main.Views.Items;
using IxviDor.Main.Views.Items.Form;
using IxviDor.Properties;

namespace IxviDor.Products.ESign.ViewModels.Sections.NewFile
{
    public class WizardColorButton
    {
        public ColoredButton Build(Color color, Action<Color> callback)
        {
            // Fall back to the hex code when the colour has no display name.
            var name = color.GetGuiName();
            name ??= color.GetHexadecimalCode();

            // The dialog edits this view model. The callback gets its colour when the dialog
            // closes.
            var colorViewModel = new ColorViewModel(color, false);

            var coloredButton = new ColoredButton(
                GetButtonContent(name),
                color,
                () =>
                {
                    new Dialog().Show(
                        title: Resources.SectionNewFile_WizardFillingLevel_SelectColorDialog_Headline,
                        width: 430 + 30,
                        height: 290 + 90,
                        closeCallBack: () => callback(colorViewModel.GetColor()),
                        content: new Wrapping(new ColorSelection(colorViewModel, color => color, color => color))
                    );
                }
            );

            return coloredButton;
        }

        /// <summary>
        /// The label is not hit-test visible, so clicks pass through to the ColoredButton and open
        /// the dialog.
        /// </summary>
        private static Button GetButtonContent(string content)
        {
            var button = new Button();
            button.SetContent(content);
            button.HorizontalAlignment = HorizontalAlignment.Center;
            button.VerticalAlignment = VerticalAlignment.Center;
            button.IsHitTestVisible = false;

            return button;
        }
    }
}
