using System.Windows;
using System.Windows.Media;

namespace IxviDor.Main.Views.Items
{
    /// <summary>
    /// A text link with its icon on the left.
    /// </summary>
    public class LeftIconLink : RightIconLink
    {
        public LeftIconLink(string text, ImageSource icon, RoutedEventHandler? onClick = null) : base(text, icon, onClick)
        {
            LinkStackPanel.Children.Remove(LinkIcon);
            LinkStackPanel.Children.Insert(0, LinkIcon);
        }
    }
}
