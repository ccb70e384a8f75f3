using System.Windows;

namespace IxviDor.Main.Views.Items
{
    /// <summary>
    /// A Button for the main action of a view, shown in bold.
    /// </summary>
    public class PrimaryButton : Button
    {
        public PrimaryButton()
        {
            TheButton.FontWeight = FontWeights.Bold;
        }
    }
}
