using System.Windows;

namespace IxviDor.Main.Views.Items
{
    /// <summary>
    /// A Button with less padding, for dialogs and setting rows.
    /// </summary>
    public class ButtonSmall : Button
    {
        public ButtonSmall()
        {
            TheButton.Padding = new Thickness(8, 2, 8, 2);
        }
    }
}
