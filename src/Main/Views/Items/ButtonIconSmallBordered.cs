using System.Windows;
using System.Windows.Media;

namespace IxviDor.Main.Views.Items
{
    /// <summary>
    /// A ButtonIconSmall with a thin border.
    /// </summary>
    public class ButtonIconSmallBordered : ButtonIconSmall
    {
        public ButtonIconSmallBordered()
        {
            Button.BorderThickness = new Thickness(1);
            Button.BorderBrush = Brushes.Gray;
        }
    }
}
