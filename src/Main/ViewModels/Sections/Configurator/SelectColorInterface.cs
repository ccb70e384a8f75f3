/*
 * Color selector contract: report the selected color, and show or hide.
 */
using IxviDor.Main.Models.Configurator.Config;

namespace IxviDor.Main.ViewModels.Sections.Configurator
{
    public interface SelectColorInterface
    {
        Color GetSelectedColor();

        void Hide();
        void Show();
    }
}
